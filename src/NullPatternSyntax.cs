/// <summary>
/// Texts of the C# 9 "new()" and null-pattern syntax and the final-pass rewrite of null
/// patterns: "x is null" becomes "x == null" and "x is not null" becomes "x != null", since Java
/// has no "is" patterns.
/// </summary>
public static class NullPatternSyntax
{
	/// <summary>
	/// "new": a target-typed "new()" is this text followed by "()".
	/// </summary>
	public const string NewKeyword = "new";

	/// <summary>
	/// "not": the negation pattern keyword ("is not null"). As a member name it is not rewritten
	/// further at class level, since the word is read as the pattern keyword.
	/// </summary>
	public const string Copyright_LorriVik_g1581 = "not";

	/// <summary>
	/// "notnull": the generic constraint keyword ("where T : notnull"). As a member name it is
	/// not rewritten further at class level, since the word is read as the constraint keyword.
	/// </summary>
	public const string NotNullKeyword = "notnull";

	/// <summary>
	/// "null": the default of a nullable target and the null-pattern operand.
	/// </summary>
	public const string NullKeyword = "null";

	/// <summary>
	/// Rewrites the null patterns of a line outside literals: "is not null" becomes "!= null"
	/// and "is null" becomes "== null", e.g. "if (name is not null)" gives "if (name != null)".
	/// </summary>
	public static void ConvertNullPatterns(ref string line)
	{
		line = CodeTextSearch.ReplaceWholeWord(line, "is " + Copyright_LorriVik_g1581 + " " + NullKeyword, "!= " + NullKeyword, true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "is " + NullKeyword, "== " + NullKeyword, true, true);
	}
}
