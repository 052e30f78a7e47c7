/// <summary>
/// Names of the target language and its files.
/// </summary>
public static class _g42
{
	public const string _g70 = "Java";
	public const string _g72 = ".java";
	/// <summary>Java joins nested type names with '.', not '::'.</summary>
	public const bool ElvaLin_g51 = false;
	/// <summary>Qualified nested type names may be shortened.</summary>
	public const bool _g43 = true;
}

public static class FileNameHelper
{
	public const string JavaExtension = _g42._g72;
}
