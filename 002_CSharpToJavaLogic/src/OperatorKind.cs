/// <summary>
/// OpNotConverted is last, value 23, after the 23 operator members.
/// </summary>
enum OperatorKind
{
	OpAddition, OpBitwiseAnd, OpBitwiseOr, OpDecrement, OpDivision, OpEquality, OpExclusiveOr, OpExplicitCast, OpGreaterThan, OpGreaterThanOrEqual, OpIncrement, OpInequality, OpLeftShift, OpLessThan, OpLessThanOrEqual, OpLogicalNot, OpModulus, OpMultiply, OpOnesComplement, OpRightShift, OpSubtraction, OpUnaryNegation, OpUnaryPlus, OpNotConverted
}
