// The replacement rule (CSharpToJavaLogic.MethodReplacementRule) and the names its callers use:
// - DotNetTypeIndex makes its member rules as RecipesIndex: the same 19-slot constructor, and
//   its TryApply* calls are the rule's Convert* methods, slot for slot (below);
// - the rule's kind (first constructor slot) is RecipeType (Methods/Properties/Fields);
// - a rule parameter is the parameter symbol of the symbol records (ParameterSymbol);
// - a rule's replacement is the type mapping of the member's type (VariableMapping), as a
//   member directive's converter is (DefinedTypeDirectives spells it ExtensionConverter): both
//   are made with (type name, type arguments, array suffix, declared-type record DeclaredTypeRecord, flag,
//   JavaStreamType.None) — MemberKind and ConverterFlags both stand for JavaStreamType, and the
//   rule file writes the record DeclaredTypeRecord as ConversionContext — and both are applied through the
//   12-slot VariableMapping.Convert, whose seventh slot is a flag (the rule passes TargetName,
//   the directive Info.IsNested). The rule reads the mapping under the names below
//   (MethodReplacementSpellings), which are the members DefinedTypeDirectives reads from its
//   ExtensionConverter at the same places (ConvertStatements, ApplyToReference).
global using CSToJavaConverter = RecipeType;
global using ParameterDefinition = ParameterSymbol;
global using MethodReplacement = VariableMapping;
global using RecipesIndex = CSharpToJavaLogic.MethodReplacementRule;

using System.Collections.Generic;
using System.Text;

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
/// How many arguments a call of a rule's member may have: Maximum is the number of parameters
/// (int.MaxValue with a params array), Minimum the number a call must give (neither optional nor
/// the params array), which with a params array and no optional parameter is also its position.
/// MaxParamsLength is the longest parameter list of the member and its overloads read before it.
/// </summary>
internal sealed class ArgumentCount
{
	private int _longestOverload;

	public ArgumentCount(int parameterCount, int optionalCount, bool hasParamsArray)
	{
		ParameterCount = parameterCount;
		HasParamsArray = hasParamsArray;
		Maximum = hasParamsArray ? int.MaxValue : parameterCount;
		Minimum = parameterCount - optionalCount - (hasParamsArray ? 1 : 0);
		_longestOverload = parameterCount;
	}

	public int Minimum { get; }
	public int Maximum { get; }
	public bool HasParamsArray { get; }

	/// <summary>The number of declared parameters, a params array counted once.</summary>
	public int ParameterCount { get; }

	public int MaxParamsLength => _longestOverload;

	/// <summary>Takes in the parameter list length of an overload read before this member.</summary>
	public void AddOverload(ArgumentCount overload)
	{
		if (overload.ParameterCount > _longestOverload)
			_longestOverload = overload.ParameterCount;
	}
}

/// <summary>
/// Base of a replacement rule: one public member (constructor, method, property or field) of a
/// .NET library type as DotNetTypeIndex reads it from its assembly. It holds what a use of the
/// member is found and converted with: the member name, the declaring type, the parameters and
/// the argument counts they allow, the accessors of a property, the declared-type record of the
/// member's type; the derived rule builds the replacement (the type mapping of the member's
/// type) from it. The constructor slots are named as DotNetTypeIndex fills them.
/// </summary>
internal abstract class Converter_Statement
{
	private readonly bool _isIndexerOrProtected;
	private readonly bool _isDelegateValuedOrAbstract;

