using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// Base of ReplacementSetManager: the replacement sets in two groups. The primary group (_g89)
/// holds one set per assembly named in the settings (key "reference_assemblies", file paths
/// separated by ';'): the libraries the converted code uses. The secondary group (_g90) holds
/// the set of the .NET core library (the assembly of System.Object). Each group is read on
/// first use; _g102 drops both, so the next use reads them again with the settings then in
/// force.
/// </summary>
public abstract class _g88
{
	private const string ReferenceAssembliesKey = "reference_assemblies";

	private ReplacementSetGroup primarySets;
	private ReplacementSetGroup secondarySets;

	private protected ReplacementSetGroup _g89
	{
		get
		{
			if (primarySets == null)
				primarySets = ReadReferencedAssemblies();
			return primarySets;
		}
	}

	private protected ReplacementSetGroup _g90
	{
		get
		{
			if (secondarySets == null)
			{
				secondarySets = new ReplacementSetGroup();
				secondarySets.Add(_g2502.FromAssembly(typeof(object).Assembly));
			}
			return secondarySets;
		}
	}

	public virtual void _g102()
	{
		primarySets = null;
		secondarySets = null;
	}

	/// <summary>
	/// An assembly that cannot be loaded gets no set; it is reported once per reading, with the
	/// message of UnresolvedAssemblyReference.
	/// </summary>
	private static ReplacementSetGroup ReadReferencedAssemblies()
	{
		ReplacementSetGroup group = new ReplacementSetGroup();
		List<UnresolvedAssemblyReference> unresolved = new List<UnresolvedAssemblyReference>();
		foreach (string entry in OptionStore.GetString(ReferenceAssembliesKey, "").Split(';'))
		{
			string path = entry.Trim();
			if (path.Length == 0)
				continue;
			System.Reflection.Assembly assembly;
			try
			{
				assembly = System.Reflection.Assembly.LoadFrom(path);
			}
			catch (Exception exception) when (exception is System.IO.IOException || exception is BadImageFormatException)
			{
				int count = unresolved.Count;
				UnresolvedAssemblyReference.AddIfMissing(unresolved, path, "", true);
				if (unresolved.Count > count)
					unresolved[count].WriteMessage();
				continue;
			}
			group.Add(_g2502.FromAssembly(assembly));
		}
		return group;
	}
}

/// <summary>
/// One group of replacement sets, in the order they were added; _g230 lists them.
/// </summary>
internal sealed class ReplacementSetGroup
{
	private readonly List<_g2502> sets = new List<_g2502>();

	public IReadOnlyList<_g2502> _g230 => sets;

	public void Add(_g2502 set)
	{
		sets.Add(set);
	}
}

/// <summary>
/// One replacement set: the public types of one .NET assembly, found by their qualified name
/// ("System.Text.StringBuilder") or simple name ("StringBuilder"), with or without a type
/// argument list, and a C# type keyword ("string") as the type it stands for. It answers what a
/// type is (interface, delegate with its Java functional shape, enum with its underlying basic
/// type) and holds one replacement rule (MethodReplacementRule) per public constructor, method,
/// property (indexers excepted) and field; the rules of a type are read the first time the
/// type is asked for. The conversion members hand a use of a member to the rules of that name
/// and kind on the qualifier's type and stop at the first rule that converts it.
/// </summary>
internal sealed class _g2502
{
	private static readonly Dictionary<string, string> typeKeywords = new Dictionary<string, string>
	{
		{ "bool", "System.Boolean" }, { "byte", "System.Byte" }, { "sbyte", "System.SByte" }, { "char", "System.Char" },
		{ "decimal", "System.Decimal" }, { "double", "System.Double" }, { "float", "System.Single" }, { "int", "System.Int32" },
		{ "uint", "System.UInt32" }, { "nint", "System.IntPtr" }, { "nuint", "System.UIntPtr" }, { "long", "System.Int64" },
		{ "ulong", "System.UInt64" }, { "short", "System.Int16" }, { "ushort", "System.UInt16" }, { "object", "System.Object" },
		{ "string", "System.String" }
	};

	private readonly Dictionary<string, List<Type>> typesBySimpleName = new Dictionary<string, List<Type>>();
	private readonly Dictionary<Type, TypeRules> rulesByType = new Dictionary<Type, TypeRules>();
	private readonly Dictionary<Type, DelegateSymbol> delegatesByType = new Dictionary<Type, DelegateSymbol>();

