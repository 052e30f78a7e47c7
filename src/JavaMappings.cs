internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// The Java target for System.Collections.Generic.IReadOnlyList in RegisterMappings. Its name
	/// differs from the plain java.util.ArrayList that List maps to, so a read-only source type can
	/// be told apart from a mutable one.
	/// </summary>
	public const string ReadOnlyListJavaType = "java.util.ArrayList_readonly";
	/// <summary>
	/// The Java target for System.Collections.Generic.IReadOnlyDictionary, kept distinct from the
	/// java.util.HashMap that Dictionary maps to.
	/// </summary>
	public const string ReadOnlyMapJavaType = "java.util.HashMap_readonly";


	private static readonly System.Collections.Generic.IReadOnlyList<string> Copyright_LorriVik_g1141 = new string[] {"java.util.ArrayList", "java.util.List", "java.util.Collection", "java.util.Map", "java.util.HashMap", "java.util.Hashtable", "java.util.TreeMap"};

	/// <summary>
	/// Keys are full .NET names without generic arity, such as "System.Collections.Generic.List".
	/// The static constructor fills this through AddMapping. ReplaceTypeNames walks its keys, and
	/// GetJavaTypeName falls back to it after the unqualified lookup.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, TypeReplacement> _mappingsByQualifiedName = new System.Collections.Generic.Dictionary<string, TypeReplacement>();
	/// <summary>
	/// The first registration of a short name wins. For example, "ICollection" is registered for
	/// System.Collections.Generic.ICollection before System.Collections.ICollection, so a bare
	/// "ICollection" resolves to the generic type's mapping.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> _qualifiedNamesByUnqualifiedName = new System.Collections.Generic.Dictionary<string, string>(); // Given an unqualified type name, returns the qualified type name associated with that type that exists in the dictionary.

	private static readonly System.Collections.Generic.HashSet<string> _linqChainedMethods = new System.Collections.Generic.HashSet<string> {"Aggregate", "All", "Any", "AsParallel", "Average", "Concat", "Count", "Distinct", "First", "ForEach", "Max", "Min", "OrderBy", "Select", "Sum", "Take", "ToArray", "ToDictionary", "ToList", "Where"};

	/// <summary>
	/// Each entry pairs an overloadable C# operator with the Java method that replaces it on
	/// java.math.BigDecimal. Only negation and the four arithmetic operators are listed. There are
	/// no modulus, shift or bitwise entries, unlike the BigInteger list below.
	/// </summary>
	private static readonly System.Collections.Generic.List<OperatorMethod> _bigDecimalOperators = new System.Collections.Generic.List<OperatorMethod>(){new OperatorMethod(OperatorKind.OpUnaryNegation, "negate"), new OperatorMethod(OperatorKind.OpMultiply, "multiply"), new OperatorMethod(OperatorKind.OpDivision, "divide"), new OperatorMethod(OperatorKind.OpAddition, "add"), new OperatorMethod(OperatorKind.OpSubtraction, "subtract")};

	/// <summary>
	/// Beyond arithmetic, BigInteger also covers ~ as not(), % as remainder(), both shifts, and the
	/// three bitwise operators. Each operator kind appears only once, so a lookup by kind yields a
	/// single Java method name.
	/// </summary>
	private static readonly System.Collections.Generic.List<OperatorMethod> _bigIntegerOperators = new System.Collections.Generic.List<OperatorMethod>(){new OperatorMethod(OperatorKind.OpUnaryNegation, "negate"), new OperatorMethod(OperatorKind.OpOnesComplement, "not"), new OperatorMethod(OperatorKind.OpMultiply, "multiply"), new OperatorMethod(OperatorKind.OpDivision, "divide"), new OperatorMethod(OperatorKind.OpModulus, "remainder"), new OperatorMethod(OperatorKind.OpAddition, "add"), new OperatorMethod(OperatorKind.OpSubtraction, "subtract"), new OperatorMethod(OperatorKind.OpLeftShift, "shiftLeft"), new OperatorMethod(OperatorKind.OpRightShift, "shiftRight"), new OperatorMethod(OperatorKind.OpBitwiseAnd, "and"), new OperatorMethod(OperatorKind.OpExclusiveOr, "xor"), new OperatorMethod(OperatorKind.OpBitwiseOr, "or")};

	/// <summary>
	/// Both properties hand out IReadOnlyList views of the private lists, so callers see the
	/// entries but are not given the List methods that add or remove.
	/// </summary>
	public static System.Collections.Generic.IReadOnlyList<OperatorMethod> BigDecimalOperators => _bigDecimalOperators;
	public static System.Collections.Generic.IReadOnlyList<OperatorMethod> BigIntegerOperators => _bigIntegerOperators;

	/// <summary>
	/// Each entry holds three parts: the C# Convert method as written in source, the C# keyword
	/// type it produces, and the Java parse call that stands in for it.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<ConvertMethodMapping> _convertMethods = new ConvertMethodMapping[] {new ConvertMethodMapping("Convert.ToBoolean", "boolean", "Boolean.parseBoolean"), new ConvertMethodMapping("Convert.ToByte", "byte", "Byte.parseByte"), new ConvertMethodMapping("Convert.ToSByte", "sbyte", "SByte.parseSByte"), new ConvertMethodMapping("Convert.ToDouble", "double", "Double.parseDouble"), new ConvertMethodMapping("Convert.ToInt32", "int", "Integer.parseInt"), new ConvertMethodMapping("Convert.ToInt64", "long", "Long.parseLong"), new ConvertMethodMapping("Convert.ToInt16", "short", "Short.parseShort"), new ConvertMethodMapping("Convert.ToUInt32", "uint", "UInteger.parseUInt"), new ConvertMethodMapping("Convert.ToUInt64", "ulong", "ULong.parseULong"), new ConvertMethodMapping("Convert.ToUInt16", "ushort", "UShort.parseUShort"), new ConvertMethodMapping("Convert.ToSingle", "float", "Float.parseFloat")};

	/// <summary>
	/// Static field initializers run before this body, so both lookup dictionaries already exist
	/// when RegisterMappings fills them. Every public member therefore sees a complete mapping
	/// table on first use.
	/// </summary>
	static Copyright_LorriVik_g1136()
	{
		RegisterMappings();
	}

	/// <summary>
	/// Resolves a .NET type name, qualified or not, to its Java name. The date options are checked
	/// first, then the qualified key, then the unqualified key. For example, "List" is not a
	/// qualified key, so it is looked up as "System.Collections.Generic.List" and that entry's
	/// GetReplacement is called with "List".
	/// </summary>
	public static string GetJavaTypeName(string typeName)
	{
		// When both date options are set, the LocalDateTime branch is taken and the java.util.Date
		// option is never consulted.
		if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
		{
			switch (typeName)
			{
				case "System.DateTime" or "DateTime":
					return "java.time.LocalDateTime";
				case "System.DayOfWeek" or "DayOfWeek":
					return "java.time.DayOfWeek";
			}
		}
		else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
		{
			if (typeName == "System.DateTime" || typeName == "DateTime")
			{
				return "java.util.Date";
			}
		}

		// Qualified keys are tried first, so an exact full name always uses its own entry even if
		// another type owns its short name.
		if (_mappingsByQualifiedName.ContainsKey(typeName))
		{
			return _mappingsByQualifiedName[typeName].GetReplacement(typeName);
		}
		else if (_qualifiedNamesByUnqualifiedName.ContainsKey(typeName))
		{
			string qualifiedName = _qualifiedNamesByUnqualifiedName[typeName];
			// The name as the caller wrote it is passed on, not the qualified key, so the
			// replacement can depend on the spelling used.
			return _mappingsByQualifiedName[qualifiedName].GetReplacement(typeName);
		}

		// An unmapped name yields an empty string rather than null.
		return "";
	}

	/// <summary>
	/// Returns the dictionary's live value collection rather than a copy. Callers see each
	/// registered TypeReplacement once, even when several .NET types share one Java target.
	/// </summary>
	public static System.Collections.Generic.Dictionary<string, TypeReplacement>.ValueCollection Mappings
	{
		get
		{
			return _mappingsByQualifiedName.Values;
		}
	}

	/// <summary>
	/// Splits the name at its last dot. For example, "System.Collections.Generic.List" gives
	/// namespace "System.Collections.Generic" and short name "List". The name must contain a dot:
	/// with none, LastIndexOf returns -1 and Substring(0, -1) throws.
	/// </summary>
	private static void AddMapping(string dotNetType, string javaType, bool isGeneric, bool needsExtraHandling = false)
	{
		int lastDot = dotNetType.LastIndexOf('.');
		string namespaceName = dotNetType.Substring(0, lastDot);
		string unqualifiedName = dotNetType.Substring(lastDot + 1);

		// A leading or trailing dot leaves one part empty, and such names are skipped. A qualified
		// name that is already registered is also ignored, so the first call for a type fixes its
		// Java target and flags.
		if (namespaceName.Length > 0 && unqualifiedName.Length > 0 && !_mappingsByQualifiedName.ContainsKey(dotNetType))
		{
			_mappingsByQualifiedName.Add(dotNetType, new TypeReplacement(dotNetType, unqualifiedName, javaType, isGeneric, needsExtraHandling));
			_qualifiedNamesByUnqualifiedName.TryAdd(unqualifiedName, dotNetType); // TryAdd(), not Add(), in case multiple .NET types share the same unqualified name.
		}
	}

	/// <summary>
	/// Registration order matters only for shared short names: the generic interfaces are added
	/// before their non-generic twins, so bare names like "IList" resolve to the generic entry.
	/// Several .NET types may share one Java target; for example, FileInfo and DirectoryInfo both
	/// become java.io.File.
	/// </summary>
	private static void RegisterMappings()
	{
		AddMapping("System.Collections.ObjectModel.Collection", "java.util.AbstractList", true);
		AddMapping("System.Collections.ArrayList", "java.util.ArrayList", false);
		AddMapping("System.Collections.Generic.Dictionary", "java.util.HashMap", true);
		AddMapping("System.Collections.Generic.IReadOnlyDictionary", ReadOnlyMapJavaType, true);
		AddMapping("System.Collections.Concurrent.ConcurrentDictionary", "java.util.concurrent.ConcurrentHashMap", true);
		AddMapping("System.Collections.Generic.SortedDictionary", "java.util.TreeMap", true);
		AddMapping("System.Collections.Generic.HashSet", "java.util.HashSet", true);
		AddMapping("System.Collections.Hashtable", "java.util.Hashtable", false);
		AddMapping("System.Collections.Generic.KeyValuePair", "java.util.Map.Entry", true);
		AddMapping("System.Collections.DictionaryEntry", "java.util.Map.Entry", false);
		AddMapping("System.Collections.Generic.LinkedList", "java.util.LinkedList", true);
		AddMapping("System.Collections.Generic.List", "java.util.ArrayList", true);
		AddMapping("System.Collections.Generic.IReadOnlyList", ReadOnlyListJavaType, true);
		// Queue, Stack and the generic interfaces pass true for needsExtraHandling; the other
		// mappings leave it false. The flag is stored on the TypeReplacement for later use.
		AddMapping("System.Collections.Generic.Queue", "java.util.LinkedList", true, true);
		AddMapping("System.Collections.Queue", "java.util.LinkedList", false);
		AddMapping("System.Collections.Generic.Stack", "java.util.Stack", true, true);
		AddMapping("System.Collections.Stack", "java.util.Stack", false);
		AddMapping("System.Collections.Generic.SortedSet", "java.util.TreeSet", true);
		AddMapping("System.IDisposable", "java.io.Closeable", false);
		AddMapping("System.ICloneable", "Cloneable", false);
		AddMapping("System.Collections.Generic.ISet", "java.util.Set", true);
		AddMapping("System.IComparable", "java.lang.Comparable", false);
		AddMapping("System.Collections.Generic.ICollection", "java.util.Collection", true, true);
		AddMapping("System.Collections.ICollection", "java.util.Collection", false);
		AddMapping("System.Collections.Generic.IComparer", "java.util.Comparator", true, true);
		AddMapping("System.Collections.IComparer", "java.util.Comparator", false);
		AddMapping("System.Collections.Generic.IEnumerable", "java.lang.Iterable", true, true);
		AddMapping("System.Collections.IEnumerable", "java.lang.Iterable", false);
		AddMapping("System.Collections.Generic.IDictionary", "java.util.Map", true, true);
		AddMapping("System.Collections.IDictionary", "java.util.Map", false);
		AddMapping("System.Collections.Generic.IEnumerator", "java.util.Iterator", true, true);
		AddMapping("System.Collections.IEnumerator", "java.util.Iterator", false);
		AddMapping("System.Collections.Generic.IList", "java.util.List", true, true);
		AddMapping("System.Collections.IList", "java.util.List", false);
		// UnicodeCategory maps to a numeric type rather than an enum; its members are spelled
		// through the _unicodeCategoryNames names.
		AddMapping("System.Globalization.UnicodeCategory", "sbyte", false);
		AddMapping("System.Predicate", "java.util.function.Predicate", false);
		AddMapping("System.Threading.ThreadStart", "java.lang.Runnable", false);
		AddMapping("System.Guid", "java.util.UUID", false);
		AddMapping("System.Threading.CountdownEvent", "java.util.concurrent.CountDownLatch", false);
		AddMapping("System.Numerics.BigInteger", "java.math.BigInteger", false);
		AddMapping("System.Collections.BitArray", "java.util.BitSet", false);
		AddMapping("System.Random", "java.util.Random", false);
		// StringBuilder, Thread and the exception targets are left unqualified because Java
		// imports java.lang implicitly.
		AddMapping("System.Text.StringBuilder", "StringBuilder", false);
		AddMapping("System.Threading.Thread", "Thread", false);
		// Several .NET exceptions collapse onto one Java exception. For example, both Exception
		// and ApplicationException become RuntimeException, so the .NET type cannot be recovered
		// from the Java name.
		AddMapping("System.Exception", "RuntimeException", false);
		AddMapping("System.ApplicationException", "RuntimeException", false);
		AddMapping("System.FormatException", "NumberFormatException", false);
		AddMapping("System.InvalidOperationException", "IllegalStateException", false);
		AddMapping("System.InvalidCastException", "ClassCastException", false);
		AddMapping("System.NullReferenceException", "NullPointerException", false);
		AddMapping("System.NotSupportedException", "UnsupportedOperationException", false);
		AddMapping("System.NotImplementedException", "UnsupportedOperationException", false);
		AddMapping("System.ArgumentException", "IllegalArgumentException", false);
		AddMapping("System.ArgumentNullException", "NullPointerException", false);
		AddMapping("System.ArgumentOutOfRangeException", "IndexOutOfBoundsException", false);
		AddMapping("System.OutOfMemoryException", "OutOfMemoryError", false);
		AddMapping("System.IndexOutOfRangeException", "IndexOutOfBoundsException", false);
		AddMapping("System.MissingMethodException", "NoSuchMethodError", false);
		AddMapping("System.IO.FileInfo", "java.io.File", false);
		AddMapping("System.IO.DirectoryInfo", "java.io.File", false);
		AddMapping("System.Type", "java.lang.Class", false);
		// EventArgs maps into the generated helper package, whose name comes from
		// AppCore.HelperClassPackageName at registration time.
		AddMapping("System.EventArgs", AppCore.HelperClassPackageName + ".EventArgs", false);
		AddMapping("System.Reflection.FieldInfo", "java.lang.reflect.Field", false);
		AddMapping("System.Reflection.MethodInfo", "java.lang.reflect.Method", false);
		AddMapping("System.Reflection.ConstructorInfo", "java.lang.reflect.Constructor", false);
	}

	/// <summary>
	/// Rewrites type names in code in two stages. The date types are handled first under the chosen
	/// option, then each registered mapping rewrites its own references. If cancellation is seen,
	/// the method returns early and code keeps whatever rewrites were already made.
	/// </summary>
	public static void ReplaceTypeNames(ref string code)
	{
		if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
		{
			// Collapsing "System.DateTime" to "DateTime" first lets the single loop below handle
			// both spellings.
			code = StringSearch.ReplaceWholeWord(code, "System.DateTime", "DateTime", true, true);
			int index = -1;

			// The search restarts at index + 1, which after a replacement lands inside the
			// inserted text. That text ends in "LocalDateTime", which is not a whole-word match
			// for "DateTime", so the loop does not rewrite its own output.
			while ((index = StringSearch.IndexOfWholeWord(code, "DateTime", index + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
				{
					return;
				}
				// Occurrences that CodeAnalysis.IsNotTypeUsage flags are left as written; only
				// type usages are replaced.
				if (!CodeAnalysis.IsNotTypeUsage(code, index, "DateTime", false))
				{
					code = StringEdit.ReplaceAt(code, index, "DateTime".Length, "java.time.LocalDateTime");
				}
			}

			code = StringSearch.ReplaceWholeWord(code, "System.DayOfWeek", "DayOfWeek", true, true);
			index = -1;

			while ((index = StringSearch.IndexOfWholeWord(code, "DayOfWeek", index + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
				{
					return;
				}
				if (!CodeAnalysis.IsNotTypeUsage(code, index, "DayOfWeek", false))
				{
					code = StringEdit.ReplaceAt(code, index, "DayOfWeek".Length, "java.time.DayOfWeek");
				}
			}
		}
		else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
		{
			// Same two-step pattern as the LocalDateTime branch, but DayOfWeek is left alone here
			// because java.util.Date has no counterpart for it.
			code = StringSearch.ReplaceWholeWord(code, "System.DateTime", "DateTime", true, true);
			int index = -1;

			while ((index = StringSearch.IndexOfWholeWord(code, "DateTime", index + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
				{
					return;
				}
				if (!CodeAnalysis.IsNotTypeUsage(code, index, "DateTime", false))
				{
					code = StringEdit.ReplaceAt(code, index, "DateTime".Length, "java.util.Date");
				}
			}
		}

		// Date handling runs before this loop, so a DateTime never reaches the general mappings
		// while a date option is on.
		foreach (string typeName in _mappingsByQualifiedName.Keys)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}
			_mappingsByQualifiedName[typeName].ReplaceReferences(ref code);
		}
	}

	/// <summary>
	/// Replaces Marshal.SizeOf calls on primitive types with a Java byte-size expression. Any such
	/// call needs both a dot and an open parenthesis, so code lacking either returns at once.
	/// </summary>
	public static void ConvertMarshalSizeOf(ref string code)
	{
		if (code.IndexOf('.') == -1 || code.IndexOf('(') == -1)
		{
			return;
		}

		// The short form is expanded only when "Marshal" refers to the interop class. This lets
		// one full-name search pattern find every call that qualifies.
		if (code.Contains("Marshal.SizeOf") && CodeAnalysis.RefersTo("Marshal", "System.Runtime.InteropServices.Marshal"))
		{
			code = StringSearch.ReplaceWholeWord(code, "Marshal.SizeOf", "System.Runtime.InteropServices.Marshal.SizeOf", true, true);
		}

		int index = -1;

		while ((index = StringSearch.IndexOfWholeWord(code, "System.Runtime.InteropServices.Marshal.SizeOf(", index + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}

			// The argument is classified first as a type name. If that fails, the variable's
			// declared type is used instead.
			int openParen = code.IndexOf('(', index);
			int closeParen = Brackets.FindClosing(code, openParen);
			// With no matching close parenthesis the call is left as is, and the search continues
			// from the next character.
			if (closeParen > -1)
			{
				string argument = Brackets.GetContents(code, openParen, closeParen);
				PrimitiveKind kind = CodeAnalysis.GetTypeKind(argument);
				if (kind == PrimitiveKind.None)
				{
					string variableType = CodeAnalysis.GetVariableTypeName(argument, false);
					// An empty type name means the variable's type was not found. kind then stays
					// None and the call is kept.
					if (variableType.Length > 0)
					{
						kind = CodeAnalysis.GetTypeKind(variableType);
					}
				}

				if (kind != PrimitiveKind.None)
				{
					// Only numeric kinds other than decimal, plus char, are rewritten, because
					// these have Java wrapper classes with a SIZE constant. Anything else keeps
					// the original call. Note that SIZE is a bit count, while SizeOf is a byte
					// count, so the result is divided by Byte.SIZE. A char is marshalled as one
					// byte.
					if (CodeAnalysis.IsNumericType(kind) && kind != PrimitiveKind.Decimal || kind == PrimitiveKind.Char)
					{
						string wrapperClass = JavaTypes.GetWrapperClassName(kind);
						if (wrapperClass.Length > 0)
						{
							// The span 1 + closeParen - index covers the whole call from its name
							// through its closing parenthesis. For example, with Integer as the
							// wrapper, the call becomes (Integer.SIZE / Byte.SIZE), which Java
							// evaluates as 32 / 8 = 4.
							code = StringEdit.ReplaceAt(code, index, 1 + closeParen - index, kind == PrimitiveKind.Char ? "1" : "(" + wrapperClass + ".SIZE / Byte.SIZE)");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Tries each Thread member at position in a fixed order and stops at the first one that is
	/// replaced. The IsAlive property becomes the isAlive() call, and Abort() becomes stop().
	/// "Join(" is matched only up to its parenthesis so that its arguments stay in place.
	/// </summary>
	public static void ConvertThreadMembers(ref string code, int position)
	{
		if (MemberCalls.TryReplaceAt(ref code, position, "IsAlive", "isAlive()"))
		{
			return;
		}
		if (MemberCalls.TryReplaceAt(ref code, position, "Join(", "join("))
		{
			return;
		}
		if (MemberCalls.TryReplaceAt(ref code, position, "Interrupt()", "interrupt()"))
		{
			return;
		}
		if (MemberCalls.TryReplaceAt(ref code, position, "Suspend()", "suspend()"))
		{
			return;
		}
		if (MemberCalls.TryReplaceAt(ref code, position, "Resume()", "resume()"))
		{
			return;
		}
		if (MemberCalls.TryReplaceAt(ref code, position, "Abort()", "stop()"))
		{
			return;
		}
		MemberCalls.TryReplaceAt(ref code, position, "Start()", "start()");
	}

	/// <summary>
	/// When the text just before start ends with "(Object)", a cast to typeName is inserted before
	/// the member name. For example, "(Object)foo" with typeName "Bar" becomes "(Object)(Bar)foo".
	/// Then start moves forward by 5, the length of "(Bar)", and end becomes start + 3, so both
	/// still bracket "foo". memberName must sit exactly at start.
	/// </summary>
	public static void AddCastAfterObjectCast(ref string code, string memberName, string typeName, ref int start, ref int end)
	{
		if (StringSearch.EndsWithAt(code, start - 1, "(Object)", true, true))
		{
			string cast = "(" + typeName + ")";
			code = StringEdit.ReplaceAt(code, start, memberName.Length, cast + memberName);
			start += cast.Length;
			end = start + memberName.Length;
		}
	}

	private static readonly System.Collections.Generic.IReadOnlyList<string> _parseMethodNames = new string[] {"Byte.parseByte", "Double.parseDouble", "Integer.parseInt", "Long.parseLong", "Short.parseShort", "Float.parseFloat", "DateTime.Parse"};

	/// <summary>
	/// Each type group lists the keyword, the qualified name and the unqualified name, so a match
	/// works whichever spelling the source uses.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<string> _doubleTypeNames = new string[] {"double", "System.Double", "Double"};
	private static readonly System.Collections.Generic.IReadOnlyList<string> _floatTypeNames = new string[] {"float", "System.Single", "Single"};
	private static readonly System.Collections.Generic.IReadOnlyList<string> _decimalTypeNames = new string[] {"decimal", "System.Decimal", "Decimal"};
	private static readonly System.Collections.Generic.IReadOnlyList<string> _signedIntegerTypeNames = new string[] {"sbyte", "System.SByte", "SByte", "short", "System.Int16", "Int16", "int", "System.Int32", "Int32", "long", "System.Int64", "Int64"};
	/// <summary>
	/// byte is grouped here with the unsigned types because C# byte is unsigned, unlike sbyte in
	/// the signed list.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<string> Copyright_LorriVik_g1226 = new string[] {"byte", "System.Byte", "Byte", "ushort", "System.UInt16", "UInt16", "uint", "System.UInt32", "UInt32", "ulong", "System.UInt64", "UInt64"};
	/// <summary>
	/// Lists every spelling of a Round call across Math, MathF and the double, float and decimal
	/// types.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<string> _roundMethodNames = new string[] {"Math.Round", "MathF.Round", "double.Round", "System.Double.Round", "Double.Round", "float.Round", "System.Single.Round", "Single.Round", "decimal.Round", "System.Decimal.Round", "Decimal.Round"};

	/// <summary>
	/// Maps each UnicodeCategory member name to the Java Character constant of the same category.
	/// Some names differ in wording as well as case: ClosePunctuation becomes END_PUNCTUATION,
	/// OpenPunctuation becomes START_PUNCTUATION, SpacingCombiningMark becomes
	/// COMBINING_SPACING_MARK, and OtherNotAssigned becomes UNASSIGNED.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> _unicodeCategoryNames = new System.Collections.Generic.Dictionary<string, string>() {{"SpacingCombiningMark", "COMBINING_SPACING_MARK"}, {"ConnectorPunctuation", "CONNECTOR_PUNCTUATION"}, {"Control", "CONTROL"}, {"CurrencySymbol", "CURRENCY_SYMBOL"}, {"DashPunctuation", "DASH_PUNCTUATION"}, {"DecimalDigitNumber", "DECIMAL_DIGIT_NUMBER"}, {"EnclosingMark", "ENCLOSING_MARK"}, {"ClosePunctuation", "END_PUNCTUATION"}, {"FinalQuotePunctuation", "FINAL_QUOTE_PUNCTUATION"}, {"Format", "FORMAT"}, {"InitialQuotePunctuation", "INITIAL_QUOTE_PUNCTUATION"}, {"LetterNumber", "LETTER_NUMBER"}, {"LineSeparator", "LINE_SEPARATOR"}, {"LowercaseLetter", "LOWERCASE_LETTER"}, {"MathSymbol", "MATH_SYMBOL"}, {"ModifierLetter", "MODIFIER_LETTER"}, {"ModifierSymbol", "MODIFIER_SYMBOL"}, {"NonSpacingMark", "NON_SPACING_MARK"}, {"OtherLetter", "OTHER_LETTER"}, {"OtherNumber", "OTHER_NUMBER"}, {"OtherPunctuation", "OTHER_PUNCTUATION"}, {"OtherSymbol", "OTHER_SYMBOL"}, {"ParagraphSeparator", "PARAGRAPH_SEPARATOR"}, {"PrivateUse", "PRIVATE_USE"}, {"SpaceSeparator", "SPACE_SEPARATOR"}, {"OpenPunctuation", "START_PUNCTUATION"}, {"Surrogate", "SURROGATE"}, {"TitlecaseLetter", "TITLECASE_LETTER"}, {"OtherNotAssigned", "UNASSIGNED"}, {"UppercaseLetter", "UPPERCASE_LETTER"}};

	private static readonly System.Collections.Generic.Dictionary<string, string> _objectMethodNames = new System.Collections.Generic.Dictionary<string, string>() {{"ToString", "toString"}, {"Equals", "equals"}, {"GetHashCode", "hashCode"}};
	/// <summary>
	/// Keys are C# string method names and values are their Java names. Most only change case, but
	/// ToLower and ToUpper become toLowerCase and toUpperCase.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, string> _stringMethodNames = new System.Collections.Generic.Dictionary<string, string>() {{"EndsWith", "endsWith"}, {"IndexOf", "indexOf"}, {"LastIndexOf", "lastIndexOf"}, {"Split", "split"}, {"StartsWith", "startsWith"}, {"Substring", "substring"}, {"ToCharArray", "toCharArray"}, {"ToLower", "toLowerCase"}, {"ToUpper", "toUpperCase"}, {"Trim", "trim"}};

	/// <summary>
	/// Keyed by Java StandardCharsets constant, each list holds the C# spellings of a GetBytes call
	/// for that encoding. Encoding.Unicode is little-endian UTF-16, so it maps to UTF_16LE, and
	/// BigEndianUnicode maps to UTF_16BE.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> _getBytesCallsByCharset = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>() {{"java.nio.charset.StandardCharsets.US_ASCII", new System.Collections.Generic.List<string>{"System.Text.Encoding.ASCII.GetBytes", "Encoding.ASCII.GetBytes", "System.Text.ASCIIEncoding.ASCII.GetBytes", "ASCIIEncoding.ASCII.GetBytes", "(new ASCIIEncoding()).GetBytes", "(new System.Text.ASCIIEncoding()).GetBytes"}}, {"java.nio.charset.StandardCharsets.UTF_8", new System.Collections.Generic.List<string>{"System.Text.Encoding.UTF8.GetBytes", "Encoding.UTF8.GetBytes", "System.Text.UTF8Encoding.UTF8.GetBytes", "UTF8Encoding.UTF8.GetBytes", "(new UTF8Encoding()).GetBytes", "(new System.Text.UTF8Encoding()).GetBytes"}}, {"java.nio.charset.StandardCharsets.UTF_16BE", new System.Collections.Generic.List<string>{"System.Text.Encoding.BigEndianUnicode.GetBytes", "Encoding.BigEndianUnicode.GetBytes"}}, {"java.nio.charset.StandardCharsets.UTF_16LE", new System.Collections.Generic.List<string>{"System.Text.Encoding.Unicode.GetBytes", "Encoding.Unicode.GetBytes", "System.Text.UnicodeEncoding.Unicode.GetBytes", "UnicodeEncoding.Unicode.GetBytes", "(new UnicodeEncoding()).GetBytes", "(new System.Text.UnicodeEncoding()).GetBytes"}}};

	/// <summary>
	/// A subset of the chained LINQ method names, holding only Where and OrderBy.
	/// </summary>
	private static readonly System.Collections.Generic.IReadOnlyList<string> _linqChainStartMethods = new string[] {"Where", "OrderBy"};

	private static readonly char[] _operatorChars = new char[] {'+', '-', '!', '~', '*', '/', '%', '<', '>'};
	/// <summary>
	/// The same characters as above without '&lt;' and '&gt;', which can also be generic type
	/// brackets rather than operators.
	/// </summary>
	private static readonly char[] _nonBracketOperatorChars = new char[] {'+', '-', '!', '~', '*', '/', '%'};
}
