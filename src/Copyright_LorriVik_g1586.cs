// The matchers take the scope of a reference as the existing enum VariableScope and the origin
// of a member as CodeOrigin; their callers spell those enums also as below.
global using ReferenceScope = VariableScope;
global using RegexOptionsFlags = VariableScope;
// References.ResolveType returns the same record as Copyright_LorriVik_g1586.ResolveQualifierType.
global using ResolvedType = QualifierType;

using System;
using System.Collections.Generic;

/// <summary>
/// Reference and call matcher: decides whether a name found at a position of a line is a use
/// of one known member, and returns the qualifier written in front of it ("" when unqualified),
/// where that qualifier starts (the name's own index when unqualified) and where the use ends
/// (after the name, or after the ')' of an invocation). A name only matches as a whole word
/// outside string and char literals. Qualifiers are checked against the scope of the member:
/// a local is never qualified; a class-level or global member may be qualified by this/base, by
/// its class name, or by an expression whose type resolves (ResolveQualifierType) to that class; any other
/// qualifier is accepted only when the match is not strict.
/// </summary>
internal static class Copyright_LorriVik_g1586
{
	/// <summary>
	/// A call of name at index: "name(...)" or "name&lt;T&gt;(...)", possibly qualified ("base.Foo(1)").
	/// qualifier is the expression before the '.', start the index where the call text starts
	/// (qualifier or name), end the index after the ')'. False when index does not hold a whole
	/// name followed by an argument list (index -1 included). Any qualifier is accepted. The
	/// option flags and the method and parameter records are carried by the callers' shape; the
	/// match does not read them.
	/// </summary>
	public static bool TryMatchCall(string code, string name, int index, out string qualifier, out int start, out int end, bool option, object method, object parameters, bool extraFlag, bool last)
	{
		qualifier = "";
		start = index;
		end = index;
		if (!IsNameAt(code, name, index))
			return false;
		if (!FindArgumentList(code, index + name.Length, out _, out int open))
			return false;
		int close = BracketMatcher.IndexOfMatchingClose(code, open);
		if (close == -1)
			return false;
		GetQualifier(code, index, out qualifier, out start);
		end = close + 1;
		return true;
	}

	/// <summary>
	/// True when the first whole-word name at or after index is the target of an assignment
	/// ("x.Length = 5;", "x.Length -= 2"); assignmentOperator is the operator ("=", "+=", ...)
	/// and value the assigned text up to the end of the statement, trimmed. "==" and "=&gt;" are
	/// not assignments.
	/// </summary>
	public static bool TryParseAssignment(string line, string name, int index, out string assignmentOperator, out string value)
	{
		value = "";
		if (!FindAssignment(line, name, index, out _, out assignmentOperator, out int valueStart, out int valueEnd))
			return false;
		value = line.Substring(valueStart, valueEnd - valueStart);
		return true;
	}

	/// <summary>
	/// The receiver expression in front of the member whose name starts at nameStart:
	/// ("s.Trim()", 2) gives "s", ("a.b[i].Trim()", 7) gives "a.b[i]". "" when no '.' precedes
	/// the name or nothing stands before the '.'.
	/// </summary>
	public static string Copyright_LorriVik_g1596(string line, int nameStart)
	{
		GetQualifier(line, nameStart, out string qualifier, out _);
		return qualifier;
	}

	/// <summary>
	/// The type of a qualifier expression: a known variable or field (SymbolTable) gives its
	/// declared type, another expression the type its form shows
	/// (Copyright_LorriVik_g2286.Copyright_LorriVik_g1911), both with isStatic false; a plain
	/// (dotted) name that is neither is taken as a type name used for static access ("Math",
	/// "System.IO.File"; isStatic true). null when the qualifier is empty, this/base, a member of a
	/// variable, or an expression of unknown type. A user type is given by its qualified name,
	/// the key of the symbol table's member lists ("Person" in namespace Demo gives "Demo.Person").
	/// The last argument is carried by the callers' shape and does not change the result.
	/// </summary>
	public static QualifierType ResolveQualifierType(string qualifier, out bool isStatic, bool third)
	{
		isStatic = false;
		string expression = qualifier.Trim();
		if (expression.Length == 0 || expression == KeywordTexts.This || expression == "base")
			return null;
		VariableSymbol variable = SymbolTable.Instance.FindVariable(expression);
		if (variable != null && variable.MemberType.CSharpType.Length > 0)
			return QualifiedUserType(new QualifierType(variable.MemberType.CSharpType + variable.MemberType.ArraySuffix));
		string typeName = Copyright_LorriVik_g2286.Copyright_LorriVik_g1911(expression, false);
		if (typeName.Length > 0)
			return QualifiedUserType(new QualifierType(typeName));
		if (!IdentifierReader.IsQualifiedName(expression))
			return null;
		int dot = expression.IndexOf('.');
		if (dot > -1 && SymbolTable.Instance.FindVariable(expression.Substring(0, dot)) != null)
			return null;
		isStatic = true;
		return QualifiedUserType(new QualifierType(expression));
	}