	/// <param name="isIndexerOrProtected">A property: it is an indexer; a method or field: it is protected.</param>
	/// <param name="declaringTypeQualifiedName">The qualified name of the declaring type (read as ReturnTypeName).</param>
	/// <param name="declaringTypeArity">The number of type parameters of the declaring type.</param>
	/// <param name="optionalCount">The number of optional parameters.</param>
	/// <param name="declaration">The declared-type record of the member's type (null for a constructor).</param>
	/// <param name="returnsValue">A method: it returns a value (read as IsExtension).</param>
	/// <param name="isDelegateValuedOrAbstract">A property: its value is a delegate; a method: it is abstract.</param>
	/// <param name="isGenericMethod">A method: it has type parameters of its own.</param>
	protected Converter_Statement(CSToJavaConverter kind, string sourceName, bool isIndexerOrProtected, bool isStatic, string declaringTypeName, string declaringTypeQualifiedName, int declaringTypeArity, bool hasGetter, bool hasSetter, IReadOnlyList<ParameterDefinition> parameters, int optionalCount, DeclaredTypeRecord declaration, bool returnsValue, bool isDelegateValuedOrAbstract, bool isGenericMethod)
	{
		Kind = kind;
		SourceName = sourceName;
		_isIndexerOrProtected = isIndexerOrProtected;
		IsStatic = isStatic;
		DeclaringTypeName = declaringTypeName;
		ReturnTypeName = declaringTypeQualifiedName;
		DeclaringTypeArity = declaringTypeArity;
		HasGetter = hasGetter;
		HasSetter = hasSetter;
		Parameters = parameters;
		Context = declaration;
		IsExtension = returnsValue;
		_isDelegateValuedOrAbstract = isDelegateValuedOrAbstract;
		IsGenericMethod = isGenericMethod;
		int parameterCount = parameters == null ? 0 : parameters.Count;
		// Only the last parameter can be a params array.
		bool hasParamsArray = parameterCount > 0 && parameters[parameterCount - 1].IsParams;
		ArgumentCount = new ArgumentCount(parameterCount, optionalCount, hasParamsArray);
	}

	/// <summary>Method (also constructor), property or field.</summary>
	public CSToJavaConverter Kind { get; }

	/// <summary>
	/// The member name as the index records it ("WriteLine"; a name that is a Java keyword with
	/// a leading '@'); for a constructor the type's simple name.
	/// </summary>
	public string SourceName { get; }

	/// <summary>The member name as code writes it (without '@').</summary>
	public string JavaName => SourceName.TrimStart('@');

	/// <summary>
	/// The name a use of the member has in code that is already converted. A library member
	/// keeps its .NET name, so this is SourceName.
	/// </summary>
	public string ConvertedSourceName => SourceName;

	public bool IsStatic { get; }

	/// <summary>
	/// The flag the rule converts the use after the member with (VariableMapping.Convert's
	/// seventh slot, where a member use passes whether the member is static).
	/// </summary>
	public bool TargetName => IsStatic;

	/// <summary>The simple name of the declaring type ("StringBuilder").</summary>
	public string DeclaringTypeName { get; }

	/// <summary>
	/// The qualified name of the declaring type ("System.Text.StringBuilder"): the type the
	/// member is found on, handed to the call finder with the simple name.
	/// </summary>
	public string ReturnTypeName { get; }

	public int DeclaringTypeArity { get; }

	public ArgumentCount ArgumentCount { get; }

	/// <summary>
	/// The parameters in declaration order; null when the member takes none (a property, a
	/// field, a parameterless method).
	/// </summary>
	public IReadOnlyList<ParameterDefinition> Parameters { get; }

	public bool HasGetter { get; }
	public bool HasSetter { get; }

	/// <summary>A property with index parameters (used as x[i], never by its name).</summary>
	public bool IsIndexer => Kind == RecipeType.Properties && _isIndexerOrProtected;

	/// <summary>A property whose value is a delegate, so that a use of it can be a call.</summary>
	public bool IsDelegateValued => Kind == RecipeType.Properties && _isDelegateValuedOrAbstract;

	/// <summary>
	/// For a method, whether it returns a value; the rule reads it as its extension flag, which
	/// only the converted-name argument check (constructors, false) looks at.
	/// </summary>
	public bool IsExtension { get; }

	public bool IsGenericMethod { get; }

	/// <summary>
	/// The declared-type record of the member's type; the derived rule hands it to the
	/// replacement it builds, whose generic type the resolver reads from it.
	/// </summary>
	public DeclaredTypeRecord Context { get; }

	/// <summary>
	/// False while the declaration pre-pass runs (Session.IsPreprocessing): the replacement maps
	/// the member's type, which may name a type of the converted code that is not recorded yet,
	/// so it is built and kept only once the pre-pass is over.
	/// </summary>
	public bool IsApplicable => !Session.IsPreprocessing;

	/// <summary>
	/// The mapping of the member's type, which converts what follows a use of the member; null
	/// when the member has no type (a method returning void).
	/// </summary>
	public abstract MethodReplacement Replacement { get; }

	/// <summary>
	/// The overloads of the member read before this one (same name and type) make their
	/// parameter list lengths known to this rule (ArgumentCount.MaxParamsLength).
	/// </summary>
	public void AddBaseClassParamCombos(List<RecipesIndex> overloads)
	{
		foreach (Converter_Statement overload in overloads)
		{
			if (overload != this && overload.Kind == Kind && overload.SourceName == SourceName && overload.ReturnTypeName == ReturnTypeName)
				ArgumentCount.AddOverload(overload.ArgumentCount);
		}
	}
}

