// The machinery behind DotNetTypeIndex: reading the public types of a .NET assembly into member
// recipes (properties, methods, constructors, fields, delegates) and applying a recipe to a
// member use in a line of code.
global using TypeOf = ConversionCallKind;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CSharpToJavaLogic
{
    /// <summary>
    /// Base of DotNetTypeIndex: reads the public top-level types of an assembly, hands each one
    /// to RegisterAssemblyType, and keeps the registered types and the member recipes the
    /// derived index produces. A finished index is added to the library type index (_g2489).
    /// </summary>
    internal abstract class DotNetTypeIndexRuntime
    {
        /// <summary>
        /// Names that are reserved words in Java.
        /// </summary>
        protected static class JavaKeywords
        {
            public static bool Contains(string name) => _g438.IsJavaKeyword(name);
        }

        private readonly Dictionary<string, TypeInfo> _scannedTypes = new Dictionary<string, TypeInfo>(StringComparer.Ordinal);
        private readonly DictionaryWithKeyList<TypeInfo> _typesBySimpleName = new DictionaryWithKeyList<TypeInfo>();
        private readonly DictionaryWithKeyList<RecipesIndex> _memberRecipes = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _propertiesByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _methodsByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _fieldsByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly Dictionary<string, RecipeData> _delegates = new Dictionary<string, RecipeData>(StringComparer.Ordinal);

        /// <summary>Constructors, by the simple name of their type.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> MethodRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public properties (not of System.String), by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetPropertyRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public methods returning a value, by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetTypeRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public methods with parameters, by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> MethodRecipesWithParams = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public fields (not of System.String), by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetFieldRecipes = new DictionaryWithKeyList<RecipesIndex>();

        /// <summary>
        /// Reads the given assembly. In trace mode every member name is kept and the recipes only
        /// report a match, leaving the code unchanged.
        /// </summary>
        protected DotNetTypeIndexRuntime(Assembly assembly, string compilerResult, bool traceMode)
        {
            TraceMode = traceMode;
            CompilerResult = compilerResult;
            ReadAssembly(assembly);
        }

        /// <summary>
        /// Reads the assembly file at the path compilerResult (a build output or a framework
        /// assembly; one already loaded is taken as it is).
        /// </summary>
        protected DotNetTypeIndexRuntime(string compilerResult)
            : this(LoadAssembly(compilerResult), compilerResult, false)
        {
        }

        /// <summary>
        /// The assembly in the file: the loaded one of the same name when there is one (the
        /// framework's own assemblies), else the file loaded.
        /// </summary>
        private static Assembly LoadAssembly(string path)
        {
            string fullPath = Path.GetFullPath(path);
            string name = System.Reflection.AssemblyName.GetAssemblyName(fullPath).Name;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (loaded.GetName().Name == name)
                {
                    return loaded;
                }
            }
            return Assembly.LoadFrom(fullPath);
        }

        public bool TraceMode { get; }

        /// <summary>The assembly file or name the index was read from.</summary>
        public string CompilerResult { get; }

        /// <summary>The simple name of the assembly read.</summary>
        public string AssemblyName { get; private set; } = "";

        private void ReadAssembly(Assembly assembly)
        {
            AssemblyName = assembly.GetName().Name ?? "";
            List<TypeInfo> types = new List<TypeInfo>();
            foreach (Type type in PublicTypes(assembly))
            {
                if (type.IsNested)
                {
                    continue;
                }
                TypeInfo info;
                try
                {
                    info = new TypeInfo(type);
                }
                catch (FileNotFoundException)
                {
                    // A type whose base types live in an assembly that cannot be found is left out.
                    continue;
                }
                _scannedTypes[info.FullName + TypeInfo.ArityKey(info.NumOfTypeParams)] = info;
                types.Add(info);
            }
            foreach (TypeInfo info in types)
            {
                if (AppCore._g32)
                {
                    return;
                }
                try
                {
                    RegisterAssemblyType(info);
                }
                catch (FileNotFoundException)
                {
                    // Members whose types live in an assembly that cannot be found are left out.
                }
            }
            _g2489._g2490.Add(this);
        }

        private static IEnumerable<Type> PublicTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException exception)
            {
                types = exception.Types;
            }
            foreach (Type type in types)
            {
                if (type != null && (type.IsPublic || type.IsNestedPublic))
                {
                    yield return type;
                }
            }
        }

        /// <summary>
        /// Registers one public type of the assembly by its kind.
        /// </summary>
        protected abstract void RegisterAssemblyType(TypeInfo type);

        /// <summary>
        /// Registers the constructors, properties, methods and fields of a type.
        /// </summary>
        protected abstract void RegisterCustomType(Type typeObject, TypeInfo type, string simpleName, string qualifiedName, Type[] genArgs, int genArgsLength, bool abstractClassPossible);

        /// <summary>
        /// Registers the type and reads its members (through RegisterCustomType).
        /// </summary>
        protected void HandleDotNetType(TypeInfo type)
        {
            AddRegisteredType(type);
            Type typeObject = type.NetType;
            Type[] genArgs = typeObject.GetGenericArguments();
            bool abstractClassPossible = typeObject.IsAbstract && !typeObject.IsSealed && !typeObject.IsInterface;
            RegisterCustomType(typeObject, type, type.Name, type.FullName, genArgs, genArgs.Length, abstractClassPossible);
        }

        /// <summary>
        /// Registers the type read under fullName (an enum) under the simple name.
        /// </summary>
        protected void RegisterType(string name, string fullName) => RegisterScanned(name, fullName);

        /// <summary>
        /// Registers the type read under fullName (a struct) under the simple name.
        /// </summary>
        protected void RegisterAccessorTypeName(string name, string fullName) => RegisterScanned(name, fullName);

        private void RegisterScanned(string name, string fullName)
        {
            foreach (KeyValuePair<string, TypeInfo> entry in _scannedTypes)
            {
                if (entry.Value.FullName == fullName && entry.Value.Name == name)
                {
                    AddRegisteredType(entry.Value);
                }
            }
        }

        private void AddRegisteredType(TypeInfo type)
        {
            if (_typesBySimpleName.TryGetValue(type.Name, out List<TypeInfo> known) && known.Contains(type))
            {
                return;
            }
            _typesBySimpleName.SafeAdd(type.Name, type);
        }

        /// <summary>
        /// The registered type with that simple name and number of type parameters, or null.
        /// </summary>
        protected TypeInfo FindRegisteredType(string name, int numOfTypeParams)
        {
            if (_typesBySimpleName.TryGetValue(name, out List<TypeInfo> types))
            {
                foreach (TypeInfo type in types)
                {
                    if (type.NumOfTypeParams == numOfTypeParams)
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Names left out of the index outside trace mode: one-character names, which would match
        /// too many identifiers in code, and compiler-generated names.
        /// </summary>
        protected static bool ShortNameExcluded(string name)
        {
            return name.Length <= 1 || name.IndexOf('<') > -1 || name.IndexOf('$') > -1 || name.IndexOf('.') > -1;
        }

        protected void RegisterMemberRecipe(RecipesIndex recipe) => _memberRecipes.SafeAdd(recipe.JavaName, recipe);

        protected void RegisterPropOrFieldInfo(string simpleName, RecipesIndex recipe) => _propertiesByType.SafeAdd(simpleName, recipe);

        protected void RegisterMethodInfo(string simpleName, RecipesIndex recipe) => _methodsByType.SafeAdd(simpleName, recipe);

        protected void RegisterFieldInfo(string simpleName, RecipesIndex recipe) => _fieldsByType.SafeAdd(simpleName, recipe);

        /// <summary>
        /// Registers a delegate type (by qualified name) with its invoke shape.
        /// </summary>
        protected void RegisterDelegateRecipe(string fullName, RecipeData recipe)
        {
            _delegates[fullName + TypeInfo.ArityKey(recipe.Arity)] = recipe;
            RegisterScanned(recipe.QualifiedName, fullName);
        }

        /// <summary>
        /// The recipe of member name of the given kind. The declaring type is the variable's type,
        /// else callType, else the type refName names (then only static members); with none of
        /// them the recipe is looked up by name alone and is ambiguous when several types declare
        /// such a member. Methods match only a call; properties and fields match a call only when
        /// their value is a delegate.
        /// </summary>
        protected RecipesIndex FindRecipe(string name, RecipeType recipeType, string callType, Variable variable, string refName, bool staticOnly, out bool ambiguous, bool isCall)
        {
            ambiguous = false;
            string memberName = name.TrimStart('@');
            string declaringType = variable != null ? variable.QualifiedTypeName : "";
            if (declaringType.Length == 0 && !string.IsNullOrEmpty(callType))
            {
                declaringType = ResolveTypeName(callType);
            }
            if (declaringType.Length == 0 && !string.IsNullOrEmpty(refName))
            {
                string typeNamedByRef = ResolveTypeName(refName);
                if (typeNamedByRef.Length > 0)
                {
                    declaringType = typeNamedByRef;
                    staticOnly = true;
                }
            }

            List<RecipesIndex> candidates;
            if (declaringType.Length > 0)
            {
                int lastDot = declaringType.LastIndexOf('.');
                string simpleName = lastDot > -1 ? declaringType.Substring(lastDot + 1) : declaringType;
                DictionaryWithKeyList<RecipesIndex> table = recipeType == RecipeType.Methods ? _methodsByType : recipeType == RecipeType.Fields ? _fieldsByType : _propertiesByType;
                table.TryGetValue(simpleName, out candidates);
            }
            else
            {
                _memberRecipes.TryGetValue(memberName, out candidates);
            }
            if (candidates == null)
            {
                return null;
            }

            RecipesIndex found = null;
            foreach (RecipesIndex recipe in candidates)
            {
                if (recipe.RecipeKind != recipeType || recipe.JavaName != memberName)
                {
                    continue;
                }
                if (declaringType.Length > 0 && recipe.DeclaringTypeQualifiedName != declaringType)
                {
                    continue;
                }
                if (staticOnly && !recipe.IsStatic)
                {
                    continue;
                }
                if (recipeType == RecipeType.Methods ? !isCall : isCall && !recipe.IsMethodReference)
                {
                    continue;
                }
                if (found == null)
                {
                    found = recipe;
                }
                else if (found.DeclaringTypeQualifiedName != recipe.DeclaringTypeQualifiedName)
                {
                    ambiguous = true;
                    return null;
                }
            }
            return found;
        }

        /// <summary>
        /// The qualified name of a registered type written as typeName (simple or qualified);
        /// "" when none or more than one type has that simple name.
        /// </summary>
        private string ResolveTypeName(string typeName)
        {
            int lastDot = typeName.LastIndexOf('.');
            string simpleName = lastDot > -1 ? typeName.Substring(lastDot + 1) : typeName;
            if (!_typesBySimpleName.TryGetValue(simpleName, out List<TypeInfo> types))
            {
                return "";
            }
            string resolved = "";
            foreach (TypeInfo type in types)
            {
                if (type.FullName == typeName)
                {
                    return type.FullName;
                }
                if (lastDot < 0)
                {
                    if (resolved.Length > 0 && resolved != type.FullName)
                    {
                        return "";
                    }
                    resolved = type.FullName;
                }
            }
            return resolved;
        }

        // ---------------------------------------------------------------- library type queries

        /// <summary>
        /// The registered types with that qualified name (or, for a name without a dot, that
        /// simple name) and number of type parameters.
        /// </summary>
        internal IEnumerable<TypeInfo> FindTypes(string name, int arity)
        {
            int lastDot = name.LastIndexOf('.');
            string simpleName = lastDot > -1 ? name.Substring(lastDot + 1) : name;
            if (_typesBySimpleName.TryGetValue(simpleName, out List<TypeInfo> types))
            {
                foreach (TypeInfo type in types)
                {
                    if (type.NumOfTypeParams == arity && (type.FullName == name || lastDot < 0))
                    {
                        yield return type;
                    }
                }
            }
        }

        /// <summary>All registered types.</summary>
        internal IEnumerable<TypeInfo> RegisteredTypes => _typesBySimpleName.Items;

        /// <summary>
        /// The delegate type with that qualified (or simple) name and arity, or null.
        /// </summary>
        internal RecipeData FindDelegate(string name, int arity)
        {
            foreach (TypeInfo type in FindTypes(name, arity))
            {
                if (_delegates.TryGetValue(type.FullName + TypeInfo.ArityKey(arity), out RecipeData recipe))
                {
                    return recipe;
                }
            }
            return null;
        }

        /// <summary>
        /// The indexers (default indexed properties) of the type with that qualified name.
        /// </summary>
        internal List<IndexerInfo> FindIndexers(TypeInfo type)
        {
            List<IndexerInfo> indexers = new List<IndexerInfo>();
            if (_propertiesByType.TryGetValue(type.Name, out List<RecipesIndex> properties))
            {
                foreach (RecipesIndex property in properties)
                {
                    if (property.IsIndexer && property.DeclaringTypeQualifiedName == type.FullName && property.DeclaringTypeArity == type.NumOfTypeParams)
                    {
                        indexers.Add(new IndexerInfo(property.TypeRef.JavaTypeName, property.HasGetter, property.HasSetter));
                    }
                }
            }
            return indexers;
        }
    }

    /// <summary>
    /// A public type read from an assembly: simple and qualified name, number of type parameters,
    /// kind, the System.Type itself (only while the assembly is read), its interfaces, and what
    /// the index records about it (nested types, static properties, traced members).
    /// </summary>
    internal sealed class TypeInfo
    {
        private readonly List<string> _nestedTypes = new List<string>();
        private readonly List<TraceMember> _staticProperties = new List<TraceMember>();
        private readonly List<TraceMember> _traceMethods = new List<TraceMember>();
        private readonly List<TraceMember> _traceFields = new List<TraceMember>();
        private readonly List<TypeReference> _interfaces = new List<TypeReference>();

        public TypeInfo(Type type)
        {
            NetType = type;
            TypeArgs = type.GetGenericArguments();
            NumOfTypeParams = type.IsGenericTypeDefinition ? TypeArgs.Length : 0;
            Name = TypeReflection.WithoutArity(type.Name);
            Namespace = type.Namespace ?? "";
            FullName = Namespace.Length > 0 ? Namespace + "." + Name : Name;
            NetTypeEnum = FullName == "System.String" ? TypeOf.SystemString : FullName == "System.Convert" ? TypeOf.SystemConvert : TypeOf.NothinSpecial;
            if (type.IsEnum)
            {
                TypeKind = TypeKind.EnumType;
            }
            else if (type.IsInterface)
            {
                TypeKind = TypeKind.InterfaceType;
            }
            else if (type.IsValueType)
            {
                TypeKind = TypeKind.DotNetStructType;
            }
            else if (TypeReflection.IsDelegateType(type))
            {
                TypeKind = TypeKind.DelegateType;
            }
            else
            {
                TypeKind = TypeKind.ClassType;
            }
            foreach (Type implemented in type.GetInterfaces())
            {
                if (!implemented.IsPublic && !implemented.IsNestedPublic)
                {
                    continue;
                }
                TypeReflection.ParseTypeInfo(implemented, out string baseName, out string before, out string after);
                _interfaces.Add(new TypeReference(baseName, before));
            }
        }

        /// <summary>Key suffix telling apart types of one name by arity ("`2"; "" for 0).</summary>
        public static string ArityKey(int arity) => arity > 0 ? "`" + arity.ToString() : "";

        public Type NetType { get; }
        public Type[] TypeArgs { get; }
        public int NumOfTypeParams { get; }
        public string Name { get; }
        public string Namespace { get; }
        public string FullName { get; }
        public TypeOf NetTypeEnum { get; }
        public TypeKind TypeKind { get; }

        /// <summary>The interfaces the type implements, inherited ones included.</summary>
        public IReadOnlyList<TypeReference> Interfaces => _interfaces;
        public IReadOnlyList<string> NestedTypes => _nestedTypes;
        public IReadOnlyList<TraceMember> StaticProperties => _staticProperties;
        public IReadOnlyList<TraceMember> TraceMethods => _traceMethods;
        public IReadOnlyList<TraceMember> TraceFields => _traceFields;

        public void AddNestedType(string name)
        {
            if (!_nestedTypes.Contains(name))
            {
                _nestedTypes.Add(name);
            }
        }

        public void RegisterStaticProperty(string name, string arraySuffix, SwitchUseType useType)
        {
            _staticProperties.Add(new TraceMember(name, true, 0, 0, arraySuffix, useType, false));
        }

        public void RegisterTraceMethod(string name, bool hasReturnValue, int numOfParams, int numOptionalParams, string arraySuffix, SwitchUseType useType, bool isGeneric)
        {
            _traceMethods.Add(new TraceMember(name, hasReturnValue, numOfParams, numOptionalParams, arraySuffix, useType, isGeneric));
        }

        public void RegisterTraceField(string name, string arraySuffix, SwitchUseType useType)
        {
            _traceFields.Add(new TraceMember(name, true, 0, 0, arraySuffix, useType, false));
        }
    }

    /// <summary>
    /// How a recorded member is used: as a traced member (trace mode) or as a plain enumerable
    /// member.
    /// </summary>
    internal enum SwitchUseType
    {
        TraceEnumType, Enum
    }

    /// <summary>
    /// A member a TypeInfo records: name, whether it gives a value, parameter counts, the array
    /// suffix of its type, its use and whether it is a generic method.
    /// </summary>
    internal sealed class TraceMember
    {
        public TraceMember(string name, bool hasValue, int parameterCount, int optionalParameterCount, string arraySuffix, SwitchUseType useType, bool isGeneric)
        {
            Name = name;
            HasValue = hasValue;
            ParameterCount = parameterCount;
            OptionalParameterCount = optionalParameterCount;
            ArraySuffix = arraySuffix;
            UseType = useType;
            IsGeneric = isGeneric;
        }

        public string Name { get; }
        public bool HasValue { get; }
        public int ParameterCount { get; }
        public int OptionalParameterCount { get; }
        public string ArraySuffix { get; }
        public SwitchUseType UseType { get; }
        public bool IsGeneric { get; }
    }

    /// <summary>
    /// Lists of values under string keys: SafeAdd appends to the key's list (creating it).
    /// </summary>
    internal sealed class DictionaryWithKeyList<T>
    {
        private readonly Dictionary<string, List<T>> _lists = new Dictionary<string, List<T>>(StringComparer.Ordinal);

        public void SafeAdd(string key, T item)
        {
            if (!_lists.TryGetValue(key, out List<T> list))
            {
                list = new List<T>();
                _lists.Add(key, list);
            }
            list.Add(item);
        }

        public bool TryGetValue(string key, out List<T> items) => _lists.TryGetValue(key, out items);

        /// <summary>Every value under every key.</summary>
        public IEnumerable<T> Items
        {
            get
            {
                foreach (List<T> list in _lists.Values)
                {
                    foreach (T item in list)
                    {
                        yield return item;
                    }
                }
            }
        }
    }

    /// <summary>
    /// An interface type known to the index: simple name and number of type parameters.
    /// </summary>
    internal sealed class AccessorRecipe
    {
        public AccessorRecipe(string name, int numOfTypeParams)
        {
            Name = name;
            NumOfTypeParams = numOfTypeParams;
        }

        public string Name { get; }
        public int NumOfTypeParams { get; }
    }

    /// <summary>
    /// The Java functional shape of a .NET delegate type (a DelegateSymbol): simple name, arity,
    /// whether invoke returns a value, type parameters, parameter list, argument list, invoke
    /// signature, parameter counts and parameters.
    /// </summary>
    internal sealed class RecipeData : DelegateSymbol
    {
        public RecipeData(string name, int arity, bool returnsValue, string typeParameters, string parameterList, string argumentList, string signature, int parameterCount, int requiredParameterCount, List<Parameter> parameters)
            : base(name, arity, returnsValue, typeParameters, parameterList, argumentList, signature, parameterCount, requiredParameterCount, Parameter.ToSymbols(parameters))
        {
        }
    }

    /// <summary>
    /// Recipe helpers: HasNParams tells whether an interface of that name has n type parameters.
    /// </summary>
    internal static class RecipeHelper
    {
        public static bool HasNParams(string name, int n, IEnumerable<AccessorRecipe> items)
        {
            int lastDot = name.LastIndexOf('.');
            string simpleName = lastDot > -1 ? name.Substring(lastDot + 1) : name;
            foreach (AccessorRecipe item in items)
            {
                if (item.Name == simpleName && item.NumOfTypeParams == n)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Member names every .NET type has and that the conversion rules map on their own
    /// (toString(), equals(), hashCode(), getClass(), compareTo()).
    /// </summary>
    internal static class PredefinedTypes
    {
        public static readonly HashSet<string> SetOperatorMethodNames = new HashSet<string>(StringComparer.Ordinal)
        {
            "ToString", "Equals", "GetHashCode", "GetType", "CompareTo"
        };
    }

    /// <summary>
    /// Where a member's type is a generic parameter: its position among the declaring type's
    /// type parameters and among the method's (-1 when it is not one).
    /// </summary>
    internal sealed class GenericParams
    {
        public GenericParams() : this(-1, -1)
        {
        }

        public GenericParams(int typeParameterIndex, int methodTypeParameterIndex)
        {
            TypeParameterIndex = typeParameterIndex;
            MethodTypeParameterIndex = methodTypeParameterIndex;
        }

        public int TypeParameterIndex { get; }
        public int MethodTypeParameterIndex { get; }
        public bool IsGenericParameter => TypeParameterIndex > -1 || MethodTypeParameterIndex > -1;
    }

    /// <summary>
    /// One parameter of a reflected member: name, Java type name, array suffix, type arguments,
    /// default value as Java text ("" when required), ref/out, generic position, params.
    /// </summary>
    internal sealed class Parameter
    {
        public Parameter(string name, string typeName, string arraySuffix, string typeArguments, string defaultValue, bool isRef, bool isOut, GenericParams genericParams, bool isParams)
        {
            Name = name ?? "";
            TypeName = typeName;
            ArraySuffix = arraySuffix;
            TypeArguments = typeArguments;
            DefaultValue = defaultValue;
            IsRef = isRef;
            IsOut = isOut;
            GenericParams = genericParams ?? new GenericParams();
            IsParams = isParams;
        }

        public string Name { get; }
        public string TypeName { get; }
        public string ArraySuffix { get; }
        public string TypeArguments { get; }
        public string DefaultValue { get; }
        public bool IsOptional => DefaultValue.Length > 0;
        public bool IsRef { get; }
        public bool IsOut { get; }
        public GenericParams GenericParams { get; }
        public bool IsParams { get; }

        public ParameterSymbol ToSymbol() => new ParameterSymbol(Name, TypeName, ArraySuffix, TypeArguments, DefaultValue, IsRef, IsOut, new TypeReference(TypeName, TypeArguments, ArraySuffix), IsParams);

        public static List<ParameterSymbol> ToSymbols(List<Parameter> parameters)
        {
            List<ParameterSymbol> symbols = new List<ParameterSymbol>();
            if (parameters != null)
            {
                foreach (Parameter parameter in parameters)
                {
                    symbols.Add(parameter.ToSymbol());
                }
            }
            return symbols;
        }
    }

    /// <summary>
    /// The variable whose member is used: its name and the qualified .NET name of its type.
    /// </summary>
    internal sealed class Variable
    {
        public Variable(string name, string qualifiedTypeName)
        {
            Name = name;
            QualifiedTypeName = qualifiedTypeName;
        }

        public string Name { get; }
        public string QualifiedTypeName { get; }
    }

    /// <summary>
    /// An argument list in a line: the index of its '(' and ')' and the top-level arguments as
    /// written (trimmed).
    /// </summary>
    internal sealed class ParameterListInfo
    {
        public ParameterListInfo(int openIndex, int closeIndex, List<string> arguments)
        {
            OpenIndex = openIndex;
            CloseIndex = closeIndex;
            Arguments = arguments;
        }

        public int OpenIndex { get; }
        public int CloseIndex { get; }
        public List<string> Arguments { get; }

        /// <summary>
        /// The argument list whose '(' is at openIndex, or null when there is none or it is not
        /// closed.
        /// </summary>
        public static ParameterListInfo Parse(string code, int openIndex)
        {
            if (openIndex < 0 || openIndex >= code.Length || code[openIndex] != '(')
            {
                return null;
            }
            int closeIndex = _g305._g310(code, openIndex);
            if (closeIndex < 0)
            {
                return null;
            }
            string inner = code.Substring(openIndex + 1, closeIndex - openIndex - 1);
            List<string> arguments = inner.Trim().Length == 0 ? new List<string>() : _g2208._g2244(inner, ',', true);
            return new ParameterListInfo(openIndex, closeIndex, arguments);
        }
    }
}
