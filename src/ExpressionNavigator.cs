// The operand readers take an OperatorPrecedence level (how far an operand may extend). The
// callers spell that enum also as OperandKind and OperatorSet (and JavaPrecedence, declared with
// the operator pass in OperatorSupport.cs), and pass .None in the same slot under the "options"
// names below; all of them are the one enum.
global using OperandKind = OperatorPrecedence;
global using OperatorSet = OperatorPrecedence;
global using OperandOptions = OperatorPrecedence;
global using ExpressionOptions = OperatorPrecedence;
global using IdentifierOptions = OperatorPrecedence;
global using PatternOptions = OperatorPrecedence;
global using NavigationOptions = OperatorPrecedence;
global using ParseOptions = OperatorPrecedence;
global using ParameterListOptions = OperatorPrecedence;
// The underlying integral type of an enum (DotNetTypeIndex) is a basic type kind.
global using IntegralType = PrimitiveKind;

using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Expression and line navigation: the operand before or after a position, type names split into
/// name, generic arguments and array suffix, call argument lists, and the next significant line
/// of a line list. String and char literals are skipped as a whole.
///
/// Operand levels (OperatorPrecedence): None reads one primary expression only - a name, literal,
/// parenthesized group or object creation with its member accesses, calls, indexers and postfix
/// ++/--/! ("a.b[i].c()", "new Foo(x)"). UnaryOps also takes prefix operators and casts
/// ("-x", "!a.b", "(int)x"). A binary level also takes the binary operators of that level and
/// tighter ones: Multiplicative takes "a * b", Additive "a * b + c", and so on up to LogicalOr.
/// The conditional, null-coalescing, assignment and lambda operators are never taken.
/// </summary>
internal static class ExpressionNavigator
{
	// ---------------------------------------------------------------- operand readers

	/// <summary>
	/// The operand that ends before idx (idx is usually the '.' of a member or the first char of an
	/// operator), read backward at the given level: ("x = a.b[i].Foo()", 10, None) gives "a.b[i]".
	/// The text runs from the operand's first char up to idx, so blanks between the operand and
	/// idx are kept ("a " for "a == b" at the '='). "" when no operand ends there.
	/// </summary>
	public static string Copyright_LorriVik_g2031(string text, int idx, OperatorPrecedence level)
	{
		if (string.IsNullOrEmpty(text) || idx <= 0)
			return "";
		int end = Math.Min(idx, text.Length);
		int start = OperandStart(text, end, level);
		if (start < 0)
			return "";
		return text.Substring(start, end - start);
	}

	/// <summary>
	/// The operand that starts after idx (idx is usually the last char of an operator; -1 reads
	/// from the start), read forward at the given level: ("x == y.Length &amp;&amp; z", 3, None) gives
	/// " y.Length". The text runs from idx + 1 to the operand's last char, so blanks between idx and
	/// the operand are kept. "" when no operand starts there.
	/// </summary>
	public static string GetOperandAfter(string text, int idx, OperatorPrecedence level)
	{
		if (string.IsNullOrEmpty(text))
			return "";
		int from = Math.Max(idx + 1, 0);
		if (from >= text.Length)
			return "";
		int end = OperandEnd(text, from, level);
		if (end < 0)
			return "";
		return text.Substring(from, end - from);
	}

	/// <summary>
	/// The expression without the parentheses that enclose all of it (repeatedly, trimmed):
	/// "((5))" gives "5"; "(a)(b)" and "(int)x" are kept.
	/// </summary>
	public static string StripOuterParentheses(string expr)
	{
		string text = (expr ?? "").Trim();
		while (text.Length >= 2 && text[0] == '(' && BracketMatcher.IndexOfMatchingClose(text, 0) == text.Length - 1)
			text = text.Substring(1, text.Length - 2).Trim();
		return text;
	}

	/// <summary>
	/// True when the expression is more than one primary expression (it has an operator, a cast or
	/// a prefix sign), so it needs parentheses before a cast is put in front of it: "a + b" and
	/// "-1" are compound, "a.b(c)[0]" and "new Foo()" are not.
	/// </summary>
	public static bool IsCompoundExpression(string expr)
	{
		string text = (expr ?? "").Trim();
		if (text.Length == 0)
			return false;
		return PrimaryEnd(text, 0) != text.Length;
	}

	/// <summary>
	/// Splits a conditional expression "c ? a : b" (also when one pair of parentheses encloses
	/// it) into its two result parts, each trimmed, with their indexes in expr: exprPos/exprStr is
	/// the part after '?', typeExprPos/typeExprStr the part after ':'. False when expr is not a
	/// conditional expression at its top level.
	/// </summary>
	public static bool TrySplitConditional(string expr, out int exprPos, out string exprStr, out int typeExprPos, out string typeExprStr)
	{
		exprPos = -1;
		exprStr = "";
		typeExprPos = -1;
		typeExprStr = "";
		if (string.IsNullOrEmpty(expr))
			return false;
		int from = 0;
		int to = expr.Length;
		int first = SkipFwd(expr, 0);
		int last = SkipBack(expr, expr.Length - 1);
		if (first < last && expr[first] == '(' && BracketMatcher.IndexOfMatchingClose(expr, first) == last)
		{
			from = first + 1;
			to = last;
		}
		int question = -1;
		int colon = -1;
		int nested = 0;
		int i = from;
		while (i < to)
		{
			char c = expr[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(expr, i) + 1;
				continue;
			}
			if (c == '(' || c == '[' || c == '{')
			{
				int close = BracketMatcher.IndexOfMatchingClose(expr, i);
				if (close < 0 || close >= to)
					return false;
				i = close + 1;
				continue;
			}
			if (c == '?')
			{
				char next = i + 1 < to ? expr[i + 1] : '\0';
				if (next == '?')
				{
					i += 2;
					continue;
				}
				if (next != '.' && next != '[')
				{
					if (question < 0)
						question = i;
					else
						nested++;
				}
			}
			else if (c == ':' && question > -1)
			{
				bool doubleColon = (i + 1 < to && expr[i + 1] == ':') || expr[i - 1] == ':';
				if (!doubleColon)
				{
					if (nested == 0)
					{
						colon = i;
						break;
					}
					nested--;
				}
			}
			i++;
		}
		if (question < 0 || colon < 0)
			return false;
		exprPos = SkipFwd(expr, question + 1);
		exprStr = expr.Substring(exprPos, colon - exprPos).Trim();
		typeExprPos = SkipFwd(expr, colon + 1);
		typeExprStr = typeExprPos < to ? expr.Substring(typeExprPos, to - typeExprPos).Trim() : "";
		return exprStr.Length > 0 && typeExprStr.Length > 0;
	}

