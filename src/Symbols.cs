// Symbol records of the SymbolTable, and the other names the code uses for them.
// A method, property or indexer symbol is the existing DefinedTypeDirectives (same 26-slot
// constructor; ApplyToClassLevel / ApplyToNestedOrGlobal / ApplyToGlobalReference are the method
// call rewrites). A field or variable symbol is the existing MemberReference (same 17-slot
// constructor; ConvertClassLevel / ConvertExternal / ConvertLocal / TryConvertAt). A constructor
// symbol is the existing OptionalArgumentCallConverter (same 7-slot constructor; ProcessBaseCall
// = this(...), ProcessThisCall = super(...), ProcessCall = new T(...)).
global using MethodSymbol = CSharpToJavaLogic.DefinedTypeDirectives;
global using VariableSymbol = CSharpToJavaLogic.MemberReference;
global using LocalVariable = CSharpToJavaLogic.MemberReference;
global using LocalVariableInfo = CSharpToJavaLogic.MemberReference;
global using VariableDetails = CSharpToJavaLogic.MemberReference;
global using ConstructorSymbol = OptionalArgumentCallConverter;
global using Copyright_LorriVik_g361 = MemberDeclaration;
global using DefinedTypeInfo = MemberDeclaration;
global using CalledMethodInfo = MemberDeclaration;
global using Copyright_LorriVik_g2806 = ParameterSymbol;
global using ParameterInfo = ParameterSymbol;
global using MethodParameter = ParameterSymbol;
global using DelegateSignature = DelegateSymbol;
global using KnownType = TypeSymbol;
global using UserType = TypeSymbol;
global using MemberTypeMap = TypeSymbol;
// A type parameter of a user type is kept as its name.
global using TypeParameter = System.String;
// Enums the symbol records take under other names.
global using NameChange = NameConflictKind;
global using MappingKind = NameConflictKind;
global using NamingMode = NamingConvention;
global using MemberSource = CodeOrigin;
// The stream kind of a field or variable: last slot of the variable symbol and of every
// variable/field registration call.
global using StreamType = JavaStreamType;
global using FieldType = JavaStreamType;
global using ConverterFlags = JavaStreamType;
global using PropertyAccessors = JavaStreamType;
global using MemberKind = JavaStreamType;
global using VariableFlags = JavaStreamType;
global using TypeParameterModifier = JavaStreamType;

using System.Collections.Generic;

/// <summary>
/// The declaration facts of a method, property, event or called member: its name, whether it
/// returns a value, its parameter counts and flags.
/// </summary>
internal sealed class MemberDeclaration
{
	public MemberDeclaration(string name, bool returnsValue, bool isNested, bool isProperty, int parameterCount, int requiredParameterCount, bool hasParamsArray, bool isStatic, bool isFinal)
	{
		Name = name;
		ReturnsValue = returnsValue;
		IsNested = isNested;
		IsProperty = isProperty;
		ParameterCount = parameterCount;
		RequiredParameterCount = requiredParameterCount;
		HasParamsArray = hasParamsArray;
		IsStatic = isStatic;
		IsFinal = isFinal;
	}

	public string Name { get; }
	public string _name => Name;
	public bool ReturnsValue { get; }
	public bool IsMethod => ReturnsValue;
	public bool IsNested { get; }
	public bool IsProperty { get; }
	public int ParameterCount { get; }
	public int MaxArgumentCount => ParameterCount;
	public int RequiredParameterCount { get; }
	public int OptionalParameterCount => RequiredParameterCount;
	public bool HasParamsArray { get; }

	/// <summary>
	/// The params array is always the last parameter; -1 when there is none.
	/// </summary>
	public int ParamsArrayIndex => HasParamsArray ? ParameterCount - 1 : -1;
	public bool IsStatic { get; }
	public bool IsFinal { get; }
	public bool IsVirtual { get; init; }
}

