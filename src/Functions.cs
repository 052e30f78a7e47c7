/*
 * Rewrites pieces of C# source text into Java text for a line-based converter: call arguments,
 * access and final modifiers, using directives, generic constraints, attributes, base references,
 * the new modifier, bitwise operators on values that need getValue calls, member increments and
 * decrements, and switch expressions. Most methods take the text by ref and edit it in place, and
 * report constructs with no equivalent through ErrorReporter. Ref and out arguments go from
 * ConvertArguments into ConvertRefOrOutArgument. That method names holder temporaries through
 * GetTempRefName or GetTempOutName, using counters kept in the ConversionContext, and puts
 * creation and write-back statements around the current statement. ConvertSwitchExpression
 * rewrites, marks and can insert entries in the lines list, so line indices a caller holds may
 * shift.
 */
using System.Collections.Generic;
using System.Text;

internal static class Functions
{
	/// <summary>
	/// These are the name prefixes of the holder temporaries made by GetTempRefName and
	/// GetTempOutName. ConvertArguments checks for them so that an argument that is already a
	/// holder is not wrapped a second time.
	/// </summary>
	public const string TempRefPrefix = "tempRef_";
	public const string TempOutPrefix = "tempOut_";

	// - WITHIN CLASSES -

	public static string ConvertArguments(ref string statement, CalledMethodInfo methodInfo, IReadOnlyList<MethodParameter> parameters, string argumentsText, StringBuilder commentsBuilder, List<string> lines, ref int lineIndex, string enclosingTypeName, string enclosingMethodName, out bool statementInserted, out bool followingStatementAdded, out bool noConversion, ConversionContext context)
	{
		// The method builds the converted argument list for one call. Arguments are matched to
		// parameters by position after named arguments are mapped, and are joined with ", ". Both
		// early exits return an empty string. statement and lineIndex can change because
		// declarations and holder temporaries are inserted before the statement.
		statementInserted = false;
		followingStatementAdded = false;

		List<int> levelStarts;
		// argumentsText is passed by ref and may be rewritten before it is split. The levelStarts
		// list returned here is not used later in this method.
		ArgumentHelper.MapNamedArguments(ref argumentsText, methodInfo.ParameterCount, parameters, out levelStarts, out noConversion);
		if (noConversion)
			return "";

		List<string> arguments = StringHelper.SplitTopLevel(argumentsText, ',', false);
		// More arguments than parameters (and no params array): the call is to another overload.
		if (arguments.Count > parameters.Count && !methodInfo.HasParamsArray)
			return "";
		// Every path through the loop appends exactly one argument text, so the output keeps one
		// slot for each input argument.
		string result = "";
		for (int i = 0; i < arguments.Count; i++)
		{
			if (i > 0)
				result += ", ";

			arguments[i] = arguments[i].Trim();

			// With a params array, each argument at or after ParamsArrayIndex is appended here and
			// skips all ref/out handling. It is converted as a literal of the params element type.
			// For example, with ParamsArrayIndex 1 and arguments "a, 1, 2", the 1 and the 2 are
			// converted against the params parameter's type.
			if (methodInfo.HasParamsArray)
			{
				bool isRefOrOutStructArgvAssignment = false;
				// Only the last argument, when it sits exactly at ParamsArrayIndex and parses as
				// an assignment with a non-empty value, is exempt from literal conversion and is
				// appended unchanged.
				if (i == methodInfo.ParamsArrayIndex && i == arguments.Count - 1)
				{
					string target, assignmentOperator;
					string value;
					if (AssignmentParser.TryParseAssignment(arguments[i], out target, out assignmentOperator, out value, false, false) && value.Length > 0)
						isRefOrOutStructArgvAssignment = true;
				}

				if (i >= methodInfo.ParamsArrayIndex)
				{
					if (!isRefOrOutStructArgvAssignment)
					{
						// change number literals for type arguments
						ExpectedTypeInfo paramsTypeInfo = new ExpectedTypeInfo(parameters[methodInfo.ParamsArrayIndex].TypeName, parameters[methodInfo.ParamsArrayIndex].GenericPart, "");
						string literal = arguments[i];
						if (paramsTypeInfo.ConvertNumericLiteral(ref literal, enclosingMethodName, true, false))
							arguments[i] = literal;
					}

					result += arguments[i];
					continue;
				}
			}

			// This keeps the trimmed text before any ref/out keyword is stripped.
			// ConvertRefOrOutArgument receives it as originalArgument for type classification.
			string argument = arguments[i];

			string type = parameters[i].TypeName;
			string subType = parameters[i].GenericPart;
			string arraySuffix = parameters[i].ArraySuffix;
			// When the parameter's declared generic type resolves through the enclosing method or
			// type, the resolved type, subtype and suffix are used. They serve both for literal
			// conversion and for the holder type text built from type + subType + arraySuffix.
			// Otherwise the parameter's own ExpectedType is used.
			ExpectedTypeInfo enclosingExpectedArgTypeInfo; if (GenericTypeResolver.TryResolveArgumentType(enclosingMethodName, parameters[i].DeclaredGenericType, enclosingTypeName, ref type, ref subType, ref arraySuffix, false)) enclosingExpectedArgTypeInfo = new ExpectedTypeInfo(type, subType, arraySuffix); else enclosingExpectedArgTypeInfo = parameters[i].ExpectedType; // for generic method, use enclosing generic type argument type if argument type in not specified.

			if (parameters[i].IsRef || parameters[i].IsOut)
			{
				// A ref/out argument that already starts with a holder prefix falls through to the
				// in-keyword and literal handling below.
				if (!CodeString.StartsWith(arguments[i], TempRefPrefix) && !CodeString.StartsWith(arguments[i], TempOutPrefix))
				{
					// Check for an "out" argument with an inline variable declaration
					if (commentsBuilder != null && CodeString.StartsWith(arguments[i], Keywords.Out + " "))
					{
						List<string> argParts = StringHelper.SplitTopLevel(arguments[i], ' ', false);
						// The split must give exactly three parts: "out", the type and the name.
						// For example, "out int count" gives "out", "int" and "count". Any other
						// shape skips the declaration insertion.
						if (argParts.Count == 3 && context != null)
						{
							string declType = argParts[1].Trim();
							string declTypeName, declSubType, declSuffix;
							// With "var", the declared type is taken from the parameter, so "out
							// var n" for an int parameter declares "int n".
							if (declType == "var")
							{
								declType = parameters[i].TypeName + parameters[i].GenericPart + parameters[i].ArraySuffix;
								declTypeName = parameters[i].TypeName;
								declSubType = parameters[i].GenericPart;
								declSuffix = parameters[i].ArraySuffix;
							}
							else
								ConversionHelper.SplitTypeName(declType, out declTypeName, out declSubType, out declSuffix);
							string varName = argParts[2].Trim();
							int lastLevelStart;
							// When the statement itself opens a block, the new local is registered
							// at LevelStarts.Count - 1, otherwise at LevelStarts.Count. With three
							// entries that is level 2 or level 3.
							if (StatementAnalyzer.OpensBlock(statement))
								lastLevelStart = context.LevelStarts.Count - 1;
							else
								lastLevelStart = context.LevelStarts.Count;
							LocalVariable local = TypeRegistry.Instance.AddLocalVariable(varName, declSubType, declSuffix, false, declTypeName, false, lastLevelStart, VariableFlags.None);
							// The argument and the inserted declaration use the registry's
							// renamed name when there is one.
							string newArgName = local.RenamedName.Length > 0 ? local.RenamedName : varName;
							arguments[i] = Keywords.Out + " " + newArgName;
							UsageTracker usage = ConversionHelper.GetUsage(statement);
							// The separate declaration, such as "int count;", is formatted and
							// inserted before the statement. The argument becomes "out count",
							// which the steps below strip to "count" and wrap in a holder.
							string declStatement = declType + " " + newArgName + ";";
							declStatement = Formatter.FormatStatement(declStatement, true, null, false);
							ConversionHelper.InsertStatementBefore(ref statement, usage, commentsBuilder, declStatement, lines, lineIndex, out bool declarationInserted, context, "", "");
							if (declarationInserted)
								statementInserted = true;
						}
					}

					// After this step, an argument without a ref or out keyword is appended as
					// written and never wrapped, even though its parameter is ref or out.
					bool nonGenericOutArgument = true;
					if (CodeString.StartsWith(arguments[i], Keywords.Ref + " ")) // "ref" argument
						arguments[i] = arguments[i].Substring(Keywords.Ref.Length + 1); // remove the "ref" keyword
					else if (CodeString.StartsWith(arguments[i], Keywords.Out + " ")) // "out" argument
						arguments[i] = arguments[i].Substring(Keywords.Out.Length + 1); // remove the "out" keyword
					else
						nonGenericOutArgument = false;

					if (!nonGenericOutArgument)
					{
						result += arguments[i];
						continue;
					}

					// The holder's type argument is the concatenated parameter type. For example,
					// type "List", subType "<String>" and an empty suffix give "List<String>".
					string convertedArgument = arguments[i];
					ConvertRefOrOutArgument(ref convertedArgument, argument, type + subType + arraySuffix, ref statement, commentsBuilder, lines, ref lineIndex, parameters[i].IsRef, parameters[i].IsOut, out bool inserted, ref followingStatementAdded, context);
					arguments[i] = convertedArgument;
					if (inserted)
						statementInserted = true;
					result += arguments[i];
					continue;
				}
			}

			if (CodeString.StartsWith(arguments[i], "in ")) // "in" argument
				arguments[i] = arguments[i].Substring("in ".Length); // remove the "in" keyword

			// The argument is replaced only when ConvertNumericLiteral reports a change. A null
			// expected type leaves the argument text as it is.
			if (enclosingExpectedArgTypeInfo != null) // change number literals for type arguments
			{
				string literal = arguments[i];
				if (enclosingExpectedArgTypeInfo.ConvertNumericLiteral(ref literal, enclosingMethodName, true, false))
					arguments[i] = literal;
			}

			result += arguments[i];
		}

		return result;
	}

