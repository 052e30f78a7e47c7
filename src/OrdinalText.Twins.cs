// Other names the callers use for the plain (ordinal) text editing of OrdinalText. Each member forwards
// to OrdinalText. TextSearch, TextHelper and the global StringHelper are
// partial: their code-aware members belong to CodeTextSearch.

/// <summary>
/// Ordinal text editing (JavaConversionRules): forwards to OrdinalText.
/// </summary>
static class TextUtility
{
	/// <summary>
	/// Returns the string ReplaceRange builds. Strings are immutable, so text itself is unchanged
	/// and callers must keep the result.
	/// </summary>
	public static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string ReplaceCharAt(string text, int index, char replacement) => OrdinalText.Copyright_LorriVik_g736(text, index, replacement);
	/// <summary>
	/// Prefix tests here forward to StartsWithOrdinal, not to string.StartsWith, whose one-argument
	/// form compares using the current culture.
	/// </summary>
	public static bool StartsWithOrdinal(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool EndsWithOrdinal(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	public static int IndexOfOrdinal(string text, string find) => OrdinalText.Copyright_LorriVik_g741(text, find);
	public static int IndexOfOrdinal(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	public static int LastIndexOfOrdinal(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	/// <summary>
	/// Every RemoveWhitespace name across these classes reaches the same
	/// OrdinalText.RemoveWhitespace.
	/// </summary>
	public static string RemoveWhitespace(string text) => OrdinalText.RemoveWhitespace(text);
}

/// <summary>
/// Ordinal text editing (MemberCallConverter): forwards to OrdinalText.
/// </summary>
static class TextEdit
{
	public static string ReplacePhrase(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	/// <summary>
	/// The search start of IndexOfWord is fixed at 0, so a caller cannot resume past a first match
	/// through this name.
	/// </summary>
	public static int IndexOfWord(string text, string word) => OrdinalText.IndexOfWord(text, word, 0);
	public static int GetStartIndexOfPrecedingOperand(string text, string operand, int before) => OrdinalText.Copyright_LorriVik_g746(text, operand, before);
	/// <summary>
	/// Contains and ContainsWord are distinct targets; ContainsPhrase and StringTools.ContainsText
	/// share Contains.
	/// </summary>
	public static bool ContainsPhrase(string text, string phrase) => OrdinalText.Contains(text, phrase);
	public static bool ContainsWord(string text, string word) => OrdinalText.ContainsWord(text, word);
	public static string GetAngleBracketedTypeArg(string typeText) => OrdinalText.GetAngleBracketedTypeArg(typeText);
}

/// <summary>
/// Ordinal text editing (DotNetToJavaStringHelper): forwards to OrdinalText.
/// </summary>
static class TextEditing
{
	public static string ReplaceRange(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	/// <summary>
	/// Named differently, but the same call as the EndsWithOrdinal members.
	/// </summary>
	public static bool EndsWithText(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	public static int LastIndexOfText(string text, string find) => OrdinalText.Copyright_LorriVik_g746(text, find);
	/// <summary>
	/// Returns the trimmed string from TrimEndText; as with every member here, the input string
	/// stays unchanged.
	/// </summary>
	public static string TrimEndText(string text) => OrdinalText.TrimEndText(text);
}

/// <summary>
/// Ordinal text editing (MemberConverter, VariableMapping): forwards to OrdinalText.
/// </summary>
static class TextUtil
{
	/// <summary>
	/// Replace and ReplaceRange are two names for one call, as are the StartsWith and EndsWith
	/// pairs below, so either name of a pair gives the same result.
	/// </summary>
	public static string Replace(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string ReplaceRange(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static bool StartsWith(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool StartsWithOrdinal(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool EndsWith(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	public static bool EndsWithOrdinal(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	public static int IndexOfOrdinal(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	/// <summary>
	/// IndexOfToken is the same ordinal search as IndexOfOrdinal above; no token boundaries are
	/// checked here.
	/// </summary>
	public static int IndexOfToken(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	public static string RemoveWhitespace(string text) => OrdinalText.RemoveWhitespace(text);
}

/// <summary>
/// Ordinal text editing (Functions): forwards to OrdinalText.
/// </summary>
static class CodeString
{
	public static bool StartsWith(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool EndsWith(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	/// <summary>
	/// IndexOf here requires start, unlike TextHelper.IndexOf, which also has a form without it.
	/// </summary>
	public static int IndexOf(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	public static int LastIndexOf(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	public static string RemoveWhitespace(string text) => OrdinalText.RemoveWhitespace(text);
}

/// <summary>
/// Ordinal and case-insensitive text search (main pass): forwards to OrdinalText.
/// </summary>
static class StringComparisonService
{
	/// <summary>
	/// Mixes ordinal calls with the two IndexOfIgnoreCase overloads, the only case-insensitive
	/// members among these classes.
	/// </summary>
	public static string ReplaceRange(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static bool StartsWith(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static int LastIndexOf(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	public static int IndexOfIgnoreCase(string text, string find) => OrdinalText.IndexOfIgnoreCase(text, find);
	public static int IndexOfIgnoreCase(string text, string find, int start) => OrdinalText.IndexOfIgnoreCase(text, find, start);
}

/// <summary>
/// Range replacement and initializer search (FieldStatementConversion): forwards to OrdinalText.
/// </summary>
static class ReplacementHelperClass
{
	public static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	/// <summary>
	/// Arguments pass through as statement, value, start, and the index from FindInitializer is
	/// returned unchanged.
	/// </summary>
	public static int FindInitializerNotInsideCurlyBracesAtCharacterIndex(string statement, string value, int start) => OrdinalText.FindInitializer(statement, value, start);
}

/// <summary>
/// Ordinal text search (SymbolTable): forwards to OrdinalText.
/// </summary>
static class StringTools
{
	public static bool ContainsText(string text, string phrase) => OrdinalText.Contains(text, phrase);
	public static int IndexOfText(string text, string find) => OrdinalText.Copyright_LorriVik_g741(text, find);
	public static string RemoveWhitespace(string text) => OrdinalText.RemoveWhitespace(text);
}

/// <summary>
/// Range replacement (JavaMappings): forwards to OrdinalText.
/// </summary>
static class StringEdit
{
	/// <summary>
	/// StringEdit offers only the range replacement, under the same ReplaceAt name that TextUtility
	/// and TextSearch use.
	/// </summary>
	public static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
}

/// <summary>
/// Text search; these ordinal members forward to OrdinalText.
/// </summary>
static partial class TextSearch
{
	/// <summary>
	/// Plain forwards. Each target here is also reachable under TextUtility's matching names, so
	/// both classes give the same result.
	/// </summary>
	public static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static bool StartsWithOrdinal(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static int IndexOfOrdinal(string text, string find) => OrdinalText.Copyright_LorriVik_g741(text, find);
	public static int IndexOfOrdinal(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	public static int LastIndexOfOrdinal(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	/// <summary>
	/// EqualsOrdinal is the only equality test among these classes; a and b pass in order.
	/// </summary>
	public static bool EqualsOrdinal(string a, string b) => OrdinalText.EqualsOrdinal(a, b);
}

/// <summary>
/// Text helper; these ordinal members forward to OrdinalText.
/// </summary>
static partial class TextHelper
{
	public static string ReplaceSubstring(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string ReplaceStr(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string ReplaceAt(string text, int index, char replacement) => OrdinalText.Copyright_LorriVik_g736(text, index, replacement);
	/// <summary>
	/// The string overload. Overload resolution picks by the type of replacement, so a
	/// one-character string literal still reaches this form rather than the char one above.
	/// </summary>
	public static string ReplaceAt(string text, int index, string replacement) => OrdinalText.Copyright_LorriVik_g736(text, index, replacement);
	public static bool StartsWith(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool EndsWith(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	public static int IndexOf(string text, string find) => OrdinalText.Copyright_LorriVik_g741(text, find);
	public static int IndexOf(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
	public static int LastIndexOf(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	/// <summary>
	/// RemoveAllWhitespace is the same call as RemoveWhitespace in the other classes.
	/// </summary>
	public static string RemoveAllWhitespace(string text) => OrdinalText.RemoveWhitespace(text);
}

/// <summary>
/// The global string helper (not CSharpToJavaLogic.StringHelper); these ordinal members
/// forward to OrdinalText.
/// </summary>
static partial class StringHelper
{
	/// <summary>
	/// Replace_Text, Replace and ReplaceAt here are three names for one ReplaceRange call with
	/// identical arguments.
	/// </summary>
	public static string Replace_Text(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string Replace(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	public static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	/// <summary>
	/// Starts_With and StartsWithOrdinal are interchangeable; both reach
	/// OrdinalText.StartsWithOrdinal.
	/// </summary>
	public static bool Starts_With(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool StartsWithOrdinal(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	public static bool EndsWithOrdinal(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	/// <summary>
	/// IndexOfFrom always needs a start index; this class has no form without it.
	/// </summary>
	public static int IndexOfFrom(string text, string find, int start) => OrdinalText.Copyright_LorriVik_g741(text, find, start);
}

