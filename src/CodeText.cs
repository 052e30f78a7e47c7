using System;
using System.Collections.Generic;

/// <summary>
/// Reads one C# line for the main-pass driver and the pass before it: which characters are code
/// (not inside a string or char literal or a comment), where a trailing line comment starts, the
/// bracket depths, and the leading words of a declaration.
/// </summary>
internal static class CodeText
{
	/// <summary>
	/// The words that may stand before the keyword or type of a declaration.
	/// </summary>
	private static readonly HashSet<string> DeclarationModifiers = new HashSet<string>
	{
		"public", "private", "protected", "internal", "static", "abstract", "sealed", "virtual", "override",
		"readonly", "const", "volatile", "extern", "unsafe", "new", "partial", "async", "required", "file"
	};

	/// <summary>
	/// True for a word that may stand before the keyword or type of a declaration ("public",
	/// "static", "partial", ...).
	/// </summary>
	public static bool IsModifier(string word) => DeclarationModifiers.Contains(word);

	/// <summary>
	/// The line with each character inside a string or char literal or a comment replaced by a
	/// blank (the quotes of a literal stay), so brackets and words can be searched in the result
	/// by the same indexes as in the line. commentStart is the index of a trailing "//" comment
	/// (-1 when there is none); inBlockComment carries a "/*" comment left open over to the next
	/// line.
	/// </summary>
	public static string Mask(string line, ref bool inBlockComment, out int commentStart)
	{
		char[] masked = line.ToCharArray();
		commentStart = -1;
		int n = line.Length;
		int i = 0;
		while (i < n)
		{
			if (inBlockComment)
			{
				int close = line.IndexOf("*/", i, StringComparison.Ordinal);
				int end = close == -1 ? n : close + 2;
				for (int k = i; k < end; k++)
					masked[k] = ' ';
				if (close != -1)
					inBlockComment = false;
				i = end;
				continue;
			}
			char c = line[i];
			if (c == '/' && i + 1 < n && line[i + 1] == '/')
			{
				commentStart = i;
				for (int k = i; k < n; k++)
					masked[k] = ' ';
				break;
			}
			if (c == '/' && i + 1 < n && line[i + 1] == '*')
			{
				masked[i] = ' ';
				masked[i + 1] = ' ';
				i += 2;
				inBlockComment = true;
				continue;
			}
			if (c == '"' || c == '\'')
			{
				int end = LiteralEnd(line, i);
				for (int k = i + 1; k < end - 1 && k < n; k++)
					masked[k] = ' ';
				i = end;
				continue;
			}
			i++;
		}
		return new string(masked);
	}

	/// <summary>
	/// The line as Mask gives it when it starts outside any block comment.
	/// </summary>
	public static string Mask(string line)
	{
		bool inBlockComment = false;
		return Mask(line, ref inBlockComment, out _);
	}

	/// <summary>
	/// Index just past the literal whose opening quote is at start: a string ("..." with
	/// escapes, @"..." with doubled quotes) or a char ('x'). An unclosed literal runs to the end.
	/// </summary>
	internal static int LiteralEnd(string line, int start)
	{
		char quote = line[start];
		bool verbatim = quote == '"' && start > 0 && (line[start - 1] == '@' || (line[start - 1] == '$' && start > 1 && line[start - 2] == '@'));
		int i = start + 1;
		while (i < line.Length)
		{
			char c = line[i];
			if (verbatim)
			{
				if (c == '"')
				{
					if (i + 1 < line.Length && line[i + 1] == '"')
					{
						i += 2;
						continue;
					}
					return i + 1;
				}
			}
			else if (c == '\\')
			{
				i += 2;
				continue;
			}
			else if (c == quote)
			{
				return i + 1;
			}
			i++;
		}
		return line.Length;
	}

	/// <summary>
	/// The code of a line without its trailing "//" comment and trailing blanks; comment gets the
	/// text after the "//" ("" when there is none).
	/// </summary>
	public static string SplitComment(string line, out string comment)
	{
		string code = line;
		comment = "";
		LineComments.SplitTrailingComment(ref code, ref comment);
		return code;
	}

	/// <summary>
	/// Opened minus closed brackets of one kind in masked code ('(' and ')', '[' and ']', or
	/// '{' and '}').
	/// </summary>
	public static int Depth(string masked, char open, char close)
	{
		int depth = 0;
		foreach (char c in masked)
		{
			if (c == open)
				depth++;
			else if (c == close)
				depth--;
		}
		return depth;
	}