/// <summary>
/// One declared parameter: name, Java type name, array suffix, type arguments, default value,
/// ref/out/params, and the C# type it was declared with.
/// </summary>
internal class ParameterSymbol
{
	public ParameterSymbol(string name, string typeName, string arraySuffix, string typeArguments, string defaultValue, bool isRef, bool isOut, TypeReference type, bool isParams)
	{
		Name = name;
		TypeName = typeName;
		ArraySuffix = arraySuffix;
		TypeArguments = typeArguments;
		DefaultValue = defaultValue;
		IsRef = isRef;
		IsOut = isOut;
		Type = type;
		IsParams = isParams;
	}

	public string Name { get; }
	public string _name => Name;
	public string TypeName { get; }
	public string ArraySuffix { get; }
	public string AccessThenMethodness => ArraySuffix;
	public string TypeArguments { get; }
	public string GenericPart => TypeArguments;
	public string DefaultValue { get; }
	public string DefaultArgument => DefaultValue;

	/// <summary>A parameter with a default value may be left out of a call.</summary>
	public bool IsOptional => DefaultValue.Length > 0;
	public bool IsRef { get; }
	public bool IsOut { get; }
	public bool IsParams { get; }
	public TypeReference Type { get; }

	/// <summary>"ref", "out", "params" or "".</summary>
	public string Modifier => IsRef ? "ref" : IsOut ? "out" : IsParams ? "params" : "";

	private DeclaredTypeRecord _declaredGenericType;

	/// <summary>
	/// The declared type ("T", "List&lt;T&gt;[]") recorded in the class context, as the generic
	/// resolver (GenericTypeResolver) reads it to put the type arguments of a call in for its
	/// type parameters; recorded on first use. A parameter without a type (__arglist) records
	/// nothing.
	/// </summary>
	public DeclaredTypeRecord DeclaredGenericType => _declaredGenericType ??= Type == null || Type.Name.Length == 0 ? new DeclaredTypeRecord() : new DeclaredTypeRecord(Type.Name, Type.TypeArguments + Type.ArraySuffix);
	public DeclaredTypeRecord GenericParameters => DeclaredGenericType;

	// The parts of the parameter type as the replacement rules read them: "List", "<int>", "[]".
	public string Prefix => TypeName;
	public string Body => TypeArguments;
	public string Suffix => ArraySuffix;

	private TargetTypeLiteralConverter _expectedType;

	/// <summary>
	/// The value converter of the parameter type, which adapts an argument to it (a numeric
	/// literal for a long parameter gets "L"); made on first use and kept until Reset.
	/// </summary>
	public TargetTypeLiteralConverter ExpectedType => _expectedType ??= new TargetTypeLiteralConverter(TypeName, TypeArguments, ArraySuffix);
	public TargetTypeLiteralConverter Converter => ExpectedType;

	/// <summary>
	/// Drops the value converter kept by the parameter, so a copy made with Clone gets its own.
	/// </summary>
	public void Reset()
	{
		_expectedType = null;
	}

	public ParameterSymbol Clone => (ParameterSymbol)MemberwiseClone();
}

/// <summary>
/// A type named by its name and type arguments, e.g. "Dictionary" with "&lt;K, V&gt;"; two
/// references are equal when name and number of type arguments are.
/// </summary>
internal sealed class TypeReference
{
	public TypeReference() : this("", "")
	{
	}

	public TypeReference(string name, string typeArguments, string arraySuffix = "")
	{
		Name = name;
		TypeArguments = typeArguments;
		ArraySuffix = arraySuffix;
	}

	public string Name { get; }
	public string TypeArguments { get; }
	public string ArraySuffix { get; }
	public int GenericArgCount => TypeArguments.Length > 0 ? GenericArgumentText.CountTypeArguments(TypeArguments) : 0;

	public override bool Equals(object obj)
	{
		TypeReference other = obj as TypeReference;
		return other != null && other.Name == Name && other.GenericArgCount == GenericArgCount;
	}

	public override int GetHashCode() => System.HashCode.Combine(Name, GenericArgCount);
}

