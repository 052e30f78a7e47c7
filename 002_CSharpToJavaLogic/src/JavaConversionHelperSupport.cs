// Helpers the Java conversion helpers (JavaConversionHelper) call, and the other names they use
// for existing classes.

using System.Collections.Generic;

/// <summary>
/// Type names in documentation text as the comment conversion names it (JavaMappings).
/// </summary>
internal static class TypeNameConverter
{
    public static void ConvertTypeNames(ref string text) => Copyright_LorriVik_g1136.ReplaceTypeNames(ref text);
}

/// <summary>
/// Type arguments in documentation text as the comment conversion names it: basic value types
/// become their wrapper classes (JavaConversionRules).
/// </summary>
internal static class GenericTypeConverter
{
    public static void ConvertGenerics(ref string text) => CSharpToJavaLogic.JavaConversionRules.BoxPrimitiveTypeArguments(ref text);
}

/// <summary>
/// The user symbols of the code being converted as the delegate conversion names them: its
/// delegates are looked up here before the library ones (ProjectTypeInfo), and the clone method
/// of a struct reads the fields of the current class.
/// </summary>
internal static class CurrentTypeInfo
{
    public static SymbolTable Instance => SymbolTable.Instance;
}

/// <summary>
/// The delegate and field look-ups of SymbolTable as CurrentTypeInfo names them.
/// </summary>
internal static class CurrentTypeInfoTwins
{
    /// <summary>
    /// The functional shape of a user delegate (SymbolTable.TryGetDelegateInfo): type parameters,
    /// whether invoke returns a value, lambda parameter list, invoke signature and argument list.
    /// </summary>
    public static bool TryGetDelegate(this SymbolTable table, string name, int arity, out string typeParameters, out bool returnsValue, out string lambdaParameters, out string signature, out string argumentList) => table.TryGetDelegateInfo(name, arity, out typeParameters, out returnsValue, out lambdaParameters, out argumentList, out signature);

    extension(SymbolTable table)
    {
        /// <summary>The fields of the current class; null when it has none.</summary>
        public IReadOnlyList<VariableSymbol> Fields => table.CurrentClassVariables;
    }
}

/// <summary>
/// State of the file being converted, as the assembly-attribute conversion reads it.
/// </summary>
internal static partial class ConversionState
{
    /// <summary>The file being converted is an AssemblyInfo.cs (_g387 holds its name).</summary>
    public static bool IsAssemblyInfoFile => string.Equals(System.IO.Path.GetFileName(_g387.Copyright_LorriVik_g391 ?? ""), "AssemblyInfo.cs", System.StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// The Java functional interfaces that the type mapping gives .NET delegate types
/// (JavaMappings: Predicate, ThreadStart).
/// </summary>
internal enum FunctionalInterfaceKind
{
    None,
    Predicate,
    Runnable
}

/// <summary>
/// The Java names of the functional interfaces of FunctionalInterfaceKind.
/// </summary>
internal static class FunctionalInterfaceNames
{
    /// <summary>The qualified Java name of the interface; "" for None.</summary>
    public static string GetInterfaceName(FunctionalInterfaceKind kind)
    {
        switch (kind)
        {
            case FunctionalInterfaceKind.Predicate:
                return "java.util.function.Predicate";
            case FunctionalInterfaceKind.Runnable:
                return "java.lang.Runnable";
            default:
                return "";
        }
    }
}