	/// <summary>
	/// True for a part of a split expression that holds no value to adjust: blank, or a throw
	/// expression ("throw new E()").
	/// </summary>
	public static bool IsBlankOrThrow(string part)
	{
		string text = (part ?? "").Trim();
		return text.Length == 0 || CodeTextSearch.MatchesAt(text, 0, "throw", false, true);
	}

	/// <summary>
	/// The operator that follows the name ending at nameEnd when the name is assigned or compared
	/// there: "=" for an assignment or initializer (conditional false), "==", "!=", "&lt;", "&gt;",
	/// "&lt;=" or "&gt;=" for a comparison (conditional true). "" for anything else (a compound
	/// assignment, "=&gt;", a shift, a member access...).
	/// </summary>
	public static string GetOperatorAfterName(string line, int nameEnd, out bool conditional)
	{
		conditional = false;
		int i = SkipFwd(line, Math.Max(nameEnd, 0));
		if (i >= line.Length)
			return "";
		char c = line[i];
		char next = i + 1 < line.Length ? line[i + 1] : '\0';
		switch (c)
		{
			case '=':
				if (next == '=')
				{
					conditional = true;
					return "==";
				}
				return next == '>' ? "" : "=";
			case '!':
				if (next != '=')
					return "";
				conditional = true;
				return "!=";
			case '<':
			case '>':
				// "<<" and ">>" are shifts.
				if (next == c)
					return "";
				conditional = true;
				return next == '=' ? c + "=" : c.ToString();
			default:
				return "";
		}
	}

	/// <summary>
	/// The comparison operator that comes right before the name starting at nameStart ("==",
	/// "!=", "&lt;", "&gt;", "&lt;=" or "&gt;="), so the expression before it is compared with the
	/// name; "" for anything else (an assignment, "=&gt;", "-&gt;", a shift...).
	/// </summary>
	public static string GetComparisonBefore(string line, int nameStart)
	{
		int i = SkipBack(line, Math.Min(nameStart, line.Length) - 1);
		if (i < 0)
			return "";
		char c = line[i];
		char before = i > 0 ? line[i - 1] : '\0';
		char twoBefore = i > 1 ? line[i - 2] : '\0';
		switch (c)
		{
			case '=':
				if (before == '=' || before == '!')
					return before + "=";
				if ((before == '<' || before == '>') && twoBefore != before)
					return before + "=";
				return "";
			case '<':
				return before == '<' ? "" : "<";
			case '>':
				return before == '>' || before == '-' || before == '=' ? "" : ">";
			default:
				return "";
		}
	}

	/// <summary>
	/// The target of the assignment whose value contains start, e.g. ("x = b &amp; y;", 4) gives "x"
	/// and ("short s = (short)b;", 18) gives "s". Compound assignments count ("x += b"); a
	/// comparison does not. False when start is not in the value of an assignment of this
	/// statement (a ';', ',', '{' or an unclosed bracket comes first, or the value is a lambda
	/// body).
	/// </summary>
	public static bool TryGetAssignmentTarget(string line, int start, out string target)
	{
		target = "";
		if (string.IsNullOrEmpty(line))
			return false;
		int[] literals = LiteralStarts(line);
		int i = Math.Min(start, line.Length) - 1;
		while (i >= 0)
		{
			char c = line[i];
			if (literals[i] >= 0)
			{
				i = literals[i] - 1;
				continue;
			}
			if (c == ')' || c == ']' || c == '}')
			{
				int open = BracketMatcher.Copyright_LorriVik_g311(line, i);
				if (open < 0)
					return false;
				i = open - 1;
				continue;
			}
			if (c == '(' || c == '[' || c == '{' || c == ';' || c == ',')
				return false;
			if (c == '=')
			{
				char before = i > 0 ? line[i - 1] : '\0';
				char after = i + 1 < line.Length ? line[i + 1] : '\0';
				if (after == '>')
					return false;
				if (after == '=' || before == '=' || before == '!')
				{
					i -= 2;
					continue;
				}
				int operatorStart = i;
				if (before == '<' || before == '>')
				{
					if (i < 2 || line[i - 2] != before)
					{
						// "<=" or ">=": a comparison.
						i -= 2;
						continue;
					}
					operatorStart = i - 2;
				}
				else if (before == '?' && i > 1 && line[i - 2] == '?')
				{
					operatorStart = i - 2;
				}
				else if (before == '+' || before == '-' || before == '*' || before == '/' || before == '%' || before == '&' || before == '|' || before == '^')
				{
					operatorStart = i - 1;
				}
				target = Copyright_LorriVik_g2031(line, operatorStart, OperatorPrecedence.None).Trim();
				return target.Length > 0;
			}
			i--;
		}
		return false;
	}

	// ---------------------------------------------------------------- type names and calls

	/// <summary>
	/// Splits a type into its name, its generic argument list with the angle brackets and the
	/// rest (array suffix): "List&lt;int&gt;[]" gives "List", "&lt;int&gt;", "[]"; "int[,]" gives
	/// "int", "", "[,]"; "Foo" gives "Foo", "", "".
	/// </summary>
	public static void SplitTypeName(string type, out string name, out string genericArguments, out string arraySuffix)
	{
		string text = (type ?? "").Trim();
		name = text;
		genericArguments = "";
		arraySuffix = "";
		int angle = text.IndexOf('<');
		int square = text.IndexOf('[');
		if (angle > -1 && (square == -1 || angle < square))
		{
			int close = BracketMatcher.IndexOfMatchingCloseAngle(text, angle);
			if (close > -1)
			{
				name = text.Substring(0, angle).TrimEnd();
				genericArguments = text.Substring(angle, close - angle + 1);
				arraySuffix = text.Substring(close + 1).Trim();
				return;
			}
		}
		if (square > -1)
		{
			name = text.Substring(0, square).TrimEnd();
			arraySuffix = text.Substring(square);
		}
	}

