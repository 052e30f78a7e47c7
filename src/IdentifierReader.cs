/// <summary>
/// Identifier reading: names read forward from or backward to a position, and tests on names and
/// identifier characters. An identifier character is a letter, a digit or '_'; a qualified name
/// is identifiers joined by '.' without blanks ("System.IO.File").
/// </summary>
internal static class IdentifierReader
{
	/// <summary>
	/// True for a letter, a digit or '_'.
	/// </summary>
	public static bool IsIdentifierChar(char c)
	{
		return char.IsLetterOrDigit(c) || c == '_';
	}

	/// <summary>
	/// The qualified name starting at idx, blanks before it skipped: ("new java.util.List&lt;T&gt;()", 3)
	/// gives "java.util.List". "" when no identifier starts there.
	/// </summary>
	public static string Copyright_LorriVik_g1396(string text, int idx)
	{
		int start = SkipBlanksForward(text, idx);
		int end = IdentifierEnd(text, start);
		while (end > start && end + 1 < text.Length && text[end] == '.' && IsIdentifierChar(text[end + 1]))
			end = IdentifierEnd(text, end + 1);
		return text.Substring(start, end - start);
	}

	/// <summary>
	/// The simple name (no dots) starting at idx, blanks before it skipped: (").Append(x)", 2)
	/// gives "Append".
	/// </summary>
	public static string ReadIdentifierAt(string text, int idx)
	{
		int start = SkipBlanksForward(text, idx);
		return text.Substring(start, IdentifierEnd(text, start) - start);
	}

	/// <summary>
	/// The word (simple name, no dots) ending at idx, blanks at idx skipped backward; -1 means
	/// the end of the text: ("enum Color : int", 10) and ("enum Color ", -1) give "Color",
	/// ("A.B.Name", -1) gives "Name".
	/// </summary>
	public static string ReadWordEndingAt(string text, int idx)
	{
		int last = SkipBlanksBackward(text, idx);
		int start = IdentifierStart(text, last);
		return text.Substring(start, last + 1 - start);
	}

	/// <summary>
	/// The qualified name ending at idx, blanks at idx skipped backward; -1 means the end of the
	/// text: ("x = this.list.Add(", 16) gives "this.list.Add".
	/// </summary>
	public static string ReadQualifiedNameEndingAt(string text, int idx)
	{
		int last = SkipBlanksBackward(text, idx);
		int start = IdentifierStart(text, last);
		while (start <= last && start > 1 && text[start - 1] == '.' && IsIdentifierChar(text[start - 2]))
			start = IdentifierStart(text, start - 2);
		return text.Substring(start, last + 1 - start);
	}

	/// <summary>
	/// True when expr is exactly a qualified name ("a", "this.b.c"): no blanks, operators, calls
	/// or indexes.
	/// </summary>
	public static bool IsQualifiedName(string expr)
	{
		if (string.IsNullOrEmpty(expr))
			return false;
		foreach (string part in expr.Split('.'))
		{
			if (!IsIdentifier(part))
				return false;
		}
		return true;
	}

	/// <summary>
	/// True when text is one identifier: a letter or '_' followed by identifier characters.
	/// </summary>
	public static bool IsIdentifier(string text)
	{
		if (string.IsNullOrEmpty(text) || !(char.IsLetter(text[0]) || text[0] == '_'))
			return false;
		foreach (char c in text)
		{
			if (!IsIdentifierChar(c))
				return false;
		}
		return true;
	}

	/// <summary>
	/// True when a word can start at idx: idx is in the text and the character before it is not
	/// an identifier character.
	/// </summary>
	public static bool IsWordStart(string text, int idx)
	{
		return idx >= 0 && idx < text.Length && (idx == 0 || !IsIdentifierChar(text[idx - 1]));
	}

