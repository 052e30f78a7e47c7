// The library type index: the .NET types of the assemblies the replacement sets read (each set a
// DotNetTypeIndex), answered by .NET name, Java name or simple name; and the other names the
// callers use for it.
global using LibraryTypeKind = TypeKind;

using System.Collections.Generic;
using CSharpToJavaLogic;
using static ElementAccessScanner;

/// <summary>
/// The library types known to the conversion: the types of the assemblies the replacement sets
/// read (ReplacementSetManager, primary sets first). Answers type, delegate, interface and
/// indexer look-ups by qualified .NET name (or simple name), by Java name, and tells the Java
/// wrapper classes.
/// </summary>
internal sealed class LibraryTypeIndex
{
    private static readonly HashSet<string> WrapperClasses = new HashSet<string>
    {
        "Boolean", "Byte", "Character", "Short", "Integer", "Long", "Float", "Double"
    };

    public static LibraryTypeIndex Current { get; } = new LibraryTypeIndex();

    private static IEnumerable<DotNetTypeIndex> Indexes => ReplacementSetManager.Instance.Sets;

    private static IEnumerable<TypeInfo> Types(string name, int arity)
    {
        foreach (DotNetTypeIndex index in Indexes)
        {
            foreach (TypeInfo type in index.FindTypes(name, arity))
            {
                yield return type;
            }
        }
    }

    private static TypeInfo FindTypeInfo(string name, int arity)
    {
        foreach (TypeInfo type in Types(name, arity))
        {
            return type;
        }
        return null;
    }

    /// <summary>The Java name of a library type (its qualified name mapped to Java).</summary>
    private static string JavaNameOf(TypeInfo type) => ConversionsIndex.NetToJavaType(type.FullName);