	/// <summary>
	/// The type name without its namespace or outer-type qualifier and without generic arguments:
	/// "System.IO.Stream" gives "Stream", "System.Collections.Generic.List&lt;System.String&gt;"
	/// gives "List", "global::A.B" gives "B".
	/// </summary>
	public static string GetSimpleTypeName(string typeName)
	{
		string text = (typeName ?? "").Trim();
		int angle = text.IndexOf('<');
		if (angle > -1)
			text = text.Substring(0, angle).TrimEnd();
		int dot = Math.Max(text.LastIndexOf('.'), text.LastIndexOf(':'));
		return dot > -1 ? text.Substring(dot + 1) : text;
	}

	/// <summary>
	/// Index of the '(' of the call whose name starts at nameIdx, after blanks and an optional
	/// type argument list, which is returned with its angle brackets in typeArguments
	/// ("Foo&lt;int&gt;(x)" gives "&lt;int&gt;"); -1 when no argument list follows the name.
	/// </summary>
	public static int FindArgumentListStart(string code, int nameIdx, string name, out string typeArguments)
	{
		typeArguments = "";
		if (string.IsNullOrEmpty(code) || nameIdx < 0)
			return -1;
		int i = SkipFwd(code, nameIdx + (name ?? "").Length);
		if (i < code.Length && code[i] == '<')
		{
			int close = BracketMatcher.IndexOfMatchingCloseAngle(code, i);
			if (close < 0)
				return -1;
			typeArguments = code.Substring(i, close - i + 1);
			i = SkipFwd(code, close + 1);
		}
		return i < code.Length && code[i] == '(' ? i : -1;
	}

	/// <summary>
	/// True when name, a qualified name, ends with the simple name: ("System.IO.FileMode",
	/// "FileMode") is true.
	/// </summary>
	public static bool MatchesQualifiedName(string name, string simpleName)
	{
		return !string.IsNullOrEmpty(simpleName) && name != null && name.EndsWith("." + simpleName, StringComparison.Ordinal);
	}

	/// <summary>
	/// The basic type kind of an enum's underlying integral type, from its .NET name or C# keyword
	/// ("System.Int32" or "int" gives Int, "System.UInt16" gives UnsignedShort); None for any other
	/// name.
	/// </summary>
	public static IntegralType IntegralTypeFromName(string typeName)
	{
		switch (GetSimpleTypeName(typeName))
		{
			case "Byte":
			case "byte":
				return IntegralType.Byte;
			case "SByte":
			case "sbyte":
				return IntegralType.SByte;
			case "Int16":
			case "short":
				return IntegralType.Short;
			case "UInt16":
			case "ushort":
				return IntegralType.UnsignedShort;
			case "Int32":
			case "int":
				return IntegralType.Int;
			case "UInt32":
			case "uint":
				return IntegralType.UnsignedInt;
			case "Int64":
			case "long":
				return IntegralType.Long;
			case "UInt64":
			case "ulong":
				return IntegralType.UnsignedLong;
			case "Char":
			case "char":
				return IntegralType.Char;
			default:
				return IntegralType.None;
		}
	}

	/// <summary>
	/// The value stored under name; a qualified name not found as it is is looked up by its last
	/// segment ("System.IO.FileMode" finds "FileMode"). default(T) when neither is there.
	/// </summary>
	public static T LookupByName<T>(string name, IDictionary<string, T> values)
	{
		if (string.IsNullOrEmpty(name) || values == null)
			return default(T);
		if (values.TryGetValue(name, out T value))
			return value;
		int dot = name.LastIndexOf('.');
		if (dot > -1 && values.TryGetValue(name.Substring(dot + 1), out value))
			return value;
		return default(T);
	}

