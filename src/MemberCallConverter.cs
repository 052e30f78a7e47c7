/*
 * Rewrites C# member calls in a single statement string into Java by editing the text in place,
 * with every method taking the statement by ref. The first Convert checks the text at
 * variableNameIndex, just after a receiver expression, against a fixed sequence of string-member
 * patterns and usually stops at the first match; otherwise it falls through to
 * GeneralMemberConverter.Convert. ConvertStringMethodCalls and ConvertPropertiesToMethods scan a
 * whole statement, find the receiver operand before each match, and pass it back into Convert. The
 * second Convert overload and ConvertCommonMembers handle collection members such as ToArray,
 * Count, Add and Remove. Receiver and member indexes are passed by ref so callers stay aligned
 * after edits change the text length.
 */
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// typeString is the receiver text starting at startIndexOfTypeString, and variableNameIndex is
	/// the character just after it, where a member access such as '.Trim(' is expected. Checks run
	/// in a fixed order and most of them return on a match, so earlier patterns take priority over
	/// later ones. When a match rewrites the receiver into a helper-class call, both indexes are
	/// moved to the receiver's new position.
	/// </summary>
	public static void Convert(ref string stm, string typeString, ref int startIndexOfTypeString, ref int variableNameIndex)
	{
		// Every PosIsAt test in this block needs variableNameIndex inside the string. When it is
		// at or past the end, only the guarded checks further down are tried, followed by the
		// equality comparison and the general conversion.
		if (variableNameIndex < stm.Length)
		{
			// StartsWith takes the statement by ref together with a C# and a Java spelling, so a
			// match both tests and rewrites. Each invariant-culture spelling, whether fully
			// qualified, short CultureInfo or the *Invariant() method, maps to the same Java call
			// with Locale.ROOT. MethodInvocation is then run on the result as a System.String
			// call.
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToUpperInvariant()", "toUpperCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToUpper(System.Globalization.CultureInfo.InvariantCulture)", "toUpperCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToUpper(CultureInfo.InvariantCulture)", "toUpperCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToLowerInvariant()", "toLowerCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToLower(System.Globalization.CultureInfo.InvariantCulture)", "toLowerCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "ToLower(CultureInfo.InvariantCulture)", "toLowerCase(java.util.Locale.ROOT)"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			// CompareTo is not translated. A warning is recorded and the method returns without
			// reaching the general converter.
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".CompareTo", false, true))
			{
				ConversionIssueCollector.RecordIssue(WarningMessages.StringCompareNotConverted);
				return;
			}
			// With one argument only the name is lowercased; the +1 skips the dot. With two
			// arguments and an OrdinalIgnoreCase comparison, everything from the name to the
			// closing parenthesis is replaced. For example, 'a.Equals(b,
			// StringComparison.OrdinalIgnoreCase)' with variableNameIndex 1 and endParenIndex 46
			// replaces 45 characters from index 2 and gives 'a.equalsIgnoreCase(b)'. This block
			// has no return, so the later checks run on the edited text.
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".Equals(", false, true))
			{
				int parenIndex = stm.IndexOf('(', variableNameIndex);
				int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
				if (endParenIndex > -1)
				{
					string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
					if (parenString.Length > 0)
					{
						List<string> ParameterList = StringUtil.StrToAryDelimit(parenString, ',', false);
						if (ParameterList.Count == 1)
						{
							stm = TextEdit.ReplacePhrase(stm, variableNameIndex + 1, "Equals".Length, "equals");
						}
						else if (ParameterList.Count == 2)
						{
							string secondParam = ParameterList[1].Trim();
							if (secondParam == "StringComparison.OrdinalIgnoreCase" || secondParam == "System.StringComparison.OrdinalIgnoreCase")
							{
								stm = TextEdit.ReplacePhrase(stm, variableNameIndex + 1, endParenIndex - variableNameIndex, "equalsIgnoreCase(" + ParameterList[0].Trim() + ")");
							}
						}
					}
				}
			}
			// Java getChars takes a start and an end index where C# CopyTo takes a start and a
			// count, so the end is built as start plus count. For example, 's.CopyTo(2, buf, 0,
			// 5)' with two int-typed arguments is folded by EvaluateExpression to '.getChars(2, 7,
			// buf, 0)'. Otherwise the sum is written as the text 'a + b'.
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".CopyTo(", false, true))
			{
				int parenIndex = stm.IndexOf('(', variableNameIndex);
				int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
				if (endParenIndex > -1)
				{
					string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
					if (parenString.Length > 0)
					{
						List<string> ParameterList = StringUtil.StrToAryDelimit(parenString, ',', false);
						if (ParameterList.Count == 4)
						{
							string param1 = ParameterList[0].Trim();
							string param4 = ParameterList[3].Trim();
							string offset;
							if (ExpressionTypes.TryGetType(param1, out PrimitiveKind param1Type) && param1Type == PrimitiveKind.Int && ExpressionTypes.TryGetType(param4, out PrimitiveKind param4Type) && param4Type == PrimitiveKind.Int)
							{
								int sum = ExpressionTypes.EvaluateExpression(param1) + ExpressionTypes.EvaluateExpression(param4);
								offset = sum.ToString();
							}
							else
							{
								// The second and third C# arguments are passed on unchanged as the
								// Java destination and destination index.
								offset = param1 + " + " + param4;
							}
							string arrayAndSourceIndex = ParameterList[1].Trim();
							string arrayLength = ParameterList[2].Trim();
							string paramString = param1 + ", " + offset + ", " + arrayAndSourceIndex + ", " + arrayLength;
							// The replacement starts at the dot and covers the text through the
							// closing parenthesis.
							stm = TextEdit.ReplacePhrase(stm, variableNameIndex, endParenIndex - variableNameIndex + 1, ".getChars(" + paramString + ")");
							return;
						}
					}
				}
			}
			// An OrdinalIgnoreCase comparison is emulated by uppercasing both the receiver and the
			// argument. Any other argument list only has the name lowercased. No return follows,
			// so later checks still run.
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".Contains(", false, true))
			{
				int parenIndex = stm.IndexOf('(', variableNameIndex);
				int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
				if (endParenIndex > -1)
				{
					string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
					if (parenString.Length > 0)
					{
						List<string> ParameterList = StringUtil.StrToAryDelimit(parenString, ',', false);
						if (ParameterList.Count == 2 && (ParameterList[1].Trim() == "StringComparison.OrdinalIgnoreCase" || ParameterList[1].Trim() == "System.StringComparison.OrdinalIgnoreCase"))
						{
							stm = TextEdit.ReplacePhrase(stm, variableNameIndex + 1, endParenIndex - variableNameIndex, "toUpperCase().contains(" + ParameterList[0].Trim() + ".toUpperCase())");
						}
						else
						{
							stm = TextEdit.ReplacePhrase(stm, variableNameIndex + 1, "Contains".Length, "contains");
						}
					}
				}
			}
			// Replace and Insert are renamed and then passed to MethodInvocation as String calls.
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Replace", "replace"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Insert", "insert"))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			// Parameterless Trim must be caught here, before the '.Trim(' test below, so it is not
			// sent to the helper class.
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".Trim()", false, true) || StringUtil.PosIsAt(stm, variableNameIndex, ".trim()", false, true))
			{
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndex);
				return;
			}
			// A non-empty trimType sends the call to the StringHelper class. TrimStart() and
			// TrimEnd() become stripLeading and stripTrailing in place and leave trimType empty,
			// so they fall through to the checks after this block.
			string trimType = "";
			bool trimParam = false;
			if (StringUtil.PosIsAt(stm, variableNameIndex, ".Trim(", false, true) || StringUtil.PosIsAt(stm, variableNameIndex, ".trim(", false, true))
			{
				trimType = "trim";
				trimParam = true;
			}
			else if (StringUtil.PosIsAt(stm, variableNameIndex, ".TrimStart()", false, true))
			{
				stm = TextEdit.ReplacePhrase(stm, variableNameIndex, ".TrimStart".Length, ".stripLeading");
			}
			else if (StringUtil.PosIsAt(stm, variableNameIndex, ".TrimStart(", false, true))
			{
				trimType = "trimStart";
				trimParam = true;
			}
			else if (StringUtil.PosIsAt(stm, variableNameIndex, ".TrimEnd()", false, true))
			{
				stm = TextEdit.ReplacePhrase(stm, variableNameIndex, ".TrimEnd".Length, ".stripTrailing");
			}
			else if (StringUtil.PosIsAt(stm, variableNameIndex, ".TrimEnd(", false, true))
			{
				trimType = "trimEnd";
				trimParam = true;
			}
			if (trimType.Length > 0)
			{
				int parenIndex = stm.IndexOf('(', variableNameIndex);
				int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
				if (endParenIndex != -1)
				{
					// The helper import is registered before the statement is rewritten to use the
					// helper's package-qualified name.
					Imports.AddImport(DotNetClass.StringHelper);
					if (trimParam)
					{
						string replacementParam = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
						// The whole span from the receiver to the closing parenthesis becomes a
						// static helper call with the receiver as its first argument. For example,
						// 's.TrimEnd(x)' becomes '<helper>.trimEnd(s, x)'.
						stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + "." + trimType + "(" + typeString + ", " + replacementParam + ")");
					}
					else
					{
						stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + "." + trimType + "(" + typeString + ")");
					}
					// MethodInvocation is given a temporary index just after the helper class
					// name, so the caller's variableNameIndex is not changed by that call.
					int variableNameIndexTemp = startIndexOfTypeString + DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified.Length;
					MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndexTemp);
					// The receiver now sits inside the helper's argument list, so WordPosOf
					// searches from the old start to find it, and variableNameIndex is set to the
					// character just after it.
					startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
					variableNameIndex = startIndexOfTypeString + typeString.Length;
				}
				// The method returns here whether or not a closing parenthesis was found.
				return;
			}
		}
		// PadLeft, PadRight and Remove follow the same helper-call pattern as Trim. IndexOfAny and
		// LastIndexOfAny skip the MethodInvocation step.
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".PadLeft(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				Imports.AddImport(DotNetClass.StringHelper);
				string replacementParam = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".padLeft(" + typeString + ", " + replacementParam + ")");
				int variableNameIndexTemp = startIndexOfTypeString + DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified.Length;
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndexTemp);
				startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
				variableNameIndex = startIndexOfTypeString + typeString.Length;
			}
			return;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".PadRight(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string replacementParam = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				Imports.AddImport(DotNetClass.StringHelper);
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".padRight(" + typeString + ", " + replacementParam + ")");
				int variableNameIndexTemp = startIndexOfTypeString + DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified.Length;
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndexTemp);
				startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
				variableNameIndex = startIndexOfTypeString + typeString.Length;
			}
			return;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".IndexOfAny(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				Imports.AddImport(DotNetClass.StringHelper);
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".indexOfAny(" + typeString + ", " + parenString + ")");
				startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
				variableNameIndex = startIndexOfTypeString + typeString.Length;
			}
			return;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".LastIndexOfAny(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				Imports.AddImport(DotNetClass.StringHelper);
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".lastIndexOfAny(" + typeString + ", " + parenString + ")");
				startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
				variableNameIndex = startIndexOfTypeString + typeString.Length;
			}
			return;
		}
		// Only three-argument calls are rewritten; other argument counts are left as written, and
		// the method still returns. The ignore-case comparison is tested before plain Ordinal. For
		// example, 's.LastIndexOf(t, 4, StringComparison.OrdinalIgnoreCase)' becomes
		// 's.toUpperCase().lastIndexOf(t.toUpperCase(), 4)'.
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".LastIndexOf(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string parenString = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				if (parenString.Length > 0)
				{
					List<string> ParameterList = StringUtil.StrToAryDelimit(parenString, ',', false);
					if (ParameterList.Count == 3)
					{
						if (TextEdit.ContainsWord(ParameterList[2], "StringComparison.OrdinalIgnoreCase"))
						{
							stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, typeString + ".toUpperCase().lastIndexOf(" + ParameterList[0].Trim() + ".toUpperCase(), " + ParameterList[1].Trim() + ")");
							return;
						}
						if (TextEdit.ContainsWord(ParameterList[2], "StringComparison.Ordinal"))
						{
							stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, typeString + ".lastIndexOf(" + ParameterList[0].Trim() + ", " + ParameterList[1].Trim() + ")");
							return;
						}
						// Any other third argument is handed, with the full original argument
						// text, to the helper's lastIndexOf.
						Imports.AddImport(DotNetClass.StringHelper);
						stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".lastIndexOf(" + typeString + ", " + parenString + ")");
						startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
						variableNameIndex = startIndexOfTypeString + typeString.Length;
					}
				}
			}
			return;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Remove(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string replacementParam = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				Imports.AddImport(DotNetClass.StringHelper);
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".remove(" + typeString + ", " + replacementParam + ")");
				int variableNameIndexTemp = startIndexOfTypeString + DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified.Length;
				MethodInvocation(ref stm, "System.String", ref startIndexOfTypeString, ref variableNameIndexTemp);
				startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
				variableNameIndex = startIndexOfTypeString + typeString.Length;
			}
			return;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Length", false, true))
		{
			// The Length property becomes length(); setLength is passed as the setter name.
			MemberRenamer.ConvertPropertiesToMethods(ref stm, "Length", "setLength", "length", variableNameIndex + 1);
			return;
		}
		else if (ConvertEqualityComparison(ref stm, typeString, PrimitiveKind.String, false, ref startIndexOfTypeString, ref variableNameIndex))
		{
			return;
		}
		// This fallback runs when no string-specific pattern and no equality comparison matched.
		GeneralMemberConverter.Convert(ref stm, variableNameIndex);
	}
	/// <summary>
	/// Only a parameterless Dispose is renamed. The parentheses stay in place because just the
	/// '.Dispose' part is replaced.
	/// </summary>
	public static void DisposeMethodToClose(ref string stm, int variableNameIndex)
	{
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Dispose()", false, true))
		{
			stm = TextEdit.ReplacePhrase(stm, variableNameIndex, ".Dispose".Length, ".close");
		}
	}
	/// <summary>
	/// Each listed name that starts a word and is followed by '(' is treated as a call whose result
	/// may carry a further member. For 'x.M(a).Trim()', strToConvert is 'x.M(a)', and Convert
	/// checks the text at the position after the closing parenthesis, here '.Trim()'.
	/// </summary>
	private static void ConvertStringMethodCalls(ref string stm)
	{
		foreach (string item in KnownMembers.SpecialStringArrayMethods)
		{
			int searchIndex = -1;
			while ((searchIndex = StringUtil.PosOf(stm, item, searchIndex + 1, false)) > -1)
			{
				// Cancellation is checked on every match, and returning leaves the statement
				// partly converted.
				if (AppCore.IsCancelled)
				{return;}
				if (CharTests.IsWordStart(stm, searchIndex) && StringUtil.NextCharAt(stm, searchIndex + item.Length) == '(')
				{
					int parenIndex = stm.IndexOf('(', searchIndex);
					int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
					// An unbalanced parenthesis ends the whole method, not just this name's loop.
					if (endParenIndex == -1)
					{return;}
					// The special-array list skips calls with empty argument lists; the second
					// list below does not.
					if (Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex).Length == 0)
						{continue;}
					int startIndex = endParenIndex + 1;
					// The receiver is read backwards from the character before the matched name.
					string typeString = Identifiers.GetPrecedingQualifiedIdentifier(stm, searchIndex - 1, IdentifierOptions.None).Trim();
					int startIndexOfTypeString = TextEdit.GetStartIndexOfPrecedingOperand(stm, typeString, searchIndex);
					string strToConvert = stm.Substring(startIndexOfTypeString, startIndex - startIndexOfTypeString);
					Convert(ref stm, strToConvert, ref startIndexOfTypeString, ref startIndex);
				}
			}
		}
		foreach (string item in KnownMembers.StringMethods)
		{
			int searchIndex = -1;
			while ((searchIndex = StringUtil.PosOf(stm, item, searchIndex + 1, false)) > -1)
			{
				if (AppCore.IsCancelled)
				{return;}
				if (CharTests.IsWordStart(stm, searchIndex) && StringUtil.NextCharAt(stm, searchIndex + item.Length) == '(')
				{
					int parenIndex = stm.IndexOf('(', searchIndex);
					int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
					if (endParenIndex == -1){
						return;
					}
					int startIndex = endParenIndex + 1;
					string typeString = Identifiers.GetPrecedingQualifiedIdentifier(stm, searchIndex - 1, IdentifierOptions.None).Trim();
					// Receivers written as a char type name are skipped, so static Char calls are
					// not treated as string members.
					if (typeString != "char" && typeString != "System.Char" && typeString != "Char")
					{
						int startIndexOfTypeString = TextEdit.GetStartIndexOfPrecedingOperand(stm, typeString, searchIndex);
						string strToConvert = stm.Substring(startIndexOfTypeString, startIndex - startIndexOfTypeString);
						Convert(ref stm, strToConvert, ref startIndexOfTypeString, ref startIndex);
					}
				}
			}
		}
	}
	/// <summary>
	/// Maps an exact .NET encoding expression, in qualified or short form, to a Java
	/// StandardCharsets constant. Any other text returns an empty string. Encoding.Unicode maps to
	/// UTF_16LE because the .NET Unicode encoding is little-endian UTF-16.
	/// </summary>
	public static string Copyright_LorriVik_g1241(string EncodingTypeString)
	{
		switch (EncodingTypeString)
		{
			case "System.Text.Encoding.UTF8":
			case "Encoding.UTF8":
				return "java.nio.charset.StandardCharsets.UTF_8";
			case "System.Text.Encoding.ASCII":
			case "Encoding.ASCII":
				return "java.nio.charset.StandardCharsets.US_ASCII";
			case "Encoding.BigEndianUnicode":
			case "System.Text.Encoding.BigEndianUnicode":
				return "java.nio.charset.StandardCharsets.UTF_16BE";
			case "System.Text.Encoding.Unicode":
			case "Encoding.Unicode":
				return "java.nio.charset.StandardCharsets.UTF_16LE";
			default:
				return "";
		}
	}
	/// <summary>
	/// For each key of _getBytesCallsByCharset and each name in its list, a call 'name(arg)' with
	/// exactly one string-typed argument becomes 'arg.getBytes(key)'. Calls whose argument is not
	/// string-typed, or that take more than one argument, are left unchanged.
	/// </summary>
	private static void ReplaceCommonEncodingFunctionCalls(ref string stm)
	{
		foreach (string encodingType in _getBytesCallsByCharset.Keys)
		{
			foreach (string methodName in _getBytesCallsByCharset[encodingType])
			{
				int searchIndex = -1;
				// The search text includes '(' so only call sites match. After an edit the search
				// resumes at the next character.
				while ((searchIndex = StringUtil.WordPosOf(stm, methodName + "(", searchIndex + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
					{return;}
					int parenIndex = stm.IndexOf('(', searchIndex + methodName.Length);
					int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
					if (endParenIndex == -1)
					{
						// An unbalanced call stops only this method name; the remaining names are
						// still processed.
						break;
					}
					string param = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
					if (param.Length > 0)
					{
						List<string> parameters = StringUtil.StrToAryDelimit(param, ',', false);
						if (parameters.Count == 1)
						{
							string typeString = param;
							if (KnownMembers.IsStringType(typeString))
							{
								// The argument is wrapped in parentheses when needed so that
								// '.getBytes' binds to the whole expression.
								if (Identifiers.NeedsParentheses(typeString))
								{
									typeString = "(" + typeString + ")";
								}
								stm = TextEdit.ReplacePhrase(stm, searchIndex, endParenIndex - searchIndex + 1, typeString + ".getBytes(" + encodingType + ")");
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Runs several whole-statement passes in order: AsReadOnly to unmodifiableList,
	/// MemberwiseClone to clone, members on string literals, Length on (String) casts, encoding
	/// calls, GetEnumerator, Keys, and Value on casts to nullable primitives.
	/// </summary>
	public static void ConvertPropertiesToMethods(ref string stm)
	{
		int searchIndex = -1;
		while ((searchIndex = StringUtil.PosOf(stm, ".AsReadOnly()", searchIndex + 1, true)) > -1)
		{
			// If no identifier precedes the match, nothing is rewritten and the search moves on
			// one character.
			string strToConvert = Identifiers.GetPrecedingQualifiedIdentifier(stm, searchIndex, IdentifierOptions.None);
			if (strToConvert.Length > 0)
			{
				int startIndexOfTypeString = TextEdit.GetStartIndexOfPrecedingOperand(stm, strToConvert, searchIndex);
				// The first ')' after the match closes the empty argument list of AsReadOnly.
				int endParenIndex = stm.IndexOf(')', searchIndex);
				// An operand that contains operators is wrapped in parentheses so the whole
				// expression becomes the argument of unmodifiableList.
				if (Identifiers.ContainsOperator(strToConvert))
				{
					strToConvert = Identifiers.SurroundWithParens(strToConvert);
				}
				stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, "java.util.Collections.unmodifiableList(" + strToConvert + ")");
			}
		}
		//MemberwiseClone
		if (TextEdit.IndexOfWord(stm, "MemberwiseClone") > -1 && !ConverterOptions.FunctionSynonyms.HasCustomImplementation("MemberwiseClone"))
		{
			stm = StringUtil.PosReplace(stm, "MemberwiseClone()", "clone()", true, true);
			stm = StringUtil.PosReplace(stm, "this.MemberwiseClone()", "this.clone()", true, true);
		}
		//ToString on StringLiteral
		int nextQuote = -1;
		// The receiver is chosen for each literal in one of two ways. If a '.' follows the
		// literal, the literal itself is the receiver. If the literal is part of a '+'
		// concatenation inside parentheses that are not an argument list, the whole parenthesized
		// group is the receiver, and a '.' after its closing parenthesis is the member access.
		while ((nextQuote = StringUtil.PosOf(stm, "\"", nextQuote + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{return;}
			int closingQuote = StringUtil.ClosingDubQuoteIndex(stm, nextQuote);
			// An unterminated literal ends the pass.
			if (closingQuote == -1)
			{return;}
			if (closingQuote + 1 < stm.Length)
			{
				int postStringLiteral = -1;
				string replacementStr = "";
				int replaceIndex = -1;
				if (stm[closingQuote + 1] == '.')
				{
					postStringLiteral = closingQuote + 1;
					replacementStr = stm.Substring(nextQuote, 1 + closingQuote - nextQuote);
					replaceIndex = nextQuote;
				}
				else if (StringUtil.NextCharAt(stm, closingQuote + 1) == '+' || (nextQuote > 0 && StringUtil.PrevCharAt(stm, nextQuote - 1) == '+'))
				{
					if (Parentheses.IsSubstringInParentheses(stm, nextQuote, BracketType.Round))
					{
						int startParenIndex = Parentheses.GetStartParenthesesIndex(stm, nextQuote, BracketType.Round);
						// An identifier character before the opening parenthesis marks a call's
						// argument list, so only the literal itself is used.
						if (startParenIndex > 0 && CharTests.IsIdentifierChar(StringUtil.PrevCharAt(stm, startParenIndex - 1)))
						{
							replacementStr = stm.Substring(nextQuote, 1 + closingQuote - nextQuote);
							replaceIndex = nextQuote;
						}
						else
						{
							int parenLast = Parentheses.GetEndParenthesesIndex(stm, startParenIndex);
							if (parenLast > -1 && parenLast + 1 < stm.Length)
							{
								if (stm[parenLast + 1] == '.')
								{
									postStringLiteral = parenLast + 1;
								}
								replacementStr = stm.Substring(startParenIndex, 1 + parenLast - startParenIndex);
								replaceIndex = startParenIndex;
							}
						}
					}
					else
					{
						replacementStr = stm.Substring(nextQuote, 1 + closingQuote - nextQuote);
						replaceIndex = nextQuote;
					}
				}
				if (replacementStr.Length > 0)
				{
					if (postStringLiteral > -1)
					{
						// Calling ToString on a string is dropped, since it returns the same
						// string.
						if (StringUtil.PosIsAt(stm, postStringLiteral, ".ToString()", false, true) || StringUtil.PosIsAt(stm, postStringLiteral, ".toString()", false, true))
						{
							stm = stm.Remove(postStringLiteral, ".ToString()".Length);
							continue;
						}
					}
					// The receiver is temporarily replaced by a placeholder identifier so Convert
					// sees a simple operand. Convert then runs with replaceIndex as the receiver
					// start, and the placeholder is swapped back for the original text afterwards.
					stm = TextEdit.ReplacePhrase(stm, replaceIndex, replacementStr.Length, "uniquetempvar");
					int startIndexOfTypeString = replaceIndex + "uniquetempvar".Length;
					Convert(ref stm, "uniquetempvar", ref replaceIndex, ref startIndexOfTypeString);
					stm = StringUtil.PosReplace(stm, "uniquetempvar", replacementStr, true, true);
				}
			}
			// Jumping to the closing quote keeps the next search from starting inside this
			// literal.
			nextQuote = closingQuote;
		}
		//convert .Length on strings cast in parentheses
		int lengthIndex = -1;
		// For example, '((String)o).Length' becomes '((String)o).length()'. The +2 skips the ')'
		// and the '.'.
		while ((lengthIndex = StringUtil.PosOf(stm, ").Length", lengthIndex + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{return;}
			int parenIndex = Parentheses.FindStartParenthesesIndex(stm, lengthIndex);
			if (parenIndex > -1 && TextEdit.ContainsPhrase(Parentheses.GetSubstringInParentheses(stm, parenIndex), "(String)"))
			{
				stm = TextEdit.ReplacePhrase(stm, lengthIndex + 2, "Length".Length, "length()");
			}
		}
		ReplaceCommonEncodingFunctionCalls(ref stm);
		stm = StringUtil.PosReplaceText(stm, ".GetEnumerator()", ".iterator()", true, true);
		MemberRenamer.ConvertProperty(ref stm, "<any>", "Keys", "", "keySet", true);
		//convert .Value on nullable wrapper types
		int valueIndex = -1;
		// Removes '.Value' after a cast to a nullable primitive. For example,
		// '((System.Nullable<int>)x).Value' becomes '(System.Nullable<int>)x'. The later text is
		// removed first so that parenIndex still points at the outer '(' when it is removed.
		while ((valueIndex = StringUtil.PosOf(stm, ").Value", valueIndex + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{return;}
			int parenIndex = Parentheses.FindStartParenthesesIndex(stm, valueIndex);
			if (parenIndex > -1)
			{
				string typeCastStr = Parentheses.GetSubstringInParentheses(stm, parenIndex);
				if (TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<"))
				{
					if (TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<boolean>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<byte>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<char>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<double>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<float>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<int>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<long>") || TextEdit.ContainsPhrase(typeCastStr, "(System.Nullable<short>"))
					{
						stm = stm.Remove(valueIndex, ").Value".Length);
						stm = stm.Remove(parenIndex, 1);
					}
				}
			}
		}
	}
	public static void CharCompare(ref string stm, int variableNameIndex, int startIndexOfType)
	{
		// The rename starts at startIndexOfType and passes 2 to ConvertPhrases; CompareTo below
		// passes 1.
		MemberRenamer.ConvertPhrases(ref stm, startIndexOfType, "Compare", "compare", 2);
	}
	public static void CompareTo(ref string stm, int variableNameIndex, int startIndexOfType)
	{
		MemberRenamer.ConvertPhrases(ref stm, startIndexOfType, "CompareTo", "compareTo", 1);
	}
	/// <summary>
	/// Returns true only when IsFormSpecifierLength accepts the string and the character at index 1
	/// is one of X, D, G, E or F, in either case.
	/// </summary>
	private static bool IsNumericFormatSpecifier(string str)
	{
		if (StringUtil.IsFormSpecifierLength(str))
		{
			switch (str[1])
			{
				case 'X':
				case 'x':
				case 'D':
				case 'd':
				case 'G':
				case 'g':
				case 'E':
				case 'e':
				case 'F':
				case 'f':
					return true;
			}
			return false;
		}
		return false;
	}
	public static void ReplaceNewMapEntry(ref string stm)
	{
		stm = StringUtil.PosReplace(stm, "new java.util.Map.Entry", "new KeyValuePair", true, true);
	}
	/// <summary>
	/// Returns true when an edit was made. SetEquals is tried first and everything else is
	/// delegated to ConvertCommonMembers.
	/// </summary>
	public static bool Convert(ref string stm, string typeString, ref int startIndexOfTypeString, ref int variableNameIndex, string paramString)
	{
		if (MemberRenamer.ConvertPhrases(ref stm, variableNameIndex, "SetEquals", "equals", 1))
		{
			return true;
		}
		return ConvertCommonMembers(ref stm, typeString, ref startIndexOfTypeString, ref variableNameIndex, paramString);
	}
	/// <summary>
	/// paramString is the receiver's type text, from which the element type and the generic
	/// argument are read. Object methods are tried first, and false is returned if nothing matched.
	/// </summary>
	public static bool ConvertCommonMembers(ref string stm, string typeString, ref int startIndexOfTypeString, ref int variableNameIndex, string paramString)
	{
		if (ConvertObjectMethods(ref stm, typeString, ref startIndexOfTypeString, ref variableNameIndex))
		{
			return true;
		}
		if (variableNameIndex < stm.Length)
		{
			// parenIndex is the first '(' after the member position; only the ToArray branches use
			// it.
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			if (paramString.Length > 0)
			{
				if (StringUtil.PosIsAt(stm, variableNameIndex, ".ToArray()", false, true))
				{
					// Java's toArray cannot produce a primitive array, so a primitive element type
					// with a known helper class becomes 'Helper.toArray(receiver)'.
					string typeStr = VariableTypes.GetArrayTypeOfVariableType(paramString);
					if (KnownMembers.IsPrimitiveType(typeStr))
					{
						int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
						if (endParenIndex > -1)
						{
							string strToChange = Imports.ConvertProperType(typeStr, out DotNetClass dotNetClass);
							if (dotNetClass != DotNetClass.None)
							{
								stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, endParenIndex - startIndexOfTypeString + 1, strToChange + ".toArray(" + typeString + ")");
								Imports.AddImport(dotNetClass);
								startIndexOfTypeString = StringUtil.WordPosOf(stm, typeString, startIndexOfTypeString, true);
								variableNameIndex = startIndexOfTypeString + typeString.Length;
								return true;
							}
						}
					}
					// Any other element type gets a typed empty array argument. For example, with
					// a String element type, 'list.ToArray()' becomes 'list.toArray(new
					// String[0])'.
					stm = stm.Insert(parenIndex + 1, "new " + typeStr + "[0]");
					stm = TextEdit.ReplacePhrase(stm, variableNameIndex, ".ToArray".Length, ".toArray");
					return true;
				}
			}
			else
			{
				if (StringUtil.PosIsAt(stm, variableNameIndex, ".ToArray()", false, true))
				{
					// Without type information the array type defaults to Object.
					stm = stm.Insert(parenIndex + 1, "new Object[0]");
					stm = TextEdit.ReplacePhrase(stm, variableNameIndex, ".ToArray".Length, ".toArray");
					return true;
				}
				else if (StringUtil.PosIsAt(stm, variableNameIndex, ".ToArray(", false, true))
				{
					int rightParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
					if (rightParenIndex > -1)
					{
						string param = Parentheses.GetSubstringInParentheses(stm, parenIndex, rightParenIndex);
						// A single '.class' argument becomes a typed empty array, so
						// 'list.ToArray(Foo.class)' becomes 'list.toArray(new Foo[0])'.
						// LastIndexOf('.') cuts off the '.class' part.
						if (param.Length > 0 && StringUtil.StrToAryDelimit(param, ',', false).Count == 1 && TextEdit.ContainsWord(param, ".class"))
						{
							int classIndex = param.LastIndexOf('.');
							string param1 = param.Substring(0, classIndex);
							stm = TextEdit.ReplacePhrase(stm, variableNameIndex, 1 + rightParenIndex - variableNameIndex, ".toArray(new " + param1 + "[0])");
							return true;
						}
					}
				}
			}
		}
		if (MemberRenamer.ConvertPhrases(ref stm, variableNameIndex, "ToArray", "toArray", 0))
		{
			return true;
		}
		// The comparison forms are tested before the bare Count, which would otherwise turn 'Count
		// == 0' into 'size() == 0'. The != 0 and > 0 forms become '! receiver.isEmpty()', and both
		// indexes move forward by the two inserted characters.
		if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Count == 0", "isEmpty()"))
		{
			return true;
		}
		if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Count != 0", "isEmpty()") || MemberRenamer.StartsWith(ref stm, variableNameIndex, "Count > 0", "isEmpty()"))
		{
			stm = stm.Insert(startIndexOfTypeString, "! ");
			startIndexOfTypeString = startIndexOfTypeString + "! ".Length;
			variableNameIndex = variableNameIndex + "! ".Length;
			return true;
		}
		if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Count", "size()"))
		{
			return true;
		}
		if (MemberRenamer.ConvertPhrases(ref stm, variableNameIndex, "getCount", "size", 0))
		{
			return true;
		}
		if (MemberRenamer.StartsWith(ref stm, variableNameIndex, "Add", "add"))
		{
			// When the Add result is assigned with a plain '=' (not '==' or '!=', and not inside
			// parentheses), the call is moved to its own statement followed by the assignment of
			// 'receiver.size() - 1'. For example, '  int i = list.Add(x);' becomes 'list.add(x);'
			// on its own line after the leading whitespace, followed by '  int i = list.size() -
			// 1;'.
			if (startIndexOfTypeString > 2 && StringUtil.PrevCharAt(stm, startIndexOfTypeString - 1) == '=')
			{
				int lastAssignmentIndex = stm.LastIndexOf('=', startIndexOfTypeString);
				if (stm[lastAssignmentIndex - 1] != '=' && stm[lastAssignmentIndex - 1] != '!' && !Parentheses.IsSubstringInParentheses(stm, lastAssignmentIndex, BracketType.Round))
				{
					string beginningOfLine = stm.Substring(0, startIndexOfTypeString) + typeString + ".size() - 1";
					beginningOfLine += ";";
					stm = StringUtil.GetLeadingWhitespace(stm) + stm.Substring(startIndexOfTypeString) + "\r\n" + beginningOfLine;
				}
			}
			return true;
		}
		if (MemberRenamer.ConvertPhrases(ref stm, variableNameIndex, "Clear", "clear", 0))
		{
			return true;
		}
		if (MemberRenamer.ConvertPhrases(ref stm, variableNameIndex, "Contains", "contains", 1))
		{
			return true;
		}
		// For int, short or long type arguments, signed or unsigned, a single argument is cast to
		// the boxed type so that Java calls remove(Object) instead of remove(int index). The cast
		// is inserted after the name, so the later rename at variableNameIndex + 1 stays aligned.
		// This branch does not return true, so the Min and Max checks still run.
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Remove(", false, true))
		{
			int parenIndex = stm.IndexOf('(', variableNameIndex);
			int endParenIndex = Parentheses.GetEndParenthesesIndex(stm, parenIndex);
			if (endParenIndex > -1)
			{
				string param = Parentheses.GetSubstringInParentheses(stm, parenIndex, endParenIndex);
				if (param.Length > 0)
				{
					List<string> parameters = StringUtil.StrToAryDelimit(param, ',', false);
					if (parameters.Count == 1)
					{
						string anyTypeArg = TextEdit.GetAngleBracketedTypeArg(paramString);
						if (anyTypeArg == "<int>" || anyTypeArg == "<uint>")
						{
							stm = TextEdit.ReplacePhrase(stm, parenIndex + 1, endParenIndex - parenIndex - 1, "(Integer)" + param);
						}
						else if (anyTypeArg == "<short>" || anyTypeArg == "<ushort>")
						{
							stm = TextEdit.ReplacePhrase(stm, parenIndex + 1, endParenIndex - parenIndex - 1, "(Short)" + param);
						}
						else if (anyTypeArg == "<long>" || anyTypeArg == "<ulong>")
						{
							stm = TextEdit.ReplacePhrase(stm, parenIndex + 1, endParenIndex - parenIndex - 1, "(Long)" + param);
						}
						stm = TextEdit.ReplacePhrase(stm, variableNameIndex + 1, "Remove".Length, "remove");
					}
				}
			}
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Min()", false, true))
		{
			// The first ')' after the member closes the empty argument list, so the whole span
			// from the receiver through it becomes a Collections.min call; Max below works the
			// same way.
			int rightParenIndex = stm.IndexOf(')', variableNameIndex);
			stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, rightParenIndex - startIndexOfTypeString + 1, "java.util.Collections.min(" + typeString + ")");
			return true;
		}
		if (variableNameIndex < stm.Length && StringUtil.PosIsAt(stm, variableNameIndex, ".Max()", false, true))
		{
			int rightParenIndex = stm.IndexOf(')', variableNameIndex);
			stm = TextEdit.ReplacePhrase(stm, startIndexOfTypeString, rightParenIndex - startIndexOfTypeString + 1, "java.util.Collections.max(" + typeString + ")");
			return true;
		}
		return false;
	}
}
