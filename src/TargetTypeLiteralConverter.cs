// The value converter of a type is spelled ValueConverter (VariableMapping) and ExpectedTypeInfo
// (Functions) as well as by number (Finalize); NumericLiteralConverter and DefaultValueConverter
// below are the same converter with a static helper of their own.
global using ValueConverter = TargetTypeLiteralConverter;
global using ExpectedTypeInfo = TargetTypeLiteralConverter;

using System.Text;

/// <summary>
/// Makes a numeric literal that C# accepts for a value of one type acceptable to Java as well.
/// C# converts a constant implicitly where Java does not: an int constant passed for a byte,
/// short or char parameter needs a cast in Java ("(short)5"); a boxed target (Long, Float,
/// Double, as in a type argument) needs a literal of exactly its type ("5L", "5f", "5d"); an
/// integer above the int range needs the L suffix; and a decimal is a java.math.BigDecimal
/// ("new java.math.BigDecimal(5)", "new java.math.BigDecimal(\"1.5\")"). Values that are not
/// numeric literals, and array types, are left alone.
/// </summary>
internal class TargetTypeLiteralConverter
{
	private readonly string _typeName;
	private readonly string _genericArguments;
	private readonly string _arraySuffix;

	/// <summary>
	/// The target type: its name (Java or C#: "long", "Long", "java.math.BigDecimal", "T"), its
	/// type arguments and its array suffix.
	/// </summary>
	public TargetTypeLiteralConverter(string typeName, string genericArguments, string arraySuffix)
	{
		_typeName = typeName ?? "";
		_genericArguments = genericArguments ?? "";
		_arraySuffix = arraySuffix ?? "";
	}

	/// <summary>
	/// Converts value (a literal, optionally negative) for the target type; true when it was
	/// changed. typeArguments are the type arguments written at the call ("&lt;long&gt;"): when the
	/// target type is a type parameter ("T") and the call gives exactly one type argument, that
	/// argument is the target type. With castNarrowing an int constant for a byte, short or char
	/// target gets a cast, as Java needs for a method argument (a byte target gets one anyway when
	/// the value is out of the Java byte range). The last argument is carried by the callers'
	/// shape (every caller passes false) and is not read.
	/// </summary>
	public bool ConvertValue(ref string value, string typeArguments, bool castNarrowing, bool unusedFlag)
	{
		if (_arraySuffix.Length > 0 || value == null)
			return false;
		string text = value.Trim();
		bool negative = text.StartsWith('-');
		string literal = negative ? text.Substring(1).TrimStart() : text;
		if (!NumericLiteralHelpers.TryGetLiteralType(literal, out PrimitiveKind literalKind))
			return false;
		bool isInteger = literalKind == PrimitiveKind.Int || literalKind == PrimitiveKind.UnsignedInt || literalKind == PrimitiveKind.Long || literalKind == PrimitiveKind.UnsignedLong;
		bool hasSuffix = NumericLiteralHelpers.HasTypeSuffix(literal);
		bool isDecimalDigits = !(literal.Length > 1 && literal[0] == '0' && char.IsLetter(literal[1]));
		string sign = negative ? "-" : "";
		PrimitiveKind target = TargetKind(typeArguments, out bool boxed);
		string converted = null;
		switch (target)
		{
			case PrimitiveKind.Long:
				// An int-range constant widens to a primitive long in Java; a larger one, or a
				// boxed Long, needs the L suffix.
				if (isInteger && !hasSuffix && (boxed || literalKind != PrimitiveKind.Int))
					converted = sign + literal + "L";
				break;
			case PrimitiveKind.Float:
			case PrimitiveKind.Double:
				if (isInteger && !hasSuffix && boxed)
				{
					string javaType = target == PrimitiveKind.Float ? "float" : "double";
					// A hex or binary literal cannot take the f/d suffix (it would read as a digit).
					converted = isDecimalDigits ? sign + literal + javaType[0] : "(" + javaType + ")" + sign + literal;
				}
				break;
			case PrimitiveKind.Byte:
			case PrimitiveKind.Short:
			case PrimitiveKind.Char:
				if (isInteger && !hasSuffix)
				{
					double number = NumericLiteralHelpers.ToDouble(literal) * (negative ? -1 : 1);
					bool outOfByteRange = target == PrimitiveKind.Byte && (number > sbyte.MaxValue || number < sbyte.MinValue);
					if (castNarrowing || outOfByteRange)
						converted = "(" + (target == PrimitiveKind.Byte ? "byte" : target == PrimitiveKind.Short ? "short" : "char") + ")" + sign + literal;
				}
				break;
			case PrimitiveKind.Decimal:
				converted = "new java.math.BigDecimal(" + BigDecimalArgument(sign, literal, isInteger, hasSuffix) + ")";
				break;
		}
		if (converted == null || converted == text)
			return false;
		value = converted;
		return true;
	}