	/// <summary>
	/// True when the operand has an operator outside brackets and literals (an operator
	/// character, or a blank as in "x as T" or "new T()"), or starts with a bracketed part that
	/// does not end it, as a cast "(String)x" does; such an operand needs parentheses before a
	/// member is appended to it.
	/// </summary>
	public static bool ContainsOperator(string text)
	{
		string operand = text.Trim();
		if (operand.StartsWith('(') && BracketMatcher.IndexOfMatchingClose(operand, 0) != operand.Length - 1)
			return true;
		int depth = 0;
		for (int i = 0; i < operand.Length; i++)
		{
			char c = operand[i];
			if (c == '"' || c == '\'')
				i = BracketMatcher.LiteralEnd(operand, i);
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (depth == 0 && (char.IsWhiteSpace(c) || "+-*/%&|^!~?:<>=".IndexOf(c) > -1))
				return true;
		}
		return false;
	}

	/// <summary>
	/// text in parentheses: "a + b" gives "(a + b)".
	/// </summary>
	public static string SurroundWithParens(string text)
	{
		return "(" + text + ")";
	}

	/// <summary>
	/// True when the argument is a member access such as "this.x", "a.b" or "items[i].count": it
	/// has a '.' outside brackets and literals.
	/// </summary>
	public static bool IsMemberAccess(string argument)
	{
		int depth = 0;
		for (int i = 0; i < argument.Length; i++)
		{
			char c = argument[i];
			if (c == '"' || c == '\'')
				i = BracketMatcher.LiteralEnd(argument, i);
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (c == '.' && depth == 0)
				return true;
		}
		return false;
	}

	private static int SkipBlanksForward(string text, int idx)
	{
		int i = System.Math.Max(idx, 0);
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		return System.Math.Min(i, text.Length);
	}

	/// <summary>
	/// Index of the last non-blank character at or before idx (-1 or past the end = from the end
	/// of the text); -1 when there is none.
	/// </summary>
	private static int SkipBlanksBackward(string text, int idx)
	{
		int i = idx < 0 || idx >= text.Length ? text.Length - 1 : idx;
		while (i >= 0 && char.IsWhiteSpace(text[i]))
			i--;
		return i;
	}

	/// <summary>
	/// Index after the run of identifier characters starting at start.
	/// </summary>
	private static int IdentifierEnd(string text, int start)
	{
		int i = start;
		while (i < text.Length && IsIdentifierChar(text[i]))
			i++;
		return i;
	}

	/// <summary>
	/// Index of the first character of the run of identifier characters ending at last (last + 1
	/// when text[last] is not one).
	/// </summary>
	private static int IdentifierStart(string text, int last)
	{
		int i = last;
		while (i >= 0 && IsIdentifierChar(text[i]))
			i--;
		return i + 1;
	}
}

