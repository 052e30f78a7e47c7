// Records and helpers behind CSharpToJavaLogic.TypeConversionData: the code element base, its
// kinds, overload entries, operator records, and the type-text parser it uses.

using System.Collections.Generic;

/// <summary>
/// The kind of a code element (TypeConversionData): a method or a .NET struct type.
/// </summary>
internal enum ElementKind
{
    Method, DotNetStructType
}

/// <summary>
/// How a type is converted (TypeConversionData.SetMode); None until a mode is set.
/// </summary>
internal enum ConversionMode
{
    None
}

/// <summary>
/// A named code element: simple name, full name, kind and its modifiers as written.
/// </summary>
internal abstract class CodeElement
{
    protected CodeElement(string name, string fullName, ElementKind kind, IReadOnlyList<string> modifiers)
    {
        Name = name;
        FullName = fullName;
        Kind = kind;
        Modifiers = modifiers ?? new List<string>();
    }

    public string Name { get; }
    public string FullName { get; }
    public ElementKind Kind { get; }
    public IReadOnlyList<string> Modifiers { get; }
}

/// <summary>
/// One overload recorded under a signature key: the member name and its signature text.
/// </summary>
internal sealed class OverloadEntry
{
    public OverloadEntry(string name, string signature)
    {
        Name = name;
        Signature = signature;
    }

    public string Name { get; }
    public string Signature { get; }
}

/// <summary>
/// An operator a type defines: its kind, and for a conversion the source and destination type
/// names (with arity), or for an explicit cast the Java name of the cast type.
/// </summary>
internal sealed class OperatorConversion
{
    /// <summary>An explicit cast to castType (a Java type name).</summary>
    public OperatorConversion(string castType)
    {
        Kind = OperatorKind.OpExplicitCast;
        CastType = castType;
    }

    public OperatorConversion(OperatorKind kind)
    {
        Kind = kind;
    }

    public OperatorConversion(OperatorKind kind, string sourceType, string destinationType)
    {
        Kind = kind;
        SourceType = sourceType;
        DestinationType = destinationType;
    }

    public OperatorKind Kind { get; }
    public string CastType { get; } = "";
    public string SourceType { get; } = "";
    public string DestinationType { get; } = "";
}

/// <summary>
/// Splits type texts such as "System.Collections.Generic.List&lt;int&gt;[]" and operator targets
/// such as "op_Explicit&lt;Foo, int&gt;".
/// </summary>
internal static class TypeParser
{
    /// <summary>
    /// The text inside the first "&lt;...&gt;" of text ("" when it has none).
    /// </summary>
    public static string GetGenericArguments(string text)
    {
        int open = text.IndexOf('<');
        if (open < 0)
        {
            return "";
        }
        int close = BracketMatcher.IndexOfMatchingCloseAngle(text, open);
        return close > open ? text.Substring(open + 1, close - open - 1) : "";
    }

    /// <summary>
    /// The target type of an explicit cast operator: the last generic argument of target
    /// ("op_Explicit&lt;Foo, int&gt;" gives "int"); "" when target has none.
    /// </summary>
    public static string GetCastTypeName(string target)
    {
        List<string> arguments = CodeTextSearch.SplitTopLevel(GetGenericArguments(target), ',', true);
        return arguments.Count > 0 ? arguments[arguments.Count - 1] : "";
    }

    /// <summary>
    /// Splits a type text: "System.Collections.Generic.Dictionary&lt;K, V&gt;[]" gives typeText
    /// without the array suffix, the type arguments "&lt;K, V&gt;", the name
    /// "System.Collections.Generic.Dictionary", the suffix "[]" (array ranks, '?' and '*'), the
    /// simple name "Dictionary", the qualifier "System.Collections.Generic", the arity 2, whether
    /// it is an array, and whether it is nullable. With keepQualifier false the name has no
    /// qualifier.
    /// </summary>
    public static void Parse(string typeText, bool keepQualifier, out string typeWithoutSuffix, out string typeArguments, out string name, out string suffix, out string simpleName, out string qualifier, out int arity, out bool isArray, out bool isNullable)
    {
        string text = typeText.Trim();
        int suffixStart = text.Length;
        while (suffixStart > 0)
        {
            char c = text[suffixStart - 1];
            if (c == '?' || c == '*' || c == ' ')
            {
                suffixStart--;
            }
            else if (c == ']')
            {
                int open = text.LastIndexOf('[', suffixStart - 1);
                if (open < 0)
                {
                    break;
                }
                suffixStart = open;
            }
            else
            {
                break;
            }
        }
        suffix = text.Substring(suffixStart).Replace(" ", "");
        typeWithoutSuffix = text.Substring(0, suffixStart).TrimEnd();
        isArray = suffix.IndexOf('[') > -1;
        isNullable = suffix.IndexOf('?') > -1;

        int angle = typeWithoutSuffix.IndexOf('<');
        if (angle > -1)
        {
            typeArguments = typeWithoutSuffix.Substring(angle);
            name = typeWithoutSuffix.Substring(0, angle).TrimEnd();
            arity = CodeTextSearch.SplitTopLevel(GetGenericArguments(typeArguments), ',', true).Count;
        }
        else
        {
            typeArguments = "";
            name = typeWithoutSuffix;
            arity = 0;
        }

        int lastDot = name.LastIndexOf('.');
        simpleName = lastDot > -1 ? name.Substring(lastDot + 1) : name;
        qualifier = lastDot > -1 ? name.Substring(0, lastDot) : "";
        if (!keepQualifier)
        {
            name = simpleName;
        }
    }
}

/// <summary>
/// Signature helpers; ParseNumber is the integer written in a text.
/// </summary>
internal static partial class SignatureHelper
{
    /// <summary>
    /// The value of the first run of digits in text ("line 42" gives 42); 0 when it has none.
    /// </summary>
    public static int ParseNumber(string text)
    {
        int start = 0;
        while (start < text.Length && !char.IsDigit(text[start]))
        {
            start++;
        }
        int end = start;
        while (end < text.Length && char.IsDigit(text[end]))
        {
            end++;
        }
        if (end == start || !int.TryParse(text.Substring(start, end - start), out int value))
        {
            return 0;
        }
        return value;
    }
}
