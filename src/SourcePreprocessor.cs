using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The pass over the whole C# text before the main pass. It writes the temporary markers the
/// later passes read: verbatim strings become regular literals between
/// "DorbevoTempVerbatimOpenTag" and "DorbevoTempVerbatimCloseTag" (with "DorbevoTempVerbatimDoubleQuote",
/// "DorbevoTempVerbatimBackslash" and "DorbevoTempVerbatimStringLiteralLineJoin" for "", \ and a line
/// break, so a multi-line verbatim string stands on one line), "///" documentation comments become
/// "//Dorbevo_doc_comment_start", "//Dorbevo_doc_comment_body..." and "//Dorbevo_doc_comment_end"
/// lines, and "global::" becomes "DorbevoGlobalScope.". It also lays the code out the way the
/// line converters read it: one declaration header or statement per line, the braces of blocks
/// on their own lines, and expression-bodied members and one-line accessors as blocks.
/// </summary>
internal static class SourcePreprocessor
{
	public const string VerbatimOpenTag = "DorbevoTempVerbatimOpenTag";
	public const string VerbatimCloseTag = "DorbevoTempVerbatimCloseTag";
	public const string VerbatimDoubleQuote = "DorbevoTempVerbatimDoubleQuote";
	public const string VerbatimBackslash = "DorbevoTempVerbatimBackslash";
	public const string VerbatimLineJoin = "DorbevoTempVerbatimStringLiteralLineJoin";
	public const string GlobalScope = "DorbevoGlobalScope.";

	/// <summary>
	/// Most lines joined into one statement or header; a longer run is left as it is.
	/// </summary>
	private const int MaximumJoinedLines = 200;

	// Kinds of the blocks the layout pass tracks: a type or namespace body, a property, indexer
	// or event body (accessors), an enum body, and code.
	private const char TypeBody = 'T';
	private const char AccessorBody = 'P';
	private const char EnumBody = 'E';
	private const char CodeBody = 'C';

	/// <summary>
	/// The line numbers (from 1) of the preprocessor lines of the text last processed, in order;
	/// the layout changes the line numbers of the code, not the order of these lines.
	/// </summary>
	public static List<int> DirectiveLineNumbers { get; } = new List<int>();

	public static string Process(string csharpCode)
	{
		DirectiveLineNumbers.Clear();
		List<string> originalLines = CodeTextSearch.SplitLines(csharpCode);
		for (int i = 0; i < originalLines.Count; i++)
		{
			if (originalLines[i].TrimStart().StartsWith('#'))
			{
				DirectiveLineNumbers.Add(i + 1);
			}
		}
		string text = MarkVerbatimStringsAndGlobalScope(csharpCode);
		List<string> lines = CodeTextSearch.SplitLines(text);
		lines = MarkDocumentationComments(lines);
		lines = NormalizeLayout(lines);
		return string.Join("\r\n", lines);
	}