	/// <summary>
	/// True for a C# collection type whose elements are reached by index and whose first generic
	/// argument is the element type (List, IList, IReadOnlyList, Collection, ReadOnlyCollection,
	/// ObservableCollection), qualified or not.
	/// </summary>
	public static bool IsCollection(string csharpType)
	{
		switch (GetSimpleTypeName(csharpType))
		{
			case "List":
			case "IList":
			case "IReadOnlyList":
			case "Collection":
			case "ReadOnlyCollection":
			case "ObservableCollection":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// True for the Java list types those collections map to, whose elements are reached with
	/// get(i): java.util.ArrayList, java.util.List, java.util.AbstractList and the read-only list
	/// placeholder java.util.ArrayList_readonly (qualified or not).
	/// </summary>
	public static bool IsJavaCollection(string javaType)
	{
		switch (GetSimpleTypeName(javaType))
		{
			case "ArrayList":
			case "List":
			case "AbstractList":
			case "ArrayList_readonly":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// True when the span [start, end) is enclosed by one pair of grouping parentheses, as "x" in
	/// "y = (x);": line[start - 1] is a '(' whose ')' is line[end]. Parentheses of a call or of a
	/// control statement ("Foo(x)", "if (x)") do not count.
	/// </summary>
	public static bool IsWrapped(string line, int start, int end)
	{
		if (string.IsNullOrEmpty(line) || start < 1 || end >= line.Length || end < start)
			return false;
		if (line[start - 1] != '(' || line[end] != ')' || BracketMatcher.IndexOfMatchingClose(line, start - 1) != end)
			return false;
		int before = SkipBack(line, start - 2);
		if (before < 0)
			return true;
		char c = line[before];
		if (IdentifierReader.IsIdentifierChar(c))
		{
			string word = IdentifierReader.ReadWordEndingAt(line, before);
			return word == "return" || word == "throw" || word == "case" || word == "in" || word == "await" || word == "yield";
		}
		return c != ')' && c != ']' && c != '>';
	}

	/// <summary>
	/// The names of the parameters in a parameter list text, joined with ", ": "int x, ref
	/// string[] y = null" gives "x, y". idx -1 reads the whole text, otherwise the text before idx.
	/// The level argument is not used by the reading of names.
	/// </summary>
	public static string FormatParameterList(string parameters, int idx, OperatorPrecedence options)
	{
		string text = parameters ?? "";
		if (idx > -1 && idx < text.Length)
			text = text.Substring(0, idx);
		StringBuilder names = new StringBuilder();
		foreach (string item in CodeTextSearch.SplitTopLevel(text, ',', true))
		{
			string parameter = item;
			int equals = CodeTextSearch.IndexOfCode(parameter, '=', 0);
			if (equals > -1)
				parameter = parameter.Substring(0, equals).TrimEnd();
			string name = IdentifierReader.ReadWordEndingAt(parameter, -1);
			if (name.Length == 0)
				continue;
			if (names.Length > 0)
				names.Append(", ");
			names.Append(name);
		}
		return names.ToString();
	}

	// ---------------------------------------------------------------- lines

	/// <summary>
	/// Index of the first significant line at or after start: not blank and not the "ignore"
	/// marker, and with skipComments not a comment-only line ("// ..." or "/* ... */"). -1 when
	/// there is none.
	/// </summary>
	public static int FindSignificantLine(List<string> lines, int start, bool skipComments)
	{
		if (lines == null)
			return -1;
		for (int i = Math.Max(start, 0); i < lines.Count; i++)
		{
			string text = (lines[i] ?? "").Trim();
			if (text.Length == 0 || text == "ignore")
				continue;
			if (skipComments && (text.StartsWith("//", StringComparison.Ordinal) || (text.StartsWith("/*", StringComparison.Ordinal) && text.EndsWith("*/", StringComparison.Ordinal))))
				continue;
			return i;
		}
		return -1;
	}

	/// <summary>
	/// Index of the next code line at or after start (blank, "ignore" and comment-only lines
	/// skipped); -1 when there is none.
	/// </summary>
	public static int ElvaLin_g2021(List<string> lines, int start) => FindSignificantLine(lines, start, true);

	/// <summary>
	/// Final pass: removes C# null-forgiving operators, which Java does not have: "x!.Length" gives
	/// "x.Length" and "GetValue()!;" gives "GetValue();". A '!' counts as one when it directly
	/// follows a name, ')' or ']' and is not part of "!=".
	/// </summary>
	public static void RemoveNullForgivingOperators(ref string line)
	{
		if (string.IsNullOrEmpty(line) || line.IndexOf('!') == -1)
			return;
		StringBuilder result = null;
		int copied = 0;
		int i = 0;
		while (i < line.Length)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(line, i) + 1;
				continue;
			}
			if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
				break;
			if (c == '!' && i > 0 && (i + 1 >= line.Length || line[i + 1] != '=') && EndsOperandChar(line, i - 1))
			{
				result ??= new StringBuilder(line.Length);
				result.Append(line, copied, i - copied);
				copied = i + 1;
			}
			i++;
		}
		if (result != null)
			line = result.Append(line, copied, line.Length - copied).ToString();
	}

	/// <summary>
	/// Final pass: a line that leaves a '(' or '[' open (a call or condition continued on the
	/// next line, not a block) is joined to the next code line: that line gets this line's text,
	/// with the trailing comment of this line after its own, and lineIndex moves to the line before
	/// it. True when the line was joined, so it is not written now; the joined line is written
	/// when the pass reaches it.
	/// </summary>
	public static bool JoinContinuedLine(string line, List<string> lines, ref int lineIndex, string comment)
	{
		if (string.IsNullOrWhiteSpace(line) || lines == null)
			return false;
		int round = 0;
		int square = 0;
		int curly = 0;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(line, i);
				continue;
			}
			if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
				break;
			switch (c)
			{
				case '(': round++; break;
				case ')': round--; break;
				case '[': square++; break;
				case ']': square--; break;
				case '{': curly++; break;
				case '}': curly--; break;
			}
		}
		if ((round <= 0 && square <= 0) || curly > 0)
			return false;
		int next = ElvaLin_g2021(lines, lineIndex + 1);
		if (next < 0)
			return false;
		string joined = line.TrimEnd() + " " + lines[next].TrimStart();
		if (!string.IsNullOrEmpty(comment))
			joined += " " + LineComments.LineCommentToken + comment;
		lines[next] = joined;
		lineIndex = next - 1;
		return true;
	}

	// ---------------------------------------------------------------- reading backward

	/// <summary>
	/// Start index of the operand whose text ends before end (blanks skipped), or -1.
	/// </summary>
	private static int OperandStart(string text, int end, OperatorPrecedence level)
	{
		int[] literals = LiteralStarts(text);
		int last = SkipBack(text, end - 1);
		if (last < 0)
			return -1;
		int start = UnaryStart(text, literals, last, level);
		if (start < 0 || !IsBinaryLevel(level))
			return start;
		while (true)
		{
			int q = SkipBack(text, start - 1);
			if (q < 0 || literals[q] >= 0)
				break;
			int operatorStart = BinaryOperatorEndingAt(text, q, level);
			if (operatorStart < 0)
				break;
			int r = SkipBack(text, operatorStart - 1);
			if (r < 0)
				break;
			int previous = UnaryStart(text, literals, r, level);
			if (previous < 0)
				break;
			start = previous;
		}
		return start;
	}

