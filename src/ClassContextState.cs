// The class-context state of the main pass: the stack of classes being converted (base of
// CSharpToJavaLogic.ClassContextTracker) and the other names the callers use for it.
global using Copyright_LorriVik_g351 = TypeKind;

using System.Collections.Generic;
using CSharpToJavaLogic;

/// <summary>
/// Base of ClassContextTracker: the stack of classes being converted (innermost on top), with
/// the current class's qualified name, simple name, nesting, type parameters and kind, a scope
/// index per pushed class, and the table of declared type texts that declarations refer to by
/// index.
/// </summary>
internal abstract class ClassContextTrackerBase
{
    /// <summary>
    /// Scope indexes are given out once per pushed class and never reused, also across restored
    /// snapshots.
    /// </summary>
    private static int _lastScopeIndex;

    /// <summary>
    /// The classes being converted; the top is the current class.
    /// </summary>
    protected Stack<Copyright_LorriVik_g696> _classStack = new Stack<Copyright_LorriVik_g696>();

    /// <summary>
    /// Declared type texts recorded by declarations (DeclaredTypeRecord), looked up by index with GetDeclaredType.
    /// Shared with the snapshots taken by Copy.
    /// </summary>
    private List<string> _declaredTypes = new List<string>();

    /// <summary>
    /// When set, naming the namespace of the current class adds no library interfaces.
    /// </summary>
    public bool Copyright_LorriVik_g1821 { get; set; }

    /// <summary>
    /// The project's root namespace ("" when the project has none).
    /// </summary>
    public string RootNamespace { get; set; } = "";

    /// <summary>
    /// When set, attribute arguments are copied without conversion.
    /// </summary>
    public bool SkipAttributeArgumentConversion { get; set; }

    /// <summary>
    /// The type parameters of the method being converted (empty outside generic methods).
    /// </summary>
    public IReadOnlyList<string> MethodTypeParameters { get; set; } = new List<string>();

    /// <summary>
    /// The scope index of the current class (0 before any class is pushed).
    /// </summary>
    public int Copyright_LorriVik_g1841 { get; private set; }
    public int LineNumber => Copyright_LorriVik_g1841;

    /// <summary>
    /// Namespace-qualified name of the current class, e.g. "Ns.Outer.Inner"; "" with no class.
    /// </summary>
    public string QualifiedClassName => _classStack.Count > 0 ? _classStack.Peek().QualifiedName : "";
    public string CurrentQualifiedClassName => QualifiedClassName;
    public string CurrentLine => QualifiedClassName;

    /// <summary>
    /// Simple name of the current class, e.g. "Inner"; "" with no class.
    /// </summary>
    public string GetClassName() => _classStack.Count > 0 ? _classStack.Peek().Name : "";
    public string GetCurrentClassName() => GetClassName();
    public string CurrentTypeName() => GetClassName();
    public string GetEnclosingTypeName() => GetClassName();

    /// <summary>
    /// The class names on the stack from the outermost to the current one, e.g. "Outer.Inner";
    /// it contains a '.' only for a nested class.
    /// </summary>
    public string ClassNesting
    {
        get
        {
            Copyright_LorriVik_g696[] contexts = _classStack.ToArray();
            string nesting = "";
            for (int i = contexts.Length - 1; i >= 0; i--)
            {
                nesting = nesting.Length == 0 ? contexts[i].Name : nesting + "." + contexts[i].Name;
            }
            return nesting;
        }
    }

    /// <summary>
    /// The first base type of the current class without its type arguments ("Base&lt;T&gt;"
    /// gives "Base"); "" when it has none.
    /// </summary>
    public string BaseClassName
    {
        get
        {
            if (_classStack.Count == 0 || _classStack.Peek().BaseTypeNames.Count == 0)
            {
                return "";
            }
            string baseType = _classStack.Peek().BaseTypeNames[0].Trim();
            int angle = baseType.IndexOf('<');
            return angle > -1 ? baseType.Substring(0, angle).TrimEnd() : baseType;
        }
    }

    /// <summary>
    /// The file being converted ("" for a snippet).
    /// </summary>
    public string SourceFile => _g387.Copyright_LorriVik_g391 ?? "";

    /// <summary>
    /// True when no class encloses the declaration being converted (top level), so a type gets
    /// no "static" and a member no default "private".
    /// </summary>
    public bool IsTopLevel => _classStack.Count == 0;

