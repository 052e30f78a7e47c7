/*
 * Builds and queries an index of .NET types read by reflection, used while rewriting C# code as
 * Java. RegisterAssemblyType sorts each type by kind. Enums record their underlying integral type.
 * Structs, interfaces and non-string classes record accessor names and go to HandleDotNetType.
 * Delegates get a recipe built from their Invoke signature. RegisterCustomType walks a type's
 * constructors, properties, methods and fields, wraps each member in a RecipesIndex and files it
 * in several keyed tables. The TryApply and Is methods later search those tables and stop at the
 * first recipe that succeeds, so they find nothing until registration has filled the tables.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace CSharpToJavaLogic
{
    /// <summary>
    /// Adds kind-specific registration and lookup on top of tables it inherits, such as
    /// MethodRecipes, DotNetTypeRecipes, DotNetPropertyRecipes and DotNetFieldRecipes.
    /// </summary>
    internal sealed class DotNetTypeIndex : DotNetTypeIndexRuntime
    {
        /// <summary>
        /// Static, so all instances share it. A property's index parameters are fetched once and
        /// then reused. Two threads can both miss and fetch them, but TryAdd keeps only the first
        /// array stored.
        /// </summary>
        private static readonly ConcurrentDictionary<PropertyInfo, System.Reflection.ParameterInfo[]> IndexParamsCache = new();

        /// <summary>
        /// Keyed by interface full name, holding the interface's simple name and type-parameter
        /// count. MethodHasNParams searches every item regardless of key.
        /// </summary>
        private readonly DictionaryWithKeyList<AccessorRecipe> AccessorRecipes = new();
        /// <summary>
        /// Maps a type's full name to the simple names that IsDotNetAccessor accepts for it.
        /// Interfaces, delegates and non-string classes are added here directly.
        /// </summary>
        private readonly DictionaryWithKeyList<string> AccessorTypeNames = new();
        /// <summary>
        /// Keyed by simple name, so two enums with the same simple name share one slot, and TryAdd
        /// keeps the first one registered.
        /// </summary>
        private readonly ConcurrentDictionary<string, IntegralType> EnumUnderlyingTypes = new();

        /// <summary>
        /// Used as a set of qualified names of types that declare op_Equality. This class only ever
        /// stores 0 as the value.
        /// </summary>
        public ConcurrentDictionary<string, int> DotNetEqualityOperatorsInfo { get; private set; } =
            new ConcurrentDictionary<string, int>();

        /// <summary>
        /// Passes the assembly, compiler result and trace flag to the base, which also exposes
        /// TraceMode.
        /// </summary>
        public DotNetTypeIndex(Assembly assembly, string compilerResult, bool traceMode)
            : base(assembly, compilerResult, traceMode)
        {
        }

        public DotNetTypeIndex(string compilerResult)
            : base(compilerResult)
        {
        }

        //================================================================
        public bool IsDotNetAccessor(string name, string callingType)
        {
            // A calling type with no entry yields false. Otherwise each registered name is tried
            // in turn.
            if (AccessorTypeNames.TryGetValue(callingType, out var names))
                foreach (var accName in names)
                {
                    if (name == accName) return true;
                    // Accepts both the bare simple name and a qualified spelling of it, as judged
                    // by TypeNameHelper.
                    if (TypeNameHelper.MatchesQualifiedName(name, accName)) return true; // full name passed
                }

            return false;
        }

        public bool MethodHasNParams(string callOrRefName, int i)
        {
            // Checks against all accessor recipes, not only those of one type.
            return RecipeHelper.HasNParams(callOrRefName, i, AccessorRecipes.Items);
        }

        /// <summary>
        /// Called once per assembly type. Kinds not tested below are ignored, and System.String is
        /// skipped in the class branch.
        /// </summary>
        protected override void RegisterAssemblyType(TypeInfo type)
        {
            if (type.TypeKind == TypeKind.EnumType)
            {
                // The enum's underlying type, for example System.Int32 for a plain enum, is turned
                // into an IntegralType before the enum name is registered.
                var newType = TypeNameHelper.IntegralTypeFromName(type.NetType.GetEnumUnderlyingType().FullName);
                RegisterType(type.Name, type.FullName);
                EnumUnderlyingTypes.TryAdd(type.Name, newType);
            }
            else if (type.TypeKind == TypeKind.DotNetStructType)
            {
                RegisterAccessorTypeName(type.Name, type.FullName);
                HandleDotNetType(type);
            }
            else if (type.TypeKind == TypeKind.InterfaceType)
            {
                AccessorTypeNames.SafeAdd(type.FullName, type.Name);
                var info = new AccessorRecipe(type.Name, type.NumOfTypeParams);
                AccessorRecipes.SafeAdd(type.FullName, info);
                HandleDotNetType(type);
            }
            else if (type.TypeKind == TypeKind.DelegateType)
            {
                AccessorTypeNames.SafeAdd(type.FullName, type.Name);
                // Invoke carries the delegate's signature. Without it, only the accessor name is
                // recorded and no recipe is built.
                var invokeMethod = type.NetType.GetMethod("Invoke");
                if (invokeMethod != null)
                {
                    var parameterList = new List<Parameter>();
                    // Compares the .NET name, so a void delegate gives "Void". The return name in
                    // refName stays the .NET name, while parameter types are converted to Java.
                    var returnsValue = invokeMethod.ReturnType.Name != "Void";

                    var paramInfos = invokeMethod.GetParameters();
                    // numOfParameters counts every parameter, and numOfMinParameters counts only
                    // the non-optional ones. For example, (int a, int b = 0) gives 2 and 1.
                    var numOfParameters = paramInfos?.Length ?? 0;
                    var numOfMinParameters = 0;
                    // Three strings are built side by side: a typed list, a list of names only,
                    // and an invoke declaration. For a void delegate with parameters a and b,
                    // refParams ends as "(a, b)" and refName starts with "void invoke(" followed
                    // by the typed list.
                    var callParams = "(";
                    var refParams = "(";
                    var refName = (returnsValue ? invokeMethod.ReturnType.Name : "void") + " invoke(";

                    if (paramInfos != null)
                    {
                        // Despite its name, this flag is false only before the first parameter.
                        // After that it is true, so every later parameter gets a ", " separator.
                        var first = false;
                        foreach (var paramInfo in paramInfos)
                        {
                            if (!paramInfo.IsOptional)
                                numOfMinParameters++;

                            // Splits the parameter type into a base name plus text written before
                            // and after it. The Java type string is the converted base followed by
                            // before, after and the parameter name.
                            TypeReflection.ParseTypeInfo(paramInfo.ParameterType, out string baseName, out string before,
                                out string after);
                            var paramString = ConversionsIndex.NetToJavaType(baseName) + before + after + " " +
                                              paramInfo.Name;
                            if (first)
                            {
                                callParams += ", " + paramString;
                                refName += ", " + paramString;
                                refParams += ", " + paramInfo.Name;
                            }
                            else
                            {
                                callParams += paramString;
                                refName += paramString;
                                refParams += paramInfo.Name;
                                first = true;
                            }

                            // Keeps a structured record of each parameter alongside the strings,
                            // for use by the delegate recipe.
                            parameterList.Add(new Parameter(paramInfo.Name, ConversionsIndex.NetToJavaType(baseName),
                                after, before, "", false, false, new GenericParams(), false));
                        }
                    }

                    callParams += ")";
                    refParams += ")";
                    refName += ")";

                    // Stays empty for non-generic delegates. With type arguments T1 and T2 it
                    // becomes "<T1, T2>", and the check against "<" keeps a comma off the first
                    // entry.
                    var typeParamString = "";
                    if (type.NumOfTypeParams > 0)
                    {
                        typeParamString += "<";
                        foreach (var typeArg in type.TypeArgs)
                        {
                            if (typeParamString != "<")
                                typeParamString += ", ";
                            typeParamString += typeArg.Name;
                        }

                        typeParamString += ">";
                    }

                    // Filed under the delegate's full name with every piece gathered above.
                    RegisterDelegateRecipe(type.FullName,
                        new RecipeData(type.Name, type.NumOfTypeParams, returnsValue, typeParamString, callParams,
                            refParams, refName, numOfParameters, numOfMinParameters, parameterList));
                }
            }
            else if (type.TypeKind == TypeKind.ClassType)
            {
                if (type.NetTypeEnum != TypeOf.SystemString)
                {
                    AccessorTypeNames.SafeAdd(type.FullName, type.Name);
                    HandleDotNetType(type);
                    // Attaches public nested type names to the already registered TypeInfo. That
                    // entry is found by simple name and type-parameter count, with 0 for
                    // non-generic classes. If no entry is found, the nested names are dropped.
                    var nestedTypes = type.NetType.GetNestedTypes(BindingFlags.Public);
                    if (nestedTypes != null)
                    {
                        TypeInfo info;
                        if (type.NetType.IsGenericType)
                            info = FindRegisteredType(type.Name, type.NumOfTypeParams);
                        else
                            info = FindRegisteredType(type.Name, 0);
                        if (info != null)
                            foreach (var nestedType in nestedTypes)
                                info.AddNestedType(nestedType.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Enums get only fields, and interfaces get no constructors or fields. Every other kind
        /// gets all four passes, in the order constructors, properties, methods, fields.
        /// </summary>
        protected override void RegisterCustomType(Type typeObject, TypeInfo type, string simpleName,
            string qualifiedName, Type[] genArgs, int genArgsLength, bool abstractClassPossible)
        {
            if (type.TypeKind != TypeKind.InterfaceType && type.TypeKind != TypeKind.EnumType)
                RegisterConstructorsInfo(typeObject, qualifiedName, simpleName, genArgsLength, genArgs);
            if (type.TypeKind != TypeKind.EnumType)
                RegisterPropertiesInfo(typeObject, qualifiedName, simpleName, genArgsLength, type);
            if (type.TypeKind != TypeKind.EnumType)
                RegisterMethodsInfo(typeObject, qualifiedName, simpleName, genArgsLength, genArgs, type);
            if (type.TypeKind != TypeKind.InterfaceType)
                RegisterFieldsInfo(typeObject, qualifiedName, simpleName, genArgsLength, type);
        }

        /// <summary>
        /// Registers constructor recipes under the type's simple name in MethodRecipes, so
        /// TryApplyMethodRecipes with that key can rewrite a constructor call.
        /// </summary>
        private void RegisterConstructorsInfo(Type typeObject, string qualifiedName, string simpleName, int genArgsLength,
            Type[] genArgs)
        {
            // Created on the first constructor with parameters. Each later such constructor first
            // takes parameter combinations from the ones already listed, then joins the list.
            List<RecipesIndex> constructors = null;
            // Any exception while reflecting or building a recipe silently drops that constructor
            // only.
            foreach (var constructor in typeObject.GetConstructors())
                try
                {
                    // Parameterless constructors get no recipe at all.
                    if (constructor.GetParameters().Length == 0) continue;
                    var parameterList = TypeReflection.RegisterParameters(constructor.GetParameters(), genArgs, null, out var numOptionalParams, out var hasParamArray);
                    var info = new RecipesIndex(RecipeType.Methods, simpleName, simpleName, false, constructor.IsStatic,
                        simpleName, qualifiedName, genArgsLength, false, false, "", "", parameterList, numOptionalParams,
                        null, false, TraceMode, false, false);

                    if (info.ParamInfo.MaxParamsLength > 0)
                    {
                        if (constructors == null)
                            constructors = new List<RecipesIndex>();
                        else
                            info.AddBaseClassParamCombos(constructors);
                        constructors.Add(info);
                    }

                    // Registered even when MaxParamsLength is 0, in which case it does not join
                    // the combination list.
                    MethodRecipes.SafeAdd(simpleName, info);
                }
                catch
                {
                }
        }

        private void RegisterPropertiesInfo(Type typeObject, string qualifiedName, string simpleName, int genArgsLength,
            TypeInfo type)
        {
            // Properties of System.String still become member recipes but are kept out of
            // DotNetPropertyRecipes.
            var isString = type.NetTypeEnum == TypeOf.SystemString;
            // A property whose name is in this set is skipped when it has index parameters. One
            // with zero index parameters goes on like any other property.
            var indexProps = TypeReflection.TypesWithIndexPropsMethods(typeObject);
            foreach (var propBase in typeObject.GetProperties(TypeReflection.AllMembers))
            {
                if (indexProps.Contains(propBase.Name))
                {
                    if (!IndexParamsCache.TryGetValue(propBase, out var paramInfos))
                    {
                        paramInfos = propBase.GetIndexParameters();
                        IndexParamsCache.TryAdd(propBase, paramInfos);
                    }

                    if (paramInfos.Length > 0)
                        continue;
                }

                // Outside trace mode, names rejected by ShortNameExcluded are left out.
                if (!TraceMode && ShortNameExcluded(propBase.Name))
                    continue;
                TypeReflection.DeterminePropAccess(propBase, out bool getter, out bool setter, out bool isStatic, out bool isIndexer,
                    out bool isMethodRef);
                // A property with neither accessor available is skipped.
                if (getter || setter)
                {
                    string name;
                    // A name that is a Java keyword gets an '@' prefix, so a property named native
                    // is stored as @native.
                    if (JavaKeywords.Contains(propBase.Name))
                        name = '@' + propBase.Name;
                    else
                        name = propBase.Name;

                    var propType = propBase.PropertyType;
                    TypeReflection.ParseTypeInfo(propType, out string baseName, out string before,
                        out string after);

                    // Any exception here drops just this property.
                    try
                    {
                        // Records the property type's position in the declaring type's generic
                        // parameter list, or -1 for a concrete type. A property of type T on a
                        // class with parameters T and U gives 0.
                        var typeRec = new GenericParams(
                            propType.IsGenericParameter ? propType.GenericParameterPosition : -1, -1);
                        var propOrFieldInfo = new RecipesIndex(RecipeType.Properties, name, baseName, isIndexer, isStatic,
                            simpleName, qualifiedName, genArgsLength, getter, setter, before, after, null, 0, typeRec,
                            false, TraceMode, isMethodRef, false);
                        // Method-reference properties skip RegisterPropOrFieldInfo. Indexers stop
                        // after it and are never added to the member, static or per-type tables.
                        if (!isMethodRef)
                            RegisterPropOrFieldInfo(simpleName, propOrFieldInfo);
                        if (isIndexer)
                            continue;
                        RegisterMemberRecipe(propOrFieldInfo);
                        // Static properties are also recorded on the TypeInfo. The switch use type
                        // depends on whether trace mode is on.
                        if (isStatic)
                            type.RegisterStaticProperty(name, after,
                                TraceMode ? SwitchUseType.TraceEnumType : SwitchUseType.Enum);
                        if (!isString)
                            DotNetPropertyRecipes.SafeAdd(qualifiedName, propOrFieldInfo);
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void RegisterMethodsInfo(Type typeObject, string qualifiedName, string simpleName, int genArgsLength,
            Type[] genArgs, TypeInfo type)
        {
            // Same lazy list and parameter-combination pattern as for constructors.
            List<RecipesIndex> methods = null;
            // Two rules depend on System.Convert: its ToString is exempt from the set-operator
            // skip, and its To... methods stay out of MethodRecipesWithParams.
            var isConvert = type.NetTypeEnum == TypeOf.SystemConvert;
            foreach (var method in typeObject.GetMethods(TypeReflection.AllMembers))
            {
                // Only public, protected and protected internal methods go on.
                if (!method.IsPublic && !method.IsFamily && !method.IsFamilyOrAssembly) continue;
                // Special-name methods, such as property accessors and operators, never become
                // recipes. An op_Equality only marks the type's qualified name.
                if (method.IsSpecialName)
                {
                    if (method.Name == "op_Equality")
                        DotNetEqualityOperatorsInfo.TryAdd(qualifiedName, 0);
                    continue;
                }

                var isSetOperatorMethod = PredefinedTypes.SetOperatorMethodNames.Contains(method.Name);
                // A name in SetOperatorMethodNames is skipped, except ToString on System.Convert.
                if (isSetOperatorMethod && !(isConvert && method.Name == "ToString")) continue;
                if (!TraceMode && ShortNameExcluded(method.Name))
                    continue;
                string name;
                if (JavaKeywords.Contains(method.Name))
                    name = '@' + method.Name;
                else
                    name = method.Name;
                // IsFamily is true only for plain protected, so protected internal methods are
                // handled here as if public.
                var isProtected = method.IsFamily;
                var returnEnumType = method.ReturnType;
                // Void methods keep empty type strings and a null typeParam.
                var hasReturnValue = returnEnumType.Name != "Void";
                string baseName, before, after;
                if (hasReturnValue)
                    TypeReflection.ParseTypeInfo(returnEnumType, out baseName, out before, out after);
                else
                {
                    baseName = "";
                    before = "";
                    after = "";
                }

                var paramInfos = method.GetParameters();
                var genMethodArgs = method.GetGenericArguments();
                GenericParams typeParam = null;
                if (hasReturnValue)
                    typeParam = TypeReflection.ParsePossibleGenericParam(genArgs, genMethodArgs, baseName, before, after);
                List<Parameter> parameters = null;
                int numOptionalParams;
                bool hasParamarray;
                // Without parameters, parameters stays null and numOfParams is 0.
                if (paramInfos != null && paramInfos.Length != 0)
                    parameters = TypeReflection.RegisterParameters(paramInfos, genMethodArgs, genArgs, out numOptionalParams, out hasParamarray);
                else
                {
                    numOptionalParams = 0;
                    hasParamarray = false;
                }

                var numOfParams = parameters == null ? 0 : parameters.Count;
                // Despite its name, this is a flag that is true when the method has its own
                // generic arguments.
                var genMethodArgsLength = genMethodArgs != null && genMethodArgs.Length != 0;
                var isAbstract = method.IsAbstract;

                var methodInfo = new RecipesIndex(RecipeType.Methods, name, baseName, isProtected,
                    method.IsStatic, simpleName, qualifiedName, genArgsLength, false, false, before, after, parameters,
                    numOptionalParams, typeParam, hasReturnValue, TraceMode, isAbstract, genMethodArgsLength);

                // Abstract methods still join the combination list even though RegisterMethodInfo
                // skips them below.
                if (methodInfo.ParamInfo.MaxParamsLength > 0)
                {
                    if (methods == null)
                        methods = new List<RecipesIndex>();
                    else
                        methodInfo.AddBaseClassParamCombos(methods);
                    methods.Add(methodInfo);
                }

                if (!isAbstract)
                    RegisterMethodInfo(simpleName, methodInfo);

                // Protected methods stop after RegisterMethodInfo and reach none of the tables
                // below.
                if (!isProtected)
                {
                    if (hasReturnValue)
                    {
                        // Array-returning methods, and the Convert ToString that reached here as a
                        // set-operator name, get no member recipe but still enter
                        // DotNetTypeRecipes.
                        if (!returnEnumType.IsArray)
                            if (!isSetOperatorMethod || name != "ToString")
                                RegisterMemberRecipe(methodInfo);
                        // Only value-returning methods enter DotNetTypeRecipes, so
                        // TryApplyDotNetMethodRecipes never matches a void method.
                        DotNetTypeRecipes.SafeAdd(qualifiedName, methodInfo);
                    }

                    if (methodInfo.TraceOnly)
                        type.RegisterTraceMethod(name, hasReturnValue, numOfParams, numOptionalParams, after,
                            TraceMode ? SwitchUseType.TraceEnumType : SwitchUseType.Enum, genMethodArgsLength);
                    // Methods with parameters go to MethodRecipesWithParams, except Convert
                    // methods starting with "To" such as ToInt32.
                    if (numOfParams > 0)
                        if (!isConvert || !global::StringHelper.StartsWithOrdinal(name, "To"))
                            MethodRecipesWithParams.SafeAdd(qualifiedName, methodInfo);
                }
            }
        }

        private void RegisterFieldsInfo(Type typeObject, string qualifiedName, string simpleName, int genArgsLength, TypeInfo type)
        {
                var isString = type.NetTypeEnum == TypeOf.SystemString;
                foreach (var field in typeObject.GetFields(TypeReflection.AllMembers))
                    if (field.IsPublic || field.IsFamily || field.IsFamilyOrAssembly)
                    {
                        // Special-name fields are skipped, such as the value__ field that every
                        // enum carries.
                        if (field.IsSpecialName)
                            continue;
                        if (!TraceMode && ShortNameExcluded(field.Name))
                            continue;
                        string name;
                        if (JavaKeywords.Contains(field.Name))
                            name = '@' + field.Name;
                        else
                            name = field.Name;
                        var enumType = field.FieldType;
                        TypeReflection.ParseTypeInfo(enumType, out string baseName, out string before,
                            out string after);
                        // Protected fields reach RegisterFieldInfo only. The member and per-type
                        // tables take non-protected fields.
                        var isProtected = field.IsFamily;
                        var typeRec =
                            new GenericParams(enumType.IsGenericParameter ? enumType.GenericParameterPosition : -1, -1);
                        var fieldInfo = new RecipesIndex(RecipeType.Fields, name, baseName, isProtected, field.IsStatic,
                            simpleName, qualifiedName, genArgsLength, false, false, before, after, null, 0, typeRec,
                            false, TraceMode, false, false);
                        RegisterFieldInfo(simpleName, fieldInfo);
                        if (!isProtected)
                        {
                            RegisterMemberRecipe(fieldInfo);
                            // Trace-only fields are also recorded on the TypeInfo. The switch use
                            // type depends on trace mode.
                            if (fieldInfo.TraceOnly)
                                type.RegisterTraceField(name, after,
                                    TraceMode ? SwitchUseType.TraceEnumType : SwitchUseType.Enum);
                            // Fields of System.String stay out of DotNetFieldRecipes, matching the
                            // property rule.
                            if (!isString)
                                DotNetFieldRecipes.SafeAdd(qualifiedName, fieldInfo);
                        }
                    }
        }

        public bool TryApplyMethodRecipes(ref string codeText, StringBuilder typeParams, List<string> parameters,
            ref int parameterListLevel, ParameterListInfo parameterList, string key, string refName, int startIndex)
        {
            // Recipes are filed by key, for example a type's simple name for constructors. The
            // key's position is searched again from startIndex before each attempt, because
            // codeText is passed by reference.
            if (MethodRecipes.TryGetValue(key, out var recipes))
                foreach (var recipe in recipes)
                {
                    var keyIndex = global::StringHelper.IndexOfWord(codeText, key, startIndex);
                    if (recipe.TryApplyCall(ref codeText, keyIndex, refName, typeParams, parameters,
                            ref parameterListLevel, parameterList.Arguments.Count, parameterList, startIndex))
                        return true;
                }

            return false;
        }

        public bool TryApplyMethodRecipesWithParams(ref string codeText, Variable variable, StringBuilder typeParams,
            List<string> parameters, ref int parameterListLevel, bool isLocalVar, string refName, string name,
            int keyIndex, int parameterListIndex, ParameterListInfo parameterList, bool traceOnly)
        {
            // Looks up by the variable's qualified type name. Recipes whose trace flag differs
            // from the request, or whose name differs, are passed over. The first successful
            // rewrite returns true.
            if (MethodRecipesWithParams.TryGetValue(variable.QualifiedTypeName, out var recipes))
                foreach (var recipe in recipes)
                {
                    if (recipe.TraceOnly != traceOnly)
                        continue;
                    if (recipe.Name == name && recipe.TryApplyWithParams(ref codeText, keyIndex, refName, isLocalVar,
                            typeParams, parameters, ref parameterListLevel, TraceMode, parameterListIndex,
                            parameterList))
                        return true;
                }

            return false;
        }

        public bool TryApplyDotNetMethodRecipes(ref string codeText, Variable variable, bool isLocalVar,
            string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel,
            string name, ref int textIndex, ParameterListInfo parameterList, bool traceOnly)
        {
            // Only non-protected, value-returning methods are in this table, filed by qualified
            // type name.
            if (DotNetTypeRecipes.TryGetValue(variable.QualifiedTypeName, out var recipes))
                foreach (var recipe in recipes)
                {
                    if (recipe.TraceOnly != traceOnly)
                        continue;
                    if (recipe.Name == name && recipe.TryApplyMethod(ref codeText, isLocalVar, TraceMode, refName,
                            typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList))
                        return true;
                }

            return false;
        }

        public bool TryApplyDotNetPropertyRecipes(ref string codeText, Variable variable, bool isLocalVar,
            string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel,
            string name, ref int textIndex, ParameterListInfo parameterList, bool traceOnly)
        {
            // Holds non-indexer, non-method-reference properties of types other than
            // System.String.
            if (DotNetPropertyRecipes.TryGetValue(variable.QualifiedTypeName, out var recipes))
                foreach (var recipe in recipes)
                {
                    if (recipe.TraceOnly != traceOnly)
                        continue;
                    if (recipe.Name == name && recipe.TryApplyProperty(ref codeText, isLocalVar, TraceMode, refName,
                            typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList))
                        return true;
                }

            return false;
        }

        public bool TryApplyDotNetFieldRecipes(ref string codeText, Variable variable, bool isLocalVar,
            string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel,
            string name, ref int textIndex, ParameterListInfo parameterList, bool traceOnly)
        {
            // Holds non-protected fields of types other than System.String. Same filtering and
            // first-success rule as the other lookups.
            if (DotNetFieldRecipes.TryGetValue(variable.QualifiedTypeName, out var recipes))
                foreach (var recipe in recipes)
                {
                    if (recipe.TraceOnly != traceOnly)
                        continue;
                    if (recipe.Name == name && recipe.TryApplyField(ref codeText, isLocalVar, TraceMode, refName,
                            typeParams, parameters, ref parameterListLevel, ref textIndex, parameterList))
                        return true;
                }

            return false;
        }

        public IntegralType GetEnumUnderlyingType(string name)
        {
            // Searches the enum table by name through TypeNameHelper.
            return TypeNameHelper.LookupByName<IntegralType>(name, EnumUnderlyingTypes);
        }

        public bool IsDotNetProperty(string name, string callType, Variable variable, string refName,
            out bool isStatic, out string typeName, bool isCall)
        {
            // The outputs start cleared, so every false return leaves isStatic false and typeName
            // empty.
            isStatic = false;
            typeName = "";
            var recipe = FindRecipe(name, RecipeType.Properties, callType, variable, refName, false,
                out bool ambiguous, isCall);
            // A name that matches more than one candidate is treated as not found.
            if (ambiguous)
                return false;
            if (recipe != null)
            {
                // On a single match, reports whether the property is static and the qualified name
                // of its type.
                isStatic = recipe.IsStatic;
                typeName = recipe.TypeRef.QualifiedTypeName;
                return true;
            }

            return false;
        }
    }
}