	/// <summary>
	/// The preprocessor line is normalized first, so that the textual replace can then find
	/// "#undef" and turn it into "#undefine".
	/// </summary>
	public static void ConvertUndefine(ref string resultText)
	{
		// change preprocessor syntax for undefine
		resultText = ConversionHelper.NormalizePreprocessorLine(resultText);
		resultText = StringHelper.ReplaceText(resultText, "#undef", "#undefine", true, true);
	}

	/// <summary>
	/// With no modifier, "private" is put after the indentation, but only when addDefaultModifier
	/// is set and the member is not in an interface. The "protected internal" test must come before
	/// the lone "internal" test. Otherwise "protected internal" would take the internal branch and
	/// become "protected public".
	/// </summary>
	public static void ConvertAccessModifiers(ref string resultText, bool isInterface, bool addDefaultModifier)
	{
		// Use explicit access level in Java
		if (StatementAnalyzer.GetAccessModifiers(resultText).Length == 0)
		{ // no access modifier
			if (addDefaultModifier)
			{
				if (!isInterface)
				{
					resultText = StringHelper.GetIndentation(resultText) + Keywords.Private + " " + resultText.TrimStart();
				}
			}
		}
		else
		{
			// Exactly one of these rewrites runs. It is chosen in this order: "protected internal"
			// becomes "protected"; a lone "internal" is dropped in interfaces and becomes "public"
			// elsewhere; "private protected" becomes "protected" and is also reported.
			if (StringHelper.IndexOfWord(resultText, Keywords.Protected + " " + Keywords.Internal, 0, true) > -1)
				resultText = StringHelper.ReplaceWord(resultText, Keywords.Protected + " " + Keywords.Internal, Keywords.Protected, false, true); // "protected internal" becomes "protected"
			else if (StringHelper.IndexOfWord(resultText, Keywords.Internal, 0, true) > -1)
			{
				if (isInterface)
					resultText = StringHelper.ReplaceWord(resultText, Keywords.Internal + " ", "", false, true); // drop "internal" in interfaces
				else
					resultText = StringHelper.ReplaceWord(resultText, Keywords.Internal, Keywords.Public, false, true);
			}
			else if (StringHelper.IndexOfWord(resultText, Keywords.Private + " " + Keywords.Protected, 0, true) > -1)
			{
				ErrorReporter.Report(ConversionErrorMessages.PrivateProtectedAccess);
				resultText = StringHelper.ReplaceWord(resultText, Keywords.Private + " " + Keywords.Protected, Keywords.Protected, false, true); // strip out "private" - just use "protected"
			}
		}
	}

	/// <summary>
	/// For members outside interfaces that are not virtual, the last modifier word is replaced by
	/// itself followed by "final". For example, "public void Run()" becomes "public final void
	/// Run()". Nothing is added when there is no modifier or when the last modifier is "private".
	/// </summary>
	public static void InsertFinalModifier(ref string resultText, bool isInterface, bool isVirtual)
	{
		if (!isInterface && !isVirtual)
		{
			// A "final" counts as already present only when it comes before the member name. A
			// "final" after the name, for example on a parameter, does not stop the insertion.
			bool dontInsert = (StringHelper.IndexOfWord(resultText, Keywords.Abstract, 0, true) > -1)
			 || (StringHelper.IndexOfWord(resultText, Keywords.Override, 0, true) > -1)
			 || ((StringHelper.IndexOfWord(resultText, Keywords.Final, 0, true) > -1) && (StatementAnalyzer.IndexOfMemberName(resultText) > StringHelper.IndexOfWord(resultText, Keywords.Final, 0, true)));

			if (!dontInsert)
			{
				string lastModifier = ModifierHelper.GetLastModifier(resultText);
				if (lastModifier.Length > 0 && lastModifier != "private")
					resultText = StringHelper.ReplaceWord(resultText, lastModifier, lastModifier + ' ' + Keywords.Final, false, true);
			}
		}
	}

