// The type mapping is spelled VariableMapping by the numbered callers, ExtensionConverter by the defined-type
// directives and MethodReplacement by the replacement rules (ReplacementRuleBase.cs).
global using ExtensionConverter = VariableMapping;
// How NextAccess reached the mapping it returns: the existing enum IndexerSource, whose
// GetTypeWithIndexerForIndexerDeclaration member is the element of a generic collection.
global using AccessKind = IndexerSource;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Maps one C# variable type to its Java form and rewrites uses of a variable of that type. The
/// constructor resolves the type, sorts it into the flags below and builds child mappings for array
/// elements, collection elements and indexer results. Convert then walks a line from an
/// expression's span, follows those child mappings through each index or get call, and applies the
/// conversion of the first matching kind.
/// </summary>
internal sealed class VariableMapping
{
    /// <summary>
    /// Built last in the constructor from the final Java type, arguments and suffix. Convert runs
    /// its ConvertUsage for each mapping along an access chain, and a list's element mapping uses
    /// its own converter for add and set arguments.
    /// </summary>
    private readonly ValueConverter _valueConverter;
    /// <summary>
    /// True only when one of the three delegate lookups in the constructor found a signature. The
    /// lookups are exclusive, so at most one of the two signature fields below is set.
    /// </summary>
    private readonly bool _isDelegate;
    private readonly DelegateSignature _userDelegate;
    private readonly DelegateSignature _libraryDelegate;
    /// <summary>
    /// Filled for every non-array type from the Java type and handed to the additional-operator
    /// conversion of primitive-like values.
    /// </summary>
    private readonly string _typeTag = "";
    /// <summary>
    /// Wrapper name for a primitive or numeric wrapper type. A non-empty value selects the cast
    /// step in Convert ahead of the decimal, date and collection branches.
    /// </summary>
    private readonly string _wrapperType = "";
    /// <summary>
    /// Marks a primitive or numeric wrapper. Such types get no indexer lookup and no element
    /// mappings, and are never value types.
    /// </summary>
    private readonly bool _isPrimitiveLike;
    private readonly bool _isNullable;
    /// <summary>
    /// Set when the Nullable's underlying type is primitive, decimal, BigInteger or a numeric
    /// wrapper. Date and UUID arguments are flagged but not unwrapped.
    /// </summary>
    private readonly bool _nullableNeedsUnwrap;
    private readonly bool _nullableIsStruct;
    /// <summary>
    /// Wrapper of the first generic argument, read before UnwrapNullable rewrites the arguments.
    /// Stays null for a Nullable without arguments.
    /// </summary>
    private readonly string _nullableWrapperType;
    /// <summary>
    /// Default value text of the unwrapped argument, or "null" when GetDefaultValue gives an empty
    /// string.
    /// </summary>
    private readonly string _nullableDefaultValue = "";
    private readonly bool _isClass;
    private readonly bool _isField;
    private readonly bool _isConstructor;
    private readonly bool _isObject;
    private readonly bool _isString;
    private readonly bool _isStringBuilder;
    private readonly bool _isThread;
    private readonly bool _isDate;
    private readonly bool _isPrimitive;
    private readonly bool _hasPrimitiveConversion;
    /// <summary>
    /// Filled only when TryGetConversion succeeds, which _hasPrimitiveConversion records.
    /// </summary>
    private readonly PrimitiveConversion _primitiveConversion;
    private readonly bool _isUuid;
    private readonly bool _isCountDownLatch;
    /// <summary>
    /// Looked up only for non-array types. Convert tries these member rules before indexers, and
    /// only for lines that sit in the line list (lineIndex above -1).
    /// </summary>
    private readonly IReadOnlyList<MemberMapping> _memberMappings;
    /// <summary>
    /// Count of '[' characters in the normalized suffix, so "[][]" gives 2. NextAccess yields the
    /// element only when one access covers this many dimensions.
    /// </summary>
    private readonly int _arrayRank;
    /// <summary>
    /// Counted from the Java arguments before ResolveTypes runs, because every library and user
    /// lookup there takes it. Stays 0 for a type without arguments.
    /// </summary>
    private readonly int _genericArgCount;
    /// <summary>
    /// The flags from here on are not readonly because SetLibraryFlags and CreateElementMappings
    /// set them from methods, where the language forbids assigning readonly fields. Flags only ever
    /// become true, so base types, constraints and interfaces add to each other.
    /// </summary>
    private bool _isGenericCollection;
    private bool _isHashtable;
    private bool _isHashMap;
    private bool _isReadOnlyHashMap;
    private bool _isMap;
    private bool _isConcurrentHashMap;
    private bool _isTreeMap;
    /// <summary>
    /// Null until InsertBufferedReader finds a ReadLine call for a file reader. ConvertInput
    /// receives it for input streams.
    /// </summary>
    private string _bufferedReaderName;
    /// <summary>
    /// When several explicit-cast overloads are found, the last one scanned is kept.
    /// </summary>
    private OperatorOverload _explicitCastOperator;
    private bool _isList;
    private bool _isReadOnlyList;
    private bool _isIterable;
    private bool _isHashSet;
    private bool _isMapEntry;
    private bool _isLinkedList;
    private bool _isRandom;
    private bool _isStack;
    private bool _isTreeSet;
    private bool _isCollection;
    private bool _isSet;
    private bool _isAbstractList;
    private bool _isException;
    private bool _isBitSet;
    private bool _isFile;
    private bool _isComparator;
    private bool _isComparable;
    private bool _isCloseable;
    /// <summary>
    /// Mapping of a generic collection's first type argument, with no declaration and no stream
    /// kind.
    /// </summary>
    private VariableMapping _elementMapping;
    /// <summary>
    /// Mapping of a map's value type or of the first indexer's return type. NextAccess follows it
    /// only through ".get(".
    /// </summary>
    private VariableMapping _indexerMapping;
    /// <summary>
    /// Shared by every instance. While a type's indexer returns that same type, the nested mapping
    /// sees it set and skips building its own indexer mapping, which would otherwise recurse
    /// without end. It is cleared in a finally block, so a thrown constructor does not leave it
    /// set.
    /// </summary>
    private static bool _creatingIndexerMapping;
    public bool IsEnum { get; }
    public bool IsFrameworkType { get; }
    public bool IsDecimal { get; }
    public bool IsBigInteger { get; }
    public bool IsPredicate { get; }
    public bool IsIterator { get; }
    /// <summary>
    /// Left false unless the type is a library struct reached by its Java library name, or a user
    /// value type.
    /// </summary>
    public bool IsValueType { get; }
    public BasicType PrimitiveKind { get; }
    public StreamType StreamKind { get; }
    public IReadOnlyList<IndexerInfo> Indexers { get; }
    public string CSharpType { get; private set; } = "";
    public string CSharpGenericArguments { get; private set; } = "";
    /// <summary>
    /// True when any indexer was found. CreateElementMappings also forces it true for a generic
    /// collection.
    /// </summary>
    public bool HasIndexer { get; private set; }
    public DeclarationInfo Declaration { get; }
    public string ArraySuffix { get; } = "";
    public string JavaType { get; private set; } = "";
    public string JavaGenericArguments { get; private set; } = "";
    public bool HasIncrementOperator { get; private set; }
    public bool HasDecrementOperator { get; private set; }
    /// <summary>
    /// Built only for array types: the same type with no suffix, so it carries the classification
    /// that array mappings skip.
    /// </summary>
    public VariableMapping ArrayElementMapping { get; }
    /// <summary>
    /// The steps run in a fixed order: a custom mapping, then generic arguments and array suffix,
    /// then name resolution (which can replace CSharpType), then the Java type. For non-arrays the
    /// classification chain, indexers, element mappings and value-type test follow, and last come
    /// the value converter and the array element mapping. Moving the Java type ahead of
    /// ResolveTypes would convert a name before an alias or user type has replaced it.
    /// </summary>
    public VariableMapping(string csharpType, string csharpGenericArguments, string arraySuffix, DeclarationInfo declaration, bool isFrameworkType, StreamType streamType)
    {
        IsFrameworkType = isFrameworkType;
        // A custom mapping overrides only the parts it returns non-empty. It also skips name
        // resolution and Java type conversion below, and drops any stream kind.
        bool isCustomMapped = CustomTypeMappings.TryMap(csharpType, csharpGenericArguments, out string customJavaType, out string customGenericArguments);
        if (isCustomMapped)
        {
            if (customJavaType.Length > 0)
                JavaType = customJavaType;
            if (customGenericArguments.Length > 0)
                JavaGenericArguments = customGenericArguments;
            streamType = StreamType.None;
        }
        CSharpType = csharpType;
        CSharpGenericArguments = csharpGenericArguments;
        Declaration = declaration;
        // Custom mapped types keep the arguments the custom table gave. The count is taken from
        // the Java arguments in either case.
        if (csharpGenericArguments.Length > 0)
        {
            if (!isCustomMapped)
            {
                var convertedArguments = CSharpGenericArguments;
                GenericArgumentConverter.Convert(ref convertedArguments);
                JavaGenericArguments = convertedArguments;
            }
            _genericArgCount = GenericArgumentParser.Count(JavaGenericArguments);
        }
        // The suffix is normalized before its '[' characters are counted. An empty suffix leaves
        // the rank at 0.
        if (arraySuffix.Length > 0)
        {
            var convertedSuffix = arraySuffix;
            ConversionHelpers.NormalizeArraySuffix(ref convertedSuffix);
            ArraySuffix = convertedSuffix;
            _arrayRank = TextHelper.CountChar(ArraySuffix, '[');
        }
        UserType userType = null;
        LibraryType libraryType = null;
        string dotNetTypeName = "", javaLibraryTypeName = "";
        // Skipped for custom mapped types, which therefore keep null types and empty names and are
        // not looked up as user or library types.
        if (!isCustomMapped)
        {
            ResolveTypes(isFrameworkType, out userType, out libraryType, out dotNetTypeName, out javaLibraryTypeName);
        }
        // Only user types have a base type here; it feeds the member mapping lookup and
        // CollectTypeFlags.
        TypeReference baseType = userType?.BaseType;
        StreamKind = streamType;
        // Runs after ResolveTypes because that call may rewrite CSharpType to a user type's name
        // or an alias target.
        if (!isCustomMapped)
        {
            if (streamType != StreamType.None)
                JavaType = StreamConversions.GetJavaType(streamType);
            else
                JavaType = TypeNames.ToJava(CSharpType);
        }
        // Arrays skip all classification, member mappings, indexers and the value-type test. The
        // mapping built for ArrayElementMapping gets them instead.
        if (ArraySuffix.Length == 0)
        {
            // User types, generic types and Java names ending in '>' or ']' get no basic type.
            // Otherwise a .NET name, when ResolveTypes found one, takes precedence over the Java
            // name.
            BasicType basicType;
            if (userType is not null)
                basicType = BasicType.None;
            else if (ArraySuffix.Length > 0 || JavaGenericArguments.Length > 0)
                basicType = BasicType.None;
            else if (JavaType.EndsWith('>') || JavaType.EndsWith(']'))
                basicType = BasicType.None;
            else if (dotNetTypeName.Length > 0)
                basicType = BasicTypes.FromDotNetName(dotNetTypeName);
            else
                basicType = BasicTypes.FromJavaName(JavaType);
            _memberMappings = MemberMappings.Find(CSharpType, CSharpGenericArguments, baseType);
            _typeTag = Copyright_LorriVik_g1136.GetPrimitiveFullyQualifiedName(JavaType);
            // Stream types skip this chain but still reach the indexer lookup and the value-type
            // test below.
            if (StreamKind == StreamType.None)
            {
                // The branches are first-match, so their order decides the kind. A primitive never
                // reaches the Nullable branch, and a type matching none falls to the delegate and
                // library-flag lookup at the end.
                if (BasicTypes.IsPrimitive(basicType))
                {
                    _isPrimitive = true;
                    PrimitiveKind = basicType;
                    _hasPrimitiveConversion = PrimitiveTypes.TryGetConversion(basicType, out _primitiveConversion);
                    _isPrimitiveLike = true;
                    _wrapperType = PrimitiveTypes.GetWrapperType(JavaType);
                }
                else if (BasicTypes.IsNumericWrapper(JavaType))
                {
                    _isPrimitiveLike = true;
                    _wrapperType = PrimitiveTypes.GetWrapperType(JavaType);
                }
                else if (basicType == BasicType.Decimal)
                {
                    IsDecimal = true;
                }
                else if (libraryType is not null && libraryType.Kind == LibraryTypeKind.EnumType)
                {
                    IsEnum = true;
                }
                else if (userType is not null && userType.Kind == LibraryTypeKind.EnumType)
                {
                    IsEnum = true;
                }
                else if (JavaType == "java.util.Iterator" || TextUtil.StartsWith(JavaType, "java.util.Iterator<"))
                {
                    IsIterator = true;
                }
                else if (JavaType == "java.lang.Class")
                {
                    _isClass = true;
                }
                else if (JavaType == "java.lang.reflect.Field")
                {
                    _isField = true;
                }
                else if (JavaType == "java.lang.reflect.Constructor")
                {
                    _isConstructor = true;
                }
                else if (JavaType == "StringBuilder" || JavaType == "java.lang.StringBuilder")
                {
                    _isStringBuilder = true;
                }
                else if (JavaType == "java.math.BigInteger")
                {
                    IsBigInteger = true;
                }
                else if (dotNetTypeName.Length > 0 && dotNetTypeName == "System.Nullable")
                {
                    // Traced for a Nullable with one argument: the wrapper comes from that
                    // argument as given, and UnwrapNullable then rewrites the arguments. The
                    // default value and the classification come from the first argument after the
                    // rewrite.
                    _isNullable = true;
                    if (JavaGenericArguments.Length > 0)
                    {
                        var underlyingType = GenericArgumentParser.First(JavaGenericArguments);
                        _nullableWrapperType = PrimitiveTypes.GetWrapperType(underlyingType);
                        var unwrappedArguments = JavaGenericArguments;
                        PrimitiveTypes.UnwrapNullable(ref unwrappedArguments);
                        JavaGenericArguments = unwrappedArguments;
                        var unwrappedType = GenericArgumentParser.First(JavaGenericArguments);
                        _nullableDefaultValue = PrimitiveTypes.GetDefaultValue(unwrappedType);
                        if (_nullableDefaultValue.Length == 0)
                        {
                            _nullableDefaultValue = "null";
                        }
                        // The underlying kind decides what the Nullable conversion in Convert must
                        // do. Primitive, decimal, BigInteger and numeric wrappers need unwrapping;
                        // struct types get a struct flag; dates and UUIDs get only their own flag.
                        var underlyingBasicType = BasicTypes.FromJavaName(unwrappedType);
                        _isPrimitive = BasicTypes.IsPrimitive(underlyingBasicType);
                        if (_isPrimitive)
                        {
                            PrimitiveKind = underlyingBasicType;
                            _nullableNeedsUnwrap = true;
                        }
                        else if (underlyingBasicType == BasicType.Decimal)
                        {
                            IsDecimal = true;
                            _nullableNeedsUnwrap = true;
                        }
                        else if (underlyingBasicType == BasicType.Date)
                        {
                            _isDate = true;
                        }
                        else if (underlyingType == "java.math.BigInteger")
                        {
                            IsBigInteger = true;
                            _nullableNeedsUnwrap = true;
                        }
                        else if (underlyingType == "java.util.UUID")
                        {
                            _isUuid = true;
                        }
                        else if (BasicTypes.IsNumericWrapper(underlyingType))
                        {
                            _nullableNeedsUnwrap = true;
                        }
                        else if (StructTypes.IsStruct(underlyingType))
                        {
                            _nullableIsStruct = true;
                        }
                    }
                }
                else if (basicType == BasicType.Object)
                {
                    _isObject = true;
                }
                else if (basicType == BasicType.String)
                {
                    _isString = true;
                }
                else if (basicType == BasicType.Date)
                {
                    _isDate = true;
                }
                else if (JavaType == "Thread" || JavaType == "java.lang.Thread")
                {
                    _isThread = true;
                }
                else if (JavaType == "java.util.UUID")
                {
                    _isUuid = true;
                }
                else if (JavaType == "java.util.concurrent.CountDownLatch")
                {
                    _isCountDownLatch = true;
                }
                else if (JavaType == "java.util.function.Predicate")
                {
                    IsPredicate = true;
                }
                else
                {
                    // The delegate lookup matches how ResolveTypes resolved the name: by .NET
                    // name, by Java library name, or else as a user type by its C# name.
                    if (dotNetTypeName.Length > 0)
                    {
                        _libraryDelegate = LibraryTypes.Instance.FindDelegate(dotNetTypeName, _genericArgCount);
                        _isDelegate = _libraryDelegate != null;
                    }
                    else if (javaLibraryTypeName.Length > 0)
                    {
                        _libraryDelegate = LibraryTypes.Instance.FindDelegateByJavaName(javaLibraryTypeName, _genericArgCount);
                        _isDelegate = _libraryDelegate != null;
                    }
                    else
                    {
                        _userDelegate = UserTypes.Instance.FindDelegate(CSharpType, _genericArgCount);
                        _isDelegate = _userDelegate != null;
                    }
                    // A type that is not a delegate collects flags from its own Java name, then
                    // from each type-parameter constraint. Names that are neither .NET-resolved
                    // nor under "java." then add flags from their base types and interfaces.
                    if (!_isDelegate)
                    {
                        SetLibraryFlags(JavaType, _genericArgCount);
                        // A constrained type parameter of the class gets the flags of its constraints
                        // (T with "where T : IComparable<T>" is comparable); its type text stays T.
                        foreach (string constraint in CurrentScope.Instance.TypeParameterConstraints(CSharpType) ?? new List<string>())
                        {
                            // The constraint text is split so that its own argument count, not
                            // this type's, is used in the lookup.
                            TypeNames.SplitTypeArguments(constraint.Trim(), out string constraintName, out string constraintArguments);
                            SetLibraryFlags(TypeNames.ToJava(constraintName), GenericArgumentParser.Count(constraintArguments));
                        }
                        if (dotNetTypeName.Length == 0 && !TextUtil.StartsWith(JavaType, "java."))
                        {
                            CollectTypeFlags(baseType, JavaType, _genericArgCount, userType is not null);
                        }
                    }
                }
            }
            // Indexers are looked up by the same name that resolved the type. When none of the
            // three sources applies, Indexers stays null and HasIndexer false, though
            // CreateElementMappings may still set HasIndexer for a generic collection.
            if (!_isPrimitiveLike && !_isString && !_isDelegate && !IsEnum && !_isNullable)
            {
                if (dotNetTypeName.Length > 0)
                    Indexers = LibraryTypes.Instance.FindIndexers(dotNetTypeName, _genericArgCount);
                else if (javaLibraryTypeName.Length > 0)
                    Indexers = LibraryTypes.Instance.FindIndexersByJavaName(javaLibraryTypeName, _genericArgCount);
                else if (userType is not null)
                    Indexers = UserTypes.Instance.FindIndexers(userType.Name, _genericArgCount);
                HasIndexer = Indexers is not null && Indexers.Count > 0;
                CreateElementMappings(isFrameworkType);
            }
            // The first matching rule wins. Primitives, wrappers, enums, delegates and immutable
            // Java types are never value types, and a library struct counts only when it was found
            // by its Java library name. Other types ask the user type table, and anything else
            // keeps the default false.
            if (_isPrimitive || _isPrimitiveLike || IsEnum || _isDelegate || BasicTypes.IsImmutable(JavaType))
            {
                IsValueType = false;
            }
            else if (libraryType is not null && libraryType.Kind == LibraryTypeKind.DotNetStructType)
            {
                if (javaLibraryTypeName.Length > 0)
                {
                    IsValueType = true;
                }
                else
                {
                    IsValueType = false;
                }
            }
            else if (UserTypes.Instance.IsValueType(JavaType))
            {
                IsValueType = true;
            }
        }
        // Built after the Nullable branch, so it sees the unwrapped generic arguments rather than
        // the ones given to the constructor.
        _valueConverter = new ValueConverter(JavaType, JavaGenericArguments, ArraySuffix);
        if (ArraySuffix.Length > 0)
        {
            // The element keeps the type, arguments, declaration and stream kind but drops the
            // whole suffix, so for int[][] it maps int. This matches NextAccess, which returns it
            // only for an access covering every dimension. The empty suffix ends the recursion
            // after one level.
            ArrayElementMapping = new VariableMapping(CSharpType, CSharpGenericArguments, "", Declaration, isFrameworkType, StreamKind);
        }
    }
    /// <summary>
    /// Strings, arrays and types with an indexer, generic collections included, count as indexable.
    /// </summary>
    public bool IsIndexable => _isString || ArraySuffix.Length > 0 || HasIndexer;
    // Other spellings of the members above, as the numbered callers and the defined-type
    // directives (ExtensionConverter) read them.
    public string CSharpTypeName => CSharpType;
    public string SignatureName => CSharpType;
    public string CSharpTypeArguments => CSharpGenericArguments;
    public string ReturnType => CSharpGenericArguments;
    public string ArraySuffixText => ArraySuffix;
    public string JavaTypeName => JavaType;
    public string AccessThenMethodness => ArraySuffix;
    public DeclarationInfo SourceDeclaration => Declaration;
    public DeclarationInfo Signature => Declaration;
    public StreamType Copyright_LorriVik_g2761 => StreamKind;
    public bool TryGetDelegateSignature(out DelegateSignature signature) => TryGetDelegate(out signature);
    /// <summary>
    /// The clone method of a struct (JavaConversionHelper.AppendCloneMethod) clones a field when
    /// its type is itself copied by value.
    /// </summary>
    public bool IsClass => IsValueType;
    /// <summary>
    /// Both entry points pass every argument through to Convert unchanged.
    /// </summary>
    public static void ConvertVariableUsage(VariableMapping mapping, ref string line, bool isTarget, string scope, ref int start, ref int end, bool copyStruct, List<string> lines, ref int lineIndex, StringBuilder output, out bool linesInserted, ConversionContext context) => Convert(mapping, ref line, isTarget, scope, ref start, ref end, copyStruct, lines, ref lineIndex, output, out linesInserted, context);
    public static void Apply(VariableMapping mapping, ref string line, bool isTarget, string scope, ref int start, ref int end, bool copyStruct, List<string> lines, ref int lineIndex, StringBuilder output, out bool linesInserted, ConversionContext context) => Convert(mapping, ref line, isTarget, scope, ref start, ref end, copyStruct, lines, ref lineIndex, output, out linesInserted, context);
    /// <summary>
    /// Tries the sources in order: a framework type by its given name; otherwise a known basic .NET
    /// name, then a user type, then a Java library name, then a library simple name. At most one of
    /// the two name outputs is set, and userType is only set by the user type lookup.
    /// </summary>
    void ResolveTypes(bool isFrameworkType, out UserType userType, out LibraryType libraryType, out string dotNetTypeName, out string javaTypeName)
    {
        userType = null;
        libraryType = null;
        dotNetTypeName = "";
        javaTypeName = "";
        var typeName = CSharpType;
        if (isFrameworkType)
        {
            dotNetTypeName = typeName;
            libraryType = LibraryTypes.Instance.FindType(dotNetTypeName, _genericArgCount);
        }
        else
        {
            var knownName = BasicTypes.GetDotNetName(typeName);
            if (knownName.Length > 0)
            {
                dotNetTypeName = knownName;
                libraryType = LibraryTypes.Instance.FindType(dotNetTypeName, _genericArgCount);
            }
            else if (!UserTypes.Instance.TryFindType(typeName, _genericArgCount, out userType))
            {
                // The Java library lookup fills javaTypeName, while the simple-name fallback fills
                // dotNetTypeName. The constructor later uses whichever is set to choose its .NET
                // or Java delegate and indexer lookups.
                libraryType = LibraryTypes.Instance.FindJavaType(typeName, _genericArgCount);
                if (libraryType is not null)
                {
                    javaTypeName = libraryType.Name;
                }
                else
                {
                    libraryType = LibraryTypes.Instance.FindTypeBySimpleName(typeName, _genericArgCount);
                    if (libraryType is not null)
                    {
                        dotNetTypeName = libraryType.Name;
                    }
                }
            }
        }

        // A user type replaces CSharpType with its own Name. Only a name found nowhere is tried as
        // a file alias.
        if (!isFrameworkType)
        {
            if (userType is not null)
            {
                CSharpType = userType.Name;
                return;
            }
            if (dotNetTypeName.Length == 0 && javaTypeName.Length == 0)
            {
                TryResolveAlias();
            }
        }
    }
    /// <summary>
    /// Replaces CSharpType with the target of a file alias, and takes the alias's arguments only
    /// when it has some. An alias whose first generic argument is the alias name itself is
    /// rejected, so for "Node" aliased to "Wrapper&lt;Node&gt;" nothing changes.
    /// </summary>
    bool TryResolveAlias()
    {
        var aliasTarget = FileContext.Instance.ResolveAlias(CSharpType);
        if (aliasTarget.Length > 0)
        {
            GenericTypes.Split(aliasTarget, out string typeName, out string genericArguments, out string _);
            if (genericArguments.Length == 0 || CSharpType != GenericArgumentParser.First(genericArguments))
            {
                CSharpType = typeName;
                if (genericArguments.Length > 0)
                {
                    CSharpGenericArguments = genericArguments;
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Adds a BufferedReader declaration after a FileReader's declaration when a later line, from
    /// lineIndex + 1 on, calls ReadLine on the variable. It records the new name for ConvertInput;
    /// for variable "r" the inserted line declares "rBufferedReader" wrapping "r".
    /// </summary>
    public void InsertBufferedReader(string line, string variableName, List<string> lines, int lineIndex)
    {
        int foundIndex;
        if (StreamKind == StreamType.FileReader && LineSearch.TryFind(lines, variableName + ".ReadLine()", lineIndex + 1, false, false, out foundIndex, "", false))
        {
            _bufferedReaderName = variableName + "BufferedReader";
            // A reader declared in a block header (using, now try) gets it first in the block.
            if (lines.Count > lineIndex + 2 && lines[lineIndex + 1].Trim() == "{")
            {
                // Traced with lineIndex 5 and lines[6] "{": lineIndex becomes 6, the indentation
                // comes from lines[7], and the declaration is inserted at 7, first inside the
                // block. The count check above makes lines[7] exist. lineIndex is a copy, so the
                // caller's index is unchanged.
                lineIndex++;
                line = lines[lineIndex + 1];
            }
            lines.Insert(lineIndex + 1, TextHelper.GetIndentation(line) + "java.io.BufferedReader " + _bufferedReaderName + " = new java.io.BufferedReader(" + variableName + ");");
        }
    }
    /// <summary>
    /// The disposal step of a declaration (FieldStatementConversion) is the BufferedReader a file
    /// reader gets.
    /// </summary>
    public void AddCorrespondingDisposeStatement(string line, string variableName, List<string> lines, int lineIndex) => InsertBufferedReader(line, variableName, lines, lineIndex);
    /// <summary>
    /// A user delegate signature is preferred over a library one. A mapping that is not a delegate
    /// gives false with a null signature.
    /// </summary>
    public bool TryGetDelegate(out DelegateSignature signature)
    {
        if (_isDelegate)
        {
            if (_userDelegate is not null)
            {
                signature = _userDelegate;
                return true;
            }
            if (_libraryDelegate is not null)
            {
                signature = _libraryDelegate;
                return true;
            }
            signature = null;
            return false;
        }
        else
        {
            signature = null;
            return false;
        }
    }
    /// <summary>
    /// Adds flags from a base type and its ancestors, and from implemented interfaces. A user base
    /// type is walked up its base chain by recursion, each level adding the flags of every
    /// collected ancestor, while a library base adds its library interfaces. Then a user type adds
    /// its collected interfaces plus their library interfaces, and any other non-System, non-java
    /// type adds its library interfaces.
    /// </summary>
    void CollectTypeFlags(TypeReference baseType, string javaType, int genericArgCount, bool isUserType)
    {
        if (baseType is not null)
        {
            var baseJavaType = TypeNames.ToJava(baseType.Name);
            SetLibraryFlags(baseJavaType, baseType.GenericArgCount);
            // Base types already under System or java need no ancestor walk; their own flags were
            // set just above.
            if (!TextUtil.StartsWith(baseJavaType, "System.") && !TextUtil.StartsWith(baseJavaType, "java."))
            {
                UserType baseUserType = null;
                if (UserTypes.Instance.TryFindType(baseType.Name, baseType.GenericArgCount, out baseUserType))
                {
                    var ancestors = new HashSet<TypeReference>();
                    UserTypes.Instance.CollectBaseTypes(baseUserType.Name, baseUserType.GenericArgCount, ancestors);
                    foreach (var ancestor in ancestors)
                    {
                        var ancestorJavaType = TypeNames.ToJava(ancestor.Name);
                        SetLibraryFlags(ancestorJavaType, ancestor.GenericArgCount);
                    }
                    // Cancellation is checked before each step up the base chain, so a long
                    // hierarchy stops early.
                    if (AppCore.IsCancelled) return;
                    CollectTypeFlags(baseUserType.BaseType, baseUserType.Name, baseUserType.GenericArgCount, true);
                }
                else
                {
                    var baseInterfaces = LibraryTypes.Instance.FindInterfaces(baseType.Name, baseType.GenericArgCount);
                    if (baseInterfaces is not null)
                    {
                        foreach (var baseInterface in baseInterfaces)
                        {
                            var interfaceJavaType = TypeNames.ToJava(baseInterface.Name);
                            SetLibraryFlags(interfaceJavaType, baseInterface.GenericArgCount);
                        }
                    }
                }
            }
        }
        if (isUserType)
        {
            var implementedTypes = new HashSet<TypeReference>();
            UserTypes.Instance.CollectInterfaces(javaType, genericArgCount, implementedTypes);
            foreach (var implementedType in implementedTypes)
            {
                var implementedJavaType = TypeNames.ToJava(implementedType.Name);
                SetLibraryFlags(implementedJavaType, implementedType.GenericArgCount);
                // Interfaces already under System or java are not searched for further library
                // interfaces.
                if (!TextUtil.StartsWith(implementedJavaType, "System.") && !TextUtil.StartsWith(implementedJavaType, "java."))
                {
                    var inheritedInterfaces = LibraryTypes.Instance.FindInterfaces(implementedJavaType, implementedType.GenericArgCount);
                    if (inheritedInterfaces is not null)
                    {
                        foreach (var inheritedInterface in inheritedInterfaces)
                        {
                            var inheritedJavaType = TypeNames.ToJava(inheritedInterface.Name);
                            SetLibraryFlags(inheritedJavaType, inheritedInterface.GenericArgCount);
                        }
                    }
                }
            }
        }
        else if (!TextUtil.StartsWith(javaType, "System.") && !TextUtil.StartsWith(javaType, "java."))
        {
            var interfaces = LibraryTypes.Instance.FindInterfaces(javaType, genericArgCount);
            if (interfaces is not null)
            {
                foreach (var implementedInterface in interfaces)
                {
                    var interfaceJavaType = TypeNames.ToJava(implementedInterface.Name);
                    SetLibraryFlags(interfaceJavaType, implementedInterface.GenericArgCount);
                }
            }
        }
    }
    /// <summary>
    /// Matches the Java name exactly, so "java.util.List" sets the list flag but
    /// "java.util.List&lt;T&gt;" matches nothing, and names ending in "_readonly" are separate
    /// cases. Each case only sets a flag, so repeated calls for base types and constraints
    /// accumulate flags.
    /// </summary>
    void SetLibraryFlags(string javaType, int genericArgCount)
    {
        switch (javaType)
        {
            case "java.util.BitSet":
                _isBitSet = true;
                break;
            case "java.util.ArrayList":
            case "java.util.List":
                _isList = true;
                break;
            case "java.util.ArrayList_readonly":
                _isReadOnlyList = true;
                break;
            case "java.lang.Iterable":
                _isIterable = true;
                break;
            case "java.util.HashSet":
                _isHashSet = true;
                break;
            case "java.util.Hashtable":
                _isHashtable = true;
                break;
            case "java.util.HashMap":
                _isHashMap = true;
                break;
            case "java.util.HashMap_readonly":
                _isReadOnlyHashMap = true;
                break;
            case "java.util.Map":
                _isMap = true;
                break;
            case "java.util.Map.Entry":
                _isMapEntry = true;
                break;
            case "java.util.concurrent.ConcurrentHashMap":
                _isConcurrentHashMap = true;
                break;
            case "java.util.LinkedList":
                _isLinkedList = true;
                break;
            case "java.util.Random":
                _isRandom = true;
                break;
            case "java.util.Stack":
                _isStack = true;
                break;
            case "java.util.TreeSet":
                _isTreeSet = true;
                break;
            case "java.util.TreeMap":
                _isTreeMap = true;
                break;
            case "java.util.Collection":
                _isCollection = true;
                break;
            case "java.util.Set":
                _isSet = true;
                break;
            case "java.util.AbstractList":
                _isAbstractList = true;
                break;
            case "java.io.File":
                _isFile = true;
                break;
            case "java.util.Comparator":
                _isComparator = true;
                break;
            case "java.lang.Comparable":
                _isComparable = true;
                break;
            case "java.io.Closeable":
                _isCloseable = true;
                break;
            default:
                // Any name ending in "Exception", such as "java.io.IOException", is flagged and
                // skips the operator lookup. Other names collect explicit cast, increment and
                // decrement overloads.
                if (TextUtil.EndsWith(javaType, "Exception"))
                {
                    _isException = true;
                    break;
                }
                var overloads = OperatorOverloads.Find(javaType, genericArgCount);
                if (overloads is not null)
                {
                    foreach (var overload in overloads)
                    {
                        if (overload.Kind == OperatorKind.OpExplicitCast)
                        {
                            _explicitCastOperator = overload;
                        }
                        else if (overload.Kind == OperatorKind.OpIncrement)
                        {
                            HasIncrementOperator = true;
                        }
                        else if (overload.Kind == OperatorKind.OpDecrement)
                        {
                            HasDecrementOperator = true;
                        }
                    }
                }
                break;
        }
    }
    public bool ElementHasIndexer => _elementMapping is not null && _elementMapping.HasIndexer;
    public bool ElementIsEnum => _elementMapping is not null && _elementMapping.IsEnum;
    /// <summary>
    /// Returns the indexer mapping's type, or with nested the indexer mapping of that mapping,
    /// falling back to one level when there is no second. useCSharpNames picks C# or Java names,
    /// and the suffix is always empty here.
    /// </summary>
    public bool TryGetIndexerType(bool nested, bool useCSharpNames, out string typeName, out string genericArguments, out string arraySuffix)
    {
        if (_indexerMapping is not null)
        {
            if (useCSharpNames)
            {
                if (nested && _indexerMapping._indexerMapping is not null)
                {
                    typeName = _indexerMapping._indexerMapping.CSharpType;
                    genericArguments = _indexerMapping._indexerMapping.CSharpGenericArguments;
                    arraySuffix = "";
                }
                else
                {
                    typeName = _indexerMapping.CSharpType;
                    genericArguments = _indexerMapping.CSharpGenericArguments;
                    arraySuffix = "";
                }
            }
            else if (nested && _indexerMapping._indexerMapping is not null)
            {
                typeName = _indexerMapping._indexerMapping.JavaType;
                genericArguments = _indexerMapping._indexerMapping.JavaGenericArguments;
                arraySuffix = "";
            }
            else
            {
                typeName = _indexerMapping.JavaType;
                genericArguments = _indexerMapping.JavaGenericArguments;
                arraySuffix = "";
            }
            return true;
        }
        else
        {
            typeName = "";
            genericArguments = "";
            arraySuffix = "";
            return false;
        }
    }
    /// <summary>
    /// Sets up what an index on this type reaches. A generic collection maps its first argument and
    /// is marked as having an indexer, and a generic map maps its second argument as the indexer
    /// result. A non-generic type with indexers maps the first indexer's return type.
    /// </summary>
    void CreateElementMappings(bool isFrameworkType)
    {
        var genericArguments = CSharpGenericArguments;
        if (genericArguments.Length > 0)
        {
            _isGenericCollection = GenericTypes.IsCollection(CSharpType) || GenericTypes.IsJavaCollection(JavaType);
            if (_isGenericCollection)
            {
                var elementType = GenericArgumentParser.First(genericArguments);
                // An empty first argument, or one starting with '(' as a tuple does, leaves the
                // type as a non-collection with no element mapping.
                if (elementType.Length == 0)
                {
                    _isGenericCollection = false;
                    return;
                }
                if (elementType.StartsWith('('))
                {
                    _isGenericCollection = false;
                    return;
                }
                HasIndexer = true;
                GenericTypes.Split(elementType, out string elementName, out string elementGenericArguments, out string elementArraySuffix);
                _elementMapping = new VariableMapping(elementName, elementGenericArguments, elementArraySuffix, new DeclarationInfo(), isFrameworkType, StreamType.None);
            }
            else if (IsMapType(this))
            {
                // A map's indexer gives its value, the second generic argument (as a KeyValuePair's
                // Value), so the members after "map.get(key)" are converted for that type.
                GenericTypes.Split(GenericArguments.GetArgument(genericArguments, 1), out string valueName, out string valueGenericArguments, out string valueArraySuffix);
                _indexerMapping = new VariableMapping(valueName, valueGenericArguments, valueArraySuffix, new DeclarationInfo(), isFrameworkType, StreamType.None);
            }
        }
        else if (HasIndexer && !_creatingIndexerMapping)
        {
            if (Indexers is not null)
            {
                // Only the first indexer's return type is used, whatever overloads follow.
                GenericTypes.Split(Indexers[0].ReturnType, out string indexerType, out string indexerGenericArguments, out string indexerArraySuffix);
                var simpleName = GenericTypes.GetSimpleName(indexerType);
                // Example: for Java type "a.b.Node" with an indexer returning "Node", the guard is
                // set, so the nested Node mapping does not build its own indexer mapping in turn.
                _creatingIndexerMapping = JavaType == simpleName || TextUtil.EndsWith(JavaType, "." + simpleName);
                try
                {
                    _indexerMapping = new VariableMapping(indexerType, indexerGenericArguments, indexerArraySuffix, new DeclarationInfo(), isFrameworkType, StreamType.None);
                }
                finally
                {
                    _creatingIndexerMapping = false;
                }
            }
        }
    }
    /// <summary>
    /// The C# type of the element that expression, one index on a variable ("parts[0]"),
    /// reaches: the mapping NextAccess takes for the access (a list's or an array's element).
    /// False, with three "", for any other expression.
    /// </summary>
    public static bool TryGetElementType(string expression, out string typeName, out string genericArguments, out string arraySuffix)
    {
        typeName = genericArguments = arraySuffix = "";
        // A '[' at position 0, or none at all, gives no variable, so the lookup is skipped and
        // false is returned.
        int end = expression.IndexOf('[');
        string variable = end > 0 ? expression.Substring(0, end) : "";
        VariableMapping mapping = variable.Length > 0 ? SymbolTable.Instance.FindVariable(variable.Trim())?.MemberType : null;
        // The expression serves as the line, and end starts at the '['. For "parts[0]" with parts
        // an array, NextAccess moves end to 8, the full length, so the element's names are
        // returned. For "parts[0].Length" end stops at 8 and the result is false.
        VariableMapping element = mapping?.NextAccess(ref expression, ref variable, ref end, out _);
        if (element is null || end != expression.Length)
            return false;
        typeName = element.CSharpType;
        genericArguments = element.CSharpGenericArguments;
        arraySuffix = element.ArraySuffix;
        return true;
    }
    /// <summary>
    /// Reads one access that follows position end on line and returns the mapping it reaches. It
    /// moves end past the access, appends the access text to expression and reports the kind; null
    /// means no access matched. Arrays accept only a bracket index, generic collections a bracket
    /// index or ".get(...)", and other indexed types only ".get(...)" with arguments.
    /// </summary>
    VariableMapping NextAccess(ref string line, ref string expression, ref int end, out AccessKind accessKind)
    {
        accessKind = AccessKind.None;
        if (ArraySuffix.Length > 0)
        {
            if (end < line.Length && TextHelper.NextNonSpaceChar(line, end) == '[')
            {
                int openIndex = line.IndexOf('[', end);
                char nextChar = TextHelper.NextNonSpaceChar(line, openIndex + 1);
                // An opening bracket followed by ']', ',' or '[' is a rank specifier such as "[]"
                // or "[,]", not an index, and is not read.
                if (nextChar != ']' && nextChar != ',' && nextChar != '[')
                {
                    int closeIndex = Brackets.FindClosing(line, openIndex, _arrayRank, out int dimensions);
                    if (closeIndex > -1)
                    {
                        end = closeIndex + 1;
                        // Top-level commas inside the brackets add to the count, so each part of a
                        // comma-separated index counts. Only a count equal to the rank gives the
                        // element; a partial index gives null.
                        dimensions += BracketMatching.CountTopLevelCommas(line.Substring(openIndex, end - openIndex), BracketKind.Square);
                        if (dimensions == _arrayRank)
                        {
                            expression += line.Substring(openIndex, 1 + closeIndex - openIndex);
                            if (ArrayElementMapping is not null)
                            {
                                accessKind = AccessKind.ArrayObjectType;
                                return ArrayElementMapping;
                            }
                            return null;
                        }
                    }
                }
            }
        }
        else if (_isGenericCollection)
        {
            if (_elementMapping is null) return null;
            if (end < line.Length)
            {
                if (TextHelper.NextNonSpaceChar(line, end) == '[')
                {
                    int openIndex = line.IndexOf('[', end);
                    int closeIndex = Brackets.FindMatching(line, openIndex);
                    if (closeIndex > -1)
                    {
                        // The appended text starts at end, so any spaces before the bracket or
                        // ".get(" stay in the expression.
                        expression += line.Substring(end, 1 + closeIndex - end);
                        end = closeIndex + 1;
                        accessKind = AccessKind.GetTypeWithIndexerForIndexerDeclaration;
                        return _elementMapping;
                    }
                }
                else if (TextHelper.MatchesAt(line, end, ".get(", false, true))
                {
                    int openIndex = line.IndexOf('(', end);
                    int closeIndex = Brackets.FindMatching(line, openIndex);
                    if (closeIndex > -1)
                    {
                        expression += line.Substring(end, 1 + closeIndex - end);
                        end = closeIndex + 1;
                        accessKind = AccessKind.GetTypeWithIndexerForIndexerDeclaration;
                        return _elementMapping;
                    }
                }
            }
        }
        else if (_indexerMapping is not null && end < line.Length && TextHelper.MatchesAt(line, end, ".get(", false, true))
        {
            int openIndex = line.IndexOf('(', end);
            // An empty call such as "map.get()" is not treated as an index.
            if (TextHelper.NextNonSpaceChar(line, openIndex + 1) != ')')
            {
                int closeIndex = Brackets.FindMatching(line, openIndex);
                if (closeIndex > -1)
                {
                    expression += line.Substring(end, 1 + closeIndex - end);
                    end = closeIndex + 1;
                    accessKind = AccessKind.NonGenericTypeWithIndexer;
                    return _indexerMapping;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Rewrites the expression between start and end on line, keeping start and end on that
    /// expression as the line changes. A nested expression is converted first. A loop then takes
    /// the given mapping and, while the current mapping is an array, collection or indexed type,
    /// follows NextAccess to the next mapping, running the value converter and one type-specific
    /// conversion on each pass. A return ends after a handled rewrite, and a continue moves on to
    /// the next access.
    /// </summary>
    public static void Convert(VariableMapping mapping, ref string line, bool isTarget, string scope, ref int start, ref int end, bool copyStruct, List<string> lines, ref int lineIndex, StringBuilder output, out bool linesInserted, ConversionContext context)
    {
        linesInserted = false;
        // The span is widened by one character on each side and narrowed again in the finally
        // block, which also runs on every early return.
        var isWrapped = GenericTypes.IsWrapped(line, start, end);
        if (isWrapped)
        {
            end = end + 1;
            --start;
        }
        try
        {
            var expression = line.Substring(start, end - start);
            if (AppCore.IsCancelled) return;
            // The inner expression is converted on its own, as a non-target with no struct copy,
            // after its inclusive end is turned into an exclusive one. The outer expression is
            // then searched for again from start. If the rewrite moved it, the span follows it (or
            // stays as it is when not found) and conversion ends; if it is still at start,
            // conversion goes on.
            if (NestedExpressions.TryFind(line, start, end, out int innerStart, out int innerEnd))
            {
                int innerEndExclusive = innerEnd + 1;
                Convert(mapping, ref line, false, scope, ref innerStart, ref innerEndExclusive, false, lines, ref lineIndex, output, out linesInserted, context);
                int newStart = TextHelper.FindWord(line, expression, start, true);
                if (newStart != start)
                {
                    if (newStart > -1)
                    {
                        start = newStart;
                        end = start + expression.Length;
                    }
                    return;
                }
            }
            bool isFirstPass = true;
            // The condition is tested on the current mapping, so a plain type ends after its first
            // pass. An array, collection or indexed type keeps reading accesses until NextAccess
            // finds none.
            while (isFirstPass || mapping._isGenericCollection || mapping._indexerMapping is not null || mapping.ArraySuffix.Length > 0)
            {
                bool isFirst;
                AccessKind accessKind;
                if (isFirstPass)
                {
                    isFirst = true;
                    isFirstPass = false;
                }
                else
                {
                    isFirst = false;
                    mapping = mapping.NextAccess(ref line, ref expression, ref end, out accessKind);
                    if (mapping is null) return;
                    // Only an element reached by a generic collection access tries the equality
                    // and relational comparison rewrites, using the element's basic type. Either
                    // one succeeding ends the conversion.
                    if (accessKind == AccessKind.GetTypeWithIndexerForIndexerDeclaration)
                    {
                        if (Copyright_LorriVik_g1136.ConvertEqualityComparison(ref line, expression, BasicTypes.FromJavaName(mapping.JavaType), mapping._isNullable, ref start, ref end))
                        {
                            return;
                        }
                        if (Copyright_LorriVik_g1136.ConvertRelationalComparison(ref line, expression, BasicTypes.FromJavaName(mapping.JavaType), start, end))
                        {
                            return;
                        }
                    }
                }
                // Each mapping along the chain runs its value converter before any other step.
                mapping._valueConverter.ConvertUsage(ref line, scope, ref start, ref end);
                // For an array, the array helper and any stream conversion run first. A following
                // bracket that is a plain index continues the loop so NextAccess yields the
                // element, while a range index becomes a copyOfRange call and ends the conversion.
                if (mapping.ArraySuffix.Length > 0)
                {
                    Copyright_LorriVik_g1136.ConvertArrayMethodOrProperty(ref line, expression, mapping._arrayRank, ref start, ref end);
                    if (mapping.StreamKind != StreamType.None)
                    {
                        StreamConversions.ConvertArray(ref line, mapping, end);
                    }
                    if (end >= line.Length || TextHelper.NextNonSpaceChar(line, end) != '[')
                    {
                        continue;
                    }
                    int openIndex = line.IndexOf('[', end);
                    int closeIndex = Brackets.FindClosing(line, openIndex, mapping._arrayRank, out int dimensions);
                    if (closeIndex <= -1)
                    {
                        continue;
                    }
                    var indexText = line.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim();
                    int rangeIndex = TextHelper.IndexOutsideQuotes(indexText, "..", 0, true);
                    // Indexes without "..", and ranges using '^', are left to the next pass.
                    if (rangeIndex <= -1 || TextHelper.IndexOutsideQuotes(indexText, '^', 0) != -1)
                    {
                        continue;
                    }
                    // Traced: "arr[1..3]" gives start "1" and end "3", and the result is
                    // "java.util.Arrays.copyOfRange(arr, 1, 3)". "arr[2..]" gives end
                    // "arr.length", and "arr[..]" gives "0" and "arr.length".
                    string rangeStart;
                    if (rangeIndex == 0)
                    {
                        rangeStart = "0";
                    }
                    else
                    {
                        rangeStart = indexText.Substring(0, rangeIndex).Trim();
                    }
                    string rangeEnd;
                    if (rangeIndex == indexText.Length - "..".Length)
                    {
                        rangeEnd = expression + ".length";
                    }
                    else
                    {
                        rangeEnd = indexText.Substring(rangeIndex + "..".Length);
                    }
                    // The replacement covers from start through the closing bracket, so the array
                    // name and its index are both replaced.
                    line = TextUtil.Replace(line, start, 1 + closeIndex - start, "java.util.Arrays.copyOfRange(" + expression + ", " + rangeStart + ", " + rangeEnd + ")");
                    return;
                }
                MemberMapping appliedMapping;
                // Member rules run only for lines in the list. The two flags after the output are
                // true when the type lacks an increment or a decrement overload. A rule that
                // applies ends the conversion.
                if (mapping._memberMappings is not null && lineIndex > -1 && MemberConversions.TryConvert(ref line, mapping._memberMappings, expression, ref start, ref end, lines, ref lineIndex, output, !mapping.HasIncrementOperator, !mapping.HasDecrementOperator, out appliedMapping, context))
                {
                    return;
                }
                // A type with indexers converts each indexer in turn, except framework types when
                // the framework-indexer option is off. Other types instead get primitive-like
                // operator rewrites and, when not being assigned to, enum rewrites.
                if (mapping.HasIndexer && mapping.Indexers is not null)
                {
                    if (!mapping.IsFrameworkType || Options.Indexers.ConvertFrameworkIndexers)
                    {
                        foreach (var indexer in mapping.Indexers)
                        {
                            indexer.Convert(ref line, expression, ref start, ref end);
                        }
                    }
                }
                else
                {
                    if (mapping._isPrimitiveLike)
                    {
                        // Operator rewrites run on the first pass, or on later passes when the
                        // mapping is not a generic collection. A handled rewrite ends the
                        // conversion.
                        if (isFirst || !mapping._isGenericCollection)
                        {
                            Copyright_LorriVik_g1136.ConvertAdditionalOperatorItems(ref line, expression, isTarget, ref start, ref end, mapping._typeTag, mapping._wrapperType, mapping._isPrimitive, out bool handled);
                            if (handled)
                            {
                                return;
                            }
                        }
                    }
                    if (mapping.IsEnum && !isTarget)
                    {
                        PrimitiveTypes.ConvertEnum(ref line, expression, mapping.JavaType, start, end);
                    }
                }
                // A delegate assignment that converts ends the conversion. One that does not goes
                // back to the loop test instead of reaching the steps below.
                if (mapping._isDelegate)
                {
                    if (mapping._userDelegate is not null || mapping._libraryDelegate is not null)
                    {
                        if (!TryConvertDelegateAssignment(ref line, start, end, mapping, mapping.CSharpType, mapping.JavaType, mapping.JavaGenericArguments, lines, lineIndex, output, ref linesInserted))
                        {
                            continue;
                        }
                        return;
                    }
                }
                if (mapping._isNullable)
                {
                    Copyright_LorriVik_g1136.Convert_Nullable(ref line, expression, mapping.JavaGenericArguments, mapping._nullableNeedsUnwrap, mapping._nullableIsStruct, mapping._nullableWrapperType, mapping._nullableDefaultValue, ref start, ref end);
                    // The Nullable helper reports with start -1 that nothing more applies on this
                    // pass, so the remaining steps are skipped.
                    if (start == -1)
                    {
                        continue;
                    }
                }
                // The explicit cast and the primitive conversion are independent of the kind chain
                // below, and both can apply.
                if (mapping._explicitCastOperator is not null)
                {
                    mapping._explicitCastOperator.ApplyExplicitCast(ref line, mapping.JavaType, expression, ref start, ref end);
                }
                if (mapping._hasPrimitiveConversion)
                {
                    PrimitiveTypes.ApplyConversion(ref line, mapping._primitiveConversion, expression, ref start, ref end);
                }
                // Strings get the string member rewrite, then their indexer at end is turned into
                // a charAt call. Plain objects get the cast or monitor rewrite instead.
                if (mapping._isString)
                {
                    Copyright_LorriVik_g1136.Convert(ref line, expression, ref start, ref end);
                    CSharpToJavaLogic.JavaConversionRules.ConvertStringIndexerToCharAt(ref line, end);
                }
                else if (mapping._isObject)
                {
                    Copyright_LorriVik_g1136.ConvertCastOrMonitorCall(ref line, isTarget, ref start, ref end);
                }
                if (mapping._isCloseable)
                {
                    Copyright_LorriVik_g1136.DisposeMethodToClose(ref line, end);
                }
                // This chain is first-match. A wrapper type is handled before anything else, and a
                // type carrying both the list and the collection flag takes only the list branch.
                if (!string.IsNullOrEmpty(mapping._wrapperType))
                {
                    Copyright_LorriVik_g1136.AddCastAfterObjectCast(ref line, expression, mapping._wrapperType, ref start, ref end);
                }
                else if (mapping.IsDecimal)
                {
                    Copyright_LorriVik_g1136.ConvertDecimalMember(ref line, expression, isTarget, ref start, ref end);
                }
                else if (mapping.IsBigInteger)
                {
                    Copyright_LorriVik_g1136.ConvertBigIntegerMember(ref line, expression, isTarget, ref start, ref end);
                }
                else if (mapping._isDate)
                {
                    Copyright_LorriVik_g1136.ConvertDateMember(ref line, expression, ref start, ref end);
                }
                else if (mapping._isUuid)
                {
                    Copyright_LorriVik_g1136.Copyright_LorriVik_g1236(ref line, expression, ref start, ref end);
                }
                else if (mapping._isCountDownLatch)
                {
                    Copyright_LorriVik_g1136.ConvertCountDownLatchMember(ref line, expression, ref start, ref end);
                }
                else if (mapping._isRandom)
                {
                    Copyright_LorriVik_g1136.ConvertRandomMember(ref line, end);
                }
                else if (mapping._isList || mapping._isReadOnlyList)
                {
                    Copyright_LorriVik_g1136.Convert_List(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                    // After the list rewrite, a single-argument add has its value converted by the
                    // element converter, e.g. the "x" of "list.add(x)". An add with an index and a
                    // value is left as it is.
                    if (end < line.Length && TextHelper.MatchesAt(line, end, ".add(", false, true))
                    {
                        int openIndex = line.IndexOf('(', end);
                        int closeIndex = Brackets.FindMatching(line, openIndex);
                        if (closeIndex > -1)
                        {
                            var arguments = Brackets.GetContents(line, openIndex, closeIndex);
                            if (arguments.Length > 0 && TextHelper.SplitTopLevel(arguments, ',', false).Count == 1 && mapping._elementMapping is not null)
                            {
                                var value = arguments;
                                if (value.Length > 0 && mapping._elementMapping._valueConverter.ConvertValue(ref value, scope, isTarget, false))
                                {
                                    line = TextUtil.Replace(line, openIndex + 1, closeIndex - openIndex - 1, value);
                                }
                            }
                        }
                    }
                    else if (end < line.Length && TextHelper.MatchesAt(line, end, ".set(", false, true))
                    {
                        // A two-argument set keeps the index and converts only the value, trimming
                        // both. The element mapping is used when there is one, otherwise the
                        // indexer mapping.
                        int openIndex = line.IndexOf('(', end);
                        int closeIndex = Brackets.FindMatching(line, openIndex);
                        if (closeIndex > -1)
                        {
                            var arguments = Brackets.GetContents(line, openIndex, closeIndex);
                            if (arguments.Length > 0)
                            {
                                var argumentList = TextHelper.SplitTopLevel(arguments, ',', false);
                                if (argumentList.Count == 2)
                                {
                                    if (mapping._elementMapping is not null)
                                    {
                                        var value = argumentList[1].Trim();
                                        if (value.Length > 0 && mapping._elementMapping._valueConverter.ConvertValue(ref value, scope, isTarget, false))
                                        {
                                            line = TextUtil.Replace(line, openIndex + 1, closeIndex - openIndex - 1, argumentList[0].Trim() + ", " + value);
                                        }
                                    }
                                    else if (mapping._indexerMapping is not null)
                                    {
                                        // For the indexer mapping branch, the value converter
                                        // receives only the second argument, as above.
                                        var value = argumentList[1].Trim();
                                        if (value.Length > 0 && mapping._indexerMapping._valueConverter.ConvertValue(ref value, scope, isTarget, false))
                                        {
                                            line = TextUtil.Replace(line, openIndex + 1, closeIndex - openIndex - 1, argumentList[0].Trim() + ", " + value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (mapping._isIterable)
                {
                    Copyright_LorriVik_g1136.Convert_Collection_Common(ref line, expression, ref start, ref end);
                }
                else if (IsMapType(mapping))
                {
                    Copyright_LorriVik_g1136.ConvertDictionaryMember(ref line, expression, ref start, ref end, mapping._isConcurrentHashMap, mapping._isHashtable, mapping.JavaGenericArguments);
                }
                else if (mapping._isCollection)
                {
                    Copyright_LorriVik_g1136.ConvertCollectionMember(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isSet)
                {
                    Copyright_LorriVik_g1136.Convert(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isAbstractList)
                {
                    Copyright_LorriVik_g1136.ConvertBasicCollectionMember(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isMapEntry)
                {
                    Copyright_LorriVik_g1136.ConvertKeyValuePairMember(ref line, start, end, mapping.CSharpGenericArguments);
                }
                else if (mapping.IsIterator)
                {
                    Copyright_LorriVik_g1136.ConvertIteratorMember(ref line, end);
                }
                else if (mapping._isStack)
                {
                    Copyright_LorriVik_g1136.ConvertStackMember(ref line, end);
                }
                else if (mapping._isTreeSet)
                {
                    Copyright_LorriVik_g1136.ConvertOrderedCollectionMember(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isLinkedList)
                {
                    Copyright_LorriVik_g1136.ConvertLinkedListMember(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isHashSet)
                {
                    Copyright_LorriVik_g1136.Convert(ref line, expression, ref start, ref end, mapping.JavaGenericArguments);
                }
                else if (mapping._isStringBuilder)
                {
                    Copyright_LorriVik_g1136.ConvertStringBuilderMember(ref line, expression, start, end);
                }
                else if (mapping._isThread)
                {
                    Copyright_LorriVik_g1136.ConvertThreadMembers(ref line, end);
                }
                else if (mapping._isException)
                {
                    Copyright_LorriVik_g1136.ConvertExceptionMember(ref line, end);
                }
                else if (mapping._isClass)
                {
                    Copyright_LorriVik_g1136.Convert_System_Type(ref line, end);
                }
                else if (mapping._isField)
                {
                    Copyright_LorriVik_g1136.Convert_Array(ref line, end);
                }
                else if (mapping._isConstructor)
                {
                    Copyright_LorriVik_g1136.Convert_ConstructorInfo(ref line, end);
                }
                else if (mapping.IsValueType)
                {
                    // Value types ask CopyStructValue to copy the value when copyStruct requests
                    // it.
                    ConversionHelpers.CopyStructValue(ref line, copyStruct, start, end);
                }
                else if (mapping._isBitSet)
                {
                    Copyright_LorriVik_g1136.Convert_BitArray(ref line, expression, ref start, ref end);
                }
                else if (mapping._isFile)
                {
                    Copyright_LorriVik_g1136.ConvertFileMember(ref line, expression, ref start, ref end);
                }
                else if (mapping._isComparator)
                {
                    Copyright_LorriVik_g1136.CharCompare(ref line, start, end);
                }
                else if (mapping._isComparable)
                {
                    Copyright_LorriVik_g1136.CompareTo(ref line, start, end);
                }
                else if (mapping.StreamKind == StreamType.InputStream || mapping.StreamKind == StreamType.FileInputStream || mapping.StreamKind == StreamType.ByteArrayInputStream || mapping.StreamKind == StreamType.FileReader || mapping.StreamKind == StreamType.InputStreamReader)
                {
                    // Input stream kinds get the read rewrites with the buffered reader name; the
                    // output kinds below get the write rewrites.
                    StreamConversions.ConvertInput(ref line, mapping.StreamKind, mapping._bufferedReaderName, expression, start, end);
                }
                else if (mapping.StreamKind == StreamType.OutputStream || mapping.StreamKind == StreamType.FileOutputStream || mapping.StreamKind == StreamType.ByteArrayOutputStream || mapping.StreamKind == StreamType.FileWriter || mapping.StreamKind == StreamType.OutputStreamWriter)
                {
                    StreamConversions.ConvertOutput(ref line, mapping.StreamKind, start, end);
                }
            }
        }
        finally
        {
            if (isWrapped)
            {
                start = start + 1;
                end = end - 1;
            }
        }
    }
    /// <summary>
    /// Any of the six map flags makes a map. A type gains them through SetLibraryFlags on its own
    /// Java name, its constraints, base types or interfaces.
    /// </summary>
    static bool IsMapType(VariableMapping mapping)
    {
        return mapping._isMap || mapping._isHashtable || mapping._isHashMap || mapping._isReadOnlyHashMap || mapping._isTreeMap || mapping._isConcurrentHashMap;
    }
    /// <summary>
    /// Rewrites "name = value" for a delegate-typed variable into a Java method reference or a
    /// functional-interface instance. It returns false when no '=' follows the span, or the '='
    /// starts "==". It also returns false when text other than the declared type precedes the name,
    /// when the value is already a method reference, or when the value is none of a new expression,
    /// lambda or method name.
    /// </summary>
    static bool TryConvertDelegateAssignment(ref string line, int start, int end, VariableMapping mapping, string csharpType, string javaType, string javaGenericArguments, List<string> lines, int lineIndex, StringBuilder output, ref bool linesInserted)
    {
        if (end >= line.Length)
        {
            return false;
        }
        if (!mapping.TryGetDelegate(out DelegateSignature signature))
        {
            return false;
        }
        if (TextHelper.NextNonSpaceChar(line, end) == '=')
        {
            int equalsIndex = line.IndexOf('=', end);
            // A following '=' makes this an equality test, not an assignment.
            if (line[equalsIndex + 1] == '=')
            {
                return false;
            }
            // Text before the variable must be empty, or exactly the type name followed by the
            // Java generic arguments, so only plain assignments and declarations qualify.
            if (!string.IsNullOrWhiteSpace(line.Substring(0, start)) && line.Substring(0, start).Trim() != csharpType + javaGenericArguments)
            {
                return false;
            }
            if (TextHelper.MatchesAt(line, equalsIndex + 1, "::", true, true))
            {
                return false;
            }
            // Parentheses around the whole value are removed when they end the line, e.g. "f =
            // (g);" becomes "f = g;". "f = (x) => x;" keeps them because "=>" follows the closing
            // parenthesis.
            if (TextHelper.NextNonSpaceChar(line, equalsIndex + 1) == '(')
            {
                int openIndex = line.IndexOf('(', equalsIndex + 1);
                int closeIndex = Brackets.FindMatching(line, openIndex);
                if (closeIndex > 0)
                {
                    if (closeIndex + 1 == line.Length || line[closeIndex + 1] == ';' && closeIndex + 2 == line.Length)
                    {
                        line = line.Remove(closeIndex, 1);
                        line = line.Remove(openIndex, 1);
                    }
                }
            }
            string assignedWord = Tokens.GetWordAt(line, equalsIndex + 1);
            int arrowIndex = -1;
            bool isNew = false, hasLambdaBody = false, isMethodGroup = false, isInstanceMethod = false;
            string lambdaParameters = "", methodName = "", instanceTarget = "";
            List<string> lambdaLines = null;
            // A new expression names a method group or holds a lambda, as read by
            // ObjectCreations.Parse. Anything else is not converted.
            if (assignedWord == "new")
            {
                isNew = true;
                int newIndex = TextUtil.IndexOfToken(line, "new", equalsIndex + 1);
                ObjectCreations.Parse(line, newIndex, out methodName, out bool isInstance, out instanceTarget, out int arrowSearchStart, out int bodyIndex, out bool isLambda);
                isInstanceMethod = isInstance;
                if (methodName.Length > 0)
                {
                    isMethodGroup = true;
                }
                else if (isLambda)
                {
                    arrowIndex = TextUtil.IndexOfToken(line, "=>", arrowSearchStart);
                    if (bodyIndex > -1)
                    {
                        hasLambdaBody = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            else if (methodName.Length == 0)
            {
                // With no word after '=', a parenthesized parameter list followed by "=>" is a
                // lambda. A parenthesized value not followed by "=>" is rejected.
                if (assignedWord.Length == 0)
                {
                    if (TextHelper.NextNonSpaceChar(line, equalsIndex + 1) == '(')
                    {
                        int openIndex = line.IndexOf('(', equalsIndex + 1);
                        int closeIndex = Brackets.FindMatching(line, openIndex);
                        if (closeIndex > -1 && closeIndex < line.Length - 1)
                        {
                            if (TextHelper.MatchesAt(line, closeIndex + 1, "=>", true, true))
                            {
                                arrowIndex = TextUtil.IndexOfToken(line, "=>", closeIndex + 1);
                                // The body exists when at least one character lies between the end
                                // of "=>" and the line's last character.
                                hasLambdaBody = arrowIndex + 2 < line.Length - 1;
                                lambdaParameters = line.Substring(openIndex, 1 + closeIndex - openIndex);
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    // A single word followed by "=>" is a lambda with that one parameter.
                    int wordEnd = TextUtil.IndexOfToken(line, assignedWord, equalsIndex + 1) + assignedWord.Length;
                    if (TextHelper.MatchesAt(line, wordEnd, "=>", true, true))
                    {
                        arrowIndex = TextUtil.IndexOfToken(line, "=>", wordEnd);
                        hasLambdaBody = arrowIndex + 2 < line.Length - 1;
                        lambdaParameters = assignedWord;
                    }
                }
                // With no arrow, a value whose text ends with the word (after trimming ';' and
                // spaces) is a method name, e.g. "f = Compute;". The user type table decides
                // whether it is an instance method.
                if (arrowIndex == -1 && TextUtil.EndsWith(line.Substring(equalsIndex + 1).TrimEnd(';', ' '), assignedWord))
                {
                    methodName = assignedWord;
                    isMethodGroup = true;
                    isInstanceMethod = UserTypes.Instance.IsInstanceMethod(methodName);
                }
            }
            // A lambda with a body has its body lines extracted and goes down the method-group
            // path. A lambda without one leaves isMethodGroup false, and the method returns false.
            if (arrowIndex > -1)
            {
                if (hasLambdaBody)
                {
                    ConversionHelpers.ExtractLambdaBody(line, arrowIndex, out lambdaLines);
                    isMethodGroup = true;
                }
            }
            if (isMethodGroup)
            {
                // With method references enabled and a named method, methods of generic owner
                // types are rejected. "Utils.Parse" becomes "Utils::Parse", an undotted instance
                // method becomes "target::Name" or "this::Name", and the rebuilt line ends with
                // ';'. An unqualified static method leaves the line as it is, and true is still
                // returned.
                if (Options.Delegates.UseMethodReferences && methodName.Length > 0)
                {
                    if (BasicTypes.TrySplitGenericName(methodName, out string ownerType, out string ownerGenericArguments, out string ownerArraySuffix, false, false) && TypeNames.IsGenericType(ownerType, GenericArgumentParser.Count(ownerGenericArguments)))
                    {
                        return false;
                    }
                    int lastDot = methodName.LastIndexOf('.');
                    if (lastDot > -1)
                    {
                        line = line.Substring(0, equalsIndex + 1) + " " + methodName.Substring(0, lastDot) + "::" + methodName.Substring(lastDot + 1) + ";";
                    }
                    else if (isInstanceMethod)
                    {
                        if (instanceTarget.Length > 0)
                        {
                            line = line.Substring(0, equalsIndex + 1) + " " + instanceTarget + "::" + methodName + ";";
                        }
                        else
                        {
                            line = line.Substring(0, equalsIndex + 1) + " this::" + methodName + ";";
                        }
                    }
                    return true;
                }
                else
                {
                    // Otherwise the value becomes a full functional-interface instance built from
                    // the delegate signature. When a renaming style is set, the last segment of a
                    // named method is renamed in it.
                    string declaration = line.Substring(0, equalsIndex + 1) + " " + ConversionHelpers.BuildFunctionalInstance(javaType, javaGenericArguments, TextHelper.GetIndentation(line), signature.InterfaceName, signature.MethodName, signature.ReturnType, signature.ParameterTypes, signature.ParameterNames, methodName, isInstanceMethod, isNew, lambdaLines, lambdaParameters);
                    if (methodName.Length > 0 && MethodRenaming.Style != RenamingStyle.None)
                    {
                        var lastSegment = Tokens.GetSegment(methodName, -1);
                        if (MethodRenaming.TryRename(lastSegment, false, out string renamed))
                        {
                            declaration = TextHelper.ReplaceWord(declaration, lastSegment, renamed, false, true);
                        }
                    }
                    // A statement that is not in lines (lineIndex -1) takes the declaration itself;
                    // an insertion at index 0 would be met again on every pass.
                    if (lineIndex < 0)
                    {
                        line = declaration;
                        return true;
                    }
                    // The declaration is inserted after the current line, indented by the file's
                    // indent level. Pending output is flushed, and linesInserted tells the caller
                    // that the list grew.
                    if (FileContext.Instance.IndentLevel > 0)
                    {
                        lines.Insert(lineIndex + 1, TextHelper.Repeat(FileContext.Instance.IndentLevel, Formatting.IndentUnit) + declaration);
                    }
                    else
                    {
                        lines.Insert(lineIndex + 1, declaration);
                    }
                    if (output is not null)
                    {
                        OutputBuffer.Flush(output);
                    }
                    linesInserted = true;
                    return true;
                }
            }
        }
        return false;
    }
}
