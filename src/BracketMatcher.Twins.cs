// Other names the callers use for the bracket matching of BracketMatcher. Each member forwards to BracketMatcher.

/// <summary>
/// Bracket matching (MemberConverter, DefinedTypeDirectives, CodeBlocks, SymbolTable, JavaMappings,
/// VariableMapping): forwards to BracketMatcher.
/// </summary>
internal static class Brackets
{
	/// <summary>
	/// Returns whatever BracketMatcher.IndexOfMatchingClose gives for openIdx. FindMatching,
	/// IndexOfClosing and every single-opener closer alias in the other classes here share that one
	/// target, so a change there shows up under all of those names at once.
	/// </summary>
	public static int FindClosing(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	/// <summary>
	/// This overload passes maxGroups through and receives groups from the same BracketMatcher
	/// method by out. The language therefore guarantees groups is assigned whenever this returns,
	/// whatever index comes back.
	/// </summary>
	public static int FindClosing(string text, int openIdx, int maxGroups, out int groups) => BracketMatcher.IndexOfMatchingClose(text, openIdx, maxGroups, out groups);
	public static int FindMatching(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int IndexOfClosing(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	/// <summary>
	/// FindOpening, FindOpeningParenthesis, IndexOfOpening and FindOpeningAngle all make the
	/// identical BracketMatcher call with closeIdx. For the same text and index they always return
	/// the same result.
	/// </summary>
	public static int FindOpening(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static int FindOpeningParenthesis(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static int IndexOfOpening(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	/// <summary>
	/// FindClosingAngle below has an angle-specific target, but this angle opener does not: it uses
	/// the same call as FindOpening.
	/// </summary>
	public static int FindOpeningAngle(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	/// <summary>
	/// ltIdx goes unchanged to IndexOfMatchingCloseAngle, the only angle-specific closer these
	/// aliases reach. IndexOfClosingAngle is its exact twin.
	/// </summary>
	public static int FindClosingAngle(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	public static int IndexOfClosingAngle(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	/// <summary>
	/// FindClosingBracket reaches a different BracketMatcher member from FindClosing. It shares
	/// that member with BracketMatching.FindCloseBracket and
	/// BracketHelperClass.EndOfSquareBrackets, so it cannot be swapped for FindClosing.
	/// </summary>
	public static int FindClosingBracket(string text, int openIdx) => BracketMatcher.Copyright_LorriVik_g326(text, openIdx);
	/// <summary>
	/// When closeIdx is omitted, GetInnerText receives -1. GetArgumentText declares no such
	/// default, so its callers must always pass a closing index explicitly.
	/// </summary>
	public static string GetContents(string text, int openIdx, int closeIdx = -1) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static string GetInnerText(string text, int openIdx, int closeIdx = -1) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static string GetArgumentText(string text, int openIdx, int closeIdx) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	/// <summary>
	/// GetInnerTextTrimmed and GetInner share a BracketMatcher member distinct from GetInnerText.
	/// GetInner requires closeIdx, while GetInnerTextTrimmed defaults it to -1.
	/// </summary>
	public static string GetInnerTextTrimmed(string text, int openIdx, int closeIdx = -1) => BracketMatcher.Copyright_LorriVik_g306(text, openIdx, closeIdx);
	public static string GetInner(string text, int openIdx, int closeIdx) => BracketMatcher.Copyright_LorriVik_g306(text, openIdx, closeIdx);
	/// <summary>
	/// Despite its name, this answers through IsInsideBrackets with the given kind. For equal
	/// arguments it returns the same bool as BracketHelper.IsWithin and
	/// BracketHelper.IsInsideBrackets.
	/// </summary>
	public static bool IsNextBracket(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
	/// <summary>
	/// FindNext resolves through FindEnclosingOpener, the same target as BracketHelper.FindOpener
	/// and Parentheses.GetStartParenthesesIndex, and idx is passed as given.
	/// </summary>
	public static int FindNext(string text, int idx, BracketKind kind) => BracketMatcher.FindEnclosingOpener(text, idx, kind);
}

/// <summary>
/// Bracket matching (Helpers_for_Property_Methods, CSharpToJavaLogic, Functions,
/// JavaConversionHelper): forwards to BracketMatcher.
/// </summary>
internal static class BracketHelper
{
	/// <summary>
	/// All four closer aliases in this class map to IndexOfMatchingClose, so Matching_Close_Paren,
	/// FindCloser, FindClosingParen and FindClosingParenthesis are fully interchangeable.
	/// </summary>
	public static int Matching_Close_Paren(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int FindCloser(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int FindClosingParen(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int FindClosingParenthesis(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int FindAngleBracketCloser(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	/// <summary>
	/// Like FindOpeningAngle in Brackets, this angle opener uses the general opener call rather
	/// than an angle-specific one.
	/// </summary>
	public static int FindAngleBracketOpener(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static string Get_Text_Between(string text, int openIdx, int closeIdx = -1) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	/// <summary>
	/// GetParenthesizedContent and GetRawParenthesizedContent pass only openIdx, so GetInnerText's
	/// own default for closeIdx applies. Both return the same string for the same input.
	/// </summary>
	public static string GetParenthesizedContent(string text, int openIdx) => BracketMatcher.GetInnerText(text, openIdx);
	public static string GetRawParenthesizedContent(string text, int openIdx) => BracketMatcher.GetInnerText(text, openIdx);
	public static string GetContent(string text, int openIdx, int closeIdx) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	/// <summary>
	/// GetTrimmedContent shares its target with Brackets.GetInner and takes closeIdx with no
	/// default.
	/// </summary>
	public static string GetTrimmedContent(string text, int openIdx, int closeIdx) => BracketMatcher.Copyright_LorriVik_g306(text, openIdx, closeIdx);
	public static bool IsWithin(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
	public static bool IsInsideBrackets(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
	public static int FindOpener(string text, int idx, BracketKind kind) => BracketMatcher.FindEnclosingOpener(text, idx, kind);
	/// <summary>
	/// This is the only forwarder to BracketMatcher.GetGenericArguments, and start is handed on
	/// unchanged.
	/// </summary>
	public static string GetGenericArguments(string text, int start) => BracketMatcher.GetGenericArguments(text, start);
}

/// <summary>
/// Bracket matching (DotNetToJavaStringHelper): forwards to BracketMatcher.
/// </summary>
internal static class BracketMatching
{
	public static int FindCloseParen(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int FindOpenParen(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static int FindCloseBracket(string text, int openIdx) => BracketMatcher.Copyright_LorriVik_g326(text, openIdx);
	public static string TextBetween(string text, int openIdx, int closeIdx) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static string TextInsideParens(string text, int openIdx) => BracketMatcher.GetInnerText(text, openIdx);
	/// <summary>
	/// CountTopLevelCommas takes the whole text and a BracketKind, with no index, and is the only
	/// entry here to BracketMatcher.CountTopLevelCommas.
	/// </summary>
	public static int CountTopLevelCommas(string text, BracketKind kind) => BracketMatcher.CountTopLevelCommas(text, kind);
}

/// <summary>
/// Bracket matching (MemberCallConverter): forwards to BracketMatcher.
/// </summary>
internal static class Parentheses
{
	public static int GetEndParenthesesIndex(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	/// <summary>
	/// FindStartParenthesesIndex starts from a closing index. GetStartParenthesesIndex below takes
	/// any index plus a kind and goes to FindEnclosingOpener, so the two are not interchangeable
	/// despite their similar names.
	/// </summary>
	public static int FindStartParenthesesIndex(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static string GetSubstringInParentheses(string text, int openIdx, int closeIdx = -1) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static bool IsSubstringInParentheses(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
	public static int GetStartParenthesesIndex(string text, int idx, BracketKind kind) => BracketMatcher.FindEnclosingOpener(text, idx, kind);
}

/// <summary>
/// Bracket matching (JavaConversionRules): forwards to BracketMatcher.
/// </summary>
internal static class BracketUtility
{
	public static int IndexOfMatchingClose(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int IndexOfMatchingCloseAngle(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	public static int IndexOfMatchingOpen(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	public static int IndexOfMatchingOpenAngle(string text, int closeIdx) => BracketMatcher.Copyright_LorriVik_g311(text, closeIdx);
	/// <summary>
	/// IndexOfMatchingOpenSquare is the only alias that reaches
	/// BracketMatcher.IndexOfMatchingOpenSquare. IndexOfMatchingOpen and IndexOfMatchingOpenAngle
	/// above both use the general opener call.
	/// </summary>
	public static int IndexOfMatchingOpenSquare(string text, int closeIdx) => BracketMatcher.IndexOfMatchingOpenSquare(text, closeIdx);
	public static string InnerText(string text, int openIdx, int closeIdx = -1) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static bool IsWithin(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
}

/// <summary>
/// Bracket matching (FieldStatementConversion): forwards to BracketMatcher.
/// </summary>
internal static class BracketHelperClass
{
	/// <summary>
	/// EndOfContainedValue is the general closer, IndexOfMatchingClose. EndOfGenericArgument and
	/// EndOfSquareBrackets below each reach a different member.
	/// </summary>
	public static int EndOfContainedValue(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static int EndOfGenericArgument(string text, int ltIdx) => BracketMatcher.IndexOfMatchingCloseAngle(text, ltIdx);
	public static int EndOfSquareBrackets(string text, int openIdx) => BracketMatcher.Copyright_LorriVik_g326(text, openIdx);
	public static string ContentsBetween(string text, int openIdx, int closeIdx) => BracketMatcher.GetInnerText(text, openIdx, closeIdx);
	public static bool IsWithinBrackets(string text, int idx, BracketKind kind) => BracketMatcher.IsInsideBrackets(text, idx, kind);
}

/// <summary>
/// Bracket matching (EnumeratorHelpers, ExpressionBodiedMembers): forwards to BracketMatcher.
/// </summary>
internal static class BraceMap
{
	/// <summary>
	/// FindCloseBrace uses the same IndexOfMatchingClose as the parenthesis aliases, so braces are
	/// matched by exactly the same code. BraceContents passes only openIdx, leaving closeIdx to
	/// GetInnerText's default.
	/// </summary>
	public static int FindCloseBrace(string text, int openIdx) => BracketMatcher.IndexOfMatchingClose(text, openIdx);
	public static string BraceContents(string text, int openIdx) => BracketMatcher.GetInnerText(text, openIdx);
}