	private _g2502(IEnumerable<Type> types)
	{
		foreach (Type type in types)
		{
			if (type == null || !(type.IsPublic || type.IsNestedPublic))
				continue;
			if (Copyright_LorriVik_g2506 == null)
				Copyright_LorriVik_g2506 = new Dictionary<string, List<Type>>();
			AddType(Copyright_LorriVik_g2506, QualifiedName(type), type);
			AddType(typesBySimpleName, SimpleName(type), type);
		}
	}

	/// <summary>
	/// The set of the public types of an assembly. Types that cannot be loaded (a dependency of
	/// the assembly is missing) are left out.
	/// </summary>
	public static _g2502 FromAssembly(System.Reflection.Assembly assembly)
	{
		Type[] types;
		try
		{
			types = assembly.GetTypes();
		}
		catch (System.Reflection.ReflectionTypeLoadException exception)
		{
			types = exception.Types;
		}
		return new _g2502(types);
	}

	/// <summary>
	/// The types of the set by qualified name (no arity suffix, '.' between nested types); null
	/// when the set has no public type.
	/// </summary>
	public Dictionary<string, List<Type>> Copyright_LorriVik_g2506 { get; }

	/// <summary>
	/// True when the set has a type named typeName, or else one named strippedName.
	/// </summary>
	public bool _g2492(string typeName, string strippedName)
	{
		return FindTypes(typeName, -1).Count > 0 || FindTypes(strippedName, -1).Count > 0;
	}

	/// <summary>
	/// True when name with that number of type arguments is an interface of the set.
	/// </summary>
	public bool Copyright_LorriVik_g1006(string name, int arity)
	{
		return FindTypes(name, arity).Exists(type => type.IsInterface);
	}

	/// <summary>
	/// The Java functional shape of the delegate type name with that number of type arguments;
	/// null when the set has no such delegate.
	/// </summary>
	public DelegateSymbol _g200(string name, int arity)
	{
		foreach (Type type in FindTypes(name, arity))
		{
			if (type.IsSubclassOf(typeof(MulticastDelegate)))
				return DelegateOf(type);
		}
		return null;
	}

	/// <summary>
	/// True when name with that number of type arguments is a delegate type of the set.
	/// </summary>
	public bool Copyright_LorriVik_g201(string name, int arity)
	{
		return _g200(name, arity) != null;
	}

	/// <summary>
	/// The basic type underlying the enum type name ("System.DayOfWeek" gives Int); None when
	/// name is not an enum of the set.
	/// </summary>
	public PrimitiveKind Copyright_LorriVik_g2486(string name)
	{
		foreach (Type type in FindTypes(name, 0))
		{
			if (type.IsEnum)
				return Copyright_LorriVik_g2286._g2349(Enum.GetUnderlyingType(type).FullName);
		}
		return PrimitiveKind.None;
	}

	/// <summary>
	/// True when typeName is a type of the set and name stands for that same type (simple or
	/// qualified, "StringBuilder" and "System.Text.StringBuilder").
	/// </summary>
	public bool _g197(string name, string typeName)
	{
		List<Type> types = FindTypes(typeName, -1);
		if (types.Count == 0)
			return false;
		return FindTypes(name, -1).Exists(types.Contains);
	}

