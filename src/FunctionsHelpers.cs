using System.Collections.Generic;
using System.Text;

// Small helpers that Functions (Functions.cs) and the main pass call for declarations, using
// directives and inserted statements.

/// <summary>
/// Comment text written in place of a using alias that Java cannot express (Functions).
/// </summary>
internal static class ConversionWarningMessages
{
	public const string aliasHasNoEquivalent = " WARNING: Java has no equivalent to the C# 'using' alias directive; the alias was removed";
}

/// <summary>
/// Layout of a statement the converter writes itself (a temporary declaration, a write-back, an
/// increment) before it is inserted: runs of blanks outside string and char literals become one
/// blank, and no blank stays after '(' or '[' or before ')', ']', ',' or ';' ("RefObject&lt;int&gt;
/// t = new RefObject&lt;int&gt;( x ) ;" gives "... new RefObject&lt;int&gt;(x);").
/// </summary>
internal static class Formatter
{
	/// <summary>
	/// With trimEnds the result is also trimmed at both ends. The last two arguments are carried
	/// by the callers' shape (every caller passes null and false) and are not read.
	/// </summary>
	public static string FormatStatement(string statement, bool trimEnds, object unusedContext, bool unusedFlag)
	{
		StringBuilder result = new StringBuilder(statement.Length);
		int i = 0;
		while (i < statement.Length)
		{
			char c = statement[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(statement, i);
				int end = close == -1 ? statement.Length : close + 1;
				result.Append(statement, i, end - i);
				i = end;
				continue;
			}
			if (c == ' ' || c == '\t')
			{
				int next = i;
				while (next < statement.Length && (statement[next] == ' ' || statement[next] == '\t'))
					next++;
				bool atStart = result.Length == 0 || result[result.Length - 1] == '\n';
				bool beforeCloser = next < statement.Length && (statement[next] == ')' || statement[next] == ']' || statement[next] == ',' || statement[next] == ';');
				bool afterOpener = result.Length > 0 && (result[result.Length - 1] == '(' || result[result.Length - 1] == '[');
				if (atStart)
					result.Append(statement, i, next - i);
				else if (!beforeCloser && !afterOpener && next < statement.Length && statement[next] != '\r' && statement[next] != '\n')
					result.Append(' ');
				i = next;
				continue;
			}
			result.Append(c);
			i++;
		}
		string formatted = result.ToString();
		return trimEnds ? formatted.Trim() : formatted;
	}
}

/// <summary>
/// The same statement layout as the main pass names it (CSharpToJavaLogic): forwards to Formatter.
/// </summary>
internal static class StatementFormatter
{
	public static string Format(string statement, bool trimEnds, object unusedContext, bool unusedFlag) => Formatter.FormatStatement(statement, trimEnds, unusedContext, unusedFlag);
}

/// <summary>
/// Splits an assignment "target op value" at its top-level assignment operator (=, +=, -=, *=,
/// /=, %=, &amp;=, |=, ^=, &lt;&lt;=, &gt;&gt;=, ??=), outside literals and brackets; ==, !=, &lt;=,
/// &gt;= and =&gt; are not assignments.
/// </summary>
internal static class AssignmentParser
{
	/// <summary>
	/// "x += f(a = 1)" gives "x", "+=", "f(a = 1)" (all trimmed). False, with "" parts, when the
	/// text has no top-level assignment. The two flags are carried by the callers' shape (every
	/// caller passes false, false) and are not read.
	/// </summary>
	public static bool TryParseAssignment(string text, out string target, out string assignmentOperator, out string value, bool unusedFlag1, bool unusedFlag2)
	{
		target = "";
		assignmentOperator = "";
		value = "";
		int depth = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(text, i);
				if (close == -1)
					return false;
				i = close;
				continue;
			}
			if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (c == '=' && depth == 0)
			{
				char next = i + 1 < text.Length ? text[i + 1] : '\0';
				if (next == '=' || next == '>')
				{
					i++;
					continue;
				}
				int opStart = i;
				if (i >= 2 && ((text[i - 1] == '<' && text[i - 2] == '<') || (text[i - 1] == '>' && text[i - 2] == '>') || (text[i - 1] == '?' && text[i - 2] == '?')))
					opStart = i - 2;
				else if (i >= 1 && "+-*/%&|^".IndexOf(text[i - 1]) > -1)
					opStart = i - 1;
				else if (i >= 1 && (text[i - 1] == '!' || text[i - 1] == '<' || text[i - 1] == '>' || text[i - 1] == '='))
					continue;
				target = text.Substring(0, opStart).Trim();
				assignmentOperator = text.Substring(opStart, i + 1 - opStart);
				value = text.Substring(i + 1).Trim();
				return target.Length > 0;
			}
		}
		return false;
	}
}

