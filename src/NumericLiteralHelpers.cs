using System.Globalization;
using System.Numerics;
using System.Text;

/// <summary>
/// Numeric literal helpers: tests on and values of C# numeric literals, their basic type kind,
/// and the rewrite of C# literal forms that Java does not accept. A numeric literal is one token:
/// decimal digits ("12", "1_000"), hex ("0xFF") or binary ("0b1010") digits, a real form
/// ("1.5", ".5", "1e3", "2.5e-3") and an optional type suffix (u, l, ul/lu in any case for
/// integers; f, d, m for reals). A sign is never part of a literal; only IsSignedIntegerLiteral, IsAnyIntegerLiteral, ParseInt
/// and IsLiteral accept a leading '-'.
/// </summary>
internal static class NumericLiteralHelpers
{
	/// <summary>
	/// True when text is exactly an integer literal without a type suffix, in decimal, hex or
	/// binary form: "42", "0xFF", "0b1010", "1_000"; false for "5L", "-1", "1.0".
	/// </summary>
	public static bool IsIntegerLiteral(string text)
	{
		return IsWholeLiteral(text, out NumericToken token) && !token.IsReal && token.Suffix.Length == 0;
	}

	/// <summary>
	/// True when text is an integer literal without a type suffix, optionally negative: "200",
	/// "-5", "0xFF" (the operand tests before a cast or a masked operation).
	/// </summary>
	public static bool IsSignedIntegerLiteral(string text)
	{
		return IsIntegerLiteral(WithoutMinus(text));
	}

	/// <summary>
	/// True when text is an integer literal, optionally negative and optionally with an integer
	/// type suffix: "5", "-5", "5L", "0xFFu".
	/// </summary>
	public static bool IsAnyIntegerLiteral(string text)
	{
		return IsWholeLiteral(WithoutMinus(text), out NumericToken token) && !token.IsReal;
	}

	/// <summary>
	/// The int value of an integer literal, optionally negative and with an integer suffix:
	/// "42" gives 42, "0x10" gives 16, "-3" gives -3. Values outside the int range wrap as an
	/// unchecked C# conversion does. Text that is not such a literal gives 0.
	/// </summary>
	public static int ParseInt(string text)
	{
		string trimmed = text.Trim();
		bool negative = trimmed.StartsWith('-');
		if (!IsWholeLiteral(WithoutMinus(trimmed), out NumericToken token) || token.IsReal)
			return 0;
		BigInteger value = IntegerValue(token);
		if (negative)
			value = -value;
		return unchecked((int)(uint)(value & uint.MaxValue));
	}

	/// <summary>
	/// True when text is one literal: a numeric literal (optionally negative), a string literal
	/// ("...", @"...", $"..."), a char literal ('a', '\n'), true, false or null.
	/// </summary>
	public static bool IsLiteral(string text)
	{
		if (text == "null" || CodeTextSearch.IsBooleanLiteral(text))
			return true;
		if (IsStringLiteralText(text) || IsCharLiteralText(text))
			return true;
		return IsWholeLiteral(WithoutMinus(text), out _);
	}

	/// <summary>
	/// The basic type kind a numeric literal has in C#, from its form, suffix and value: an
	/// integer without suffix is Int, UnsignedInt, Long or UnsignedLong (the first that holds
	/// the value); "5u" UnsignedInt, "5L" Long, "5ul" UnsignedLong; a real is Double, or Float
	/// ("1.5f"), Double ("1d") or Decimal ("1.5m") by its suffix. False, with None, when text is
	/// not a numeric literal or its value is too large for ulong.
	/// </summary>
	public static bool TryGetLiteralType(string text, out PrimitiveKind kind)
	{
		kind = PrimitiveKind.None;
		if (!IsWholeLiteral(text, out NumericToken token))
			return false;
		if (token.IsReal)
		{
			switch (char.ToLowerInvariant(token.Suffix.Length > 0 ? token.Suffix[0] : 'd'))
			{
				case 'f':
					kind = PrimitiveKind.Float;
					break;
				case 'm':
					kind = PrimitiveKind.Decimal;
					break;
				default:
					kind = PrimitiveKind.Double;
					break;
			}
			return true;
		}
		BigInteger value = IntegerValue(token);
		if (value > ulong.MaxValue)
			return false;
		string suffix = token.Suffix.ToLowerInvariant();
		bool unsigned = suffix.Contains('u');
		bool isLong = suffix.Contains('l');
		if (unsigned && isLong)
			kind = PrimitiveKind.UnsignedLong;
		else if (unsigned)
			kind = value <= uint.MaxValue ? PrimitiveKind.UnsignedInt : PrimitiveKind.UnsignedLong;
		else if (isLong)
			kind = value <= long.MaxValue ? PrimitiveKind.Long : PrimitiveKind.UnsignedLong;
		else if (value <= int.MaxValue)
			kind = PrimitiveKind.Int;
		else if (value <= uint.MaxValue)
			kind = PrimitiveKind.UnsignedInt;
		else if (value <= long.MaxValue)
			kind = PrimitiveKind.Long;
		else
			kind = PrimitiveKind.UnsignedLong;
		return true;
	}