	/// <summary>
	/// noConversion tells the caller to leave the directive as it is. importedDirectly is set only
	/// when an alias equals the simple name of its target type and the directive becomes a plain
	/// import.
	/// </summary>
	public static void ConvertUsingDirective(ref string statement, out bool noConversion, out string target, out string alias, out bool importedDirectly)
	{
		noConversion = false;
		importedDirectly = false;

		// The trailing semicolon is removed first. Paths that reach the end put one back, and
		// early-return paths write their own ending.
		statement = statement.TrimEnd(';');
		bool isImportStatic = StringHelper.NextTextIs(statement, 0, "using static ", true, true);
		statement = StringHelper.ReplaceText(statement, "using ", "import ", false, true);

		int offset = statement.IndexOf('=');
		bool isAlias = offset > -1;

		if (isAlias)
		{
			target = statement.Substring(offset + 1).Trim();
			// The alias is the text between "import " and '='. For example, "import Map =
			// My.Collections.Table" gives alias "Map" and target "My.Collections.Table".
			alias = statement.Substring(0, offset).Trim().Substring("import ".Length).Trim();
			// A target that starts with '(' or ends with ']', such as a tuple type or an array
			// type, is not converted.
			if (target.EndsWith(']') || target.StartsWith('('))
			{
				noConversion = true;
				return;
			}
		}
		else
		{
			// For a plain directive, the target follows the keyword. For example, "import static
			// My.MathUtil" gives target "My.MathUtil".
			if (isImportStatic)
				offset = "import static ".Length;
			else
				offset = "import ".Length;
			target = statement.TrimStart().Substring(offset).TrimEnd();
			alias = "";
		}

		NamespaceResolver.Classify(target, isAlias, out bool isUnsupported, out bool isNamespace, out bool isType, out string ignore);

		// A static import outside System. and Microsoft. becomes "import static Target.*;". It
		// returns with its semicolon already in place, so the append at the end is skipped.
		if (isImportStatic)
		{
			// A .NET type has no Java class to import (its members are mapped by the library
			// rewrites); Java imports all static members of a type with ".*".
			if (CodeString.StartsWith(target, "System.") || CodeString.StartsWith(target, "Microsoft."))
			{
				noConversion = true;
				return;
			}
			statement = StringHelper.GetIndentation(statement) + "import static " + target + ".*;";
			return;
		}

		// A type import without an alias falls through to the end and becomes "import Target;".
		// Every alias path in this branch returns early.
		if (isType)
		{
			if (isAlias)
			{
				string targetType = target;
				WhitespaceHelper.RemoveLineBreaks(ref target); // remove new lines and tabs inside from target type name
				// noConversion is set for System. and Microsoft. targets, but the branches below
				// still rewrite the statement.
				if (CodeString.StartsWith(target, "System.") || CodeString.StartsWith(target, "Microsoft."))
					noConversion = true;
				// When the alias equals the simple name, as in "using Table = My.Table;", the
				// result is "import My.Table;". This holds only when removing line breaks left the
				// target unchanged; otherwise noConversion is set.
				if (alias == NameHelper.GetSimpleName(target, -1)) // alias matches the simple type name
				{
					if (targetType == target)
					{
						statement = StringHelper.GetIndentation(statement) + "import " + target + ';';
						importedDirectly = true;
						return;
					}
					else
					{
						noConversion = true;
						return;
					}
				}
				else
				{
					// When the alias differs from the type's simple name, the statement is
					// replaced by a commented-out warning and TypeAliases is reported.
					if (targetType == target)
						statement = CommentHelper.CommentOut(ConversionWarningMessages.aliasHasNoEquivalent);
					else
					{
						noConversion = true;
						return;
					}
					ErrorReporter.Report(ConversionErrorMessages.TypeAliases);
					return;
				}
			}
		}
		else
		{
			if (isUnsupported)
			{
				noConversion = true;
				return;
			}
			else
			{
				// For a namespace or an unclassified target, an alias becomes a commented-out
				// warning with one of two reports. A plain namespace becomes a wildcard import, so
				// "using My.Tools;" gives "import my.tools.*;" when LowercasePackageNames is on.
				if (isAlias)
				{
					statement = CommentHelper.CommentOut(ConversionWarningMessages.aliasHasNoEquivalent);
					if (isNamespace)
						ErrorReporter.Report(ConversionErrorMessages.NamespaceAliases);
					else
						ErrorReporter.Report(ConversionErrorMessages.CouldNotConfirmAliasAsNamespaceOrType);
					return;
				}
				else // namespace import very common so don't show warning
					statement = StringHelper.GetIndentation(statement) + "import " + (Options.SharedConversionOptions.LowercasePackageNames ? target.ToLowerInvariant() : target) + ".*";
			}
		}

		// Only a plain type import and a plain namespace import reach this line.
		statement = statement + ';';
	}

	// - OTHER -
	private static readonly IReadOnlyDictionary<string, string> MemberReferenceReplacements = new Dictionary<string, string>() { { "base", "super" }, };
	/// <summary>
	/// Every whole-word key is replaced by its value, here "base" by "super". RestoreBaseReferences
	/// applies the same table in reverse. That turns every whole-word "super" back into "base",
	/// including any that were in the text before the forward replace.
	/// </summary>
	public static void ReplaceBaseReferences(ref string text)
	{
		foreach (string key in MemberReferenceReplacements.Keys)
			text = StringHelper.ReplaceWord(text, key, MemberReferenceReplacements[key], true, true);
	}

	public static void RestoreBaseReferences(ref string text)
	{
		foreach (KeyValuePair<string, string> pair in MemberReferenceReplacements)
			text = StringHelper.ReplaceWord(text, pair.Value, pair.Key, true, true);
	}

	public static void RemoveNewModifier(ref string text)
	{
		// Only the first whole-word "new" in the text is examined.
		int index = StringHelper.IndexOfWord(text, Keywords.New, 0, true);
		// "new" after ":" or "=" or before "(" is a constructor call, initializer or constraint, not the hiding
		// modifier, and stays.
		if (index > -1 && StringHelper.PreviousNonWhitespaceChar(text, index - 1) != ':' && StringHelper.PreviousNonWhitespaceChar(text, index - 1) != '=' && StringHelper.NextNonWhitespaceChar(text, index + Keywords.New.Length) != '(')
		{
			ErrorReporter.Report(ConversionErrorMessages.NoEquivalentToShadows);

			// The removed length is the keyword plus one character, so the space after it goes as
			// well. For example, "public new void Run()" becomes "public void Run()".
			text = text.Remove(index, Keywords.New.Length + 1); // delete the "new" modifier keyword, not the "new" of an initializer
		}
	}

	/// <summary>
	/// The bounds of one type parameter, from its own "where" clause to the next "where" or to the
	/// end; null when it has no clause or the clause is empty.
	/// </summary>
	public static List<string> GetGenericConstraints(string constraintsText, string genericArgType)
	{
		// The search finds "where T" as a word and then the first ':' after it. The bound text
		// runs up to the next "where" or to the end. For "where T : IComparable<T>, new() where U
		// : class", asking for T gives "IComparable<T>" and "new()".
		int genericArgTypeConstraintsStart = StringHelper.IndexOfWord(constraintsText, "where " + genericArgType, 0, true);
		if (genericArgTypeConstraintsStart > -1 && constraintsText.IndexOf(':', genericArgTypeConstraintsStart) > -1)
		{
			string genericArgTypeConstraints;
			int whereIndex = StringHelper.IndexOfWord(constraintsText, "where", constraintsText.IndexOf(':', genericArgTypeConstraintsStart), true);
			if (whereIndex > -1)
				genericArgTypeConstraints = constraintsText.Substring(constraintsText.IndexOf(':', genericArgTypeConstraintsStart) + 1, whereIndex - (constraintsText.IndexOf(':', genericArgTypeConstraintsStart) + 1)).Trim();
			else
				genericArgTypeConstraints = constraintsText.Substring(constraintsText.IndexOf(':', genericArgTypeConstraintsStart) + 1).Trim();
			if (genericArgTypeConstraints.Length > 0)
				return StringHelper.SplitTopLevel(genericArgTypeConstraints, ',', false);
		}
		return null;
	}

