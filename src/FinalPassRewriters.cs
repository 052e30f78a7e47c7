using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Enum member lines of the enum converter (FinalPass' EnumConverter).
/// </summary>
internal static class EnumMemberLines
{
	/// <summary>
	/// Tidies an enum member line before its members are split off: trailing whitespace is
	/// removed. isSingleMember is true when the line declares at most one member (a trailing
	/// comma separating it from the next line does not count), e.g. "Red = 1," but not "A, B".
	/// </summary>
	public static void TidyMemberLine(ref string line, out bool isSingleMember)
	{
		line = CodeTextSearch.TrimTrailingWhitespace(line);
		int members = 0;
		foreach (string member in CodeTextSearch.SplitTopLevel(line, ',', true))
		{
			if (member.Length > 0)
			{
				members++;
			}
		}
		isSingleMember = members <= 1;
	}
}

/// <summary>
/// Indentation of the final-pass lines.
/// </summary>
internal static class LineIndentation
{
	/// <summary>
	/// Writes the indentation of a line with the indentation unit: each tab of the leading
	/// whitespace becomes Formatting.Indent, so source lines indented with tabs line up with the
	/// lines the converter generates ("\tint x;" gives "    int x;"). The rest of the line is
	/// left as it is.
	/// </summary>
	public static void ExpandTabIndentation(ref string line)
	{
		int indentLength = 0;
		while (indentLength < line.Length && (line[indentLength] == ' ' || line[indentLength] == '\t'))
		{
			indentLength++;
		}
		if (line.IndexOf('\t', 0, indentLength) > -1)
		{
			line = line.Substring(0, indentLength).Replace("\t", Formatting.Indent) + line.Substring(indentLength);
		}
	}
}

/// <summary>
/// Layout of the Javadoc comments of the final pass.
/// </summary>
internal static class DocCommentLayout
{
	// Between a "/**" line and its "*/" line; the indentation is that of the "/**" line.
	private static bool _inDocComment;
	private static string _indentation = "";

	/// <summary>
	/// Lays out one doc-comment line after its markers were replaced (the "/**" line, the body
	/// lines, whose marker became "", and the "*/" line): a body line is written as the
	/// indentation of its "/**" line, " * " and its text (one blank after the "///" is dropped),
	/// and the closing line as that indentation and " */", e.g. "    /**", "     * Adds x." and
	/// "     */". Comment lines outside a doc comment are left as they are. The trailing comment
	/// of the line is not changed.
	/// </summary>
	public static void LayoutDocCommentLine(ref string line, ref string trailingComment)
	{
		string indentation = CodeTextSearch.GetIndentation(line);
		string text = line.Substring(indentation.Length);
		if (text.StartsWith("/**", StringComparison.Ordinal))
		{
			_indentation = indentation;
			_inDocComment = text.IndexOf("*/", 3, StringComparison.Ordinal) == -1;
			return;
		}
		if (!_inDocComment)
		{
			return;
		}
		if (text.StartsWith("*/", StringComparison.Ordinal))
		{
			line = _indentation + " " + text;
			_inDocComment = false;
			return;
		}
		string body = line.StartsWith(_indentation, StringComparison.Ordinal) ? line.Substring(_indentation.Length) : text;
		if (body.StartsWith(' '))
		{
			body = body.Substring(1);
		}
		line = CodeTextSearch.TrimTrailingWhitespace(_indentation + " * " + body);
	}
}

/// <summary>
/// Modifier rewrites of the final pass.
/// </summary>
internal static class ModifierRewrites
{
	/// <summary>
	/// The C# modifier "sealed" (left on class headers and property accessors) becomes Java's
	/// "final", outside literals: "public sealed override int getX()" has already lost
	/// "override" and gives "public final int getX()".
	/// </summary>
	public static void ElvaLin_g1286(ref string line)
	{
		line = CodeTextSearch.ReplaceWholeWord(line, KeywordTexts.Sealed, KeywordTexts.Copyright_LorriVik_g456, true, true);
	}
}

/// <summary>
/// Conversion issues found on a final-pass line.
/// </summary>
internal static class UnsupportedKeywordIssues
{
	/// <summary>
	/// Records an issue for each C# keyword left on the code line that Java has no equivalent
	/// for: goto, await, async, stackalloc, fixed (a fixed block "fixed (" or a fixed-size
	/// buffer), checked, unchecked, sizeof and "extern alias". Words in literals and words after
	/// a '.' (such as "lock.await()") do not count. The issue comments are written before the
	/// line; the line itself is not changed.
	/// </summary>
	public static void ReportUnsupportedKeywords(ref string line)
	{
		if (HasWord(line, "goto"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoGoto);
		}
		if (HasWord(line, "await"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToAwait);
		}
		if (HasWord(line, "async"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToAsync);
		}
		if (HasWord(line, "stackalloc"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.StackAlloc);
		}
		int fixedIndex = CodeTextSearch.IndexOfWholeWord(line, "fixed", 0, true);
		if (fixedIndex > -1)
		{
			if (CodeTextSearch.NextNonWhitespaceChar(line, fixedIndex + "fixed".Length) == '(')
			{
				ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToFixedBlocks);
			}
			else
			{
				ConversionIssueCollector.RecordIssue(ConversionIssue.FixedSizeBuffers);
			}
		}
		if (HasWord(line, "checked"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoCheckedBlocks);
		}
		if (HasWord(line, "unchecked"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoUncheckedBlocks);
		}
		if (HasWord(line, "sizeof"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToSizeOf);
		}
		if (CodeTextSearch.MatchesAt(line, 0, "extern", true, true) && HasWord(line, "alias"))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToExternAlias);
		}
	}

	private static bool HasWord(string line, string word)
	{
		return CodeTextSearch.IndexOfWholeWord(line, word, 0, true) > -1;
	}
}