	/// <summary>
	/// True when text is a numeric literal of any form, integer or real, with or without a type
	/// suffix: "3", "0xFF", "1.5", "2e10", "1.5f" (not negative numbers).
	/// </summary>
	public static bool IsFloatingPointLiteral(string text)
	{
		return IsWholeLiteral(text, out _);
	}

	/// <summary>
	/// True when value is a real literal written with a decimal point or an exponent, optionally
	/// negative and with a real suffix: "1.5", "-0.25m", "1e3" (an integer literal, with or
	/// without suffix, is not).
	/// </summary>
	public static bool RequiresBigNumberConstructor(string value)
	{
		return IsWholeLiteral(WithoutMinus(value.Trim()), out NumericToken token) && (token.Fraction.Length > 0 || token.Exponent.Length > 0);
	}

	/// <summary>
	/// The number of hex digits (at most 4) that follow the escape letter at index, as in "\x41"
	/// or "\u00e9" with index at the 'x' or 'u': ("\\x41z", 1) gives 2.
	/// </summary>
	public static int CountHexDigits(string text, int index)
	{
		int count = 0;
		for (int i = index + 1; i < text.Length && count < 4 && System.Uri.IsHexDigit(text[i]); i++)
			count++;
		return count;
	}

	/// <summary>
	/// True when text is a numeric literal that ends in a type suffix (u, l, f, d or m in any
	/// case): "5L", "1.5m", "2f", "0xFFu"; false for "0xFD", whose D is a hex digit.
	/// </summary>
	public static bool HasTypeSuffix(string text)
	{
		return IsWholeLiteral(text, out NumericToken token) && token.Suffix.Length > 0;
	}