/// <summary>
/// Modifiers at the start of a declaration (Functions).
/// </summary>
internal static class ModifierHelper
{
	private static readonly HashSet<string> Modifiers = new HashSet<string>
	{
		"public", "protected", "private", "internal", "static", "readonly", "const", "virtual", "override", "abstract", "sealed",
		"new", "extern", "unsafe", "volatile", "async", "partial", "final", "synchronized", "native", "transient", "strictfp"
	};

	/// <summary>
	/// The last of the modifier keywords the declaration starts with (annotations such as
	/// "@Override" are passed over): "public static void F()" gives "static", "void F()" gives "".
	/// </summary>
	public static string GetLastModifier(string declaration)
	{
		string last = "";
		int i = 0;
		while (true)
		{
			while (i < declaration.Length && char.IsWhiteSpace(declaration[i]))
				i++;
			bool annotation = i < declaration.Length && declaration[i] == '@';
			int start = annotation ? i + 1 : i;
			int end = start;
			while (end < declaration.Length && IdentifierReader.IsIdentifierChar(declaration[end]))
				end++;
			if (end == start)
				return last;
			string word = declaration.Substring(start, end - start);
			if (annotation)
			{
				// An annotation's argument list, if any, is passed over with it.
				i = end;
				if (i < declaration.Length && declaration[i] == '(')
				{
					int close = BracketMatcher.IndexOfMatchingClose(declaration, i);
					if (close == -1)
						return last;
					i = close + 1;
				}
				continue;
			}
			if (!Modifiers.Contains(word))
				return last;
			last = word;
			i = end;
		}
	}
}

/// <summary>
/// What the target of a using directive is (Functions): a type, a namespace, or a .NET framework
/// namespace that has no Java package.
/// </summary>
internal static class NamespaceResolver
{
	/// <summary>
	/// isType: a generic or array target ("List&lt;int&gt;"), a type of the converted code, or a
	/// .NET type. isNamespace: otherwise, for a plain directive (C# allows only namespaces there),
	/// or for an alias to a .NET namespace. isUnsupported: a plain directive for a namespace of the
	/// .NET framework (System, Microsoft and below), which has no Java package to import. An alias
	/// whose target is none of these gets all three false. qualifiedName is the target without
	/// blanks.
	/// </summary>
	public static void Classify(string target, bool isAlias, out bool isUnsupported, out bool isNamespace, out bool isType, out string qualifiedName)
	{
		qualifiedName = RemoveBlanks(target);
		isType = qualifiedName.IndexOf('<') > -1 || qualifiedName.IndexOf('[') > -1 || TypeRegistry.Instance.FindType(qualifiedName, 0) != null || IsDotNetType(qualifiedName);
		isNamespace = !isType && (!isAlias || IsDotNetNamespace(qualifiedName));
		isUnsupported = isNamespace && !isAlias && IsFrameworkName(qualifiedName);
	}

	private static string RemoveBlanks(string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (!char.IsWhiteSpace(c))
				result.Append(c);
		}
		return result.ToString();
	}

	private static bool IsFrameworkName(string name)
	{
		return name == "System" || name == "Microsoft" || name.StartsWith("System.", System.StringComparison.Ordinal) || name.StartsWith("Microsoft.", System.StringComparison.Ordinal);
	}

	private static bool IsDotNetType(string name)
	{
		if (!IsFrameworkName(name))
			return false;
		foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
		{
			if (assembly.GetType(name, false) != null)
				return true;
		}
		return false;
	}

	private static bool IsDotNetNamespace(string name)
	{
		if (!IsFrameworkName(name))
			return false;
		string prefix = name + ".";
		foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
		{
			System.Type[] types;
			try
			{
				types = assembly.GetExportedTypes();
			}
			catch (System.Exception)
			{
				continue;
			}
			foreach (System.Type type in types)
			{
				if (type.Namespace != null && (type.Namespace == name || type.Namespace.StartsWith(prefix, System.StringComparison.Ordinal)))
					return true;
			}
		}
		return false;
	}
}

/// <summary>
/// Line breaks inside a name written over several lines (Functions).
/// </summary>
internal static class WhitespaceHelper
{
	/// <summary>
	/// Removes each line break together with the indentation after it, and every tab:
	/// "System.Collections.\r\n\t\tGeneric" gives "System.Collections.Generic".
	/// </summary>
	public static void RemoveLineBreaks(ref string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (c == '\r' || c == '\n')
			{
				while (i < text.Length && char.IsWhiteSpace(text[i]))
					i++;
				continue;
			}
			if (c != '\t')
				result.Append(c);
			i++;
		}
		text = result.ToString();
	}
}

/// <summary>
/// Names of the out-argument helper class (CSharpToJavaLogic.HelperClasses) for global-namespace
/// callers (Functions). Partial: the helper-class registry twins of this name belong elsewhere.
/// </summary>
internal static partial class HelperClasses
{
	public static string OutArgValueFieldName => CSharpToJavaLogic.HelperClasses.OutArgValueFieldName;
	public static string OutObjectClassNamePackageQualified => CSharpToJavaLogic.HelperClasses.OutObjectClassNamePackageQualified;
}