/// <summary>
/// Whole-text clean-up at the end of the final pass.
/// </summary>
internal static class FinalTextCleanup
{
	/// <summary>
	/// Runs of blank lines (left where converted lines were dropped or merged) become a single
	/// blank line. Lines inside a Java text block ("""...""") are kept as they are, since they
	/// are string content. The text keeps its "\r\n" line breaks and its final line break.
	/// </summary>
	public static void CollapseBlankLines(ref string text)
	{
		string[] lines = text.Split("\r\n");
		StringBuilder result = new StringBuilder(text.Length);
		bool inTextBlock = false;
		bool previousBlank = false;
		bool first = true;
		foreach (string line in lines)
		{
			bool blank = string.IsNullOrWhiteSpace(line);
			if (!inTextBlock && blank && previousBlank)
			{
				continue;
			}
			if (!first)
			{
				result.Append("\r\n");
			}
			result.Append(line);
			first = false;
			previousBlank = blank && !inTextBlock;
			if (CodeTextSearch.CountOccurrences(line, "\"\"\"") % 2 == 1)
			{
				inTextBlock = !inTextBlock;
			}
		}
		text = result.ToString();
	}
}

/// <summary>
/// Block comments ("/* ... */") and doc-comment lines of the final pass.
/// </summary>
internal static class BlockComments
{
	// True while the final pass is inside a block comment that an earlier line opened.
	private static bool _inBlockComment;