	/// <summary>
	/// The double value of a numeric literal of any form: "42" gives 42, "0x10" gives 16, "1.5e3"
	/// gives 1500, "99999999999999999999" gives 1E+20. Text that is not a numeric literal gives 0.
	/// </summary>
	public static double ToDouble(string text)
	{
		if (!IsWholeLiteral(text, out NumericToken token))
			return 0;
		if (!token.IsReal)
			return (double)IntegerValue(token);
		string number = (token.Digits.Length > 0 ? token.Digits : "0") + (token.Fraction.Length > 0 ? "." + token.Fraction : "") + token.Exponent;
		return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The value after value, as written for the next implicit enum constant: an integer literal
	/// is incremented ("4" gives "5", "-1" gives "0", "0x0F" gives "0x10"); any other expression
	/// gets " + 1", in parentheses when it has an operator ("A" gives "A + 1", "1 &lt;&lt; 3" gives
	/// "(1 &lt;&lt; 3) + 1").
	/// </summary>
	public static string ElvaLin_g1776(string value)
	{
		string trimmed = value.Trim();
		bool negative = trimmed.StartsWith('-');
		if (IsWholeLiteral(WithoutMinus(trimmed), out NumericToken token) && !token.IsReal)
		{
			BigInteger next = (negative ? -IntegerValue(token) : IntegerValue(token)) + 1;
			if (token.Radix == 16 && next >= 0)
				return trimmed.Substring(0, 2) + next.ToString("X") + token.Suffix;
			return next.ToString(CultureInfo.InvariantCulture) + token.Suffix;
		}
		if (IdentifierReader.ContainsOperator(trimmed))
			return "(" + trimmed + ") + 1";
		return trimmed + " + 1";
	}

	/// <summary>
	/// Rewrites the C# numeric literal forms of a code line that Java does not accept (final
	/// pass): an unsigned suffix is dropped ("5u" gives "5", "5ul" and "5LU" give "5L"), the
	/// decimal suffix m/M is dropped ("1.5m" gives "1.5"), and an underscore right after a hex or
	/// binary prefix is removed ("0x_FF" gives "0xFF"). String and char literals are left as
	/// they are.
	/// </summary>
	public static void ConvertNumericLiterals(ref string line)
	{
		StringBuilder result = null;
		int copied = 0;
		int i = 0;
		while (i < line.Length)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(line, i);
				if (close == -1)
					break;
				i = close + 1;
				continue;
			}
			bool startsNumber = char.IsAsciiDigit(c) || (c == '.' && i + 1 < line.Length && char.IsAsciiDigit(line[i + 1]));
			if (startsNumber && (i == 0 || (!IdentifierReader.IsIdentifierChar(line[i - 1]) && line[i - 1] != '.')))
			{
				int end = Scan(line, i, out NumericToken token);
				if (end > i)
				{
					string literal = line.Substring(i, end - i);
					string javaLiteral = ToJavaLiteral(literal, token);
					if (javaLiteral != literal)
					{
						result ??= new StringBuilder(line.Length);
						result.Append(line, copied, i - copied).Append(javaLiteral);
						copied = end;
					}
					i = end;
					continue;
				}
			}
			i++;
		}
		if (result != null)
		{
			result.Append(line, copied, line.Length - copied);
			line = result.ToString();
		}
	}

	/// <summary>
	/// True when text is exactly one string literal: "...", @"...", or an interpolated $"...",
	/// $@"..." or @$"..." string.
	/// </summary>
	internal static bool IsStringLiteralText(string text)
	{
		if (CodeTextSearch.Copyright_LorriVik_g2226(text))
			return true;
		int quote = text.StartsWith("$\"") ? 1 : text.StartsWith("$@\"") || text.StartsWith("@$\"") ? 2 : -1;
		return quote > 0 && text.Length > quote + 1 && CodeTextSearch.IndexOfClosingQuote(text, quote) == text.Length - 1;
	}

	/// <summary>
	/// True when text is exactly one char literal: 'a', '\n', '\u0041'.
	/// </summary>
	internal static bool IsCharLiteralText(string text)
	{
		return text.Length > 2 && text[0] == '\'' && CodeTextSearch.IndexOfClosingQuote(text, 0) == text.Length - 1;
	}

	/// <summary>
	/// The end (exclusive) of the numeric literal token starting at start ("1.5f" in "1.5f + x"),
	/// or start when no numeric literal starts there.
	/// </summary>
	internal static int NumericLiteralEnd(string text, int start)
	{
		return Scan(text, start, out _);
	}

	/// <summary>
	/// The parts of one numeric literal token: its radix, its digits without underscores (the
	/// integer part of a real), the fraction digits, the exponent ("e-3") and the suffix as
	/// written.
	/// </summary>
	private struct NumericToken
	{
		public int Radix;
		public string Digits;
		public string Fraction;
		public string Exponent;
		public string Suffix;
		public bool IsReal;
		public int PrefixUnderscores;
	}

	private static string WithoutMinus(string text)
	{
		return text.StartsWith('-') ? text.Substring(1).TrimStart() : text;
	}

	private static bool IsWholeLiteral(string text, out NumericToken token)
	{
		token = default;
		return text.Length > 0 && Scan(text, 0, out token) == text.Length;
	}

	private static BigInteger IntegerValue(NumericToken token)
	{
		BigInteger value = BigInteger.Zero;
		foreach (char digit in token.Digits)
			value = value * token.Radix + (digit <= '9' ? digit - '0' : char.ToLowerInvariant(digit) - 'a' + 10);
		return value;
	}

	/// <summary>
	/// The end (exclusive) of the numeric literal token starting at start, or start when none
	/// starts there. A token followed directly by an identifier character ("1x", "0x1G") is not a
	/// literal.
	/// </summary>
	private static int Scan(string text, int start, out NumericToken token)
	{
		token = new NumericToken { Radix = 10, Digits = "", Fraction = "", Exponent = "", Suffix = "" };
		int n = text.Length;
		int i = start;
		if (i >= n)
			return start;
		if (text[i] == '0' && i + 1 < n && "xXbB".IndexOf(text[i + 1]) > -1)
		{
			token.Radix = char.ToLowerInvariant(text[i + 1]) == 'x' ? 16 : 2;
			i += 2;
			while (i < n && text[i] == '_')
			{
				token.PrefixUnderscores++;
				i++;
			}
			i = ReadDigits(text, i, token.Radix, out token.Digits);
			if (token.Digits.Length == 0)
				return start;
			i = ReadIntegerSuffix(text, i, out token.Suffix);
		}
		else
		{
			i = ReadDigits(text, i, 10, out token.Digits);
			if (i < n - 1 && text[i] == '.' && char.IsAsciiDigit(text[i + 1]))
			{
				i = ReadDigits(text, i + 1, 10, out token.Fraction);
				token.IsReal = true;
			}
			if (token.Digits.Length == 0 && token.Fraction.Length == 0)
				return start;
			if (i < n && (text[i] == 'e' || text[i] == 'E'))
			{
				int j = i + 1;
				string sign = "";
				if (j < n && (text[j] == '+' || text[j] == '-'))
				{
					sign = text[j] == '-' ? "-" : "";
					j++;
				}
				int end = ReadDigits(text, j, 10, out string exponentDigits);
				if (exponentDigits.Length > 0)
				{
					token.Exponent = "e" + sign + exponentDigits;
					token.IsReal = true;
					i = end;
				}
			}
			if (i < n && "fFdDmM".IndexOf(text[i]) > -1)
			{
				token.Suffix = text[i].ToString();
				token.IsReal = true;
				i++;
			}
			else if (!token.IsReal)
			{
				i = ReadIntegerSuffix(text, i, out token.Suffix);
			}
		}
		if (i < n && IdentifierReader.IsIdentifierChar(text[i]))
			return start;
		return i;
	}

	/// <summary>
	/// Reads digits of the radix with single underscores between them; a trailing underscore is
	/// not part of the digits.
	/// </summary>
	private static int ReadDigits(string text, int i, int radix, out string digits)
	{
		StringBuilder builder = new StringBuilder();
		int end = i;
		while (i < text.Length)
		{
			char c = text[i];
			if (IsDigit(c, radix))
			{
				builder.Append(c);
				end = i + 1;
			}
			else if (c != '_' || builder.Length == 0)
			{
				break;
			}
			i++;
		}
		digits = builder.ToString();
		return end;
	}

	private static bool IsDigit(char c, int radix)
	{
		return radix switch
		{
			2 => c == '0' || c == '1',
			16 => System.Uri.IsHexDigit(c),
			_ => char.IsAsciiDigit(c),
		};
	}

	private static int ReadIntegerSuffix(string text, int i, out string suffix)
	{
		int start = i;
		if (i < text.Length && (text[i] == 'u' || text[i] == 'U'))
		{
			i++;
			if (i < text.Length && (text[i] == 'l' || text[i] == 'L'))
				i++;
		}
		else if (i < text.Length && (text[i] == 'l' || text[i] == 'L'))
		{
			i++;
			if (i < text.Length && (text[i] == 'u' || text[i] == 'U'))
				i++;
		}
		suffix = text.Substring(start, i - start);
		return i;
	}

	private static string ToJavaLiteral(string literal, NumericToken token)
	{
		string body = literal.Substring(0, literal.Length - token.Suffix.Length);
		if (token.PrefixUnderscores > 0)
			body = body.Substring(0, 2) + body.Substring(2 + token.PrefixUnderscores);
		string suffix = token.Suffix;
		string lower = suffix.ToLowerInvariant();
		if (lower == "m" || lower == "u")
			suffix = "";
		else if (lower == "ul" || lower == "lu")
			suffix = "L";
		return body + suffix;
	}
}
