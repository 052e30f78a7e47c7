// The control-block kind of a statement, as the statement insertion helpers report it, is spelled
// UsageTracker (Functions) and InsertionPoint (CSharpToJavaLogic); both are ControlBlockKind.
global using UsageTracker = ControlBlockKind;
global using InsertionPoint = ControlBlockKind;

using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Statement insertion: a statement that has to run before or after the statement being
/// converted (a temporary for a ref/out argument, an "out var" declaration, the write-back of a
/// temporary, a property increment) is put into that statement's text or into the line list.
/// GetUsage tells what kind of statement it is, which decides where an insertion can go.
/// </summary>
static partial class ConversionHelper
{
	/// <summary>
	/// The kind of control statement the statement is the header of: IfBlock ("if (...)"),
	/// ForBlock ("for"/"foreach"), WhileBlock ("while (...)"), DoWhileBlock (the "} while (...);"
	/// that ends a do loop), SwitchBlock ("switch (...)"); OtherBlock where no statement can be put
	/// before it ("else", "else if", "do", "try", "catch", "finally", case labels, a line starting
	/// with '}' such as "});"); NoBlock for an ordinary statement. Statements already put before
	/// or after it are plain statements on lines of their own and do not count.
	/// </summary>
	public static ControlBlockKind GetUsage(string statement)
	{
		foreach (string line in (statement ?? "").Split('\n'))
		{
			ControlBlockKind usage = GetLineUsage(line);
			if (usage != ControlBlockKind.NoBlock)
				return usage;
		}
		return ControlBlockKind.NoBlock;
	}

	private static ControlBlockKind GetLineUsage(string statement)
	{
		string code = CodeOf(statement).Trim();
		bool closesBlock = code.StartsWith('}');
		if (closesBlock)
			code = code.Substring(1).TrimStart();
		string word = IdentifierReader.ReadIdentifierAt(code, 0);
		switch (word)
		{
			case "if":
				return ControlBlockKind.IfBlock;
			case "for":
			case "foreach":
				return ControlBlockKind.ForBlock;
			case "while":
				return closesBlock || code.EndsWith(';') ? ControlBlockKind.DoWhileBlock : ControlBlockKind.WhileBlock;
			case "switch":
				return ControlBlockKind.SwitchBlock;
			case "else":
			case "do":
			case "try":
			case "catch":
			case "finally":
			case "case":
				return ControlBlockKind.OtherBlock;
			case "default":
				return CodeTextSearch.NextNonWhitespaceChar(code, word.Length) == ':' ? ControlBlockKind.OtherBlock : ControlBlockKind.NoBlock;
		}
		return closesBlock ? ControlBlockKind.OtherBlock : ControlBlockKind.NoBlock;
	}

	/// <summary>
	/// Puts newStatement before the statement, as a line of its own with the statement's
	/// indentation in front of the statement's text; after a "} while (...)" it goes before the
	/// '}', as the last statement of the loop body (when the '}' is on the line before, already in
	/// output, it is put in output before that '}'). For a while or for header, repeatStatement
	/// (when given) is also put before the closing brace of the loop body in lines, so it runs
	/// again before each later test of the condition. inserted is false for OtherBlock, where
	/// nothing can be put before the statement. The last argument is not used by this insertion
	/// (every caller passes "").
	/// </summary>
	public static void InsertStatementBefore(ref string statement, ControlBlockKind usage, StringBuilder output, string newStatement, List<string> lines, int lineIndex, out bool inserted, ConversionContext context, string repeatStatement, string unused)
	{
		inserted = false;
		if (usage == ControlBlockKind.OtherBlock || string.IsNullOrWhiteSpace(newStatement))
			return;
		string indentation = CodeTextSearch.GetIndentation(statement);
		string text = newStatement.Trim();
		if (usage == ControlBlockKind.DoWhileBlock)
		{
			if (!statement.TrimStart().StartsWith('}'))
			{
				// "while (...);" whose '}' ended the previous line: that line is the last one in
				// output.
				if (output == null)
					return;
				string written = output.ToString();
				int lineStart = written.LastIndexOf("\r\n", StringComparison.Ordinal) + 1;
				if (lineStart > 0)
					lineStart++;
				if (!written.Substring(lineStart).TrimStart().StartsWith('}'))
					return;
				string braceIndentation = CodeTextSearch.GetIndentation(written.Substring(lineStart));
				output.Insert(lineStart, braceIndentation + Formatting.IndentUnit + text + "\r\n");
				inserted = true;
				return;
			}
			statement = indentation + Formatting.IndentUnit + text + "\r\n" + statement;
			inserted = true;
			return;
		}
		statement = indentation + text + "\r\n" + statement;
		inserted = true;
		if (!string.IsNullOrWhiteSpace(repeatStatement) && (usage == ControlBlockKind.WhileBlock || usage == ControlBlockKind.ForBlock) && lines != null && lineIndex > -1 && lineIndex < lines.Count && BlockSearch.LineOpensBlock(lines[lineIndex], lines, lineIndex))
		{
			int close = BlockSearch.IndexOfBlockEnd(lines, lineIndex);
			if (close > lineIndex)
				lines.Insert(close, CodeTextSearch.GetIndentation(lines[close]) + Formatting.IndentUnit + repeatStatement.Trim());
		}
	}