	/// <summary>
	/// Start of the primary expression ending at last, with prefix operators and casts in front
	/// of it when the level takes them.
	/// </summary>
	private static int UnaryStart(string text, int[] literals, int last, OperatorPrecedence level)
	{
		int start = PrimaryStart(text, literals, last);
		if (start < 0 || level == OperatorPrecedence.None)
			return start;
		while (true)
		{
			int q = SkipBack(text, start - 1);
			if (q < 0 || literals[q] >= 0)
				break;
			char c = text[q];
			if (c == '!' || c == '~')
			{
				start = q;
				continue;
			}
			if (c == '+' || c == '-')
			{
				int operatorStart = q > 0 && text[q - 1] == c ? q - 1 : q;
				int before = SkipBack(text, operatorStart - 1);
				if (before >= 0 && EndsOperand(text, literals, before))
					break;
				start = operatorStart;
				continue;
			}
			if (c == ')')
			{
				int open = BracketMatcher.Copyright_LorriVik_g311(text, q);
				if (open < 0)
					break;
				string content = text.Substring(open + 1, q - open - 1).Trim();
				if (!IsTypeText(content, false))
					break;
				if ((text[start] == '-' || text[start] == '+') && !IsPredefinedType(content))
					break;
				int before = SkipBack(text, open - 1);
				if (before >= 0 && (text[before] == ')' || text[before] == ']' || literals[before] >= 0))
					break;
				if (before >= 0 && IdentifierReader.IsIdentifierChar(text[before]))
				{
					// A call "f(T) x" or a control statement "if (x) y" has no cast.
					string word = IdentifierReader.ReadWordEndingAt(text, before);
					if (!IsKeywordBeforeOperand(word) || IsControlKeyword(word))
						break;
				}
				start = open;
				continue;
			}
			break;
		}
		return start;
	}

	/// <summary>
	/// Start of the primary expression ending at last: elements joined by '.', "?." or "::",
	/// with "new" in front of an object creation.
	/// </summary>
	private static int PrimaryStart(string text, int[] literals, int last)
	{
		int start = ElementStart(text, literals, last);
		if (start < 0)
			return -1;
		while (true)
		{
			int q = SkipBack(text, start - 1);
			if (q < 0 || literals[q] >= 0)
				break;
			int connector = -1;
			if (text[q] == '.' && !(q > 0 && text[q - 1] == '.'))
				connector = q > 0 && text[q - 1] == '?' ? q - 1 : q;
			else if (text[q] == ':' && q > 0 && text[q - 1] == ':')
				connector = q - 1;
			if (connector < 0)
				break;
			int r = SkipBack(text, connector - 1);
			if (r < 0)
				break;
			int previous = ElementStart(text, literals, r);
			if (previous < 0)
				break;
			start = previous;
		}
		int w = SkipBack(text, start - 1);
		if (w >= 0 && literals[w] < 0 && IdentifierReader.IsIdentifierChar(text[w]) && IdentifierReader.ReadWordEndingAt(text, w) == "new")
			start = w - 2;
		return start;
	}

	/// <summary>
	/// Start of one element ending at p: a name or literal with the calls, indexers and generic
	/// arguments that follow it, a parenthesized group, or an initializer of an object creation.
	/// -1 when no element ends at p.
	/// </summary>
	private static int ElementStart(string text, int[] literals, int p)
	{
		if (p < 0)
			return -1;
		// Postfix "++"/"--" and null-forgiving '!' at the end of the element.
		if (literals[p] < 0 && p >= 2 && (text[p] == '+' || text[p] == '-') && text[p - 1] == text[p])
		{
			if (!EndsOperandChar(text, p - 2))
				return -1;
			p -= 2;
		}
		while (p >= 1 && literals[p] < 0 && text[p] == '!' && EndsOperandChar(text, p - 1))
			p--;
		int start = -1;
		while (p >= 0)
		{
			char c = text[p];
			if (literals[p] >= 0)
				return literals[p];
			if (c == ')' || c == ']' || c == '}' || c == '>')
			{
				int open = BracketMatcher.Copyright_LorriVik_g311(text, p);
				if (open < 0)
					return start;
				if (c == '>')
				{
					// Generic arguments belong to the name right before them ("List<int>.Empty").
					if (open == 0 || !IdentifierReader.IsIdentifierChar(text[open - 1]) || !IsTypeText(text.Substring(open + 1, p - open - 1), true))
						return start;
					p = open - 1;
					continue;
				}
				int before = open - 1;
				if (c == '}')
				{
					// An initializer of "new T { ... }", "new T() { ... }" or "new[] { ... }".
					before = SkipBack(text, open - 1);
					if (before < 0 || !(IdentifierReader.IsIdentifierChar(text[before]) || text[before] == ')' || text[before] == ']' || text[before] == '>'))
						return start;
					start = open;
					p = before;
					continue;
				}
				start = open;
				if (c == ']' && before >= 0 && text[before] == '?')
					before--;
				if (before < 0)
					return start;
				if (literals[before] >= 0)
					return c == ']' ? literals[before] : start;
				char b = text[before];
				if (b == ')' || b == ']' || b == '>')
				{
					p = before;
					continue;
				}
				if (IdentifierReader.IsIdentifierChar(b))
				{
					if (c == ')' && IsKeywordBeforeOperand(IdentifierReader.ReadWordEndingAt(text, before)))
						return start;
					p = before;
					continue;
				}
				return start;
			}
			if (IdentifierReader.IsIdentifierChar(c))
			{
				int i = p;
				while (i >= 0 && IdentifierReader.IsIdentifierChar(text[i]))
					i--;
				if (i >= 0 && text[i] == '@')
					i--;
				return i + 1;
			}
			return start;
		}
		return start;
	}

	/// <summary>
	/// The binary operator whose last char is at q, when its level is at most level: its start
	/// index; -1 for any other text (also "++", "--", "=&gt;", "-&gt;" and assignments).
	/// </summary>
	private static int BinaryOperatorEndingAt(string text, int q, OperatorPrecedence level)
	{
		char c = text[q];
		char before = q > 0 ? text[q - 1] : '\0';
		char twoBefore = q > 1 ? text[q - 2] : '\0';
		string op;
		switch (c)
		{
			case '*':
			case '%':
			case '^':
				op = c.ToString();
				break;
			case '/':
				op = before == '*' ? null : "/";
				break;
			case '+':
			case '-':
				op = before == c ? null : c.ToString();
				break;
			case '<':
				op = before == '<' ? (twoBefore == '<' ? null : "<<") : "<";
				break;
			case '>':
				if (before == '-' || before == '=')
					op = null;
				else if (before == '>')
					op = twoBefore == '>' ? ">>>" : ">>";
				else
					op = ">";
				break;
			case '=':
				if (before == '=' || before == '!')
					op = before + "=";
				else if ((before == '<' || before == '>') && twoBefore != before)
					op = before + "=";
				else
					op = null;
				break;
			case '&':
			case '|':
				op = before == c ? new string(c, 2) : c.ToString();
				break;
			default:
				op = null;
				break;
		}
		if (op == null || BinaryLevel(op) > (int)level)
			return -1;
		return q - op.Length + 1;
	}