	public bool ElvaLin_g2796(ref string value, string typeArguments, bool castNarrowing, bool unusedFlag) => ConvertValue(ref value, typeArguments, castNarrowing, unusedFlag);

	public bool Convert(ref string value, string typeArguments, bool castNarrowing, bool unusedFlag) => ConvertValue(ref value, typeArguments, castNarrowing, unusedFlag);

	public bool ConvertNumericLiteral(ref string value, string typeArguments, bool castNarrowing, bool unusedFlag) => ConvertValue(ref value, typeArguments, castNarrowing, unusedFlag);

	public bool TryConvert(ref string value, string typeArguments, bool castNarrowing, bool unusedFlag) => ConvertValue(ref value, typeArguments, castNarrowing, unusedFlag);

	/// <summary>
	/// For a variable of this type at [start, end) of line: when it is assigned ("x = 5;",
	/// "x = 5, y = 6"), the assigned value is converted (an assignment needs no narrowing cast in
	/// Java). start and end still point at the variable afterwards.
	/// </summary>
	public void ConvertUsage(ref string line, string typeArguments, ref int start, ref int end)
	{
		int i = end;
		while (i < line.Length && char.IsWhiteSpace(line[i]))
			i++;
		if (i >= line.Length || line[i] != '=' || (i + 1 < line.Length && (line[i + 1] == '=' || line[i + 1] == '>')))
			return;
		int valueStart = i + 1;
		int valueEnd = ElementAccessScanner.ExpressionEnd(line, valueStart);
		string value = line.Substring(valueStart, valueEnd - valueStart);
		string trimmed = value.Trim();
		if (trimmed.Length == 0 || !ConvertValue(ref trimmed, typeArguments, false, false))
			return;
		int leading = value.Length - value.TrimStart().Length;
		int trailing = value.Length - value.TrimEnd().Length;
		line = line.Substring(0, valueStart + leading) + trimmed + line.Substring(valueEnd - trailing);
	}

	/// <summary>
	/// The basic kind of the target type, from its C# or Java name; boxed is set for the Java
	/// wrapper classes (Long, Float, ...). A type parameter takes the one type argument of the call.
	/// </summary>
	private PrimitiveKind TargetKind(string typeArguments, out bool boxed)
	{
		PrimitiveKind kind = KindOf(_typeName, out boxed);
		if (kind == PrimitiveKind.None && _genericArguments.Length == 0 && IdentifierReader.IsIdentifier(_typeName) && !string.IsNullOrEmpty(typeArguments) && GenericArgumentText.CountTypeArguments(typeArguments) == 1)
		{
			// The type argument stands in for a type parameter, so a value for it is boxed.
			kind = KindOf(GenericArgumentText.GetFirstArgument(typeArguments), out _);
			boxed = kind != PrimitiveKind.None;
		}
		return kind;
	}

	private static PrimitiveKind KindOf(string typeName, out bool boxed)
	{
		string name = typeName.Trim();
		if (name.StartsWith("java.lang.", System.StringComparison.Ordinal))
			name = name.Substring("java.lang.".Length);
		boxed = false;
		switch (name)
		{
			case "byte":
			case "sbyte":
				return PrimitiveKind.Byte;
			case "short":
			case "ushort":
				return PrimitiveKind.Short;
			case "char":
				return PrimitiveKind.Char;
			case "long":
			case "ulong":
				return PrimitiveKind.Long;
			case "float":
				return PrimitiveKind.Float;
			case "double":
				return PrimitiveKind.Double;
			case "decimal":
			case "java.math.BigDecimal":
			case "BigDecimal":
				return PrimitiveKind.Decimal;
		}
		boxed = true;
		switch (name)
		{
			case "Byte":
				return PrimitiveKind.Byte;
			case "Short":
				return PrimitiveKind.Short;
			case "Character":
				return PrimitiveKind.Char;
			case "Long":
				return PrimitiveKind.Long;
			case "Float":
				return PrimitiveKind.Float;
			case "Double":
				return PrimitiveKind.Double;
		}
		boxed = false;
		return PrimitiveKind.None;
	}

