using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
    /// <summary>
    /// Edits code in place, one key at a time. A cancellation leaves code holding every rewrite
    /// made up to that point.
    /// </summary>
    public static void ConvertStringSearchCalls(ref string code)
	{
		// Split calls get their arguments rewritten before any key of _stringMethodNames is
		// processed.
		ConvertSplitCalls(ref code);
		foreach (string key in _stringMethodNames.Keys)
		{
			// These five keys have their argument lists parsed and possibly rebuilt. Every other
			// key is only renamed, in the else branch below.
			if (key == "IndexOf" || key == "LastIndexOf" || key == "StartsWith" || key == "EndsWith" || key == "Equals")
			{
				int position = -1;
				// Rewrites begin at nameStart, just after the dot, so resuming the search at
				// position + 1 moves past this call's dot.
				while ((position = CodeTextSearch.IndexOfCode(code, "." + key + "(", position + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
						return;
					int nameStart = position + 1;
					int openParen = code.IndexOf('(', nameStart);
					// A call with no matching close parenthesis is left untouched, and the search
					// moves on.
					int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
					if (closeParen > -1)
					{
						string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
						if (arguments.Length > 0)
						{
							List<string> list = CodeTextSearch.SplitTopLevel(arguments, ',', false);
							if (list.Count > 1)
							{
								// A trailing Ordinal comparison is dropped before renaming. For
								// example, s.EndsWith(x, StringComparison.Ordinal) becomes
								// s.EndsWith(x). This is done whenever there are two or more
								// arguments, even if the receiver later proves not to be a string.
								if (list[list.Count - 1].Trim() == "StringComparison.Ordinal" || list[list.Count - 1].Trim() == "System.StringComparison.Ordinal")
								{
									string newValue = "";
									for (int i = 0; i < list.Count - 1; i++)
									{
										if (i > 0)
											newValue += ", ";
										newValue += list[i].Trim();
									}
									// After this rewrite, closeParen and list are updated to
									// match the shortened argument text.
									code = OrdinalText.ReplaceRange(code, openParen + 1, closeParen - openParen - 1, newValue);
									// Example: openParen = 10 and newValue "x" give closeParen =
									// 12, the new position of the closing parenthesis.
									closeParen = openParen + 1 + newValue.Length;
									list.RemoveAt(list.Count - 1);
								}
							}
							string caller = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(code, nameStart);
							if (caller.Length > 0)
							{
								bool isString = false;
								// A resolved type counts as a string only when the second and
								// third outputs are empty and its kind is String. If the type
								// cannot be resolved, the receiver is taken as a string unless
								// SymbolTable lists it as a user type.
								if (Copyright_LorriVik_g2286.TryGetExpressionType(caller, out string typeName, out string secondPart, out string thirdPart, false, false))
								{
									if (thirdPart.Length == 0 && secondPart.Length == 0)
										isString = Copyright_LorriVik_g2286.GetTypeKind(typeName) == PrimitiveKind.String;
								}
								else if (!SymbolTable.Current.IsUserType(caller))
								{
									isString = true;
								}
								if (isString)
								{
									if (key == "IndexOf")
									{
										// Turns a (value, start, count) call into (value, start,
										// start + count). For example, s.IndexOf("a", 2, 5)
										// becomes s.IndexOf("a", 2, 2 + 5), and any fourth
										// argument is kept after it.
										if (list.Count == 3 || list.Count == 4)
										{
											// The count is only rewritten when the third argument
											// passes IsIntegralExpression; otherwise the call is skipped
											// entirely.
											if (!Copyright_LorriVik_g2286.IsIntegralExpression(list[2].Trim()))
												continue;
											string newValue = list[0].Trim() + ", " + list[1].Trim() + ", " + list[1].Trim() + " + " + list[2].Trim();
											if (list.Count == 4)
												newValue = newValue + ", " + list[3].Trim();
											code = OrdinalText.ReplaceRange(code, openParen + 1, closeParen - openParen - 1, newValue);
											closeParen = openParen + 1 + newValue.Length;
											// list[2] now holds the end-index text, so an
											// OrdinalIgnoreCase rebuild below uses the rewritten
											// form.
											list[2] = list[1].Trim() + " + " + list[2].Trim();
										}
									}
									else if (key == "LastIndexOf")
									{
										// A LastIndexOf with a start and count that passes IsIntegralExpression
										// is left untouched, because the start-and-count form has
										// no direct counterpart.
										if ((list.Count == 3 || list.Count == 4) && Copyright_LorriVik_g2286.IsIntegralExpression(list[2].Trim()))
											continue;
									}
									// For a trailing OrdinalIgnoreCase, both sides are upper-cased
									// and the comparison argument is dropped. For example,
									// s.StartsWith(x, StringComparison.OrdinalIgnoreCase) becomes
									// s.toUpperCase().M(x.toUpperCase()), where M is the name
									// mapped for the key.
									if (list[list.Count - 1].Trim() == "StringComparison.OrdinalIgnoreCase" || list[list.Count - 1].Trim() == "System.StringComparison.OrdinalIgnoreCase")
									{
										string upperArguments = list[0].Trim() + ".toUpperCase()";
										for (int i = 1; i < list.Count - 1; i++)
										{
											upperArguments += ", ";
											upperArguments += list[i].Trim();
										}
										// Replaces 1 + closeParen - nameStart characters, from the
										// method name through the closing parenthesis, so the
										// whole argument list is rebuilt.
										code = OrdinalText.ReplaceRange(code, nameStart, 1 + closeParen - nameStart, "toUpperCase()." + _stringMethodNames[key] + "(" + upperArguments + ")");
									}
									else
									{
										// Only the method name changes here. The arguments,
										// already adjusted above, stay as they are.
										code = OrdinalText.ReplaceRange(code, nameStart, key.Length, _stringMethodNames[key]);
									}
								}
							}
						}
					}
				}
			}
			else
			{
				int position = -1;
				// No opening parenthesis is required, so both method calls and property reads with
				// this name are found.
				while ((position = CodeTextSearch.IndexOfCode(code, "." + key, position + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
						return;
					// ".ToLower" also starts ".ToLowerInvariant"; only the whole name is renamed here.
					if (!CodeTextSearch.MatchesAt(code, position, "." + key, false, true))
						continue;
					int nameStart = position + 1;
					string caller = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(code, nameStart);
					if (caller.Length > 0)
					{
						if (Copyright_LorriVik_g2286.TryGetExpressionType(caller, out string typeName, out string secondPart, out string thirdPart, false, false))
						{
							if (secondPart.Length == 0 && thirdPart.Length == 0 && Copyright_LorriVik_g2286.GetTypeKind(typeName) == PrimitiveKind.String)
							{
								// Trim is always renamed to strip, whatever name
								// _stringMethodNames gives it.
								if (key == "Trim")
									code = OrdinalText.ReplaceRange(code, nameStart, key.Length, "strip");
								else
									code = OrdinalText.ReplaceRange(code, nameStart, key.Length, _stringMethodNames[key]);
							}
						}
						else if (!SymbolTable.Current.IsUserType(caller))
						{
							if (key == "Trim")
								code = OrdinalText.ReplaceRange(code, nameStart, key.Length, "strip");
							else
								code = OrdinalText.ReplaceRange(code, nameStart, key.Length, _stringMethodNames[key]);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites the arguments of .Split( calls in place. The method name itself is changed here
	/// only for the static Regex.Split form.
	/// </summary>
	private static void ConvertSplitCalls(ref string code)
	{
		// Shortening the qualified name lets the EndsWithAt test for "Regex" below catch both
		// spellings.
		code = CodeTextSearch.ReplaceWholeWord(code, "System.Text.RegularExpressions.Regex.Split", "Regex.Split", true, true);
		int position = -1;
		while ((position = CodeTextSearch.IndexOfCode(code, ".Split(", position + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			int openParen = code.IndexOf('(', position);
			int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
			if (closeParen > -1)
			{
				string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
				if (arguments.Length > 0)
				{
					string caller = IdentifierReader.ReadQualifiedNameEndingAt(code, position - 1);
					if (caller.Length > 0)
					{
						string typeName = Copyright_LorriVik_g2286.Copyright_LorriVik_g1911(caller, false);
						if (typeName.Length > 0 && (typeName == "Regex" || typeName == "System.Text.RegularExpressions.Regex"))
							continue;
					}
					List<string> list = CodeTextSearch.SplitTopLevel(arguments, ',', false);
					// A static Regex.Split(input, pattern) becomes input.split(pattern). Other
					// argument counts are left untouched.
					if (CodeTextSearch.EndsWithAt(code, position - 1, "Regex", false, true))
					{
						if (list.Count == 2)
						{
							int regexStart = OrdinalText.Copyright_LorriVik_g746(code, "Regex", position);
							string replacement = list[0].Trim() + ".split(" + list[1].Trim() + ")";
							code = OrdinalText.ReplaceRange(code, regexStart, 1 + closeParen - regexStart, replacement);
							// Example: input "line" (4 characters) shortens the text by one, so
							// nothing moves. Input "textValue" (9 characters) puts the new dot 4
							// characters later, and position follows it so the next search starts
							// past this call.
							if (list[0].Trim().Length > "Regex".Length)
								position += list[0].Trim().Length - "Regex".Length;
						}
					}
					else
					{
						string newValue = "";
						bool allCharLiterals = true;
						bool charArrayLiterals = false;
						// When every argument is a char literal, they are joined into one regex
						// character class. For example, s.Split(',', ';') gets the arguments
						// "[,;]", -1.
						string charClass = "\"[";
						for (int i = 0; i < list.Count; i++)
						{
							string argument = list[i].Trim();
							if (!argument.StartsWith('\'') || !argument.EndsWith('\''))
							{
								allCharLiterals = false;
								break;
							}
							string literal = argument.Substring(1, argument.Length - 2);
							charClass += EscapeClassLiteral(literal);
						}
						if (allCharLiterals)
						{
							charClass += "]\"";
							newValue = charClass;
						}
						else if (list.Count == 1 || list.Count == 2 && Copyright_LorriVik_g2286.IsIntegralExpression(list[1].Trim()))
						{
							// Handles a lone separator, or a separator plus a count that passes
							// IsIntegralExpression. A "(char)" cast is stripped, and string-valued
							// forms are kept as they are. Anything else is wrapped in
							// String.valueOf, so that the quoting step below receives text.
							string separator = list[0].Trim();
							// This tests the whole argument text, not just the separator. If any
							// array element is not a char literal, the call is skipped. An empty
							// brace list leaves newValue empty, so nothing is replaced.
							if (OrdinalText.StartsWithOrdinal(arguments, "new char"))
							{
								int bracePosition = CodeTextSearch.IndexOfCode(separator, '{', 0);
								if (bracePosition > -1)
								{
									int braceEnd = BracketMatcher.IndexOfMatchingClose(separator, bracePosition);
									if (braceEnd > -1)
									{
										string elements = BracketMatcher.GetInnerText(separator, bracePosition, braceEnd);
										if (elements.Length > 0)
										{
											newValue = "\"[";
											charArrayLiterals = true;
											List<string> elementList = CodeTextSearch.SplitTopLevel(elements, ',', false);
											for (int j = 0; j < elementList.Count; j++)
											{
												string element = elementList[j].Trim();
												if (!element.StartsWith('\'') || !element.EndsWith('\''))
												{
													charArrayLiterals = false;
													break;
												}
												string elementLiteral = element.Substring(1, element.Length - 2);
												newValue += EscapeClassLiteral(elementLiteral);
											}
											if (!charArrayLiterals)
												continue;
											newValue += "]\"";
										}
									}
								}
							}
							else if (OrdinalText.EndsWithOrdinal(separator, ".ToCharArray()"))
							{
								// The class is assembled at run time from the quoted string that
								// ToCharArray was called on. Marking it as a class keeps the
								// quoting step below from wrapping it again.
								newValue = "\"[\" + java.util.regex.Pattern.quote(" + separator.Substring(0, separator.Length - ".ToCharArray()".Length) + ") + \"]\"";
								charArrayLiterals = true;
							}
							else if (OrdinalText.StartsWithOrdinal(separator, "(char)"))
								newValue = separator.Substring("(char)".Length);
							else if (OrdinalText.StartsWithOrdinal(separator, "Convert.ToChar(") || OrdinalText.StartsWithOrdinal(separator, "System.Convert.ToChar("))
							{
								int convertOpen = separator.IndexOf('(');
								int convertClose = BracketMatcher.IndexOfMatchingClose(separator, convertOpen);
								// The inner argument is used only when the ToChar call spans the
								// whole separator. Otherwise newValue stays empty and the call is
								// left unchanged.
								if (convertClose > -1 && convertClose == separator.Length - 1)
									newValue = BracketMatcher.GetInnerText(separator, convertOpen, convertClose);
							}
							else if (OrdinalText.StartsWithOrdinal(separator, "\""))
								newValue = separator;
							else if (OrdinalText.EndsWithOrdinal(separator, ".ToString()") || OrdinalText.EndsWithOrdinal(separator, ".toString()") || OrdinalText.EndsWithOrdinal(separator, ".Text") || OrdinalText.StartsWithOrdinal(separator, "new String") || separator == "null")
								newValue = separator;
							else
								newValue = "String.valueOf(" + separator + ")";
							// The count is appended here for class forms, because the quoting step
							// below appends it only for quoted forms.
							if (list.Count == 2 && charArrayLiterals)
								newValue = newValue + ", " + list[1].Trim();
						}
						if (newValue.Length > 0)
						{
							// Literal separators are quoted so their characters are not read as
							// regex syntax. For example, s.Split("ab") becomes
							// s.Split(java.util.regex.Pattern.quote("ab"), -1), and s.Split(sep,
							// 3) becomes
							// s.Split(java.util.regex.Pattern.quote(String.valueOf(sep)), 3).
							if (!allCharLiterals && !charArrayLiterals)
								newValue = "java.util.regex.Pattern.quote(" + newValue + ")" + (list.Count == 2 ? ", " + list[1].Trim() : "");
							// A negative limit makes Java's split keep trailing empty strings. It
							// is added only where no count argument was given.
							if (list.Count == 1 || allCharLiterals)
							{
								newValue += ", -1";
							}
							code = OrdinalText.ReplaceRange(code, openParen + 1, closeParen - openParen - 1, newValue);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The comparison rewrites are tried first. After them come the Add* calls and then the
	/// property reads, where end indexes the dot before the member.
	/// </summary>
	public static void ConvertDateMember(ref string line, string Copyright_LorriVik_p1, ref int start, ref int end)
	{
		if (ConvertEqualityComparison(ref line, Copyright_LorriVik_p1, PrimitiveKind.Date, false, ref start, ref end))
			return;
		if (ConvertRelationalComparison(ref line, Copyright_LorriVik_p1, PrimitiveKind.Date, start, end))
			return;
		// Nothing follows the receiver when end has reached the line's length, so no member
		// rewrite can apply.
		if (end < line.Length)
		{
			// The Add* methods are mapped only when ConvertDateTimeToLocalDateTime is set, since that is the only branch
			// that calls the plus* methods.
			if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
			{
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddDays", "plusDays", 1))
				{
					// Each Add* match passes the renamed call to MethodInvocation with
					// "System.DateTime" and then stops, so at most one Add* method is handled per
					// call.
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddHours", "plusHours", 1))
				{
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddMinutes", "plusMinutes", 1))
				{
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddMonths", "plusMonths", 1))
				{
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddSeconds", "plusSeconds", 1))
				{
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
				if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "AddYears", "plusYears", 1))
				{
					MethodInvocation(ref line, "System.DateTime", ref start, ref end);
					return;
				}
			}
			// Each test matches the whole member name, so ".Day" does not catch DayOfWeek or
			// DayOfYear. DayOfWeek is rewritten only under ConvertDateTimeToLocalDateTime.
			if (CodeTextSearch.MatchesAt(line, end, ".DayOfWeek", false, true))
			{
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "DayOfWeek", "getDayOfWeek()");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".DayOfYear", false, true))
			{
				// Helper-class rewrites replace 1 + (end + name length) - start characters, the
				// receiver through the member name. For example, with start = 0 and end = 4,
				// "date.Day" gives 1 + (4 + 3) - 0 = 8 characters, the whole expression.
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "DayOfYear", "getDayOfYear()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "DayOfYear".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.DAY_OF_YEAR, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Day", false, true))
			{
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Day", "getDayOfMonth()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Day".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.DAY_OF_MONTH, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Hour", false, true))
			{
				// The LocalDateTime and Calendar forms both read the hour of the day on a 24-hour
				// clock.
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Hour", "getHour()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Hour".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.HOUR_OF_DAY, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Millisecond", false, true))
			{
				// Millisecond is only rewritten through the helper class; under ConvertDateTimeToLocalDateTime it is left
				// as it is.
				if (!Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime && Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Millisecond".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.MILLISECOND, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Minute", false, true))
			{
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Minute", "getMinute()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Minute".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.MINUTE, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Month", false, true))
			{
				// getMonthValue returns 1 to 12.
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Month", "getMonthValue()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Month".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.MONTH, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Second", false, true))
			{
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Second", "getSecond()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Second".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.SECOND, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Year", false, true))
			{
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "Year", "getYear()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Year".Length) - start, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".datePart(java.util.Calendar.YEAR, " + Copyright_LorriVik_p1 + ")");
			}
			else if (CodeTextSearch.MatchesAt(line, end, ".Ticks", false, true))
			{
				// Ticks counts 100-nanosecond intervals since the start of the year 1, not
				// milliseconds since 1970.
				if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Ticks".Length) - start, "java.time.Duration.between(java.time.LocalDateTime.of(1, 1, 1, 0, 0), " + Copyright_LorriVik_p1 + ").dividedBy(100).toNanos()");
				else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
					line = OrdinalText.ReplaceRange(line, start, 1 + (end + "Ticks".Length) - start, "((" + Copyright_LorriVik_p1 + ".getTime() + java.util.TimeZone.getDefault().getOffset(" + Copyright_LorriVik_p1 + ".getTime())) * 10000L + 621355968000000000L)");
			}
		}
	}

	/// <summary>
	/// Tries the CompareTo rename, then an equality rewrite with PrimitiveKind.None, then a
	/// relational rewrite, stopping at the first that reports a change.
	/// </summary>
	public static void Copyright_LorriVik_g1236(ref string line, string Copyright_LorriVik_p1, ref int start, ref int end)
	{
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "CompareTo", "compareTo", 1))
			return;
		if (ConvertEqualityComparison(ref line, Copyright_LorriVik_p1, PrimitiveKind.None, false, ref start, ref end))
			return;
		ConvertRelationalComparison(ref line, Copyright_LorriVik_p1, PrimitiveKind.None, start, end);
	}

	/// <summary>
	/// Signal becomes countDown(). If there is no Signal call, a CurrentCount read becomes
	/// getCount().
	/// </summary>
	public static void ConvertCountDownLatchMember(ref string line, string Copyright_LorriVik_p1, ref int start, ref int end)
	{
		if (Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, end, "Signal", "countDown", 0))
			return;
		Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, end, "CurrentCount", "getCount()");
	}

	/// <summary>
	/// Escapes one char-literal body for use inside a regex character class that is written out as
	/// a Java string literal.
	/// </summary>
	private static string EscapeClassLiteral(string literal)
	{
		// '^' and '-' get two backslashes in the generated source, which makes a single regex
		// escape once the Java string is read.
		if (literal == "^" || literal == "-")
			return "\\\\" + literal;
		// A double quote, written with or without its C# escape, becomes an escaped quote so the
		// Java string literal stays closed.
		if (literal == "\"" || literal == "\\\"")
			return "\\\"";
		// Other escapes have their backslashes doubled. For example, the literal text \t becomes
		// \\t, which the Java string turns back into the regex escape \t.
		return literal.Replace("\\", "\\\\");
	}
}
