// Resolution of the generic type of a member at one of its uses (g1373 of GenericArgumentText): the member's
// declared type, recorded in the class context (DeclaredTypeRecord), with its type parameters replaced by the
// type arguments the use supplies. Spelled GenericTypeResolver (main pass, Functions) and
// SignatureHelper (DefinedTypeDirectives) as well.
using System.Collections.Generic;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// The generic-argument helpers GenericArgumentText resolving a member type: g1373 and the inference of a
/// call's type arguments from its arguments.
/// </summary>
internal static class GenericTypeResolution
{
	extension(GenericArgumentText)
	{
		/// <summary>
		/// The type of a member at a use, when the member's declared type (recorded at
		/// declaration.DeclaredTypeIndex in the class context, e.g. "T" or "List&lt;T&gt;[]") uses type
		/// parameters the use gives arguments for: with resolveQualifier, the type parameters of
		/// the qualifier's type are taken from the qualifier ("box.Value" where box is a
		/// Box&lt;string&gt; and Box&lt;T&gt; declares "T Value" gives "string"); otherwise, or when the
		/// qualifier gives none, the type arguments written at the call ("&lt;int&gt;") stand for the
		/// type parameters of the declared type in the order they first appear in it. True, with
		/// typeName/genericArguments/arraySuffix set to the parts of the resolved type
		/// ("List", "&lt;string&gt;", "[]"), when a type parameter was replaced; false, with the parts
		/// unchanged, otherwise.
		/// </summary>
		public static bool TryResolveMemberType(string typeArguments, DeclaredTypeRecord declaration, string qualifier, ref string typeName, ref string genericArguments, ref string arraySuffix, bool resolveQualifier)
		{
			if (declaration == null || declaration.DeclaredTypeIndex < 0)
				return false;
			return Resolve(ClassContextTracker.Instance.GetDeclaredType(declaration.DeclaredTypeIndex), typeArguments, qualifier, ref typeName, ref genericArguments, ref arraySuffix, resolveQualifier);
		}

		/// <summary>
		/// The type arguments of a generic method call inferred from its arguments: each parameter
		/// whose type is a type parameter (a single name that is no built-in, library or user type)
		/// takes the type of its argument as its form shows it ("5" int, "\"a\"" string, "new
		/// List&lt;int&gt;()" List&lt;int&gt;). The call's argument list is the first one at or after
		/// position. Gives "&lt;int, string&gt;" for the type parameters in the order they first occur
		/// among the parameters, or "" when the parameters have none or one of them cannot be
		/// inferred.
		/// </summary>
		public static string GetTypeArguments(string text, int position, int end, IReadOnlyList<ParameterSymbol> parameters)
		{
			if (parameters == null || parameters.Count == 0)
				return "";
			int open = CodeTextSearch.IndexOfCode(text, '(', System.Math.Max(position, 0));
			if (open == -1)
				return "";
			int close = BracketMatcher.IndexOfMatchingClose(text, open);
			if (close == -1)
				return "";
			string argumentText = text.Substring(open + 1, close - open - 1);
			List<string> arguments = argumentText.Trim().Length > 0 ? CodeTextSearch.SplitTopLevel(argumentText, ',', true) : new List<string>();
			List<string> order = new List<string>();
			Dictionary<string, string> inferred = new Dictionary<string, string>();
			for (int i = 0; i < parameters.Count; i++)
			{
				string parameterType = parameters[i].TypeName.Trim();
				if (!IsTypeParameterName(parameterType) || parameters[i].TypeArguments.Length > 0)
					continue;
				if (!order.Contains(parameterType))
					order.Add(parameterType);
				if (!inferred.ContainsKey(parameterType) && i < arguments.Count)
				{
					string argument = arguments[i].Trim();
					if (argument.StartsWith("ref ") || argument.StartsWith("out "))
						continue;
					string argumentType = Copyright_LorriVik_g2286.Copyright_LorriVik_g1911(argument, false);
					if (argumentType.Length > 0)
						inferred[parameterType] = argumentType;
				}
			}
			if (order.Count == 0)
				return "";
			StringBuilder result = new StringBuilder("<");
			for (int i = 0; i < order.Count; i++)
			{
				if (!inferred.TryGetValue(order[i], out string argumentType))
					return "";
				if (i > 0)
					result.Append(", ");
				result.Append(argumentType);
			}
			return result.Append('>').ToString();
		}
	}

