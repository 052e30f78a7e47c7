using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Code-aware text search and replace. "Outside literals" means outside "..." string literals,
/// '...' char literals and verbatim @"..." strings (where "" is a quote and '\' no escape); an
/// opening quote itself counts as code, so a search for "\"" finds the start of a literal.
/// A whole word may not be preceded or followed by an identifier character (letter, digit or
/// '_'); the check applies at each end of the pattern that is itself an identifier character.
/// The replace and index-of-word searches (ReplaceWholeWord, IndexOfWholeWord) also skip a match right after '.', so
/// "GetType()" does not match "x.GetType()" and "Int32.Parse" does not match inside
/// "System.Int32.Parse" (the callers rewrite the qualified forms separately).
/// </summary>
public static class CodeTextSearch
{
	/// <summary>
	/// Replaces every whole-word occurrence of find, e.g. ("uint x = y.uint2;", "uint", "int")
	/// gives "int x = y.uint2;". outsideLiterals leaves string and char literals untouched;
	/// caseSensitive false compares ignoring case.
	/// </summary>
	public static string ReplaceWholeWord(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive)
	{
		return ReplaceAll(text, find, replacement, outsideLiterals, caseSensitive, true);
	}

	/// <summary>
	/// Replaces every occurrence of find (not only whole words), e.g. "=>" with "->".
	/// outsideLiterals leaves string and char literals untouched; caseSensitive false compares
	/// ignoring case.
	/// </summary>
	public static string Copyright_LorriVik_g2241(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive)
	{
		return ReplaceAll(text, find, replacement, outsideLiterals, caseSensitive, false);
	}

	/// <summary>
	/// True when find starts at index; skipBlanks first moves index past whitespace, so
	/// (line, 0, "package ", true, true) means "the line starts with package". With wholeWord the
	/// match must not be part of a longer identifier ("do" does not match "double").
	/// </summary>
	public static bool MatchesAt(string text, int index, string find, bool skipBlanks, bool wholeWord)
	{
		if (skipBlanks)
			index = SkipBlanksForward(text, index);
		if (index < 0 || index + find.Length > text.Length || string.CompareOrdinal(text, index, find, 0, find.Length) != 0)
			return false;
		return !wholeWord || IsWordAt(text, index, find.Length, false);
	}

	/// <summary>
	/// True when the char at index (after whitespace when skipBlanks) is c.
	/// </summary>
	public static bool MatchesAt(string text, int index, char c, bool skipBlanks)
	{
		if (skipBlanks)
			index = SkipBlanksForward(text, index);
		return index >= 0 && index < text.Length && text[index] == c;
	}

	/// <summary>
	/// True when find ends at index (the index of its last char); skipBlanks first moves index
	/// back over whitespace, so (line, line.Length - 1, "==", true, true) is true for "x == ".
	/// With wholeWord the match must not be part of a longer identifier ("byte" does not match
	/// the end of "sbyte").
	/// </summary>
	public static bool EndsWithAt(string text, int index, string find, bool skipBlanks, bool wholeWord)
	{
		if (skipBlanks)
			index = SkipBlanksBackward(text, index);
		int start = index - find.Length + 1;
		if (start < 0 || index >= text.Length || string.CompareOrdinal(text, start, find, 0, find.Length) != 0)
			return false;
		return !wholeWord || IsWordAt(text, start, find.Length, false);
	}

	/// <summary>
	/// True when the char at index (after moving back over whitespace when skipBlanks) is c.
	/// </summary>
	public static bool EndsWithAt(string text, int index, char c, bool skipBlanks)
	{
		if (skipBlanks)
			index = SkipBlanksBackward(text, index);
		return index >= 0 && index < text.Length && text[index] == c;
	}

	/// <summary>
	/// Index of the first whole-word occurrence of word at or after start, not right after '.'
	/// (and outside literals when outsideLiterals); -1 if none.
	/// </summary>
	public static int IndexOfWholeWord(string text, string word, int start, bool outsideLiterals)
	{
		if (word.Length == 0)
			return -1;
		return Search(text, start, outsideLiterals, i => string.CompareOrdinal(text, i, word, 0, word.Length) == 0 && IsWordAt(text, i, word.Length, true));
	}