	/// <summary>
	/// True when the char at i ends an operand (so an operator after it is binary): a name char
	/// that does not end a keyword such as "return", a literal, ')', ']', '}', a null-forgiving
	/// '!' or a postfix "++"/"--".
	/// </summary>
	private static bool EndsOperand(string text, int[] literals, int i)
	{
		if (literals[i] >= 0)
			return true;
		char c = text[i];
		if (IdentifierReader.IsIdentifierChar(c))
			return !IsKeywordBeforeOperand(IdentifierReader.ReadWordEndingAt(text, i));
		if (c == ')' || c == ']' || c == '}')
			return true;
		if (c == '!' && i > 0)
			return EndsOperandChar(text, i - 1);
		if ((c == '+' || c == '-') && i > 1 && text[i - 1] == c)
			return EndsOperandChar(text, i - 2);
		return false;
	}

	/// <summary>
	/// True for a name char (not of an operand keyword), ')', ']' or a closing quote at i.
	/// </summary>
	private static bool EndsOperandChar(string text, int i)
	{
		if (i < 0)
			return false;
		char c = text[i];
		if (IdentifierReader.IsIdentifierChar(c))
			return !IsKeywordBeforeOperand(IdentifierReader.ReadWordEndingAt(text, i));
		return c == ')' || c == ']' || c == '"' || c == '\'';
	}

	// ---------------------------------------------------------------- reading forward

	/// <summary>
	/// End (exclusive) of the operand that starts at or after from (blanks skipped), or -1.
	/// </summary>
	private static int OperandEnd(string text, int from, OperatorPrecedence level)
	{
		int p = SkipFwd(text, from);
		if (p >= text.Length)
			return -1;
		int end = UnaryEnd(text, p, level);
		if (end < 0 || !IsBinaryLevel(level))
			return end;
		while (true)
		{
			int q = SkipFwd(text, end);
			if (q >= text.Length)
				break;
			int operatorEnd = BinaryOperatorStartingAt(text, q, level);
			if (operatorEnd < 0)
				break;
			int r = SkipFwd(text, operatorEnd);
			if (r >= text.Length)
				break;
			int next = UnaryEnd(text, r, level);
			if (next < 0)
				break;
			end = next;
		}
		return end;
	}

	/// <summary>
	/// End of the operand starting at p: prefix operators and casts first when the level takes
	/// them, then one primary expression.
	/// </summary>
	private static int UnaryEnd(string text, int p, OperatorPrecedence level)
	{
		if (level != OperatorPrecedence.None)
		{
			while (p < text.Length)
			{
				char c = text[p];
				char next = p + 1 < text.Length ? text[p + 1] : '\0';
				if ((c == '!' && next != '=') || c == '~')
				{
					p = SkipFwd(text, p + 1);
					continue;
				}
				if ((c == '+' || c == '-') && next != '=' && next != '>')
				{
					p = SkipFwd(text, next == c ? p + 2 : p + 1);
					continue;
				}
				if (c == '(')
				{
					int close = BracketMatcher.IndexOfMatchingClose(text, p);
					if (close < 0)
						break;
					string content = text.Substring(p + 1, close - p - 1).Trim();
					int after = SkipFwd(text, close + 1);
					if (after < text.Length && IsTypeText(content, false) && StartsCastOperand(text, after, content))
					{
						p = after;
						continue;
					}
				}
				break;
			}
		}
		if (p >= text.Length)
			return -1;
		return PrimaryEnd(text, p);
	}

	/// <summary>
	/// End of the primary expression starting at p: one element, then member accesses ('.', "?.",
	/// "::"), calls, indexers, generic method arguments and postfix "++", "--" or '!'. -1 when no
	/// primary expression starts at p.
	/// </summary>
	private static int PrimaryEnd(string text, int p)
	{
		int end = ElementEnd(text, p);
		if (end < 0)
			return -1;
		while (end < text.Length)
		{
			char c = text[end];
			char next = end + 1 < text.Length ? text[end + 1] : '\0';
			if (c == '(' || c == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(text, end);
				if (close < 0)
					break;
				end = close + 1;
				continue;
			}
			if (c == '<' && IdentifierReader.IsIdentifierChar(text[end - 1]))
			{
				// Type arguments of a generic method call ("x.Cast<int>()").
				int close = GenericArgumentsEnd(text, end);
				if (close < 0 || close + 1 >= text.Length || text[close + 1] != '(')
					break;
				end = close + 1;
				continue;
			}
			if (c == '?' && next == '[')
			{
				end++;
				continue;
			}
			if (c == '!' && next != '=')
			{
				end++;
				continue;
			}
			if ((c == '+' || c == '-') && next == c)
			{
				end += 2;
				continue;
			}
			int q = SkipFwd(text, end);
			if (q >= text.Length)
				break;
			int member = -1;
			if (text[q] == '.' && (q + 1 >= text.Length || text[q + 1] != '.'))
				member = q + 1;
			else if (text[q] == '?' && q + 1 < text.Length && text[q + 1] == '.')
				member = q + 2;
			else if (text[q] == ':' && q + 1 < text.Length && text[q + 1] == ':')
				member = q + 2;
			if (member < 0)
				break;
			int name = SkipFwd(text, member);
			if (name >= text.Length || !IsNameStart(text, name))
				break;
			end = NameEnd(text, name);
		}
		return end;
	}

