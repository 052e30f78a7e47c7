/*
 * Gives each caller group its own spelling of the code-aware search, replace, split, character and
 * whitespace helpers. Every member is a single-expression forwarder to CodeTextSearch that passes
 * its arguments in the same order and unchanged. No type here holds state and no call depends on
 * another, so the aliases may be called in any order. Because many names reach one target, a
 * change in CodeTextSearch shows up under every alias at once, and adding an alias needs only a
 * matching signature. The List<string> import serves the split helpers' return type.
 */
using System.Collections.Generic;

// Other names the callers use for the code-aware text search and replace of CodeTextSearch. Each member
// forwards to CodeTextSearch. CSharpProjectLogic, StringUtils, TextSearch, TextHelper and the global
// StringHelper are partial: other owners (OrdinalText, the indentation unit) add their members there.

/// <summary>
/// Code-aware text search and replace (JavaConversionRules, JavaConversionHelper): forwards to CodeTextSearch.
/// </summary>
static class StringUtility
{
	/// <summary>
	/// ReplaceWholeWords and ReplaceWholeWord are the same call. The two bools travel in order,
	/// outsideLiterals before caseSensitive; swapping them at a call site still compiles but hands
	/// each flag to the other parameter.
	/// </summary>
	public static string ReplaceWholeWords(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	/// <summary>
	/// ReplaceText and ReplaceAllText reach a different CodeTextSearch member from
	/// ReplaceWholeWord, the one every ReplaceText-style alias in this file uses, and they take the
	/// same five arguments.
	/// </summary>
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceAllText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	/// <summary>
	/// StartsWithAt and MatchesAt test the text at index, with skipBlanks and wholeWord as given.
	/// EndsWithAt and MatchesBefore below take identical arguments but route to EndsWithAt instead.
	/// </summary>
	public static bool StartsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	public static bool MatchesBefore(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	/// <summary>
	/// FindWord and IndexOfKeyword search from start through IndexOfWholeWord. FindText and
	/// IndexOfCode use the separate IndexOfCode search, so the two pairs can return different
	/// indexes for the same input.
	/// </summary>
	public static int FindWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int IndexOfKeyword(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int FindText(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	/// <summary>
	/// The char overloads carry no outsideLiterals flag; only text, the char and start reach
	/// CodeTextSearch.IndexOfCode.
	/// </summary>
	public static int FindText(string text, char find, int start) => CodeTextSearch.IndexOfCode(text, find, start);
	public static int IndexOfCode(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, char find, int start) => CodeTextSearch.IndexOfCode(text, find, start);
	/// <summary>
	/// SplitTopLevel and SplitOutsideBrackets are the same call. The separator is a single char and
	/// trimItems is passed through as given.
	/// </summary>
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static List<string> SplitOutsideBrackets(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	/// <summary>
	/// These helpers return a char from NextNonWhitespaceChar, not an index, so callers that need
	/// the position must find it separately.
	/// </summary>
	public static char FirstNonSpaceCharFrom(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char NextNonWhitespaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char LastNonSpaceCharFrom(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	public static char PreviousNonWhitespaceChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	/// <summary>
	/// LeadingWhitespace and GetIndentation both take a single line and share GetIndentation.
	/// </summary>
	public static string LeadingWhitespace(string line) => CodeTextSearch.GetIndentation(line);
	public static string GetIndentation(string line) => CodeTextSearch.GetIndentation(line);
	/// <summary>
	/// The count comes first and the text second, in the same order CodeTextSearch.Repeat takes
	/// them.
	/// </summary>
	public static string Repeat(int count, string text) => CodeTextSearch.Repeat(count, text);
	public static int CountOccurrences(string text, string find) => CodeTextSearch.CountOccurrences(text, find);
	public static int IndexOfClosingQuote(string text, int openQuote) => CodeTextSearch.IndexOfClosingQuote(text, openQuote);
	/// <summary>
	/// IsStringLiteral reaches a CodeTextSearch member other than ReadStringLiteral, and
	/// StringSearch.IsStringLiteral shares it.
	/// </summary>
	public static bool IsStringLiteral(string text) => CodeTextSearch.Copyright_LorriVik_g2226(text);
	public static bool IsBooleanLiteral(string text) => CodeTextSearch.IsBooleanLiteral(text);
	/// <summary>
	/// Both escape checks take the text and a position, and each forwards to its own CodeTextSearch
	/// member.
	/// </summary>
	public static bool IsHexEscapeAt(string text, int index) => CodeTextSearch.IsHexEscapeAt(text, index);
	public static bool IsUnicodeEscapeAt(string text, int index) => CodeTextSearch.IsUnicodeEscapeAt(text, index);
	/// <summary>
	/// KeepOnlyChars and IndexOfTagEnd have no other alias in this file.
	/// </summary>
	public static string KeepOnlyChars(string text, string chars) => CodeTextSearch.KeepOnlyChars(text, chars);
	public static int IndexOfTagEnd(string text, int index) => CodeTextSearch.IndexOfTagEnd(text, index);
}

/// <summary>
/// Code-aware text search and replace (DotNetToJavaStringHelper, JavaMappings): forwards to CodeTextSearch.
/// </summary>
static class StringSearch
{
	/// <summary>
	/// StringSearch offers a subset of StringUtility's names, each mapped to the same target as its
	/// namesake there.
	/// </summary>
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	public static int FindWholeWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int IndexOfWholeWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int FindText(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char PreviousNonSpaceChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	public static string Repeat(int count, string text) => CodeTextSearch.Repeat(count, text);
	public static bool IsStringLiteral(string text) => CodeTextSearch.Copyright_LorriVik_g2226(text);
}

/// <summary>
/// Code-aware text search and replace (MemberCallConverter): forwards to CodeTextSearch.
/// </summary>
static class StringUtil
{
	/// <summary>
	/// Despite its name, PosReplace is the whole-word replace. PosReplaceText is the other replace,
	/// matching StringUtility.ReplaceText.
	/// </summary>
	public static string PosReplace(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string PosReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool PosIsAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static int WordPosOf(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int PosOf(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	/// <summary>
	/// StrToAryDelimit is SplitTopLevel under another name and returns the same List&lt;string&gt;.
	/// </summary>
	public static List<string> StrToAryDelimit(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char NextCharAt(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char PrevCharAt(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	public static string GetLeadingWhitespace(string line) => CodeTextSearch.GetIndentation(line);
	/// <summary>
	/// ClosingDubQuoteIndex is the same call as StringUtility.IndexOfClosingQuote, taking the index
	/// of the opening quote.
	/// </summary>
	public static int ClosingDubQuoteIndex(string text, int openQuote) => CodeTextSearch.IndexOfClosingQuote(text, openQuote);
	/// <summary>
	/// This is the only forwarder to CodeTextSearch.IsFormSpecifierLength.
	/// </summary>
	public static bool IsFormSpecifierLength(string str) => CodeTextSearch.IsFormSpecifierLength(str);
}

/// <summary>
/// Code-aware text search and replace (CodeBlocks); Indent is added by the indentation owner.
/// </summary>
static partial class CSharpProjectLogic
{
	/// <summary>
	/// In this class Replace is the whole-word replace, not the plain ReplaceText below.
	/// </summary>
	public static string Replace(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfCodeWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int IndexOfText(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	/// <summary>
	/// LastIndexOfCodeChar is bounded by before rather than a start index, and it is the only
	/// forwarder to CodeTextSearch.LastIndexOfCodeChar.
	/// </summary>
	public static int LastIndexOfCodeChar(string text, char find, int before) => CodeTextSearch.LastIndexOfCodeChar(text, find, before);
	public static List<string> Split(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static string GetLeadingWhitespace(string line) => CodeTextSearch.GetIndentation(line);
	public static char GetPreviousNonSpaceChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	/// <summary>
	/// GetCharFromStringAtIndex shares CodeTextSearch.CharAt with StringFunctions.Char_At and
	/// StringHelperClass.CharacterAt.
	/// </summary>
	public static char GetCharFromStringAtIndex(string text, int index) => CodeTextSearch.CharAt(text, index);
	/// <summary>
	/// text is passed by ref, so whatever string CodeTextSearch.Trim assigns to its parameter
	/// becomes the caller's variable. Nothing is returned.
	/// </summary>
	public static void Trim(ref string text) => CodeTextSearch.Trim(ref text);
}

/// <summary>
/// Code-aware text search and replace (Helpers_for_Property_Methods): forwards to CodeTextSearch.
/// </summary>
static class StringFunctions
{
	/// <summary>
	/// Replace_All is not whole-word; it uses the same target as StringUtility.ReplaceText.
	/// </summary>
	public static string Replace_All(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool Starts_With_At(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static int Next_Index_Of_Whole_Word(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	/// <summary>
	/// The long name changes nothing: this is SplitTopLevel with separator and trimItems passed as
	/// given.
	/// </summary>
	public static List<string> Get_Arguments_Split_At_Outer_Delimiter(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static string Get_Leading_Whitespace(string line) => CodeTextSearch.GetIndentation(line);
	public static char Char_At(string text, int index) => CodeTextSearch.CharAt(text, index);
}

/// <summary>
/// Code-aware text search and replace (FieldStatementConversion): forwards to CodeTextSearch.
/// </summary>
static class StringHelperClass
{
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	/// <summary>
	/// StartsWithInstance takes a char and skipBlanks only, because the char overload of MatchesAt
	/// has no wholeWord flag.
	/// </summary>
	public static bool StartsWithInstance(string text, int index, char find, bool skipBlanks) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks);
	public static bool EndsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	public static int FindInstanceOf(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	/// <summary>
	/// Despite the name, the char overload passes no outsideLiterals flag; only text, the char and
	/// start reach IndexOfCode.
	/// </summary>
	public static int IndexOfOutsideLiterals(string text, char find, int start) => CodeTextSearch.IndexOfCode(text, find, start);
	public static List<string> SplitCS(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static string LeadingWhitespace(string line) => CodeTextSearch.GetIndentation(line);
	public static char CharacterAt(string text, int index) => CodeTextSearch.CharAt(text, index);
}

/// <summary>
/// Main-pass string helper; these code-aware members forward to CodeTextSearch (Indent is added by the
/// indentation owner).
/// </summary>
static partial class StringUtils
{
	/// <summary>
	/// ReplaceOutsideOfQuotes is the whole-word replace and ReplaceStringOutsideOfQuotes the other
	/// one. In both, outsideLiterals comes from the caller and is not fixed by the name.
	/// </summary>
	public static string ReplaceOutsideOfQuotes(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceStringOutsideOfQuotes(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool StartsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	/// <summary>
	/// The char overload of StartsWithAt drops wholeWord, matching CodeTextSearch.MatchesAt's char
	/// form.
	/// </summary>
	public static bool StartsWithAt(string text, int index, char find, bool skipBlanks) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks);
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfIdentifier(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int IndexOfOutsideQuotes(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static List<string> SplitOutsideOfQuotes(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char GetNextNonWhitespaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static string GetIndentFromBeginningOfLine(string line) => CodeTextSearch.GetIndentation(line);
	/// <summary>
	/// StringToList takes only the text and goes to SplitLines, with no separator or trim flag.
	/// </summary>
	public static List<string> StringToList(string text) => CodeTextSearch.SplitLines(text);
}

/// <summary>
/// Text search; these code-aware members forward to CodeTextSearch (the ordinal ones to OrdinalText).
/// </summary>
static partial class TextSearch
{
	/// <summary>
	/// ReplaceIdentifier and ReplaceWord are whole-word replaces, while ReplaceToken below uses the
	/// other replace.
	/// </summary>
	public static string ReplaceIdentifier(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceToken(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	/// <summary>
	/// IsAt, IsIdentifierAt and ContainsIdentifierAt all end in MatchesAt, so ContainsIdentifierAt
	/// tests only at index and does not scan the text.
	/// </summary>
	public static bool IsAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static bool IsAt(string text, int index, char find, bool skipBlanks) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks);
	public static bool IsIdentifierAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static bool ContainsIdentifierAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	/// <summary>
	/// StringUtils.IndexOfIdentifier uses IndexOfWholeWord, but this IndexOfIdentifier forwards to
	/// IndexOfCode. The same name therefore runs different searches depending on the class it is
	/// called through.
	/// </summary>
	public static int IndexOfIdentifier(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static int IndexOfCode(string text, char find, int start) => CodeTextSearch.IndexOfCode(text, find, start);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char NextNonWhiteSpaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static string GetIndentation(string line) => CodeTextSearch.GetIndentation(line);
	/// <summary>
	/// ReadStringLiteral takes the whole text and returns a string; it is the only forwarder to
	/// CodeTextSearch.ReadStringLiteral.
	/// </summary>
	public static string ReadStringLiteral(string text) => CodeTextSearch.ReadStringLiteral(text);
}

/// <summary>
/// Text helper; these code-aware members forward to CodeTextSearch (the ordinal ones to OrdinalText).
/// </summary>
static partial class TextHelper
{
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	public static int FindWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	public static int IndexOutsideQuotes(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static int IndexOutsideQuotes(string text, char find, int start) => CodeTextSearch.IndexOfCode(text, find, start);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char NextNonSpaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static string GetIndentation(string line) => CodeTextSearch.GetIndentation(line);
	public static string Repeat(int count, string text) => CodeTextSearch.Repeat(count, text);
	/// <summary>
	/// CountChar counts a single char through its own CodeTextSearch member, separate from
	/// CountOccurrences, which takes a string.
	/// </summary>
	public static int CountChar(string text, char c) => CodeTextSearch.Copyright_LorriVik_g2261(text, c);
}

/// <summary>
/// The global string helper (not CSharpToJavaLogic.StringHelper); these code-aware members
/// forward to CodeTextSearch (the ordinal ones to OrdinalText).
/// </summary>
static partial class StringHelper
{
	public static string ReplaceWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	public static string ReplaceText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	public static bool NextTextIs(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	/// <summary>
	/// NextTextIs has a char overload without wholeWord, like the other char forms of MatchesAt.
	/// </summary>
	public static bool NextTextIs(string text, int index, char find, bool skipBlanks) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks);
	/// <summary>
	/// PrecedingTextIs goes to EndsWithAt with the same arguments as NextTextIs.
	/// </summary>
	public static bool PrecedingTextIs(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	public static int IndexOfWord(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	/// <summary>
	/// The three-argument IndexOfWord fixes outsideLiterals to true, so IndexOfWord(t, w, 0) is
	/// exactly IndexOfWord(t, w, 0, true).
	/// </summary>
	public static int IndexOfWord(string text, string word, int start) => CodeTextSearch.IndexOfWholeWord(text, word, start, true);
	/// <summary>
	/// As in TextSearch, IndexOfIdentifier here is IndexOfCode, not a whole-word search.
	/// </summary>
	public static int IndexOfIdentifier(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
	public static char NextNonWhitespaceChar(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	public static char PreviousNonWhitespaceChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	public static string GetIndentation(string line) => CodeTextSearch.GetIndentation(line);
	public static int CountOccurrences(string text, string find) => CodeTextSearch.CountOccurrences(text, find);
	/// <summary>
	/// ExtendedTrim returns a new string rather than taking text by ref as CSharpProjectLogic.Trim
	/// does.
	/// </summary>
	public static string ExtendedTrim(string text) => CodeTextSearch.ExtendedTrim(text);
	/// <summary>
	/// FindStatementStart takes code, a name and an index, and is the only forwarder to
	/// CodeTextSearch.FindStatementStart.
	/// </summary>
	public static int FindStatementStart(string code, string name, int index) => CodeTextSearch.FindStatementStart(code, name, index);
}
