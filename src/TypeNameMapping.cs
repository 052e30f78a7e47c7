// Type-name mapping: the Java name of a C#/.NET type name and the type-name tests
// the callers spell as TypeNames, TypeMapping, JavaTypes, JavaTypeNames, ConversionsIndex,
// DataTypeConversion and TypeMapper. The library type table is JavaMappings.GetJavaTypeName in
// class g1136 (Copyright_LorriVik_g1136); the basic types are Copyright_LorriVik_g2286's.

/// <summary>
/// Type-name conversion and tests (SymbolTable, VariableMapping, Symbols). Partial: the
/// expression readers of this name belong to ExpressionNavigator.
/// </summary>
static partial class TypeNames
{
	/// <summary>
	/// The Java name of a C#/.NET type name: a library type of the mapping table gives its Java
	/// type ("List" and "System.Collections.Generic.List" give "java.util.ArrayList", "DateTime"
	/// follows the date options), a basic type its Java name ("string" gives "String",
	/// "System.Int32" gives "int"); any other name (a user type) is returned unchanged.
	/// </summary>
	public static string ToJava(string typeName)
	{
		string mapped = Copyright_LorriVik_g1136.GetJavaTypeName(typeName);
		return mapped.Length > 0 ? mapped : Copyright_LorriVik_g2286.ConvertTypeName(typeName);
	}

	/// <summary>
	/// The Java name of a type written with its type argument list: System.Action and System.Func
	/// (also unqualified, unless a user type has that name) become the generated functional
	/// interface of their arity in the helper-class package, registered for output ("Action"
	/// gives "helperclasses.Action0Param", "Action&lt;int, string&gt;" "helperclasses.Action2Param",
	/// "Func&lt;int, bool&gt;" "helperclasses.Func1Param"); any other type is ToJava(typeName).
	/// </summary>
	public static string ToJava(string typeName, string typeArguments)
	{
		int arity = GenericArgumentText.CountTypeArguments(typeArguments);
		bool isSystemType = typeName.StartsWith("System.", System.StringComparison.Ordinal) || !SymbolTable.Instance.IsUserType(typeName, arity);
		if ((typeName == "Action" || typeName == "System.Action") && isSystemType)
		{
			FunctionalInterfaces.AddAction(arity);
			return AppCore.HelperClassPackageName + "." + FunctionalInterfaces.GetActionName(arity);
		}
		if ((typeName == "Func" || typeName == "System.Func") && arity > 0 && isSystemType)
		{
			FunctionalInterfaces.AddFunc(arity);
			return AppCore.HelperClassPackageName + "." + FunctionalInterfaces.GetFuncName(arity);
		}
		return ToJava(typeName);
	}

	/// <summary>
	/// The type name without its generic argument list: "Dictionary&lt;K, V&gt;" gives "Dictionary",
	/// "List&lt;int&gt;[]" gives "List[]".
	/// </summary>
	public static string StripTypeArguments(string typeName)
	{
		int open = typeName.IndexOf('<');
		if (open == -1)
			return typeName;
		int close = BracketMatcher.IndexOfMatchingCloseAngle(typeName, open);
		if (close == -1)
			return typeName;
		return typeName.Substring(0, open).TrimEnd() + typeName.Substring(close + 1);
	}

	/// <summary>
	/// Splits "Func&lt;int, bool&gt;" into the name "Func" and the argument list "&lt;int, bool&gt;"
	/// ("" when there is none).
	/// </summary>
	public static void SplitTypeArguments(string typeName, out string name, out string typeArguments)
	{
		ExpressionNavigator.SplitTypeName(typeName, out name, out typeArguments, out _);
	}

	/// <summary>
	/// True for a type keyword whose Java form is a primitive type ("int", "bool", "double").
	/// </summary>
	public static bool IsPrimitive(string typeName) => Copyright_LorriVik_g2286.IsBuiltInTypeName(typeName);

	/// <summary>
	/// True for the non-primitive value types the converter copies as values (Guid, TimeSpan,
	/// BigDecimal, the date types, IntPtr).
	/// </summary>
	public static bool IsValueType(string typeName) => Copyright_LorriVik_g1136.IsValueType(typeName);

	/// <summary>
	/// True when the type is used as a generic type, i.e. with at least one type argument.
	/// </summary>
	public static bool IsGenericType(string typeName, int arity)
	{
		return typeName.Length > 0 && arity > 0;
	}
}

/// <summary>
/// Java name of a type (CodeBlocks): forwards to TypeNames.ToJava.
/// </summary>
static class TypeMapping
{
	public static string ToJava(string typeName) => TypeNames.ToJava(typeName);
}

/// <summary>
/// Java name of a type (DotNetTypeIndex): forwards to TypeNames.ToJava.
/// </summary>
static class ConversionsIndex
{
	public static string NetToJavaType(string typeName) => TypeNames.ToJava(typeName);
}

/// <summary>
/// Java name of a cast target type (TypeConversionData): forwards to TypeNames.ToJava.
/// </summary>
static class TypeMapper
{
	public static string Map(string typeName) => TypeNames.ToJava(typeName);
}

/// <summary>
/// Java type names (SymbolTable, JavaMappings): the Java name of a type, and the Java wrapper
/// class of a basic type kind ("Integer" for Int), which is JavaConversionRules'.
/// </summary>
static class JavaTypes
{
	public static string Convert(string typeName) => TypeNames.ToJava(typeName);
	public static string GetWrapperClassName(PrimitiveKind kind) => CSharpToJavaLogic.JavaConversionRules.GetWrapperClassNameForType(kind);
}

/// <summary>
/// Java names of basic type kinds (JavaConversionHelper): forwards to Copyright_LorriVik_g2286.
/// </summary>
static class JavaTypeNames
{
	public static string GetName(PrimitiveKind kind) => Copyright_LorriVik_g2286.GetJavaTypeName(kind);
	public static PrimitiveKind GetBuiltInType(string typeName) => Copyright_LorriVik_g2286.GetTypeKind(typeName);
}
