// Also spelled JavaToCSharpConverter.Operators (the sibling product's name for this enum).
global using OperatorKind = JavaToCSharpConverter.Operators;

static partial class JavaToCSharpConverter {
/// <summary>
/// This enum is nested in the static partial class and aliased globally as OperatorKind, so both
/// names refer to this one type.
/// </summary>
internal enum Operators
{
	/// <summary>
	/// OpNotConverted comes last, so the zero default is OpAddition and not the not-converted
	/// marker.
	/// </summary>
	OpAddition, OpBitwiseAnd, OpBitwiseOr, OpDecrement, OpDivision, OpEquality, OpExclusiveOr, OpExplicitCast, OpGreaterThan, OpGreaterThanOrEqual, OpIncrement, OpInequality, OpLeftShift, OpLessThan, OpLessThanOrEqual, OpLogicalNot, OpModulus, OpMultiply, OpOnesComplement, OpRightShift, OpSubtraction, OpUnaryNegation, OpUnaryPlus, OpNotConverted
}
}
