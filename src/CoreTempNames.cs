/// <summary>
/// Fixed name strings that all share one prefix: one general name and one for each integer or
/// character variant.
/// </summary>
static class CoreTempNames
{
	/// <summary>
	/// Each of the other six constants begins with this exact text, so a prefix test against
	/// CoreTemp matches all seven names.
	/// </summary>
	public const string CoreTemp = "DorbevoCoreTemp";
	public const string CoreTempSignedChar = "DorbevoCoreTempSignedChar";
	public const string CoreTempUnsignedChar = "DorbevoCoreTempUnsignedChar";
	public const string CoreTempLong = "DorbevoCoreTempLong";
	public const string CoreTempUnsignedInt = "DorbevoCoreTempUnsignedInt";
	public const string CoreTempUnsignedLong = "DorbevoCoreTempUnsignedLong";
	public const string CoreTempUnsignedShort = "DorbevoCoreTempUnsignedShort";
}