	/// <summary>
	/// Whether memberName is a property of the qualifier's type: true with isStaticProperty
	/// telling whether it is static and propertyType its type as C# text. The line and the
	/// qualifier text, and whether the reference is static, are carried by the caller's shape.
	/// </summary>
	public bool Copyright_LorriVik_g131(string line, string qualifier, _g374 typeInfo, string memberName, out bool isStaticProperty, out string propertyType, bool isStaticReference)
	{
		isStaticProperty = false;
		propertyType = "";
		foreach (Type type in FindTypes(typeInfo.TypeName, -1))
		{
			foreach (MethodReplacementRule rule in RulesOf(type).Properties)
			{
				if (rule.SourceName == memberName)
				{
					isStaticProperty = rule.IsStatic;
					propertyType = rule.ReturnTypeName;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// An object creation "new T(...)" whose '(' is at parenIndex: the constructor rules of the
	/// type (found by typeName as written, or else by its simple name strippedName) convert its
	/// argument list.
	/// </summary>
	public bool _g2512(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, ConversionContext context, string strippedName, string typeName, int parenIndex)
	{
		List<Type> types = FindTypes(typeName, -1);
		if (types.Count == 0)
			types = FindTypes(strippedName, -1);
		foreach (Type type in types)
		{
			foreach (MethodReplacementRule rule in RulesOf(type).Constructors)
			{
				int nameIndex = _g730.Copyright_LorriVik_g746(line, rule.ConvertedSourceName, parenIndex);
				if (nameIndex > -1 && rule.ConvertConvertedCallArguments(ref line, nameIndex, typeName, output, lines, ref lineIndex, context._g2612.Count, context, parenIndex))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The argument list of a call of memberName (starting at memberStart) on the qualifier's
	/// type: the method rules of that name and static-ness convert it. flag is the statement
	/// flag and text the current type name the rules match with; level is the block depth new
	/// local declarations are registered at.
	/// </summary>
	public bool _g2513(ref string line, _g374 typeInfo, StringBuilder output, List<string> lines, ref int lineIndex, bool flag, string text, string memberName, int memberStart, int level, ConversionContext context, bool isStatic)
	{
		foreach (MethodReplacementRule rule in FindRules(typeInfo, memberName, isStatic, RecipeType.Methods))
		{
			if (rule.ConvertCallArguments(ref line, memberStart, text, flag, output, lines, ref lineIndex, isStatic, level, context))
				return true;
		}
		return false;
	}

	/// <summary>
	/// A use of the method memberName at memberStart: a method rule with a replacement (a
	/// method returning a value) converts it; memberStart follows the use.
	/// </summary>
	public bool _g2514(ref string line, _g374 typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic)
	{
		foreach (MethodReplacementRule rule in FindRules(typeInfo, memberName, isStatic, RecipeType.Methods))
		{
			if (rule.Replacement != null && rule.ConvertMethodCall(ref line, flag, isStatic, text, output, lines, ref lineIndex, ref memberStart, context))
				return true;
		}
		return false;
	}

	/// <summary>
	/// A use of the property memberName at memberStart, converted by the property rule of that
	/// name and static-ness.
	/// </summary>
	public bool _g2515(ref string line, _g374 typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic)
	{
		foreach (MethodReplacementRule rule in FindRules(typeInfo, memberName, isStatic, RecipeType.Properties))
		{
			if (rule.Replacement != null && rule.ConvertPropertyAccess(ref line, flag, isStatic, text, output, lines, ref lineIndex, ref memberStart, context))
				return true;
		}
		return false;
	}

	/// <summary>
	/// A (non-call) use of the field memberName at memberStart, converted by the field rule of
	/// that name and static-ness.
	/// </summary>
	public bool Copyright_LorriVik_g2516(ref string line, _g374 typeInfo, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, string memberName, ref int memberStart, ConversionContext context, bool isStatic)
	{
		foreach (MethodReplacementRule rule in FindRules(typeInfo, memberName, isStatic, RecipeType.Fields))
		{
			if (rule.Replacement != null && rule.ConvertMemberReference(ref line, flag, isStatic, text, output, lines, ref lineIndex, ref memberStart, context))
				return true;
		}
		return false;
	}

	private List<MethodReplacementRule> FindRules(_g374 typeInfo, string memberName, bool isStatic, RecipeType kind)
	{
		List<MethodReplacementRule> found = new List<MethodReplacementRule>();
		foreach (Type type in FindTypes(typeInfo.TypeName, -1))
		{
			TypeRules rules = RulesOf(type);
			List<MethodReplacementRule> candidates = kind == RecipeType.Methods ? rules.Methods : kind == RecipeType.Properties ? rules.Properties : rules.Fields;
			foreach (MethodReplacementRule rule in candidates)
			{
				if (rule.SourceName == memberName && rule.IsStatic == isStatic)
					found.Add(rule);
			}
		}
		return found;
	}

	/// <summary>
	/// The types a name stands for: the type argument list is ignored, a C# keyword stands for
	/// its .NET type, a dotted name is looked up as a qualified name and a plain one as a
	/// simple name (which may give types of several namespaces). arity -1 takes any number of
	/// type arguments.
	/// </summary>
	private List<Type> FindTypes(string name, int arity)
	{
		List<Type> found = new List<Type>();
		string text = (name ?? "").Trim();
		int open = text.IndexOf('<');
		if (open > -1)
			text = text.Substring(0, open).TrimEnd();
		if (typeKeywords.TryGetValue(text, out string keywordType))
			text = keywordType;
		List<Type> types = null;
		if (text.IndexOf('.') > -1)
		{
			if (Copyright_LorriVik_g2506 != null)
				Copyright_LorriVik_g2506.TryGetValue(text, out types);
		}
		else
		{
			typesBySimpleName.TryGetValue(text, out types);
		}
		if (types != null)
		{
			foreach (Type type in types)
			{
				if (arity == -1 || Arity(type) == arity)
					found.Add(type);
			}
		}
		return found;
	}

	private static void AddType(Dictionary<string, List<Type>> table, string name, Type type)
	{
		if (!table.TryGetValue(name, out List<Type> types))
		{
			types = new List<Type>();
			table.Add(name, types);
		}
		types.Add(type);
	}

	/// <summary>
	/// "System.Collections.Generic.List`1" (also List&lt;string&gt;) gives
	/// "System.Collections.Generic.List"; "System.Environment+SpecialFolder" gives
	/// "System.Environment.SpecialFolder".
	/// </summary>
	private static string QualifiedName(Type type)
	{
		if (type.IsGenericType)
			type = type.GetGenericTypeDefinition();
		string name = type.FullName ?? type.Name;
		StringBuilder result = new StringBuilder(name.Length);
		for (int index = 0; index < name.Length; index++)
		{
			char c = name[index];
			if (c == '`')
			{
				while (index + 1 < name.Length && char.IsDigit(name[index + 1]))
					index++;
			}
			else
			{
				result.Append(c == '+' ? '.' : c);
			}
		}
		return result.ToString();
	}

	private static string SimpleName(Type type)
	{
		int tick = type.Name.IndexOf('`');
		return tick > -1 ? type.Name.Substring(0, tick) : type.Name;
	}

	/// <summary>
	/// The number of type arguments C# code writes for the type itself ("List`1" 1); a type
	/// nested in a generic type without parameters of its own has 0.
	/// </summary>
	private static int Arity(Type type)
	{
		int tick = type.Name.IndexOf('`');
		return tick > -1 ? int.Parse(type.Name.Substring(tick + 1), CultureInfo.InvariantCulture) : 0;
	}

	/// <summary>
	/// A type as C# text split in three: the name (a C# keyword for a basic type, otherwise the
	/// qualified name; a type parameter by its name), the type argument list ("&lt;int, T&gt;" or "")
	/// and the array suffix ("[]", "[,]" or ""). A ref or out type gives the type it refers to.
	/// </summary>
	private static void SplitType(Type type, out string name, out string typeArguments, out string arraySuffix)
	{
		arraySuffix = "";
		if (type.IsByRef)
			type = type.GetElementType();
		while (type.IsArray)
		{
			arraySuffix += "[" + new string(',', type.GetArrayRank() - 1) + "]";
			type = type.GetElementType();
		}
		typeArguments = "";
		if (type.IsGenericParameter)
		{
			name = type.Name;
			return;
		}
		name = QualifiedName(type);
		foreach (KeyValuePair<string, string> keyword in typeKeywords)
		{
			if (keyword.Value == name)
				name = keyword.Key;
		}
		if (type.IsGenericType)
		{
			List<string> arguments = new List<string>();
			foreach (Type argument in type.GetGenericArguments())
				arguments.Add(TypeText(argument));
			typeArguments = "<" + string.Join(", ", arguments) + ">";
		}
	}

	private static string TypeText(Type type)
	{
		SplitType(type, out string name, out string typeArguments, out string arraySuffix);
		return name + typeArguments + arraySuffix;
	}

	private TypeRules RulesOf(Type type)
	{
		if (!rulesByType.TryGetValue(type, out TypeRules rules))
		{
			rules = new TypeRules(type);
			rulesByType.Add(type, rules);
		}
		return rules;
	}

	/// <summary>
	/// The Java functional shape of a delegate type, as the symbol records describe a delegate
	/// of the converted code: Java type parameters ("&lt;T&gt;"), parameter list ("(T obj)"),
	/// argument list ("(obj)") and the signature of its invoke method ("boolean invoke(T obj)").
	/// Type names are converted to Java (TypeNames.ToJava); type argument lists and array
	/// suffixes are kept as written.
	/// </summary>
	private DelegateSymbol DelegateOf(Type type)
	{
		if (delegatesByType.TryGetValue(type, out DelegateSymbol symbol))
			return symbol;
		System.Reflection.MethodInfo invoke = type.GetMethod("Invoke");
		bool returnsValue = invoke.ReturnType != typeof(void);
		string typeParameters = "";
		if (type.IsGenericType)
		{
			List<string> names = new List<string>();
			foreach (Type argument in type.GetGenericArguments())
				names.Add(argument.Name);
			typeParameters = "<" + string.Join(", ", names) + ">";
		}
		List<ParameterSymbol> parameters = ParametersOf(invoke.GetParameters(), out int required);
		List<string> declarations = new List<string>();
		List<string> argumentNames = new List<string>();
		if (parameters != null)
		{
			foreach (ParameterSymbol parameter in parameters)
			{
				declarations.Add(parameter.TypeName + parameter.TypeArguments + parameter.ArraySuffix + " " + parameter.Name);
				argumentNames.Add(parameter.Name);
			}
		}
		string parameterList = "(" + string.Join(", ", declarations) + ")";
		string returnType = "void";
		if (returnsValue)
		{
			SplitType(invoke.ReturnType, out string returnTypeName, out string returnTypeArguments, out string returnArraySuffix);
			returnType = TypeNames.ToJava(returnTypeName) + returnTypeArguments + returnArraySuffix;
		}
		symbol = new DelegateSymbol(QualifiedName(type), Arity(type), returnsValue, typeParameters, parameterList, "(" + string.Join(", ", argumentNames) + ")", returnType + " invoke" + parameterList, declarations.Count, required, parameters);
		delegatesByType.Add(type, symbol);
		return symbol;
	}

	/// <summary>
	/// The parameters with their Java type, type arguments, array suffix and default value (C#
	/// literal text, "" when there is none); null when there are none. required counts the
	/// parameters a call must give (neither optional nor params).
	/// </summary>
	private static List<ParameterSymbol> ParametersOf(System.Reflection.ParameterInfo[] parameters, out int required)
	{
		required = 0;
		if (parameters.Length == 0)
			return null;
		List<ParameterSymbol> symbols = new List<ParameterSymbol>();
		foreach (System.Reflection.ParameterInfo parameter in parameters)
		{
			SplitType(parameter.ParameterType, out string typeName, out string typeArguments, out string arraySuffix);
			bool isOut = parameter.IsOut && parameter.ParameterType.IsByRef;
			bool isRef = parameter.ParameterType.IsByRef && !isOut && !parameter.IsIn;
			bool isParams = parameter.IsDefined(typeof(ParamArrayAttribute), false);
			string defaultValue = parameter.HasDefaultValue ? DefaultValueText(parameter) : "";
			if (defaultValue.Length == 0 && !isParams)
				required++;
			symbols.Add(new ParameterSymbol(parameter.Name ?? "", TypeNames.ToJava(typeName), arraySuffix, typeArguments, defaultValue, isRef, isOut, new TypeReference(typeName, typeArguments, arraySuffix), isParams));
		}
		return symbols;
	}

	/// <summary>
	/// The default value of an optional parameter as C# text: "null", "default" (a struct),
	/// "true", "\"a\"", "'a'", an enum member ("System.StringComparison.Ordinal") or a number
	/// with its type suffix ("1L", "2.5f", "1m").
	/// </summary>
	private static string DefaultValueText(System.Reflection.ParameterInfo parameter)
	{
		object value = parameter.DefaultValue;
		Type type = parameter.ParameterType.IsByRef ? parameter.ParameterType.GetElementType() : parameter.ParameterType;
		if (value == null)
			return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? "default" : "null";
		if (type.IsEnum)
		{
			string member = Enum.GetName(type, value);
			return member != null ? QualifiedName(type) + "." + member : "(" + QualifiedName(type) + ")" + Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		switch (value)
		{
			case bool flag:
				return flag ? "true" : "false";
			case string text:
				return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			case char character:
				return character == '\'' || character == '\\' ? "'\\" + character + "'" : "'" + character + "'";
			case long or ulong or uint or float or decimal:
				string suffix = value is long ? "L" : value is ulong ? "UL" : value is uint ? "U" : value is float ? "f" : "m";
				return Convert.ToString(value, CultureInfo.InvariantCulture) + suffix;
			default:
				return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// The rules of one type, one per public constructor, method (not an accessor or operator),
	/// property without index parameters and field, the inherited ones included.
	/// </summary>
	private sealed class TypeRules
	{
		private const System.Reflection.BindingFlags PublicMembers = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy;

		public List<MethodReplacementRule> Constructors { get; } = new List<MethodReplacementRule>();
		public List<MethodReplacementRule> Methods { get; } = new List<MethodReplacementRule>();
		public List<MethodReplacementRule> Properties { get; } = new List<MethodReplacementRule>();
		public List<MethodReplacementRule> Fields { get; } = new List<MethodReplacementRule>();

		public TypeRules(Type type)
		{
			string declaringTypeName = QualifiedName(type);
			bool isGeneric = type.IsGenericTypeDefinition;
			foreach (System.Reflection.ConstructorInfo constructor in type.GetConstructors())
				Constructors.Add(NewRule(RecipeType.Methods, SimpleName(type), type, false, false, false, constructor.GetParameters(), declaringTypeName, false, isGeneric, false));
			foreach (System.Reflection.MethodInfo method in type.GetMethods(PublicMembers))
			{
				if (method.IsSpecialName)
					continue;
				bool isExtension = method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false);
				Methods.Add(NewRule(RecipeType.Methods, method.Name, method.ReturnType, method.IsStatic, false, false, method.GetParameters(), declaringTypeName, isExtension, isGeneric, method.DeclaringType != type));
			}
			foreach (System.Reflection.PropertyInfo property in type.GetProperties(PublicMembers))
			{
				// An indexer is used as x[i], never by its name.
				if (property.GetIndexParameters().Length > 0)
					continue;
				System.Reflection.MethodInfo getter = property.GetGetMethod();
				System.Reflection.MethodInfo setter = property.GetSetMethod();
				bool isStatic = (getter ?? setter).IsStatic;
				Properties.Add(NewRule(RecipeType.Properties, property.Name, property.PropertyType, isStatic, getter != null, setter != null, Array.Empty<System.Reflection.ParameterInfo>(), declaringTypeName, false, isGeneric, property.DeclaringType != type));
			}
			foreach (System.Reflection.FieldInfo field in type.GetFields(PublicMembers))
			{
				if (field.IsSpecialName)
					continue;
				Fields.Add(NewRule(RecipeType.Fields, field.Name, field.FieldType, field.IsStatic, false, false, Array.Empty<System.Reflection.ParameterInfo>(), declaringTypeName, false, isGeneric, field.DeclaringType != type));
			}
		}

		/// <summary>
		/// The member type (the created type for a constructor) is split into the replacement's
		/// name, type arguments and array suffix; a method returning void has none. The
		/// replacement's library flag is set: the member type belongs to a library, not to the
		/// converted code.
		/// </summary>
		private static MethodReplacementRule NewRule(RecipeType kind, string name, Type memberType, bool isStatic, bool hasGetter, bool hasSetter, System.Reflection.ParameterInfo[] parameterInfos, string declaringTypeName, bool isExtension, bool isGeneric, bool isInherited)
		{
			string typeName = "", typeArguments = "", arraySuffix = "";
			if (memberType != typeof(void))
				SplitType(memberType, out typeName, out typeArguments, out arraySuffix);
			List<ParameterSymbol> parameters = ParametersOf(parameterInfos, out int required);
			bool hasParamsArray = parameters != null && parameters[parameters.Count - 1].IsParams;
			int maximum = hasParamsArray ? int.MaxValue : parameterInfos.Length;
			return new MethodReplacementRule(kind, name, typeName, isStatic, kind == RecipeType.Properties, declaringTypeName, typeName + typeArguments + arraySuffix, maximum, hasGetter, hasSetter, typeArguments, arraySuffix, parameters, required, new ConversionContext(), isExtension, true, isGeneric, isInherited);
		}
	}
}
