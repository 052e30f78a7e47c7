/// <summary>
/// Primitive kinds; None is zero, so an unset value means no primitive.
/// </summary>
public enum PrimitiveKind
{
	None, Int, Long,
	Short, Byte, SByte,
	Double, Float, Decimal,
	Char, String,
	Boolean,
	UnsignedInt,
	UnsignedLong,
	UnsignedShort,
	IntPtr, UIntPtr,
	Date,
	Object
}
