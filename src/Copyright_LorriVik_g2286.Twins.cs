// Other names the callers use for the expression and type-name typing of Copyright_LorriVik_g2286.
// Each member forwards to Copyright_LorriVik_g2286. ExpressionTypes is partial: its EvaluateExpression
// belongs to NumericLiteralHelpers.

/// <summary>
/// Expression and type-name typing (JavaConversionRules): forwards to Copyright_LorriVik_g2286.
/// </summary>
internal static class TypeModel
{
	public static PrimitiveKind GetExpressionType(string expression) => Copyright_LorriVik_g2286.GetExpressionKind(expression);
	public static bool IsBuiltInTypeName(string typeName) => Copyright_LorriVik_g2286.IsBuiltInTypeName(typeName);
	public static PrimitiveKind GetTypeFromName(string typeName) => Copyright_LorriVik_g2286.GetTypeKind(typeName);
	public static bool IsNumeric(PrimitiveKind kind) => Copyright_LorriVik_g2286.IsNumeric(kind);
	public static bool IsIntegral(PrimitiveKind kind) => Copyright_LorriVik_g2286.IsIntegral(kind);
	public static string GetJavaTypeName(PrimitiveKind kind) => Copyright_LorriVik_g2286.GetJavaTypeName(kind);
	public static bool TryParseInvocation(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool ignoredFlag, bool creationOnly) => Copyright_LorriVik_g2286.TryGetExpressionType(expression, out typeName, out typeArguments, out arraySuffix, ignoredFlag, creationOnly);
}

/// <summary>
/// Expression and type-name typing (JavaMappings): forwards to Copyright_LorriVik_g2286.
/// </summary>
internal static class CodeAnalysis
{
	public static bool IsNotTypeUsage(string line, int index, string name, bool ignoredFlag) => Copyright_LorriVik_g2286.IsNotTypeUsage(line, index, name, ignoredFlag);
	public static bool RefersTo(string shortName, string qualifiedName) => Copyright_LorriVik_g2286.RefersToType(shortName, qualifiedName);
	public static PrimitiveKind GetTypeKind(string typeName) => Copyright_LorriVik_g2286.GetTypeKind(typeName);
	public static string GetVariableTypeName(string expression, bool ignoredFlag) => Copyright_LorriVik_g2286.Copyright_LorriVik_g1911(expression, ignoredFlag);
	public static bool IsNumericType(PrimitiveKind kind) => Copyright_LorriVik_g2286.IsNumeric(kind);
}

/// <summary>
/// Static type helpers (Helpers_for_Property_Methods, MemberConverter): forwards to
/// Copyright_LorriVik_g2286. The instance converter built with "new TypeConverter(prefix, body,
/// suffix)" in namespace CSharpToJavaLogic is a different class.
/// </summary>
internal static class TypeConverter
{
	public static void Record_Property_Access(string text, int start, int end) => Copyright_LorriVik_g2286.Record_Property_Access(text, start, end);
	public static bool Get_Translated_Type(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool ignoredFlag, bool creationOnly) => Copyright_LorriVik_g2286.TryGetExpressionType(expression, out typeName, out typeArguments, out arraySuffix, ignoredFlag, creationOnly);
	public static bool Is_Primitive(string typeName) => Copyright_LorriVik_g2286.IsBuiltInTypeName(typeName);
	public static string ConvertTypeName(string castType) => Copyright_LorriVik_g2286.ConvertTypeName(castType);
}

/// <summary>
/// Known string members and type tests (MemberCallConverter): forwards to Copyright_LorriVik_g2286.
/// </summary>
internal static class KnownMembers
{
	public static System.Collections.Generic.IReadOnlyList<string> SpecialStringArrayMethods => Copyright_LorriVik_g2286.SpecialStringArrayMethods;
	public static System.Collections.Generic.IReadOnlyList<string> StringMethods => Copyright_LorriVik_g2286.StringMethods;
	public static bool IsStringType(string expression) => Copyright_LorriVik_g2286.Copyright_LorriVik_g2331(expression);
	public static bool IsPrimitiveType(string typeName) => Copyright_LorriVik_g2286.IsBuiltInTypeName(typeName);
}

/// <summary>
/// Field and variable type tests (FieldStatementConversion): forwards to Copyright_LorriVik_g2286.
/// </summary>
internal static class DataTypeHelperClass
{
	public static bool IsLambdaType(string javaType) => Copyright_LorriVik_g2286.IsLambdaType(javaType);
	public static bool IsEnumType(string typeName, out string enumType) => SymbolTable.IsEnumType(typeName, out enumType);
}

/// <summary>
/// Object-creation typing (FieldStatementConversion): forwards to Copyright_LorriVik_g2286.
/// </summary>
internal static class ExpressionsHelperClass
{
	public static bool TryExtractObjectCreation(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool ignoredFlag, bool creationOnly) => Copyright_LorriVik_g2286.TryGetExpressionType(expression, out typeName, out typeArguments, out arraySuffix, ignoredFlag, creationOnly);
}

/// <summary>
/// Expression typing (MemberCallConverter, DotNetToJavaStringHelper); this part forwards to
/// Copyright_LorriVik_g2286.
/// </summary>
internal static partial class ExpressionTypes
{
	public static bool TryGetType(string expression, out PrimitiveKind kind)
	{
		kind = Copyright_LorriVik_g2286.GetExpressionKind(expression);
		return kind != PrimitiveKind.None;
	}

	public static string GetExpressionType(string expression, bool ignoredFlag) => Copyright_LorriVik_g2286.Copyright_LorriVik_g1911(expression, ignoredFlag);
}