/// <summary>
/// A delegate type as a Java functional shape: qualified name and arity, whether invoke returns
/// a value, the Java type parameters ("&lt;T&gt;"), the parameter list ("(int a, String b)"), the
/// argument list ("(a, b)"), the invoke signature, and the parameter counts and parameters.
/// </summary>
internal class DelegateSymbol
{
	public DelegateSymbol(string qualifiedName, int arity, bool returnsValue, string typeParameters, string parameterList, string argumentList, string signature, int parameterCount, int requiredParameterCount, List<ParameterSymbol> parameters)
	{
		QualifiedName = qualifiedName;
		Arity = arity;
		ReturnsValue = returnsValue;
		TypeParameters = typeParameters;
		ParameterList = parameterList;
		ArgumentList = argumentList;
		Signature = signature;
		ParameterCount = parameterCount;
		RequiredParameterCount = requiredParameterCount;
		Parameters = parameters;
	}

	public string QualifiedName { get; }
	public string Copyright_LorriVik_g286 => QualifiedName;
	public int Arity { get; }
	public int TypeArgumentCount => Arity;
	public bool ReturnsValue { get; }
	public bool HasReturnValue => ReturnsValue;
	public string TypeParameters { get; }
	public string JavaTypeParameters => TypeParameters;
	public string ParameterList { get; }
	public string JavaParameterList => ParameterList;
	public string ArgumentList { get; }
	public string JavaArgumentList => ArgumentList;
	public string Signature { get; }
	public string Copyright_LorriVik_g2696 => Signature;
	public int ParameterCount { get; }
	public int MaxArgumentCount => ParameterCount;
	public int RequiredParameterCount { get; }
	public int MinArgumentCount => RequiredParameterCount;
	public List<ParameterSymbol> Parameters { get; }
	public List<ParameterSymbol> DeclaredParameters => Parameters;

	// The functional-interface slots as VariableMapping reads them (passed on in the order
	// JavaConversionHelper.FormatLambda takes them).
	public string InterfaceName => TypeParameters;
	public bool MethodName => ReturnsValue;
	public string ReturnType => ParameterList;
	public string ParameterTypes => Signature;
	public string ParameterNames => ArgumentList;
}

/// <summary>
/// An event of a class, with the functional shape of its delegate: the lambda parameters
/// ("(int a)"), the argument list built from them ("(a)") and whether the delegate returns a
/// value. Two event symbols are equal when name, class, delegate type and static flag are.
/// </summary>
internal sealed class EventSymbol
{
	public EventSymbol(string name, string delegateType, string className, bool isStatic, bool isPrivate, bool isAbstract, string typeParameters, string parameterList, string signature, bool returnsValue, MemberDeclaration memberInfo)
	{
		Name = name;
		DelegateType = delegateType;
		ClassName = className;
		IsStatic = isStatic;
		IsPrivate = isPrivate;
		IsAbstract = isAbstract;
		TypeParameters = typeParameters;
		LambdaParameters = parameterList;
		Signature = signature;
		ReturnsValue = returnsValue;
		MemberInfo = memberInfo;
		ArgumentList = BuildArgumentList(parameterList);
	}

	public string Name { get; }
	public string DelegateType { get; }
	public string ClassName { get; }
	public bool IsStatic { get; }
	public bool IsPrivate { get; }
	public bool IsAbstract { get; }
	public string TypeParameters { get; }
	public string LambdaParameters { get; }
	public string Signature { get; }
	public bool ReturnsValue { get; }
	public MemberDeclaration MemberInfo { get; }
	public string ArgumentList { get; }