	private static QualifierType QualifiedUserType(QualifierType type)
	{
		TypeSymbol userType = SymbolTable.Instance.LookupType(type.TypeName, -1);
		return userType != null ? new QualifierType(userType.QualifiedName) : type;
	}

	/// <summary>
	/// A use of the member name at index, invoked or not: qualifier/start as for TryMatchReference; when an
	/// argument list follows, end is after its ')' and typeArguments the explicit type argument
	/// list written before it ("&lt;int&gt;", else ""); otherwise end is after the name. False when the
	/// argument list is not closed on the line or the qualifier does not fit (see the class
	/// summary). owner is the (qualified) class declaring the member; resolveQualifier resolves
	/// other qualifiers through ResolveQualifierType. When memberInfo is a replacement rule's ArgumentCount, an
	/// argument list whose top-level argument count falls outside its minimum and maximum does not
	/// match. The scope index and scope list, origin, parameter records and the four trailing
	/// flags are carried by the callers' shape; the match does not read them.
	/// </summary>
	public static bool TryMatchInvocation(string line, string name, int index, VariableScope scope, string owner, int scopeIndex, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, out string typeArguments, bool resolveQualifier, string currentType, object memberInfo, bool strict, CodeOrigin origin, object parameters, bool stripTypeArguments, bool keepTypeArguments, bool option20, bool option21)
	{
		qualifier = "";
		start = index;
		end = index;
		typeArguments = "";
		if (!IsNameAt(line, name, index))
			return false;
		GetQualifier(line, index, out string foundQualifier, out int foundStart);
		if (!QualifierFits(foundQualifier, scope, null, owner, currentType, resolveQualifier, strict))
			return false;
		int nameEnd = index + name.Length;
		int callEnd = nameEnd;
		string foundTypeArguments = "";
		if (FindArgumentList(line, nameEnd, out string written, out int open))
		{
			int close = BracketMatcher.IndexOfMatchingClose(line, open);
			if (close == -1)
				return false;
			// A replacement rule hands its argument count: a call whose arguments it cannot take
			// is another overload's.
			if (memberInfo is ArgumentCount count)
			{
				string arguments = BracketMatcher.Copyright_LorriVik_g306(line, open, close);
				int given = arguments.Length > 0 ? CodeTextSearch.SplitTopLevel(arguments, ',', false).Count : 0;
				if (given > count.Maximum || given < count.Minimum)
					return false;
			}
			callEnd = close + 1;
			foundTypeArguments = written;
		}
		qualifier = foundQualifier;
		start = foundStart;
		end = callEnd;
		typeArguments = foundTypeArguments;
		return true;
	}

	/// <summary>
	/// A (non-call) reference to the member name at index: false when the name is invoked
	/// (followed by '(' — delegate calls are matched by TryMatchInvocation) or its qualifier does not fit
	/// (see the class summary; isStatic tells which self qualifier fits: the class name for a
	/// static member, this/base for an instance member). qualifier is the expression before the
	/// '.', start where it begins (index when unqualified), end the index after the name. The
	/// scope index and scope list, origin and last flag are carried by the callers' shape; the
	/// match does not read them.
	/// </summary>
	public static bool TryMatchReference(string line, string name, int index, VariableScope scope, bool isStatic, string owner, int scopeIndex, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, bool resolveQualifier, string currentType, bool strict, CodeOrigin origin, bool last)
	{
		qualifier = "";
		start = index;
		end = index;
		if (!IsNameAt(line, name, index))
			return false;
		int nameEnd = index + name.Length;
		if (CodeTextSearch.NextNonWhitespaceChar(line, nameEnd) == '(')
			return false;
		GetQualifier(line, index, out string foundQualifier, out int foundStart);
		if (!QualifierFits(foundQualifier, scope, isStatic, owner, currentType, resolveQualifier, strict))
			return false;
		qualifier = foundQualifier;
		start = foundStart;
		end = nameEnd;
		return true;
	}

