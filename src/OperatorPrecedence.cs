enum OperatorPrecedence
{
	/// <summary>
	/// Members run in C# binding order, from the tightest, UnaryOps, to the loosest, LogicalOr;
	/// None comes last and has the highest number.
	/// </summary>
	UnaryOps, Multiplicative, Additive, BitShifts, Relational,
	Equality, BitwiseAnd, BitwiseXor, BitwiseOr, LogicalAnd, LogicalOr, None
}