	private static bool Resolve(string declaredType, string typeArguments, string qualifier, ref string typeName, ref string genericArguments, ref string arraySuffix, bool resolveQualifier)
	{
		string declared = declaredType.Trim();
		if (declared.Length == 0)
			return false;
		Dictionary<string, string> arguments = new Dictionary<string, string>();
		if (resolveQualifier && qualifier.Trim().Length > 0)
			AddQualifierArguments(qualifier.Trim(), arguments);
		if (arguments.Count == 0 && typeArguments.Trim().StartsWith('<'))
		{
			List<string> parameters = TypeParametersOf(declared);
			List<string> values = SplitTypeArguments(typeArguments);
			for (int i = 0; i < parameters.Count && i < values.Count; i++)
				arguments[parameters[i]] = values[i];
		}
		if (arguments.Count == 0)
			return false;
		string resolved = ReplaceIdentifiers(declared, arguments);
		if (resolved == declared)
			return false;
		ExpressionNavigator.SplitTypeName(resolved, out typeName, out genericArguments, out arraySuffix);
		return true;
	}

	/// <summary>
	/// The type parameters of the qualifier's type mapped to the qualifier's type arguments: the
	/// qualifier is a variable or field with a recorded type, or a type written with arguments.
	/// </summary>
	private static void AddQualifierArguments(string qualifier, Dictionary<string, string> arguments)
	{
		string typeName, typeArguments;
		VariableSymbol variable = SymbolTable.Instance.FindVariable(qualifier);
		if (variable != null)
		{
			typeName = variable.MemberType.CSharpType;
			typeArguments = variable.MemberType.CSharpGenericArguments;
		}
		else
		{
			ExpressionNavigator.SplitTypeName(qualifier, out typeName, out typeArguments, out _);
		}
		if (typeArguments.Length == 0)
			return;
		List<string> values = SplitTypeArguments(typeArguments);
		TypeSymbol type = SymbolTable.Instance.LookupType(typeName, values.Count);
		if (type == null)
			return;
		for (int i = 0; i < type.TypeParameters.Count && i < values.Count; i++)
			arguments[type.TypeParameters[i]] = values[i];
	}

	/// <summary>
	/// "&lt;int, Dictionary&lt;string, int&gt;&gt;" gives "int" and "Dictionary&lt;string, int&gt;".
	/// </summary>
	private static List<string> SplitTypeArguments(string typeArguments)
	{
		string inner = typeArguments.Trim();
		if (inner.StartsWith('<') && inner.EndsWith('>'))
			inner = inner.Substring(1, inner.Length - 2);
		return inner.Trim().Length > 0 ? CodeTextSearch.SplitTopLevel(inner, ',', true) : new List<string>();
	}

	/// <summary>
	/// The names in a type text that are type parameters, in the order they first occur:
	/// "Dictionary&lt;TKey, List&lt;TValue&gt;&gt;" gives TKey, TValue.
	/// </summary>
	private static List<string> TypeParametersOf(string typeText)
	{
		List<string> names = new List<string>();
		int i = 0;
		while (i < typeText.Length)
		{
			if (IdentifierReader.IsIdentifierChar(typeText[i]) && (i == 0 || (!IdentifierReader.IsIdentifierChar(typeText[i - 1]) && typeText[i - 1] != '.')))
			{
				string word = IdentifierReader.ReadIdentifierAt(typeText, i);
				if (word.Length == 0)
				{
					i++;
					continue;
				}
				bool qualified = i + word.Length < typeText.Length && typeText[i + word.Length] == '.';
				if (!qualified && IsTypeParameterName(word) && !names.Contains(word))
					names.Add(word);
				i += word.Length;
				continue;
			}
			i++;
		}
		return names;
	}