/// <summary>
/// The rule as DotNetTypeIndex names it (RecipesIndex): its recipe members are the rule's own.
/// A recipe applies to a use when the rule converts it: TryApplyCall converts the arguments of
/// an object creation, TryApplyWithParams those of a method call, TryApplyMethod, TryApplyProperty
/// and TryApplyField a use of a method, property or field; the slots are the rule's.
/// </summary>
internal static class RecipeSpellings
{
	extension(RecipesIndex rule)
	{
		public string Name => rule.SourceName;
		public bool TraceOnly => rule.IsStatic;
		public ArgumentCount ParamInfo => rule.ArgumentCount;
		public MethodReplacement TypeRef => rule.Replacement;

		public bool TryApplyCall(ref string codeText, int keyIndex, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, int argCount, ParameterListInfo parameterList, int startIndex) => rule.ConvertConvertedCallArguments(ref codeText, keyIndex, refName, typeParams, parameters, ref parameterListLevel, argCount, parameterList, startIndex);
		public bool TryApplyWithParams(ref string codeText, int keyIndex, string refName, bool isLocalVar, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, bool traceMode, int parameterListIndex, ParameterListInfo parameterList) => rule.ConvertCallArguments(ref codeText, keyIndex, refName, isLocalVar, typeParams, parameters, ref parameterListLevel, traceMode, parameterListIndex, parameterList);
		public bool TryApplyMethod(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList) => rule.ConvertMethodCall(ref codeText, isLocalVar, traceMode, refName, typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList);
		public bool TryApplyProperty(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList) => rule.ConvertPropertyAccess(ref codeText, isLocalVar, traceMode, refName, typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList);
		public bool TryApplyField(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList) => rule.ConvertMemberReference(ref codeText, isLocalVar, traceMode, refName, typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList);
	}
}

/// <summary>
/// The type mapping as the replacement rule reads it (MethodReplacement): the parts of the
/// member's type and the facts DefinedTypeDirectives reads from the same mapping at the same
/// places under other names (MemberTypeFacts).
/// </summary>
internal static class MethodReplacementSpellings
{
	extension(VariableMapping mapping)
	{
		/// <summary>The type name (CSharpType).</summary>
		public string ReplacementPrefix => mapping.CSharpType;

		/// <summary>The type arguments (CSharpGenericArguments).</summary>
		public string ReplacementBody => mapping.CSharpGenericArguments;

		/// <summary>The array suffix (ArraySuffix).</summary>
		public string Suffix => mapping.ArraySuffix;

		/// <summary>The member type's name as DotNetTypeIndex reads it (TypeRef.QualifiedTypeName).</summary>
		public string QualifiedTypeName => mapping.CSharpType;

		/// <summary>The declared-type record the generic resolver reads (Declaration).</summary>
		public DeclaredTypeRecord GenericParameters => mapping.Declaration;

		/// <summary>
		/// The accessor flags of the property-argument rewrite: the rule passes !LacksGetter and
		/// !LacksSetter where DefinedTypeDirectives passes !HasGetter and !HasSetter.
		/// </summary>
		public bool LacksGetter => mapping.HasGetter;
		public bool LacksSetter => mapping.HasSetter;

		/// <summary>Read where DefinedTypeDirectives reads IsReadOnly.</summary>
		public bool RenamesGetter => mapping.IsReadOnly;

		/// <summary>Read where DefinedTypeDirectives reads AssignmentTarget.</summary>
		public string ArgumentMapping => mapping.AssignmentTarget;

		/// <summary>Read where DefinedTypeDirectives reads ConvertsCall.</summary>
		public bool AppliesPrefixConversion => mapping.ConvertsCall;

		/// <summary>Read where DefinedTypeDirectives reads ConvertsAlternateCall.</summary>
		public bool AppliesSuffixConversion => mapping.ConvertsAlternateCall;
	}
}

/// <summary>
/// The getter-call comparisons as the replacement rule names them: forwards to CallConverter.
/// </summary>
internal static class CallWrapper
{
	public static void WrapPrefix(ref string code, string getterName, bool isCall, ref int start, ref int end) => CallConverter.ConvertCall(ref code, getterName, isCall, ref start, ref end);
	public static void WrapSuffix(ref string code, string getterName, bool isCall, ref int start, ref int end) => CallConverter.ConvertAlternateCall(ref code, getterName, isCall, ref start, ref end);
}
