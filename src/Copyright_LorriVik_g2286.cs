using System;
using System.Collections.Generic;

/// <summary>
/// Expression and type-name typing read from the text alone: the basic type kind (PrimitiveKind)
/// of a type name, the type an expression has by its form (a literal, an object or array
/// creation, a cast, a string concatenation, a ToString() call), tests on kinds and type names,
/// and whether an occurrence of a type name is a use of the type. The declared types of
/// variables, fields, method results and user types belong to the symbol registry; an expression
/// whose type only the registry knows gives "not known" here (false, "" or None).
/// </summary>
internal static class Copyright_LorriVik_g2286
{
	private static readonly Dictionary<string, PrimitiveKind> _kindsByTypeName = new Dictionary<string, PrimitiveKind>()
	{
		{"int", PrimitiveKind.Int}, {"Int32", PrimitiveKind.Int}, {"System.Int32", PrimitiveKind.Int},
		{"long", PrimitiveKind.Long}, {"Int64", PrimitiveKind.Long}, {"System.Int64", PrimitiveKind.Long},
		{"short", PrimitiveKind.Short}, {"Int16", PrimitiveKind.Short}, {"System.Int16", PrimitiveKind.Short},
		{"byte", PrimitiveKind.Byte}, {"Byte", PrimitiveKind.Byte}, {"System.Byte", PrimitiveKind.Byte},
		{"sbyte", PrimitiveKind.SByte}, {"SByte", PrimitiveKind.SByte}, {"System.SByte", PrimitiveKind.SByte},
		{"double", PrimitiveKind.Double}, {"Double", PrimitiveKind.Double}, {"System.Double", PrimitiveKind.Double},
		{"float", PrimitiveKind.Float}, {"Single", PrimitiveKind.Float}, {"System.Single", PrimitiveKind.Float},
		{"decimal", PrimitiveKind.Decimal}, {"Decimal", PrimitiveKind.Decimal}, {"System.Decimal", PrimitiveKind.Decimal}, {"java.math.BigDecimal", PrimitiveKind.Decimal},
		{"char", PrimitiveKind.Char}, {"Char", PrimitiveKind.Char}, {"System.Char", PrimitiveKind.Char},
		{"string", PrimitiveKind.String}, {"String", PrimitiveKind.String}, {"System.String", PrimitiveKind.String}, {"java.lang.String", PrimitiveKind.String},
		{"bool", PrimitiveKind.Boolean}, {"boolean", PrimitiveKind.Boolean}, {"Boolean", PrimitiveKind.Boolean}, {"System.Boolean", PrimitiveKind.Boolean},
		{"uint", PrimitiveKind.UnsignedInt}, {"UInt32", PrimitiveKind.UnsignedInt}, {"System.UInt32", PrimitiveKind.UnsignedInt},
		{"ulong", PrimitiveKind.UnsignedLong}, {"UInt64", PrimitiveKind.UnsignedLong}, {"System.UInt64", PrimitiveKind.UnsignedLong},
		{"ushort", PrimitiveKind.UnsignedShort}, {"UInt16", PrimitiveKind.UnsignedShort}, {"System.UInt16", PrimitiveKind.UnsignedShort},
		{"nint", PrimitiveKind.IntPtr}, {"IntPtr", PrimitiveKind.IntPtr}, {"System.IntPtr", PrimitiveKind.IntPtr},
		{"nuint", PrimitiveKind.UIntPtr}, {"UIntPtr", PrimitiveKind.UIntPtr}, {"System.UIntPtr", PrimitiveKind.UIntPtr},
		{"DateTime", PrimitiveKind.Date}, {"System.DateTime", PrimitiveKind.Date}, {"java.util.Date", PrimitiveKind.Date}, {"java.time.LocalDateTime", PrimitiveKind.Date},
		{"object", PrimitiveKind.Object}, {"Object", PrimitiveKind.Object}, {"System.Object", PrimitiveKind.Object}, {"java.lang.Object", PrimitiveKind.Object}
	};

	/// <summary>
	/// Type keywords whose Java form is a primitive type (C# spellings and Java's "boolean").
	/// </summary>
	private static readonly HashSet<string> _primitiveTypeNames = new HashSet<string>()
	{
		"bool", "boolean", "byte", "sbyte", "char", "short", "ushort", "int", "uint", "long", "ulong", "float", "double"
	};