	/// <summary>
	/// A single name that is no built-in type, no library type and no user type.
	/// </summary>
	private static bool IsTypeParameterName(string name)
	{
		return name.Length > 0 && IdentifierReader.IsIdentifier(name) && name.IndexOf('.') == -1 && Copyright_LorriVik_g2286.GetTypeKind(name) == PrimitiveKind.None && Copyright_LorriVik_g1136.GetJavaTypeName(name).Length == 0 && SymbolTable.Instance.LookupType(name, -1) == null;
	}

	/// <summary>
	/// Replaces each whole name of the type text that is a key of replacements, in one pass, so
	/// a replacement is never replaced again.
	/// </summary>
	private static string ReplaceIdentifiers(string typeText, Dictionary<string, string> replacements)
	{
		StringBuilder result = new StringBuilder(typeText.Length);
		int i = 0;
		while (i < typeText.Length)
		{
			if (IdentifierReader.IsIdentifierChar(typeText[i]) && (i == 0 || (!IdentifierReader.IsIdentifierChar(typeText[i - 1]) && typeText[i - 1] != '.')))
			{
				string word = IdentifierReader.ReadIdentifierAt(typeText, i);
				if (word.Length > 0)
				{
					bool qualified = i + word.Length < typeText.Length && typeText[i + word.Length] == '.';
					result.Append(!qualified && replacements.TryGetValue(word, out string value) ? value : word);
					i += word.Length;
					continue;
				}
			}
			result.Append(typeText[i]);
			i++;
		}
		return result.ToString();
	}
}

/// <summary>
/// The type resolution of a generic member as the main pass and Functions name it: forwards to
/// GenericArgumentText.
/// </summary>
internal static partial class GenericTypeResolver
{
	public static bool TryResolve(string typeArguments, DeclaredTypeRecord declaration, string qualifier, ref string typeName, ref string genericArguments, ref string arraySuffix, bool resolveQualifier) => GenericArgumentText.TryResolveMemberType(typeArguments, declaration, qualifier, ref typeName, ref genericArguments, ref arraySuffix, resolveQualifier);
	public static bool TryResolveArgumentType(string typeArguments, DeclaredTypeRecord declaration, string qualifier, ref string typeName, ref string genericArguments, ref string arraySuffix, bool resolveQualifier) => GenericArgumentText.TryResolveMemberType(typeArguments, declaration, qualifier, ref typeName, ref genericArguments, ref arraySuffix, resolveQualifier);
	public static string GetTypeArguments(string text, int position, int end, IReadOnlyList<ParameterSymbol> parameters) => GenericArgumentText.GetTypeArguments(text, position, end, parameters);
}

/// <summary>
/// The type resolution of a generic member as DefinedTypeDirectives names it: forwards to GenericArgumentText.
/// Partial: ParseNumber is in TypeConversionSupport.
/// </summary>
internal static partial class SignatureHelper
{
	public static string BuildParameterSignature(string code, int nameIndex, int endIndex, IReadOnlyList<ParameterSymbol> parameters) => GenericArgumentText.GetTypeArguments(code, nameIndex, endIndex, parameters);
	public static bool TryResolveOverload(string typeArguments, DeclaredTypeRecord declaration, string qualifier, ref string typeName, ref string genericArguments, ref string arraySuffix, bool resolveQualifier) => GenericArgumentText.TryResolveMemberType(typeArguments, declaration, qualifier, ref typeName, ref genericArguments, ref arraySuffix, resolveQualifier);
}
