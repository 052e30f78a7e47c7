// The callers spell the bracket kind of the existing enum BracketKind also as BracketType and BracketKind
// (only as enum values, e.g. BracketType.Round), so both names are aliases of it.
global using BracketType = BracketKind;

using System;
using System.Collections.Generic;

/// <summary>
/// Bracket matching in a line or expression: ( ), [ ], { } and &lt; &gt;. Brackets inside string
/// and char literals ("...", @"...", '...', as CodeTextSearch reads them) do not count; only brackets of
/// the same kind as the one matched are counted. Positions are indexes into the text; -1 means
/// "not found".
/// </summary>
internal static class BracketMatcher
{
	/// <summary>
	/// Index of the bracket closing the one at openIdx ('(', '[', '{' or '&lt;'), e.g. ("f(a(b), c)", 1)
	/// gives 9. -1 when openIdx is not an opening bracket or the bracket is not closed in text.
	/// </summary>
	public static int IndexOfMatchingClose(string text, int openIdx)
	{
		if (text == null || openIdx < 0 || openIdx >= text.Length)
			return -1;
		char open = text[openIdx];
		char close = CloserOf(open);
		if (close == '\0')
			return -1;
		int depth = 0;
		for (int i = openIdx; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = LiteralEnd(text, i);
			}
			else if (c == open)
			{
				depth++;
			}
			else if (c == close)
			{
				depth--;
				if (depth == 0)
					return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Like IndexOfMatchingClose, but a '[' group is followed through the '[' groups that come right after it
	/// (blanks between are allowed), up to maxGroups groups: for "a[i][j]" from the first '[' with
	/// maxGroups 2 the result is the last ']' and groups is 2. groups is the number of groups
	/// matched (0 when the first is not closed); the result is the closer of the last one.
	/// </summary>
	public static int IndexOfMatchingClose(string text, int openIdx, int maxGroups, out int groups)
	{
		groups = 0;
		int lastClose = -1;
		int close = IndexOfMatchingClose(text, openIdx);
		while (close > -1)
		{
			groups++;
			lastClose = close;
			if (groups >= maxGroups || text[openIdx] != '[')
				break;
			int next = close + 1;
			while (next < text.Length && char.IsWhiteSpace(text[next]))
				next++;
			if (next >= text.Length || text[next] != '[')
				break;
			openIdx = next;
			close = IndexOfMatchingClose(text, openIdx);
		}
		return lastClose;
	}

	/// <summary>
	/// The text between the bracket at openIdx and its closer, as it is (not trimmed), e.g.
	/// ("f( a, b )", 1) gives " a, b ". Without closeIdx (or with -1) the closer is found with
	/// IndexOfMatchingClose. "" when there is no closer.
	/// </summary>
	public static string GetInnerText(string text, int openIdx, int closeIdx = -1)
	{
		if (closeIdx == -1)
			closeIdx = IndexOfMatchingClose(text, openIdx);
		if (text == null || openIdx < 0 || closeIdx <= openIdx || closeIdx > text.Length)
			return "";
		return text.Substring(openIdx + 1, closeIdx - openIdx - 1);
	}

	/// <summary>
	/// The text between the brackets like GetInnerText, trimmed: ("f( a, b )", 1) gives "a, b".
	/// </summary>
	public static string Copyright_LorriVik_g306(string text, int openIdx, int closeIdx = -1)
	{
		return GetInnerText(text, openIdx, closeIdx).Trim();
	}

	/// <summary>
	/// Index of the bracket opening the one at closeIdx (')', ']', '}' or '&gt;'), e.g.
	/// ("(a(b))", 5) gives 0. -1 when closeIdx is not a closing bracket or has no opener, so a
	/// '&gt;' of a shift or comparison gives -1.
	/// </summary>
	public static int Copyright_LorriVik_g311(string text, int closeIdx)
	{
		if (text == null || closeIdx < 0 || closeIdx >= text.Length)
			return -1;
		char close = text[closeIdx];
		char open = OpenerOf(close);
		if (open == '\0')
			return -1;
		bool[] inLiteral = LiteralMask(text, closeIdx);
		int depth = 0;
		for (int i = closeIdx; i >= 0; i--)
		{
			if (inLiteral[i])
				continue;
			char c = text[i];
			if (c == close)
			{
				depth++;
			}
			else if (c == open)
			{
				depth--;
				if (depth == 0)
					return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Index of the '[' that opens the run of '[...]' groups ending with the ']' at closeIdx, e.g.
	/// "new int[3][4]" from the last ']' gives the index of the first '['. -1 when there is no
	/// opener.
	/// </summary>
	public static int IndexOfMatchingOpenSquare(string text, int closeIdx)
	{
		int open = Copyright_LorriVik_g311(text, closeIdx);
		while (open > -1 && text[closeIdx] == ']')
		{
			int previous = open - 1;
			while (previous >= 0 && char.IsWhiteSpace(text[previous]))
				previous--;
			if (previous < 0 || text[previous] != ']')
				break;
			int previousOpen = Copyright_LorriVik_g311(text, previous);
			if (previousOpen == -1)
				break;
			closeIdx = previous;
			open = previousOpen;
		}
		return open;
	}

	/// <summary>
	/// Index of the '&gt;' closing the generic argument list whose '&lt;' is at ltIdx, e.g.
	/// ("Map&lt;K, List&lt;V&gt;&gt; m", 3) gives 16. -1 when there is none.
	/// </summary>
	public static int IndexOfMatchingCloseAngle(string text, int ltIdx)
	{
		if (text == null || ltIdx < 0 || ltIdx >= text.Length || text[ltIdx] != '<')
			return -1;
		return IndexOfMatchingClose(text, ltIdx);
	}

	/// <summary>
	/// Index of the ']' closing the '[' at openIdx; when more '[...]' groups follow directly (as in
	/// "int[][] a" or "x[i][j]") the last one's ']'. For another bracket the same as IndexOfMatchingClose.
	/// </summary>
	public static int Copyright_LorriVik_g326(string text, int openIdx)
	{
		return IndexOfMatchingClose(text, openIdx, int.MaxValue, out _);
	}

	/// <summary>
	/// Index of the innermost opening bracket of the given kind that is still open at idx (idx
	/// itself is not counted), e.g. ("f(a, g(b), c)", 11, Round) gives 1. -1 when idx is not inside
	/// such a pair (brackets in literals before idx are skipped).
	/// </summary>
	public static int FindEnclosingOpener(string text, int idx, BracketKind kind)
	{
		char open = OpenerOf(kind);
		if (text == null || open == '\0')
			return -1;
		char close = CloserOf(open);
		int end = Math.Min(idx, text.Length);
		List<int> openers = new List<int>();
		for (int i = 0; i < end; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = LiteralEnd(text, i);
			}
			else if (c == open)
			{
				openers.Add(i);
			}
			else if (c == close && openers.Count > 0)
			{
				openers.RemoveAt(openers.Count - 1);
			}
		}
		return openers.Count > 0 ? openers[openers.Count - 1] : -1;
	}

	/// <summary>
	/// True when idx lies inside a bracket pair of the given kind (see FindEnclosingOpener).
	/// </summary>
	public static bool IsInsideBrackets(string text, int idx, BracketKind kind)
	{
		return FindEnclosingOpener(text, idx, kind) > -1;
	}

	/// <summary>
	/// Number of commas directly inside the outermost bracket of the given kind, not nested in
	/// other brackets or literals: ("[i, f(a, b)]", Square) gives 1.
	/// </summary>
	public static int CountTopLevelCommas(string text, BracketKind kind)
	{
		char kindOpen = OpenerOf(kind);
		List<char> open = new List<char>();
		int count = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = LiteralEnd(text, i);
			}
			else if (c == '(' || c == '[' || c == '{' || (c == '<' && kind == BracketKind.Angle))
			{
				open.Add(c);
			}
			else if (c == ')' || c == ']' || c == '}' || (c == '>' && kind == BracketKind.Angle))
			{
				if (open.Count > 0)
					open.RemoveAt(open.Count - 1);
			}
			else if (c == ',' && open.Count == 1 && open[0] == kindOpen)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The text inside the first generic argument list at or after start, e.g.
	/// ("class Pair&lt;K, V&gt; : Base", 0) gives "K, V". "" when there is none.
	/// </summary>
	public static string GetGenericArguments(string text, int start)
	{
		for (int i = Math.Max(start, 0); i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = LiteralEnd(text, i);
			}
			else if (c == '<')
			{
				return GetInnerText(text, i, IndexOfMatchingCloseAngle(text, i));
			}
		}
		return "";
	}

	/// <summary>
	/// Index of the last character of the string or char literal whose opening quote is at
	/// quoteIdx (the literal rules are CodeTextSearch's); an unclosed literal runs to the end of the text.
	/// Also used by the block search (BlockSearch) and the identifier tests (IdentifierReader).
	/// </summary>
	internal static int LiteralEnd(string text, int quoteIdx)
	{
		int close = CodeTextSearch.IndexOfClosingQuote(text, quoteIdx);
		return close == -1 ? text.Length - 1 : close;
	}

	/// <summary>
	/// For each index up to and including last: true when it is inside a literal (quotes
	/// included).
	/// </summary>
	private static bool[] LiteralMask(string text, int last)
	{
		bool[] mask = new bool[last + 1];
		for (int i = 0; i <= last; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int end = LiteralEnd(text, i);
				for (int j = i; j <= end && j <= last; j++)
					mask[j] = true;
				i = end;
			}
		}
		return mask;
	}

	private static char CloserOf(char open)
	{
		switch (open)
		{
			case '(': return ')';
			case '[': return ']';
			case '{': return '}';
			case '<': return '>';
			default: return '\0';
		}
	}

	private static char OpenerOf(char close)
	{
		switch (close)
		{
			case ')': return '(';
			case ']': return '[';
			case '}': return '{';
			case '>': return '<';
			default: return '\0';
		}
	}

	private static char OpenerOf(BracketKind kind)
	{
		switch (kind)
		{
			case BracketKind.Round: return '(';
			case BracketKind.Square: return '[';
			case BracketKind.Curly: return '{';
			case BracketKind.Angle: return '<';
			default: return '\0';
		}
	}
}