	/// <summary>
	/// The C# predefined type keywords; a parenthesized one is always a cast, even before a sign.
	/// </summary>
	private static readonly HashSet<string> _predefinedTypeNames = new HashSet<string>()
	{
		"bool", "byte", "sbyte", "char", "decimal", "double", "float", "int", "uint", "long", "ulong", "short", "ushort", "object", "string", "nint", "nuint"
	};

	/// <summary>
	/// Keywords after which a name is a type (a modifier, an operator keyword, a statement
	/// keyword; extends and implements of a converted type header), not a member or variable being
	/// declared.
	/// </summary>
	private static readonly HashSet<string> _keywordsBeforeType = new HashSet<string>()
	{
		"abstract", "as", "async", "await", "case", "const", "default", "do", "else", "event", "explicit", "extern",
		"fixed", "implicit", "in", "internal", "is", "new", "operator", "out", "override", "params", "partial",
		"private", "protected", "public", "readonly", "ref", "required", "return", "scoped", "sealed", "sizeof",
		"stackalloc", "static", "throw", "typeof", "unsafe", "using", "virtual", "volatile", "yield", "extends", "implements"
	};

	/// <summary>
	/// Keywords that declare the name after them as a type or namespace.
	/// </summary>
	private static readonly HashSet<string> _typeDeclarationKeywords = new HashSet<string>()
	{
		"class", "struct", "interface", "enum", "record", "namespace"
	};

	/// <summary>
	/// Names of string methods that return a string and that char has no static method of; a
	/// call of one (with arguments) gives a string whose chained members are string members.
	/// </summary>
	private static readonly string[] _specialStringArrayMethods = new string[]
	{
		"Substring", "Replace", "Insert", "Remove", "PadLeft", "PadRight", "Trim", "TrimStart", "TrimEnd", "Format", "Join", "Concat"
	};

	/// <summary>
	/// Names of methods that return a string, including the ones char also has as static methods
	/// (ToString, ToLower, ToUpper); the caller skips those when the receiver is char.
	/// </summary>
	private static readonly string[] _stringMethods = new string[]
	{
		"ToString", "ToLower", "ToUpper", "ToLowerInvariant", "ToUpperInvariant", "Trim", "TrimStart", "TrimEnd",
		"Substring", "Replace", "Insert", "Remove", "PadLeft", "PadRight", "Normalize"
	};

	/// <summary>
	/// The auto-properties whose value was read (see Record_Property_Access).
	/// </summary>
	private static readonly HashSet<string> _readAutoProperties = new HashSet<string>();

	public static IReadOnlyList<string> SpecialStringArrayMethods => _specialStringArrayMethods;
	public static IReadOnlyList<string> StringMethods => _stringMethods;

	/// <summary>
	/// True when shortName stands for the type qualifiedName. Only the text is checked here: a
	/// name spelled exactly as the qualified name refers to it ("System.IO.Stream" or a type of
	/// the global namespace). Whether a short name such as "Stream" resolves to
	/// "System.IO.Stream" depends on the using directives of the file, which are not recorded
	/// anywhere yet (the using registry ImportedNamespaces.IsImported is missing), so such a short name gives false.
	/// </summary>
	public static bool RefersToType(string shortName, string qualifiedName)
	{
		return shortName == qualifiedName;
	}

	/// <summary>
	/// The basic type kind of a type name: C# keywords ("int"), .NET names ("Int32",
	/// "System.Int32"), the Java names the conversion writes ("boolean", "java.lang.String",
	/// "java.math.BigDecimal", "java.util.Date", "java.time.LocalDateTime"); None for any other
	/// name, including generic, array and nullable forms and the Java wrappers ("Integer").
	/// </summary>
	public static PrimitiveKind GetTypeKind(string typeName)
	{
		return _kindsByTypeName.TryGetValue(typeName, out PrimitiveKind kind) ? kind : PrimitiveKind.None;
	}