	/// <summary>
	/// Puts newStatement after the statement: on its own line after the statement's text when the
	/// statement ends there (';' or '}'), at the start of the block when the statement opens one
	/// ('{' at its end, or on the next code line, then in lines), or in lines after the line that
	/// ends a statement continued on later lines. An if, for or while header whose one-statement
	/// body is on the next line takes nothing. Nothing is added for SwitchBlock, DoWhileBlock and
	/// OtherBlock. added is set when the statement was added. With indentLikeStatement the new
	/// statement gets the statement's indentation (plus one step inside a block).
	/// </summary>
	public static void InsertStatementAfter(ref string statement, ControlBlockKind usage, List<string> lines, int lineIndex, string newStatement, ref bool added, bool indentLikeStatement)
	{
		if (usage == ControlBlockKind.SwitchBlock || usage == ControlBlockKind.DoWhileBlock || usage == ControlBlockKind.OtherBlock || string.IsNullOrWhiteSpace(newStatement))
			return;
		string indentation = indentLikeStatement ? CodeTextSearch.GetIndentation(statement) : "";
		string text = indentLikeStatement ? newStatement.Trim() : newStatement;
		string code = CodeOf(statement).TrimEnd();
		if (code.EndsWith('{'))
		{
			statement = statement + "\r\n" + indentation + Formatting.IndentUnit + text;
			added = true;
			return;
		}
		if (code.EndsWith(';') || code.EndsWith('}'))
		{
			statement = statement + "\r\n" + indentation + text;
			added = true;
			return;
		}
		if (lines == null || lineIndex < 0)
			return;
		int next = ExpressionNavigator.ElvaLin_g2021(lines, lineIndex + 1);
		if (usage != ControlBlockKind.NoBlock)
		{
			if (next > -1 && lines[next].Trim() == "{")
			{
				lines.Insert(next + 1, (indentLikeStatement ? CodeTextSearch.GetIndentation(lines[next]) + Formatting.IndentUnit : "") + text);
				added = true;
			}
			return;
		}
		// A statement continued on the following lines: the new statement follows its last line.
		for (int i = Math.Max(next, 0); next > -1 && i < lines.Count; i++)
		{
			string line = CodeOf(lines[i]).TrimEnd();
			if (line.EndsWith(';'))
			{
				lines.Insert(i + 1, indentation + text);
				added = true;
				return;
			}
			if (line.EndsWith('{') || line.EndsWith('}'))
				return;
		}
	}