	/// <summary>
	/// "(int a, List&lt;String&gt; b)" gives "(a, b)"; "()" gives "()".
	/// </summary>
	private static string BuildArgumentList(string parameterList)
	{
		string inner = parameterList.Trim();
		if (inner.StartsWith('(') && inner.EndsWith(')'))
		{
			inner = inner.Substring(1, inner.Length - 2);
		}
		string arguments = "";
		if (inner.Trim().Length > 0)
		{
			List<string> items = CodeTextSearch.SplitTopLevel(inner, ',', false);
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
				{
					arguments += ", ";
				}
				arguments += IdentifierReader.ReadWordEndingAt(items[i].Trim(), -1);
			}
		}
		return "(" + arguments + ")";
	}

	/// <summary>
	/// The same event as seen from a derived class: owned by derivedClassName.
	/// </summary>
	public static EventSymbol ForDerivedClass(EventSymbol baseEvent, string derivedClassName, string baseClassName)
	{
		return new EventSymbol(baseEvent.Name, baseEvent.DelegateType, derivedClassName, baseEvent.IsStatic, baseEvent.IsPrivate, baseEvent.IsAbstract, baseEvent.TypeParameters, baseEvent.LambdaParameters, baseEvent.Signature, baseEvent.ReturnsValue, baseEvent.MemberInfo);
	}

	/// <summary>
	/// The symbol of a parsed event declaration, its delegate looked up among the user delegates
	/// and then the library types; null when the delegate type is known to neither.
	/// </summary>
	public static EventSymbol FromDeclaration(EventDeclaration declaration)
	{
		int angle = declaration.DelegateType.IndexOf('<');
		string delegateName = angle > -1 ? declaration.DelegateType.Substring(0, angle).Trim() : declaration.DelegateType;
		string typeArguments = angle > -1 ? declaration.DelegateType.Substring(angle) : "";
		int arity = typeArguments.Length > 0 ? GenericArgumentText.CountTypeArguments(typeArguments) : 0;
		DelegateSymbol delegateSymbol = SymbolTable.Instance.GetDelegate(delegateName, arity) ?? ExternalTypes.Instance.FindDelegate(delegateName, arity);
		if (delegateSymbol == null)
		{
			return null;
		}
		MemberDeclaration memberInfo = new MemberDeclaration(declaration.Name, delegateSymbol.ReturnsValue, false, false, delegateSymbol.ParameterCount, delegateSymbol.RequiredParameterCount, false, declaration.IsStatic, false);
		return new EventSymbol(declaration.Name, declaration.DelegateType, declaration.ClassName, declaration.IsStatic, declaration.IsPrivate, declaration.IsAbstract, delegateSymbol.TypeParameters, delegateSymbol.ParameterList, delegateSymbol.Signature, delegateSymbol.ReturnsValue, memberInfo);
	}

	public override bool Equals(object obj)
	{
		EventSymbol other = obj as EventSymbol;
		return other != null && other.Name == Name && other.ClassName == ClassName && other.DelegateType == DelegateType && other.IsStatic == IsStatic;
	}

	public override int GetHashCode() => System.HashCode.Combine(Name, ClassName, DelegateType, IsStatic);
}

/// <summary>
/// A parsed event declaration: event name, delegate type as written, owning class and
/// modifiers.
/// </summary>
internal sealed class EventDeclaration
{
	public EventDeclaration(string name, string delegateType, string className, bool isStatic, bool isPrivate, bool isAbstract)
	{
		Name = name;
		DelegateType = delegateType;
		ClassName = className;
		IsStatic = isStatic;
		IsPrivate = isPrivate;
		IsAbstract = isAbstract;
	}

	public string Name { get; }
	public string DelegateType { get; }
	public string ClassName { get; }
	public bool IsStatic { get; }
	public bool IsPrivate { get; }
	public bool IsAbstract { get; }
}

/// <summary>
/// An interface recorded by name and arity.
/// </summary>
internal sealed class InterfaceSymbol
{
	public InterfaceSymbol(string name, int arity)
	{
		Name = name;
		Arity = arity;
	}

	public string Name { get; }
	public int Arity { get; }
}

/// <summary>
/// A member read from a referenced assembly: its name, return type, declaration facts, and
/// whether it is also recorded on the current user type.
/// </summary>
internal sealed class ExternalMember
{
	public ExternalMember(string name, TypeReference returnType, MemberDeclaration declaration, bool addToCurrentType)
	{
		Name = name;
		ReturnType = returnType;
		Declaration = declaration;
		AddToCurrentType = addToCurrentType;
	}