	/// <summary>
	/// End of the first element at p: a literal, a name (with generic arguments when a call or a
	/// member access follows them), a parenthesized group, a collection expression, a number or
	/// an object creation ("new ..."). -1 when none starts at p.
	/// </summary>
	private static int ElementEnd(string text, int p)
	{
		char c = text[p];
		if (c == '"' || c == '\'')
			return BracketMatcher.LiteralEnd(text, p) + 1;
		if (c == '@' || c == '$')
		{
			int quote = p + 1;
			if (quote < text.Length && (text[quote] == '@' || text[quote] == '$'))
				quote++;
			if (quote < text.Length && text[quote] == '"')
				return BracketMatcher.LiteralEnd(text, quote) + 1;
		}
		if (c == '(' || c == '[')
		{
			int close = BracketMatcher.IndexOfMatchingClose(text, p);
			return close < 0 ? -1 : close + 1;
		}
		if (char.IsDigit(c) || (c == '.' && p + 1 < text.Length && char.IsDigit(text[p + 1])))
			return NumberEnd(text, p);
		if (!IsNameStart(text, p))
			return -1;
		int end = NameEnd(text, p);
		string word = text.Substring(p, end - p);
		if (word == "new")
			return NewEnd(text, end);
		if (IsKeywordBeforeOperand(word))
			return -1;
		if (end < text.Length && text[end] == '<')
		{
			int close = GenericArgumentsEnd(text, end);
			if (close > -1 && close + 1 < text.Length && (text[close + 1] == '(' || text[close + 1] == '.'))
				end = close + 1;
		}
		return end;
	}

	/// <summary>
	/// End of an object or array creation whose "new" ends at p: "new Foo&lt;T&gt;(x) { ... }",
	/// "new int[3][]", "new[] { ... }", "new() { ... }", "new { A = 1 }".
	/// </summary>
	private static int NewEnd(string text, int p)
	{
		int q = SkipFwd(text, p);
		if (q >= text.Length)
			return p;
		int end = q;
		if (IsNameStart(text, q))
		{
			end = NameEnd(text, q);
			while (end < text.Length)
			{
				if (text[end] == '<')
				{
					int close = BracketMatcher.IndexOfMatchingCloseAngle(text, end);
					if (close < 0)
						break;
					end = close + 1;
				}
				else if (text[end] == '.' && end + 1 < text.Length && IsNameStart(text, end + 1))
				{
					end = NameEnd(text, end + 1);
				}
				else if (text[end] == '?')
				{
					end++;
				}
				else
				{
					break;
				}
			}
		}
		while (end < text.Length && (text[end] == '[' || text[end] == '('))
		{
			int close = BracketMatcher.IndexOfMatchingClose(text, end);
			if (close < 0)
				return end;
			end = close + 1;
		}
		int brace = SkipFwd(text, end);
		if (brace < text.Length && text[brace] == '{')
		{
			int close = BracketMatcher.IndexOfMatchingClose(text, brace);
			if (close > -1)
				end = close + 1;
		}
		return end;
	}

	/// <summary>
	/// The binary operator starting at q, when its level is at most level: the index after it;
	/// -1 for any other text (also "++", "--", "=&gt;", "-&gt;", comments and assignments).
	/// </summary>
	private static int BinaryOperatorStartingAt(string text, int q, OperatorPrecedence level)
	{
		char c = text[q];
		char next = q + 1 < text.Length ? text[q + 1] : '\0';
		char afterNext = q + 2 < text.Length ? text[q + 2] : '\0';
		string op;
		switch (c)
		{
			case '*':
			case '%':
			case '^':
				op = next == '=' ? null : c.ToString();
				break;
			case '/':
				op = next == '=' || next == '/' || next == '*' ? null : "/";
				break;
			case '+':
			case '-':
				op = next == c || next == '=' || next == '>' ? null : c.ToString();
				break;
			case '<':
				if (next == '<')
					op = afterNext == '=' ? null : "<<";
				else
					op = next == '=' ? "<=" : "<";
				break;
			case '>':
				if (next == '>')
				{
					if (afterNext == '>')
						op = q + 3 < text.Length && text[q + 3] == '=' ? null : ">>>";
					else
						op = afterNext == '=' ? null : ">>";
				}
				else
				{
					op = next == '=' ? ">=" : ">";
				}
				break;
			case '=':
				op = next == '=' ? "==" : null;
				break;
			case '!':
				op = next == '=' ? "!=" : null;
				break;
			case '&':
			case '|':
				if (next == c)
					op = new string(c, 2);
				else
					op = next == '=' ? null : c.ToString();
				break;
			default:
				op = null;
				break;
		}
		if (op == null || BinaryLevel(op) > (int)level)
			return -1;
		return q + op.Length;
	}

	/// <summary>
	/// True when the text at p can follow a cast "(content)": a name, literal, number, '(' or a
	/// prefix '!'/'~'; a sign only after a predefined type ("(int)-x", but "(a) - b" is a
	/// subtraction).
	/// </summary>
	private static bool StartsCastOperand(string text, int p, string content)
	{
		char c = text[p];
		if (c == '+' || c == '-')
			return IsPredefinedType(content);
		if (c == '!')
			return p + 1 >= text.Length || text[p + 1] != '=';
		if (IsNameStart(text, p))
		{
			string word = text.Substring(p, NameEnd(text, p) - p);
			return !IsKeywordBeforeOperand(word) || word == "new";
		}
		return char.IsDigit(c) || c == '"' || c == '\'' || c == '(' || c == '~' || c == '@' || c == '$';
	}

	// ---------------------------------------------------------------- shared helpers