	/// <summary>
	/// The type of expression when its form shows it, split into the type name, its type
	/// argument list and its array suffix: "new List&lt;int&gt;()" gives ("List", "&lt;int&gt;", ""),
	/// "new int[3, 4]" gives ("int", "", "[,]"), "new byte[n][]" ("byte", "", "[][]"); a cast
	/// "(ushort)x" gives ("ushort", "", ""); a literal gives its C# type ("\"a\"" gives "string",
	/// "'a'" "char", "5L" "long", "true" "bool"); a concatenation with a string part and a
	/// ToString() call give "string"; a variable or field ("x", "this.x") gives the type it was
	/// declared with (SymbolTable). Parentheses around the whole expression are ignored. With
	/// creationOnly only creations count. False, with three empty parts, for any other
	/// expression (a method result, an unknown name), for null and for "new[] {...}", "new()"
	/// and anonymous types. ignoredFlag is false at every call site
	/// and has no effect.
	/// </summary>
	public static bool TryGetExpressionType(string expression, out string typeName, out string typeArguments, out string arraySuffix, bool ignoredFlag = false, bool creationOnly = false)
	{
		typeName = "";
		typeArguments = "";
		arraySuffix = "";
		string expr = expression.Trim();
		if (expr.Length == 0)
			return false;
		if (TryParseCreation(expr, out typeName, out typeArguments, out arraySuffix))
			return true;
		if (creationOnly)
			return false;
		if (expr[0] == '(' && BracketMatcher.IndexOfMatchingClose(expr, 0) == expr.Length - 1)
			return TryGetExpressionType(expr.Substring(1, expr.Length - 2), out typeName, out typeArguments, out arraySuffix, ignoredFlag, false);
		string literalType = LiteralTypeName(expr);
		if (literalType.Length > 0)
		{
			typeName = literalType;
			return true;
		}
		if (TryParseCast(expr, out string castType))
		{
			SplitTypeText(castType, out typeName, out typeArguments, out arraySuffix);
			return true;
		}
		if ((expr[0] == '-' || expr[0] == '+') && !expr.StartsWith("--") && !expr.StartsWith("++"))
		{
			// A sign keeps the numeric type of its operand: "-5" is an int, "-(long)x" a long.
			if (TryGetExpressionType(expr.Substring(1), out string operandType, out string operandArguments, out string operandSuffix, ignoredFlag, false) && operandArguments.Length == 0 && operandSuffix.Length == 0 && IsNumeric(GetTypeKind(operandType)))
			{
				typeName = operandType;
				return true;
			}
			return false;
		}
		if (!HasTopLevelChar(expr, "=<>?:&|"))
		{
			List<string> parts = CodeTextSearch.SplitTopLevel(expr, '+', true);
			if (parts.Count > 1 && parts.Exists(part => part.Length > 0 && TryGetExpressionType(part, out string partType, out string partArguments, out string partSuffix, ignoredFlag, false) && partType == "string" && partSuffix.Length == 0))
			{
				typeName = "string";
				return true;
			}
			if (IsToStringCall(expr))
			{
				typeName = "string";
				return true;
			}
		}
		// A variable or field has the type it was declared with.
		return SymbolTable.Instance.TryGetVariableType(expr, out typeName, out typeArguments, out arraySuffix);
	}

	/// <summary>
	/// The basic type kind of an expression from its form (see TryGetExpressionType): "5" Int, "5u"
	/// UnsignedInt, "1.5" Double, "\"a\"" String, "(long)x" Long, "(object)x" Object,
	/// "new DateTime(…)" Date; None when the form does not show it or the type has no basic
	/// kind (arrays, generic types, user types, variables).
	/// </summary>
	public static PrimitiveKind GetExpressionKind(string expression)
	{
		if (TryGetExpressionType(expression, out string typeName, out string typeArguments, out string arraySuffix) && typeArguments.Length == 0 && arraySuffix.Length == 0)
			return GetTypeKind(typeName);
		return PrimitiveKind.None;
	}

	/// <summary>
	/// True when the occurrence of name at index is not a use of the type of that name and must
	/// be left alone: it follows '.' (a member of something else, or already qualified); it is
	/// assigned ("Name = …"), called without new ("Name(…)") or a named argument ("(Name: …");
	/// it is the name being declared after a type ("DateTime DateTime { get; }", "int Name;") or
	/// after class, struct, interface, enum, record or namespace. ignoredFlag is false at every
	/// call site and has no effect.
	/// </summary>
	public static bool IsNotTypeUsage(string line, int index, string name, bool ignoredFlag)
	{
		char before = CodeTextSearch.PreviousNonWhitespaceChar(line, index - 1);
		if (before == '.')
			return true;
		int end = index + name.Length;
		char after = CodeTextSearch.NextNonWhitespaceChar(line, end);
		if (after == '=' && !CodeTextSearch.MatchesAt(line, end, "==", true, false) && !CodeTextSearch.MatchesAt(line, end, "=>", true, false))
			return true;
		if (after == ':' && (before == '(' || before == ','))
			return true;
		string wordBefore = IdentifierReader.IsIdentifierChar(before) ? IdentifierReader.ReadWordEndingAt(line, index - 1) : "";
		if (after == '(' && wordBefore != "new")
			return true;
		if (_typeDeclarationKeywords.Contains(wordBefore))
			return true;
		bool afterType = (wordBefore.Length > 0 && !_keywordsBeforeType.Contains(wordBefore)) || before == '>' || before == ']' || before == '?';
		return afterType && (after == ';' || after == '{' || after == ',' || after == ')' || after == '\0');
	}

