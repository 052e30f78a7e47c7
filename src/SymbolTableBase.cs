// The user symbol registry is spelled SymbolTable.Current by numbered callers: the same class and
// instance as SymbolTable.Instance.

using System.Collections.Generic;

/// <summary>
/// Base of SymbolTable: the per-class method, field and constructor tables, the list of local
/// variables and parameters in scope (GlobalVariables, each with its scope depth), and the user
/// types by qualified name. Also answers the name questions other passes ask the registry
/// (is this a user type, a field, a local...), always for the current class of CurrentScope.
/// </summary>
internal abstract class SymbolTableBase
{
	private readonly Dictionary<string, List<TypeSymbol>> _typesByQualifiedName = new Dictionary<string, List<TypeSymbol>>();
	protected readonly Dictionary<string, List<MethodSymbol>> _extensionMethodsByName = new Dictionary<string, List<MethodSymbol>>();
	private readonly Dictionary<VariableSymbol, FieldUsage> _usageByVariable = new Dictionary<VariableSymbol, FieldUsage>();

	/// <summary>Methods, properties and indexers by qualified class name.</summary>
	protected Dictionary<string, List<MethodSymbol>> MethodsByClass { get; } = new Dictionary<string, List<MethodSymbol>>();

	/// <summary>Fields (and enum constants, under the enum name) by qualified class name.</summary>
	protected Dictionary<string, List<VariableSymbol>> FieldsByClass { get; } = new Dictionary<string, List<VariableSymbol>>();

	/// <summary>Constructors by qualified class name.</summary>
	protected Dictionary<string, List<ConstructorSymbol>> ConstructorsByClass { get; } = new Dictionary<string, List<ConstructorSymbol>>();

	/// <summary>Locals and parameters in scope, in declaration order (the newest last).</summary>
	protected List<VariableSymbol> GlobalVariables { get; } = new List<VariableSymbol>();

	/// <summary>The registry as the numbered callers spell SymbolTable.Instance.</summary>
	public static SymbolTable Current => SymbolTable.Instance;

	/// <summary>
	/// The user type being declared: the type recorded under the current class's qualified name
	/// (any arity), or null when none is recorded.
	/// </summary>
	protected TypeSymbol CurrentType
	{
		get
		{
			List<TypeSymbol> types;
			if (_typesByQualifiedName.TryGetValue(CurrentScope.Instance.QualifiedClassName, out types) && types.Count > 0)
			{
				return types[0];
			}
			return null;
		}
	}

	/// <summary>The member map of the current type (FieldRegistry spelling of CurrentType).</summary>
	public TypeSymbol CurrentMemberTypes => CurrentType;

	public virtual void Clear()
	{
		MethodsByClass.Clear();
		FieldsByClass.Clear();
		ConstructorsByClass.Clear();
		GlobalVariables.Clear();
		_typesByQualifiedName.Clear();
		_extensionMethodsByName.Clear();
		_usageByVariable.Clear();
	}

	/// <summary>
	/// Records a user type under its qualified name. Types of the same name with different
	/// arities are kept side by side.
	/// </summary>
	public void AddType(string qualifiedName, TypeSymbol type)
	{
		_typesByQualifiedName.TryAdd(qualifiedName, new List<TypeSymbol>());
		_typesByQualifiedName[qualifiedName].Add(type);
	}

