// Class g1136 (Copyright_LorriVik_g1136) is one static partial class spread over
// CSharpToJavaOOP.cs, the Copyright_LorriVik_g1136 files (.cs, .ComparisonsAndConvertCalls, .ConvertParseAndMath,
// .StringSearchAndSplit, .MemberNames, .ConsoleFormatAndNullable), MemberCallConverter.cs,
// MemberConverter.cs, JavaMappings.cs, DotNetToJavaStringHelper.cs, Helpers_for_Property_Methods.cs
// and this file, which holds the other names its callers use.
global using ElvaLin_g1136 = Copyright_LorriVik_g1136;
// Enums that exist under another name, as the parts of g1136 spell them.
global using Copyright_LorriVik_g1316 = JavaStreamType;
global using InitializerKind = CollectionKind;

using System.Collections.Generic;

/// <summary>
/// The unqualified text helpers the ConsoleFormatAndNullable part calls; each forwards to the shared owner
/// (CodeTextSearch code-aware search, OrdinalText ordinal edits, BracketMatcher brackets, ExpressionNavigator operands,
/// Copyright_LorriVik_g2286 typing).
/// </summary>
internal static partial class Copyright_LorriVik_g1136
{
	private static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
	private static string ReplaceWholeText(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.Copyright_LorriVik_g2241(text, find, replacement, outsideLiterals, caseSensitive);
	private static int IndexOf(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);
	private static int IndexOfText(string text, string find, int start, bool outsideLiterals) => CodeTextSearch.IndexOfCode(text, find, start, outsideLiterals);
	private static bool StartsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.MatchesAt(text, index, find, skipBlanks, wholeWord);
	private static bool StartsWith(string text, int index, char c, bool skipBlanks) => CodeTextSearch.MatchesAt(text, index, c, skipBlanks);
	private static bool EndsWith(string text, int index, string find, bool skipBlanks, bool wholeWord) => CodeTextSearch.EndsWithAt(text, index, find, skipBlanks, wholeWord);
	private static bool EndsWith(string text, int index, char c, bool skipBlanks) => CodeTextSearch.EndsWithAt(text, index, c, skipBlanks);
	private static List<string> Split(string text, char separator) => CodeTextSearch.SplitTopLevel(text, separator, false);
	// The LorriVik passes compare CharAt with the next code char and then search for it with
	// IndexOf ("new List<int>() { 1 }"), so their CharAt skips blanks, as NextNonWhitespaceChar does.
	private static char CharAt(string text, int index) => CodeTextSearch.NextNonWhitespaceChar(text, index);
	private static char PreviousNonWhiteSpaceChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
	private static string ReplaceAt(string text, int start, int length, string replacement) => OrdinalText.ReplaceRange(text, start, length, replacement);
	private static bool StartsWith(string text, string prefix) => OrdinalText.StartsWithOrdinal(text, prefix);
	private static bool EndsWith(string text, string suffix) => OrdinalText.EndsWithOrdinal(text, suffix);
	private static int LastIndexOf(string text, string find, int before) => OrdinalText.Copyright_LorriVik_g746(text, find, before);
	private static int CloseParen(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	private static int CloseAngleBracket(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	private static string CurlyBraces(string text, int openIdx, int closeIdx) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	private static string PreviousWholeExpression(string text, int index, PatternOptions options) => ExpressionNavigator.Copyright_LorriVik_g2031(text, index, options);
	private static bool IsPrimitiveType(string typeName) => Copyright_LorriVik_g2286.IsBuiltInTypeName(typeName);
	private static PrimitiveKind DataTypeOf(string expression) => Copyright_LorriVik_g2286.GetExpressionKind(expression);
}
