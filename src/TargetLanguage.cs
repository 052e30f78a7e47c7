/// <summary>
/// Names of the target language and its files.
/// </summary>
public static class TargetLanguage
{
	public const string LanguageName = "Java";
	public const string FileExtension = ".java";
	/// <summary>Java joins nested type names with '.', not '::'.</summary>
	public const bool ElvaLin_g51 = false;
	/// <summary>Qualified nested type names may be shortened.</summary>
	public const bool ShortenNestedTypeNames = true;
}

public static class FileNameHelper
{
	public const string JavaExtension = TargetLanguage.FileExtension;
}