	/// <summary>
	/// True for a type keyword whose Java form is a primitive type: bool, boolean, byte, sbyte,
	/// char, short, ushort, int, uint, long, ulong, float, double (not decimal, string, object
	/// or the .NET and wrapper class names).
	/// </summary>
	public static bool IsBuiltInTypeName(string typeName)
	{
		return _primitiveTypeNames.Contains(typeName);
	}

	/// <summary>
	/// True when the expression has an integral type by its form (see GetExpressionKind): "3", "0xFF",
	/// "(long)n", "-1".
	/// </summary>
	public static bool IsIntegralExpression(string expression)
	{
		return IsIntegral(GetExpressionKind(expression));
	}

	/// <summary>
	/// True when the expression is a string by its form (see TryGetExpressionType): a string literal, an
	/// interpolated string, a concatenation with a string part, a ToString() call, a (string)
	/// cast.
	/// </summary>
	public static bool Copyright_LorriVik_g2331(string expression)
	{
		return GetExpressionKind(expression) == PrimitiveKind.String;
	}

	/// <summary>
	/// True for the numeric kinds: the signed and unsigned integral kinds, Float, Double and
	/// Decimal (not Char).
	/// </summary>
	public static bool IsNumeric(PrimitiveKind kind)
	{
		return IsIntegral(kind) || kind == PrimitiveKind.Float || kind == PrimitiveKind.Double || kind == PrimitiveKind.Decimal;
	}

	/// <summary>
	/// True for the integral kinds: Byte, SByte, Short, UnsignedShort, Int, UnsignedInt, Long,
	/// UnsignedLong (not Char).
	/// </summary>
	public static bool IsIntegral(PrimitiveKind kind)
	{
		return kind is PrimitiveKind.Byte or PrimitiveKind.SByte or PrimitiveKind.Short or PrimitiveKind.UnsignedShort
			or PrimitiveKind.Int or PrimitiveKind.UnsignedInt or PrimitiveKind.Long or PrimitiveKind.UnsignedLong;
	}

	/// <summary>
	/// The type name of the expression as TryGetExpressionType finds it, with its type arguments and array
	/// suffix ("new List&lt;int&gt;()" gives "List&lt;int&gt;", "\"a\"" gives "string"); "" when the form
	/// does not show it. ignoredFlag is false at every call site and has no effect.
	/// </summary>
	public static string Copyright_LorriVik_g1911(string expression, bool ignoredFlag)
	{
		return TryGetExpressionType(expression, out string typeName, out string typeArguments, out string arraySuffix) ? typeName + typeArguments + arraySuffix : "";
	}

	/// <summary>
	/// True when the Java type is a functional interface a lambda can be assigned to: a
	/// java.util.function type, Runnable, or a generated helper interface ("Func",
	/// "Func2Param", "Action1Param", also qualified with the helper-class package). User
	/// delegate types need the symbol registry and give false here.
	/// </summary>
	public static bool IsLambdaType(string javaType)
	{
		string name = javaType;
		string helperPrefix = AppCore.HelperClassPackageName + ".";
		if (name.StartsWith(helperPrefix, StringComparison.Ordinal))
			name = name.Substring(helperPrefix.Length);
		if (name == "Func" || IsHelperInterfaceName(name, "Func") || IsHelperInterfaceName(name, "Action"))
			return true;
		return name == "Runnable" || name == "java.lang.Runnable" || name.StartsWith("java.util.function.", StringComparison.Ordinal);
	}