/// <summary>
/// Identifier reading (SymbolTable, MemberConverter, MemberCallConverter): forwards to IdentifierReader.
/// Partial: the preceding-operand reader of this name belongs to ExpressionNavigator.
/// </summary>
static partial class Identifiers
{
	public static bool IsIdentifier(string text) => IdentifierReader.IsIdentifier(text);
	public static bool IsValid(string text) => IdentifierReader.IsIdentifier(text);
	public static string ReadIdentifierAt(string text, int idx) => IdentifierReader.ReadIdentifierAt(text, idx);
	public static string ReadQualifiedNameAt(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string GetLastWord(string text, int idx) => IdentifierReader.ReadWordEndingAt(text, idx);
	public static string GetLastIdentifier(string text, int idx) => IdentifierReader.ReadWordEndingAt(text, idx);
	public static bool NeedsParentheses(string text) => IdentifierReader.ContainsOperator(text);
	public static bool ContainsOperator(string text) => IdentifierReader.ContainsOperator(text);
	public static string SurroundWithParens(string text) => IdentifierReader.SurroundWithParens(text);
}

/// <summary>
/// Identifier reading (JavaConversionRules): forwards to IdentifierReader.
/// </summary>
internal static class IdentifierUtility
{
	public static string IdentifierAt(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string IdentifierEndingAt(string text, int idx) => IdentifierReader.ReadQualifiedNameEndingAt(text, idx);
	public static string WordAtIndex(string text, int idx) => IdentifierReader.ReadWordEndingAt(text, idx);
	public static bool IsIdentifierChar(char c) => IdentifierReader.IsIdentifierChar(c);
	public static bool IsQualifiedName(string expr) => IdentifierReader.IsQualifiedName(expr);
}

/// <summary>
/// Identifier reading (JavaConversionHelper, CSharpToJavaLogic): forwards to IdentifierReader.
/// </summary>
internal static class IdentifierHelper
{
	public static string ReadIdentifier(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string GetLeadingName(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string ReadQualifiedIdentifier(string text, int idx) => IdentifierReader.ReadQualifiedNameEndingAt(text, idx);
	public static bool IsQualifiedIdentifier(string expr) => IdentifierReader.IsQualifiedName(expr);
	public static bool IsIdentifierCharacter(char c) => IdentifierReader.IsIdentifierChar(c);
	public static bool IsStandaloneAt(string text, int idx) => IdentifierReader.IsWordStart(text, idx);
}

/// <summary>
/// Identifier reading (CodeBlocks): forwards to IdentifierReader. GetWordBefore reads a qualified name
/// (CodeBlocks needs "IFoo.Bar" whole), GetLastIdentifierPart its last part.
/// </summary>
internal static class CodeWords
{
	public static string GetWordAt(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string GetWordBefore(string text, int idx) => IdentifierReader.ReadQualifiedNameEndingAt(text, idx);
	public static string GetLastIdentifierPart(string text, int idx) => IdentifierReader.ReadWordEndingAt(text, idx);
}

/// <summary>
/// Identifier reading (EnumeratorHelpers, HelperClassRegistry, ExpressionBodiedMembers,
/// Functions): forwards to IdentifierReader.
/// </summary>
internal static class NameHelper
{
	public static string ExtractQualifiedName(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string ExtractQualifiedNameBackwards(string text, int idx) => IdentifierReader.ReadQualifiedNameEndingAt(text, idx);
	public static string GetSimpleName(string name, int idx) => IdentifierReader.ReadWordEndingAt(name, idx);
	public static bool IsMemberAccess(string argument) => IdentifierReader.IsMemberAccess(argument);
}

/// <summary>
/// Identifier character tests (MemberCallConverter): forwards to IdentifierReader.
/// </summary>
internal static class CharTests
{
	public static bool IsIdentifierChar(char c) => IdentifierReader.IsIdentifierChar(c);
	public static bool IsWordStart(string text, int idx) => IdentifierReader.IsWordStart(text, idx);
}

/// <summary>
/// Identifier reading (FieldStatementConversion): forwards to IdentifierReader.
/// </summary>
internal static class IdentifierHelperClass
{
	public static string ExtractDataType(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string ExtractIdentifier(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
}

/// <summary>
/// Identifier reading (VariableMapping): forwards to IdentifierReader.
/// </summary>
internal static class Tokens
{
	public static string GetWordAt(string text, int idx) => IdentifierReader.Copyright_LorriVik_g1396(text, idx);
	public static string GetSegment(string name, int idx) => IdentifierReader.ReadWordEndingAt(name, idx);
}

/// <summary>
/// Identifier reading (Helpers_for_Property_Methods): forwards to IdentifierReader.
/// </summary>
internal static class IdentifierParser
{
	public static string Get_Name_At(string text, int idx) => IdentifierReader.ReadIdentifierAt(text, idx);
}

/// <summary>
/// Identifier tests (DotNetToJavaStringHelper): forwards to IdentifierReader.
/// </summary>
internal static class IdentifierChecks
{
	public static bool IsQualifiedName(string expr) => IdentifierReader.IsQualifiedName(expr);
}
