/*
 * Rewrites C# source text into Java and answers lookup questions about type and member names for
 * the rest of the converter. Most converters take the code by ref and loop a search position
 * forward, one past each hit, splicing replacements in with ReplaceRange. Each pass checks
 * AppCore.IsCancelled, so a cancelled run returns with only part of its edits made.
 * ConvertLinqQuery records an issue for query syntax and rewrites method chains into stream calls.
 * ConvertAdditionalOperatorItems uses IsObjectMemberName and IsMethodNameInCSharpNotJava to choose
 * whether an operand followed by a member access is wrapped in a constructor, replaced by its type
 * name, or left alone, and reports shifted offsets through its ref parameters.
 */
using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
	{
	/// <summary>
	/// Matching is exact and case-sensitive, and the list mixes Java names (java.math.BigDecimal,
	/// java.util.Date, java.time.LocalDateTime) with .NET names in both short and System-qualified
	/// spellings. Any name not listed, such as "Decimal" or "uintptr", returns false.
	/// </summary>
	public static bool IsValueType(string type)
		{
		switch (type)
			{
			case "java.math.BigDecimal":
			case "java.math.BigInteger":
			case "java.util.Date":
			case "System.UIntPtr":
			case "java.time.LocalDateTime":
			case "Guid":
			case "System.Guid":
			case "TimeSpan":
			case "System.TimeSpan":
			case "IntPtr":
			case "System.IntPtr":
			case "UIntPtr":
				return true;
			default:
				return false;
			}
		}

	// System.Object members supported by all classes.
	private static bool IsObjectMemberName(string identifier)
		{
		// The comparison is exact, so the Java spelling "toString" returns false; only C#-cased
		// member names are recognised.
		return identifier switch
			{
			"CompareTo" or "Equals" or "GetHashCode" or "GetTypeCode" or "GetType" or "ToString" or "MemberwiseClone"
				=> true,
			_ => false
			};
		}

	// Certain .NET method names must be modified to convert to Java.
	private static bool IsMethodNameInCSharpNotJava(string identifier, string fullyQualifiedType)
		{
		// Only fully qualified .NET names are recognised: ("MaxValue", "System.Int32") returns
		// true, while ("MaxValue", "int") or ("MaxValue", "System.Decimal") fall to the default
		// and return false.
		switch (fullyQualifiedType)
			{
			case "System.Boolean":
				switch (identifier)
					{
					case "Parse" or "TryParse" or "TrueString" or "FalseString":
						return true;
					default:
						return false;
					}
			// The when guard lets the eight integral types share one member list; the
			// floating-point and char groups below follow the same pattern with longer lists.
			case var value when value == "System.Byte" || value == "System.SByte" || value == "System.Int16" || value == "System.Int32" || value == "System.Int64" || value == "System.UInt16" || value == "System.UInt32" || value == "System.UInt64":
				switch (identifier)
					{
					case "Parse" or "TryParse" or "MaxValue" or "MinValue":
						return true;
					default:
						return false;
					}
			case var value when value == "System.Double" || value == "System.Single":
				switch (identifier)
					{
					case "Parse" or "TryParse" or "IsInfinity" or "IsNaN" or "IsNegativeInfinity" or "IsPositiveInfinity" or "MaxValue" or "MinValue" or "Epsilon" or "NaN" or "NegativeInfinity" or "PositiveInfinity":
						return true;
					default:
						return false;
					}
			case "System.Char":
				switch (identifier)
					{
					case "Parse" or "IsControl" or "IsDigit" or "GetNumericValue" or "IsLetter" or "IsLetterOrDigit"
						or "IsLower" or "ToLower" or "IsNumber" or "IsPunctuation" or "IsSeparator" or "IsSymbol" or "IsSurrogate"
						or "IsUpper" or "ToUpper" or "IsWhiteSpace" or "GetUnicodeCategory" or "MaxValue" or "MinValue":
						return true;
					default:
						return false;
					}
			default:
				return false;
			}
		}

	/// <summary>
	/// Accepts Java-style names ("String", "boolean", "Object", the java.math types) and C#
	/// keywords ("sbyte", "ushort", "uint", "ulong"). It returns the System name, for example "int"
	/// gives "System.Int32". An unknown name, including an already qualified one such as
	/// "System.Int32", yields an empty string, so callers must test the length.
	/// </summary>
	public static string GetPrimitiveFullyQualifiedName(string type)
		{
		return type switch
			{
			"String" => "System.String",
			"float" => "System.Single",
			"boolean" => "System.Boolean",
			"double" => "System.Double",
			"byte" => "System.Byte",
			"sbyte" => "System.SByte",
			"char" => "System.Char",
			"java.math.BigDecimal" => "System.Decimal",
			"java.math.BigInteger" => "System.Numerics.BigInteger",
			"Object" => "System.Object",
			"short" => "System.Int16",
			"ushort" => "System.UInt16",
			"int" => "System.Int32",
			"uint" => "System.UInt32",
			"long" => "System.Int64",
			"ulong" => "System.UInt64",
			_ => ""
			};
		}

	/// <summary>
	/// Each pass rewrites csharpCode in place and hands its output to the next, so a later pass
	/// sees text already changed by the earlier ones; reordering these calls changes what each
	/// search can find.
	/// </summary>
	public static void ConvertMiscellaneous(ref string csharpCode)
		{
		ConvertStringMethodCalls(ref csharpCode);
		Copyright_LorriVik_g1221(ref csharpCode);
		ConvertCharMethods(ref csharpCode);
		ConvertHexToString(ref csharpCode);
		ConvertMathCalls(ref csharpCode);
		ConvertConvertClassCalls(ref csharpCode);
		Copyright_LorriVik_g1186(ref csharpCode);
		ConvertPathAndEnvironmentCalls(ref csharpCode);
		}


	// Converts hex to string.
	private static void ConvertHexToString(ref string csharpCode)
		{
		// Starting at -1 makes the first search begin at index 0. Each later search starts one
		// past the previous hit in the already edited text.
		int searchPosition = -1;
		while ((searchPosition = CodeTextSearch.IndexOfCode(csharpCode, ".ToString(\"x\")", searchPosition + 1, true)) > -1)
			{
			if (AppCore.IsCancelled)
				return;

			// This code only converts instances of ".ToString("x")".
			string arg = ExpressionNavigator.Copyright_LorriVik_g2031(csharpCode, searchPosition, OperatorPrecedence.None);
			// Only Int and Long operands are rewritten; any other kind falls through the switch
			// and the original ToString("x") call stays as it is.
			PrimitiveKind type = Copyright_LorriVik_g2286.GetExpressionKind(arg.Trim());
			int start = OrdinalText.Copyright_LorriVik_g746(csharpCode, arg, searchPosition);
			// The string literal "x" contains no parenthesis, so the first ')' after the dot is
			// the one closing the ToString call.
			int closeParen = csharpCode.IndexOf(')', searchPosition);
			switch (type)
				{
				case PrimitiveKind.Int:
					// The replaced length runs from the operand's first character through that
					// ')'. For "n.ToString(\"x\")" at index 0, closeParen is 14, the length is 15,
					// and the whole text becomes "Integer.toHexString(n)".
					csharpCode = OrdinalText.ReplaceRange(csharpCode, start, 1 + closeParen - start, "Integer.toHexString(" + arg + ")");
					break;
				case PrimitiveKind.Long:
					csharpCode = OrdinalText.ReplaceRange(csharpCode, start, 1 + closeParen - start, "Long.toHexString(" + arg + ")");
					break;
				}
			}

		searchPosition = -1;
		// This second pass handles uppercase "X". Java's toHexString produces lowercase digits, so
		// .toUpperCase() is appended to keep the output the same.
		while ((searchPosition = CodeTextSearch.IndexOfCode(csharpCode, ".ToString(\"X\")", searchPosition + 1, true)) > -1)
			{
			if (AppCore.IsCancelled)
				return;

			// This code only converts instances of ".ToString("X")".
			string arg = ExpressionNavigator.Copyright_LorriVik_g2031(csharpCode, searchPosition, OperatorPrecedence.None);
			PrimitiveKind type = Copyright_LorriVik_g2286.GetExpressionKind(arg.Trim());
			int start = OrdinalText.Copyright_LorriVik_g746(csharpCode, arg, searchPosition);
			int closeParen = csharpCode.IndexOf(')', searchPosition);
			switch (type)
				{
				case PrimitiveKind.Int:
					csharpCode = OrdinalText.ReplaceRange(csharpCode, start, 1 + closeParen - start, "Integer.toHexString(" + arg + ").toUpperCase()");
					break;
				case PrimitiveKind.Long:
					csharpCode = OrdinalText.ReplaceRange(csharpCode, start, 1 + closeParen - start, "Long.toHexString(" + arg + ").toUpperCase()");
					break;
				}
			}
		}

	/// <summary>
	/// Finds the argument list after end; if the call is the last text or is followed by ';' or
	/// ')', nothing follows it to convert. Otherwise it builds a VariableMapping from the split
	/// methodBlock and lets ConvertVariableUsage rewrite the usage from start up to the first
	/// character after the call.
	/// </summary>
	private static void MethodInvocation(ref string javaCode, string methodBlock, ref int start, ref int end)
		{
		int openParen = javaCode.IndexOf('(', end);
		if (openParen > -1)
			{
			int closeParen = BracketMatcher.IndexOfMatchingClose(javaCode, openParen);
			if (closeParen > -1)
				{
				int firstCharInCall = closeParen + 1;
				if (firstCharInCall == javaCode.Length || javaCode[firstCharInCall] == ';' || javaCode[firstCharInCall] == ')')
					return;

				string className, fieldName, fullyQualifiedExpression;
				ExpressionNavigator.SplitTypeName(methodBlock, out className, out fieldName, out fullyQualifiedExpression);
				int oldStart = start;
				VariableMapping attributesObject = new VariableMapping(className, fieldName, fullyQualifiedExpression, new DeclaredTypeRecord(), false, Copyright_LorriVik_g1316.None);
				int possibleMethodStart = -1;
				VariableMapping.ConvertVariableUsage(attributesObject, ref javaCode, true, "", ref start, ref firstCharInCall, false, null, ref possibleMethodStart, null, out _, null);
				// ConvertVariableUsage may move start by ref, and end is shifted by the same
				// amount so it still points at the same text. For example, if start moves from 20
				// to 25, end moves from 30 to 35.
				end = end + (start - oldStart);
				}
			}
		}

	private static void ConvertMembersAfterMember(ref string javaCode, string className, string methodName, ref int start, ref int end)
		{
		// Points just past the member name and its following character. For example, end 10 with
		// "Count" gives 16, which is then checked for end of text, ';' or ')'.
		int firstCharInCall = end + methodName.Length + 1;
		if (firstCharInCall == javaCode.Length || javaCode[firstCharInCall] == ';' || javaCode[firstCharInCall] == ')')
			return;

		int oldStart = start;
		VariableMapping attributesObject = new VariableMapping(className, "", "", new DeclaredTypeRecord(), false, Copyright_LorriVik_g1316.None);
		int possibleMethodStart = -1;
		VariableMapping.ConvertVariableUsage(attributesObject, ref javaCode, false, "", ref start, ref firstCharInCall, false, null, ref possibleMethodStart, null, out _, null);
		// end keeps pace with any movement of start, as in MethodInvocation.
		end = end + (start - oldStart);
		}

	/// <summary>
	/// The first matching branch alone runs, and adding to the HashSet ignores duplicates. Because
	/// &amp;&amp; binds tighter than ||, a fully qualified name matches at any interfaceLevel,
	/// while a short name picks the generic branch only when interfaceLevel &gt; 0. So ("IList", 1)
	/// adds GenericList, GenericCollection and GenericEnumerable, and ("IList", 0) adds the three
	/// non-generic kinds. IComparable and IDisposable ignore the level. A name that matches no
	/// branch adds nothing.
	/// </summary>
	public static void AddImplementedInterfaceKinds(string javaCode, int interfaceLevel, HashSet<ImplementedInterfaceKind> createdInterfaces)
		{
		if (javaCode == "System.IComparable" || javaCode == "IComparable")
			createdInterfaces.Add(ImplementedInterfaceKind.Comparable);
		#region Added Items
		else if (javaCode == "System.IDisposable" || javaCode == "IDisposable")
			createdInterfaces.Add(ImplementedInterfaceKind.Disposable);
		else if (javaCode == "System.Collections.Generic.IEnumerable" || javaCode == "IEnumerable" && interfaceLevel > 0)
			createdInterfaces.Add(ImplementedInterfaceKind.GenericEnumerable);
		else if (javaCode == "System.Collections.IEnumerable" || javaCode == "IEnumerable" && interfaceLevel == 0)
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericEnumerable);
		else if (javaCode == "System.Collections.Generic.IComparer" || javaCode == "IComparer" && interfaceLevel > 0)
			createdInterfaces.Add(ImplementedInterfaceKind.GenericComparer);
		else if (javaCode == "System.Collections.IComparer" || javaCode == "IComparer" && interfaceLevel == 0)
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericComparer);
		else if (javaCode == "System.Collections.Generic.IDictionary" || javaCode == "IDictionary" && interfaceLevel > 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.KeyValuePair);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericEnumerable);
			}
		else if (javaCode == "System.Collections.IDictionary" || javaCode == "IDictionary" && interfaceLevel == 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericDictionary);
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericEnumerable);
			}
		else if (javaCode == "System.Collections.Generic.IList" || javaCode == "IList" && interfaceLevel > 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.GenericList);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericEnumerable);
			}
		else if (javaCode == "System.Collections.IList" || javaCode == "IList" && interfaceLevel == 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericList);
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericEnumerable);
			}
		else if (javaCode == "System.Collections.Generic.ICollection" || javaCode == "ICollection" && interfaceLevel > 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.GenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericEnumerable);
			}
		else if (javaCode == "System.Collections.ICollection" || javaCode == "ICollection" && interfaceLevel == 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.NonGenericEnumerable);
			}
		else if (javaCode == "System.Collections.Generic.ISet" || javaCode == "ISet" && interfaceLevel > 0)
			{
			createdInterfaces.Add(ImplementedInterfaceKind.GenericCollection);
			createdInterfaces.Add(ImplementedInterfaceKind.GenericEnumerable);
			}
		#endregion
		}

	// Converts a Guid creation expression from C# to Java.
	public static void ConvertGuidCreation(ref string csharpCode)
		{
		// Qualifying bare "Guid" first lets the single search pattern below catch both spellings.
		if (ImportedNamespaces.IsImported("System") || _g387.ElvaLin_g396)
			csharpCode = CodeTextSearch.ReplaceWholeWord(csharpCode, "Guid", "System.Guid", true, true);

		int guidCreationPosition = -1;
		while ((guidCreationPosition = CodeTextSearch.IndexOfWholeWord(csharpCode, "new System.Guid(", guidCreationPosition + 1, true)) > -1)
			{
			if (AppCore.IsCancelled)
				return;

			int openParen = csharpCode.IndexOf('(', guidCreationPosition);
			// Find the matching close parenthesis.
			int closeParen = BracketMatcher.IndexOfMatchingClose(csharpCode, openParen);
			if (closeParen > -1)
				{
				string argument = BracketMatcher.GetInnerText(csharpCode, openParen, closeParen);
				if (argument.Length > 0 && CodeTextSearch.SplitTopLevel(argument, ',', false).Count == 1 && Copyright_LorriVik_g2286.Copyright_LorriVik_g2331(argument))
					{
					csharpCode = OrdinalText.ReplaceRange(csharpCode, guidCreationPosition, 1 + closeParen - guidCreationPosition,
						"java.util.UUID.fromString(" + argument + ")");
					}
				}
			}
		}

	// Converts a ThreadStart lambda expression to a method reference.
	public static void ConvertThreadStart(ref string csharpCode, List<string> codeChunks, int chunkIndex)
		{
		// Qualifying the short name only when it resolves to System.Threading.ThreadStart keeps a
		// user type named ThreadStart from being touched.
		if (Copyright_LorriVik_g2286.RefersToType("ThreadStart", "System.Threading.ThreadStart"))
			csharpCode = CodeTextSearch.ReplaceWholeWord(csharpCode, "new ThreadStart", "new System.Threading.ThreadStart", true, true);

		int threadStartPosition = -1;
		while ((threadStartPosition = CodeTextSearch.IndexOfWholeWord(csharpCode, "new System.Threading.ThreadStart(", threadStartPosition + 1, true)) > -1)
			{
			if (AppCore.IsCancelled)
				return;

			int openParen = csharpCode.IndexOf('(', threadStartPosition);
			// Find the matching close parenthesis.
			int closeParen = BracketMatcher.IndexOfMatchingClose(csharpCode, openParen);
			if (closeParen > -1)
				{
				string argument = BracketMatcher.GetInnerText(csharpCode, openParen, closeParen);
				// A single argument replaces the whole creation, so "new
				// System.Threading.ThreadStart(Run)" becomes just "Run".
				if (argument.Length > 0 && CodeTextSearch.SplitTopLevel(argument, ',', false).Count == 1)
					csharpCode = OrdinalText.ReplaceRange(csharpCode, threadStartPosition, 1 + closeParen - threadStartPosition, argument);
				}
			else /* Check for a lambda method chunk. */
				{
				// Reached when no matching ')' exists in this chunk, which happens when a lambda
				// body continues in later chunks; that is only expected when the chunk ends with
				// "=>".
				if (!OrdinalText.EndsWithOrdinal(csharpCode, "=>"))
					continue;

				// The lambda body must start with '{' on the next significant chunk, and its block
				// end must be found, or this hit is skipped.
				int lambdaBlockStart = ExpressionNavigator.FindSignificantLine(codeChunks, chunkIndex + 1, true);
				if (lambdaBlockStart <= -1 || !CodeTextSearch.MatchesAt(codeChunks[lambdaBlockStart], 0, '{', true))
					continue;
				int lambdaBlockEnd = BlockSearch.IndexOfBlockEnd(codeChunks, lambdaBlockStart);
				if (lambdaBlockEnd <= -1)
					continue;

				int lastLambdaLine;
				int lambdaClosingParenPosition = codeChunks[lambdaBlockEnd].IndexOf('}');
				// The ')' closing the constructor call is taken either from the same chunk as the
				// body's '}' or from the start of the next significant chunk. Any other layout
				// returns from the whole method, leaving later occurrences unconverted.
				if (CodeTextSearch.NextNonWhitespaceChar(codeChunks[lambdaBlockEnd], lambdaClosingParenPosition + 1) == ')')
					{
					lastLambdaLine = lambdaBlockEnd;
					closeParen = codeChunks[lambdaBlockEnd].IndexOf(')', lambdaClosingParenPosition + 1);
					}
				else
					{
					// This assumes that the parenthesis is on the next non-empty line.
					int lambdaParenNextLine = ExpressionNavigator.FindSignificantLine(codeChunks, lambdaBlockEnd + 1, true);
					if (lambdaParenNextLine == -1)
						return;
					if (CodeTextSearch.MatchesAt(codeChunks[lambdaParenNextLine], 0, ')', true))
						{
						lastLambdaLine = lambdaParenNextLine;
						closeParen = codeChunks[lambdaParenNextLine].IndexOf(')');
						}
					else
						return;
					}

				// Remove the close parenthesis.
				codeChunks[lastLambdaLine] = codeChunks[lastLambdaLine].Remove(closeParen, 1);
				// Remove the open parenthesis.
				csharpCode = csharpCode.Remove(threadStartPosition, 1 + openParen - threadStartPosition);
				}
			}
		}

	// Certain .NET types have such different methods that they cannot be converted to Java.
	public static bool IsTypeNotConvertibleToJava(string type)
		{
		// Fully qualified names and the IntPtr, UIntPtr and Version short names return true
		// without further checks. The short Cursor, HtmlDocument and SecurityIdentifier names
		// count only when RefersToType resolves them to the listed type, so a user class with the
		// same name is not rejected.
		switch (type)
			{
			case "System.IntPtr" or "IntPtr" or "System.UIntPtr" or "UIntPtr" or "System.Version" or "Version":
				return true;
			case "System.Windows.Forms.Cursor":
				return true;
			case "Cursor":
				return Copyright_LorriVik_g2286.RefersToType(type, "System.Windows.Forms.Cursor");
			case "System.Windows.Forms.HtmlDocument":
				return true;
			case "HtmlDocument":
				return Copyright_LorriVik_g2286.RefersToType(type, "System.Windows.Forms.HtmlDocument");
			case "System.Security.Principal.SecurityIdentifier":
				return true;
			case "SecurityIdentifier":
				return Copyright_LorriVik_g2286.RefersToType(type, "System.Security.Principal.SecurityIdentifier");
			default:
				return false;
			}
		}

	public static void ConvertLinqQuery(ref string csharpCode)
		{
		// Query syntax gets an issue recorded and no rewriting. Method-syntax rewriting runs only
		// when one of the six markers in ContainsMethodSyntax appears.
		if (IsLinqQuerySyntax(csharpCode))
			{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToLINQQuerySyntax);
			return;
			}

		if (ContainsMethodSyntax(csharpCode))
			ConvertLinqQueryMethodSyntax(ref csharpCode);
		}

	// Converts the C# method syntaxes to Java.
	private static void ConvertLinqQueryMethodSyntax(ref string csharpCode)
		{
		foreach (string methodSyntax in _linqChainStartMethods)
			{
			int methodStart = -1;
			while ((methodStart = CodeTextSearch.IndexOfCode(csharpCode, "." + methodSyntax + "(", methodStart + 1, true)) > -1)
				{
				if (AppCore.IsCancelled)
					return;

				if (Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(csharpCode, methodStart + 1).Length == 0)
					continue;

				int openParen = csharpCode.IndexOf('(', methodStart);
				int closeParen = BracketMatcher.IndexOfMatchingClose(csharpCode, openParen);
				// An unmatched '(' ends the whole conversion, not just this hit.
				if (closeParen == -1)
					return;
				// The start method is rewritten only when a chained call follows it, and that
				// call's name must be in _linqChainedMethods and be followed by '('.
				if (closeParen + 1 >= csharpCode.Length || CodeTextSearch.NextNonWhitespaceChar(csharpCode, closeParen + 1) != '.')
					continue;
				string chainCall = IdentifierReader.ReadIdentifierAt(csharpCode, closeParen + 2);
				if (chainCall.Length <= 0 || !_linqChainedMethods.Contains(chainCall))
					continue;

				int methodInvocationFirstChar = OrdinalText.Copyright_LorriVik_g741(csharpCode, chainCall, closeParen + 2);
				if (CodeTextSearch.NextNonWhitespaceChar(csharpCode, methodInvocationFirstChar + chainCall.Length) != '(')
					continue;

				if (methodSyntax == "Where")
					{
					// For example, "list.Where(x => x > 0).Count()" becomes
					// "list.stream().filter(x => x > 0).Count()", and the loop below then turns
					// Count into count.
					csharpCode = OrdinalText.ReplaceRange(csharpCode, methodStart, ".Where".Length, ".stream().filter");
					int filterStart = OrdinalText.Copyright_LorriVik_g741(csharpCode, "filter", methodStart);
					openParen = csharpCode.IndexOf('(', filterStart);
					}
				else if (methodSyntax == "OrderBy")
					{
					// OrderBy becomes stream().sorted, its key selector argument kept, as a chained
					// OrderBy becomes sorted below.
					csharpCode = OrdinalText.ReplaceRange(csharpCode, methodStart, ".OrderBy".Length, ".stream().sorted");
					// ".stream()" has its own "()" at offsets 7 and 8 from methodStart, so the
					// search starts at offset 9 to land on the '(' after "sorted".
					openParen = csharpCode.IndexOf('(', methodStart + ".stream()".Length);
					}

				// The close is found again because the edits above shifted the text. For start
				// methods other than Where and OrderBy, the earlier openParen is still valid.
				closeParen = BracketMatcher.IndexOfMatchingClose(csharpCode, openParen);
				int nextExpression = OrdinalText.Copyright_LorriVik_g741(csharpCode, chainCall, closeParen + 1);
				// Each pass renames the current chained call, finds its argument list, then reads
				// the next name after a following '.'. The walk ends when no '.' follows, when no
				// name is read, or when the name is not followed by '('. Names missing from the
				// switch keep their C# spelling while the walk continues past them.
				bool hasMethodChain = true;
				do
					{
					switch (chainCall)
						{
						case "Aggregate":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "reduce");
							break;
						case "All":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "allMatch");
							break;
						case "Any":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "anyMatch");
							break;
						case "AsParallel":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "parallel");
							break;
						case "Average":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "average");
							break;
						case "Concat":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "concat");
							break;
						case "Count":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "count");
							break;
						case "Distinct":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "distinct");
							break;
						case "First":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "findFirst");
							break;
						case "ForEach":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "forEach");
							break;
						case "Max":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "max");
							break;
						case "Min":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "min");
							break;
						case "OrderBy":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "sorted");
							break;
						case "Select":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "map");
							break;
						case "Skip":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "skip");
							break;
						case "Sum":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "sum");
							break;
						case "Take":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "limit");
							break;
						case "ToArray":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "toArray");
							break;
						// A ToDictionary not followed by '(' is left unchanged; this guard comes
						// first so the case below can assume an argument list.
						case "ToDictionary" when CodeTextSearch.NextNonWhitespaceChar(csharpCode, nextExpression + chainCall.Length) != '(':
							break;
						case "ToDictionary":
							int openParen2 = csharpCode.IndexOf('(', nextExpression + chainCall.Length);
							int closeParen2 = BracketMatcher.IndexOfMatchingClose(csharpCode, openParen2);
							if (openParen2 == -1)
								return;
							string methodArg = BracketMatcher.GetInnerText(csharpCode, openParen2, closeParen2);
							// Replaces "ToDictionary(args)" with
							// "collect(java.util.stream.Collectors.toMap(args))", keeping the original arguments.
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, 1 + closeParen2 - nextExpression, "collect(java.util.stream.Collectors.toMap(" + methodArg + "))");
							break;
						case "ToList":
							int postCall = nextExpression + chainCall.Length;
							if (!CodeTextSearch.MatchesAt(csharpCode, postCall, "()", false, true))
								// Avoid this case: ToList(list).
								break;
							// Only the exact "ToList()" is replaced, its length of 8 covering the
							// empty parentheses.
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, "ToList()".Length, "collect(java.util.stream.Collectors.toList())");
							break;
						case "Where":
							csharpCode = OrdinalText.ReplaceRange(csharpCode, nextExpression, chainCall.Length, "filter");
							break;
						}

					// After a ToDictionary or ToList rewrite, this finds the '(' of "collect" and
					// its close spans the whole new call, so the walk resumes after it.
					int openParenPosition = csharpCode.IndexOf('(', nextExpression);
					int closeParenPosition = BracketMatcher.IndexOfMatchingClose(csharpCode, openParenPosition);
					if (closeParenPosition == -1)
						return;

					if (closeParenPosition + 1 < csharpCode.Length && CodeTextSearch.NextNonWhitespaceChar(csharpCode, closeParenPosition + 1) == '.')
						{
						chainCall = IdentifierReader.ReadIdentifierAt(csharpCode, closeParenPosition + 2);
						if (chainCall.Length == 0)
							hasMethodChain = false;

						nextExpression = OrdinalText.Copyright_LorriVik_g741(csharpCode, chainCall, closeParenPosition + 2);
						int startOfnextChainCall = nextExpression + chainCall.Length;
						// A name with no '(' after it, such as a property, ends the chain.
						if (startOfnextChainCall == csharpCode.Length || CodeTextSearch.NextNonWhitespaceChar(csharpCode, startOfnextChainCall) != '(')
							hasMethodChain = false;
						}
					else
						hasMethodChain = false;

					if (AppCore.IsCancelled)
						return;
					}
				while (hasMethodChain);
				}
			}
		}

	private static bool ContainsMethodSyntax(string csharpCode)
		{
		return CodeTextSearch.IndexOfCode(csharpCode, ".Where(", 0, true) > -1 || CodeTextSearch.IndexOfCode(csharpCode, ".Distinct(", 0, true) > -1 || CodeTextSearch.IndexOfCode(csharpCode, ".OrderBy(", 0, true) > -1 || CodeTextSearch.IndexOfCode(csharpCode, ".OrderByDescending(", 0, true) > -1 || CodeTextSearch.IndexOfCode(csharpCode, ".ThenBy(", 0, true) > -1 || CodeTextSearch.IndexOfCode(csharpCode, ".ThenByDescending(", 0, true) > -1;
		}

	private static bool IsLinqQuerySyntax(string csharpCode)
		{
		// Only the first whole-word "from" is examined. If '(', '.' or '{' follows it, it is taken
		// as a call, member access or initializer rather than a query.
		int queryStart = CodeTextSearch.IndexOfWholeWord(csharpCode, "from", 0, true);
		if (queryStart > -1)
			{
			int fromKeywordLength = queryStart + "from".Length;
			if (fromKeywordLength < csharpCode.Length)
				{
				switch (CodeTextSearch.NextNonWhitespaceChar(csharpCode, fromKeywordLength))
					{
					case '(':
					case '.':
					case '{':
						break;
					default:
						if (!SymbolTable.Current.Copyright_LorriVik_g1916("from") && !SymbolTable.Current.IsCurrentClassField("from") && !SymbolTable.Current.IsLocalOrParameter("from") && !SymbolTable.Current.IsCurrentClassProperty("from"))
							return true;

						break;
					}
				}
			}

		return false;
		}

	// Converts Guid to string in C# to Java.
	public static void ConvertLiteralToString(ref string csharpCode)
		{
		int searchPosition = -1;
		// The search uses Java casing, so this pass expects text where ToString has already become
		// toString.
		while ((searchPosition = CodeTextSearch.IndexOfCode(csharpCode, ".toString()", searchPosition + 1, true)) > -1)
			{
			if (AppCore.IsCancelled)
				return;

			if (ExpressionNavigator.Copyright_LorriVik_g2031(csharpCode, searchPosition, OperatorPrecedence.None) is { Length: > 0 } operatorExpression)
				{
				string operand = ExpressionNavigator.StripOuterParentheses(operatorExpression.Trim());
				if (CodeTextSearch.Copyright_LorriVik_g2226(operand) || CodeTextSearch.IsBooleanLiteral(operand) || NumericLiteralHelpers.IsIntegerLiteral(operand))
					{
					int length = searchPosition + ".toString()".Length;
					int start = OrdinalText.Copyright_LorriVik_g746(csharpCode, operatorExpression, searchPosition);
					// length holds the end index, so the replaced span is end minus start. For
					// "(5).toString()" at index 0, searchPosition is 3 and the end is 14, and the
					// whole 14 characters become "String.valueOf(5)".
					csharpCode = OrdinalText.ReplaceRange(csharpCode, start, length - start, "String.valueOf(" + operand + ")");
					}
				}
			}
		}

	// Masks an unsigned source value that is assigned to a wider signed type.
	public static bool MaskUnsignedOperand(PrimitiveKind typeSyntaxKindOfRightType, ref string rightOperand)
		{
		// Nothing changes and false is returned when the BitMaskUnsignedReferences option is off.
		if (!Options.SharedConversionOptions.BitMaskUnsignedReferences)
			return false;

		if (typeSyntaxKindOfRightType == PrimitiveKind.Short || typeSyntaxKindOfRightType == PrimitiveKind.Int || typeSyntaxKindOfRightType == PrimitiveKind.Long)
			{
			// The operand must not already contain '&', which prevents masking it twice. It must
			// not be an integer literal, and its type must resolve with no type argument and no
			// conversion function.
			if (rightOperand.IndexOf('&') == -1 && !NumericLiteralHelpers.IsIntegerLiteral(rightOperand) && Copyright_LorriVik_g2286.TryGetExpressionType(rightOperand, out string leftType, out string fullyQualifiedLeftTypeArgument, out string integerConversionFunction, false, false) && fullyQualifiedLeftTypeArgument.Length == 0 && integerConversionFunction.Length == 0)
				{
				PrimitiveKind sourceType = Copyright_LorriVik_g2286.GetTypeKind(leftType);
				string mask = "";
				// A byte source is masked for any short, int or long target. A ushort source is
				// masked only for int or long, and a uint source only for long; every other pair
				// leaves mask empty and returns false.
				if (sourceType == PrimitiveKind.Byte)
					mask = CSharpToJavaLogic.JavaConversionRules.GetUnsignedMask(UnsignedKind.UnsignedByte);
				else if (sourceType == PrimitiveKind.UnsignedShort && (typeSyntaxKindOfRightType == PrimitiveKind.Int || typeSyntaxKindOfRightType == PrimitiveKind.Long))
					mask = CSharpToJavaLogic.JavaConversionRules.GetUnsignedMask(UnsignedKind.UnsignedShort);
				else if (sourceType == PrimitiveKind.UnsignedInt && typeSyntaxKindOfRightType == PrimitiveKind.Long)
					mask = CSharpToJavaLogic.JavaConversionRules.GetUnsignedMask(UnsignedKind.UnsignedInt);

				const string castQualified = "(short)(";
				const string cast = "(";
				if (mask.Length > 0)
					{
					// A byte b assigned to an int becomes "(b & " + mask + ")". A short target
					// gets "(short)(" instead, so the masked int result is narrowed back.
					rightOperand = (typeSyntaxKindOfRightType == PrimitiveKind.Short ? castQualified : cast) + rightOperand + " & " + mask + ")";
					return true;
					}
				}
			}

		return false;
		}

	public static void WarnUnsignedTypes(string csharpCode)
		{
		// If any of these names appears and "Byte.SIZE" does not, the issue is recorded and the
		// method returns. If "Byte.SIZE" is present, the qualified names below are still checked,
		// so the issue is recorded at most once per call.
		if (CodeTextSearch.IndexOfWholeWord(csharpCode, "byte", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "ushort", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "uint", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "ulong", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "Byte", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "UShort", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "UInteger", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "ULong", 0, true) > -1)
			{
			if (!csharpCode.Contains("Byte.SIZE"))
				{
				ConversionIssueCollector.RecordIssue(ConversionIssue.Copyright_LorriVik_g1486);
				return;
				}
			}

		if (CodeTextSearch.IndexOfWholeWord(csharpCode, "System.Byte", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "System.UInt16", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "System.UInt32", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "System.UInt64", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "UInt16", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "UInt32", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(csharpCode, "UInt64", 0, true) > -1)
			ConversionIssueCollector.RecordIssue(ConversionIssue.Copyright_LorriVik_g1486);
		}

	// Creates conversions for use with certain types.
	public static void ConvertAdditionalOperatorItems(
		ref string javaCode,
		string operand,
		bool operandsSwapped,
		ref int operandStart,
		ref int operandEnd,
		string fullyQualifiedType,
		string javaTypeName,
		bool checkCastOperand,
		out bool operandReplacedByType)
		{
		// The out flag is set first so that every early return leaves it defined as false.
		operandReplacedByType = false;
		string methodName = "";
		int methodNameStart = -1;
		int operandPosition = -1;
		int operandLength = -1;
		string operandText = "";
		bool isCastOperand = false;

		if (operandEnd < javaCode.Length)
			{
			/* Check for object field or method, e.g., "myDateTime.Date" and "myDateTime.ToString()". */
			if (javaCode[operandEnd] == '.')
				{
				// When the operands are swapped, the member is read after a ')' that directly
				// precedes the '.'. Otherwise it is read after operand + '.'. In both cases the
				// member name starts at operandEnd + 1.
				if (operandsSwapped) /* This handles cases with method calls/casts with the format: "methodCallOrCast.property". */
					{
					if (javaCode[operandEnd - 1] == ')')
						{
						int closeParenPos = operandEnd - 1;
						if (BracketMatcher.Copyright_LorriVik_g311(javaCode, closeParenPos) > -1)
							methodName = IdentifierReader.Copyright_LorriVik_g1396(javaCode, closeParenPos + 2);
						}
					}
				else
					methodName = IdentifierReader.Copyright_LorriVik_g1396(javaCode, operandStart + operand.Length + 1);

				methodNameStart = operandEnd + 1;
				operandPosition = operandStart;
				operandLength = operand.Length;
				operandText = operand;
				}
			else if (checkCastOperand && operandStart > 0 && CodeTextSearch.PreviousNonWhitespaceChar(javaCode, operandStart - 1) == '(')
				{
				int openParenPosition = javaCode.LastIndexOf('(', operandStart - 1);
				if (openParenPosition <= 0 || !IdentifierReader.IsIdentifierChar(CodeTextSearch.PreviousNonWhitespaceChar(javaCode, openParenPosition - 1)))
					{
					int matchingParen = BracketMatcher.IndexOfMatchingClose(javaCode, openParenPosition);
					if (matchingParen > -1 && matchingParen < javaCode.Length - 1 && javaCode[matchingParen + 1] == '.')
						{
						// Check if a cast operation is in between the field or method call, e.g., "((double)(Value)).CompareTo(USD.Value)".
						char operatorChar = CodeTextSearch.NextNonWhitespaceChar(javaCode, operandEnd);
						switch (operatorChar)
							{
							case '&' : case '+' : case '-' : case '|':
								int operatorCharPosition = javaCode.IndexOf(operatorChar, operandEnd);
								// For "(Value + 1).CompareTo(x)" with operand Value at 1: the '+'
								// is at 7, the substring " 1" trims to a literal, and the member
								// is read at 12. The operand becomes the whole 11-character
								// "(Value + 1)", marked as a cast operand.
								if (NumericLiteralHelpers.IsSignedIntegerLiteral(javaCode.Substring(operatorCharPosition + 1, matchingParen - operatorCharPosition - 1).Trim()))
									{
									methodName = IdentifierReader.Copyright_LorriVik_g1396(javaCode, matchingParen + 2);
									methodNameStart = matchingParen + 2;
									operandPosition = openParenPosition;
									operandLength = 1 + matchingParen - openParenPosition;
									operandText = javaCode.Substring(openParenPosition, operandLength);
									isCastOperand = true;
									}
								break;
							}
						}
					}
				}
			}

		// An empty name means neither form matched a member access, so nothing is changed.
		if (methodName.Length == 0)
			return;

		bool isObjectMember = IsObjectMemberName(methodName);
		// The type-specific list is consulted only for names that are not object members, so the
		// two flags are never both true.
		bool methodNameIsInCSharpNotJava = !isObjectMember && IsMethodNameInCSharpNotJava(methodName, fullyQualifiedType);

		if (isObjectMember && methodName == "ToString")
			{
			int openParen = javaCode.IndexOf('(', methodNameStart);
			if (openParen > -1)
				{
				string arguments = BracketMatcher.GetInnerText(javaCode, openParen);
				if (arguments.Length > 0)
					{
					List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
					// A numeric format argument, with fewer than three arguments, is left for
					// other handling. A non-numeric argument falls through to the constructor
					// wrapping below.
					if (argumentList.Count < 3 && IsNumericFormatSpecifier(argumentList[0].Trim()))
						return;
					}
				else
					{
					int postCall = methodNameStart + methodName.Length;
					if (CodeTextSearch.MatchesAt(javaCode, postCall, "()", false, true))
						{
						int closeParen = javaCode.IndexOf(')', postCall);
						// "x.ToString()" becomes "String.valueOf(x)". The operand is then found
						// again by whole-word search from its old start so that the ref offsets
						// match the new text.
						javaCode = OrdinalText.ReplaceRange(javaCode, operandPosition, 1 + closeParen - operandPosition, "String.valueOf(" + operandText + ")");
						operandStart = CodeTextSearch.IndexOfWholeWord(javaCode, operand, operandStart, true);
						operandEnd = operandStart + operand.Length;
						return;
						}
					}
				}
			}

		if (isObjectMember)
			{
			if (methodName == "CompareTo")
				javaCode = OrdinalText.ReplaceRange(javaCode, methodNameStart - 1, ".CompareTo".Length, ".compareTo");

			int insert;
			// An operand already wrapped in its own full pair of parentheses reuses them as the
			// constructor's argument list instead of adding another pair.
			if (operandText.StartsWith('(') && BracketMatcher.IndexOfMatchingClose(operandText, 0) == operandText.Length - 1)
				{
				javaCode = OrdinalText.ReplaceRange(javaCode, operandPosition, operandLength, "(new " + javaTypeName + operandText + ")");
				insert = "(new ".Length + javaTypeName.Length;
				}
			else
				{
				javaCode = OrdinalText.ReplaceRange(javaCode, operandPosition, operandLength, "(new " + javaTypeName + "(" + operandText + "))");
				// insert is the operand's new offset inside the replacement. For javaTypeName
				// "Double", "(new Double(" is 12 characters, so operandStart and operandEnd each
				// grow by 12.
				insert = "(new ".Length + javaTypeName.Length + "(".Length;
				}

			operandStart = operandStart + insert;
			operandEnd = operandEnd + insert;
			return;
			}

		if (methodNameIsInCSharpNotJava && !isCastOperand)
			{
			// For members such as Parse or MaxValue, the operand text itself is replaced by the
			// Java type name; cast operands are excluded. operandStart and operandEnd are not
			// adjusted here, so the caller relies on operandReplacedByType.
			javaCode = OrdinalText.ReplaceRange(javaCode, operandPosition, operandLength, javaTypeName);
			operandReplacedByType = true;
			}
		}
	}