	/// <summary>
	/// The Java name of a basic type kind: "int" for Int, "boolean" for Boolean, "String",
	/// "Object", "java.math.BigDecimal" for Decimal; an unsigned kind gives the signed Java type
	/// of the same width ("int" for UnsignedInt) and SByte gives "byte". Date follows the date
	/// options (java.time.LocalDateTime, java.util.Date, else System.DateTime unconverted);
	/// IntPtr and UIntPtr keep their .NET names; None gives "".
	/// </summary>
	public static string GetJavaTypeName(PrimitiveKind kind)
	{
		switch (kind)
		{
			case PrimitiveKind.Int:
			case PrimitiveKind.UnsignedInt:
				return "int";
			case PrimitiveKind.Long:
			case PrimitiveKind.UnsignedLong:
				return "long";
			case PrimitiveKind.Short:
			case PrimitiveKind.UnsignedShort:
				return "short";
			case PrimitiveKind.Byte:
			case PrimitiveKind.SByte:
				return "byte";
			case PrimitiveKind.Double:
				return "double";
			case PrimitiveKind.Float:
				return "float";
			case PrimitiveKind.Decimal:
				return "java.math.BigDecimal";
			case PrimitiveKind.Char:
				return "char";
			case PrimitiveKind.String:
				return "String";
			case PrimitiveKind.Boolean:
				return "boolean";
			case PrimitiveKind.IntPtr:
				return "System.IntPtr";
			case PrimitiveKind.UIntPtr:
				return "System.UIntPtr";
			case PrimitiveKind.Date:
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					return "java.time.LocalDateTime";
				if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					return "java.util.Date";
				return "System.DateTime";
			case PrimitiveKind.Object:
				return "Object";
			default:
				return "";
		}
	}

	/// <summary>
	/// True when the type name is the Nullable wrapper ("Nullable", "System.Nullable"), whose
	/// type argument is the wrapped type.
	/// </summary>
	public static bool IsNullableTypeName(string typeName)
	{
		return typeName == "Nullable" || typeName == "System.Nullable";
	}

	/// <summary>
	/// True when the expression is a value that is never null, so it can be passed to
	/// Optional.of: an object creation, a literal other than null, a value of a basic value kind
	/// by its form ("(int)x", "-1"), a string literal, concatenation or ToString() call (a cast
	/// to string or object may be null). Variables and method results need the symbol registry
	/// and give false.
	/// </summary>
	public static bool IsNeverNull(string expression)
	{
		if (TryGetExpressionType(expression, out _, out _, out _, false, true))
			return true;
		PrimitiveKind kind = GetExpressionKind(expression);
		if (kind == PrimitiveKind.None || kind == PrimitiveKind.Object)
			return false;
		return kind != PrimitiveKind.String || !TryParseCast(StripParentheses(expression.Trim()), out _);
	}

	/// <summary>
	/// True when a value of kind from can be assigned to a Java variable of kind to without a
	/// cast: the same Java type (unsigned kinds and SByte map to the Java signed type of their
	/// width, so Byte and SByte, Short and UnsignedShort match), a Java widening conversion
	/// (byte to short, int, long, float, double; short and char to int, long, float, double;
	/// int to long, float, double; long to float, double; float to double), or any known kind to
	/// Object. None on either side gives false.
	/// </summary>
	public static bool IsAssignableWithoutCast(PrimitiveKind from, PrimitiveKind to)
	{
		if (from == PrimitiveKind.None || to == PrimitiveKind.None)
			return false;
		if (from == to || to == PrimitiveKind.Object)
			return true;
		string source = JavaPrimitiveOf(from);
		string target = JavaPrimitiveOf(to);
		if (source.Length == 0 || target.Length == 0)
			return false;
		if (source == target)
			return true;
		return source switch
		{
			"byte" => target is "short" or "int" or "long" or "float" or "double",
			"short" or "char" => target is "int" or "long" or "float" or "double",
			"int" => target is "long" or "float" or "double",
			"long" => target is "float" or "double",
			"float" => target == "double",
			_ => false,
		};
	}

	/// <summary>
	/// Records that the auto-property whose name spans [start, end) of text is read (not inside
	/// its setter).
	/// </summary>
	public static void Record_Property_Access(string text, int start, int end)
	{
		_readAutoProperties.Add(text.Substring(start, end - start));
	}

	/// <summary>
	/// The Java name of a cast type: a basic type name gives the Java name of its kind
	/// ("bool" gives "boolean", "System.Int32" gives "int", "string" gives "String"); any other
	/// name is returned as it is.
	/// </summary>
	public static string ConvertTypeName(string castType)
	{
		PrimitiveKind kind = GetTypeKind(castType);
		return kind == PrimitiveKind.None ? castType : GetJavaTypeName(kind);
	}

	private static string JavaPrimitiveOf(PrimitiveKind kind)
	{
		return kind switch
		{
			PrimitiveKind.Byte or PrimitiveKind.SByte => "byte",
			PrimitiveKind.Short or PrimitiveKind.UnsignedShort => "short",
			PrimitiveKind.Char => "char",
			PrimitiveKind.Int or PrimitiveKind.UnsignedInt => "int",
			PrimitiveKind.Long or PrimitiveKind.UnsignedLong => "long",
			PrimitiveKind.Float => "float",
			PrimitiveKind.Double => "double",
			_ => "",
		};
	}

