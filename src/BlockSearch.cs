using System.Collections.Generic;

/// <summary>
/// Block and line search over a list of code lines. Braces count only in code: not inside string
/// or char literals, and not in a "//" comment or a "/* */" comment that ends on the same line.
/// </summary>
internal static class BlockSearch
{
	/// <summary>
	/// True when line (the line at lineIndex, possibly with its comment removed) opens a block:
	/// it leaves a '{' open, as in "class A {" or "} else {", or the next non-blank line starts
	/// with '{'.
	/// </summary>
	public static bool LineOpensBlock(string line, List<string> lines, int lineIndex)
	{
		if (OpenDepth(line) > 0)
			return true;
		for (int i = lineIndex + 1; i < lines.Count; i++)
		{
			string next = lines[i].Trim();
			if (next.Length > 0)
				return next.StartsWith('{');
		}
		return false;
	}

	/// <summary>
	/// Index of the line that closes the block starting at blockStartIdx, -1 if none. When that
	/// line opens a block (see LineOpensBlock) it is the line of the matching '}'; for any other line
	/// (a statement) it is the line of the '}' closing the block the line is in, i.e. the end of
	/// its scope.
	/// </summary>
	public static int IndexOfBlockEnd(List<string> lines, int blockStartIdx)
	{
		if (blockStartIdx < 0 || blockStartIdx >= lines.Count)
			return -1;
		bool opensBlock = LineOpensBlock(lines[blockStartIdx], lines, blockStartIdx);
		int depth = OpenDepth(lines[blockStartIdx]);
		for (int i = blockStartIdx + 1; i < lines.Count; i++)
		{
			string line = lines[i];
			foreach (int position in BracePositions(line))
			{
				if (line[position] == '{')
				{
					depth++;
				}
				else
				{
					depth--;
					if (opensBlock ? depth == 0 : depth < 0)
						return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Searches the lines from startIdx on for text (outside string literals); foundIdx is the
	/// first line that has it. With stopAtStatementEnd the search gives up at a line that ends a
	/// statement (its code ends with ';') without the text, so searching "{" finds the opening
	/// brace of a body only when the body is a block. The remaining three arguments are false, ""
	/// and false at every call and change nothing.
	/// </summary>
	public static bool TryFind(List<string> lines, string text, int startIdx, bool stopAtStatementEnd, bool flag2, out int foundIdx, string text2, bool flag3)
	{
		foundIdx = -1;
		for (int i = System.Math.Max(startIdx, 0); i < lines.Count; i++)
		{
			string line = lines[i];
			if (CodeTextSearch.IndexOfCode(line, text, 0, true) > -1)
			{
				foundIdx = i;
				return true;
			}
			if (stopAtStatementEnd && CodeOf(line).TrimEnd().EndsWith(';'))
				return false;
		}
		return false;
	}

	/// <summary>
	/// True when the line at lineIndex lies in the body of a lambda: one of the blocks around it
	/// is opened by a '{' that follows "=>" (on its line, or at the end of the previous non-blank
	/// line when the '{' starts its line). Only the lines before lineIndex are read.
	/// </summary>
	public static bool IsInLambdaMethodBody(string line, List<string> lines, int lineIndex)
	{
		int depth = 0;
		for (int i = System.Math.Min(lineIndex, lines.Count) - 1; i >= 0; i--)
		{
			List<int> braces = BracePositions(lines[i]);
			for (int j = braces.Count - 1; j >= 0; j--)
			{
				if (lines[i][braces[j]] == '}')
				{
					depth++;
				}
				else if (depth > 0)
				{
					depth--;
				}
				else
				{
					// An enclosing block: is it opened by a lambda arrow?
					string before = CodeOf(lines[i]).Substring(0, braces[j]).TrimEnd();
					if (before.Length == 0)
					{
						for (int k = i - 1; k >= 0; k--)
						{
							before = CodeOf(lines[k]).TrimEnd();
							if (before.Length > 0)
								break;
						}
					}
					if (before.EndsWith("=>"))
						return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Index of the first line after the first line from startIdx on that has a '{' in its code;
	/// with skipBlankLines blank lines after it are passed over. -1 when there is no such line.
	/// </summary>
	public static int GetNextLineIndexAfterOpenBrace(List<string> lines, int startIdx, bool skipBlankLines)
	{
		for (int i = System.Math.Max(startIdx, 0); i < lines.Count; i++)
		{
			string line = lines[i];
			bool hasOpenBrace = false;
			foreach (int position in BracePositions(line))
			{
				if (line[position] == '{')
				{
					hasOpenBrace = true;
					break;
				}
			}
			if (hasOpenBrace)
			{
				int next = i + 1;
				while (skipBlankLines && next < lines.Count && lines[next].Trim().Length == 0)
					next++;
				return next < lines.Count ? next : -1;
			}
		}
		return -1;
	}

	/// <summary>
	/// Number of '{' the line leaves open; a '}' with nothing open before it on the line (as in
	/// "} else {") is passed over.
	/// </summary>
	private static int OpenDepth(string line)
	{
		int depth = 0;
		foreach (int position in BracePositions(line))
		{
			if (line[position] == '{')
				depth++;
			else if (depth > 0)
				depth--;
		}
		return depth;
	}

	/// <summary>
	/// Positions of the '{' and '}' in the code of the line, in order.
	/// </summary>
	private static List<int> BracePositions(string line)
	{
		List<int> positions = new List<int>();
		int end = CodeOf(line).Length;
		for (int i = 0; i < end; i++)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(line, i);
			}
			else if (c == '/' && i + 1 < end && line[i + 1] == '*')
			{
				int close = line.IndexOf("*/", i + 2);
				if (close == -1)
					break;
				i = close + 1;
			}
			else if (c == '{' || c == '}')
			{
				positions.Add(i);
			}
		}
		return positions;
	}

	/// <summary>
	/// The line without its "//" comment (a "//" inside a literal does not count).
	/// </summary>
	private static string CodeOf(string line)
	{
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
				i = BracketMatcher.LiteralEnd(line, i);
			else if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
				return line.Substring(0, i);
		}
		return line;
	}
}

/// <summary>
/// Block search over the line list (EnumeratorHelpers): forwards to BlockSearch.
/// </summary>
internal static class LambdaHelpers
{
	public static bool IsInLambdaMethodBody(string line, List<string> lines, int lineIndex) => BlockSearch.IsInLambdaMethodBody(line, lines, lineIndex);
	public static bool FindNextMatchingOpenBraceOrEndStatement(List<string> lines, string text, int startIdx, bool stopAtStatementEnd, bool flag2, out int foundIdx, string text2, bool flag3) => BlockSearch.TryFind(lines, text, startIdx, stopAtStatementEnd, flag2, out foundIdx, text2, flag3);
	public static int FindCloseBrace(List<string> lines, int blockStartIdx) => BlockSearch.IndexOfBlockEnd(lines, blockStartIdx);
}

/// <summary>
/// Block and line search over the line list (CodeBlocks, VariableMapping): forwards to BlockSearch.
/// </summary>
internal static class LineSearch
{
	public static int IndexOfBlockEnd(List<string> lines, int blockStartIdx) => BlockSearch.IndexOfBlockEnd(lines, blockStartIdx);
	public static bool TryFind(List<string> lines, string text, int startIdx, bool stopAtStatementEnd, bool flag2, out int foundIdx, string text2, bool flag3) => BlockSearch.TryFind(lines, text, startIdx, stopAtStatementEnd, flag2, out foundIdx, text2, flag3);
}

/// <summary>
/// Brace search over the line list (EnumeratorHelpers): forwards to BlockSearch.
/// </summary>
internal static class BraceHelpers
{
	public static int GetNextLineIndexAfterOpenBrace(List<string> lines, int startIdx, bool skipBlankLines) => BlockSearch.GetNextLineIndexAfterOpenBrace(lines, startIdx, skipBlankLines);
}
