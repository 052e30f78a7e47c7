// Basic-type facts by type name, as the type mapping (VariableMapping) asks for them.

using System.Collections.Generic;
using CSharpToJavaLogic;

/// <summary>
/// The basic type kind of a .NET or Java type name, Java wrapper and immutable types, the .NET
/// name of a C# built-in type, and the owner type of a qualified member name.
/// </summary>
internal static class BasicTypes
{
    private static readonly Dictionary<string, string> DotNetNames = new Dictionary<string, string>
    {
        { "bool", "System.Boolean" }, { "byte", "System.Byte" }, { "sbyte", "System.SByte" },
        { "char", "System.Char" }, { "decimal", "System.Decimal" }, { "double", "System.Double" },
        { "float", "System.Single" }, { "int", "System.Int32" }, { "uint", "System.UInt32" },
        { "long", "System.Int64" }, { "ulong", "System.UInt64" }, { "short", "System.Int16" },
        { "ushort", "System.UInt16" }, { "object", "System.Object" }, { "string", "System.String" },
        { "nint", "System.IntPtr" }, { "nuint", "System.UIntPtr" }
    };

    private static readonly HashSet<string> ImmutableJavaTypes = new HashSet<string>
    {
        "String", "java.lang.String", "java.math.BigDecimal", "java.math.BigInteger", "java.util.UUID",
        "java.time.LocalDateTime", "java.time.LocalDate", "java.time.LocalTime", "java.time.Duration",
        "java.time.Instant", "java.time.OffsetDateTime", "java.lang.Class"
    };

    /// <summary>The basic type kind of a .NET name ("System.Int32", "Int32", "int").</summary>
    public static PrimitiveKind FromDotNetName(string typeName) => Copyright_LorriVik_g2286.GetTypeKind(typeName);

    /// <summary>The basic type kind of a Java name ("int", "java.lang.String").</summary>
    public static PrimitiveKind FromJavaName(string typeName) => Copyright_LorriVik_g2286.GetTypeKind(typeName);

    /// <summary>True for the kinds written as Java primitive types (int, char, boolean, ...).</summary>
    public static bool IsPrimitive(PrimitiveKind kind) => JavaConversionRules.IsPrimitiveType(kind);

    /// <summary>True for a Java wrapper class of a primitive ("Integer", "java.lang.Long").</summary>
    public static bool IsNumericWrapper(string javaType) => JavaConversionRules.IsWrapperClassName(WithoutJavaLang(javaType));

    /// <summary>
    /// True for Java types whose values cannot change (strings, wrappers, big numbers, UUIDs,
    /// java.time values), which need no copy when assigned.
    /// </summary>
    public static bool IsImmutable(string javaType) => ImmutableJavaTypes.Contains(javaType) || IsNumericWrapper(javaType);

    /// <summary>The .NET name of a C# built-in type name ("int" gives "System.Int32"); "" otherwise.</summary>
    public static string GetDotNetName(string typeName) => DotNetNames.TryGetValue(typeName, out string name) ? name : "";

    /// <summary>
    /// Splits the owner type of a qualified member name: "Helper&lt;T&gt;.Compare" gives "Helper",
    /// "&lt;T&gt;", "". True only when the owner has type arguments. With creationOnly the text
    /// must be an object creation ("new Owner&lt;T&gt;().Member").
    /// </summary>
    public static bool TrySplitGenericName(string memberName, out string ownerType, out string ownerGenericArguments, out string ownerArraySuffix, bool ignoredFlag, bool creationOnly)
    {
        ownerType = "";
        ownerGenericArguments = "";
        ownerArraySuffix = "";
        string text = memberName.Trim();
        if (creationOnly)
        {
            if (!text.StartsWith("new ", System.StringComparison.Ordinal))
            {
                return false;
            }
            text = text.Substring(4).TrimStart();
        }
        int lastDot = text.LastIndexOf('.');
        if (lastDot < 1)
        {
            return false;
        }
        string owner = text.Substring(0, lastDot).Trim();
        if (owner.EndsWith("()", System.StringComparison.Ordinal))
        {
            owner = owner.Substring(0, owner.Length - 2).TrimEnd();
        }
        ExpressionNavigator.SplitTypeName(owner, out ownerType, out ownerGenericArguments, out ownerArraySuffix);
        return ownerGenericArguments.Length > 0;
    }

    private static string WithoutJavaLang(string javaType) => javaType.StartsWith("java.lang.", System.StringComparison.Ordinal) ? javaType.Substring("java.lang.".Length) : javaType;
}

/// <summary>
/// Java primitive and wrapper helpers by Java type name: the wrapper class, the unwrapped
/// type arguments of a nullable, and the default value.
/// </summary>
internal static partial class PrimitiveTypes
{
    private static readonly Dictionary<string, string> PrimitivesByWrapper = new Dictionary<string, string>
    {
        { "Boolean", "boolean" }, { "Byte", "byte" }, { "Character", "char" }, { "Short", "short" },
        { "Integer", "int" }, { "Long", "long" }, { "Float", "float" }, { "Double", "double" }
    };

    /// <summary>
    /// The wrapper class of a Java primitive ("int" gives "Integer"); a wrapper gives itself; ""
    /// for any other type.
    /// </summary>
    public static string GetWrapperType(string javaType)
    {
        string name = javaType.StartsWith("java.lang.", System.StringComparison.Ordinal) ? javaType.Substring("java.lang.".Length) : javaType;
        if (JavaConversionRules.IsWrapperClassName(name))
        {
            return name;
        }
        return JavaConversionRules.GetWrapperClassName(javaType);
    }

    /// <summary>
    /// Replaces wrapper type arguments by their primitives: "&lt;Integer&gt;" becomes "&lt;int&gt;".
    /// </summary>
    public static void UnwrapNullable(ref string typeArguments)
    {
        string inner = typeArguments.Trim();
        if (!inner.StartsWith('<') || !inner.EndsWith('>'))
        {
            return;
        }
        List<string> arguments = CodeTextSearch.SplitTopLevel(inner.Substring(1, inner.Length - 2), ',', true);
        for (int i = 0; i < arguments.Count; i++)
        {
            string name = arguments[i].StartsWith("java.lang.", System.StringComparison.Ordinal) ? arguments[i].Substring("java.lang.".Length) : arguments[i];
            if (PrimitivesByWrapper.TryGetValue(name, out string primitive))
            {
                arguments[i] = primitive;
            }
        }
        typeArguments = "<" + string.Join(", ", arguments) + ">";
    }

    /// <summary>The default value of a Java type ("0" for int, "false" for boolean, else "null").</summary>
    public static string GetDefaultValue(string javaType) => JavaConversionRules.GetDefaultValue(Copyright_LorriVik_g2286.GetTypeKind(javaType));
}