	/// <summary>
	/// True for "Func3Param" / "Action0Param": the prefix, digits, then "Param".
	/// </summary>
	private static bool IsHelperInterfaceName(string name, string prefix)
	{
		if (!name.StartsWith(prefix, StringComparison.Ordinal) || !name.EndsWith("Param", StringComparison.Ordinal))
			return false;
		string digits = name.Substring(prefix.Length, name.Length - prefix.Length - "Param".Length);
		if (digits.Length == 0)
			return false;
		foreach (char c in digits)
		{
			if (!char.IsAsciiDigit(c))
				return false;
		}
		return true;
	}

	/// <summary>
	/// The C# type of a literal ("string", "char", "bool", "int", "long", "uint", "ulong",
	/// "float", "double", "decimal"); "" when expr is not a literal or is null.
	/// </summary>
	private static string LiteralTypeName(string expr)
	{
		if (NumericLiteralHelpers.IsStringLiteralText(expr))
			return "string";
		if (NumericLiteralHelpers.IsCharLiteralText(expr))
			return "char";
		if (CodeTextSearch.IsBooleanLiteral(expr))
			return "bool";
		if (!NumericLiteralHelpers.TryGetLiteralType(expr, out PrimitiveKind kind))
			return "";
		return kind switch
		{
			PrimitiveKind.Int => "int",
			PrimitiveKind.UnsignedInt => "uint",
			PrimitiveKind.Long => "long",
			PrimitiveKind.UnsignedLong => "ulong",
			PrimitiveKind.Float => "float",
			PrimitiveKind.Double => "double",
			PrimitiveKind.Decimal => "decimal",
			_ => "",
		};
	}

	/// <summary>
	/// Parses a whole creation expression "new T(…)", "new T { … }", "new T[n] { … }" or
	/// "new ns.T&lt;A&gt;[n][]".
	/// </summary>
	private static bool TryParseCreation(string expr, out string typeName, out string typeArguments, out string arraySuffix)
	{
		typeName = "";
		typeArguments = "";
		arraySuffix = "";
		if (!CodeTextSearch.MatchesAt(expr, 0, "new", false, true))
			return false;
		int pos = SkipBlanks(expr, 3);
		if (pos >= expr.Length || !(char.IsLetter(expr[pos]) || expr[pos] == '_' || expr[pos] == '@'))
			return false;
		string name = IdentifierReader.Copyright_LorriVik_g1396(expr, expr[pos] == '@' ? pos + 1 : pos);
		if (name.Length == 0)
			return false;
		pos = SkipBlanks(expr, expr.IndexOf(name, pos, StringComparison.Ordinal) + name.Length);
		string arguments = "";
		if (pos < expr.Length && expr[pos] == '<')
		{
			int close = BracketMatcher.IndexOfMatchingCloseAngle(expr, pos);
			if (close == -1)
				return false;
			arguments = expr.Substring(pos, close - pos + 1);
			pos = SkipBlanks(expr, close + 1);
		}
		if (pos < expr.Length && expr[pos] == '?')
		{
			name += "?";
			pos = SkipBlanks(expr, pos + 1);
		}
		string suffix = "";
		if (pos < expr.Length && expr[pos] == '[')
		{
			while (pos < expr.Length && expr[pos] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(expr, pos);
				if (close == -1)
					return false;
				suffix += "[" + new string(',', CodeTextSearch.SplitTopLevel(expr.Substring(pos + 1, close - pos - 1), ',', false).Count - 1) + "]";
				pos = SkipBlanks(expr, close + 1);
			}
		}
		else if (pos < expr.Length && expr[pos] == '(')
		{
			int close = BracketMatcher.IndexOfMatchingClose(expr, pos);
			if (close == -1)
				return false;
			pos = SkipBlanks(expr, close + 1);
		}
		else if (pos >= expr.Length || expr[pos] != '{')
		{
			return false;
		}
		if (pos < expr.Length && expr[pos] == '{')
		{
			int close = BracketMatcher.IndexOfMatchingClose(expr, pos);
			if (close == -1)
				return false;
			pos = SkipBlanks(expr, close + 1);
		}
		if (pos != expr.Length)
			return false;
		typeName = name;
		typeArguments = arguments;
		arraySuffix = suffix;
		return true;
	}