	/// <summary>
	/// True when no '(' or '[' of masked code is left open and none is closed without being
	/// opened.
	/// </summary>
	public static bool IsBalanced(string masked)
	{
		int round = 0, square = 0;
		foreach (char c in masked)
		{
			switch (c)
			{
				case '(': round++; break;
				case ')': round--; break;
				case '[': square++; break;
				case ']': square--; break;
			}
			if (round < 0 || square < 0)
				return false;
		}
		return round == 0 && square == 0;
	}

	/// <summary>
	/// Index of the first token in masked code that stands outside (), [] and {} (-1 when there
	/// is none). For "=" only a plain assignment counts (not "==", "!=", "&lt;=", "&gt;=" or "=&gt;").
	/// </summary>
	public static int TopLevelIndexOf(string masked, string token, int start = 0)
	{
		int depth = 0;
		for (int i = 0; i < masked.Length; i++)
		{
			if (i >= start && depth == 0 && string.CompareOrdinal(masked, i, token, 0, token.Length) == 0 && !IsOtherOperator(masked, i, token))
			{
				return i;
			}
			char c = masked[i];
			if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
		}
		return -1;
	}

	/// <summary>
	/// True when the "=" at index belongs to another operator ("==", "!=", "&lt;=", "&gt;=", "=&gt;").
	/// </summary>
	private static bool IsOtherOperator(string masked, int index, string token)
	{
		if (token != "=")
			return false;
		char before = index > 0 ? masked[index - 1] : ' ';
		char after = index + 1 < masked.Length ? masked[index + 1] : ' ';
		return after == '=' || after == '>' || before == '=' || before == '!' || before == '<' || before == '>';
	}

	/// <summary>
	/// Index of the first '{' in masked code that stands outside () and [] (-1 when none).
	/// </summary>
	public static int TopLevelBrace(string masked)
	{
		int depth = 0;
		for (int i = 0; i < masked.Length; i++)
		{
			char c = masked[i];
			if (c == '(' || c == '[')
				depth++;
			else if (c == ')' || c == ']')
				depth--;
			else if (c == '{' && depth == 0)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// The words of masked code in order, each with its start index: identifiers and keywords
	/// (with a leading '@' or '~'), skipping attribute sections "[...]" at the start.
	/// </summary>
	public static List<(string Word, int Index)> Words(string masked)
	{
		List<(string, int)> words = new List<(string, int)>();
		int i = 0;
		int n = masked.Length;
		// Leading attribute sections belong to the declaration, not to its words.
		while (true)
		{
			while (i < n && char.IsWhiteSpace(masked[i]))
				i++;
			if (i < n && masked[i] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(masked, i);
				if (close == -1)
					break;
				i = close + 1;
				continue;
			}
			break;
		}
		while (i < n)
		{
			char c = masked[i];
			if (char.IsLetter(c) || c == '_' || ((c == '@' || c == '~') && i + 1 < n && (char.IsLetter(masked[i + 1]) || masked[i + 1] == '_')))
			{
				int start = i;
				i++;
				while (i < n && (char.IsLetterOrDigit(masked[i]) || masked[i] == '_'))
					i++;
				words.Add((masked.Substring(start, i - start), start));
				continue;
			}
			i++;
		}
		return words;
	}

	/// <summary>
	/// The first word of a declaration that is not a modifier (its keyword or type), skipping
	/// attribute sections; "" when there is none. index is its position in masked.
	/// "ref" counts as a modifier before "struct", "readonly" or "partial".
	/// </summary>
	public static string FirstNonModifier(string masked, out int index)
	{
		List<(string Word, int Index)> words = Words(masked);
		for (int w = 0; w < words.Count; w++)
		{
			string word = words[w].Word;
			if (IsModifier(word))
			{
				// A modifier must be followed by blanks, so "new Foo(" and "static(" are not
				// skipped as modifiers when they are expressions.
				int after = words[w].Index + word.Length;
				if (after < masked.Length && masked[after] == ' ')
					continue;
			}
			if (word == "ref" && w + 1 < words.Count && (words[w + 1].Word == "struct" || words[w + 1].Word == "readonly" || words[w + 1].Word == "partial"))
				continue;
			index = words[w].Index;
			return word;
		}
		index = -1;
		return "";
	}

	/// <summary>
	/// The type keyword of a type header ("class", "struct", "interface", "enum", "record"), or
	/// "" when the code is no type header: after attribute sections and modifiers only.
	/// </summary>
	public static string TypeKeyword(string masked)
	{
		string word = FirstNonModifier(masked, out int index);
		switch (word)
		{
			case "class":
			case "struct":
			case "interface":
			case "enum":
			case "record":
				// The keyword must be followed by the type name.
				int after = index + word.Length;
				if (after < masked.Length && char.IsWhiteSpace(masked[after]))
					return word;
				return "";
			default:
				return "";
		}
	}
}
