// Other names the callers use for the numeric literal helpers of NumericLiteralHelpers. Each member forwards to
// NumericLiteralHelpers. ExpressionTypes is partial: its expression-typing members belong to
// Copyright_LorriVik_g2286.

/// <summary>
/// Numeric literal helpers (MemberConverter): forwards to NumericLiteralHelpers.
/// </summary>
internal static class NumericLiterals
{
	public static bool IsInteger(string text) => NumericLiteralHelpers.IsIntegerLiteral(text);
	public static int ToInt(string text) => NumericLiteralHelpers.ParseInt(text);
	public static bool TryGetType(string text, out PrimitiveKind kind) => NumericLiteralHelpers.TryGetLiteralType(text, out kind);
	public static bool HasTypeSuffix(string text) => NumericLiteralHelpers.HasTypeSuffix(text);
	public static double ToDouble(string text) => NumericLiteralHelpers.ToDouble(text);
}

/// <summary>
/// Numeric literal helpers (JavaConversionRules): forwards to NumericLiteralHelpers.
/// </summary>
internal static class NumberUtility
{
	public static bool IsIntegerLiteral(string text) => NumericLiteralHelpers.IsIntegerLiteral(text);
	public static int ParseInt(string text) => NumericLiteralHelpers.ParseInt(text);
	public static bool TryGetLiteralType(string text, out PrimitiveKind kind) => NumericLiteralHelpers.TryGetLiteralType(text, out kind);
	public static int CountHexDigits(string text, int index) => NumericLiteralHelpers.CountHexDigits(text, index);
}

/// <summary>
/// Numeric literal helpers (DotNetToJavaStringHelper): forwards to NumericLiteralHelpers.
/// </summary>
internal static class NumberParsing
{
	public static bool IsIntegerLiteral(string text) => NumericLiteralHelpers.IsIntegerLiteral(text);
	public static int ParseInteger(string text) => NumericLiteralHelpers.ParseInt(text);
	public static bool IsNumber(string text) => NumericLiteralHelpers.IsFloatingPointLiteral(text);
}

/// <summary>
/// Literal test (Functions): forwards to NumericLiteralHelpers.
/// </summary>
internal static class LiteralHelper
{
	public static bool IsLiteral(string text) => NumericLiteralHelpers.IsLiteral(text);
}

/// <summary>
/// Numeric literal tests (JavaConversionHelper): forwards to NumericLiteralHelpers.
/// </summary>
internal static class NumericLiteralHelper
{
	public static bool IsIntegerLiteral(string text) => NumericLiteralHelpers.IsIntegerLiteral(text);
	public static bool IsFloatingPointLiteral(string text) => NumericLiteralHelpers.IsFloatingPointLiteral(text);
}

/// <summary>
/// Big-number literal test (MemberConverter): forwards to NumericLiteralHelpers.
/// </summary>
internal static class LiteralChecks
{
	public static bool RequiresBigNumberConstructor(string value) => NumericLiteralHelpers.RequiresBigNumberConstructor(value);
}

/// <summary>
/// Expression typing (MemberCallConverter, DotNetToJavaStringHelper); this part forwards the
/// integer value of a literal to NumericLiteralHelpers.
/// </summary>
internal static partial class ExpressionTypes
{
	public static int EvaluateExpression(string text) => NumericLiteralHelpers.ParseInt(text);
}