	/// <summary>
	/// For each index inside a string or char literal (prefix '@'/'$' and quotes included) the
	/// index where the literal starts; -1 for code.
	/// </summary>
	private static int[] LiteralStarts(string text)
	{
		int[] starts = new int[text.Length];
		Array.Fill(starts, -1);
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int end = BracketMatcher.LiteralEnd(text, i);
				int start = i;
				while (c == '"' && start > 0 && (text[start - 1] == '@' || text[start - 1] == '$'))
					start--;
				for (int j = start; j <= end; j++)
					starts[j] = start;
				i = end + 1;
				continue;
			}
			i++;
		}
		return starts;
	}

	/// <summary>
	/// The level of a binary operator: 1 multiplicative ... 10 "||" (the OperatorPrecedence
	/// values).
	/// </summary>
	private static int BinaryLevel(string op)
	{
		switch (op)
		{
			case "*":
			case "/":
			case "%":
				return (int)OperatorPrecedence.Multiplicative;
			case "+":
			case "-":
				return (int)OperatorPrecedence.Additive;
			case "<<":
			case ">>":
			case ">>>":
				return (int)OperatorPrecedence.BitShifts;
			case "<":
			case ">":
			case "<=":
			case ">=":
				return (int)OperatorPrecedence.Relational;
			case "==":
			case "!=":
				return (int)OperatorPrecedence.Equality;
			case "&":
				return (int)OperatorPrecedence.BitwiseAnd;
			case "^":
				return (int)OperatorPrecedence.BitwiseXor;
			case "|":
				return (int)OperatorPrecedence.BitwiseOr;
			case "&&":
				return (int)OperatorPrecedence.LogicalAnd;
			default:
				return (int)OperatorPrecedence.LogicalOr;
		}
	}

	private static bool IsBinaryLevel(OperatorPrecedence level)
	{
		return level >= OperatorPrecedence.Multiplicative && level <= OperatorPrecedence.LogicalOr;
	}

	/// <summary>
	/// Keywords after which an expression starts (so they end no operand and call nothing):
	/// "return (x)", "if (x)", "case -1".
	/// </summary>
	private static bool IsKeywordBeforeOperand(string word)
	{
		switch (word)
		{
			case "return":
			case "throw":
			case "case":
			case "in":
			case "is":
			case "as":
			case "await":
			case "yield":
			case "else":
			case "do":
			case "if":
			case "while":
			case "for":
			case "foreach":
			case "switch":
			case "using":
			case "lock":
			case "catch":
			case "fixed":
			case "when":
			case "out":
			case "ref":
			case "params":
			case "goto":
			case "not":
			case "and":
			case "or":
			case "with":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Keywords whose parentheses belong to the statement: "if (x)", "while (x)", "catch (E e)".
	/// </summary>
	private static bool IsControlKeyword(string word)
	{
		switch (word)
		{
			case "if":
			case "while":
			case "for":
			case "foreach":
			case "switch":
			case "using":
			case "lock":
			case "catch":
			case "fixed":
			case "when":
				return true;
			default:
				return false;
		}
	}

	private static bool IsPredefinedType(string type)
	{
		switch (type)
		{
			case "int":
			case "long":
			case "short":
			case "byte":
			case "sbyte":
			case "uint":
			case "ulong":
			case "ushort":
			case "float":
			case "double":
			case "decimal":
			case "char":
			case "bool":
			case "object":
			case "string":
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// True when text looks like a type name: a name with '.', "::", generic arguments, '?' and
	/// array brackets; top-level commas only when allowComma (inside generic arguments).
	/// </summary>
	private static bool IsTypeText(string text, bool allowComma)
	{
		string type = text.Trim();
		if (type.Length == 0 || !(char.IsLetter(type[0]) || type[0] == '_' || type[0] == '@'))
			return false;
		if (type == "null" || type == "true" || type == "false" || type == "this" || type == "base")
			return false;
		int angle = 0;
		int square = 0;
		foreach (char c in type)
		{
			if (IdentifierReader.IsIdentifierChar(c) || c == '.' || c == ':' || c == '?' || c == '@' || char.IsWhiteSpace(c))
				continue;
			if (c == '<')
				angle++;
			else if (c == '>')
				angle--;
			else if (c == '[')
				square++;
			else if (c == ']')
				square--;
			else if (c == ',')
			{
				if (!allowComma && angle == 0 && square == 0)
					return false;
			}
			else
				return false;
			if (angle < 0 || square < 0)
				return false;
		}
		return angle == 0 && square == 0;
	}

	/// <summary>
	/// Index of the '&gt;' closing a generic argument list at open whose content is type text;
	/// -1 when the '&lt;' is a comparison.
	/// </summary>
	private static int GenericArgumentsEnd(string text, int open)
	{
		int close = BracketMatcher.IndexOfMatchingCloseAngle(text, open);
		if (close < 0 || !IsTypeText(text.Substring(open + 1, close - open - 1), true))
			return -1;
		return close;
	}

	private static bool IsNameStart(string text, int p)
	{
		char c = text[p];
		if (c == '@')
			return p + 1 < text.Length && (char.IsLetter(text[p + 1]) || text[p + 1] == '_');
		return char.IsLetter(c) || c == '_';
	}

	private static int NameEnd(string text, int p)
	{
		int i = text[p] == '@' ? p + 1 : p;
		while (i < text.Length && IdentifierReader.IsIdentifierChar(text[i]))
			i++;
		return i;
	}

	/// <summary>
	/// End of a number literal at p: digits, letters (hex digits and suffixes), '_', a '.'
	/// followed by a digit, and an exponent sign ("1.5e-3f").
	/// </summary>
	private static int NumberEnd(string text, int p)
	{
		int i = p;
		while (i < text.Length)
		{
			char c = text[i];
			if (IdentifierReader.IsIdentifierChar(c))
			{
				i++;
			}
			else if (c == '.' && i + 1 < text.Length && char.IsDigit(text[i + 1]))
			{
				i++;
			}
			else if ((c == '-' || c == '+') && (text[i - 1] == 'e' || text[i - 1] == 'E') && i + 1 < text.Length && char.IsDigit(text[i + 1]) && !text.Substring(p, i - p).StartsWith("0x", StringComparison.OrdinalIgnoreCase))
			{
				i++;
			}
			else
			{
				break;
			}
		}
		return i;
	}

	private static int SkipBack(string text, int i)
	{
		if (i >= text.Length)
			i = text.Length - 1;
		while (i >= 0 && char.IsWhiteSpace(text[i]))
			i--;
		return i;
	}

	private static int SkipFwd(string text, int i)
	{
		if (i < 0)
			i = 0;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		return i;
	}
}