	/// <summary>
	/// resultText is replaced by a rebuilt "&lt;...&gt;" list, and only when constraintsText starts
	/// with "where". For example, "&lt;T, U&gt;" with "where T : IComparable&lt;T&gt;, new() where
	/// U : class" becomes "&lt;T extends IComparable&lt;T&gt;, U&gt;". The new() bound is reported
	/// and dropped, and class is dropped silently.
	/// </summary>
	public static void ConvertGenericConstraints(ref string resultText, string constraintsText)
	{
		if (CodeString.StartsWith(constraintsText, "where")) // there are constraints
		{
			string newGenericArgTypes = "<";
			List<string> genericArgTypes = StringHelper.SplitTopLevel(BracketHelper.GetGenericArguments(resultText, 0), ',', false);
			for (int i = 0; i < genericArgTypes.Count; i++)
			{
				string genericArgType = genericArgTypes[i].Trim();
				if (i > 0)
					newGenericArgTypes += ", ";
				newGenericArgTypes += genericArgType;
				List<string> genericArgTypePlusConstraints = GetGenericConstraints(constraintsText, genericArgType);
				if (genericArgTypePlusConstraints != null)
				{
					string newGenericArgTypeConstraints = "";
					int counter = 0;
					for (int j = 0; j < genericArgTypePlusConstraints.Count; j++)
					{
						string constraint = genericArgTypePlusConstraints[j].Trim();
						if (constraint == "class") // handled by default because Java doesn't accept 'class' as a constraint
							continue;
						else if (constraint == "new()" || constraint == "struct" || constraint == "allows ref struct")
							ErrorReporter.Report(ConversionErrorMessages.GenericConstraint, constraint);
						else
						{
							// counter counts only the bounds that are kept, so the " & " separator
							// never comes before the first bound even when dropped constraints
							// precede it.
							counter++;
							if (counter > 1)
								newGenericArgTypeConstraints += " & "; // Java joins multiple bounds with '&'
							newGenericArgTypeConstraints += constraint;
						}
					}
					if (newGenericArgTypeConstraints.Length > 0)
						newGenericArgTypes += " " + Keywords.Extends + ' ' + newGenericArgTypeConstraints;
				}
			}
			newGenericArgTypes += '>';
			resultText = newGenericArgTypes;
		}
	}

	public static void ConvertAttributes(ref string resultText, out AttributeSet attributes, out string commentsText)
	{
		// Every extracted section is appended unchanged to commentsText. Its inner text, without
		// the first and last characters, is split on commas.
		attributes = new AttributeSet();
		commentsText = "";
		List<string> extraAttributesSectons;
		ArgumentHelper.ExtractAttributeSections(ref resultText, out extraAttributesSectons);
		foreach (string unchangedExtraSection in extraAttributesSectons)
		{
			commentsText += unchangedExtraSection;

			// Sections are taken to start and end with their brackets. For example, "[Obsolete,
			// Serializable]" gives "Obsolete, Serializable", and "[]" gives empty text that is
			// skipped without adding a section.
			string compareText = unchangedExtraSection.Substring(1, unchangedExtraSection.Length - 2).Trim();
			if (compareText.Length == 0)
				continue;
			string atts = "";
			foreach (string att in StringHelper.SplitTopLevel(compareText, ',', false))
			{
				string newAtt = att.Trim();
				if (newAtt.Length == 0)
					continue;

				// With the bypass option, every attribute is kept verbatim. Otherwise an attribute
				// is either taken by TryConvert or has its arguments converted and is kept. The
				// kept text, which may be empty, is added as one section.
				if (Options.CSharpToJavaOptions.BypassAttributeConversion)
				{
					if (atts.Length > 0)
						atts += ", ";
					atts += newAtt;
				}
				else if (!attributes.TryConvert(newAtt))
				{
					if (!ConversionSession.Instance.SkipAttributeArgumentConversion)
						ConvertAttributeArgument(ref newAtt);

					if (atts.Length > 0)
						atts += ", ";
					atts += newAtt;
				}
			}
			attributes.AddSection(atts);
		}
	}

	/// <summary>
	/// The base name is the last dotted segment of a member reference, such as "count" from
	/// "this.count", or the whole text when there is no dot. Other arguments use "Object". The
	/// counts in the context give "tempRef_count", then "tempRef_count2" and "tempRef_count3".
	/// </summary>
	private static string GetTempRefName(string argument, bool isMemberReference, Dictionary<string, int> nameCounts)
	{
		string baseName;
		if (isMemberReference)
		{
			int lastDot = argument.LastIndexOf('.');
			baseName = lastDot > -1 && lastDot < argument.Length - 1 ? argument.Substring(lastDot + 1) : argument;
		}
		else
			baseName = "Object";

		if (nameCounts.ContainsKey(baseName))
			nameCounts[baseName]++;
		else
			nameCounts.Add(baseName, 1);

		int count = nameCounts[baseName];
		return TempRefPrefix + baseName + (count != 1 ? count.ToString() : "");
	}

	/// <summary>
	/// This works like GetTempRefName but uses the tempOut_ prefix, so out holders are numbered
	/// separately through the counts dictionary passed in.
	/// </summary>
	private static string GetTempOutName(string argument, bool isMemberReference, Dictionary<string, int> nameCounts)
	{
		string baseName;
		if (isMemberReference)
		{
			int lastDot = argument.LastIndexOf('.');
			baseName = lastDot > -1 && lastDot < argument.Length - 1 ? argument.Substring(lastDot + 1) : argument;
		}
		else
			baseName = "Object";

		if (nameCounts.ContainsKey(baseName))
			nameCounts[baseName]++;
		else
			nameCounts.Add(baseName, 1);

		int count = nameCounts[baseName];
		return TempOutPrefix + baseName + (count != 1 ? count.ToString() : "");
	}