	/// <summary>
	/// True when index holds a whole-word, unqualified use of the global-scope name (outside
	/// literals, not a member of another expression: no '.' in front). The two flags are carried
	/// by the caller's shape and do not change the result.
	/// </summary>
	public static bool IsUnqualifiedNameAt(string line, string name, int index, bool strict, bool last)
	{
		return IsNameAt(line, name, index) && CodeTextSearch.PreviousNonWhitespaceChar(line, index - 1) != '.';
	}

	/// <summary>
	/// The last member access of the line (the last '.' outside literals and parentheses):
	/// memberName the identifier after it, qualifier the expression before it. found is false
	/// when there is no such access; excluded is true when the member belongs to the current
	/// object (qualifier this/base), which no library member mapping can describe.
	/// </summary>
	public static void FindLastMemberAccess(ref string line, out string memberName, out string qualifier, out bool found, out bool excluded)
	{
		memberName = "";
		qualifier = "";
		found = false;
		excluded = false;
		int dot = CodeTextSearch.LastIndexOfCodeChar(line, '.', -1);
		while (dot > -1 && BracketMatcher.IsInsideBrackets(line, dot, BracketKind.Round))
			dot = dot > 0 ? CodeTextSearch.LastIndexOfCodeChar(line, '.', dot - 1) : -1;
		if (dot == -1)
			return;
		string name = IdentifierReader.ReadIdentifierAt(line, dot + 1);
		if (!IdentifierReader.IsIdentifier(name))
			return;
		memberName = name;
		qualifier = Copyright_LorriVik_g1596(line, dot + 1);
		found = qualifier.Length > 0;
		excluded = qualifier == KeywordTexts.This || qualifier == "base";
	}

	/// <summary>
	/// Finds the assignment whose target is the first whole-word name at or after index:
	/// nameStart is that name, assignmentOperator the operator after it, [valueStart, valueEnd)
	/// the assigned value (up to ';', an unmatched ')' or the end of the line, trailing blanks
	/// excluded). Shared by TryParseAssignment and the member renamer's setter rewrite.
	/// </summary>
	internal static bool FindAssignment(string line, string name, int index, out int nameStart, out string assignmentOperator, out int valueStart, out int valueEnd)
	{
		nameStart = -1;
		assignmentOperator = "";
		valueStart = -1;
		valueEnd = -1;
		int found = Math.Max(index, 0) - 1;
		while ((found = CodeTextSearch.IndexOfCode(line, name, found + 1, true)) > -1 && !IsNameAt(line, name, found))
		{
		}
		if (found == -1)
			return false;
		int operatorStart = NextNonBlank(line, found + name.Length);
		string op = AssignmentOperatorAt(line, operatorStart);
		if (op.Length == 0)
			return false;
		int start = NextNonBlank(line, operatorStart + op.Length);
		string rest = line.Substring(start);
		string raw = CodeTextSearch.SplitTopLevel(rest, ';', false)[0];
		int unmatched = -1;
		while ((unmatched = CodeTextSearch.IndexOfCode(raw, ")", unmatched + 1, true)) > -1)
		{
			if (BracketMatcher.Copyright_LorriVik_g311(raw, unmatched) == -1)
			{
				raw = raw.Substring(0, unmatched);
				break;
			}
		}
		raw = raw.TrimEnd();
		if (raw.Length == 0)
			return false;
		nameStart = found;
		assignmentOperator = op;
		valueStart = start;
		valueEnd = start + raw.Length;
		return true;
	}

	/// <summary>
	/// The assignment operator starting at index, "" when there is none ("==" and "=&gt;" are not).
	/// </summary>
	private static string AssignmentOperatorAt(string line, int index)
	{
		string[] compound = { ">>>=", "<<=", ">>=", "??=", "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=" };
		foreach (string op in compound)
		{
			if (index + op.Length <= line.Length && string.CompareOrdinal(line, index, op, 0, op.Length) == 0)
				return op;
		}
		if (index < line.Length && line[index] == '=' && (index + 1 == line.Length || (line[index + 1] != '=' && line[index + 1] != '>')))
			return "=";
		return "";
	}

	/// <summary>
	/// True when name stands at index as a whole word (where its ends are identifier characters)
	/// and outside string and char literals.
	/// </summary>
	private static bool IsNameAt(string line, string name, int index)
	{
		if (line == null || name.Length == 0 || index < 0 || index + name.Length > line.Length)
			return false;
		if (string.CompareOrdinal(line, index, name, 0, name.Length) != 0)
			return false;
		if (IdentifierReader.IsIdentifierChar(name[0]) && index > 0 && IdentifierReader.IsIdentifierChar(line[index - 1]))
			return false;
		int end = index + name.Length;
		if (IdentifierReader.IsIdentifierChar(name[name.Length - 1]) && end < line.Length && IdentifierReader.IsIdentifierChar(line[end]))
			return false;
		return CodeTextSearch.IndexOfCode(line, name, index, true) == index;
	}