	public string Name { get; }
	public TypeReference ReturnType { get; }
	public MemberDeclaration Declaration { get; }
	public bool AddToCurrentType { get; }
}

/// <summary>
/// A user type (class, struct, interface, enum, delegate or record): qualified and simple name,
/// kind, type parameters and base types, the access modifiers its declarations were written
/// with, and the members, indexers, generic methods and enum constant values recorded for it.
/// </summary>
internal sealed class TypeSymbol
{
	private readonly List<string> _baseTypes = new List<string>();
	private readonly List<TypeMember> _members = new List<TypeMember>();
	private readonly List<IndexerInfo> _indexers = new List<IndexerInfo>();
	private readonly List<GenericMethod> _genericMethods = new List<GenericMethod>();
	private readonly Dictionary<string, string> _enumConstantValues = new Dictionary<string, string>();

	public TypeSymbol(string qualifiedName, string name, TypeKind kind, string baseTypes, List<string> typeParameters)
	{
		QualifiedName = qualifiedName;
		Name = name;
		Kind = kind;
		TypeParameters = typeParameters ?? new List<string>();
		AddBaseTypes(baseTypes);
	}

	public string QualifiedName { get; }
	public string Copyright_LorriVik_g286 => QualifiedName;
	public string Name { get; }
	public TypeKind Kind { get; }
	public IReadOnlyList<TypeParameter> TypeParameters { get; }
	public int GenericArgCount => TypeParameters.Count;

	/// <summary>
	/// The access modifiers written on a declaration of the type ("public", "protected
	/// internal"), "" while none had any. A part of a partial type written without them takes
	/// these (TypeDeclarationConverter).
	/// </summary>
	public string AccessModifiers { get; private set; } = "";

	/// <summary>The members recorded for the type, in the order they were recorded.</summary>
	public IReadOnlyList<TypeMember> Members => _members;

	/// <summary>The indexers declared in the type, in declaration order.</summary>
	public IReadOnlyList<IndexerInfo> Indexers => _indexers;

	/// <summary>
	/// Keeps the access modifiers of a declaration of the type, unless an earlier declaration
	/// (another part of a partial type) already gave some; "" changes nothing.
	/// </summary>
	public void AddAccessModifiers(string accessModifiers)
	{
		if (AccessModifiers.Length == 0)
		{
			AccessModifiers = accessModifiers.Trim();
		}
	}

	/// <summary>
	/// Records an indexer of the type: its return type as declared ("List&lt;int&gt;[]") and its
	/// accessors.
	/// </summary>
	public void AddIndexer(string returnType, bool hasGetter, bool hasSetter)
	{
		_indexers.Add(new IndexerInfo(returnType, hasGetter, hasSetter));
	}

	/// <summary>A class (not a struct, interface, enum, delegate or record).</summary>
	public bool IsPlainClass => Kind == TypeKind.ClassType;

	/// <summary>The base types as references ("Base&lt;T&gt;" gives name "Base", "&lt;T&gt;").</summary>
	public IEnumerable<TypeReference> BaseTypeReferences
	{
		get
		{
			foreach (string baseType in _baseTypes)
			{
				yield return ToReference(baseType);
			}
		}
	}

	/// <summary>The first base type, or null when there is none.</summary>
	public TypeReference BaseType => _baseTypes.Count > 0 ? ToReference(_baseTypes[0]) : null;

	private static TypeReference ToReference(string baseType)
	{
		int angle = baseType.IndexOf('<');
		if (angle > -1)
		{
			return new TypeReference(baseType.Substring(0, angle).Trim(), baseType.Substring(angle).Trim());
		}
		return new TypeReference(baseType, "");
	}

	/// <summary>
	/// Adds the base types of a base list such as ": IBar, IBaz&lt;T&gt;" (the colon is optional);
	/// ones already recorded are not added twice, so partial declarations accumulate.
	/// </summary>
	public void AddBaseTypes(string baseTypes)
	{
		if (string.IsNullOrWhiteSpace(baseTypes))
		{
			return;
		}
		foreach (string item in CodeTextSearch.SplitTopLevel(baseTypes.Trim().TrimStart(':'), ',', true))
		{
			string baseType = item.Trim();
			if (baseType.Length > 0 && !_baseTypes.Contains(baseType))
			{
				_baseTypes.Add(baseType);
			}
		}
	}