	/// <summary>
	/// The method puts ".getValue()" after the operands on both sides of single | and &amp;
	/// operators next to the variable at [variableStart, variableEnd). It leaves || and &amp;&amp;
	/// alone. When the whole expression is the right side of a plain assignment, it is also wrapped
	/// in typeName.forValue(...).
	/// </summary>
	public static void InsertGetValueCalls(ref string resultText, string variableName, string typeName, int variableStart, int variableEnd)
	{
		bool handled = false;
		int startIndex = -1, endIndex = -1;

		// handle the RHS
		if (variableEnd < resultText.Length)
		{
			// The right side is tried first. A following | or & may be turned by
			// ConvertCompoundOperator into an assignment form, after which the code looks for the
			// operand after '='.
			char testChar = StringHelper.NextNonWhitespaceChar(resultText, variableEnd);
			if (testChar == '|')
			{
				if (ConversionHelper.ConvertCompoundOperator(ref resultText, variableName, "|", variableEnd))
					testChar = '=';
			}
			else if (testChar == '&' && ConversionHelper.ConvertCompoundOperator(ref resultText, variableName, "&", variableEnd))
				testChar = '=';

			int index = variableEnd;
			bool testCharEquals = false;
			if (testChar == '=' || testChar == '!')
			{
				int operatorStart = resultText.IndexOf(testChar, index);

				int rhsStart = -1;
				// "==(" and "!=(" move the start to the '('. A plain '=' starts just after it. A
				// '!' not followed by "=(" leaves no right side to examine.
				if (testChar == '=')
				{
					if (resultText[operatorStart + 1] == '=' && operatorStart + 2 < resultText.Length && StringHelper.NextNonWhitespaceChar(resultText, operatorStart + 2) == '(')
						rhsStart = resultText.IndexOf('(', operatorStart + 2);
					else
						rhsStart = operatorStart + 1;
				}
				else if (testChar == '!')
				{
					if (resultText[operatorStart + 1] == '=' && operatorStart + 2 < resultText.Length && StringHelper.NextNonWhitespaceChar(resultText, operatorStart + 2) == '(')
						rhsStart = resultText.IndexOf('(', operatorStart + 2);
				}
				if (rhsStart > -1)
				{
					string rhsVariable = ConversionHelper.GetNextOperand(resultText, rhsStart, OperandOptions.None).Trim();

					if (rhsVariable.Length > 0 && !LiteralHelper.IsLiteral(rhsVariable))
					{
						int rhsStart2 = CodeString.IndexOf(resultText, rhsVariable, rhsStart);
						int rhsEnd = rhsStart2 + rhsVariable.Length;
						if (rhsEnd < resultText.Length)
						{
							char rhsChar = StringHelper.NextNonWhitespaceChar(resultText, rhsEnd);
							if ((rhsChar == '|' && !StringHelper.NextTextIs(resultText, rhsEnd, "||", true, true))
							 || (rhsChar == '&' && !StringHelper.NextTextIs(resultText, rhsEnd, "&&", true, true)))
							{
								testChar = rhsChar;
								testCharEquals = true;
								resultText = resultText.Insert(rhsEnd, ".getValue()");
								startIndex = rhsStart2;
								endIndex = rhsEnd - 1 + ".getValue()".Length;
								index = endIndex + 1;
							}
						}
					}
				}
			}

			// Each pass puts ".getValue()" after the next non-literal operand and moves index past
			// the inserted text. A literal, a missing operand, "||", "&&" or the end of the text
			// stops the chain. On cancellation the inserts made so far are kept.
			while ((testChar == '|' && !StringHelper.NextTextIs(resultText, index, "||", true, true))
			 || (testChar == '&' && !StringHelper.NextTextIs(resultText, index, "&&", true, true)))
			{
				if (AppCore.IsCancelled)
					return;

				int nextOperator = resultText.IndexOf(testChar, index);
				string varAfterOperator = ConversionHelper.GetNextOperand(resultText.Substring(nextOperator + 1), -1, OperandOptions.None).Trim();
				if (varAfterOperator.Length == 0 || LiteralHelper.IsLiteral(varAfterOperator))
					break;

				int varAfterOperatorStart = CodeString.IndexOf(resultText, varAfterOperator, nextOperator) + varAfterOperator.Length;
				resultText = resultText.Insert(varAfterOperatorStart, ".getValue()");
				handled = true;
				endIndex = varAfterOperatorStart - 1 + ".getValue()".Length;
				index = endIndex + 1;
				if (index >= resultText.Length - 1)
					break;
				testChar = StringHelper.NextNonWhitespaceChar(resultText, index);
			}

			// The variable's own call is inserted last, at variableEnd. That is before every later
			// insert, so their offsets stay valid once endIndex is moved by the added length.
			if (handled && !testCharEquals)
			{
				resultText = resultText.Insert(variableEnd, ".getValue()");
				startIndex = variableStart;
				endIndex += ".getValue()".Length;
			}
		}

		// handle the LHS
		if (!handled && variableStart > 1)
		{
			if (variableEnd >= resultText.Length || resultText[variableEnd] != '.')
			{
				char testChar = StringHelper.PreviousNonWhitespaceChar(resultText, variableStart - 1);
				if ((testChar == '|' && !StringHelper.PrecedingTextIs(resultText, variableStart - 1, "||", true, true))
				 || (testChar == '&' && !StringHelper.PrecedingTextIs(resultText, variableStart - 1, "&&", true, true)))
				{
					int operatorEnd = resultText.LastIndexOf(testChar, variableStart);

					string lhsVariable = ConversionHelper.GetPreviousOperand(resultText, operatorEnd, OperandOptions.None).Trim();
					if (lhsVariable.Length > 0 && !LiteralHelper.IsLiteral(lhsVariable))
					{
						int lhsStart = CodeString.LastIndexOf(resultText, lhsVariable, operatorEnd);
						resultText = resultText.Insert(variableEnd, ".getValue()");
						int lhsEnd = lhsStart + lhsVariable.Length;
						resultText = resultText.Insert(lhsEnd, ".getValue()");
						handled = true;
						startIndex = lhsStart;
						endIndex = (variableEnd - 1) + (2 * ".getValue()".Length);
					}
				}
			}
		}

		// When the first operand is preceded by '(', the range widens to those parentheses. A
		// comparison against the group then gets ".getValue()" on its other operand and returns
		// without forValue wrapping. For example, "(x | y) == mask" gains "mask.getValue()".
		if (handled)
		{
			bool parenthesized = StringHelper.PreviousNonWhitespaceChar(resultText, startIndex - 1) == '(';
			if (parenthesized) // first operand is parenthesized
			{
				startIndex = resultText.LastIndexOf('(', startIndex - 1); // take parentheses into account
				endIndex = BracketHelper.FindClosingParenthesis(resultText, startIndex);

				if (StringHelper.PreviousNonWhitespaceChar(resultText, startIndex - 1) == '=')
				{
					int assignmentOperator = resultText.LastIndexOf('=', startIndex);
					if (resultText[assignmentOperator - 1] == '=' || resultText[assignmentOperator - 1] == '!')
					{
						char testChar = StringHelper.PreviousNonWhitespaceChar(resultText, assignmentOperator - 2);
						int rhsStart = resultText.LastIndexOf(testChar, assignmentOperator - 2);
						if (!StringHelper.PrecedingTextIs(resultText, rhsStart, ".getValue()", false, true))
							resultText = resultText.Insert(rhsStart + 1, ".getValue()");
						return;
					}
				}

				if (endIndex < resultText.Length - 1)
				{
					char assignment = StringHelper.NextNonWhitespaceChar(resultText, endIndex + 1);
					if (assignment == '=' || assignment == '!')
					{
						int assignmentOperator = resultText.IndexOf(assignment, endIndex + 1);
						if (resultText[assignmentOperator + 1] == '=')
						{
							string rhsVariable = ConversionHelper.GetNextOperand(resultText, assignmentOperator + 1, OperandOptions.None).Trim();
							if (rhsVariable.Length > 0 && !LiteralHelper.IsLiteral(rhsVariable))
							{
								int rhsStart = CodeString.IndexOf(resultText, rhsVariable, assignmentOperator + 1) + rhsVariable.Length;
								if (!StringHelper.PrecedingTextIs(resultText, rhsStart - 1, ".getValue()", false, true))
									resultText = resultText.Insert(rhsStart, ".getValue()");
								return;
							}
						}
					}
				}
			}

			// The wrap applies only when '=' comes just before the range, the range ends at the
			// statement's end apart from semicolons, and the '=' is not inside round brackets. The
			// example above then becomes "flags = T.forValue(y.getValue() | x.getValue());".
			if (StringHelper.PreviousNonWhitespaceChar(resultText, startIndex - 1) == '=' && endIndex == resultText.TrimEnd(';').Length - 1) // standalone assignment - wrap with forValue
			{
				int index = resultText.LastIndexOf('=', startIndex);
				if (!BracketHelper.IsInsideBrackets(resultText, index, BracketType.Round))
				{
					if (parenthesized) // LHS is parenthesized expression
						resultText = resultText.Insert(startIndex, typeName + ".forValue");
					else
					{
						resultText = resultText.Insert(endIndex, ")");
						resultText = resultText.Insert(startIndex, typeName + ".forValue(");
					}
				}
			}
		}
	}