	/// <summary>
	/// Rewrites each verbatim string (@"...", also $@"..." and @$"...") as a regular literal with
	/// the verbatim markers, and each "global::" outside literals and comments as
	/// "DorbevoGlobalScope.".
	/// </summary>
	private static string MarkVerbatimStringsAndGlobalScope(string text)
	{
		StringBuilder result = new StringBuilder(text.Length + 64);
		int n = text.Length;
		int i = 0;
		while (i < n)
		{
			char c = text[i];
			if (c == '/' && i + 1 < n && text[i + 1] == '/')
			{
				int end = LineEnd(text, i);
				result.Append(text, i, end - i);
				i = end;
				continue;
			}
			if (c == '/' && i + 1 < n && text[i + 1] == '*')
			{
				int close = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
				int end = close == -1 ? n : close + 2;
				result.Append(text, i, end - i);
				i = end;
				continue;
			}
			int quote = VerbatimQuoteAt(text, i);
			if (quote > -1)
			{
				if (text.IndexOf('$', i, quote - i) > -1)
				{
					result.Append('$');
				}
				result.Append('"').Append(VerbatimOpenTag);
				int k = quote + 1;
				while (k < n)
				{
					char d = text[k];
					if (d == '"')
					{
						if (k + 1 < n && text[k + 1] == '"')
						{
							result.Append(VerbatimDoubleQuote);
							k += 2;
							continue;
						}
						k++;
						break;
					}
					if (d == '\\')
					{
						result.Append(VerbatimBackslash);
					}
					else if (d == '\r')
					{
						result.Append(VerbatimLineJoin);
						if (k + 1 < n && text[k + 1] == '\n')
						{
							k++;
						}
					}
					else if (d == '\n')
					{
						result.Append(VerbatimLineJoin);
					}
					else
					{
						result.Append(d);
					}
					k++;
				}
				result.Append(VerbatimCloseTag).Append('"');
				i = k;
				continue;
			}
			if (c == '"' || c == '\'')
			{
				int end = RegularLiteralEnd(text, i);
				result.Append(text, i, end - i);
				i = end;
				continue;
			}
			if (char.IsLetter(c) || c == '_')
			{
				int end = i + 1;
				while (end < n && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
				{
					end++;
				}
				// "global" is only the alias qualifier when "::" follows and it is a whole word.
				bool wholeWord = i == 0 || !(char.IsLetterOrDigit(text[i - 1]) || text[i - 1] == '_' || text[i - 1] == '.');
				if (wholeWord && end - i == 6 && string.CompareOrdinal(text, i, "global", 0, 6) == 0 && end + 1 < n && text[end] == ':' && text[end + 1] == ':')
				{
					result.Append(GlobalScope);
					i = end + 2;
					continue;
				}
				result.Append(text, i, end - i);
				i = end;
				continue;
			}
			result.Append(c);
			i++;
		}
		return result.ToString();
	}

	/// <summary>
	/// Index of the opening quote when a verbatim string starts at index ("@\"", "@$\"" or
	/// "$@\""), else -1.
	/// </summary>
	private static int VerbatimQuoteAt(string text, int index)
	{
		int n = text.Length;
		if (text[index] == '@')
		{
			if (index + 1 < n && text[index + 1] == '"')
				return index + 1;
			if (index + 2 < n && text[index + 1] == '$' && text[index + 2] == '"')
				return index + 2;
		}
		else if (text[index] == '$' && index + 2 < n && text[index + 1] == '@' && text[index + 2] == '"')
		{
			return index + 2;
		}
		return -1;
	}

	/// <summary>
	/// Index just past a regular string (escapes with '\') or char literal starting at start; an
	/// unclosed literal ends at the end of its line.
	/// </summary>
	private static int RegularLiteralEnd(string text, int start)
	{
		char quote = text[start];
		int i = start + 1;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '\\')
			{
				i += 2;
				continue;
			}
			if (c == quote)
				return i + 1;
			if (c == '\r' || c == '\n')
				return i;
			i++;
		}
		return text.Length;
	}

	private static int LineEnd(string text, int index)
	{
		while (index < text.Length && text[index] != '\r' && text[index] != '\n')
		{
			index++;
		}
		return index;
	}

	/// <summary>
	/// Each run of "///" lines becomes a start-marker line, one body-marker line per comment line
	/// (the text after "///" kept) and an end-marker line, all indented like the first line of
	/// the run.
	/// </summary>
	private static List<string> MarkDocumentationComments(List<string> lines)
	{
		string start = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentStartTag;
		string body = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentBodyTag;
		string end = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentEndTag;
		List<string> result = new List<string>(lines.Count + 16);
		int i = 0;
		while (i < lines.Count)
		{
			if (!IsDocumentationLine(lines[i]))
			{
				result.Add(lines[i]);
				i++;
				continue;
			}
			string indent = CodeTextSearch.GetIndentation(lines[i]);
			result.Add(indent + start);
			while (i < lines.Count && IsDocumentationLine(lines[i]))
			{
				string text = lines[i].TrimStart().Substring(LineComments.ClassDocumentationCommentToken.Length);
				result.Add(CodeTextSearch.TrimTrailingWhitespace(indent + body + text));
				i++;
			}
			result.Add(indent + end);
		}
		return result;
	}

	private static bool IsDocumentationLine(string line)
	{
		string text = line.TrimStart();
		return text.StartsWith(LineComments.ClassDocumentationCommentToken, StringComparison.Ordinal) && !text.StartsWith("////", StringComparison.Ordinal);
	}

	/// <summary>
	/// Lays the code out one header or statement per line: a statement or header whose
	/// parentheses or brackets stay open is joined with the lines that close them (and a
	/// "where" clause, a ": base(...)" initializer or a "=&gt;" body on the next line with its
	/// header); "} else", "} catch" and "} finally" are split after the brace; a '{' ending a
	/// header goes on its own line; a property written on one line with accessor bodies, an
	/// expression-bodied member ("int F() =&gt; x;") and a one-line accessor ("get { return x; }",
	/// "get =&gt; x;") become blocks. Lines inside block comments and preprocessor lines stay as they
	/// are.
	/// </summary>
	private static List<string> NormalizeLayout(List<string> lines)
	{
		List<string> work = new List<string>(lines);
		List<string> result = new List<string>(lines.Count + 32);
		Stack<char> blocks = new Stack<char>();
		string previousCode = "";
		bool inBlockComment = false;
		for (int i = 0; i < work.Count; i++)
		{
			string line = work[i];
			bool commentOpenBefore = inBlockComment;
			string masked = CodeText.Mask(line, ref inBlockComment, out int commentStart);
			if (commentOpenBefore || inBlockComment || masked.Trim().Length == 0 || masked.TrimStart().StartsWith('#'))
			{
				result.Add(line);
				continue;
			}

			string indent = CodeTextSearch.GetIndentation(line);
			int codeEnd = commentStart > -1 ? commentStart : line.Length;
			string code = line.Substring(0, codeEnd).TrimEnd();
			string comment = commentStart > -1 ? " " + line.Substring(commentStart) : "";
			string maskedCode = masked.Substring(0, code.Length);
			char enclosing = blocks.Count > 0 ? blocks.Peek() : TypeBody;

			// Continuation lines are joined first, so the splits below see whole headers.
			int joined = 0;
			while (joined < MaximumJoinedLines && i + 1 < work.Count && JoinsNextLine(maskedCode, work[i + 1], enclosing))
			{
				string next = work[i + 1];
				string nextCode = CodeText.SplitComment(next, out string nextComment).Trim();
				if (nextComment.Length > 0)
				{
					comment += " " + LineComments.LineCommentToken + nextComment;
				}
				if (nextCode.Length > 0)
				{
					code = code + (code.EndsWith('(') || code.EndsWith('[') ? "" : " ") + nextCode;
				}
				work.RemoveAt(i + 1);
				maskedCode = CodeText.Mask(code);
				joined++;
			}

			List<string> pieces = SplitLine(indent, code, maskedCode, comment.TrimStart(), enclosing);
			if (pieces != null)
			{
				// The pieces are laid out again, one by one, from the same block state.
				work.RemoveAt(i);
				work.InsertRange(i, pieces);
				inBlockComment = commentOpenBefore;
				i--;
				continue;
			}

			// "int?" is read as System.Nullable<int> by the declaration scan and the line converters.
			Copyright_LorriVik_g1136.ConvertNullableSpelling(ref code);
			string full = comment.Length > 0 ? code + comment : code;
			result.Add(full);

			// Block state: each '{' of the line opens a block whose kind follows from the code
			// before it on this line or, for a '{' alone, from the previous code line.
			for (int k = 0; k < maskedCode.Length; k++)
			{
				if (maskedCode[k] == '{')
				{
					string header = maskedCode.Substring(0, k).Trim();
					if (header.Length == 0)
					{
						header = previousCode;
					}
					blocks.Push(BlockKindOf(header, blocks.Count > 0 ? blocks.Peek() : TypeBody));
				}
				else if (maskedCode[k] == '}' && blocks.Count > 0)
				{
					blocks.Pop();
				}
			}
			previousCode = maskedCode.Trim();
		}
		return result;
	}

	/// <summary>
	/// True when the line after maskedCode continues it: parentheses or brackets are still open
	/// (and no brace, so a lambda body is not joined), an initializer "x = new T" has its braces
	/// open or opening on the next line, or, at type level, the next line starts with "where", ':'
	/// or "=&gt;", or maskedCode ends with "=&gt;".
	/// </summary>
	private static bool JoinsNextLine(string maskedCode, string nextLine, char enclosing)
	{
		string nextMasked = CodeText.Mask(nextLine).Trim();
		if (nextMasked.StartsWith('#'))
		{
			return false;
		}
		int open = CodeText.Depth(maskedCode, '(', ')') + CodeText.Depth(maskedCode, '[', ']');
		if (open > 0 && maskedCode.IndexOf('{') == -1 && maskedCode.IndexOf('}') == -1)
		{
			return true;
		}
		// "x = new T" with its initializer's braces on the following lines is joined up to the
		// line closing them, so it reads as the one-line "x = new T { ... };".
		int assignment = CodeText.TopLevelIndexOf(maskedCode, "=");
		if (assignment > -1 && open == 0 && StartsWithWord(maskedCode.Substring(assignment + 1).TrimStart(), "new") && (CodeText.Depth(maskedCode, '{', '}') > 0 || (maskedCode.IndexOf('{', assignment) == -1 && !maskedCode.TrimEnd().EndsWith(';') && nextMasked.StartsWith('{'))))
		{
			return true;
		}
		// A control header holding an out argument takes its one-line body on the next line, so the
		// body becomes the header's block (SplitLine) and the out argument's write-back stays in it.
		string header = maskedCode.Trim();
		if (enclosing == CodeBody && ControlHeaderEnd(header) == header.Length && nextMasked.EndsWith(';') && ControlHeaderEnd(nextMasked) == -1 && CodeText.Words(header).Exists(w => w.Word == "out"))
		{
			return true;
		}
		if (enclosing != TypeBody || maskedCode.Trim().Length == 0)
		{
			return false;
		}
		string code = maskedCode.TrimEnd();
		if (code.EndsWith(';') || code.EndsWith('{') || code.EndsWith('}') || code.EndsWith(','))
		{
			return false;
		}
		if (code.EndsWith("=>", StringComparison.Ordinal))
		{
			return nextMasked.Length > 0;
		}
		if (nextMasked.StartsWith("=>", StringComparison.Ordinal))
		{
			return true;
		}
		if (nextMasked.StartsWith(':') && !nextMasked.StartsWith("::", StringComparison.Ordinal))
		{
			return true;
		}
		return StartsWithWord(nextMasked, "where");
	}

	/// <summary>
	/// The lines a code line is split into, or null when it stays one line.
	/// </summary>
	private static List<string> SplitLine(string indent, string code, string maskedCode, string comment, char enclosing)
	{
		string trimmedMasked = maskedCode.Trim();
		string trimmedCode = code.Trim();
		int offset = code.Length - code.TrimStart().Length;
		string unit = Formatting.Indent;

		// "} else {" and the like: the brace closes the block before the keyword.
		if (trimmedMasked.StartsWith('}') && trimmedMasked.Length > 1)
		{
			string rest = trimmedMasked.Substring(1).TrimStart();
			if (StartsWithWord(rest, "else") || StartsWithWord(rest, "catch") || StartsWithWord(rest, "finally"))
			{
				return new List<string> { indent + "}", WithComment(indent + trimmedCode.Substring(1).TrimStart(), comment) };
			}
		}

		// A one-line accessor inside a property, indexer or event body.
		if (enclosing == AccessorBody)
		{
			List<string> accessors = SplitAccessors(indent, trimmedCode, trimmedMasked, comment);
			if (accessors != null)
			{
				return accessors;
			}
		}

		if (enclosing == TypeBody)
		{
			// An expression-bodied member becomes a block.
			int arrow = CodeText.TopLevelIndexOf(trimmedMasked, "=>");
			if (arrow > 0 && trimmedMasked.EndsWith(';') && CodeText.TopLevelIndexOf(trimmedMasked.Substring(0, arrow), "=") == -1 && CodeText.TypeKeyword(trimmedMasked).Length == 0)
			{
				string head = trimmedCode.Substring(0, arrow).TrimEnd();
				string expression = trimmedCode.Substring(arrow + 2, trimmedCode.Length - arrow - 3).Trim();
				string maskedHead = trimmedMasked.Substring(0, arrow).TrimEnd();
				List<string> block = new List<string> { WithComment(indent + head, comment), indent + "{" };
				if (IsPropertyHeader(maskedHead))
				{
					block.Add(indent + unit + "get");
					block.Add(indent + unit + "{");
					block.Add(indent + unit + unit + "return " + expression + ";");
					block.Add(indent + unit + "}");
				}
				else if (ReturnsValue(maskedHead))
				{
					block.Add(indent + unit + "return " + expression + ";");
				}
				else
				{
					block.Add(indent + unit + expression + ";");
				}
				block.Add(indent + "}");
				return block;
			}

			// A property written on one line with accessor bodies: its accessors go on their own
			// lines inside a block.
			int brace = CodeText.TopLevelBrace(trimmedMasked);
			if (brace > 0 && IsPropertyHeader(trimmedMasked.Substring(0, brace)))
			{
				int close = BracketMatcher.IndexOfMatchingClose(trimmedMasked, brace);
				if (close > -1 && trimmedMasked.Substring(close + 1).Trim().Length == 0)
				{
					string inside = trimmedMasked.Substring(brace + 1, close - brace - 1);
					if (inside.IndexOf('{') > -1 || inside.IndexOf("=>", StringComparison.Ordinal) > -1)
					{
						return new List<string>
						{
							WithComment(indent + trimmedCode.Substring(0, brace).TrimEnd(), comment),
							indent + "{",
							indent + unit + trimmedCode.Substring(brace + 1, close - brace - 1).Trim(),
							indent + "}"
						};
					}
				}
			}
		}

		// A control header with its statement on the same line ("foreach (int v in values)
		// total += v;", "else x = 1;"): the statement goes on its own line; a plain statement
		// becomes the header's block, so a statement put before it (an out argument's write-back)
		// stays in the body. What follows it ("else ...") comes after the block.
		int headerEnd = enclosing == CodeBody ? ControlHeaderEnd(trimmedMasked) : -1;
		if (headerEnd > 0)
		{
			string statement = trimmedMasked.Substring(headerEnd).TrimStart();
			if (statement.Length > 0 && statement[0] != '{' && statement[0] != ';')
			{
				// Where the statement starts in trimmedCode (a block comment is blanks in the mask).
				int start = trimmedMasked.Length - statement.Length + maskedCode.Length - maskedCode.TrimStart().Length - (code.Length - code.TrimStart().Length);
				string header = indent + trimmedCode.Substring(0, start).TrimEnd();
				string body = trimmedCode.Substring(start);
				int end = CodeText.TopLevelIndexOf(statement, ";");
				if (end == -1 || ControlHeaderEnd(statement) > -1)
				{
					return new List<string> { header, WithComment(indent + unit + body, comment) };
				}
				List<string> block = new List<string> { header, indent + "{", indent + unit + body.Substring(0, end + 1), indent + "}" };
				if (body.Substring(end + 1).Trim().Length > 0)
				{
					block.Add(indent + body.Substring(end + 1).Trim());
				}
				block[block.Count - 1] = WithComment(block[block.Count - 1], comment);
				return block;
			}
		}

		// Several statements on one line ("a += F; b += G;"): each goes on its own line.
		int statementEnd = enclosing == CodeBody ? CodeText.TopLevelIndexOf(trimmedMasked, ";") : -1;
		if (statementEnd > 0 && trimmedMasked.Substring(statementEnd + 1).Trim().Length > 0)
		{
			return new List<string> { indent + trimmedCode.Substring(0, statementEnd + 1), WithComment(indent + trimmedCode.Substring(statementEnd + 1).Trim(), comment) };
		}

		// A type, a member or a code block written on one line ("enum Color { Red, Green }",
		// "void F() { x++; }", "try { F(); }"): the body goes on its own lines. Auto-properties
		// stay as they are.
		int inlineBrace = CodeText.TopLevelBrace(trimmedMasked);
		if ((enclosing == TypeBody || enclosing == CodeBody) && inlineBrace > 0 && (CodeText.TypeKeyword(trimmedMasked).Length > 0 || (!IsPropertyHeader(trimmedMasked.Substring(0, inlineBrace)) && IsBlockHeader(trimmedMasked.Substring(0, inlineBrace)))))
		{
			int brace = inlineBrace;
			int close = brace > 0 ? BracketMatcher.IndexOfMatchingClose(trimmedMasked, brace) : -1;
			if (close > -1 && trimmedMasked.Substring(close + 1).Trim().TrimEnd(';').Length == 0)
			{
				string inside = trimmedCode.Substring(brace + 1, close - brace - 1).Trim();
				List<string> block = new List<string> { WithComment(indent + trimmedCode.Substring(0, brace).TrimEnd(), comment), indent + "{" };
				if (inside.Length > 0)
				{
					block.Add(indent + unit + inside);
				}
				block.Add(indent + "}");
				return block;
			}
		}

		// A header ending in '{': the brace goes on the next line (also the body of a switch
		// expression, which the switch conversion reads from the lines after "switch").
		if (trimmedMasked.EndsWith('{') && trimmedMasked.Length > 1)
		{
			string head = trimmedMasked.Substring(0, trimmedMasked.Length - 1).TrimEnd();
			if (IsBlockHeader(head) || EndsWithWord(head, "switch"))
			{
				return new List<string> { WithComment(indent + trimmedCode.Substring(0, head.Length), comment), indent + "{" };
			}
		}
		return null;
	}

	/// <summary>
	/// Index just past the header of a control statement that starts maskedCode ("if (...)",
	/// "else if (...)", "else", "for", "foreach", "while", "lock", "using" or "fixed" with its
	/// parentheses), or -1.
	/// </summary>
	private static int ControlHeaderEnd(string maskedCode)
	{
		int start = 0;
		if (StartsWithWord(maskedCode, "else"))
		{
			start = maskedCode.Length - maskedCode.Substring("else".Length).TrimStart().Length;
			if (!StartsWithWord(maskedCode.Substring(start), "if"))
				return "else".Length;
		}
		string rest = maskedCode.Substring(start);
		foreach (string keyword in new[] { "if", "for", "foreach", "while", "lock", "using", "fixed" })
		{
			if (StartsWithWord(rest, keyword) && rest.Substring(keyword.Length).TrimStart().StartsWith('('))
			{
				int close = BracketMatcher.IndexOfMatchingClose(maskedCode, maskedCode.IndexOf('(', start));
				return close > -1 ? close + 1 : -1;
			}
		}
		return -1;
	}

	private static string WithComment(string line, string comment)
	{
		return comment.Length > 0 ? line + " " + comment : line;
	}

	/// <summary>
	/// The accessors of a property line, one per line ("get { return x; } set { x = value; }"),
	/// and a one-line accessor as a block ("get { return x; }" or "get =&gt; x;" gives "get", "{",
	/// "return x;", "}"); null when the line is left as it is (an auto accessor "get;").
	/// </summary>
	private static List<string> SplitAccessors(string indent, string code, string masked, string comment)
	{
		List<(int Start, int End)> segments = new List<(int, int)>();
		int i = 0;
		while (i < masked.Length)
		{
			while (i < masked.Length && masked[i] == ' ')
			{
				i++;
			}
			if (i >= masked.Length)
			{
				break;
			}
			int start = i;
			int brace = masked.IndexOf('{', i);
			int semicolon = masked.IndexOf(';', i);
			int arrow = masked.IndexOf("=>", i, StringComparison.Ordinal);
			int end;
			if (arrow > -1 && (brace == -1 || arrow < brace) && semicolon > arrow)
			{
				end = TopLevelSemicolon(masked, arrow) + 1;
			}
			else if (brace > -1 && (semicolon == -1 || brace < semicolon))
			{
				int close = BracketMatcher.IndexOfMatchingClose(masked, brace);
				if (close == -1)
				{
					return null;
				}
				end = close + 1;
			}
			else if (semicolon > -1)
			{
				end = semicolon + 1;
			}
			else
			{
				end = masked.Length;
			}
			if (end <= start)
			{
				return null;
			}
			segments.Add((start, end));
			i = end;
		}
		if (segments.Count == 0)
		{
			return null;
		}
		if (segments.Count > 1)
		{
			List<string> parts = new List<string>();
			foreach ((int start, int end) in segments)
			{
				parts.Add(indent + code.Substring(start, end - start).Trim());
			}
			parts[parts.Count - 1] = WithComment(parts[parts.Count - 1], comment);
			return parts;
		}

		string accessor = CodeText.FirstNonModifier(masked, out int keywordIndex);
		if (accessor != "get" && accessor != "set" && accessor != "init" && accessor != "add" && accessor != "remove")
		{
			return null;
		}
		int openBrace = masked.IndexOf('{', keywordIndex);
		int bodyArrow = masked.IndexOf("=>", keywordIndex, StringComparison.Ordinal);
		string unit = Formatting.Indent;
		if (bodyArrow > -1 && (openBrace == -1 || bodyArrow < openBrace))
		{
			string head = code.Substring(0, bodyArrow).TrimEnd();
			string expression = code.Substring(bodyArrow + 2).Trim().TrimEnd(';').TrimEnd();
			string statement = accessor == "get" ? "return " + expression + ";" : expression + ";";
			return new List<string> { WithComment(indent + head, comment), indent + "{", indent + unit + statement, indent + "}" };
		}
		if (openBrace > -1)
		{
			int closeBrace = BracketMatcher.IndexOfMatchingClose(masked, openBrace);
			if (closeBrace == -1 || masked.Substring(closeBrace + 1).Trim().Length > 0)
			{
				return null;
			}
			string head = code.Substring(0, openBrace).TrimEnd();
			string body = code.Substring(openBrace + 1, closeBrace - openBrace - 1).Trim();
			List<string> block = new List<string> { WithComment(indent + head, comment), indent + "{" };
			if (body.Length > 0)
			{
				block.Add(indent + unit + body);
			}
			block.Add(indent + "}");
			return block;
		}
		return null;
	}

	/// <summary>
	/// Index of the first ';' after start that stands outside brackets (the end of masked when
	/// there is none).
	/// </summary>
	private static int TopLevelSemicolon(string masked, int start)
	{
		int depth = 0;
		for (int i = start; i < masked.Length; i++)
		{
			char c = masked[i];
			if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (c == ';' && depth <= 0)
				return i;
		}
		return masked.Length - 1;
	}

	/// <summary>
	/// The kind of the block a '{' after header opens, inside a block of kind enclosing.
	/// </summary>
	private static char BlockKindOf(string header, char enclosing)
	{
		string typeKeyword = CodeText.TypeKeyword(header);
		if (typeKeyword == "enum")
			return EnumBody;
		if (typeKeyword.Length > 0)
			return TypeBody;
		if (CodeText.FirstNonModifier(header, out _) == "namespace")
			return TypeBody;
		if (enclosing == TypeBody && IsPropertyHeader(header))
			return AccessorBody;
		return CodeBody;
	}

	/// <summary>
	/// True for the header of a property, indexer or event at type level: a type and a name (or
	/// "this[...]", or the word "event") with no parameter list and no assignment.
	/// </summary>
	private static bool IsPropertyHeader(string maskedHeader)
	{
		string header = maskedHeader.Trim();
		if (header.Length == 0 || CodeText.TopLevelIndexOf(header, "=") > -1)
			return false;
		List<(string Word, int Index)> words = CodeText.Words(header);
		foreach ((string word, int index) in words)
		{
			if (word == "event")
				return true;
			if (word == "this" && index + word.Length < header.Length && header.Substring(index + word.Length).TrimStart().StartsWith('['))
				return true;
		}
		if (CodeText.TopLevelIndexOf(header, "(") > -1 || header.IndexOf('(') > -1)
			return false;
		string first = CodeText.FirstNonModifier(header, out int firstIndex);
		if (first.Length == 0 || IsStatementKeyword(first) || first == "namespace" || first == "operator")
			return false;
		// A type followed by a name: at least one more word after the first non-modifier.
		foreach ((string word, int index) in words)
		{
			if (index > firstIndex)
				return true;
		}
		return false;
	}

	/// <summary>
	/// True when the member header returns a value: not "void", not a constructor ("Name(" right
	/// after the modifiers) and not a finalizer.
	/// </summary>
	private static bool ReturnsValue(string maskedHeader)
	{
		List<(string Word, int Index)> words = CodeText.Words(maskedHeader);
		foreach ((string word, int index) in words)
		{
			if (word == "void")
				return false;
		}
		string first = CodeText.FirstNonModifier(maskedHeader, out int firstIndex);
		if (first.StartsWith('~'))
			return false;
		if (first == "operator" || first == "implicit" || first == "explicit")
			return true;
		int after = firstIndex + first.Length;
		// A constructor: the name is followed by its parameter list (type arguments are not
		// possible on a constructor).
		return !(after < maskedHeader.Length && maskedHeader.Substring(after).TrimStart().StartsWith('('));
	}

	/// <summary>
	/// True when the text before a trailing '{' is the header of a block (a type, member,
	/// namespace or control statement), not an expression such as an initializer or a lambda.
	/// </summary>
	private static bool IsBlockHeader(string maskedHead)
	{
		string head = maskedHead.Trim();
		if (head.Length == 0 || !CodeText.IsBalanced(head) || head.IndexOf('{') > -1 || head.IndexOf('}') > -1)
			return false;
		char last = head[head.Length - 1];
		if (!(char.IsLetterOrDigit(last) || last == '_' || last == ')' || last == ']' || last == '>' || last == ':'))
			return false;
		if (CodeText.TopLevelIndexOf(head, "=") > -1 || CodeText.TopLevelIndexOf(head, "=>") > -1)
			return false;
		List<(string Word, int Index)> words = CodeText.Words(head);
		if (words.Count == 0)
			return false;
		string first = words[0].Word;
		if (first == "return" || first == "throw" || first == "yield" || first == "await" || first == "new" || first == "select")
			return false;
		for (int w = 1; w < words.Count; w++)
		{
			if (words[w].Word != "new")
				continue;
			// "new" as a modifier stands after modifiers; "new()" as a constraint after ':' or ','.
			if (CodeText.IsModifier(words[w - 1].Word))
				continue;
			char before = CodeTextSearch.PreviousNonWhitespaceChar(head, words[w].Index - 1);
			if ((before == ':' || before == ',') && head.Substring(words[w].Index + 3).TrimStart().StartsWith("()", StringComparison.Ordinal))
				continue;
			return false;
		}
		return true;
	}

	private static bool IsStatementKeyword(string word)
	{
		switch (word)
		{
			case "if": case "else": case "for": case "foreach": case "while": case "do": case "switch":
			case "try": case "catch": case "finally": case "lock": case "using": case "fixed": case "checked":
			case "unchecked": case "unsafe": case "return": case "throw": case "yield": case "await":
			case "case": case "default": case "goto": case "break": case "continue": case "new":
				return true;
			default:
				return false;
		}
	}

	private static bool EndsWithWord(string text, string word)
	{
		return text.EndsWith(word, StringComparison.Ordinal) && (text.Length == word.Length || !(char.IsLetterOrDigit(text[text.Length - word.Length - 1]) || text[text.Length - word.Length - 1] == '_'));
	}

	private static bool StartsWithWord(string text, string word)
	{
		return text.StartsWith(word, StringComparison.Ordinal) && (text.Length == word.Length || !(char.IsLetterOrDigit(text[word.Length]) || text[word.Length] == '_'));
	}
}
