// The library type index: the .NET types read from assemblies (DotNetTypeIndex), answered by
// .NET name, Java name or simple name; and the other names the callers use for it.
global using LibraryTypeKind = TypeKind;

using System.Collections.Generic;
using CSharpToJavaLogic;
using static CSharpToJavaLogic.RecipeCodeScanner;

/// <summary>
/// The library types known to the conversion: every assembly read by a DotNetTypeIndex adds its
/// registered types here. Answers type, delegate, interface and indexer look-ups by qualified
/// .NET name (or simple name), by Java name, and tells the Java wrapper classes.
/// </summary>
internal sealed class _g2489
{
    private static readonly HashSet<string> WrapperClasses = new HashSet<string>
    {
        "Boolean", "Byte", "Character", "Short", "Integer", "Long", "Float", "Double"
    };

    private readonly List<DotNetTypeIndexRuntime> _indexes = new List<DotNetTypeIndexRuntime>();

    public static _g2489 _g2490 { get; } = new _g2489();

    /// <summary>
    /// Adds the types of an assembly read; a later read of the same assembly replaces the earlier.
    /// </summary>
    public void Add(DotNetTypeIndexRuntime index)
    {
        _indexes.RemoveAll(known => known.AssemblyName == index.AssemblyName);
        _indexes.Add(index);
    }

    private IEnumerable<TypeInfo> Types(string name, int arity)
    {
        foreach (DotNetTypeIndexRuntime index in _indexes)
        {
            foreach (TypeInfo type in index.FindTypes(name, arity))
            {
                yield return type;
            }
        }
    }

    private TypeInfo FindTypeInfo(string name, int arity)
    {
        foreach (TypeInfo type in Types(name, arity))
        {
            return type;
        }
        return null;
    }

    /// <summary>The Java name of a library type (its qualified name mapped to Java).</summary>
    private static string JavaNameOf(TypeInfo type) => ConversionsIndex.NetToJavaType(type.FullName);

    private TypeInfo FindTypeInfoByJavaName(string javaName, int arity)
    {
        foreach (DotNetTypeIndexRuntime index in _indexes)
        {
            foreach (TypeInfo type in index.RegisteredTypes)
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
    /// The delegate type with that .NET name (qualified or simple) and arity as a functional
    /// shape, or null.
    /// </summary>
    public DelegateSymbol _g200(string name, int arity)
    {
        foreach (DotNetTypeIndexRuntime index in _indexes)
        {
            RecipeData recipe = index.FindDelegate(name, arity);
            if (recipe != null)
            {
                return recipe;
            }
        }
        return null;
    }
    public DelegateSymbol FindDelegate(string name, int arity) => _g200(name, arity);

    /// <summary>The delegate type whose Java name is javaName, or null.</summary>
    public DelegateSymbol FindDelegateByJavaName(string javaName, int arity)
    {
        TypeInfo type = FindTypeInfoByJavaName(javaName, arity);
        return type != null ? _g200(type.FullName, arity) : null;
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

    /// <summary>The library type with that Java name, named by its Java name; null when unknown.</summary>
    public LibraryType FindJavaType(string javaName, int arity)
    {
        TypeInfo type = FindTypeInfoByJavaName(javaName, arity);
        return type != null ? new LibraryType(JavaNameOf(type), type.TypeKind, type.NumOfTypeParams) : null;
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
    /// name (_g286) and arity (_g285); null when the type is unknown.
    /// </summary>
    public IEnumerable<LibraryType> _g128(string qualifiedName, int arity)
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
    public IReadOnlyList<IndexerInfo> FindIndexers(string name, int arity) => IndexersOf(FindTypeInfo(name, arity));

    /// <summary>The indexers of the library type with that Java name; null when unknown.</summary>
    public IReadOnlyList<IndexerInfo> FindIndexersByJavaName(string javaName, int arity) => IndexersOf(FindTypeInfoByJavaName(javaName, arity));

    private IReadOnlyList<IndexerInfo> IndexersOf(TypeInfo type)
    {
        if (type == null)
        {
            return null;
        }
        foreach (DotNetTypeIndexRuntime index in _indexes)
        {
            foreach (TypeInfo registered in index.RegisteredTypes)
            {
                if (registered == type)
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
        foreach (DotNetTypeIndexRuntime index in _indexes)
        {
            foreach (TypeInfo type in index.RegisteredTypes)
            {
                if (type.FullName == qualifiedName)
                {
                    return true;
                }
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
    public bool TryGetDelegate(string name, int arity, out string typeParameters, out bool returnsValue, out string lambdaParameters, out string signature, out string argumentList)
    {
        DelegateSymbol found = _g200(name, arity);
        typeParameters = found?.TypeParameters ?? "";
        returnsValue = found != null && found.ReturnsValue;
        lambdaParameters = found?.ParameterList ?? "";
        signature = found?.Signature ?? "";
        argumentList = found?.ArgumentList ?? "";
        return found != null;
    }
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
    public int _g285 => Arity;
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
    /// compound assignment or ++/-- set with get's value combined. end moves past the rewrite.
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
        end = start + replacement.Length;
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
                i = LiteralEnd(line, i);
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
/// The library type index as VariableMapping names it.
/// </summary>
internal static class LibraryTypes
{
    public static _g2489 Instance => _g2489._g2490;
}

/// <summary>
/// The library type index as the Java conversion rules name it.
/// </summary>
internal static class JavaLibraryModel
{
    public static _g2489 Instance => _g2489._g2490;
}

/// <summary>
/// The library type index as the symbol table names it.
/// </summary>
internal static class ExternalTypes
{
    public static _g2489 Instance => _g2489._g2490;
}

/// <summary>
/// The library type index as the delegate conversion names it.
/// </summary>
internal static class ProjectTypeInfo
{
    public static _g2489 Instance => _g2489._g2490;
}