	/// <summary>
	/// Index of the first occurrence of find at or after start (outside literals when
	/// outsideLiterals; not whole-word); -1 if none.
	/// </summary>
	public static int IndexOfCode(string text, string find, int start, bool outsideLiterals)
	{
		if (find.Length == 0)
			return -1;
		return Search(text, start, outsideLiterals, i => string.CompareOrdinal(text, i, find, 0, find.Length) == 0);
	}

	/// <summary>
	/// Index of the first c outside literals at or after start; -1 if none.
	/// </summary>
	public static int IndexOfCode(string text, char c, int start)
	{
		return Search(text, start, true, i => text[i] == c);
	}

	/// <summary>
	/// Index of the last c outside literals at or before before (before = -1: from the end); -1
	/// if none.
	/// </summary>
	public static int LastIndexOfCodeChar(string text, char c, int before)
	{
		bool[] code = CodeMask(text);
		int i = before < 0 || before >= text.Length ? text.Length - 1 : before;
		for (; i >= 0; i--)
		{
			if (code[i] && text[i] == c)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Index of the first operator of operators found outside literals at or after start, with
	/// that operator in op. At one position the operators are tried in list order, so a list
	/// holding "++" before "+" reports "++".
	/// </summary>
	public static int IndexOfCodeOfAnyType(string code, int start, IReadOnlyList<string> operators, out string op)
	{
		string found = "";
		int index = Search(code, start, true, i =>
		{
			foreach (string candidate in operators)
			{
				if (candidate.Length > 0 && string.CompareOrdinal(code, i, candidate, 0, candidate.Length) == 0)
				{
					found = candidate;
					return true;
				}
			}
			return false;
		});
		op = found;
		return index;
	}

	/// <summary>
	/// Splits text at separator where it is outside literals and not nested in (), [], {} or a
	/// generic argument list &lt;...&gt;, e.g. ("a, f(b, c), Map&lt;K, V&gt; m", ',') gives "a",
	/// " f(b, c)", " Map&lt;K, V&gt; m". "" gives one empty item; items are trimmed only when
	/// trimItems.
	/// </summary>
	public static List<string> SplitTopLevel(string text, char separator, bool trimItems)
	{
		List<string> items = new List<string>();
		int depth = 0;
		int itemStart = 0;
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int close = ClosingQuote(text, i);
				i = close == -1 ? text.Length : close + 1;
				continue;
			}
			if (depth == 0 && c == separator)
			{
				items.Add(text.Substring(itemStart, i - itemStart));
				itemStart = i + 1;
			}
			else if (c == '(' || c == '[' || c == '{')
			{
				depth++;
			}
			else if (c == ')' || c == ']' || c == '}')
			{
				depth--;
			}
			else if (c == '<')
			{
				int close = GenericClose(text, i);
				if (close > -1)
				{
					i = close + 1;
					continue;
				}
			}
			i++;
		}
		items.Add(text.Substring(itemStart));
		if (trimItems)
		{
			for (int k = 0; k < items.Count; k++)
				items[k] = items[k].Trim();
		}
		return items;
	}

	/// <summary>
	/// First non-whitespace char at or after index; '\0' if there is none.
	/// </summary>
	public static char NextNonWhitespaceChar(string text, int index)
	{
		for (int i = Math.Max(index, 0); i < text.Length; i++)
		{
			if (!char.IsWhiteSpace(text[i]))
				return text[i];
		}
		return '\0';
	}

	/// <summary>
	/// Last non-whitespace char at or before index; '\0' if there is none (also for index -1).
	/// </summary>
	public static char PreviousNonWhitespaceChar(string text, int index)
	{
		for (int i = Math.Min(index, text.Length - 1); i >= 0; i--)
		{
			if (!char.IsWhiteSpace(text[i]))
				return text[i];
		}
		return '\0';
	}