	/// <summary>
	/// The constructor argument of a BigDecimal for a literal: an integer as a number (with L
	/// above the int range, as a string above the long range), a real as a string so that no
	/// digit is lost ("1.5m" gives "\"1.5\"").
	/// </summary>
	private static string BigDecimalArgument(string sign, string literal, bool isInteger, bool hasSuffix)
	{
		string digits = literal;
		if (hasSuffix)
		{
			// Integers take only u/l suffixes, so a hex digit d or f is never taken off.
			string suffixes = isInteger ? "uUlL" : "fFdDmM";
			while (digits.Length > 0 && suffixes.IndexOf(digits[digits.Length - 1]) > -1)
				digits = digits.Substring(0, digits.Length - 1);
		}
		if (!isInteger)
			return "\"" + sign + digits + "\"";
		double number = NumericLiteralHelpers.ToDouble(digits);
		if (number > long.MaxValue)
			return "\"" + sign + digits + "\"";
		if (number > int.MaxValue)
			return sign + digits + "L";
		return sign + digits;
	}
}

/// <summary>
/// The value converter as the enum and operator passes name it (JavaConversionRules); Convert on
/// a text rewrites its C# numeric literal forms (Functions, attribute arguments).
/// </summary>
internal sealed class NumericLiteralConverter : TargetTypeLiteralConverter
{
	public NumericLiteralConverter(string typeName, string genericArguments, string arraySuffix) : base(typeName, genericArguments, arraySuffix)
	{
	}

	/// <summary>
	/// Rewrites the numeric literals of text that Java does not accept ("5u" gives "5", "1.5m"
	/// gives "1.5"); see NumericLiteralHelpers.ConvertNumericLiterals.
	/// </summary>
	public static void Convert(ref string text) => NumericLiteralHelpers.ConvertNumericLiterals(ref text);
}

/// <summary>
/// The value converter as the parameter default values name it (CodeBlocks); Convert on a text
/// writes default(T) as the Java default value (Functions, attribute arguments).
/// </summary>
internal sealed class DefaultValueConverter : TargetTypeLiteralConverter
{
	public DefaultValueConverter(string typeName, string genericArguments, string arraySuffix) : base(typeName, genericArguments, arraySuffix)
	{
	}

	/// <summary>
	/// Each "default(T)" outside literals becomes the Java default value of T: "0" for the
	/// numeric types, "0L", "0f", "0d" for long, float, double, "false" for bool, "'\0'" for
	/// char, "java.math.BigDecimal.ZERO" for decimal, and "null" for any other type:
	/// "f(default(int), default(string))" gives "f(0, null)".
	/// </summary>
	public static string Convert(string text)
	{
		StringBuilder result = null;
		int copied = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(text, i);
				if (close == -1)
					break;
				i = close;
				continue;
			}
			if (c != 'd' || !IdentifierReader.IsWordStart(text, i) || string.CompareOrdinal(text, i, "default", 0, "default".Length) != 0)
				continue;
			int open = i + "default".Length;
			while (open < text.Length && char.IsWhiteSpace(text[open]))
				open++;
			if (open >= text.Length || text[open] != '(')
				continue;
			int close2 = BracketMatcher.IndexOfMatchingClose(text, open);
			if (close2 == -1)
				continue;
			string typeName = text.Substring(open + 1, close2 - open - 1).Trim();
			result ??= new StringBuilder(text.Length);
			result.Append(text, copied, i - copied);
			result.Append(DefaultOf(typeName));
			copied = close2 + 1;
			i = close2;
		}
		if (result == null)
			return text;
		result.Append(text, copied, text.Length - copied);
		return result.ToString();
	}

	private static string DefaultOf(string typeName)
	{
		switch (typeName.StartsWith("System.", System.StringComparison.Ordinal) ? typeName.Substring("System.".Length) : typeName)
		{
			case "int":
			case "Int32":
			case "uint":
			case "UInt32":
			case "short":
			case "Int16":
			case "ushort":
			case "UInt16":
			case "byte":
			case "Byte":
			case "sbyte":
			case "SByte":
				return "0";
			case "long":
			case "Int64":
			case "ulong":
			case "UInt64":
				return "0L";
			case "float":
			case "Single":
				return "0f";
			case "double":
			case "Double":
				return "0d";
			case "bool":
			case "Boolean":
				return "false";
			case "char":
			case "Char":
				return "'\\0'";
			case "decimal":
			case "Decimal":
				return "java.math.BigDecimal.ZERO";
		}
		return "null";
	}
}
