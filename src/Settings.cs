/// <summary>
/// The source language of this converter. The shared conversion rules (JavaConversionRules) are
/// written for several source languages and ask which one is being converted; this program
/// converts C# only.
/// </summary>
static class Settings
{
	/// <summary>
	/// True: the source code is C#.
	/// </summary>
	public static bool SourceIsCSharp => true;

	/// <summary>
	/// False: the source code is never C++.
	/// </summary>
	public static bool SourceIsCPlusPlus => false;
}
