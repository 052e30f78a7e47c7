// Other names the callers use for the generic-argument helpers of _g1369. Each member forwards to
// _g1369.

/// <summary>
/// Generic-argument helpers (VariableMapping): forwards to _g1369.
/// </summary>
internal static class GenericArgumentParser
{
	public static int Count(string typeArguments) => _g1369._g1378(typeArguments);
	public static string First(string typeArguments) => _g1369._g1384(typeArguments);
}

/// <summary>
/// Generic arity (SymbolTable): forwards to _g1369.
/// </summary>
internal static class GenericArity
{
	public static int Count(string typeArguments) => _g1369._g1378(typeArguments);
}

/// <summary>
/// Type-argument count (JavaConversionHelper): forwards to _g1369.
/// </summary>
internal static class TypeArgumentHelper
{
	public static int CountTypeArguments(string typeArguments) => _g1369._g1378(typeArguments);
}

/// <summary>
/// Generic argument by position (MemberConverter): forwards to _g1369.
/// </summary>
internal static class GenericArguments
{
	public static string GetArgument(string typeText, int index) => _g1369.GetArgument(typeText, index);
}

/// <summary>
/// Overload-key names (TypeConversionData): forwards to _g1369.
/// </summary>
internal static class TypeNameFormatter
{
	public static string WithArity(string name, int arity) => _g1369.WithArity(name, arity);
}
