using System.Collections.Generic;
using System.Text;

/// <summary>
/// Generic-argument helpers: the type arguments of a type argument list such as "&lt;K, V&gt;" (also
/// given as a whole type "Map&lt;K, V&gt;", a bare list "K, V" or VB's "(Of K, V)"). Arguments are
/// split at top-level commas, so "&lt;String, List&lt;Integer&gt;&gt;" has two.
/// </summary>
internal static class GenericArgumentText
{
	private static readonly Dictionary<string, string> _boxedNames = new Dictionary<string, string>()
	{
		{"bool", "Boolean"}, {"boolean", "Boolean"}, {"byte", "Byte"}, {"sbyte", "Byte"}, {"char", "Character"},
		{"short", "Short"}, {"ushort", "Short"}, {"int", "Integer"}, {"uint", "Integer"},
		{"long", "Long"}, {"ulong", "Long"}, {"float", "Float"}, {"double", "Double"}
	};

	/// <summary>
	/// The number of type arguments: "&lt;A, B&gt;" gives 2, "&lt;Dictionary&lt;K, V&gt;&gt;" gives 1, the
	/// unbound "&lt;&gt;" gives 1 and "&lt;,&gt;" 2, "" gives 0.
	/// </summary>
	public static int CountTypeArguments(string typeArguments)
	{
		return Arguments(typeArguments).Count;
	}

	/// <summary>
	/// The first type argument, trimmed: "&lt;int&gt;" gives "int", "&lt;K, V&gt;" gives "K"; "" when
	/// there is none.
	/// </summary>
	public static string GetFirstArgument(string typeArguments)
	{
		return GetArgument(typeArguments, 0);
	}

	/// <summary>
	/// The text inside the angle brackets, trimmed, with primitive type names boxed for use as
	/// Java type arguments: "&lt;int&gt;" gives "Integer", "&lt;string, bool&gt;" gives "string,
	/// Boolean". An array element type stays primitive ("&lt;int[]&gt;" gives "int[]").
	/// </summary>
	public static string GetBoxedArguments(string typeArguments)
	{
		string inner = InnerText(typeArguments).Trim();
		StringBuilder result = new StringBuilder(inner.Length);
		int i = 0;
		while (i < inner.Length)
		{
			if (IdentifierReader.IsIdentifierChar(inner[i]) && (i == 0 || (!IdentifierReader.IsIdentifierChar(inner[i - 1]) && inner[i - 1] != '.')))
			{
				string word = IdentifierReader.ReadIdentifierAt(inner, i);
				if (word.Length > 0)
				{
					int end = i + word.Length;
					bool qualified = end < inner.Length && inner[end] == '.';
					if (!qualified && CodeTextSearch.NextNonWhitespaceChar(inner, end) != '[' && _boxedNames.TryGetValue(word, out string boxed))
						result.Append(boxed);
					else
						result.Append(word);
					i = end;
					continue;
				}
			}
			result.Append(inner[i]);
			i++;
		}
		return result.ToString();
	}

	/// <summary>
	/// The type argument at index (from 0), trimmed: ("&lt;string, int&gt;", 1) gives "int", and so
	/// does ("Dictionary&lt;string, int&gt;", 1); "" when there are not that many.
	/// </summary>
	public static string GetArgument(string typeText, int index)
	{
		List<string> arguments = Arguments(typeText);
		return index >= 0 && index < arguments.Count ? arguments[index] : "";
	}

	/// <summary>
	/// name with its generic arity in the .NET form used as an overload key: ("Nullable", 1)
	/// gives "Nullable`1"; an arity of 0 leaves the name as it is.
	/// </summary>
	public static string WithArity(string name, int arity)
	{
		return arity > 0 ? name + "`" + arity.ToString() : name;
	}

	private static List<string> Arguments(string typeText)
	{
		string text = typeText.Trim();
		if (text.Length == 0)
			return new List<string>();
		return CodeTextSearch.SplitTopLevel(InnerText(text), ',', true);
	}

	/// <summary>
	/// The argument list inside the first "&lt;...&gt;" (or "(Of ...)") of text, untrimmed; text
	/// itself when it has no brackets.
	/// </summary>
	private static string InnerText(string typeText)
	{
		string text = typeText.Trim();
		int open;
		int close;
		if (text.StartsWith("(Of ") || text.StartsWith("(of "))
		{
			open = "(Of".Length;
			close = BracketMatcher.IndexOfMatchingClose(text, 0);
		}
		else
		{
			int lt = text.IndexOf('<');
			if (lt == -1)
				return text;
			open = lt + 1;
			close = BracketMatcher.IndexOfMatchingCloseAngle(text, lt);
		}
		if (close == -1)
			close = text.Length;
		return text.Substring(open, close - open);
	}
}
