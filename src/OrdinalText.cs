using System;
using System.Text;

/// <summary>
/// Plain text editing and searching: ordinal comparisons only, string and char literals are not
/// treated specially (the code-aware searches are in CodeTextSearch). Positions follow the .NET string
/// methods: a start index searches forward from that index, a "before" index searches backward
/// and the match must end at or before it.
/// </summary>
public static class OrdinalText
{
	/// <summary>
	/// Replaces the range [start, start + length) of text with replacement, e.g. ("a.Equals(b)",
	/// 2, 6, "equals") gives "a.equals(b)".
	/// </summary>
	public static string ReplaceRange(string text, int start, int length, string replacement)
	{
		return string.Concat(text.AsSpan(0, start), replacement, text.AsSpan(start + length));
	}

	/// <summary>
	/// Replaces the single character at index with the given text, e.g. the '.' of "Owner.method"
	/// with "::".
	/// </summary>
	public static string Copyright_LorriVik_g736(string text, int index, string replacement)
	{
		return ReplaceRange(text, index, 1, replacement);
	}

	public static string Copyright_LorriVik_g736(string text, int index, char replacement)
	{
		return ReplaceRange(text, index, 1, replacement.ToString());
	}

	/// <summary>
	/// Ordinal StartsWith.
	/// </summary>
	public static bool StartsWithOrdinal(string text, string prefix)
	{
		return text.StartsWith(prefix, StringComparison.Ordinal);
	}

	/// <summary>
	/// Ordinal StartsWith of a word: when the prefix ends in an identifier character, the text
	/// must not continue that identifier (so "new Stream" does not match "new StreamReader").
	/// </summary>
	public static bool StartsWithWord(string text, string prefix)
	{
		if (!text.StartsWith(prefix, StringComparison.Ordinal))
			return false;
		return prefix.Length == 0 || prefix.Length == text.Length || !IsIdentifierChar(prefix[prefix.Length - 1]) || !IsIdentifierChar(text[prefix.Length]);
	}

	/// <summary>
	/// Ordinal EndsWith.
	/// </summary>
	public static bool EndsWithOrdinal(string text, string suffix)
	{
		return text.EndsWith(suffix, StringComparison.Ordinal);
	}

	/// <summary>
	/// Ordinal IndexOf from the start of text, or from start; -1 when not found.
	/// </summary>
	public static int Copyright_LorriVik_g741(string text, string find)
	{
		return text.IndexOf(find, StringComparison.Ordinal);
	}

	public static int Copyright_LorriVik_g741(string text, string find, int start)
	{
		return text.IndexOf(find, start, StringComparison.Ordinal);
	}

	/// <summary>
	/// Ordinal index of word at or after from, as a whole word: where the word begins or ends
	/// with an identifier character, the neighbouring character of the text must not be one
	/// (".class" matches in "Foo.class" but not in "Foo.classes"). -1 when not found.
	/// </summary>
	public static int IndexOfWord(string text, string word, int from)
	{
		int index = text.IndexOf(word, from, StringComparison.Ordinal);
		while (index > -1)
		{
			bool startsWord = word.Length == 0 || !IsIdentifierChar(word[0]) || index == 0 || !IsIdentifierChar(text[index - 1]);
			int end = index + word.Length;
			bool endsWord = word.Length == 0 || !IsIdentifierChar(word[word.Length - 1]) || end == text.Length || !IsIdentifierChar(text[end]);
			if (startsWord && endsWord)
				return index;
			index = text.IndexOf(word, index + 1, StringComparison.Ordinal);
		}
		return -1;
	}

	/// <summary>
	/// Ordinal LastIndexOf searching backwards from before: the match lies wholly in
	/// [0, before], so passing the index just after an operand finds that operand. Without
	/// before the whole text is searched. -1 when not found.
	/// </summary>
	public static int Copyright_LorriVik_g746(string text, string find, int before)
	{
		return text.LastIndexOf(find, before, StringComparison.Ordinal);
	}

	public static int Copyright_LorriVik_g746(string text, string find)
	{
		return text.LastIndexOf(find, StringComparison.Ordinal);
	}

	/// <summary>
	/// Text with every whitespace character removed, for compact comparisons such as
	/// "catch(...)".
	/// </summary>
	public static string RemoveWhitespace(string text)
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
	/// Ordinal Contains of a phrase anywhere in text.
	/// </summary>
	public static bool Contains(string text, string phrase)
	{
		return text.Contains(phrase, StringComparison.Ordinal);
	}

	/// <summary>
	/// Contains the word as a whole word (see IndexOfWord).
	/// </summary>
	public static bool ContainsWord(string text, string word)
	{
		return IndexOfWord(text, word, 0) > -1;
	}

	/// <summary>
	/// Case-insensitive IndexOf from the start of text, or from start; it matches inside longer
	/// words too. -1 when not found.
	/// </summary>
	public static int IndexOfIgnoreCase(string text, string find)
	{
		return text.IndexOf(find, StringComparison.OrdinalIgnoreCase);
	}

	public static int IndexOfIgnoreCase(string text, string find, int start)
	{
		return text.IndexOf(find, start, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Index of the initializer value at or after start, taking only positions outside curly
	/// braces opened after start, so the same text inside an initializer block is not matched.
	/// -1 when not found.
	/// </summary>
	public static int FindInitializer(string statement, string value, int start)
	{
		int depth = 0;
		for (int i = start; i + value.Length <= statement.Length; i++)
		{
			if (depth == 0 && string.CompareOrdinal(statement, i, value, 0, value.Length) == 0)
				return i;
			if (statement[i] == '{')
				depth++;
			else if (statement[i] == '}' && depth > 0)
				depth--;
		}
		return -1;
	}

	/// <summary>
	/// Ordinal equality.
	/// </summary>
	public static bool EqualsOrdinal(string a, string b)
	{
		return string.Equals(a, b, StringComparison.Ordinal);
	}

	/// <summary>
	/// Text without trailing whitespace.
	/// </summary>
	public static string TrimEndText(string text)
	{
		return text.TrimEnd();
	}

	/// <summary>
	/// The generic argument part of a type, from its first '&lt;' to the matching '&gt;', e.g.
	/// "List&lt;int&gt;" gives "&lt;int&gt;" and "Dictionary&lt;string, List&lt;int&gt;&gt;" gives
	/// "&lt;string, List&lt;int&gt;&gt;"; "" when there is none.
	/// </summary>
	public static string GetAngleBracketedTypeArg(string typeText)
	{
		int open = typeText.IndexOf('<');
		if (open == -1)
			return "";
		int depth = 0;
		for (int i = open; i < typeText.Length; i++)
		{
			if (typeText[i] == '<')
				depth++;
			else if (typeText[i] == '>' && --depth == 0)
				return typeText.Substring(open, 1 + i - open);
		}
		return "";
	}

	private static bool IsIdentifierChar(char c)
	{
		return char.IsLetterOrDigit(c) || c == '_';
	}
}