	/// <summary>
	/// Expands the compound assignment "op=" that follows variable at index (blanks skipped) into
	/// a plain assignment: ("x |= y", "x", "|", 1) makes "x = x | y". False when no "op=" is there.
	/// </summary>
	public static bool ConvertCompoundOperator(ref string text, string variable, string op, int index)
	{
		int i = index;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		if (i + op.Length >= text.Length || string.CompareOrdinal(text, i, op, 0, op.Length) != 0 || text[i + op.Length] != '=')
			return false;
		// "||=" or "&&=" are no compound operators of op.
		if (i + op.Length + 1 < text.Length && text[i + op.Length + 1] == '=')
			return false;
		text = text.Substring(0, i) + "= " + variable + " " + op + text.Substring(i + op.Length + 1);
		return true;
	}

	/// <summary>
	/// A preprocessor line with the blanks between '#' and the directive removed, so "#  undef X"
	/// reads "#undef X"; any other text is returned unchanged.
	/// </summary>
	public static string NormalizePreprocessorLine(string text)
	{
		string indentation = CodeTextSearch.GetIndentation(text);
		if (indentation.Length >= text.Length || text[indentation.Length] != '#')
			return text;
		int i = indentation.Length + 1;
		int directive = i;
		while (directive < text.Length && char.IsWhiteSpace(text[directive]))
			directive++;
		return directive == i ? text : text.Substring(0, i) + text.Substring(directive);
	}

	/// <summary>
	/// The code of a line without its trailing line comment.
	/// </summary>
	private static string CodeOf(string line)
	{
		string code = line ?? "";
		string comment = "";
		LineComments.SplitTrailingComment(ref code, ref comment);
		return code;
	}
}

/// <summary>
/// Statement-insertion names of the main pass (CSharpToJavaLogic): forwards to ConversionHelper.
/// Partial: the navigation members of this name forward to ExpressionNavigator (ExpressionNavigator.Twins.cs).
/// </summary>
static partial class CodeNavigator
{
	public static InsertionPoint FindInsertionPoint(string statement) => ConversionHelper.GetUsage(statement);
	public static void InsertStatement(ref string statement, InsertionPoint point, StringBuilder output, string newStatement, List<string> lines, int lineIndex, out bool inserted, ConversionContext context, string repeatStatement, string unused) => ConversionHelper.InsertStatementBefore(ref statement, point, output, newStatement, lines, lineIndex, out inserted, context, repeatStatement, unused);
}

/// <summary>
/// Declaration and switch-expression analysis of single statements (Functions).
/// </summary>
static class StatementAnalyzer
{
	private static readonly HashSet<string> AccessModifiers = new HashSet<string>() { "public", "private", "protected", "internal" };

	private static readonly HashSet<string> OtherModifiers = new HashSet<string>()
	{
		"static", "readonly", "const", "virtual", "override", "abstract", "sealed", "new", "extern", "unsafe",
		"volatile", "async", "partial", "required", "file", "final"
	};

	/// <summary>
	/// True when the statement opens a block: its code ends with '{'.
	/// </summary>
	public static bool OpensBlock(string statement)
	{
		string code = statement ?? "";
		string comment = "";
		LineComments.SplitTrailingComment(ref code, ref comment);
		return code.TrimEnd().EndsWith('{');
	}

	/// <summary>
	/// The access modifiers among the leading modifiers of a declaration, in their order and
	/// joined by a blank: "protected internal static int X;" gives "protected internal",
	/// "static int x;" gives "". Leading attribute lists are skipped.
	/// </summary>
	public static string GetAccessModifiers(string declaration)
	{
		string text = declaration ?? "";
		int i = 0;
		StringBuilder result = new StringBuilder();
		while (true)
		{
			while (i < text.Length && char.IsWhiteSpace(text[i]))
				i++;
			if (i < text.Length && text[i] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(text, i);
				if (close < 0)
					break;
				i = close + 1;
				continue;
			}
			string word = IdentifierReader.ReadIdentifierAt(text, i);
			if (word.Length == 0)
				break;
			if (AccessModifiers.Contains(word))
			{
				if (result.Length > 0)
					result.Append(' ');
				result.Append(word);
			}
			else if (!OtherModifiers.Contains(word))
			{
				break;
			}
			i += word.Length;
		}
		return result.ToString();
	}

