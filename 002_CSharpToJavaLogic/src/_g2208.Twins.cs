using System.Collections.Generic;

// Other names the callers use for the code-aware text search and replace of _g2208. Each member
// forwards to _g2208. CSharpProjectLogic, StringUtils, TextSearch, TextHelper and the global
// StringHelper are partial: other owners (_g730, the indentation unit) add their members there.

/// <summary>
/// Code-aware text search and replace (JavaConversionRules, JavaConversionHelper): forwards to _g2208.
/// </summary>
static class StringUtility
{
	public static string ReplaceWholeWords(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceAllText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static bool MatchesBefore(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static int FindWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfKeyword(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int FindText(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int FindText(string text, char find, int start) => _g2208._g2247(text, find, start);
	public static int IndexOfCode(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, char find, int start) => _g2208._g2247(text, find, start);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static List<string> SplitOutsideBrackets(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char FirstNonSpaceCharFrom(string text, int index) => _g2208._g2263(text, index);
	public static char NextNonWhitespaceChar(string text, int index) => _g2208._g2263(text, index);
	public static char LastNonSpaceCharFrom(string text, int index) => _g2208._g2265(text, index);
	public static char PreviousNonWhitespaceChar(string text, int index) => _g2208._g2265(text, index);
	public static string LeadingWhitespace(string line) => _g2208._g2219(line);
	public static string GetIndentation(string line) => _g2208._g2219(line);
	public static string Repeat(int count, string text) => _g2208._g2269(count, text);
	public static int CountOccurrences(string text, string find) => _g2208.CountOccurrences(text, find);
	public static int IndexOfClosingQuote(string text, int openQuote) => _g2208.IndexOfClosingQuote(text, openQuote);
	public static bool IsStringLiteral(string text) => _g2208.Copyright_LorriVik_g2226(text);
	public static bool IsBooleanLiteral(string text) => _g2208._g2229(text);
	public static bool IsHexEscapeAt(string text, int index) => _g2208.IsHexEscapeAt(text, index);
	public static bool IsUnicodeEscapeAt(string text, int index) => _g2208.IsUnicodeEscapeAt(text, index);
	public static string KeepOnlyChars(string text, string chars) => _g2208.KeepOnlyChars(text, chars);
	public static int IndexOfTagEnd(string text, int index) => _g2208.IndexOfTagEnd(text, index);
}

/// <summary>
/// Code-aware text search and replace (DotNetToJavaStringHelper, JavaMappings): forwards to _g2208.
/// </summary>
static class StringSearch
{
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static int FindWholeWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfWholeWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int FindText(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => _g2208._g2263(text, index);
	public static char PreviousNonSpaceChar(string text, int index) => _g2208._g2265(text, index);
	public static string Repeat(int count, string text) => _g2208._g2269(count, text);
	public static bool IsStringLiteral(string text) => _g2208.Copyright_LorriVik_g2226(text);
}

/// <summary>
/// Code-aware text search and replace (MemberCallConverter): forwards to _g2208.
/// </summary>
static class StringUtil
{
	public static string PosReplace(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string PosReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool PosIsAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static int WordPosOf(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int PosOf(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static List<string> StrToAryDelimit(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char NextCharAt(string text, int index) => _g2208._g2263(text, index);
	public static char PrevCharAt(string text, int index) => _g2208._g2265(text, index);
	public static string GetLeadingWhitespace(string line) => _g2208._g2219(line);
	public static int ClosingDubQuoteIndex(string text, int openQuote) => _g2208.IndexOfClosingQuote(text, openQuote);
	public static bool IsFormSpecifierLength(string str) => _g2208.IsFormSpecifierLength(str);
}

/// <summary>
/// Code-aware text search and replace (CodeBlocks); Indent is added by the indentation owner.
/// </summary>
static partial class CSharpProjectLogic
{
	public static string Replace(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfCodeWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfText(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int LastIndexOfCodeChar(string text, char find, int before) => _g2208._g2252(text, find, before);
	public static List<string> Split(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static string GetLeadingWhitespace(string line) => _g2208._g2219(line);
	public static char GetPreviousNonSpaceChar(string text, int index) => _g2208._g2265(text, index);
	public static char GetCharFromStringAtIndex(string text, int index) => _g2208.CharAt(text, index);
	public static void Trim(ref string text) => _g2208.Trim(ref text);
}

/// <summary>
/// Code-aware text search and replace (Helpers_for_Property_Methods): forwards to _g2208.
/// </summary>
static class StringFunctions
{
	public static string Replace_All(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool Starts_With_At(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static int Next_Index_Of_Whole_Word(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static List<string> Get_Arguments_Split_At_Outer_Delimiter(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static string Get_Leading_Whitespace(string line) => _g2208._g2219(line);
	public static char Char_At(string text, int index) => _g2208.CharAt(text, index);
}

/// <summary>
/// Code-aware text search and replace (FieldStatementConversion): forwards to _g2208.
/// </summary>
static class StringHelperClass
{
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWithInstance(string text, int index, char find, bool skipBlanks) => _g2208._g2224(text, index, find, skipBlanks);
	public static bool EndsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static int FindInstanceOf(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfOutsideLiterals(string text, char find, int start) => _g2208._g2247(text, find, start);
	public static List<string> SplitCS(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static string LeadingWhitespace(string line) => _g2208._g2219(line);
	public static char CharacterAt(string text, int index) => _g2208.CharAt(text, index);
}

/// <summary>
/// Main-pass string helper; these code-aware members forward to _g2208 (Indent is added by the
/// indentation owner).
/// </summary>
static partial class StringUtils
{
	public static string ReplaceOutsideOfQuotes(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceStringOutsideOfQuotes(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool StartsWithAt(string text, int index, char find, bool skipBlanks) => _g2208._g2224(text, index, find, skipBlanks);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfIdentifier(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfOutsideQuotes(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static List<string> SplitOutsideOfQuotes(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char GetNextNonWhitespaceChar(string text, int index) => _g2208._g2263(text, index);
	public static string GetIndentFromBeginningOfLine(string line) => _g2208._g2219(line);
	public static List<string> StringToList(string text) => _g2208._g2223(text);
}

/// <summary>
/// Text search; these code-aware members forward to _g2208 (the ordinal ones to _g730).
/// </summary>
static partial class TextSearch
{
	public static string ReplaceIdentifier(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceToken(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool IsAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool IsAt(string text, int index, char find, bool skipBlanks) => _g2208._g2224(text, index, find, skipBlanks);
	public static bool IsIdentifierAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool ContainsIdentifierAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfIdentifier(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, char find, int start) => _g2208._g2247(text, find, start);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => _g2208._g2263(text, index);
	public static char NextNonWhiteSpaceChar(string text, int index) => _g2208._g2263(text, index);
	public static string GetIndentation(string line) => _g2208._g2219(line);
	public static string ReadStringLiteral(string text) => _g2208.ReadStringLiteral(text);
}

/// <summary>
/// Text helper; these code-aware members forward to _g2208 (the ordinal ones to _g730).
/// </summary>
static partial class TextHelper
{
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static int FindWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOutsideQuotes(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static int IndexOutsideQuotes(string text, char find, int start) => _g2208._g2247(text, find, start);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => _g2208._g2263(text, index);
	public static string GetIndentation(string line) => _g2208._g2219(line);
	public static string Repeat(int count, string text) => _g2208._g2269(count, text);
	public static int CountChar(string text, char c) => _g2208.Copyright_LorriVik_g2261(text, c);
}

/// <summary>
/// The global string helper (not CSharpToJavaLogic.StringHelper); these code-aware members
/// forward to _g2208 (the ordinal ones to _g730).
/// </summary>
static partial class StringHelper
{
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208._g2243(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => _g2208.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool NextTextIs(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2224(text, index, find, skipBlanks, wholeWord);
	public static bool NextTextIs(string text, int index, char find, bool skipBlanks) => _g2208._g2224(text, index, find, skipBlanks);
	public static bool PrecedingTextIs(string text, int index, string find, bool skipBlanks, bool wholeWord) => _g2208._g2225(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfWord(string text, string word, int start, bool outsideLiterals) => _g2208._g2250(text, word, start, outsideLiterals);
	public static int IndexOfWord(string text, string word, int start) => _g2208._g2250(text, word, start, true);
	public static int IndexOfIdentifier(string text, string find, int start, bool outsideLiterals) => _g2208._g2247(text, find, start, outsideLiterals);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => _g2208._g2244(text, separator, trimItems);
	public static char NextNonWhitespaceChar(string text, int index) => _g2208._g2263(text, index);
	public static char PreviousNonWhitespaceChar(string text, int index) => _g2208._g2265(text, index);
	public static string GetIndentation(string line) => _g2208._g2219(line);
	public static int CountOccurrences(string text, string find) => _g2208.CountOccurrences(text, find);
	public static string ExtendedTrim(string text) => _g2208.ExtendedTrim(text);
	public static int FindStatementStart(string code, string name, int index) => _g2208.FindStatementStart(code, name, index);
}