    private static TypeInfo FindTypeInfoByJavaName(string javaName, int arity)
    {
        foreach (DotNetTypeIndex index in Indexes)
        {
            foreach (TypeInfo type in index.Types)
            {
                if (type.NumOfTypeParams == arity && (JavaNameOf(type) == javaName || type.FullName == javaName))
                {
                    return type;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The qualified .NET name of the library type written as typeName (simple or qualified):
    /// the first set that knows it once answers; "" when no set does.
    /// </summary>
    public string QualifiedName(string typeName)
    {
        foreach (DotNetTypeIndex index in Indexes)
        {
            string resolved = index.ResolveTypeName(typeName);
            if (resolved.Length > 0)
            {
                return resolved;
            }
        }
        return "";
    }

    /// <summary>
    /// The delegate type with that .NET name (qualified or simple) and arity as a functional
    /// shape, or null.
    /// </summary>
    public DelegateSymbol FindDelegateShape(string name, int arity) => ReplacementSetManager.Instance.FindReplacement(name, arity);
    public DelegateSymbol FindDelegate(string name, int arity) => FindDelegateShape(name, arity);

    /// <summary>The delegate type whose Java name is javaName, or null.</summary>
    public DelegateSymbol FindDelegateByJavaName(string javaName, int arity)
    {
        TypeInfo type = FindTypeInfoByJavaName(javaName, arity);
        return type != null ? FindDelegateShape(type.FullName, arity) : null;
    }

    /// <summary>
    /// The library type with that qualified .NET name (a name without a dot: that simple name),
    /// named by its .NET name; null when unknown.
    /// </summary>
    public LibraryType FindType(string name, int arity)
    {
        TypeInfo type = FindTypeInfo(name, arity);
        return type != null ? new LibraryType(type.FullName, type.TypeKind, type.NumOfTypeParams) : null;
    }

    /// <summary>
    /// The library type with that Java name, named by its Java name; null when unknown. A .NET
    /// name ("System.Nullable") is no Java name: it is null, and the type is found by its .NET name.
    /// </summary>
    public LibraryType FindJavaType(string javaName, int arity)
    {
        TypeInfo type = FindTypeInfoByJavaName(javaName, arity);
        return type != null && type.FullName != javaName ? new LibraryType(JavaNameOf(type), type.TypeKind, type.NumOfTypeParams) : null;
    }

    /// <summary>
    /// The library type with that simple name (the part after the last dot of name), named by
    /// its qualified .NET name; null when unknown.
    /// </summary>
    public LibraryType FindTypeBySimpleName(string name, int arity)
    {
        int lastDot = name.LastIndexOf('.');
        return FindType(lastDot > -1 ? name.Substring(lastDot + 1) : name, arity);
    }

    /// <summary>
    /// The interfaces (inherited ones included) of the library type with that .NET or Java
    /// name; null when the type is unknown.
    /// </summary>
    public IEnumerable<TypeReference> FindInterfaces(string name, int arity)
    {
        TypeInfo type = FindTypeInfo(name, arity) ?? FindTypeInfoByJavaName(name, arity);
        return type?.Interfaces;
    }

    /// <summary>
    /// The interfaces of the library type with that qualified name, each with its qualified
    /// name (_g286) and arity (TypeArgumentCount); null when the type is unknown.
    /// </summary>
    public IEnumerable<LibraryType> FindInterfaceTypes(string qualifiedName, int arity)
    {
        TypeInfo type = FindTypeInfo(qualifiedName, arity);
        if (type == null)
        {
            return null;
        }
        List<LibraryType> interfaces = new List<LibraryType>();
        foreach (TypeReference implemented in type.Interfaces)
        {
            interfaces.Add(new LibraryType(implemented.Name, TypeKind.InterfaceType, implemented.GenericArgCount));
        }
        return interfaces;
    }

    /// <summary>The indexers of the library type with that .NET name; null when unknown.</summary>
    public IReadOnlyList<IndexerInfo> FindIndexers(string name, int arity) => IndexersOf(name, arity, false);

    /// <summary>The indexers of the library type with that Java name; null when unknown.</summary>
    public IReadOnlyList<IndexerInfo> FindIndexersByJavaName(string javaName, int arity) => IndexersOf(javaName, arity, true);

    private static IReadOnlyList<IndexerInfo> IndexersOf(string name, int arity, bool byJavaName)
    {
        foreach (DotNetTypeIndex index in Indexes)
        {
            foreach (TypeInfo type in index.Types)
            {
                if (type.NumOfTypeParams == arity && (byJavaName ? JavaNameOf(type) == name || type.FullName == name : type.FullName == name || (name.IndexOf('.') < 0 && type.Name == name)))
                {
                    return index.FindIndexers(type);
                }
            }
        }
        return null;
    }

    /// <summary>True when a library type (of any arity) has that qualified name.</summary>
    public bool ContainsClass(string qualifiedName)
    {
        foreach (DotNetTypeIndex index in Indexes)
        {
            if (index.Copyright_LorriVik_g2506.ContainsKey(qualifiedName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>True for a Java wrapper class of a primitive type ("Integer", "java.lang.Long").</summary>
    public bool IsWrapperClass(string typeName)
    {
        string name = typeName.StartsWith("java.lang.", System.StringComparison.Ordinal) ? typeName.Substring("java.lang.".Length) : typeName;
        return WrapperClasses.Contains(name);
    }

    /// <summary>
    /// The functional shape of a library delegate type: type parameters, whether invoke returns
    /// a value, lambda parameter list, invoke signature and argument list.
    /// </summary>
    public bool TryGetDelegate(string name, int arity, out string typeParameters, out bool returnsValue, out string lambdaParameters, out string signature, out string argumentList) => ReplacementSetManager.Instance.TryGetReplacement(name, arity, out typeParameters, out returnsValue, out lambdaParameters, out signature, out argumentList);
}

/// <summary>
/// A library type as the look-ups give it: its name (.NET or Java, as asked), kind and arity.
/// </summary>
internal sealed class LibraryType
{
    public LibraryType(string name, TypeKind kind, int arity)
    {
        Name = name;
        Kind = kind;
        Arity = arity;
    }

    public string Name { get; }
    public string Copyright_LorriVik_g286 => Name;
    public TypeKind Kind { get; }
    public int Arity { get; }
    public int TypeArgumentCount => Arity;
}

/// <summary>
/// An indexer of a type (Java get/set methods): its return type, and the rewrite of an element
/// access "expr[i]" into "expr.get(i)" and of "expr[i] = v" into "expr.set(i, v)".
/// </summary>
internal sealed class IndexerInfo
{
    public IndexerInfo(string returnType, bool hasGetter, bool hasSetter)
    {
        ReturnType = returnType;
        HasGetter = hasGetter;
        HasSetter = hasSetter;
    }

    public string ReturnType { get; }
    public bool HasGetter { get; }
    public bool HasSetter { get; }

    /// <summary>
    /// Rewrites the element access that follows expression (written at [start, end) in line):
    /// a read becomes expression.get(args), an assignment expression.set(args, value), a
    /// compound assignment or ++/-- set with get's value combined. end stays after expression, at
    /// the '.' of the call, where the caller's type rules (a map's set as put) read it.
    /// </summary>
    public void Convert(ref string line, string expression, ref int start, ref int end)
    {
        int open = SkipSpaces(line, end);
        if (open >= line.Length || line[open] != '[')
        {
            return;
        }
        int close = MatchingSquare(line, open);
        if (close < 0)
        {
            return;
        }
        string arguments = line.Substring(open + 1, close - open - 1).Trim();
        string getterCall = expression + ".get(" + arguments + ")";
        int next = SkipSpaces(line, close + 1);
        int accessEnd = close + 1;
        string replacement;
        string compound = CompoundOperatorAt(line, next);
        if (StartsWithAt(line, next, "++") || StartsWithAt(line, next, "--"))
        {
            if (!HasGetter || !HasSetter)
            {
                return;
            }
            replacement = expression + ".set(" + arguments + ", " + getterCall + (line[next] == '+' ? " + 1" : " - 1") + ")";
            accessEnd = next + 2;
        }
        else if (compound != null)
        {
            int valueStart = SkipSpaces(line, next + compound.Length + 1);
            int valueEnd = ExpressionEnd(line, valueStart);
            string value = line.Substring(valueStart, valueEnd - valueStart).Trim();
            if (value.Length == 0 || !HasSetter || (compound.Length > 0 && !HasGetter))
            {
                return;
            }
            if (compound.Length == 0)
            {
                replacement = expression + ".set(" + arguments + ", " + value + ")";
            }
            else if (compound == "??")
            {
                replacement = expression + ".set(" + arguments + ", " + getterCall + " != null ? " + getterCall + " : " + value + ")";
            }
            else
            {
                replacement = expression + ".set(" + arguments + ", " + getterCall + " " + compound + " " + Parenthesized(value) + ")";
            }
            accessEnd = valueEnd;
        }
        else
        {
            if (!HasGetter)
            {
                return;
            }
            replacement = getterCall;
        }
        line = line.Substring(0, start) + replacement + line.Substring(accessEnd);
    }

    /// <summary>The ']' closing the '[' at open (literals and nested brackets skipped), or -1.</summary>
    private static int MatchingSquare(string line, int open)
    {
        int depth = 0;
        for (int i = open; i < line.Length; i++)
        {
            char c = line[i];
            if (c == '"' || c == '\'')
            {
                i = BracketMatcher.LiteralEnd(line, i);
            }
            else if (c == '[')
            {
                depth++;
            }
            else if (c == ']')
            {
                depth--;
                if (depth == 0)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}

/// <summary>
/// Reading positions in a line for the element-access rewrite (IndexerInfo): spaces, assignment
/// operators and where an expression ends (string and char literals skipped).
/// </summary>
internal static class ElementAccessScanner
{
    public static int SkipSpaces(string code, int index)
    {
        while (index < code.Length && char.IsWhiteSpace(code[index]))
        {
            index++;
        }
        return index;
    }

    public static bool StartsWithAt(string code, int index, string text)
    {
        return index >= 0 && index + text.Length <= code.Length && string.CompareOrdinal(code, index, text, 0, text.Length) == 0;
    }

    /// <summary>
    /// The assignment operator at index: "" for '=', the operator for a compound assignment
    /// ("+" for "+=", "??" for "??="), null for none ("==" and "=&gt;" are not assignments).
    /// </summary>
    public static string CompoundOperatorAt(string code, int index)
    {
        if (index >= code.Length)
        {
            return null;
        }
        if (code[index] == '=')
        {
            return index + 1 < code.Length && (code[index + 1] == '=' || code[index + 1] == '>') ? null : "";
        }
        foreach (string op in new[] { "<<", ">>", "??", "+", "-", "*", "/", "%", "&", "|", "^" })
        {
            if (StartsWithAt(code, index, op + "=") && !StartsWithAt(code, index, op + "=="))
            {
                return op;
            }
        }
        return null;
    }

    /// <summary>
    /// The end of the expression starting at start: the first ';' or ',' outside brackets, or a
    /// closing bracket that was not opened in it, or the end of the code.
    /// </summary>
    public static int ExpressionEnd(string code, int start)
    {
        int depth = 0;
        for (int i = start; i < code.Length; i++)
        {
            char c = code[i];
            if (c == '"' || c == '\'')
            {
                i = BracketMatcher.LiteralEnd(code, i);
            }
            else if (c == '(' || c == '[' || c == '{')
            {
                depth++;
            }
            else if (c == ')' || c == ']' || c == '}')
            {
                if (depth == 0)
                {
                    return i;
                }
                depth--;
            }
            else if ((c == ';' || c == ',') && depth == 0)
            {
                return i;
            }
        }
        return code.Length;
    }

    /// <summary>The value as it is when it is a plain name or number, else in parentheses.</summary>
    public static string Parenthesized(string value)
    {
        foreach (char c in value)
        {
            if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
            {
                return "(" + value + ")";
            }
        }
        return value;
    }
}

/// <summary>
/// The library type index as VariableMapping names it.
/// </summary>
internal static class LibraryTypes
{
    public static LibraryTypeIndex Instance => LibraryTypeIndex.Current;
}

/// <summary>
/// The library type index as the Java conversion rules name it.
/// </summary>
internal static class JavaLibraryModel
{
    public static LibraryTypeIndex Instance => LibraryTypeIndex.Current;
}

/// <summary>
/// The library type index as the symbol table names it.
/// </summary>
internal static class ExternalTypes
{
    public static LibraryTypeIndex Instance => LibraryTypeIndex.Current;
}

/// <summary>
/// The library type index as the delegate conversion names it.
/// </summary>
internal static class ProjectTypeInfo
{
    public static LibraryTypeIndex Instance => LibraryTypeIndex.Current;
}
