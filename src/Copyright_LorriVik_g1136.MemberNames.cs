using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Members of class g1136 that its parts call but that no part held: the object-member rename
/// behind the collection members, the general string-member fallback, the passes chained in
/// UpdateObjectMemberNames and the helpers of the ConsoleFormatAndNullable part.
/// </summary>
internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// Object members any value has, at the '.' at variableNameIndex: Equals(x), GetHashCode()
	/// and ToString() take their Java names from _objectMethodNames ("list.GetHashCode()" gives
	/// "list.hashCode()"). True when one was rewritten; the receiver is not moved.
	/// </summary>
	private static bool ConvertObjectMethods(ref string stm, string typeString, ref int startIndexOfTypeString, ref int variableNameIndex)
	{
		foreach (string member in _objectMethodNames.Keys)
		{
			if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref stm, variableNameIndex, member, _objectMethodNames[member], member == "Equals" ? 1 : 0))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The member conversion MemberCallConverter falls back on for a string value: a member
	/// whose Java method differs only in name, called with the argument count of that Java method,
	/// is renamed ("s.ToUpper()" gives "s.toUpperCase()", "s.Substring(1)" gives
	/// "s.substring(1)"). Trim and Split are left for the string pass (ConvertStringSearchCalls), which turns Trim
	/// into strip and quotes the Split separators; other argument counts keep their C# form
	/// because the Java overloads mean something else (Substring(start, length)).
	/// </summary>
	private static class GeneralMemberConverter
	{
		public static void Convert(ref string stm, int variableNameIndex)
		{
			if (variableNameIndex >= stm.Length || stm[variableNameIndex] != '.')
				return;

			string member = IdentifierReader.Copyright_LorriVik_g1396(stm, variableNameIndex + 1);
			if (_stringMethodNames.TryGetValue(member, out string javaName))
			{
				if (member == "Trim" || member == "Split")
					return;
				int argumentCount = member is "ToUpper" or "ToLower" or "ToCharArray" ? 0 : 1;
				Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref stm, variableNameIndex, member, javaName, argumentCount);
			}
			else if (_objectMethodNames.TryGetValue(member, out javaName))
			{
				Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref stm, variableNameIndex, member, javaName, member == "Equals" ? 1 : 0);
			}
		}
	}

	// The passes chained in UpdateObjectMemberNames (ConsoleFormatAndNullable part). Where the library member
	// family already has its pass in the DotNetToJavaStringHelper part, the pass is that one.

	/// <summary>String.Concat(a, b) becomes the binary expression a + b (StringConcatToJava).</summary>
	private static void ConcatenateToStringCallsWithBinaryExpressions(ref string text) => StringConcatToJava(ref text);

	/// <summary>BigInteger Zero, One, ModPow, Max, Min and Parse (ConvertBigInteger).</summary>
	private static void UpdateBigIntegerMemberNames(ref string text) => ConvertBigInteger(ref text);

	/// <summary>Thread.Sleep and Thread.CurrentThread (ConvertThreadingThread).</summary>
	private static void UpdateThreadMemberNames(ref string text) => ConvertThreadingThread(ref text);

	/// <summary>Environment.GetEnvironmentVariable, Exit and NewLine (ConvertEnvironment).</summary>
	private static void ConvertEnvironmentEntropy(ref string text) => ConvertEnvironment(ref text);

	/// <summary>
	/// The DateTime constructions after the type names are Java ones (ConvertDateTimeConstruction),
	/// then the members Now, MinValue, MaxValue, DaysInMonth, Today (ConvertDateTime): Now gives
	/// "new java.util.Date()", which the construction pass would read as MinValue.
	/// </summary>
	private static void UpdateDateTimeMembers(ref string text)
	{
		ConvertDateTimeConstruction(ref text);
		ConvertDateTime(ref text);
	}

	/// <summary>
	/// The static string members other than Concat, Compare and Format: Join, IsNullOrEmpty,
	/// IsNullOrWhiteSpace and Equals.
	/// </summary>
	private static void UpdateStringMembers(ref string text)
	{
		StringJoinToJava(ref text);
		StringEmptyMethodsToJava(ref text);
		StringEqualsToJava(ref text);
	}

	/// <summary>
	/// TrueString and FalseString are rewritten right after this pass under the qualifier
	/// "Boolean.", so the keyword and System spellings of the owner are brought to that one:
	/// "bool.TrueString" gives "Boolean.TrueString".
	/// </summary>
	private static void UpdateBooleanMembers(ref string text)
	{
		foreach (string owner in new[] { "System.Boolean", "bool", "boolean" })
		{
			text = ReplaceWholeWord(text, owner + ".TrueString", "Boolean.TrueString", true, true);
			text = ReplaceWholeWord(text, owner + ".FalseString", "Boolean.FalseString", true, true);
		}
	}

	/// <summary>
	/// Math and MathF members that ConvertMathCalls does not rename and whose Java method does the same
	/// under another name: BitIncrement/BitDecrement give nextUp/nextDown, FusedMultiplyAdd gives
	/// fma and ILogB gives getExponent.
	/// </summary>
	private static void UpdateMathMemberNames(ref string text)
	{
		if (text.IndexOf('.') == -1)
			return;

		foreach (string owner in new[] { "System.Math", "Math", "System.MathF", "MathF" })
		{
			text = ReplaceWholeWord(text, owner + ".BitIncrement", "Math.nextUp", true, true);
			text = ReplaceWholeWord(text, owner + ".BitDecrement", "Math.nextDown", true, true);
			text = ReplaceWholeWord(text, owner + ".FusedMultiplyAdd", "Math.fma", true, true);
			text = ReplaceWholeWord(text, owner + ".ILogB", "Math.getExponent", true, true);
		}
	}

	/// <summary>
	/// An Encoding used as a value, e.g. passed to a reader, becomes the Java charset constant of
	/// Copyright_LorriVik_g1241 ("Encoding.UTF8" gives
	/// "java.nio.charset.StandardCharsets.UTF_8"). A member access on it ("Encoding.UTF8.GetBytes")
	/// is left for the GetBytes rewrite of ConvertPropertiesToMethods.
	/// </summary>
	private static void UpdateEncodingMemberNames(ref string text)
	{
		if (text.IndexOf("Encoding.", StringComparison.Ordinal) == -1)
			return;

		foreach (string encoding in new[] { "System.Text.Encoding.UTF8", "Encoding.UTF8", "System.Text.Encoding.ASCII", "Encoding.ASCII", "System.Text.Encoding.BigEndianUnicode", "Encoding.BigEndianUnicode", "System.Text.Encoding.Unicode", "Encoding.Unicode" })
		{
			string charset = Copyright_LorriVik_g1241(encoding);
			int start = -1;
			while ((start = IndexOf(text, encoding, start + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
					return;
				if (CharAt(text, start + encoding.Length) == '.')
					continue;
				text = ReplaceAt(text, start, encoding.Length, charset);
			}
		}
	}

	/// <summary>
	/// With java.time (ConvertDateTimeToLocalDateTime) the DateTime formatting members become a
	/// format call with a localized formatter: "d.ToShortDateString()" gives
	/// "d.format(java.time.format.DateTimeFormatter.ofLocalizedDate(java.time.format.FormatStyle.SHORT))".
	/// The long time form uses MEDIUM, since LONG needs a time zone that LocalDateTime lacks.
	/// </summary>
	private static void UpdateDateTimeFormatMemberNames(ref string text)
	{
		if (!Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
			return;

		text = ReplaceWholeText(text, ".ToShortDateString()", ".format(java.time.format.DateTimeFormatter.ofLocalizedDate(java.time.format.FormatStyle.SHORT))", true, true);
		text = ReplaceWholeText(text, ".ToLongDateString()", ".format(java.time.format.DateTimeFormatter.ofLocalizedDate(java.time.format.FormatStyle.LONG))", true, true);
		text = ReplaceWholeText(text, ".ToShortTimeString()", ".format(java.time.format.DateTimeFormatter.ofLocalizedTime(java.time.format.FormatStyle.SHORT))", true, true);
		text = ReplaceWholeText(text, ".ToLongTimeString()", ".format(java.time.format.DateTimeFormatter.ofLocalizedTime(java.time.format.FormatStyle.MEDIUM))", true, true);
	}

	/// <summary>
	/// With java.util.Date (ConvertDateTimeToJavaUtilDate) the DateTime formatting members become
	/// a java.text.DateFormat call on the value: "d.ToShortDateString()" gives
	/// "java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT).format(d)".
	/// </summary>
	private static void UpdateCalendarAndDateFormatMemberNames(ref string text)
	{
		if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime || !Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
			return;

		ConvertToDateFormatCall(ref text, ".ToShortDateString()", "getDateInstance(java.text.DateFormat.SHORT)");
		ConvertToDateFormatCall(ref text, ".ToLongDateString()", "getDateInstance(java.text.DateFormat.LONG)");
		ConvertToDateFormatCall(ref text, ".ToShortTimeString()", "getTimeInstance(java.text.DateFormat.SHORT)");
		ConvertToDateFormatCall(ref text, ".ToLongTimeString()", "getTimeInstance(java.text.DateFormat.LONG)");
	}

	private static void ConvertToDateFormatCall(ref string text, string member, string formatter)
	{
		int position = -1;
		while ((position = IndexOfText(text, member, position + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			string value = PreviousWholeExpression(text, position, PatternOptions.None).Trim();
			if (value.Length == 0)
				continue;
			int valueStart = LastIndexOf(text, value, position);
			text = ReplaceAt(text, valueStart, position + member.Length - valueStart, "java.text.DateFormat." + formatter + ".format(" + value + ")");
			position = valueStart;
		}
	}

	/// <summary>
	/// With java.time the TimeSpan factory members become java.time.Duration ones:
	/// "TimeSpan.FromSeconds(5)" gives "java.time.Duration.ofSeconds(5)", "TimeSpan.Zero" gives
	/// "java.time.Duration.ZERO".
	/// </summary>
	private static void UpdateTimeSpanMemberNames(ref string text)
	{
		if (!Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime || text.IndexOf("TimeSpan.", StringComparison.Ordinal) == -1)
			return;

		text = ReplaceWholeWord(text, "System.TimeSpan", "TimeSpan", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.FromDays", "java.time.Duration.ofDays", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.FromHours", "java.time.Duration.ofHours", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.FromMinutes", "java.time.Duration.ofMinutes", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.FromSeconds", "java.time.Duration.ofSeconds", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.FromMilliseconds", "java.time.Duration.ofMillis", true, true);
		text = ReplaceWholeWord(text, "TimeSpan.Zero", "java.time.Duration.ZERO", true, true);
	}

	/// <summary>
	/// With nullable values held as java.util.Optional (ConvertNullableToOptional),
	/// "x.GetValueOrDefault(d)" becomes "x.orElse(d)". The argument-less form needs the default
	/// of the value type and is left to the property conversion that knows it.
	/// </summary>
	private static void ConvertNullableToOrElse(ref string text)
	{
		if (!Options.CSharpToJavaOptions.ConvertNullableToOptional)
			return;

		int position = -1;
		while ((position = IndexOfText(text, ".GetValueOrDefault(", position + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref text, position, "GetValueOrDefault", "orElse", 1);
		}
	}

	// Helpers of the ConsoleFormatAndNullable part.

	/// <summary>
	/// The code of an expression outside its comments: block comments are removed and a trailing
	/// line comment is cut off, so "a /* the total */ + b" gives "a  + b". Comment marks inside
	/// string or char literals are kept.
	/// </summary>
	private static string GetDocumentationCommentExteriorText(string text)
	{
		int commentStart;
		while ((commentStart = CodeTextSearch.IndexOfCode(text, "/*", 0, true)) > -1)
		{
			int commentEnd = text.IndexOf("*/", commentStart + 2, StringComparison.Ordinal);
			text = commentEnd == -1 ? text.Substring(0, commentStart) : text.Remove(commentStart, commentEnd + 2 - commentStart);
		}
		int lineComment = CodeTextSearch.IndexOfCode(text, "//", 0, true);
		if (lineComment > -1)
			text = text.Substring(0, lineComment);
		return text;
	}

	/// <summary>
	/// The Java wrapper class of a basic value type ("int" or "System.Int32" gives "Integer",
	/// "bool" "Boolean", "char" "Character"); "" for any other type, which needs no boxing.
	/// </summary>
	private static string GetJavaBoxedType(string typeName)
	{
		return JavaTypes.GetWrapperClassName(Copyright_LorriVik_g2286.GetTypeKind(typeName.Trim()));
	}

	/// <summary>
	/// True when the expression is a lambda ("x => x + 1", "(a, b) -> a") or an anonymous method
	/// ("delegate (int x) { ... }").
	/// </summary>
	private static bool IsLambdaOrAnonymousFunction(string expression)
	{
		return CodeTextSearch.IndexOfCode(expression, "=>", 0, true) > -1 || CodeTextSearch.IndexOfCode(expression, "->", 0, true) > -1 || CodeTextSearch.MatchesAt(expression, 0, "delegate", true, true);
	}

	/// <summary>
	/// Reads one composite format item, the text between its braces: "index[,alignment][:format]".
	/// positionNumber is the index; leftAligned and formatS come from the alignment (its digits);
	/// formatSpecifierChar is the format letter ('\0' with no format) and precisionS the digits
	/// after it. An integer specifier (D, X) without alignment gets the width "0", which the
	/// caller turns into zero padding to the precision ("0:D5" gives %05d). expressionError is set
	/// when the item is not of that form, e.g. a custom format such as "yyyy-MM-dd".
	/// </summary>
	private static void ParseFormatItem(string formatItem, out bool expressionError, out int positionNumber, out string formatS, out string precisionS, out bool leftAligned, out char formatSpecifierChar)
	{
		expressionError = false;
		positionNumber = -1;
		formatS = "";
		precisionS = "";
		leftAligned = false;
		formatSpecifierChar = '\0';

		string item = formatItem;
		string format = "";
		int colon = item.IndexOf(':');
		if (colon > -1)
		{
			format = item.Substring(colon + 1);
			item = item.Substring(0, colon);
		}

		string alignment = "";
		int comma = item.IndexOf(',');
		if (comma > -1)
		{
			alignment = item.Substring(comma + 1).Trim();
			item = item.Substring(0, comma);
		}

		if (!int.TryParse(item.Trim(), out positionNumber) || positionNumber < 0)
		{
			positionNumber = -1;
			expressionError = true;
			return;
		}

		if (alignment.Length > 0)
		{
			if (alignment.StartsWith('-'))
			{
				leftAligned = true;
				alignment = alignment.Substring(1).Trim();
			}
			if (!IsDigits(alignment))
			{
				expressionError = true;
				return;
			}
			formatS = alignment;
		}

		if (format.Length > 0)
		{
			formatSpecifierChar = format[0];
			precisionS = format.Substring(1);
			if (precisionS.Length > 0 && !IsDigits(precisionS))
			{
				expressionError = true;
				return;
			}
			if (formatS.Length == 0 && formatSpecifierChar is 'D' or 'd' or 'X' or 'x')
				formatS = "0";
		}
	}

	private static bool IsDigits(string text)
	{
		if (text.Length == 0)
			return false;
		foreach (char c in text)
		{
			if (!char.IsAsciiDigit(c))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Gives the elements of the initializer between startBrace and endBrace the Java form of the
	/// element type, so that java.util.Arrays.asList builds a list of that type: for long "1"
	/// becomes "1L", for float "1.5" becomes "1.5f", for double "1" becomes "1d", for short and
	/// byte a cast is added, for decimal a BigDecimal is built. A dictionary initializer
	/// (DictionaryType) holds "{key, value}" pairs, and only the values are changed. endBrace
	/// follows the length change.
	/// </summary>
	private static void CorrectInitializerElements(ref string text, string elementType, InitializerKind kind, int startBrace, ref int endBrace)
	{
		string elements = BracketMatcher.GetInnerText(text, startBrace, endBrace);
		if (elements.Trim().Length == 0)
			return;

		PrimitiveKind elementKind = Copyright_LorriVik_g2286.GetTypeKind(elementType.Trim());
		if (elementKind == PrimitiveKind.None)
			elementKind = WrapperKind(elementType.Trim());
		if (elementKind == PrimitiveKind.None)
			return;

		bool changed = false;
		List<string> corrected = new List<string>();
		foreach (string listItem in Split(elements, ','))
		{
			string element = listItem.Trim();
			string newElement = element;
			if (kind == InitializerKind.DictionaryType)
			{
				if (element.Length > 1 && element[0] == '{' && element[^1] == '}')
				{
					List<string> pair = Split(element.Substring(1, element.Length - 2), ',');
					if (pair.Count == 2)
						newElement = "{" + pair[0].Trim() + ", " + CorrectElement(pair[1].Trim(), elementKind) + "}";
				}
			}
			else
				newElement = CorrectElement(element, elementKind);
			changed |= newElement != element;
			corrected.Add(newElement);
		}

		if (!changed)
			return;
		string newElements = string.Join(", ", corrected);
		text = ReplaceAt(text, startBrace + 1, endBrace - startBrace - 1, newElements);
		endBrace = startBrace + 1 + newElements.Length;
	}

	/// <summary>
	/// The basic kind a Java wrapper class name stands for ("Long" gives Long); None otherwise.
	/// </summary>
	private static PrimitiveKind WrapperKind(string typeName)
	{
		return typeName switch
		{
			"Long" or "java.lang.Long" => PrimitiveKind.Long,
			"Float" or "java.lang.Float" => PrimitiveKind.Float,
			"Double" or "java.lang.Double" => PrimitiveKind.Double,
			"Short" or "java.lang.Short" => PrimitiveKind.Short,
			"Byte" or "java.lang.Byte" => PrimitiveKind.Byte,
			_ => PrimitiveKind.None,
		};
	}

	/// <summary>
	/// One numeric literal element in the Java form of the element kind; any other element (a
	/// name, a call, a literal that already fits) is returned unchanged.
	/// </summary>
	private static string CorrectElement(string element, PrimitiveKind elementKind)
	{
		string literal = element.StartsWith('-') ? element.Substring(1).TrimStart() : element;
		if (!NumericLiteralHelpers.TryGetLiteralType(literal, out PrimitiveKind literalKind))
			return element;
		bool isDecimalDigits = literal.Length > 0 && char.IsAsciiDigit(literal[0]) && !(literal.Length > 1 && literal[0] == '0' && char.IsAsciiLetter(literal[1]));

		switch (elementKind)
		{
			case PrimitiveKind.Long:
			case PrimitiveKind.UnsignedLong:
				if (literalKind == PrimitiveKind.Int || literalKind == PrimitiveKind.UnsignedInt)
					return element + "L";
				return element;
			case PrimitiveKind.Float:
				if (literalKind == PrimitiveKind.Float)
					return element;
				if (literalKind == PrimitiveKind.Double && !NumericLiteralHelpers.HasTypeSuffix(literal) || literalKind == PrimitiveKind.Int && isDecimalDigits)
					return element + "f";
				return "(float)" + element;
			case PrimitiveKind.Double:
				if (literalKind == PrimitiveKind.Int && isDecimalDigits)
					return element + "d";
				if (literalKind == PrimitiveKind.Int || literalKind == PrimitiveKind.Long)
					return "(double)" + element;
				return element;
			case PrimitiveKind.Short:
			case PrimitiveKind.UnsignedShort:
				return literalKind == PrimitiveKind.Int ? "(short)" + element : element;
			case PrimitiveKind.Byte:
			case PrimitiveKind.SByte:
				return literalKind == PrimitiveKind.Int ? "(byte)" + element : element;
			case PrimitiveKind.Decimal:
				if (literalKind == PrimitiveKind.Int)
					return "new java.math.BigDecimal(" + element + ")";
				string digits = NumericLiteralHelpers.HasTypeSuffix(element) ? element.Substring(0, element.Length - 1) : element;
				return "new java.math.BigDecimal(\"" + digits + "\")";
			default:
				return element;
		}
	}

	/// <summary>
	/// Looks a written member ("Owner.Member", the owner as the code spells it) up in the .NET
	/// library, so that a call the library itself defines on that owner is told apart from the
	/// object method of the same name: ReferenceEqualsAndEquals rewrites Equals(a, b) only when
	/// this finds nothing.
	/// </summary>
	private static readonly DotNetMemberLookup _dotNetBackwardsLookup = new DotNetMemberLookup();

	/// <summary>
	/// Resolves "Owner.Member" against the .NET library: the owner is a type (a C# keyword, a
	/// qualified name or a name of System, System.Collections.Generic, System.Text, System.IO,
	/// System.Collections or System.Globalization, generic arguments allowed) or a static
	/// property or field chain on one ("StringComparer.Ordinal"). Lookup gives the member the
	/// owner's type declares or overrides under that name, or null when the owner is not a
	/// library type or the member is only the one System.Object declares.
	/// </summary>
	private sealed class DotNetMemberLookup
	{
		private static readonly string[] _namespaces = { "", "System.", "System.Collections.Generic.", "System.Text.", "System.IO.", "System.Collections.", "System.Globalization." };

		public MemberInfo Lookup(string qualifiedMember)
		{
			int dot = qualifiedMember.LastIndexOf('.');
			if (dot <= 0)
				return null;
			Type owner = ResolveOwner(qualifiedMember.Substring(0, dot).Trim());
			if (owner == null)
				return null;
			foreach (MemberInfo member in owner.GetMember(qualifiedMember.Substring(dot + 1), BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy))
			{
				if (member.DeclaringType != typeof(object))
					return member;
			}
			return null;
		}

		private static Type ResolveOwner(string owner)
		{
			Type type = ResolveType(owner);
			if (type != null)
				return type;

			// A static property or field chain: the longest type prefix, then each member's type.
			List<string> parts = CodeTextSearch.SplitTopLevel(owner, '.', true);
			for (int typeParts = parts.Count - 1; typeParts > 0; typeParts--)
			{
				type = ResolveType(string.Join(".", parts.GetRange(0, typeParts)));
				if (type == null)
					continue;
				for (int i = typeParts; i < parts.Count && type != null; i++)
				{
					PropertyInfo property = type.GetProperty(parts[i], BindingFlags.Public | BindingFlags.Static);
					FieldInfo field = property == null ? type.GetField(parts[i], BindingFlags.Public | BindingFlags.Static) : null;
					type = property?.PropertyType ?? field?.FieldType;
				}
				return type;
			}
			return null;
		}

		private static Type ResolveType(string name)
		{
			Type keywordType = name switch
			{
				"object" => typeof(object),
				"string" => typeof(string),
				"bool" => typeof(bool),
				"char" => typeof(char),
				"byte" => typeof(byte),
				"sbyte" => typeof(sbyte),
				"short" => typeof(short),
				"ushort" => typeof(ushort),
				"int" => typeof(int),
				"uint" => typeof(uint),
				"long" => typeof(long),
				"ulong" => typeof(ulong),
				"float" => typeof(float),
				"double" => typeof(double),
				"decimal" => typeof(decimal),
				_ => null,
			};
			if (keywordType != null)
				return keywordType;

			string typeName = name;
			int lessThan = name.IndexOf('<');
			if (lessThan > 0)
			{
				if (!name.EndsWith('>'))
					return null;
				int arity = CodeTextSearch.SplitTopLevel(name.Substring(lessThan + 1, name.Length - lessThan - 2), ',', false).Count;
				typeName = name.Substring(0, lessThan) + "`" + arity;
			}
			if (!IdentifierReader.IsQualifiedName(typeName.Replace("`", "")))
				return null;

			foreach (string namespaceName in _namespaces)
			{
				foreach (Assembly assembly in new[] { typeof(object).Assembly, typeof(Stack<>).Assembly, typeof(System.Text.StringBuilder).Assembly })
				{
					Type type = assembly.GetType(namespaceName + typeName, false);
					if (type != null && type.IsPublic)
						return type;
				}
			}
			return null;
		}
	}
}