	public void AddField(string name, bool isArray, CodeOrigin origin, bool isPrivate)
	{
		_members.Add(new TypeMember(name, MemberCategory.Fields, isArray, origin, isPrivate, false, 0, 0, false));
	}

	public void SetMemberTypeOfName(string name, bool isArray, CodeOrigin origin, bool isPrivate) => AddField(name, isArray, origin, isPrivate);

	public void AddProperty(string name, bool isArray, CodeOrigin origin, bool isPrivate)
	{
		_members.Add(new TypeMember(name, MemberCategory.Properties, isArray, origin, isPrivate, true, 0, 0, false));
	}

	public void AddMethod(string name, bool returnsValue, int parameterCount, int requiredParameterCount, bool isArray, CodeOrigin origin, bool isPrivate, bool isVirtual)
	{
		_members.Add(new TypeMember(name, MemberCategory.Methods, isArray, origin, isPrivate, returnsValue, parameterCount, requiredParameterCount, isVirtual));
	}

	public void AddGenericMethod(string name, List<ParameterSymbol> parameters, string typeParameters)
	{
		_genericMethods.Add(new GenericMethod(name, parameters, typeParameters));
	}

	/// <summary>
	/// Records the value text written for an enum constant ("A = 1", "B = A").
	/// </summary>
	public void AddEnumConstant(string name, string value)
	{
		_enumConstantValues[name] = value.Trim();
	}

	/// <summary>
	/// The other constants of this enum that have the same value as label: a Java switch over
	/// the enum needs a case for each of them. Values are compared after following constants
	/// written as another constant ("B = A"); a constant with no recorded value only equals
	/// itself and the constants defined as it. Null when there are none.
	/// </summary>
	public IReadOnlyList<string> GetAdditionalCaseLabels(string typeName, string label)
	{
		string labelValue = ResolveEnumValue(label);
		List<string> labels = null;
		foreach (string constant in _enumConstantValues.Keys)
		{
			if (constant != label && ResolveEnumValue(constant) == labelValue)
			{
				labels ??= new List<string>();
				labels.Add(constant);
			}
		}
		if (labelValue != label && _enumConstantValues.ContainsKey(label) && !_enumConstantValues.ContainsKey(labelValue) && labelValue.Length > 0 && IdentifierReader.IsIdentifier(labelValue))
		{
			labels ??= new List<string>();
			labels.Add(labelValue);
		}
		return labels;
	}

	private string ResolveEnumValue(string constant)
	{
		string value = constant;
		HashSet<string> seen = new HashSet<string>();
		while (seen.Add(value))
		{
			string next;
			string unqualified = value.StartsWith(Name + ".") ? value.Substring(Name.Length + 1) : value;
			if (!_enumConstantValues.TryGetValue(unqualified, out next))
			{
				return unqualified;
			}
			value = next;
		}
		return value;
	}

	private sealed record GenericMethod(string Name, List<ParameterSymbol> Parameters, string TypeParameters);
}

/// <summary>
/// A member recorded for a user type (TypeSymbol.Members): its name and category (field,
/// property or method), whether its type is an array, where it comes from, and for a method
/// whether it returns a value, its parameter counts and whether it is virtual.
/// </summary>
internal sealed record TypeMember(string Name, MemberCategory Category, bool IsArray, CodeOrigin Origin, bool IsPrivate, bool ReturnsValue, int ParameterCount, int RequiredParameterCount, bool IsVirtual);

/// <summary>
/// How a variable or field is used by the statements converted so far: written at all, and
/// written from outside the scope it was declared in (a lambda or local function writing a
/// local of its enclosing method). None while no write is recorded.
/// </summary>
[System.Flags]
internal enum FieldUsage
{
	None = 0,
	Written = 1,
	WrittenOutside = 2
}