	/// <summary>
	/// True when expr is a cast "(T)operand" whose operand runs to the end of expr, with T in
	/// castType: "(int)x.Count", "(byte)(a &amp; 0xFF)", "(long)-1"; false for "(a) + b" and "(int)x + 1".
	/// </summary>
	private static bool TryParseCast(string expr, out string castType)
	{
		castType = "";
		if (expr.Length == 0 || expr[0] != '(')
			return false;
		int close = BracketMatcher.IndexOfMatchingClose(expr, 0);
		if (close == -1 || close == expr.Length - 1 || !IsCastAt(expr, 0, close))
			return false;
		if (SkipBlanks(expr, UnaryEnd(expr, close + 1)) != expr.Length)
			return false;
		castType = expr.Substring(1, close - 1).Trim();
		return true;
	}

	/// <summary>
	/// True when the parentheses [open, close] hold a type and an operand follows them, so they
	/// form a cast: a predefined type may be followed by any operand (also "-x"), another type
	/// only by an operand that cannot be read as a binary operator's right side.
	/// </summary>
	private static bool IsCastAt(string expr, int open, int close)
	{
		string inside = expr.Substring(open + 1, close - open - 1).Trim();
		if (!IsTypeText(inside))
			return false;
		char next = CodeTextSearch.NextNonWhitespaceChar(expr, close + 1);
		if (next == '\0')
			return false;
		bool predefined = _predefinedTypeNames.Contains(inside.TrimEnd('?', '[', ']'));
		if (!predefined && !(IdentifierReader.IsIdentifierChar(next) || next == '(' || next == '"' || next == '\'' || next == '!' || next == '~' || next == '@' || next == '$'))
			return false;
		return UnaryEnd(expr, close + 1) != -1;
	}

	/// <summary>
	/// True when text can be a type: a (qualified) name with optional type arguments, array
	/// brackets and '?', e.g. "int", "System.Int32", "List&lt;int&gt;", "int[]", "int?".
	/// </summary>
	private static bool IsTypeText(string text)
	{
		if (text.Length == 0 || !(char.IsLetter(text[0]) || text[0] == '_'))
			return false;
		int depth = 0;
		foreach (char c in text)
		{
			if (c == '<' || c == '[')
				depth++;
			else if (c == '>' || c == ']')
				depth--;
			else if (!(IdentifierReader.IsIdentifierChar(c) || c == '.' || c == '?' || (depth > 0 && (c == ',' || c == ' '))))
				return false;
			if (depth < 0)
				return false;
		}
		return depth == 0;
	}

	/// <summary>
	/// The end (exclusive) of the unary expression starting at start (blanks skipped): an
	/// optional prefix operator, an operand (a literal, a name, a parenthesized expression or a
	/// cast) and its member accesses, calls, indexers and postfix operators; -1 when no operand
	/// starts there.
	/// </summary>
	private static int UnaryEnd(string expr, int start)
	{
		int i = SkipBlanks(expr, start);
		if (i >= expr.Length)
			return -1;
		char c = expr[i];
		if (c == '-' || c == '+' || c == '!' || c == '~')
		{
			int next = i + 1 < expr.Length && expr[i + 1] == c && (c == '-' || c == '+') ? i + 2 : i + 1;
			return UnaryEnd(expr, next);
		}
		if (c == '(')
		{
			int close = BracketMatcher.IndexOfMatchingClose(expr, i);
			if (close == -1)
				return -1;
			if (IsCastAt(expr, i, close))
				return UnaryEnd(expr, close + 1);
			i = close + 1;
		}
		else if (IsLiteralStart(expr, i, out int quote))
		{
			int close = CodeTextSearch.IndexOfClosingQuote(expr, quote);
			if (close == -1)
				return -1;
			i = close + 1;
		}
		else if (char.IsAsciiDigit(c) || c == '.')
		{
			int end = NumericLiteralHelpers.NumericLiteralEnd(expr, i);
			if (end == i)
				return -1;
			i = end;
		}
		else if (IdentifierReader.IsIdentifierChar(c) || c == '@')
		{
			string word = IdentifierReader.ReadIdentifierAt(expr, c == '@' ? i + 1 : i);
			if (word.Length == 0 || word == "new")
				return -1;
			i = (c == '@' ? i + 1 : i) + word.Length;
		}
		else
		{
			return -1;
		}
		while (true)
		{
			int j = SkipBlanks(expr, i);
			if (j >= expr.Length)
				return i;
			char p = expr[j];
			if (p == '.' && IdentifierReader.IsIdentifierChar(CodeTextSearch.NextNonWhitespaceChar(expr, j + 1)))
			{
				int k = SkipBlanks(expr, j + 1);
				i = k + IdentifierReader.ReadIdentifierAt(expr, k).Length;
			}
			else if (p == '(' || p == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(expr, j);
				if (close == -1)
					return -1;
				i = close + 1;
			}
			else if ((p == '+' || p == '-') && j + 1 < expr.Length && expr[j + 1] == p)
			{
				i = j + 2;
			}
			else if (p == '?' && j + 1 < expr.Length && (expr[j + 1] == '.' || expr[j + 1] == '['))
			{
				i = j + 1;
			}
			else if (p == '!' && (j + 1 >= expr.Length || expr[j + 1] != '='))
			{
				i = j + 1;
			}
			else if (p == '<' && BracketMatcher.IndexOfMatchingCloseAngle(expr, j) is int angleClose && angleClose > -1 && CodeTextSearch.NextNonWhitespaceChar(expr, angleClose + 1) == '(')
			{
				i = angleClose + 1;
			}
			else
			{
				return i;
			}
		}
	}