	/// <summary>
	/// Numeric literals are converted first, then default values, both on the same text.
	/// </summary>
	public static void ConvertAttributeArgument(ref string text)
	{
		NumericLiteralConverter.Convert(ref text);
		text = DefaultValueConverter.Convert(text);
	}

	public static void ConvertRefOrOutArgument(ref string argument, string originalArgument, string argumentType, ref string statement, StringBuilder commentsBuilder, List<string> lines, ref int lineIndex, bool isRef, bool isOut, out bool statementInserted, ref bool followingStatementAdded, ConversionContext context)
	{
		statementInserted = false;
		UsageTracker usageTracker = ConversionHelper.GetUsage(statement);

		// An argument ending in a holder's field is already a ref or out parameter. The field
		// suffix is removed, and when it is passed on through the same kind of parameter, the
		// holder itself becomes the argument with nothing inserted.
		bool isRefParameter = CodeString.EndsWith(argument, '.' + DotNetToJavaHelperClasses.RefArgValueFieldName);
		if (isRefParameter)
		{
			argument = argument.Substring(0, argument.Length - ('.' + DotNetToJavaHelperClasses.RefArgValueFieldName).Length);
			if (isRef)
				return;
		}
		bool isOutArgKnownToBeAssigned = CodeString.EndsWith(argument, '.' + HelperClasses.OutArgValueFieldName);
		if (isOutArgKnownToBeAssigned)
		{
			argument = argument.Substring(0, argument.Length - ('.' + HelperClasses.OutArgValueFieldName).Length);
			if (isOut)
				return;
		}

		// Inside switch, do-while and other blocks no holder is made, so apart from removing a
		// field suffix the argument stays as it is.
		if (usageTracker != UsageTracker.SwitchBlock && usageTracker != UsageTracker.DoWhileBlock && usageTracker != UsageTracker.OtherBlock)
		{
			// A ".clone()" suffix is removed, 8 characters, so the holder is built from the
			// original object, for example "arr" instead of "arr.clone()".
			if (CodeString.EndsWith(argument, ".clone()"))
			{
				argument = argument.Substring(0, argument.Length - (".".Length + "clone".Length + "()".Length));
			}
			TypeRegistry.Instance.ClassifyType(originalArgument, out bool isArrayOrStringBuilder, out bool isComplexNumber, out bool isVector);
			// Member accesses, identifiers other than the discard "_", and values that
			// ClassifyType marks as arrays, StringBuilders, complex numbers or vectors are
			// wrapped. Other arguments are returned unchanged.
			bool isInstanceMemberRef = NameHelper.IsMemberAccess(argument) || (Identifiers.IsIdentifier(argument) && argument != "_");
			if (isInstanceMemberRef || isArrayOrStringBuilder || isComplexNumber || isVector)
			{
				string refObjectClassName = "";
				string refObjCreationStatement = "";
				// A ref holder starts with the argument's current value, read through the out
				// field when the argument was an out holder. An out holder starts empty. For
				// example, a ref int argument named count gives a holder declaration for
				// "tempRef_count" initialized from count.
				if (isRef)
				{
					refObjectClassName = GetTempRefName(argument, isInstanceMemberRef, context.RefTempNameCounts);
					if (isOutArgKnownToBeAssigned)
						refObjCreationStatement = DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + '<' + argumentType + "> " + refObjectClassName + " = new " + DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + '<' + argumentType + ">(" + argument + '.' + HelperClasses.OutArgValueFieldName + ");";
					else
						refObjCreationStatement = DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + '<' + argumentType + "> " + refObjectClassName + " = new " + DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + '<' + argumentType + ">(" + argument + ");";
				}
				else if (isOut)
				{
					refObjectClassName = GetTempOutName(argument, isInstanceMemberRef, context.OutTempNameCounts);
					refObjCreationStatement = HelperClasses.OutObjectClassNamePackageQualified + '<' + argumentType + "> " + refObjectClassName + " = new " + HelperClasses.OutObjectClassNamePackageQualified + '<' + argumentType + ">();";
				}
				refObjCreationStatement = Formatter.FormatStatement(refObjCreationStatement, true, null, false);
				// The temporary's class is output with the converted code.
				CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(isRef ? HelperClassKind.RefObject : HelperClassKind.OutObject);

				ConversionHelper.InsertStatementBefore(ref statement, usageTracker, commentsBuilder, refObjCreationStatement, lines, lineIndex, out statementInserted, context, "", "");
				string exprResult = refObjectClassName;

				// Arrays and StringBuilders get no write-back statement. Other wrapped arguments
				// copy the holder's field back into the argument or into its own holder field
				// after the call.
				if (!isArrayOrStringBuilder)
				{
					string writeBack;
					// A ref or out parameter passed on the other way gets the value in its wrapper's field.
					string target = isRefParameter ? argument + '.' + DotNetToJavaHelperClasses.RefArgValueFieldName : isOutArgKnownToBeAssigned ? argument + '.' + HelperClasses.OutArgValueFieldName : argument;
					if (isRef)
						writeBack = target + " = " + refObjectClassName + '.' + DotNetToJavaHelperClasses.RefArgValueFieldName + ';';
					else
						writeBack = target + " = " + refObjectClassName + '.' + HelperClasses.OutArgValueFieldName + ';';
					// The body of a negated if runs when the call fails: the condition is taken into a
					// boolean temporary before the if, so the value is written back whichever way it goes.
					int ifIndex = usageTracker == UsageTracker.IfBlock ? StringHelper.IndexOfWord(statement, "if", 0, true) : -1;
					int conditionStart = ifIndex > -1 ? statement.IndexOf('(', ifIndex) : -1;
					int conditionEnd = BracketHelper.FindClosingParenthesis(statement, conditionStart);
					// For example, "if (!TryGet(tempOut_x))" becomes a boolean tempOut_xCondition
					// declaration holding the negated call, then the write-back line, then "if
					// (tempOut_xCondition)". The new lines take the indentation of the line
					// holding the if. In any other case the write-back is inserted after the
					// statement.
					if (conditionEnd > -1 && statement.Substring(conditionStart + 1).TrimStart().StartsWith('!'))
					{
						string indentation = StringHelper.GetIndentation(statement.Substring(statement.LastIndexOf('\n', ifIndex) + 1));
						string conditionName = refObjectClassName + "Condition";
						statement = statement.Substring(0, ifIndex) + "boolean " + conditionName + " = " + statement.Substring(conditionStart + 1, conditionEnd - conditionStart - 1).Trim() + ";\r\n" + indentation + writeBack + "\r\n" + indentation + statement.Substring(ifIndex, conditionStart + 1 - ifIndex) + conditionName + statement.Substring(conditionEnd);
						followingStatementAdded = true;
					}
					else
						ConversionHelper.InsertStatementAfter(ref statement, usageTracker, lines, lineIndex, writeBack, ref followingStatementAdded, true);
				}

				argument = exprResult;
			}
		}
	}