	/// <summary>
	/// The leading whitespace (indentation) of line.
	/// </summary>
	public static string GetIndentation(string line)
	{
		int i = 0;
		while (i < line.Length && char.IsWhiteSpace(line[i]))
			i++;
		return line.Substring(0, i);
	}

	/// <summary>
	/// line without its trailing whitespace.
	/// </summary>
	public static string TrimTrailingWhitespace(string line)
	{
		return line.TrimEnd();
	}

	/// <summary>
	/// Trims text in place.
	/// </summary>
	public static void Trim(ref string text)
	{
		text = text.Trim();
	}

	/// <summary>
	/// text with all whitespace removed, e.g. " x = x.And(y); " gives "x=x.And(y);".
	/// </summary>
	public static string ExtendedTrim(string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (!char.IsWhiteSpace(c))
				result.Append(c);
		}
		return result.ToString();
	}

	/// <summary>
	/// Tidies a rewritten declaration after modifiers were removed: the indentation is kept, every
	/// run of whitespace after it (outside literals) becomes one space and trailing whitespace is
	/// dropped, e.g. "    public  class Foo " gives "    public class Foo".
	/// </summary>
	public static void Copyright_LorriVik_g2251(ref string declaration)
	{
		string indentation = GetIndentation(declaration);
		bool[] code = CodeMask(declaration);
		StringBuilder result = new StringBuilder(indentation, declaration.Length);
		for (int i = indentation.Length; i < declaration.Length; i++)
		{
			char c = declaration[i];
			if (code[i] && char.IsWhiteSpace(c))
			{
				if (result.Length > indentation.Length && result[result.Length - 1] != ' ')
					result.Append(' ');
			}
			else
			{
				result.Append(c);
			}
		}
		declaration = result.ToString().TrimEnd();
	}

	/// <summary>
	/// text split into lines at "\r\n" (a lone "\n" or "\r" also ends a line).
	/// </summary>
	public static List<string> SplitLines(string text)
	{
		return new List<string>(text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None));
	}

	/// <summary>
	/// text repeated count times ("" for count 0 or less).
	/// </summary>
	public static string Repeat(int count, string text)
	{
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < count; i++)
			result.Append(text);
		return result.ToString();
	}

	/// <summary>
	/// Number of non-overlapping occurrences of find in text (ordinal).
	/// </summary>
	public static int CountOccurrences(string text, string find)
	{
		if (find.Length == 0)
			return 0;
		int count = 0;
		for (int i = text.IndexOf(find, StringComparison.Ordinal); i > -1; i = text.IndexOf(find, i + find.Length, StringComparison.Ordinal))
			count++;
		return count;
	}

	/// <summary>
	/// Number of times c occurs in text, e.g. 2 for "[][]" and '['.
	/// </summary>
	public static int Copyright_LorriVik_g2261(string text, char c)
	{
		int count = 0;
		foreach (char ch in text)
		{
			if (ch == c)
				count++;
		}
		return count;
	}

	/// <summary>
	/// text with every char that is not in chars removed, e.g. ("[3][4]", "[]") gives "[][]".
	/// </summary>
	public static string KeepOnlyChars(string text, string chars)
	{
		StringBuilder result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (chars.IndexOf(c) > -1)
				result.Append(c);
		}
		return result.ToString();
	}

	/// <summary>
	/// The char at index, or '\0' when index is outside the text. No whitespace is skipped.
	/// </summary>
	public static char CharAt(string text, int index)
	{
		return index >= 0 && index < text.Length ? text[index] : '\0';
	}

	/// <summary>
	/// char.IsLetter.
	/// </summary>
	public static bool IsLetter(char c)
	{
		return char.IsLetter(c);
	}

	/// <summary>
	/// Index of the quote that closes the literal opened at openQuote (a '"' or '\''); escapes are
	/// skipped, and for a verbatim @"..." string "" is an escaped quote. -1 when it is not closed.
	/// </summary>
	public static int IndexOfClosingQuote(string text, int openQuote)
	{
		return ClosingQuote(text, openQuote);
	}

	/// <summary>
	/// True when text is exactly one string literal, "..." or @"...", e.g. true for "\"a\"" and
	/// false for "\"a\" + \"b\"".
	/// </summary>
	public static bool Copyright_LorriVik_g2226(string text)
	{
		int open = text.StartsWith("@\"", StringComparison.Ordinal) ? 1 : 0;
		return text.Length > open + 1 && text[open] == '"' && ClosingQuote(text, open) == text.Length - 1;
	}

	/// <summary>
	/// True when text is the literal true or false.
	/// </summary>
	public static bool IsBooleanLiteral(string text)
	{
		return text == "true" || text == "false";
	}

	/// <summary>
	/// The contents of the string literal text starts with (without the quotes), e.g. "kernel32"
	/// for "\"kernel32\")"; "" when the literal is not closed.
	/// </summary>
	public static string ReadStringLiteral(string text)
	{
		int close = ClosingQuote(text, 0);
		return close == -1 ? "" : text.Substring(1, close - 1);
	}

	/// <summary>
	/// True when a \x escape with at least one hex digit starts at index (the backslash is not
	/// itself escaped).
	/// </summary>
	public static bool IsHexEscapeAt(string text, int index)
	{
		return IsEscapeAt(text, index, 'x');
	}

	/// <summary>
	/// True when a \u escape with at least one hex digit starts at index (the backslash is not
	/// itself escaped).
	/// </summary>
	public static bool IsUnicodeEscapeAt(string text, int index)
	{
		return IsEscapeAt(text, index, 'u');
	}

	/// <summary>
	/// Index of the '>' that ends an XML doc tag, searching from index; -1 if none.
	/// </summary>
	public static int IndexOfTagEnd(string text, int index)
	{
		return text.IndexOf('>', index);
	}

	/// <summary>
	/// True when str is a quoted format specifier of specifier length: one letter plus at most
	/// two precision digits, e.g. "X", "N2", "D10" (with the quotes).
	/// </summary>
	public static bool IsFormSpecifierLength(string str)
	{
		return str.Length >= 3 && str.Length <= 5 && str[0] == '"' && str[str.Length - 1] == '"';
	}

	/// <summary>
	/// Start of the expression name that ends just before the member at index: the last
	/// occurrence of name at or before index (ordinal), e.g. ("x = a.b.Get()", "a.b", 8) gives 4;
	/// -1 if none.
	/// </summary>
	public static int FindStatementStart(string code, string name, int index)
	{
		if (code.Length == 0)
			return -1;
		return code.LastIndexOf(name, Math.Min(index, code.Length - 1), StringComparison.Ordinal);
	}

	#region helpers

	private static bool IsIdentifierChar(char c)
	{
		return char.IsLetterOrDigit(c) || c == '_';
	}

	/// <summary>
	/// Whole-word test of the match [start, start + length): an identifier char at either end of
	/// the match may not continue into the text; with notAfterDot the match may not follow '.'.
	/// </summary>
	private static bool IsWordAt(string text, int start, int length, bool notAfterDot)
	{
		if (length == 0)
			return true;
		if (start > 0 && IsIdentifierChar(text[start]))
		{
			char before = text[start - 1];
			if (IsIdentifierChar(before) || (notAfterDot && before == '.'))
				return false;
		}
		int end = start + length;
		if (end < text.Length && IsIdentifierChar(text[end - 1]) && IsIdentifierChar(text[end]))
			return false;
		return true;
	}

	private static int SkipBlanksForward(string text, int index)
	{
		while (index >= 0 && index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}

	private static int SkipBlanksBackward(string text, int index)
	{
		while (index >= 0 && index < text.Length && char.IsWhiteSpace(text[index]))
			index--;
		return index;
	}

	/// <summary>
	/// True when the '"' at index opens a verbatim string (@"...", @$"..." or $@"...").
	/// </summary>
	private static bool IsVerbatimOpen(string text, int index)
	{
		if (index > 0 && text[index - 1] == '@')
			return true;
		return index > 1 && text[index - 1] == '$' && text[index - 2] == '@';
	}

	/// <summary>
	/// Index of the quote closing the literal opened at open; -1 when not closed.
	/// </summary>
	private static int ClosingQuote(string text, int open)
	{
		char quote = text[open];
		bool verbatim = quote == '"' && IsVerbatimOpen(text, open);
		int i = open + 1;
		while (i < text.Length)
		{
			char c = text[i];
			if (verbatim)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						i += 2;
						continue;
					}
					return i;
				}
			}
			else
			{
				if (c == '\\')
				{
					i += 2;
					continue;
				}
				if (c == quote)
					return i;
			}
			i++;
		}
		return -1;
	}

	/// <summary>
	/// For each position, true when it is code: outside literals, or the opening quote of one.
	/// </summary>
	private static bool[] CodeMask(string text)
	{
		bool[] code = new bool[text.Length];
		int i = 0;
		while (i < text.Length)
		{
			code[i] = true;
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int close = ClosingQuote(text, i);
				i = close == -1 ? text.Length : close + 1;
				continue;
			}
			i++;
		}
		return code;
	}

	/// <summary>
	/// First index at or after start where matchAt is true; with outsideLiterals, positions
	/// inside literals are not tried.
	/// </summary>
	private static int Search(string text, int start, bool outsideLiterals, Func<int, bool> matchAt)
	{
		int i = outsideLiterals ? 0 : Math.Max(start, 0);
		while (i < text.Length)
		{
			if (i >= start && matchAt(i))
				return i;
			char c = text[i];
			if (outsideLiterals && (c == '"' || c == '\''))
			{
				int close = ClosingQuote(text, i);
				if (close == -1)
					return -1;
				i = close + 1;
				continue;
			}
			i++;
		}
		return -1;
	}

	private static string ReplaceAll(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive, bool wholeWord)
	{
		if (find.Length == 0)
			return text;
		StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
		StringBuilder result = null;
		int copied = 0;
		int i = 0;
		while (i < text.Length)
		{
			if (i + find.Length <= text.Length && string.Compare(text, i, find, 0, find.Length, comparison) == 0 && (!wholeWord || IsWordAt(text, i, find.Length, true)))
			{
				result ??= new StringBuilder(text.Length);
				result.Append(text, copied, i - copied).Append(replacement);
				int end = i + find.Length;
				copied = end;
				// A literal that opens inside the match is skipped to its end.
				while (outsideLiterals && i < end)
				{
					char m = text[i];
					if (m == '"' || m == '\'')
					{
						int close = ClosingQuote(text, i);
						i = close == -1 ? text.Length : close + 1;
					}
					else
					{
						i++;
					}
				}
				i = Math.Max(i, end);
				continue;
			}
			char c = text[i];
			if (outsideLiterals && (c == '"' || c == '\''))
			{
				int close = ClosingQuote(text, i);
				i = close == -1 ? text.Length : close + 1;
				continue;
			}
			i++;
		}
		if (result == null)
			return text;
		return result.Append(text, copied, text.Length - copied).ToString();
	}

	/// <summary>
	/// When the '&lt;' at open starts a generic argument list, the index of its matching '&gt;':
	/// only type-name text (identifier chars, whitespace, '.', ',', '?', '[', ']' and nested
	/// &lt;...&gt;) may come between. -1 otherwise (a comparison operator).
	/// </summary>
	private static int GenericClose(string text, int open)
	{
		int depth = 0;
		for (int i = open; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '<')
			{
				depth++;
			}
			else if (c == '>')
			{
				depth--;
				if (depth == 0)
					return i;
			}
			else if (!(IsIdentifierChar(c) || char.IsWhiteSpace(c) || c == '.' || c == ',' || c == '?' || c == '[' || c == ']'))
			{
				return -1;
			}
		}
		return -1;
	}

	private static bool IsEscapeAt(string text, int index, char letter)
	{
		if (index < 0 || index + 2 >= text.Length || text[index] != '\\' || text[index + 1] != letter || !char.IsAsciiHexDigit(text[index + 2]))
			return false;
		// An even run of backslashes before index means this backslash starts an escape.
		int backslashes = 0;
		for (int i = index - 1; i >= 0 && text[i] == '\\'; i--)
			backslashes++;
		return backslashes % 2 == 0;
	}

	#endregion
}
