// Helpers the Java conversion helpers (JavaConversionHelper) call, and the other names they use
// for existing classes.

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