	/// <summary>
	/// Index of the name of the member a declaration declares: the name before its parameter
	/// list, initializer, body or ';' ("public static int Foo(int x)" gives the index of "Foo",
	/// "int x = 5;" that of "x", "T Get&lt;T&gt;()" that of "Get", "int this[int i]" that of "this").
	/// -1 when there is none.
	/// </summary>
	public static int IndexOfMemberName(string declaration)
	{
		string text = declaration ?? "";
		int headEnd = -1;
		int i = 0;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		while (i < text.Length && text[i] == '[')
		{
			int close = BracketMatcher.IndexOfMatchingClose(text, i);
			if (close < 0)
				return -1;
			i = close + 1;
			while (i < text.Length && char.IsWhiteSpace(text[i]))
				i++;
		}
		for (; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(text, i);
				continue;
			}
			if (c == '<')
			{
				int close = BracketMatcher.IndexOfMatchingCloseAngle(text, i);
				if (close < 0)
					break;
				i = close;
				continue;
			}
			if (c == '(' || c == '{' || c == ';' || c == '=' || (c == '[' && i > 0 && IdentifierReader.ReadWordEndingAt(text, i - 1) == "this"))
			{
				headEnd = i;
				break;
			}
		}
		if (headEnd < 0)
			headEnd = text.TrimEnd().Length;
		int last = headEnd - 1;
		while (last >= 0 && char.IsWhiteSpace(text[last]))
			last--;
		if (last >= 0 && text[last] == '>')
		{
			last = BracketMatcher.Copyright_LorriVik_g311(text, last) - 1;
			while (last >= 0 && char.IsWhiteSpace(text[last]))
				last--;
		}
		if (last < 0)
			return -1;
		string name = IdentifierReader.ReadWordEndingAt(text, last);
		return name.Length == 0 ? -1 : last - name.Length + 1;
	}

	/// <summary>
	/// For a statement ending in "switch" whose switch-expression body opens on the line
	/// switchOpen ("{" alone): switchEndIndex is the line of the closing '}', closeCurlyPos the
	/// index of "switch" in the statement and precedesCloseCurly the governing expression before it
	/// (its text up to "switch"). True when the expression can be written as a Java switch: the
	/// governing expression is found and every arm ("pattern => value") has a pattern of constants
	/// joined by "or", or the discard '_'. False otherwise (switchEndIndex still set when the '}'
	/// was found).
	/// </summary>
	public static bool FindSwitchExpressionEnd(string statement, List<string> lines, int switchOpen, out int switchEndIndex, out int closeCurlyPos, out string precedesCloseCurly)
	{
		switchEndIndex = -1;
		closeCurlyPos = -1;
		precedesCloseCurly = "";
		if (lines == null || switchOpen < 0 || switchOpen >= lines.Count)
			return false;
		switchEndIndex = BlockSearch.IndexOfBlockEnd(lines, switchOpen);
		string code = (statement ?? "").TrimEnd();
		if (CodeTextSearch.EndsWithAt(code, code.Length - 1, "switch", false, true))
		{
			closeCurlyPos = code.Length - "switch".Length;
			precedesCloseCurly = ExpressionNavigator.Copyright_LorriVik_g2031(statement, closeCurlyPos, OperatorPrecedence.None);
		}
		if (switchEndIndex < 0 || precedesCloseCurly.Trim().Length == 0 || lines[switchOpen].Trim() != "{")
			return false;
		if (CodeTextSearch.IndexOfCode(lines[switchEndIndex], "=>", 0, true) > -1)
			return false;
		for (int i = switchOpen + 1; i < switchEndIndex; i++)
		{
			string arm = lines[i];
			string comment = "";
			LineComments.SplitTrailingComment(ref arm, ref comment);
			int arrow = CodeTextSearch.IndexOfCode(arm, "=>", 0, true);
			if (arrow < 0)
				continue;
			if (!IsConstantPattern(arm.Substring(0, arrow)))
				return false;
		}
		return true;
	}

	/// <summary>
	/// True for a switch-arm pattern Java can take as case labels: '_' or constants (literals,
	/// qualified names, signed numbers) joined by "or".
	/// </summary>
	private static bool IsConstantPattern(string pattern)
	{
		string text = pattern.Trim();
		if (text == "_")
			return true;
		foreach (string part in text.Split(" or "))
		{
			string constant = part.Trim();
			if (constant.StartsWith('-') || constant.StartsWith('+'))
				constant = constant.Substring(1).TrimStart();
			if (constant.Length == 0)
				return false;
			if (constant[0] == '"' || constant[0] == '\'')
			{
				if (CodeTextSearch.IndexOfClosingQuote(constant, 0) != constant.Length - 1)
					return false;
				continue;
			}
			if (char.IsDigit(constant[0]))
			{
				foreach (char c in constant)
				{
					if (!(IdentifierReader.IsIdentifierChar(c) || c == '.'))
						return false;
				}
				continue;
			}
			if (!IdentifierReader.IsQualifiedName(constant) || constant == "when" || constant == "var" || constant == "not" || constant == "and")
				return false;
		}
		return true;
	}
}

