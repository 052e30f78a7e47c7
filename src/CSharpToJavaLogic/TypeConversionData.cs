/*
 * Keeps conversion data for one code element: a mode with a type-parameter stripping flag, aliases
 * that share targets, overloads grouped by name plus parameter types, a base type name set at most
 * once, and operator conversions parsed from target text. Overload lookup reports a match only
 * when a key is shared by several entries.
 */
using System.Collections.Generic;

namespace CSharpToJavaLogic;

internal sealed class TypeConversionData(string name, string fullName, ElementKind kind, string baseTypeName, IReadOnlyList<string> modifiers) : CodeElement(name, fullName, kind, modifiers)
{
	private ConversionMode mode;
	private bool stripTypeParameters;
	private readonly Dictionary<string, List<OverloadEntry>> overloads = [];
	public string BaseTypeName { get; private set; } = baseTypeName;
	private readonly Dictionary<string, string> aliases = [];
	private List<OperatorConversion>? operators;

	public void SetMode(ConversionMode newMode, bool strip)
	{
		mode = newMode;
		stripTypeParameters = strip;
	}

	public ConversionMode Mode
	{ get {
			return mode;
	}}
	public bool StripTypeParameters
	{ get {
		return stripTypeParameters;
	}}

	public void AddAlias(string alias, string target)
	{
		// Dictionary.Add throws when the same alias is added twice.
		aliases.Add(alias, target);
	}

	/// <summary>
	/// Returns the other aliases sharing alias's target. With a→T, b→T and c→U, asking for "a"
	/// gives ["b"]; an unknown alias, or one with no partners, gives null.
	/// </summary>
	public IReadOnlyList<string>? GetAliases(string name, string alias)
	{
		if (aliases.TryGetValue(alias, out var target))
		{
			List<string>? result = null;
			foreach (string key in aliases.Keys)
			{
				if (key != alias && aliases[key] == target)
				{
					result ??= [];
					result.Add(key);
				}
			}
			return result;
		}
		return null;
	}

	public void AddOverload(string name, List<ParameterInfo> parameters, string signature)
	{
		string codeSignature = BuildSignatureKey(name, parameters);
		if (!overloads.ContainsKey(codeSignature))
		{
			overloads.Add(codeSignature, []);
		}
		overloads[codeSignature].Add(new OverloadEntry(name, signature));
	}

	public bool TryGetOverloads(string name, IReadOnlyList<ParameterInfo> parameters, out List<OverloadEntry> entries)
	{
		string codeSignature = BuildSignatureKey(name, parameters); // This needs to include the arguments to disambiguate between overloads.
		if (overloads.ContainsKey(codeSignature))
		{
			entries = overloads[codeSignature];
			// One entry under the key still fills entries but returns false; only two or more
			// count as overloads.
			return entries.Count > 1;
		}
		entries = null!;
		return false;
	}

	/// <summary>
	/// Parts are joined without separators: "Add" with one parameter whose type is "int" and whose
	/// other parts are empty gives "Add-int"; with no parameters the key is just "Add".
	/// </summary>
	private static string BuildSignatureKey(string name, IReadOnlyList<ParameterInfo>? parameters)
	{
		string key = name;
		if (parameters != null && parameters.Count > 0)
		{
			key += "-";
			for (int index = 0; index < parameters.Count; index++)
			{
				key = key + parameters[index].Modifier + parameters[index].TypeName + parameters[index].AccessThenMethodness;
			}
		}
		return key;
	}

	public void SetBaseTypeName(string typeName)
	{
		// Only the first non-empty name is kept; later calls never replace it.
		if (typeName.Length > 0 && BaseTypeName.Length == 0)
			BaseTypeName = typeName;
	}

	public IReadOnlyList<OperatorConversion>? Operators
	{ get {
		// Operators are exposed only for method and .NET struct elements; other kinds get null
		// even after AddOperator.
		if (Kind is ElementKind.Method or ElementKind.DotNetStructType)
			return operators;

		return null;
	}}

	/// <summary>
	/// Kinds not converted are dropped. An explicit cast stores its mapped cast type. A conversion
	/// with exactly two generic arguments stores source and destination names with arity. Anything
	/// else stores just the kind.
	/// </summary>
	public void AddOperator(string target)
	{
		var se = OperatorTable.Find(target);
		if (se == OperatorKind.OpNotConverted)
			return;

		operators ??= [];

		if (se == OperatorKind.OpExplicitCast)
		{
			operators.Add(new(TypeMapper.Map(TypeParser.GetCastTypeName(target)))); // Targets the explicit Type Conversion Operator.
			return;
		}

		if (OperatorTable.IsConversion(se))
		{
			var arguments = TextSearch.SplitTopLevel(TypeParser.GetGenericArguments(target), ',', false);
			if (arguments.Count == 2)
			{
				var sourceType = arguments[0].Trim();
				var destinationType = arguments[1].Trim();
				TypeParser.Parse(sourceType, false, out _, out var sourceTypeTypeParameter, out var sourceTypeAccessModifier, out var sourceTypeModifier, out _, out _, out _, out _, out _);
				TypeParser.Parse(destinationType, false, out _, out var destTypeTypeParameter, out var destTypeAccessModifier, out var destTypeModifier, out _, out _, out _, out _, out _);
				string sourceName = sourceTypeAccessModifier + sourceTypeTypeParameter + sourceTypeModifier;
				string destName = destTypeAccessModifier + destTypeTypeParameter + destTypeModifier;
				sourceName = TypeNameFormatter.WithArity(sourceName, SignatureHelper.ParseNumber(sourceTypeTypeParameter));
				destName = TypeNameFormatter.WithArity(destName, SignatureHelper.ParseNumber(destTypeTypeParameter));
				operators.Add(new(se, sourceName, destName));
				return;
			}
		}

		operators.Add(new(se));
	}
}