	/// <summary>
	/// True when a string or char literal starts at index (after an '@' or '$' prefix), with the
	/// index of its opening quote in quote.
	/// </summary>
	private static bool IsLiteralStart(string expr, int index, out int quote)
	{
		quote = index;
		while (quote < expr.Length && (expr[quote] == '@' || expr[quote] == '$'))
			quote++;
		return quote < expr.Length && (expr[quote] == '"' || (expr[quote] == '\'' && quote == index));
	}

	/// <summary>
	/// True when expr is one member-access chain that ends in a ToString(…) call:
	/// "x.ToString()", "a.b[i].ToString(\"X\")".
	/// </summary>
	private static bool IsToStringCall(string expr)
	{
		if (!expr.EndsWith(')') || HasTopLevelChar(expr, "+-*/%=<>!?:&|^"))
			return false;
		int open = BracketMatcher.Copyright_LorriVik_g311(expr, expr.Length - 1);
		if (open < 1 || IdentifierReader.ReadWordEndingAt(expr, open - 1) != "ToString")
			return false;
		int nameEnd = open - 1;
		while (nameEnd > 0 && char.IsWhiteSpace(expr[nameEnd]))
			nameEnd--;
		int nameStart = nameEnd - "ToString".Length + 1;
		return nameStart > 0 && CodeTextSearch.PreviousNonWhitespaceChar(expr, nameStart - 1) == '.';
	}

	/// <summary>
	/// True when one of chars occurs in expr outside brackets and literals.
	/// </summary>
	private static bool HasTopLevelChar(string expr, string chars)
	{
		int depth = 0;
		for (int i = 0; i < expr.Length; i++)
		{
			char c = expr[i];
			if (c == '"' || c == '\'')
				i = BracketMatcher.LiteralEnd(expr, i);
			else if (c == '(' || c == '[' || c == '{')
				depth++;
			else if (c == ')' || c == ']' || c == '}')
				depth--;
			else if (depth == 0 && chars.IndexOf(c) > -1)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Splits a type text "ns.T&lt;A, B&gt;[]" into "ns.T", "&lt;A, B&gt;" and "[]" (a nullable '?'
	/// stays with the name).
	/// </summary>
	private static void SplitTypeText(string type, out string name, out string typeArguments, out string arraySuffix)
	{
		int arrayStart = type.Length;
		while (arrayStart > 0 && type[arrayStart - 1] == ']')
		{
			int open = BracketMatcher.Copyright_LorriVik_g311(type, arrayStart - 1);
			if (open == -1)
				break;
			arrayStart = open;
		}
		arraySuffix = type.Substring(arrayStart).Replace(" ", "");
		string rest = type.Substring(0, arrayStart).TrimEnd();
		int lt = rest.IndexOf('<');
		if (lt > -1 && BracketMatcher.IndexOfMatchingCloseAngle(rest, lt) > -1)
		{
			int gt = BracketMatcher.IndexOfMatchingCloseAngle(rest, lt);
			name = rest.Substring(0, lt).TrimEnd() + rest.Substring(gt + 1).Trim();
			typeArguments = rest.Substring(lt, gt - lt + 1);
		}
		else
		{
			name = rest;
			typeArguments = "";
		}
	}

	private static string StripParentheses(string expr)
	{
		while (expr.Length > 1 && expr[0] == '(' && BracketMatcher.IndexOfMatchingClose(expr, 0) == expr.Length - 1)
			expr = expr.Substring(1, expr.Length - 2).Trim();
		return expr;
	}

	private static int SkipBlanks(string text, int index)
	{
		while (index >= 0 && index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}
}