	/// <summary>
	/// The expression in front of the '.' that precedes index (blanks allowed; "?." too), and
	/// where it starts; "" and index when there is none.
	/// </summary>
	internal static void GetQualifier(string line, int index, out string qualifier, out int qualifierStart)
	{
		qualifier = "";
		qualifierStart = index;
		int dot = Math.Min(index, line.Length) - 1;
		while (dot >= 0 && char.IsWhiteSpace(line[dot]))
			dot--;
		if (dot < 1 || line[dot] != '.')
			return;
		int receiverEnd = line[dot - 1] == '?' ? dot - 1 : dot;
		if (receiverEnd < 1)
			return;
		string receiver = ExpressionNavigator.Copyright_LorriVik_g2031(line, receiverEnd, OperatorPrecedence.None).Trim();
		if (receiver.Length == 0)
			return;
		int receiverStart = line.LastIndexOf(receiver, receiverEnd - 1, StringComparison.Ordinal);
		if (receiverStart == -1)
			return;
		qualifier = receiver;
		qualifierStart = receiverStart;
	}

	/// <summary>
	/// True when an argument list follows nameEnd, directly or after an explicit type argument
	/// list; open is its '(' and typeArguments the "&lt;...&gt;" text ("" when none).
	/// </summary>
	private static bool FindArgumentList(string line, int nameEnd, out string typeArguments, out int open)
	{
		typeArguments = "";
		open = -1;
		int next = NextNonBlank(line, nameEnd);
		if (next < line.Length && line[next] == '<')
		{
			int close = BracketMatcher.IndexOfMatchingCloseAngle(line, next);
			if (close == -1)
				return false;
			int afterTypeArguments = NextNonBlank(line, close + 1);
			if (afterTypeArguments >= line.Length || line[afterTypeArguments] != '(')
				return false;
			typeArguments = line.Substring(next, close + 1 - next);
			open = afterTypeArguments;
			return true;
		}
		if (next < line.Length && line[next] == '(')
		{
			open = next;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Whether a use with this qualifier can be the member declared in owner: unqualified is
	/// always accepted; a local is never qualified; this/base fit an instance member, the class
	/// name (simple or qualified, or the current type at class level) a static one; with
	/// resolveQualifier an expression whose type is owner fits (matching static-ness); any other
	/// qualifier only when the match is not strict. isStatic null = either kind.
	/// </summary>
	private static bool QualifierFits(string qualifier, VariableScope scope, bool? isStatic, string owner, string currentType, bool resolveQualifier, bool strict)
	{
		if (qualifier.Length == 0)
			return true;
		if (scope == VariableScope.Local)
			return false;
		if (qualifier == KeywordTexts.This || qualifier == "base")
			return isStatic != true;
		if (NamesType(qualifier, owner) || (scope == VariableScope.ClassLevel && NamesType(qualifier, currentType)))
			return isStatic != false;
		if (resolveQualifier)
		{
			QualifierType type = ResolveQualifierType(qualifier, out bool isStaticAccess, false);
			if (type != null && NamesType(type.TypeName, owner))
				return isStatic == null || isStatic == isStaticAccess;
		}
		return !strict;
	}

	/// <summary>
	/// True when name denotes typeName: equal, or one is the other with a namespace/outer-class
	/// prefix ("Inner" and "Ns.Outer.Inner").
	/// </summary>
	private static bool NamesType(string name, string typeName)
	{
		if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(typeName))
			return false;
		return name == typeName || typeName.EndsWith("." + name, StringComparison.Ordinal) || name.EndsWith("." + typeName, StringComparison.Ordinal);
	}

	private static int NextNonBlank(string line, int index)
	{
		while (index < line.Length && char.IsWhiteSpace(line[index]))
			index++;
		return index;
	}
}

/// <summary>
/// The type a qualifier expression resolves to (Copyright_LorriVik_g1586.ResolveQualifierType). TypeName is
/// the type without its generic argument list; an array type keeps its full text, so it never
/// names its element class.
/// </summary>
public sealed class QualifierType
{
	public string TypeName { get; }

	public QualifierType(string typeText)
	{
		string type = typeText.Trim().TrimEnd('?');
		int lt = type.IndexOf('<');
		TypeName = lt > 0 && !type.EndsWith("]", StringComparison.Ordinal) ? type.Substring(0, lt).Trim() : type;
	}
}
