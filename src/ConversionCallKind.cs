/// <summary>
/// Conversion call kinds; SystemConvert, not NothinSpecial, is the zero default value.
/// </summary>
enum ConversionCallKind
{
	SystemConvert, SystemString, NothinSpecial
}