	public static void ConvertIncrementOrDecrement(ref string full, string memberName, ref int index1, ref int namePlaceStart, ref int lineContentsStart, string firstHalfRef, bool useTempFix, bool singleRefOnly, List<string> tempStrings, ref int tempStringTotalCharCounter, StringBuilder commentsThrownTogether, string memberType, ConversionContext context)
	{
		// useTempFix enables the ++ forms and singleRefOnly enables the -- forms. postFix is
		// firstHalfRef followed by a dot, or empty. A statement that is only the operation,
		// compared with whitespace removed, is rewritten whole. For example, "obj.Count++;"
		// becomes "obj.Count = obj.Count + 1;".
		if (useTempFix || singleRefOnly)
		{
			string postFix;

			if (firstHalfRef.Length > 0)
				postFix = firstHalfRef + '.';
			else
				postFix = "";

			string before = StringHelper.GetIndentation(full);
			bool direct;
			if (useTempFix)
			{
				if (CodeString.RemoveWhitespace(full) == postFix + memberName + "++;" || CodeString.RemoveWhitespace(full) == "++" + postFix + memberName + ";")
				{
					direct = StringHelper.NextTextIs(full, 0, "++", true, true);
					full = before + postFix + memberName + " = " + postFix + memberName + " + 1;";

					// Only the prefix form recomputes index1, namePlaceStart and lineContentsStart
					// against the rewritten text. The postfix form leaves them unchanged.
					if (direct)
					{
						if (postFix.Length > 0)
						{
							index1 = StringHelper.IndexOfWord(full, postFix, 0, true);

							namePlaceStart = CodeString.IndexOf(full, memberName, index1 + postFix.Length);
						}
						else
						{
							index1 = StringHelper.IndexOfWord(full, memberName, 0, true);

							namePlaceStart = index1;
						}

						lineContentsStart = namePlaceStart + memberName.Length;
					}
					return;
				}
			}

			if (singleRefOnly)
			{
				if (CodeString.RemoveWhitespace(full) == postFix + memberName + "--;" || CodeString.RemoveWhitespace(full) == "--" + postFix + memberName + ";")
				{
					direct = StringHelper.NextTextIs(full, 0, "--", true, true);
					full = before + postFix + memberName + " = " + postFix + memberName + " - 1;";

					if (direct)
					{
						if (postFix.Length > 0)
						{
							index1 = StringHelper.IndexOfWord(full, postFix, 0, true);

							namePlaceStart = CodeString.IndexOf(full, memberName, index1 + postFix.Length);
						}
						else
						{
							index1 = StringHelper.IndexOfWord(full, memberName, 0, true);

							namePlaceStart = index1;
						}

						lineContentsStart = namePlaceStart + memberName.Length;
					}
					return;
				}
			}

			bool postIncrement = false;
			bool postDecrement = false;
			bool preIncrement = false;
			bool preDecrement = false;
			bool isIncrement = false;

			int index2 = -1;

			// Otherwise the operator must sit right after the member name (postfix) or right
			// before index1 (prefix). index2 records where its two characters start.
			if (useTempFix && StringHelper.NextTextIs(full, namePlaceStart + memberName.Length, "++", false, true))
			{
				index2 = namePlaceStart + memberName.Length;
				postIncrement = true;
				isIncrement = true;
			}
			else if (singleRefOnly && StringHelper.NextTextIs(full, namePlaceStart + memberName.Length, "--", false, true))
			{
				index2 = namePlaceStart + memberName.Length;
				postDecrement = true;
			}
			else if (useTempFix && StringHelper.PrecedingTextIs(full, index1 - 1, "++", false, true))
			{
				index2 = index1 - "++".Length;
				preIncrement = true;
				isIncrement = true;
			}
			else if (singleRefOnly && StringHelper.PrecedingTextIs(full, index1 - 1, "--", false, true))
			{
				index2 = index1 - "--".Length;
				preDecrement = true;
			}

			if (postIncrement || postDecrement || preIncrement || preDecrement)
			{
				// More than one ++ or -- on this member in the same text, such as "a = p.X++ +
				// p.X++;", is reported and left unconverted.
				int numOccurrences = 0;
				numOccurrences += StringHelper.CountOccurrences(full, postFix + memberName + "++");
				numOccurrences += StringHelper.CountOccurrences(full, "++" + postFix + memberName);
				numOccurrences += StringHelper.CountOccurrences(full, postFix + memberName + "--");
				numOccurrences += StringHelper.CountOccurrences(full, "--" + postFix + memberName);
				if (numOccurrences > 1)
				{
					ErrorReporter.Report(ConversionErrorMessages.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties);
					return;
				}

				UsageTracker usageTracker = ConversionHelper.GetUsage(full);
				// Postfix forms in do-while or switch blocks, and both forms in other blocks, are
				// reported and left as they are.
				if ((usageTracker == UsageTracker.DoWhileBlock && (postIncrement || postDecrement))
				 || (usageTracker == UsageTracker.SwitchBlock && (postIncrement || postDecrement))
				 || usageTracker == UsageTracker.OtherBlock)
				{
					ErrorReporter.Report(ConversionErrorMessages.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements);
					return;
				}

				full = full.Remove(index2, 2); // remove the increment or decrement operator

				// Removing the two operator characters before the name moves every later position
				// back by 2.
				if (preIncrement || preDecrement)
				{
					namePlaceStart -= 2;
					index1 -= 2;
					lineContentsStart = namePlaceStart + memberName.Length;
				}

				string newValue;
				// In Java, arithmetic on byte and short values yields int. For these types the sum
				// is cast back, for example "p.X = (byte)(p.X + 1);".
				if (memberType == "sbyte" || memberType == "byte" || memberType == "short" || memberType == "ushort") // issue with modifying the value and then boxing it
					newValue = postFix + memberName + " = (" + memberType + ")(" + postFix + memberName + (isIncrement ? " + 1);" : " - 1);");
				else
					newValue = postFix + memberName + " = " + postFix + memberName + (isIncrement ? " + 1;" : " - 1;");

				// A prefix update goes before the statement, so the statement reads the new value.
				// A postfix update goes after it, so the statement reads the old value.
				if (preIncrement || preDecrement)
				{
					int lengthBefore = full.Length;
					newValue = Formatter.FormatStatement(newValue, true, null, false);
					bool inserted;
					ConversionHelper.InsertStatementBefore(ref full, usageTracker, commentsThrownTogether, newValue, tempStrings, tempStringTotalCharCounter, out inserted, context, newValue, "");
					// The statement put in front of the text moves the positions by its length.
					if (inserted && full.Length > lengthBefore)
					{
						namePlaceStart += full.Length - lengthBefore;
						index1 += full.Length - lengthBefore;
						lineContentsStart = namePlaceStart + memberName.Length;
					}
				}
				else if (postIncrement || postDecrement)
				{
					bool throwAwayNewSemicolonValue = false;
					ConversionHelper.InsertStatementAfter(ref full, usageTracker, tempStrings, tempStringTotalCharCounter, newValue, ref throwAwayNewSemicolonValue, true);
					// When the insert reports a change, the member name is searched for again from
					// the start. index1 is shifted by the same distance, and the method returns if
					// the name is no longer found.
					if (throwAwayNewSemicolonValue)
					{
						int previousStart = namePlaceStart;
						namePlaceStart = StringHelper.IndexOfIdentifier(full, memberName, 0, true);
						if (namePlaceStart == -1)
							return;
						index1 = index1 + (namePlaceStart - previousStart);

						lineContentsStart = namePlaceStart + memberName.Length;
					}
				}
			}
		}
	}