	/// <summary>
	/// Records the header of a user type declaration (the pre-pass calls it for every class,
	/// struct, interface, enum and record header, after the type is pushed on the class
	/// context): the type is recorded under qualifiedName with its kind, base list and type
	/// parameters, and the access modifiers of header are kept. Another part of a partial type
	/// (same qualified name and arity) adds its base types to the recorded type, and gives its
	/// access modifiers only when no earlier part had any. An interface is also recorded as one
	/// (SymbolTable.AddInterface). Returns the recorded type.
	/// </summary>
	public TypeSymbol AddTypeDeclaration(string header, string qualifiedName, string name, TypeKind kind, string baseTypes, List<string> typeParameters)
	{
		int arity = typeParameters != null ? typeParameters.Count : 0;
		if (kind == TypeKind.InterfaceType && this is SymbolTable table)
		{
			table.AddInterface(qualifiedName, name, arity, baseTypes, typeParameters);
		}
		TypeSymbol type = FindByQualifiedName(qualifiedName, arity);
		if (type == null)
		{
			type = new TypeSymbol(qualifiedName, name, kind, baseTypes, typeParameters);
			AddType(qualifiedName, type);
			TypeDirectory.Register(CurrentScope.Instance.SourceFile, qualifiedName);
		}
		else
		{
			type.AddBaseTypes(baseTypes);
		}
		type.AddAccessModifiers(DeclarationHeaderParser.GetAccessModifiers(header));
		return type;
	}

	/// <summary>
	/// The members recorded for the user type qualifiedName (else name, looked up as LookupType
	/// does) with that arity; null when the type is not recorded.
	/// </summary>
	public IReadOnlyList<TypeMember> GetTypeMembers(string name, string qualifiedName, int arity)
	{
		TypeSymbol type = LookupType(qualifiedName, arity) ?? LookupType(name, arity);
		return type?.Members;
	}

	/// <summary>
	/// The indexers declared in the user type of that name and arity (none: an empty list); null
	/// when the type is not recorded.
	/// </summary>
	public IReadOnlyList<IndexerInfo> FindIndexers(string name, int arity)
	{
		return LookupType(name, arity)?.Indexers;
	}

	/// <summary>
	/// Records the instance form of an extension method under the method name.
	/// </summary>
	protected void AddExtensionMethod(string name, MethodSymbol method)
	{
		_extensionMethodsByName.TryAdd(name, new List<MethodSymbol>());
		_extensionMethodsByName[name].Add(method);
	}

	/// <summary>
	/// Finds a user type by name and arity: first as written (a qualified name), then relative to
	/// the current class and each enclosing class or namespace ("A.B" looks for "A.B.name",
	/// then "A.name", then "name"), and last by simple name alone. A negative arity matches any
	/// arity. Null when nothing matches.
	/// </summary>
	public TypeSymbol LookupType(string name, int arity)
	{
		TypeSymbol type = FindByQualifiedName(name, arity);
		if (type != null)
		{
			return type;
		}
		string scope = CurrentScope.Instance.QualifiedClassName;
		while (scope.Length > 0)
		{
			type = FindByQualifiedName(scope + "." + name, arity);
			if (type != null)
			{
				return type;
			}
			int dot = scope.LastIndexOf('.');
			scope = dot > -1 ? scope.Substring(0, dot) : "";
		}
		foreach (List<TypeSymbol> types in _typesByQualifiedName.Values)
		{
			foreach (TypeSymbol candidate in types)
			{
				if (candidate.Name == name && (arity < 0 || candidate.GenericArgCount == arity))
				{
					return candidate;
				}
			}
		}
		return null;
	}

	private TypeSymbol FindByQualifiedName(string qualifiedName, int arity)
	{
		List<TypeSymbol> types;
		if (_typesByQualifiedName.TryGetValue(qualifiedName, out types))
		{
			foreach (TypeSymbol type in types)
			{
				if (arity < 0 || type.GenericArgCount == arity)
				{
					return type;
				}
			}
		}
		return null;
	}

	public TypeSymbol FindType(string name, int arity) => LookupType(name, arity);

	public TypeSymbol FindUserType(string name, int arity) => LookupType(name, arity);

	public bool TryGetType(string name, int arity, out TypeSymbol type)
	{
		type = LookupType(name, arity);
		return type != null;
	}

	public bool IsUserType(string name, int arity, out TypeSymbol type) => TryGetType(name, arity, out type);

	public bool IsUserType(string name, int arity) => TryGetType(name, arity, out _);

