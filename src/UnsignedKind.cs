/// <summary>
/// Unsigned kinds; NotApplicable is zero, the default for any unset value.
/// </summary>
enum UnsignedKind
{
	NotApplicable, UnsignedByte, UnsignedShort, UnsignedInt, UnsignedLong
}