	/// <summary>
	/// The method returns true whenever a switch expression is found after the trailing "switch",
	/// whether its arms were converted or commented out. It returns false otherwise. switchEndIndex
	/// is -1 unless the end search sets it.
	/// </summary>
	public static bool ConvertSwitchExpression(ref string statement, List<string> lines, int lineIndex, out int switchEndIndex)
	{
		switchEndIndex = -1;
		if (StringHelper.PrecedingTextIs(statement, statement.Length - 1, Keywords.Switch, false, true) && SwitchExpressionHelper.TryFindSwitchExpression(statement, lines, lineIndex, out int switchClose))
		{
			if (StatementAnalyzer.FindSwitchExpressionEnd(statement, lines, switchClose, out switchEndIndex, out int closeCurlyPos, out string precedesCloseCurly))
			{
				// The text reported as precedesCloseCurly is removed at its last occurrence before
				// closeCurlyPos, then appended in parentheses to the end of the statement.
				int start = CodeString.LastIndexOf(statement, precedesCloseCurly, closeCurlyPos);
				statement = statement.Remove(start, precedesCloseCurly.Length) + "(" + precedesCloseCurly.Trim() + ")";

				for (int i = switchClose; i < switchEndIndex; i++)
				{
					// Each arm is rewritten in place, and blank and comment lines are skipped. A
					// trailing comment is set aside and put back afterwards. For example, '1 or 2
					// => "low",' becomes 'case 1, 2 -> "low";' with an extra space before the
					// arrow, and an arm starting with '_' becomes a default arm.
					string switchLabel = lines[i].TrimEnd();
					if (!StringHelper.NextTextIs(switchLabel, 0, CommentHelper.LineCommentPrefix, true, true))
					{
						if (switchLabel.TrimStart().Length != 0)
						{
							CommentHelper.ExtractTrailingComment(ref switchLabel, out string comments);

							int arrowIndex = StringHelper.IndexOfIdentifier(switchLabel, "=>", 0, true);
							if (arrowIndex > -1)
							{
								switchLabel = StringHelper.ReplaceText(switchLabel.Substring(0, arrowIndex), " or ", ", ", true, true) + ' ' + switchLabel.Substring(arrowIndex);
								if (StringHelper.NextTextIs(switchLabel, 0, '_', true))
									switchLabel = StringHelper.ReplaceText(switchLabel, "_", "default", false, true);
								else
									switchLabel = StringHelper.GetIndentation(switchLabel) + "case " + switchLabel.TrimStart();
								switchLabel = switchLabel.TrimEnd(',', ' ', '\t') + ';';
							}
							// Lines without an arrow get no case or semicolon, but any "=>" in
							// them still becomes "->".
							switchLabel = switchLabel.Replace("=>", "->");

							if (comments.Length > 0)
								switchLabel += ' ' + CommentHelper.LineCommentPrefix + comments;

							lines[i] = switchLabel;
						}
					}
				}

				// When the next code line after the end starts with ')', it is joined onto the end
				// line, and its own slot is overwritten with the text "ignore".
				if (switchEndIndex < lines.Count - 1)
				{
					int extraCurlyCloseCounter = ConversionHelper.NextCodeLineIndex(lines, switchEndIndex + 1);
					if (extraCurlyCloseCounter > -1)
					{
						string nextLine = lines[extraCurlyCloseCounter].Trim(); // line after switch expression close
						if (nextLine.StartsWith(')'))
						{
							lines[extraCurlyCloseCounter] = "ignore";
							lines[switchEndIndex] = lines[switchEndIndex].TrimEnd() + nextLine;
						}
					}
				}
			}
			else
			{
				// When the end cannot be handled, the statement and every line from switchClose
				// through switchEndIndex are commented out. A following line starting with ')',
				// ',' or ';' is commented out too, and the conversion failure is reported.
				statement = CommentHelper.CommentOut(statement);
				for (int i = switchClose; i <= switchEndIndex; i++)
					lines[i] = CommentHelper.CommentOutLine(lines[i]);
				int endIndex;
				if (switchEndIndex + 1 < lines.Count)
				{
					int extraCurlyCloseCounter = ConversionHelper.NextCodeLineIndex(lines, switchEndIndex + 1);
					if (extraCurlyCloseCounter > -1)
					{
						string nextLine = lines[extraCurlyCloseCounter].TrimStart(); // line after switch expression close
						if (nextLine.StartsWith(')') || nextLine.StartsWith(",") || nextLine.StartsWith(';'))
						{
							endIndex = extraCurlyCloseCounter;
							lines[extraCurlyCloseCounter] = CommentHelper.CommentOutLine(lines[extraCurlyCloseCounter]);
						}
						else
							endIndex = switchEndIndex;
					}
					else
						endIndex = switchEndIndex;
				}
				else
					endIndex = switchEndIndex;
				// Inside a case, a lone ';' with the commented line's indentation is inserted
				// after the last commented line. That moves every later line index up by one.
				if (CaseHelper.IsInsideCase(lines, lineIndex) && CodeString.StartsWith(lines[endIndex], CommentHelper.LineCommentPrefix)) // still in case and need to enter statement after
					lines.Insert(endIndex + 1, StringHelper.GetIndentation(lines[endIndex].Substring(CommentHelper.LineCommentPrefix.Length)) + ';');
				ErrorReporter.Report(ConversionErrorMessages.SwitchExpressionNotConverted);
			}
			return true;
		}
		return false;
	}
}
