// Block kinds are spelled by number where the enum converter pushes its block (Finalize).

using System.Collections.Generic;

/// <summary>
/// Copies of the collections that cloned converter objects must not share (EnumConverter,
/// MemberReference).
/// </summary>
internal static class CollectionCopier
{
	public static Dictionary<TKey, TValue> Copy<TKey, TValue>(Dictionary<TKey, TValue> source) => new Dictionary<TKey, TValue>(source);

	public static List<T> Copy<T>(List<T> source) => new List<T>(source);
}

/// <summary>
/// Operator conversion of a lambda body moved out of its line (ExpressionBodiedMembers).
/// </summary>
internal static class MethodHelpers
{
	/// <summary>
	/// Rewrites the uses of overloaded operators in text as method calls (the operator pass,
	/// CSharpToJavaConverter.ConvertOperators), e.g. "a + b" of a type with an operator + gives
	/// "Money.opAdd(a, b)".
	/// </summary>
	public static void ReplaceOperators(ref string text)
	{
		int literalCount = 0;
		CSharpToJavaConverter.ConvertOperators(ref text, new List<string>(), ref literalCount);
	}
}

/// <summary>
/// Statement ends (ExpressionBodiedMembers).
/// </summary>
internal static class StatementHelper
{
	/// <summary>
	/// True when line holds complete statements: its parentheses and brackets are balanced and
	/// its last code character ends a statement (';') or a block ('{', '}'). Literals and a
	/// trailing "//" comment do not count, e.g. "list.ForEach(x => Token1);" is complete and
	/// "Run(x => Token1" or "var f = x => Token1" are not.
	/// </summary>
	public static bool IsStatementComplete(string line)
	{
		int depth = 0;
		char last = '\0';
		int i = 0;
		while (i < line.Length)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(line, i);
				if (close == -1)
				{
					return false;
				}
				last = c;
				i = close + 1;
				continue;
			}
			if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
			{
				break;
			}
			if (c == '(' || c == '[')
			{
				depth++;
			}
			else if (c == ')' || c == ']')
			{
				depth--;
			}
			if (!char.IsWhiteSpace(c))
			{
				last = c;
			}
			i++;
		}
		return depth == 0 && (last == ';' || last == '{' || last == '}');
	}
}

/// <summary>
/// Type-argument text (EnumeratorHelpers).
/// </summary>
internal static class GenericTypeHelper
{
	/// <summary>
	/// text without its first and last character: the brackets of a type-argument list, e.g.
	/// "&lt;string&gt;" gives "string". "" for text shorter than two characters.
	/// </summary>
	public static string RemoveFirstAndLastCharacters(string text)
	{
		return text.Length < 2 ? "" : text.Substring(1, text.Length - 2);
	}
}

/// <summary>
/// The generated functional interfaces under the name the helper-class registry uses: forwards
/// to FunctionalInterfaces.
/// </summary>
internal static class InterfaceManager
{
	public static IReadOnlyList<string> InterfaceContentsCollection => FunctionalInterfaces.InterfaceSources;
}

/// <summary>
/// Enum operands used as numbers (JavaConversionRules): an enum cast to a number ("(int)e") or
/// compared with == or != to an integer literal ("e == 0") gets ".getValue()"; any other operand goes to
/// Functions.InsertGetValueCalls, which unwraps the enum operands of '|' and '&' with
/// ".getValue()" and wraps a whole assigned result in the type's forValue.
/// </summary>
internal static class EnumConversion
{
	public static void ConvertEnumOperand(ref string line, string enumName, string enumTypeName, int start, int end)
	{
		string after = line.Substring(end).TrimStart();
		string before = line.Substring(0, start).TrimEnd();
		int castOpen = before.EndsWith(')') ? before.LastIndexOf('(') : -1;
		bool numericCast = castOpen > -1 && Copyright_LorriVik_g2286.IsNumeric(Copyright_LorriVik_g2286.GetTypeKind(before.Substring(castOpen + 1, before.Length - castOpen - 2).Trim()));
		if (!after.StartsWith(".getValue()") && (numericCast || ((after.StartsWith("==") || after.StartsWith("!=")) && NumberUtility.IsIntegerLiteral(IdentifierReader.ReadIdentifierAt(after.Substring(2), 0))) || ((before.EndsWith("==") || before.EndsWith("!=")) && NumberUtility.IsIntegerLiteral(IdentifierReader.ReadWordEndingAt(before.Substring(0, before.Length - 2), -1)))))
		{
			line = line.Insert(end, ".getValue()");
			return;
		}
		Functions.InsertGetValueCalls(ref line, enumName, enumTypeName, start, end);
	}
}

/// <summary>
/// Namespace names (JavaConversionRules).
/// </summary>
internal static class NamespaceUtility
{
	/// <summary>
	/// The qualified references recorded under a namespace, each without that namespace ("Models"
	/// for "Root.Models" under "Root"); null when none is recorded. The references are kept by
	/// QualifiedReferences.
	/// </summary>
	public static IReadOnlyList<string> SplitNamespace(string namespaceName) => QualifiedReferences.GetReferences(namespaceName);
}