	/// <summary>
	/// Keeps block comments away from the code rewrites of the final pass. A line inside a block
	/// comment opened on an earlier line is a comment line (isCommentLine); it is returned with a
	/// leading "\r\n", since the final pass writes such a line straight after the line before it.
	/// The indentation of a comment line is written with the indentation unit (LineIndentation.ExpandTabIndentation).
	/// A line starting a block comment is a comment line when nothing but the comment is on it.
	/// A block comment after code is split off into trailingComment, to be written after the
	/// converted code ("int x; /* one */" gives "int x;" and "/* one */"); a comment between
	/// pieces of code stays in the line. awaitingClose is true when the comment is still open at
	/// the end of the line. "/*" inside a literal or after "//" does not open a comment.
	/// </summary>
	public static void SplitBlockComment(ref string line, out string trailingComment, out bool isCommentLine, out bool awaitingClose)
	{
		trailingComment = "";
		isCommentLine = false;
		awaitingClose = false;

		if (_inBlockComment)
		{
			isCommentLine = true;
			if (line.IndexOf("*/", StringComparison.Ordinal) == -1)
			{
				awaitingClose = true;
			}
			else
			{
				_inBlockComment = false;
			}
			LineIndentation.ExpandTabIndentation(ref line);
			line = "\r\n" + line;
			return;
		}

		int open = IndexOfBlockCommentStart(line);
		if (open == -1)
		{
			return;
		}
		int close = line.IndexOf("*/", open + 2, StringComparison.Ordinal);
		string code = line.Substring(0, open);
		string afterClose = close == -1 ? "" : line.Substring(close + 2).Trim();

		if (code.Trim().Length == 0)
		{
			if (close == -1)
			{
				isCommentLine = true;
				awaitingClose = true;
				_inBlockComment = true;
			}
			else if (afterClose.Length == 0)
			{
				isCommentLine = true;
			}
			if (isCommentLine)
			{
				LineIndentation.ExpandTabIndentation(ref line);
			}
			return;
		}

		if (close == -1)
		{
			trailingComment = line.Substring(open).TrimEnd();
			line = code.TrimEnd();
			awaitingClose = true;
			_inBlockComment = true;
		}
		else if (afterClose.Length == 0 || afterClose.StartsWith(LineComments.LineCommentToken, StringComparison.Ordinal))
		{
			trailingComment = line.Substring(open).TrimEnd();
			line = code.TrimEnd();
		}
	}

	/// <summary>
	/// True for a doc-comment line whose text is merged into the lines around it, so it is not
	/// written: a body line holding nothing but the block tags that Javadoc drops (&lt;summary&gt;,
	/// &lt;/summary&gt;, &lt;remarks&gt;, &lt;/remarks&gt;), and the end and start lines where one doc
	/// comment directly follows another, which makes the two one Javadoc comment.
	/// </summary>
	public static bool IsMergedDocCommentLine(List<string> lines, string line, int lineIndex)
	{
		string text = line.Trim();
		string bodyMarker = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentBodyTag;
		string startMarker = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentStartTag;
		string endMarker = LineComments.LineCommentToken + CSharpToJavaLogic.JavaConversionRules.DocCommentEndTag;

		if (text.StartsWith(bodyMarker, StringComparison.Ordinal))
		{
			string content = text.Substring(bodyMarker.Length);
			string withoutTags = content.Replace("<summary>", "").Replace("</summary>", "").Replace("<remarks>", "").Replace("</remarks>", "");
			return withoutTags != content && withoutTags.Trim().Length == 0;
		}
		if (text == endMarker)
		{
			int next = lineIndex + 1;
			while (next < lines.Count && lines[next] == "ignore")
			{
				next++;
			}
			return next < lines.Count && lines[next].Trim() == startMarker;
		}
		if (text == startMarker)
		{
			int previous = lineIndex - 1;
			while (previous >= 0 && lines[previous] == "ignore")
			{
				previous--;
			}
			return previous >= 0 && lines[previous].Trim() == endMarker;
		}
		return false;
	}

	/// <summary>
	/// Index of the first "/*" of line that is code: not inside a string or char literal and not
	/// after a "//" comment start; -1 if none.
	/// </summary>
	private static int IndexOfBlockCommentStart(string line)
	{
		int i = 0;
		while (i < line.Length)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				int closeQuote = CodeTextSearch.IndexOfClosingQuote(line, i);
				if (closeQuote == -1)
				{
					return -1;
				}
				i = closeQuote + 1;
				continue;
			}
			if (c == '/' && i + 1 < line.Length)
			{
				if (line[i + 1] == '/')
				{
					return -1;
				}
				if (line[i + 1] == '*')
				{
					return i;
				}
			}
			i++;
		}
		return -1;
	}
}