    public bool HasTypeParameters => _classStack.Count > 0 && _classStack.Peek().TypeParameters.Count > 0;

    /// <summary>
    /// The number of type parameters of the current class (0 with no class).
    /// </summary>
    public int ClassTypeParameterCount => _classStack.Count > 0 ? _classStack.Peek().TypeParameters.Count : 0;

    /// <summary>
    /// True when the current class is an interface.
    /// </summary>
    public bool IsInterface => _classStack.Count > 0 && _classStack.Peek().ClassKind == TypeKind.InterfaceType;

    /// <summary>
    /// True when the name is a type parameter of the current class or of a class enclosing it.
    /// </summary>
    public bool IsClassTypeParameter(string name)
    {
        foreach (Copyright_LorriVik_g696 context in _classStack)
        {
            foreach (string typeParameter in context.TypeParameters)
            {
                if (typeParameter == name)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool IsTypeParameter(string name) => IsClassTypeParameter(name);

    /// <summary>
    /// The constraints of the type parameter of the current class or of a class enclosing it
    /// ("where T : A, B" gives "A", "B"); null when it has none.
    /// </summary>
    public List<string> TypeParameterConstraints(string name)
    {
        foreach (Copyright_LorriVik_g696 context in _classStack)
        {
            if (context.TypeParameterConstraints.TryGetValue(name, out List<string> constraints))
            {
                return constraints;
            }
        }
        return null;
    }

    /// <summary>
    /// True when the name is a type parameter of the method being converted.
    /// </summary>
    public bool IsMethodTypeParameter(string name)
    {
        foreach (string typeParameter in MethodTypeParameters)
        {
            if (typeParameter == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Records a declared type text (e.g. "List&lt;int&gt;[]") and returns its index for GetDeclaredType.
    /// </summary>
    public int AddDeclaredType(string typeText)
    {
        _declaredTypes.Add(typeText);
        return _declaredTypes.Count - 1;
    }

    /// <summary>
    /// The declared type text recorded under the index; "" for an index not recorded.
    /// </summary>
    public string GetDeclaredType(int index)
    {
        if (index < 0 || index >= _declaredTypes.Count)
        {
            return "";
        }
        return _declaredTypes[index];
    }
    public string GetSignaturelessName(int index) => GetDeclaredType(index);

    /// <summary>
    /// Finds collectionType followed by two type arguments in code ("Dictionary&lt;K, V&gt;")
    /// and gives the index of the first character of each; false (both -1) when it is not there
    /// with exactly two.
    /// </summary>
    public bool FindKeyValueTypeArguments(string code, string collectionType, out int keyTypeIndex, out int valueTypeIndex)
    {
        keyTypeIndex = -1;
        valueTypeIndex = -1;
        if (!FindTypeArguments(code, collectionType, out List<int> starts, out List<int> ends) || starts.Count != 2)
        {
            return false;
        }
        keyTypeIndex = starts[0];
        valueTypeIndex = starts[1];
        return true;
    }

    /// <summary>
    /// Finds collectionType followed by one type argument in code ("List&lt;T&gt;") and gives the
    /// index of its first character and the index just past it; false (both -1) when it is not
    /// there with exactly one.
    /// </summary>
    public bool ElvaLin_g1836(string code, string collectionType, out int elementTypeIndex, out int elementTypeEndIndex)
    {
        elementTypeIndex = -1;
        elementTypeEndIndex = -1;
        if (!FindTypeArguments(code, collectionType, out List<int> starts, out List<int> ends) || starts.Count != 1)
        {
            return false;
        }
        elementTypeIndex = starts[0];
        elementTypeEndIndex = ends[0];
        return true;
    }

    /// <summary>
    /// The start and end (exclusive, trimmed) of each top-level type argument written after the
    /// first occurrence of typeName as a word in code.
    /// </summary>
    private static bool FindTypeArguments(string code, string typeName, out List<int> starts, out List<int> ends)
    {
        starts = new List<int>();
        ends = new List<int>();
        int nameIndex = CodeTextSearch.IndexOfWholeWord(code, typeName, 0, true);
        if (nameIndex < 0)
        {
            return false;
        }
        int open = nameIndex + typeName.Length;
        while (open < code.Length && code[open] == ' ')
        {
            open++;
        }
        if (open >= code.Length || code[open] != '<')
        {
            return false;
        }
        int close = BracketMatcher.IndexOfMatchingCloseAngle(code, open);
        if (close < 0)
        {
            return false;
        }
        int depth = 0;
        int itemStart = open + 1;
        for (int i = open + 1; i <= close; i++)
        {
            char c = code[i];
            if (c == '<' || c == '(' || c == '[')
            {
                depth++;
            }
            else if ((c == '>' || c == ')' || c == ']') && i < close)
            {
                depth--;
            }
            if ((c == ',' && depth == 0) || i == close)
            {
                int s = itemStart;
                int e = i;
                while (s < e && code[s] == ' ')
                {
                    s++;
                }
                while (e > s && code[e - 1] == ' ')
                {
                    e--;
                }
                starts.Add(s);
                ends.Add(e);
                itemStart = i + 1;
            }
        }
        return true;
    }

    /// <summary>
    /// The current class (named name) is declared in qualifier (a namespace or an outer class):
    /// its qualified name becomes qualifier + "." + name (just name when qualifier is "").
    /// </summary>
    public virtual void Copyright_LorriVik_g706(string name, string qualifier)
    {
        if (_classStack.Count > 0)
        {
            _classStack.Peek().QualifiedName = qualifier.Length > 0 ? qualifier + "." + name : name;
        }
    }

    /// <summary>
    /// After a push: the new class is qualified by the class it is nested in.
    /// </summary>
    protected void QualifyByOuterClass()
    {
        Copyright_LorriVik_g696 current = _classStack.Pop();
        string outer = _classStack.Count > 0 ? _classStack.Peek().QualifiedName : "";
        current.QualifiedName = outer.Length > 0 ? outer + "." + current.Name : current.Name;
        _classStack.Push(current);
    }

    /// <summary>
    /// After a push: the new class gets the next scope index.
    /// </summary>
    protected void Copyright_LorriVik_g1861()
    {
        _lastScopeIndex++;
        Copyright_LorriVik_g1841 = _lastScopeIndex;
        _classStack.Peek().ScopeIndex = _lastScopeIndex;
    }

    /// <summary>
    /// Leaves the current class (at its closing brace); the enclosing class, if any, becomes
    /// current again with its scope index.
    /// </summary>
    public void PopClass()
    {
        if (_classStack.Count > 0)
        {
            _classStack.Pop();
            Copyright_LorriVik_g1841 = _classStack.Count > 0 ? _classStack.Peek().ScopeIndex : 0;
        }
    }

    /// <summary>
    /// Sets the simple name of the current class; "" leaves every class (end of a file).
    /// </summary>
    public void SetClassName(string name)
    {
        if (name.Length == 0)
        {
            _classStack.Clear();
            Copyright_LorriVik_g1841 = 0;
        }
        else if (_classStack.Count > 0)
        {
            _classStack.Peek().Name = name;
        }
    }

    /// <summary>
    /// A snapshot: its own stack of copied class contexts, so later pushes and pops do not
    /// change it.
    /// </summary>
    public ClassContextTrackerBase Copy
    {
        get
        {
            ClassContextTrackerBase clone = (ClassContextTrackerBase)MemberwiseClone();
            Copyright_LorriVik_g696[] contexts = _classStack.ToArray();
            clone._classStack = new Stack<Copyright_LorriVik_g696>();
            for (int i = contexts.Length - 1; i >= 0; i--)
            {
                clone._classStack.Push(contexts[i].Copy);
            }
            return clone;
        }
    }
}

/// <summary>
/// One class on the class-context stack: simple name (Name), qualified name (QualifiedName), type
/// parameters (TypeParameters), kind, base types and type-parameter constraints.
/// </summary>
internal class Copyright_LorriVik_g696
{
    public Copyright_LorriVik_g696(string className, IReadOnlyList<string> typeParameters, Copyright_LorriVik_g351 classKind, IReadOnlyList<string> baseTypeNames, IReadOnlyDictionary<string, List<string>> typeParameterConstraints)
    {
        Name = className;
        QualifiedName = className;
        TypeParameters = typeParameters ?? new List<string>();
        ClassKind = classKind;
        BaseTypeNames = baseTypeNames ?? new List<string>();
        TypeParameterConstraints = typeParameterConstraints ?? new Dictionary<string, List<string>>();
    }

    /// <summary>Simple name of the class.</summary>
    public string Name { get; set; }

    /// <summary>Qualified name of the class (namespace and enclosing classes).</summary>
    public string QualifiedName { get; set; }

    /// <summary>Type parameters of the class.</summary>
    public IReadOnlyList<string> TypeParameters { get; }

    public Copyright_LorriVik_g351 ClassKind { get; }
    public IReadOnlyList<string> BaseTypeNames { get; }
    public IReadOnlyDictionary<string, List<string>> TypeParameterConstraints { get; }

    /// <summary>The scope index the class got when it was pushed.</summary>
    public int ScopeIndex { get; set; }

    public Copyright_LorriVik_g696 Copy => (Copyright_LorriVik_g696)MemberwiseClone();
}

/// <summary>
/// A base type entry of a class (as the class context receives it): the name as written
/// (Name), its qualified name (QualifiedName) and its number of type arguments (TypeArgumentCount). Equal entries
/// have the same three values.
/// </summary>
internal sealed class Copyright_LorriVik_g376
{
    public Copyright_LorriVik_g376(string name, string qualifiedName, int arity)
    {
        Name = name;
        QualifiedName = qualifiedName;
        TypeArgumentCount = arity;
    }

    public string Name { get; }
    public string QualifiedName { get; }
    public int TypeArgumentCount { get; }

    public override bool Equals(object obj)
    {
        Copyright_LorriVik_g376 other = obj as Copyright_LorriVik_g376;
        return other != null && other.Name == Name && other.QualifiedName == QualifiedName && other.TypeArgumentCount == TypeArgumentCount;
    }

    public override int GetHashCode() => System.HashCode.Combine(Name, QualifiedName, TypeArgumentCount);
}

/// <summary>
/// A parsed declaration of a member or type: its name, declared type text, declaration facts
/// (MemberDeclaration) and parameters, static/internal flags, the scope it was declared in, the
/// directive line it came from, and the type-level directive switches.
/// </summary>
internal sealed class TypeDefinition
{
    public TypeDefinition(string name, string declaredType, bool hasAnonymousType, MemberDeclaration info, List<ParameterSymbol> parameters, bool isStatic, bool isInternal, string scope, string directiveLine, bool appliesToNestedTypes, bool autoConvertGetter, bool autoConvertSetter)
    {
        Name = name;
        DeclaredType = declaredType;
        HasAnonymousType = hasAnonymousType;
        Info = info;
        Parameters = parameters;
        IsStaticClass = isStatic;
        IsInternal = isInternal;
        Scope = scope;
        DirectiveLine = directiveLine;
        AppliesToNestedTypes = appliesToNestedTypes;
        AutoConvertGetter = autoConvertGetter;
        AutoConvertSetter = autoConvertSetter;
    }

    public string Name { get; }
    public string DeclarationName => Name;

    /// <summary>The type as declared, e.g. "List&lt;int&gt;[]" or "global::Ns.T".</summary>
    public string DeclaredType { get; }

    /// <summary>The declared type is (or contains) an anonymous type.</summary>
    public bool HasAnonymousType { get; }
    public MemberDeclaration Info { get; }

    /// <summary>The parameters of a method (null for other members).</summary>
    public List<ParameterSymbol> Parameters { get; }

    /// <summary>The member (or type) is static.</summary>
    public bool IsStaticClass { get; }
    public bool Copyright_LorriVik_g261 => IsStaticClass;
    public bool IsInternal { get; }
    public bool IsInternalDeclaration => IsInternal;

    /// <summary>The scope the declaration was made in.</summary>
    public string Scope { get; }
    public string DeclarationScope => Scope;
    public string DirectiveLine { get; }
    public bool AppliesToNestedTypes { get; }
    public bool AutoConvertGetter { get; }
    public bool AutoConvertSetter { get; }

    /// <summary>
    /// Splits the declared type into name, type arguments and array suffix ("List&lt;int&gt;[]"
    /// gives "List", "&lt;int&gt;", "[]"). unresolvable is true when the type must not be
    /// qualified or resolved further: it is anonymous, or written from the global namespace
    /// ("global::", dropped from the name).
    /// </summary>
    public void GetSignatureParts(out string typeName, out string genericArguments, out string arraySuffix, out bool unresolvable)
    {
        string type = DeclaredType.Trim();
        bool globalAlias = type.StartsWith("global::", System.StringComparison.Ordinal);
        if (globalAlias)
        {
            type = type.Substring("global::".Length);
        }
        ExpressionNavigator.SplitTypeName(type, out typeName, out genericArguments, out arraySuffix);
        unresolvable = globalAlias || HasAnonymousType;
    }
    public void Copyright_LorriVik_g276(out string typeName, out string genericArguments, out string arraySuffix, out bool unresolvable) => GetSignatureParts(out typeName, out genericArguments, out arraySuffix, out unresolvable);
}

/// <summary>
/// An item queued on the current class context (ClassContextTracker.AddPendingItems); the
/// code reads no member of it.
/// </summary>
internal sealed class PendingItem
{
}

/// <summary>
/// Base of TypeTrackingRegistry; the code uses no member of it.
/// </summary>
public abstract class TypeTrackingRegistryBase
{
}

/// <summary>
/// Where a variable's declared type is recorded: DeclaredTypeIndex is its index in the class context's
/// table of declared type texts (-1 when none is recorded, or after ClearDeclaredType).
/// </summary>
internal class DeclaredTypeRecord
{
    public DeclaredTypeRecord()
    {
        DeclaredTypeIndex = -1;
    }

    /// <summary>
    /// Records typeName + genericArguments (e.g. "List" + "&lt;int&gt;") in the class context.
    /// </summary>
    public DeclaredTypeRecord(string typeName, string genericArguments)
    {
        DeclaredTypeIndex = ClassContextTracker.Instance.AddDeclaredType(typeName + genericArguments);
    }

    public int DeclaredTypeIndex { get; private set; }
    public int SignaturelessIndex => DeclaredTypeIndex;

    public DeclaredTypeRecord Copy => (DeclaredTypeRecord)MemberwiseClone();

    /// <summary>
    /// Forgets the recorded type once it has been read back.
    /// </summary>
    public void ClearDeclaredType()
    {
        DeclaredTypeIndex = -1;
    }
}

/// <summary>
/// IsRunning: true while the declaration pre-pass runs (Session.IsPreprocessing), when imports and
/// external types are not resolved yet.
/// </summary>
internal static class DeclarationPrePass
{
    public static bool IsRunning => Session.IsPreprocessing;
}

/// <summary>
/// Current is the class-context tracker (ClassContextTracker.Instance).
/// </summary>
internal static class ActiveClassContext
{
    public static ClassContextTracker Current => ClassContextTracker.Instance;
}

/// <summary>
/// The class-context tracker as the symbol table names it.
/// </summary>
internal static class CurrentScope
{
    public static ClassContextTracker Instance => ClassContextTracker.Instance;
}

/// <summary>
/// The class-context tracker as the Java conversion rules name it.
/// </summary>
internal static class ProjectModel
{
    public static ClassContextTracker Instance => ClassContextTracker.Instance;
}

/// <summary>
/// The class-context tracker as the directives and attribute conversion name it.
/// </summary>
internal static class ConversionSession
{
    public static ClassContextTracker Instance => ClassContextTracker.Instance;
}

/// <summary>
/// The class-context tracker as the method-block and field conversion name it.
/// </summary>
internal static class TypeContext
{
    public static ClassContextTracker Current => ClassContextTracker.Instance;
    public static ClassContextTracker Instance => ClassContextTracker.Instance;
}

/// <summary>
/// The class-context tracker as the delegate conversion names it.
/// </summary>
internal static class TypeScope
{
    public static ClassContextTracker Instance => ClassContextTracker.Instance;
}

/// <summary>
/// The simple name of the current class; setting "" leaves every class (end of a file).
/// </summary>
internal static class ClassNameTracker
{
    public static string CurrentClassName
    {
        get => ClassContextTracker.Instance.GetClassName();
        set => ClassContextTracker.Instance.SetClassName(value);
    }
}

/// <summary>
/// Copy: copies of the collections a class context keeps, so a snapshot does not share them.
/// </summary>
internal static class CollectionCopies
{
    /// <summary>A copy of the set, with the given comparer (null: the source's comparer).</summary>
    public static HashSet<T> Copy<T>(this HashSet<T> source, IEqualityComparer<T> comparer)
    {
        return new HashSet<T>(source, comparer ?? source.Comparer);
    }

    /// <summary>A copy of the list, each item passed through copyItem (null: the same items).</summary>
    public static IReadOnlyList<T> Copy<T>(this IReadOnlyList<T> source, System.Func<T, T> copyItem)
    {
        if (source == null)
        {
            return null;
        }
        List<T> copy = new List<T>(source.Count);
        foreach (T item in source)
        {
            copy.Add(copyItem != null ? copyItem(item) : item);
        }
        return copy;
    }
}
