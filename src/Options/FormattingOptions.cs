namespace Options
{
	/// <summary>
	/// Layout options of the Java output.
	/// </summary>
	public static class ElvaLin_g1056
	{
		private const string OpeningBraceOnSameLineKey = "opening_brace_on_same_line";
		/// <summary>
		/// If true, an opening brace stands at the end of the line that opens the block.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool OpeningBraceOnSameLine
		{
			get
			{
				return OptionStore.GetBool(OpeningBraceOnSameLineKey, false);
			}
			set
			{
				OptionStore.SetBool(OpeningBraceOnSameLineKey, value);
			}
		}

		private const string RemoveBlankLinesAfterOpeningBraceKey = "remove_blank_lines_after_opening_brace";
		/// <summary>
		/// If true, the blank lines that directly follow a line ending with an opening brace are
		/// removed, so a block starts with its first statement.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool RemoveBlankLinesAfterOpeningBrace
		{
			get
			{
				return OptionStore.GetBool(RemoveBlankLinesAfterOpeningBraceKey, false);
			}
			set
			{
				OptionStore.SetBool(RemoveBlankLinesAfterOpeningBraceKey, value);
			}
		}

		/// <summary>
		/// Final pass, with RemoveBlankLinesAfterOpeningBrace: when line (the output line at lineIndex) ends with an opening
		/// brace, the blank lines after it are removed from lines ("ignore" lines between them are
		/// passed over).
		/// </summary>
		public static void TrimBlankLinesAfterOpeningBrace(string line, System.Collections.Generic.List<string> lines, int lineIndex)
		{
			if (!line.TrimEnd().EndsWith('{'))
			{
				return;
			}
			int next = lineIndex + 1;
			while (next < lines.Count)
			{
				if (lines[next] == "ignore")
				{
					next++;
				}
				else if (string.IsNullOrWhiteSpace(lines[next]))
				{
					lines.RemoveAt(next);
				}
				else
				{
					break;
				}
			}
		}

		/// <summary>
		/// Final pass, for a line that is not a doc comment: its indentation is written with the
		/// indentation unit (see LineIndentation.ExpandTabIndentation), and with OpeningBraceOnSameLine a block-opening brace standing
		/// alone on the next line is moved to the end of this line ("if (x)" and "{" give
		/// "if (x) {"; the brace line becomes "ignore"). Nothing is moved for a comment line, a
		/// line ending a statement or a block (';', '{', '}'), an annotation or a preprocessor line.
		/// </summary>
		public static void ElvaLin_g1071(ref string line, System.Collections.Generic.List<string> lines, int lineIndex, bool isCommentLine)
		{
			LineIndentation.ExpandTabIndentation(ref line);
			if (isCommentLine || !OpeningBraceOnSameLine)
			{
				return;
			}
			string code = line.Trim();
			if (code.Length == 0 || code.EndsWith(';') || code.EndsWith('{') || code.EndsWith('}') || code.StartsWith("//") || code.StartsWith("/*") || code.StartsWith('*') || code.StartsWith('@') || code.StartsWith('#'))
			{
				return;
			}
			int next = lineIndex + 1;
			if (next < lines.Count && lines[next].Trim() == "{")
			{
				line = line.TrimEnd() + " {";
				lines[next] = "ignore";
			}
		}

		/// <summary>
		/// Final pass, with OpeningBraceOnSameLine: a closing brace standing alone before "else", "catch",
		/// "finally" or the "while (...);" of a do loop is held back and joined to that line
		/// ("}" and "else" give "} else"): the joined text replaces the following line, lineIndex
		/// moves to just before it (blank lines between are dropped) and append is true, so this
		/// line is not written now. A brace line with a comment is left as it is.
		/// </summary>
		public static void JoinClosingBraceWithNextLine(ref string line, System.Collections.Generic.List<string> lines, ref int lineIndex, out bool append)
		{
			append = false;
			if (!OpeningBraceOnSameLine || line.Trim() != "}" || lines[lineIndex].Trim() != "}")
			{
				return;
			}
			int next = lineIndex + 1;
			while (next < lines.Count && string.IsNullOrWhiteSpace(lines[next]))
			{
				next++;
			}
			if (next >= lines.Count)
			{
				return;
			}
			string following = lines[next].TrimStart();
			bool continuesBlock = CodeTextSearch.MatchesAt(following, 0, "else", false, true) || CodeTextSearch.MatchesAt(following, 0, "catch", false, true) || CodeTextSearch.MatchesAt(following, 0, "finally", false, true) || (CodeTextSearch.MatchesAt(following, 0, "while", false, true) && following.TrimEnd().EndsWith(';'));
			if (!continuesBlock)
			{
				return;
			}
			lines[next] = line.TrimEnd() + " " + following;
			lineIndex = next - 1;
			append = true;
		}

		/// <summary>
		/// A comment as written into the Java output (a doc-comment line, or "//" and the trailing
		/// comment of a code line): without trailing whitespace.
		/// </summary>
		public static string FormatComment(string comment)
		{
			return comment.TrimEnd();
		}

		/// <summary>
		/// Final pass, for a code line: a C# preprocessor line ("#if DEBUG", "#region Setup", ...)
		/// has no Java form and is written as a line comment after its indentation ("//#if DEBUG").
		/// </summary>
		public static void CommentOutPreprocessorLine(ref string line)
		{
			string indentation = CodeTextSearch.GetIndentation(line);
			if (indentation.Length < line.Length && line[indentation.Length] == '#')
			{
				line = indentation + "//" + line.Substring(indentation.Length);
			}
		}
	}
}
