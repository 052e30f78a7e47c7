/// <summary>
/// The conversion rules of JavaConversionRules under their numbered spelling (final pass, enum
/// converter, type tracking): forwards to JavaConversionRules, and for the doc-comment line to
/// JavaConversionHelper.ConvertDocumentationComment.
/// </summary>
internal static class ConversionRules
{
	public static void WarnIfKeywordName(string name) => CSharpToJavaLogic.JavaConversionRules.WarnIfKeywordName(name);
	/// <summary>
	/// All six arguments pass straight through. Because output is the caller's StringBuilder,
	/// whatever AppendEnumValueMembers appends lands in the caller's buffer.
	/// </summary>
	public static void AppendEnumValueMembers(System.Text.StringBuilder output, string leadingWhitespace, string enumName, string underlyingTypeName, bool hasExplicitValues, bool synchronizeMappings) => CSharpToJavaLogic.JavaConversionRules.AppendEnumValueMembers(output, leadingWhitespace, enumName, underlyingTypeName, hasExplicitValues, synchronizeMappings);
	public static void BoxPrimitiveTypeArguments(ref string line) => CSharpToJavaLogic.JavaConversionRules.BoxPrimitiveTypeArguments(ref line);
	/// <summary>
	/// ElvaLin_g1481 forwards to NormalizeArrayInitializerDimensions. line is passed by ref, so any
	/// reassignment there replaces the caller's string.
	/// </summary>
	public static void ElvaLin_g1481(ref string line) => CSharpToJavaLogic.JavaConversionRules.NormalizeArrayInitializerDimensions(ref line);
	/// <summary>
	/// Only this member leaves JavaConversionRules, going to JavaConversionHelper instead.
	/// </summary>
	public static void ConvertDocumentationComment(ref string line) => JavaConversionHelper.ConvertDocumentationComment(ref line);
	public static void ReplaceUnsignedTypes(ref string line) => CSharpToJavaLogic.JavaConversionRules.ReplaceUnsignedTypes(ref line);
	/// <summary>
	/// This bool member forwards to TryGetUnsignedKind. As out requires, kind is assigned on every
	/// return, whatever the bool result.
	/// </summary>
	public static bool Copyright_LorriVik_g1486(PrimitiveKind type, out UnsignedKind kind) => CSharpToJavaLogic.JavaConversionRules.TryGetUnsignedKind(type, out kind);
	/// <summary>
	/// literal is passed by ref alongside kind, so the caller's literal may be replaced, and the
	/// bool comes back from CastLargeUnsignedLiteral.
	/// </summary>
	public static bool CastLargeUnsignedLiteral(ref string literal, UnsignedKind kind) => CSharpToJavaLogic.JavaConversionRules.CastLargeUnsignedLiteral(ref literal, kind);
	public static string GetWrapperClassName(string primitiveTypeName) => CSharpToJavaLogic.JavaConversionRules.GetWrapperClassName(primitiveTypeName);
	public static bool IsPrimitiveType(PrimitiveKind type) => CSharpToJavaLogic.JavaConversionRules.IsPrimitiveType(type);
	public static void ConvertHexEscapeSequences(ref string line) => CSharpToJavaLogic.JavaConversionRules.ConvertHexEscapeSequences(ref line);
	public static void MoveGenericMethodTypeArguments(ref string line) => CSharpToJavaLogic.JavaConversionRules.MoveGenericMethodTypeArguments(ref line);
	/// <summary>
	/// ElvaLin_g1506 forwards to ConvertStringLiteralComparisons, again rewriting line in place
	/// through ref.
	/// </summary>
	public static void ElvaLin_g1506(ref string line) => CSharpToJavaLogic.JavaConversionRules.ConvertStringLiteralComparisons(ref line);
	public static string GetDefaultValue(PrimitiveKind type) => CSharpToJavaLogic.JavaConversionRules.GetDefaultValue(type);
}