	public bool IsUserType(string name) => TryGetType(name, 0, out _);

	public bool TryFindType(string name, int arity, out TypeSymbol type) => TryGetType(name, arity, out type);

	/// <summary>
	/// A user type of that name exists, of any kind and any arity.
	/// </summary>
	public bool Copyright_LorriVik_g1916(string name) => LookupType(name, -1) != null;

	/// <summary>
	/// A name that may stand for a type alias: it is not itself a user type.
	/// </summary>
	protected bool IsAliasCandidate(string name) => LookupType(name, -1) == null;

	/// <summary>
	/// A local variable or parameter of that (C#) name is in scope.
	/// </summary>
	protected bool IsGlobalVariable(string name)
	{
		foreach (VariableSymbol variable in GlobalVariables)
		{
			if (variable._name == name)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsLocalInScope(string name) => IsGlobalVariable(name);

	public bool IsLocalOrParameter(string name) => IsGlobalVariable(name);

	/// <summary>
	/// A local variable or parameter in scope will carry this name in Java (its converted name,
	/// or its own name when it is not renamed). A member renamed to that name must be qualified.
	/// </summary>
	public bool IsJavaNameOfLocal(string javaName)
	{
		foreach (VariableSymbol variable in GlobalVariables)
		{
			if (JavaNameOf(variable) == javaName)
			{
				return true;
			}
		}
		return false;
	}

	public bool IsUndefinedType(string javaName) => IsJavaNameOfLocal(javaName);

	/// <summary>
	/// Another field of the current class (not the one named name) carries javaName in Java.
	/// </summary>
	public bool IsJavaNameOfOtherField(string name, string javaName)
	{
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out fields))
		{
			foreach (VariableSymbol field in fields)
			{
				if (field._name != name && JavaNameOf(field) == javaName)
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool IsOutsideType(string name, string javaName) => IsJavaNameOfOtherField(name, javaName);

	private static string JavaNameOf(VariableSymbol variable)
	{
		return variable.ConvertedName.Length > 0 ? variable.ConvertedName : variable._name;
	}

	/// <summary>
	/// A field of the current class has that name.
	/// </summary>
	public bool IsCurrentClassField(string name) => FindCurrentClassField(name) != null;

	/// <summary>
	/// A generic type parameter of the current type has that name.
	/// </summary>
	public bool ElvaLin_g1926(string name)
	{
		TypeSymbol type = CurrentType;
		if (type != null)
		{
			foreach (TypeParameter typeParameter in type.TypeParameters)
			{
				if (typeParameter == name)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A property (or indexer) of the current class has that name.
	/// </summary>
	public bool IsCurrentClassProperty(string name) => HasMethodNamed(name, true);

	/// <summary>
	/// A method (not a property) of the current class has that name, so the name used as a value
	/// is a method group.
	/// </summary>
	public bool IsCurrentClassMethod(string name) => HasMethodNamed(name, false);

	private bool HasMethodNamed(string name, bool isProperty)
	{
		List<MethodSymbol> methods;
		if (MethodsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out methods))
		{
			foreach (MethodSymbol method in methods)
			{
				if (method.Info.Name == name && method.Info.IsProperty == isProperty)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// A non-static method of the current class has that name (so a method group of it becomes
	/// "this::name").
	/// </summary>
	public bool IsInstanceMethod(string name)
	{
		List<MethodSymbol> methods;
		if (MethodsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out methods))
		{
			foreach (MethodSymbol method in methods)
			{
				if (method.Info.Name == name && !method.Info.IsProperty && !method.AppliesGlobally)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The variable a name stands for: the newest local or parameter of that name, else a field of
	/// the current class, else a field of an enclosing class (isOuterReference). Null when the
	/// name is unknown.
	/// </summary>
	protected VariableSymbol FindVariable(string name, out bool isOuterReference, out bool isLocal)
	{
		isOuterReference = false;
		isLocal = false;
		for (int i = GlobalVariables.Count - 1; i >= 0; i--)
		{
			if (GlobalVariables[i]._name == name)
			{
				isLocal = true;
				return GlobalVariables[i];
			}
		}
		string scope = CurrentScope.Instance.QualifiedClassName;
		while (scope.Length > 0)
		{
			List<VariableSymbol> fields;
			if (FieldsByClass.TryGetValue(scope, out fields))
			{
				foreach (VariableSymbol field in fields)
				{
					if (field._name == name)
					{
						return field;
					}
				}
			}
			int dot = scope.LastIndexOf('.');
			scope = dot > -1 ? scope.Substring(0, dot) : "";
			isOuterReference = true;
		}
		isOuterReference = false;
		return null;
	}

	/// <summary>
	/// The variable behind a name or a "this."-qualified name, or null.
	/// </summary>
	public VariableSymbol FindVariable(string expression)
	{
		string name = expression.StartsWith("this.") ? expression.Substring("this.".Length) : expression;
		return FindVariable(name, out _, out _);
	}

	public VariableSymbol LookupVariable(string expression) => FindVariable(expression);

	/// <summary>
	/// The declared type of the variable behind an expression (a name or "this.name": the
	/// newest local or parameter, else a field of the current or an enclosing class): its type
	/// name, type arguments and array suffix as declared ("List", "&lt;int&gt;", "[]"). False, with
	/// all three "", when the expression names no variable or its type is not known.
	/// </summary>
	public bool TryGetVariableType(string expression, out string typeName, out string typeArguments, out string arraySuffix)
	{
		VariableSymbol variable = FindVariable(expression.Trim());
		if (variable == null || variable.MemberType == null || variable.MemberType.CSharpType.Length == 0)
		{
			typeName = "";
			typeArguments = "";
			arraySuffix = "";
			return false;
		}
		typeName = variable.MemberType.CSharpType;
		typeArguments = variable.MemberType.CSharpGenericArguments;
		arraySuffix = variable.MemberType.ArraySuffix;
		return true;
	}

	/// <summary>
	/// The field of the current class with that name, or null.
	/// </summary>
	private VariableSymbol FindCurrentClassField(string name)
	{
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out fields))
		{
			foreach (VariableSymbol field in fields)
			{
				if (field._name == name)
				{
					return field;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The field of the current class with that name: its access ("public", "internal" or
	/// "private") and how it has been used so far. False, with "" and None, when the class has no
	/// such field.
	/// </summary>
	public bool TryGetField(string name, out string modifier, out FieldUsage usage)
	{
		VariableSymbol field = FindCurrentClassField(name);
		if (field == null)
		{
			modifier = "";
			usage = FieldUsage.None;
			return false;
		}
		modifier = field.IsPublic ? "public" : field.IsInternal ? "internal" : "private";
		usage = GetUsage(field);
		return true;
	}

	/// <summary>
	/// Adds usage to what is recorded for the field of the current class with that name; an
	/// unknown name changes nothing.
	/// </summary>
	public void MarkFieldUsage(string name, FieldUsage usage)
	{
		VariableSymbol field = FindCurrentClassField(name);
		if (field != null)
		{
			MarkUsage(field, usage);
		}
	}

	/// <summary>
	/// Adds usage to what is recorded for a variable or field.
	/// </summary>
	private void MarkUsage(VariableSymbol variable, FieldUsage usage)
	{
		_usageByVariable[variable] = GetUsage(variable) | usage;
	}

	/// <summary>
	/// How a variable or field has been used so far (None when nothing is recorded).
	/// </summary>
	public FieldUsage GetUsage(VariableSymbol variable)
	{
		FieldUsage usage;
		return _usageByVariable.TryGetValue(variable, out usage) ? usage : FieldUsage.None;
	}

	/// <summary>
	/// Collects every base type of a user type, walking up through the user base types.
	/// </summary>
	public void CollectBaseTypes(string name, int arity, HashSet<TypeReference> baseTypes)
	{
		TypeSymbol type = LookupType(name, arity);
		if (type == null)
		{
			return;
		}
		foreach (TypeReference baseType in type.BaseTypeReferences)
		{
			if (baseTypes.Add(baseType))
			{
				CollectBaseTypes(baseType.Name, baseType.GenericArgCount, baseTypes);
			}
		}
	}

	/// <summary>
	/// Collects the interfaces a user type implements, also through its user base types: base
	/// types recorded as user interfaces, and base types that are not user types but are named
	/// like an interface ("IName").
	/// </summary>
	public void CollectInterfaces(string name, int arity, HashSet<TypeReference> interfaces)
	{
		TypeSymbol type = LookupType(name, arity);
		if (type == null)
		{
			return;
		}
		foreach (TypeReference baseType in type.BaseTypeReferences)
		{
			TypeSymbol baseUserType = LookupType(baseType.Name, baseType.GenericArgCount);
			if (baseUserType != null)
			{
				if (baseUserType.Kind == TypeKind.InterfaceType)
				{
					interfaces.Add(baseType);
				}
				CollectInterfaces(baseType.Name, baseType.GenericArgCount, interfaces);
			}
			else if (IsInterfaceStyleName(baseType.Name))
			{
				interfaces.Add(baseType);
			}
		}
	}

	private static bool IsInterfaceStyleName(string name)
	{
		int dot = name.LastIndexOf('.');
		string simpleName = dot > -1 ? name.Substring(dot + 1) : name;
		return simpleName.Length > 1 && simpleName[0] == 'I' && char.IsUpper(simpleName[1]);
	}

	/// <summary>
	/// A user struct of that name (any arity).
	/// </summary>
	public static bool IsStructType(string typeName)
	{
		TypeSymbol type = SymbolTable.Instance.LookupType(typeName, -1);
		return type != null && type.Kind == TypeKind.DotNetStructType;
	}

	public bool IsValueType(string typeName) => IsStructType(typeName);

	/// <summary>
	/// A user enum of that name; qualifiedName is its qualified name ("" when not an enum).
	/// </summary>
	public static bool IsEnumType(string typeName, out string qualifiedName)
	{
		TypeSymbol type = SymbolTable.Instance.LookupType(typeName, 0);
		if (type != null && type.Kind == TypeKind.EnumType)
		{
			qualifiedName = type.QualifiedName;
			return true;
		}
		qualifiedName = "";
		return false;
	}

	public static bool IsEnumType(string typeName) => IsEnumType(typeName, out _);

	/// <summary>
	/// The name at position is the target of an assignment: followed by "=" (not "==" or "=>"),
	/// a compound assignment ("+=", "??=", "&lt;&lt;=" ...), or "++"/"--" after or before it.
	/// </summary>
	public static bool IsAssignedAt(string text, string name, int position)
	{
		int after = position + name.Length;
		while (after < text.Length && char.IsWhiteSpace(text[after]))
		{
			after++;
		}
		if (after < text.Length)
		{
			string rest = text.Substring(after);
			if (rest.StartsWith("++") || rest.StartsWith("--"))
			{
				return true;
			}
			if (rest[0] == '=')
			{
				return rest.Length == 1 || (rest[1] != '=' && rest[1] != '>');
			}
			foreach (string compound in CompoundAssignments)
			{
				if (rest.StartsWith(compound))
				{
					return true;
				}
			}
		}
		int before = position - 1;
		while (before >= 0 && char.IsWhiteSpace(text[before]))
		{
			before--;
		}
		return before >= 1 && ((text[before] == '+' && text[before - 1] == '+') || (text[before] == '-' && text[before - 1] == '-'));
	}

	private static readonly string[] CompoundAssignments = { "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=", "<<=", ">>=", ">>>=", "??=" };
}
