// The machinery behind DotNetTypeIndex: reading the public types of a .NET assembly into member
// rules (MethodReplacementRule, spelled RecipesIndex by DotNetTypeIndex) and answering type
// questions about what was read. DotNetTypeIndex is the replacement set DotNetTypeIndex of one assembly
// (ReplacementModel.cs), and its names for the records it reads are the classes below.
global using TypeOf = ConversionCallKind;
// The use whose member a set converts is the type its qualifier resolves to (QualifierType).
global using Variable = QualifierType;
// The fourth argument of a set's conversions is the conversion context; the index reads the
// depth of its block stack (Arguments.Count) as the level new local variables are registered at.
global using ParameterListInfo = ConversionContext;

using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace CSharpToJavaLogic
{
    /// <summary>
    /// Base of DotNetTypeIndex: reads the public top-level types of an assembly, hands each one
    /// to RegisterAssemblyType, and keeps the registered types, the delegate shapes and the
    /// member rules the derived index makes, by member name, by declaring type and in the
    /// conversion tables DotNetTypeIndex searches.
    /// </summary>
    internal abstract class DotNetTypeIndexRuntime
    {
        /// <summary>
        /// Names that are reserved words in Java.
        /// </summary>
        protected static class JavaKeywords
        {
            public static bool Contains(string name) => KeywordTexts.IsJavaKeyword(name);
        }

        private readonly Dictionary<string, List<TypeInfo>> _typesByQualifiedName = new Dictionary<string, List<TypeInfo>>(StringComparer.Ordinal);
        private readonly DictionaryWithKeyList<TypeInfo> _typesBySimpleName = new DictionaryWithKeyList<TypeInfo>();
        private readonly DictionaryWithKeyList<TypeInfo> _registeredTypes = new DictionaryWithKeyList<TypeInfo>();
        private readonly DictionaryWithKeyList<RecipesIndex> _memberRecipes = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _propertiesByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _methodsByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly DictionaryWithKeyList<RecipesIndex> _fieldsByType = new DictionaryWithKeyList<RecipesIndex>();
        private readonly Dictionary<string, RecipeData> _delegates = new Dictionary<string, RecipeData>(StringComparer.Ordinal);

        /// <summary>Constructor rules, by the simple name of their type.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> MethodRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public property rules (not of System.String), by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetPropertyRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public method rules of methods returning a value, by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetTypeRecipes = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public method rules of methods with parameters, by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> MethodRecipesWithParams = new DictionaryWithKeyList<RecipesIndex>();
        /// <summary>Public field rules (not of System.String), by qualified type name.</summary>
        protected readonly DictionaryWithKeyList<RecipesIndex> DotNetFieldRecipes = new DictionaryWithKeyList<RecipesIndex>();

        /// <summary>
        /// Reads the assembly (loaded from the file compilerResult). traceMode is the flag the
        /// rules are made and applied with: it keeps the names ShortNameExcluded drops, and the
        /// derived index hands it to every rule it makes and applies.
        /// </summary>
        protected DotNetTypeIndexRuntime(Assembly assembly, string compilerResult, bool traceMode)
        {
            TraceMode = traceMode;
            CompilerResult = compilerResult;
            ReadAssembly(assembly);
        }

        /// <summary>
        /// Reads the assembly file at the path compilerResult: the loaded assembly of the same
        /// name when there is one (the framework's own), else the file loaded.
        /// </summary>
        protected DotNetTypeIndexRuntime(string compilerResult)
            : this(LoadAssembly(compilerResult), compilerResult, false)
        {
        }

        private static Assembly LoadAssembly(string path)
        {
            string fullPath = Path.GetFullPath(path);
            string name = AssemblyName.GetAssemblyName(fullPath).Name;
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

        /// <summary>The assembly file the index was read from.</summary>
        public string CompilerResult { get; }

        private void ReadAssembly(Assembly assembly)
        {
            List<TypeInfo> types = new List<TypeInfo>();
            foreach (Type type in PublicTopLevelTypes(assembly))
            {
                TypeInfo info;
                try
                {
                    info = new TypeInfo(type);
                }
                catch (FileNotFoundException)
                {
                    // A type whose interfaces live in an assembly that cannot be found is left out.
                    continue;
                }
                if (!_typesByQualifiedName.TryGetValue(info.FullName, out List<TypeInfo> sameName))
                {
                    sameName = new List<TypeInfo>();
                    _typesByQualifiedName.Add(info.FullName, sameName);
                }
                sameName.Add(info);
                _typesBySimpleName.SafeAdd(info.Name, info);
                types.Add(info);
            }
            foreach (TypeInfo info in types)
            {
                if (AppCore.IsCancelled)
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
        }

        private static IEnumerable<Type> PublicTopLevelTypes(Assembly assembly)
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
                if (type != null && type.IsPublic)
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
        /// Registers the type read under fullName (an enum) without reading its members.
        /// </summary>
        protected void RegisterType(string name, string fullName) => RegisterRead(name, fullName);

        /// <summary>
        /// Registers the type read under fullName (a struct) before its members are read.
        /// </summary>
        protected void RegisterAccessorTypeName(string name, string fullName) => RegisterRead(name, fullName);

        private void RegisterRead(string name, string fullName)
        {
            if (_typesByQualifiedName.TryGetValue(fullName, out List<TypeInfo> types))
            {
                foreach (TypeInfo type in types)
                {
                    if (type.Name == name)
                    {
                        AddRegisteredType(type);
                    }
                }
            }
        }

        private void AddRegisteredType(TypeInfo type)
        {
            if (_registeredTypes.TryGetValue(type.Name, out List<TypeInfo> known) && known.Contains(type))
            {
                return;
            }
            _registeredTypes.SafeAdd(type.Name, type);
        }

        /// <summary>
        /// The registered type with that simple name and number of type parameters, or null.
        /// </summary>
        protected TypeInfo FindRegisteredType(string name, int numOfTypeParams)
        {
            if (_registeredTypes.TryGetValue(name, out List<TypeInfo> types))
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
        /// Names C# code cannot write as a member name: compiler-generated names ("&lt;Name&gt;k__",
        /// "$") and explicit interface implementations ("System.IDisposable.Dispose"). Trace mode
        /// keeps them.
        /// </summary>
        protected static bool ShortNameExcluded(string name)
        {
            return name.IndexOf('<') > -1 || name.IndexOf('>') > -1 || name.IndexOf('$') > -1 || name.IndexOf('.') > -1;
        }

        /// <summary>A public member's rule, by member name (without a Java keyword's '@').</summary>
        protected void RegisterMemberRecipe(RecipesIndex recipe) => _memberRecipes.SafeAdd(recipe.JavaName, recipe);

        /// <summary>A property's rule (indexers included), by the simple name of its type.</summary>
        protected void RegisterPropOrFieldInfo(string simpleName, RecipesIndex recipe) => _propertiesByType.SafeAdd(simpleName, recipe);

        /// <summary>A (non-abstract) method's rule, by the simple name of its type.</summary>
        protected void RegisterMethodInfo(string simpleName, RecipesIndex recipe) => _methodsByType.SafeAdd(simpleName, recipe);

        /// <summary>A field's rule, by the simple name of its type.</summary>
        protected void RegisterFieldInfo(string simpleName, RecipesIndex recipe) => _fieldsByType.SafeAdd(simpleName, recipe);

        /// <summary>
        /// Registers a delegate type (by qualified name) with its Java functional shape.
        /// </summary>
        protected void RegisterDelegateRecipe(string fullName, RecipeData recipe)
        {
            _delegates[fullName + TypeInfo.ArityKey(recipe.Arity)] = recipe;
            RegisterRead(recipe.QualifiedName, fullName);
        }

        /// <summary>
        /// The rule of member name of the given kind. The declaring type is the variable's type,
        /// else callType, else the type refName names (then only static members count); with
        /// none of them the rule is looked up by name alone, and the look-up is ambiguous (null,
        /// ambiguous true) when several types declare such a member. A method matches only a
        /// call; a property matches a call only when its value is a delegate, a field never.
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
                declaringType = ResolveTypeName(refName);
                staticOnly = declaringType.Length > 0;
            }

            List<RecipesIndex> candidates;
            if (declaringType.Length > 0)
            {
                DictionaryWithKeyList<RecipesIndex> table = recipeType == RecipeType.Methods ? _methodsByType : recipeType == RecipeType.Fields ? _fieldsByType : _propertiesByType;
                table.TryGetValue(SimpleNameOf(declaringType), out candidates);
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
                if (recipe.Kind != recipeType || recipe.JavaName != memberName)
                {
                    continue;
                }
                if (declaringType.Length > 0 && recipe.ReturnTypeName != declaringType)
                {
                    continue;
                }
                if (staticOnly && !recipe.IsStatic)
                {
                    continue;
                }
                if (recipeType == RecipeType.Methods ? !isCall : isCall && !recipe.IsDelegateValued)
                {
                    continue;
                }
                if (found == null)
                {
                    found = recipe;
                }
                else if (found.ReturnTypeName != recipe.ReturnTypeName)
                {
                    ambiguous = true;
                    return null;
                }
            }
            return found;
        }

        /// <summary>
        /// The qualified name of a type of this assembly written as typeName (simple or
        /// qualified, with or without type arguments); "" when none, or when the simple name is
        /// shared by types of several namespaces.
        /// </summary>
        internal string ResolveTypeName(string typeName)
        {
            string name = WithoutTypeArguments(typeName);
            if (_typesByQualifiedName.ContainsKey(name))
            {
                return name;
            }
            if (name.IndexOf('.') > -1 || !_typesBySimpleName.TryGetValue(name, out List<TypeInfo> types))
            {
                return "";
            }
            string resolved = "";
            foreach (TypeInfo type in types)
            {
                if (resolved.Length > 0 && resolved != type.FullName)
                {
                    return "";
                }
                resolved = type.FullName;
            }
            return resolved;
        }

        // ------------------------------------------------------------ the set's type questions

        /// <summary>
        /// The public types of the assembly by qualified name ("System.Text.StringBuilder"; the
        /// types of one name and different arity share an entry): the keys are the type names a
        /// replacement set answers for.
        /// </summary>
        public Dictionary<string, List<TypeInfo>> Copyright_LorriVik_g2506 => _typesByQualifiedName;

        /// <summary>
        /// True when the assembly has a public type named typeName, or else one named
        /// strippedName (simple or qualified, type arguments ignored).
        /// </summary>
        public bool HasType(string typeName, string strippedName)
        {
            return ResolveTypeName(typeName).Length > 0 || ResolveTypeName(strippedName).Length > 0;
        }

        /// <summary>
        /// The Java functional shape of the delegate type with that name (qualified, or simple when
        /// one namespace has it) and number of type parameters; null when there is none.
        /// </summary>
        public RecipeData FindDelegateShape(string name, int arity)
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

        /// <summary>True when name with that number of type parameters is a delegate type here.</summary>
        public bool Copyright_LorriVik_g201(string name, int arity) => FindDelegateShape(name, arity) != null;

        /// <summary>
        /// The public types with that qualified name (or, for a name without a dot, that simple
        /// name) and number of type parameters.
        /// </summary>
        internal IEnumerable<TypeInfo> FindTypes(string name, int arity)
        {
            string plain = WithoutTypeArguments(name);
            List<TypeInfo> types;
            if (plain.IndexOf('.') > -1)
            {
                _typesByQualifiedName.TryGetValue(plain, out types);
            }
            else
            {
                _typesBySimpleName.TryGetValue(plain, out types);
            }
            if (types != null)
            {
                foreach (TypeInfo type in types)
                {
                    if (type.NumOfTypeParams == arity)
                    {
                        yield return type;
                    }
                }
            }
        }

        /// <summary>
        /// The rules of the properties (indexers left out), non-abstract methods and fields of a
        /// type of this assembly, inherited and protected ones included, from the tables by type.
        /// </summary>
        internal IEnumerable<RecipesIndex> FindMembers(TypeInfo type)
        {
            foreach (DictionaryWithKeyList<RecipesIndex> table in new[] { _propertiesByType, _methodsByType, _fieldsByType })
            {
                if (table.TryGetValue(type.Name, out List<RecipesIndex> rules))
                {
                    foreach (RecipesIndex rule in rules)
                    {
                        if (rule.ReturnTypeName == type.FullName && !rule.IsIndexer)
                        {
                            yield return rule;
                        }
                    }
                }
            }
        }

        /// <summary>All public top-level types read.</summary>
        internal IEnumerable<TypeInfo> Types => _typesBySimpleName.Items;

        /// <summary>
        /// The indexers (C# this[...], the type's default member) of a type of this assembly,
        /// each with its value type as .NET text ("System.Collections.Generic.List" + Java type
        /// arguments + array suffix) and whether it can be read and written.
        /// </summary>
        internal List<IndexerInfo> FindIndexers(TypeInfo type)
        {
            List<IndexerInfo> indexers = new List<IndexerInfo>();
            string defaultMember = TypeReflection.DefaultMemberName(type.NetType);
            foreach (PropertyInfo property in type.NetType.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.Name != defaultMember || property.GetIndexParameters().Length == 0)
                {
                    continue;
                }
                TypeReflection.DeterminePropAccess(property, out bool getter, out bool setter, out _, out _, out _);
                TypeReflection.ParseTypeInfo(property.PropertyType, out string baseName, out string before, out string after);
                indexers.Add(new IndexerInfo(baseName + before + after, getter, setter));
            }
            return indexers;
        }

        private static string WithoutTypeArguments(string name)
        {
            string text = (name ?? "").Trim();
            int open = text.IndexOf('<');
            return open > -1 ? text.Substring(0, open).TrimEnd() : text;
        }

        private static string SimpleNameOf(string qualifiedName)
        {
            int lastDot = qualifiedName.LastIndexOf('.');
            return lastDot > -1 ? qualifiedName.Substring(lastDot + 1) : qualifiedName;
        }
    }

    /// <summary>
    /// A public type read from an assembly: simple and qualified name, number of type parameters,
    /// kind, the System.Type itself, its interfaces, and what the index records about it (nested
    /// types, static properties, static methods and fields).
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
    /// How a recorded member is used: in trace mode or as a plain member.
    /// </summary>
    internal enum SwitchUseType
    {
        TraceEnumType, Enum
    }

    /// <summary>
    /// A static member a TypeInfo records: name, whether it gives a value, parameter counts, the
    /// array suffix of its type, its use and whether it is a generic method.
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
    /// The Java functional shape of a .NET delegate type (a DelegateSymbol) as DotNetTypeIndex
    /// reads it: its parameters come as reflected parameters.
    /// </summary>
    internal sealed class RecipeData : DelegateSymbol
    {
        public RecipeData(string name, int arity, bool returnsValue, string typeParameters, string parameterList, string argumentList, string signature, int parameterCount, int requiredParameterCount, List<Parameter> parameters)
            : base(name, arity, returnsValue, typeParameters, parameterList, argumentList, signature, parameterCount, requiredParameterCount, new List<ParameterSymbol>(parameters))
        {
        }
    }

    /// <summary>
    /// HasNParams: whether an interface of that name (the part after the last dot) has n type
    /// parameters.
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
    /// The declared-type record (DeclaredTypeRecord) of a reflected member type that may be a type parameter:
    /// its position among the declaring type's type parameters and among the method's (-1 when
    /// it is not one). The type parameters of a library type are not declared in the converted
    /// code, so nothing is recorded in the class context: the generic resolver leaves such a
    /// member type as it was read.
    /// </summary>
    internal sealed class GenericParams : DeclaredTypeRecord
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
    }

    /// <summary>
    /// A parameter of a reflected member (a ParameterSymbol): name, Java type name, array suffix,
    /// type arguments, default value as Java text ("" when required), ref/out, params. Its
    /// declared type is the type as read, which the generic resolver takes its type parameters
    /// from (ParameterSymbol.GenericParameters); the reflected generic positions add nothing to
    /// it and are not kept.
    /// </summary>
    internal sealed class Parameter : ParameterSymbol
    {
        public Parameter(string name, string typeName, string arraySuffix, string typeArguments, string defaultValue, bool isRef, bool isOut, GenericParams genericParams, bool isParams)
            : base(name ?? "", typeName, arraySuffix, typeArguments, defaultValue, isRef, isOut, new TypeReference(typeName, typeArguments, arraySuffix), isParams)
        {
        }
    }

    /// <summary>
    /// Reflection helpers of the index: the text of a reflected type, parameter lists, property
    /// access, generic parameter positions and default values.
    /// </summary>
    internal static class TypeReflection
    {
        /// <summary>
        /// The members read from a type: public and non-public, instance and static, inherited
        /// ones included (the reader itself keeps the public and protected ones).
        /// </summary>
        public const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>"List`1" gives "List".</summary>
        public static string WithoutArity(string name)
        {
            int tick = name.IndexOf('`');
            return tick > -1 ? name.Substring(0, tick) : name;
        }

        public static bool IsDelegateType(Type type)
        {
            return type.BaseType != null && (type.BaseType.FullName == "System.MulticastDelegate" || type.BaseType.FullName == "System.Delegate");
        }

        /// <summary>
        /// Splits a reflected type into its qualified .NET name (a generic parameter gives its
        /// name, a nested type "Outer.Inner"), its type arguments as Java text ("&lt;String,
        /// T&gt;") and its array/pointer suffix ("[]", "[,]", "*"); a ref type gives its element.
        /// </summary>
        public static void ParseTypeInfo(Type type, out string baseName, out string before, out string after)
        {
            after = "";
            while (type.IsByRef || type.IsArray || type.IsPointer)
            {
                if (type.IsArray)
                {
                    after = "[" + new string(',', type.GetArrayRank() - 1) + "]" + after;
                }
                else if (type.IsPointer)
                {
                    after = "*" + after;
                }
                type = type.GetElementType();
            }
            if (type.IsGenericParameter)
            {
                baseName = type.Name;
                before = "";
                return;
            }
            string name = WithoutArity(type.Name);
            Type declaring = type.DeclaringType;
            while (declaring != null)
            {
                name = WithoutArity(declaring.Name) + "." + name;
                declaring = declaring.DeclaringType;
            }
            baseName = string.IsNullOrEmpty(type.Namespace) ? name : type.Namespace + "." + name;
            before = "";
            if (type.IsGenericType)
            {
                StringBuilder arguments = new StringBuilder("<");
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (arguments.Length > 1)
                    {
                        arguments.Append(", ");
                    }
                    ParseTypeInfo(argument, out string argumentName, out string argumentBefore, out string argumentAfter);
                    arguments.Append(argument.IsGenericParameter ? argumentName : ConversionsIndex.NetToJavaType(argumentName));
                    arguments.Append(argumentBefore).Append(argumentAfter);
                }
                before = arguments.Append('>').ToString();
            }
        }

        /// <summary>
        /// Where a member type named baseName is a type parameter: its position among the type's
        /// type parameters and among the method's.
        /// </summary>
        public static GenericParams ParsePossibleGenericParam(Type[] typeGenArgs, Type[] methodGenArgs, string baseName, string before, string after)
        {
            return new GenericParams(PositionOf(typeGenArgs, baseName), PositionOf(methodGenArgs, baseName));
        }

        private static int PositionOf(Type[] genericArguments, string name)
        {
            if (genericArguments != null)
            {
                for (int i = 0; i < genericArguments.Length; i++)
                {
                    if (genericArguments[i].Name == name)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The parameters of a method or constructor with Java type names (a type parameter keeps
        /// its name). genArgs holds the generic parameters of the member itself (or of the type,
        /// for a constructor), and otherGenArgs those of the declaring type (null for a
        /// constructor).
        /// </summary>
        public static List<Parameter> RegisterParameters(System.Reflection.ParameterInfo[] parameterInfos, Type[] genArgs, Type[] otherGenArgs, out int numOptionalParams, out bool hasParamArray)
        {
            numOptionalParams = 0;
            hasParamArray = false;
            List<Parameter> parameters = new List<Parameter>();
            bool genArgsAreMethods = genArgs != null && genArgs.Length > 0 && genArgs[0].DeclaringMethod != null;
            Type[] typeGenArgs = genArgsAreMethods ? otherGenArgs : genArgs;
            Type[] methodGenArgs = genArgsAreMethods ? genArgs : null;
            foreach (System.Reflection.ParameterInfo parameterInfo in parameterInfos)
            {
                Type parameterType = parameterInfo.ParameterType;
                bool isByRef = parameterType.IsByRef;
                bool isOut = isByRef && parameterInfo.IsOut;
                bool isRef = isByRef && !isOut;
                bool isParams = parameterInfo.IsDefined(typeof(ParamArrayAttribute), false);
                hasParamArray |= isParams;
                ParseTypeInfo(parameterType, out string baseName, out string before, out string after);
                Type elementType = isByRef ? parameterType.GetElementType() : parameterType;
                string javaType = elementType.IsGenericParameter ? baseName : ConversionsIndex.NetToJavaType(baseName);
                string defaultValue = "";
                if (parameterInfo.IsOptional && !isParams)
                {
                    numOptionalParams++;
                    defaultValue = DefaultValueText(parameterInfo, elementType);
                }
                parameters.Add(new Parameter(parameterInfo.Name, javaType, after, before, defaultValue, isRef, isOut, ParsePossibleGenericParam(typeGenArgs, methodGenArgs, baseName, before, after), isParams));
            }
            return parameters;
        }

        /// <summary>
        /// The Java text of an optional parameter's default value: literals as Java literals, an
        /// enum value as "Enum.Member", no value as the type's default (null, 0, false).
        /// </summary>
        private static string DefaultValueText(System.Reflection.ParameterInfo parameterInfo, Type type)
        {
            object value;
            try
            {
                value = parameterInfo.RawDefaultValue;
            }
            catch (FormatException)
            {
                value = null;
            }
            if (value == null || value is DBNull || value == Missing.Value)
            {
                return JavaDefaultOf(type);
            }
            if (type.IsEnum)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (Equals(field.GetRawConstantValue(), value))
                    {
                        return WithoutArity(type.Name) + "." + field.Name;
                    }
                }
            }
            switch (value)
            {
                case bool flag:
                    return flag ? "true" : "false";
                case string text:
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t") + "\"";
                case char character:
                    return character == '\'' ? "'\\''" : character == '\\' ? "'\\\\'" : "'" + character + "'";
                case float single:
                    return single.ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "f";
                case double number:
                    return number.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
                case long or ulong:
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + "L";
                case decimal:
                    return "new java.math.BigDecimal(\"" + Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) + "\")";
                default:
                    return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private static string JavaDefaultOf(Type type)
        {
            if (!type.IsValueType || type.IsGenericParameter)
            {
                return "null";
            }
            if (type.IsEnum)
            {
                return "0";
            }
            switch (type.FullName)
            {
                case "System.Boolean":
                    return "false";
                case "System.Char":
                    return "'\\0'";
                case "System.Int64":
                case "System.UInt64":
                    return "0L";
                case "System.Single":
                    return "0f";
                case "System.Double":
                    return "0.0";
                case "System.Byte":
                case "System.SByte":
                case "System.Int16":
                case "System.UInt16":
                case "System.Int32":
                case "System.UInt32":
                    return "0";
                default:
                    // Any other struct: its default instance.
                    ParseTypeInfo(type, out string baseName, out string before, out string after);
                    return "new " + ConversionsIndex.NetToJavaType(baseName) + before + "()";
            }
        }

        /// <summary>
        /// The name of the type's default member (the property C# writes as this[...]); "" when
        /// it has none.
        /// </summary>
        public static string DefaultMemberName(Type type)
        {
            foreach (CustomAttributeData attribute in type.GetCustomAttributesData())
            {
                if (attribute.AttributeType.FullName == "System.Reflection.DefaultMemberAttribute" && attribute.ConstructorArguments.Count == 1)
                {
                    return attribute.ConstructorArguments[0].Value as string ?? "";
                }
            }
            return "";
        }

        /// <summary>
        /// Names of the properties with index parameters that are not the type's default member
        /// (its C# indexer): Java has no named indexed properties.
        /// </summary>
        public static HashSet<string> TypesWithIndexPropsMethods(Type type)
        {
            string defaultMember = DefaultMemberName(type);
            HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
            foreach (PropertyInfo property in type.GetProperties(AllMembers))
            {
                if (property.Name != defaultMember && property.GetIndexParameters().Length > 0)
                {
                    names.Add(property.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// Whether a property can be read and written from outside (public, protected or
        /// protected internal accessor), is static, is an indexer, and holds a delegate.
        /// </summary>
        public static void DeterminePropAccess(PropertyInfo property, out bool getter, out bool setter, out bool isStatic, out bool isIndexer, out bool isMethodRef)
        {
            MethodInfo get = property.GetMethod;
            MethodInfo set = property.SetMethod;
            getter = get != null && (get.IsPublic || get.IsFamily || get.IsFamilyOrAssembly);
            setter = set != null && (set.IsPublic || set.IsFamily || set.IsFamilyOrAssembly);
            isStatic = (get ?? set) != null && (get ?? set).IsStatic;
            isIndexer = property.GetIndexParameters().Length > 0;
            isMethodRef = IsDelegateType(property.PropertyType);
        }
    }
}

/// <summary>
/// The type of a qualifier as the replacement sets read it (DotNetTypeIndex spells QualifierType
/// Variable): its qualified .NET name.
/// </summary>
internal static class QualifierTypeNames
{
    extension(QualifierType variable)
    {
        /// <summary>
        /// The qualified .NET name of the type: a C# keyword gives its .NET type ("string" gives
        /// "System.String"), a name without namespace the library type of that simple name when
        /// one namespace of the read assemblies has it ("StringBuilder" gives
        /// "System.Text.StringBuilder") and the converted code declares no type of that name; any
        /// other name as written.
        /// </summary>
        public string QualifiedTypeName
        {
            get
            {
                string name = variable.TypeName;
                string keywordType = BasicTypes.GetDotNetName(name);
                if (keywordType.Length > 0)
                {
                    return keywordType;
                }
                if (name.IndexOf('.') > -1)
                {
                    return name;
                }
                string resolved = SymbolTable.Instance.LookupType(name, -1) == null ? LibraryTypeIndex.Current.QualifiedName(name) : "";
                return resolved.Length > 0 ? resolved : name;
            }
        }
    }

    extension(ConversionContext context)
    {
        /// <summary>The blocks open at the current line (LevelStarts), as DotNetTypeIndex reads them.</summary>
        public System.Collections.Generic.Stack<CSharpToJavaLogic.CodeBlock> Arguments => context.LevelStarts;
    }
}
