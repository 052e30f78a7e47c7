// Other names the callers use for the generic-argument helpers of GenericArgumentText. Each member forwards to
// GenericArgumentText.

/// <summary>
/// Generic-argument helpers (VariableMapping): forwards to GenericArgumentText.
/// </summary>
internal static class GenericArgumentParser
{
	public static int Count(string typeArguments) => GenericArgumentText.CountTypeArguments(typeArguments);
	public static string First(string typeArguments) => GenericArgumentText.GetFirstArgument(typeArguments);
}

/// <summary>
/// Generic arity (SymbolTable): forwards to GenericArgumentText.
/// </summary>
internal static class GenericArity
{
	public static int Count(string typeArguments) => GenericArgumentText.CountTypeArguments(typeArguments);
}

/// <summary>
/// Type-argument count (JavaConversionHelper): forwards to GenericArgumentText.
/// </summary>
internal static class TypeArgumentHelper
{
	public static int CountTypeArguments(string typeArguments) => GenericArgumentText.CountTypeArguments(typeArguments);
}

/// <summary>
/// Generic argument by position (MemberConverter): forwards to GenericArgumentText.
/// </summary>
internal static class GenericArguments
{
	public static string GetArgument(string typeText, int index) => GenericArgumentText.GetArgument(typeText, index);
}

/// <summary>
/// Overload-key names (TypeConversionData): forwards to GenericArgumentText.
/// </summary>
internal static class TypeNameFormatter
{
	public static string WithArity(string name, int arity) => GenericArgumentText.WithArity(name, arity);
}