/// <summary>
/// Switch-expression detection (Functions).
/// </summary>
static class SwitchExpressionHelper
{
	/// <summary>
	/// For a statement ending in "switch" (checked by the caller) at lineIndex: true when the next
	/// code line opens the switch-expression body with '{' and that brace is closed later in
	/// lines; switchOpen is the index of that line.
	/// </summary>
	public static bool TryFindSwitchExpression(string statement, List<string> lines, int lineIndex, out int switchOpen)
	{
		switchOpen = -1;
		if (lines == null)
			return false;
		int next = ExpressionNavigator.ElvaLin_g2021(lines, lineIndex + 1);
		if (next < 0 || !lines[next].TrimStart().StartsWith('{') || BlockSearch.IndexOfBlockEnd(lines, next) < 0)
			return false;
		switchOpen = next;
		return true;
	}
}

/// <summary>
/// Case-section test of a line list (Functions).
/// </summary>
static class CaseHelper
{
	/// <summary>
	/// True when the line at lineIndex is inside a case section of a switch statement: going back
	/// at the same brace level, a "case ...:" or "default:" label comes before the '{' of the
	/// enclosing block, or that block is itself the body of a case label ("case 1: {").
	/// </summary>
	public static bool IsInsideCase(List<string> lines, int lineIndex)
	{
		if (lines == null)
			return false;
		int depth = 0;
		for (int i = Math.Min(lineIndex, lines.Count) - 1; i >= 0; i--)
		{
			string line = lines[i];
			string comment = "";
			LineComments.SplitTrailingComment(ref line, ref comment);
			for (int j = line.Length - 1; j >= 0; j--)
			{
				char c = line[j];
				if ((c != '{' && c != '}') || InLiteral(line, j))
					continue;
				if (c == '}')
				{
					depth++;
				}
				else
				{
					if (depth == 0)
					{
						string before = line.Substring(0, j).Trim();
						if (before.Length == 0 && i > 0)
							before = lines[i - 1].Trim();
						return IsCaseLabel(before);
					}
					depth--;
				}
			}
			if (depth == 0 && IsCaseLabel(line.Trim()))
				return true;
		}
		return false;
	}

	/// <summary>
	/// True for a line that starts with a case label ("case 1:", "case 2: x = 1;", "default:").
	/// </summary>
	private static bool IsCaseLabel(string text)
	{
		if (CodeTextSearch.MatchesAt(text, 0, "case", false, true))
			return CodeTextSearch.IndexOfCode(text, ':', 0) > -1;
		return CodeTextSearch.MatchesAt(text, 0, "default", false, true) && CodeTextSearch.NextNonWhitespaceChar(text, "default".Length) == ':';
	}

	private static bool InLiteral(string line, int index)
	{
		for (int i = 0; i < index; i++)
		{
			if (line[i] == '"' || line[i] == '\'')
			{
				int end = BracketMatcher.LiteralEnd(line, i);
				if (end >= index)
					return true;
				i = end;
			}
		}
		return false;
	}
}
