// The base of the replacement rules (CSharpToJavaLogic.MethodReplacementRule) and the names the
// rule file uses for classes that exist under another name:
// - the rule's kind (first constructor slot) is RecipeType, the member kind of the .NET type
//   index (DotNetTypeIndex uses RecipeType.Methods/Properties/Fields);
// - a rule parameter is the parameter symbol of the symbol records (ParameterSymbol);
// - a rule's replacement is the type mapping of the member's type (VariableMapping): same
//   6-slot constructor (type name, type arguments, array suffix, declaration, library flag,
//   stream kind) and the same 12-slot static conversion (VariableMapping.Convert).
global using CSToJavaConverter = RecipeType;
global using ParameterDefinition = ParameterSymbol;
global using MethodReplacement = VariableMapping;

using System.Collections.Generic;

/// <summary>
/// The kind of member a replacement rule describes. A constructor is a Methods rule named like
/// its type.
/// </summary>
internal enum RecipeType
{
	Methods,
	Properties,
	Fields
}

/// <summary>
/// How many arguments a call of a rule's member may have. With a params array Maximum is
/// int.MaxValue and Minimum is the number of parameters before it, which is also the position
/// of the params array when no optional parameter precedes it.
/// </summary>
internal sealed class ArgumentCount
{
	public ArgumentCount(int minimum, int maximum, bool hasParamsArray)
	{
		Minimum = minimum;
		Maximum = maximum;
		HasParamsArray = hasParamsArray;
	}

	public int Minimum { get; }
	public int Maximum { get; }
	public bool HasParamsArray { get; }
}

/// <summary>
/// Base of a replacement rule: one public member (method, constructor, property or field) of a
/// .NET library type, as a replacement set (_g2502) reads it from its assembly. It holds what a
/// use of the member is matched and converted with: the member and declaring type names, the
/// member's type, the argument counts and parameters, the accessors of a property and whether
/// it is an extension method. The derived rule builds the replacement (the mapping of the
/// member's type) from it. The generic-type and inherited flags of the constructor are carried
/// by the caller's shape; no rule reads them.
/// </summary>
internal abstract class Converter_Statement
{
	protected Converter_Statement(CSToJavaConverter converter, string sourceName, bool isStatic, bool isProperty, string declaringTypeName, string returnTypeName, int maximumArguments, bool hasGetter, bool hasSetter, IReadOnlyList<ParameterDefinition> parameters, int minimumArguments, ConversionContext context, bool isExtension, bool matchesGenerics, bool isInherited)
	{
		Kind = converter;
		SourceName = sourceName;
		IsStatic = isStatic;
		DeclaringTypeName = declaringTypeName;
		ReturnTypeName = returnTypeName;
		HasGetter = hasGetter;
		HasSetter = hasSetter;
		Parameters = parameters;
		Context = context;
		IsExtension = isExtension;
		// Only the last parameter can be a params array.
		bool hasParamsArray = parameters != null && parameters.Count > 0 && parameters[parameters.Count - 1].IsParams;
		ArgumentCount = new ArgumentCount(minimumArguments, maximumArguments, hasParamsArray);
	}

	/// <summary>
	/// Method (also constructor), property or field.
	/// </summary>
	public CSToJavaConverter Kind { get; }

	/// <summary>
	/// The member name as C# code calls it ("WriteLine"); for a constructor the type's simple
	/// name.
	/// </summary>
	public string SourceName { get; }

	/// <summary>
	/// The name a use of the member has in code that is already converted. A library member
	/// keeps its .NET name, so this is SourceName.
	/// </summary>
	public string ConvertedSourceName => SourceName;

	public bool IsStatic { get; }

	/// <summary>
	/// The qualified name of the type that declares the member ("System.Text.StringBuilder").
	/// </summary>
	public string DeclaringTypeName { get; }

	/// <summary>
	/// The member's type as C# text ("int", "System.Collections.Generic.List&lt;T&gt;"), for a
	/// constructor the created type; "" for a method returning void.
	/// </summary>
	public string ReturnTypeName { get; }

	/// <summary>
	/// The member a use of the rule refers to: declaring type and member name
	/// ("System.Math.Abs").
	/// </summary>
	public string TargetName => DeclaringTypeName + "." + SourceName;

	public ArgumentCount ArgumentCount { get; }

	/// <summary>
	/// The parameters in declaration order; null when the member takes none (a property, a
	/// field, a parameterless method).
	/// </summary>
	public IReadOnlyList<ParameterDefinition> Parameters { get; }

	public bool HasGetter { get; }
	public bool HasSetter { get; }
	public bool IsExtension { get; }

	/// <summary>
	/// The context the rule was made with; the derived rule hands it to the replacement it
	/// builds.
	/// </summary>
	public ConversionContext Context { get; }

	/// <summary>
	/// False while the declaration pre-pass runs (Session.IsPreprocessing): the replacement maps
	/// the member's type, which may be a type of the converted code that is not recorded yet,
	/// so it must not be built and kept before the pre-pass is over.
	/// </summary>
	public bool IsApplicable => !Session.IsPreprocessing;

	/// <summary>
	/// The mapping of the member's type that converts what follows a use of the member; null
	/// when the rule has none.
	/// </summary>
	public abstract MethodReplacement Replacement { get; }
}
