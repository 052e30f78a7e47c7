// Other names the callers use for the numeric literal helpers of _g1737. Each member forwards to
// _g1737. ExpressionTypes is partial: its expression-typing members belong to
// Copyright_LorriVik_g2286.

/// <summary>
/// Numeric literal helpers (MemberConverter): forwards to _g1737.
/// </summary>
internal static class NumericLiterals
{
	public static bool IsInteger(string text) => _g1737._g1740(text);
	public static int ToInt(string text) => _g1737.ParseInt(text);
	public static bool TryGetType(string text, out PrimitiveKind kind) => _g1737.TryGetLiteralType(text, out kind);
	public static bool HasTypeSuffix(string text) => _g1737.HasTypeSuffix(text);
	public static double ToDouble(string text) => _g1737.ToDouble(text);
}

/// <summary>
/// Numeric literal helpers (JavaConversionRules): forwards to _g1737.
/// </summary>
internal static class NumberUtility
{
	public static bool IsIntegerLiteral(string text) => _g1737._g1740(text);
	public static int ParseInt(string text) => _g1737.ParseInt(text);
	public static bool TryGetLiteralType(string text, out PrimitiveKind kind) => _g1737.TryGetLiteralType(text, out kind);
	public static int CountHexDigits(string text, int index) => _g1737.CountHexDigits(text, index);
}

/// <summary>
/// Numeric literal helpers (DotNetToJavaStringHelper): forwards to _g1737.
/// </summary>
internal static class NumberParsing
{
	public static bool IsIntegerLiteral(string text) => _g1737._g1740(text);
	public static int ParseInteger(string text) => _g1737.ParseInt(text);
	public static bool IsNumber(string text) => _g1737.IsFloatingPointLiteral(text);
}

/// <summary>
/// Literal test (Functions): forwards to _g1737.
/// </summary>
internal static class LiteralHelper
{
	public static bool IsLiteral(string text) => _g1737.IsLiteral(text);
}

/// <summary>
/// Numeric literal tests (JavaConversionHelper): forwards to _g1737.
/// </summary>
internal static class NumericLiteralHelper
{
	public static bool IsIntegerLiteral(string text) => _g1737._g1740(text);
	public static bool IsFloatingPointLiteral(string text) => _g1737.IsFloatingPointLiteral(text);
}

/// <summary>
/// Big-number literal test (MemberConverter): forwards to _g1737.
/// </summary>
internal static class LiteralChecks
{
	public static bool RequiresBigNumberConstructor(string value) => _g1737.RequiresBigNumberConstructor(value);
}

/// <summary>
/// Expression typing (MemberCallConverter, DotNetToJavaStringHelper); this part forwards the
/// integer value of a literal to _g1737.
/// </summary>
internal static partial class ExpressionTypes
{
	public static int EvaluateExpression(string text) => _g1737.ParseInt(text);
}
