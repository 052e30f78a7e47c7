/*
 * Rewrites C# comparisons and Convert calls held in a source string into Java text, working
 * directly on character offsets. ConvertEqualityComparison handles == and != beside a variable
 * that occupies code from startIndex to endIndex, and ConvertRelationalComparison handles <, <=, >
 * and >=. ConvertMethodMapping scans for one Convert method and replaces each call with a renamed
 * call, a helper call or a cast. Every method edits code through ref, so offsets found before a
 * replacement are stale after it unless they are recomputed, as the equality method does for its
 * ref indices.
 */
using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// Tries the variable first as the left operand, with the operator after endIndex, then as the
	/// right operand, with the operator before startIndex. It returns true only after rewriting.
	/// For example, with x at [0,1) in "x == y" and the right operand y ending at 6, the span " ==
	/// y" becomes ".equals(y)", giving "x.equals(y)".
	/// </summary>
	public static bool ConvertEqualityComparison(ref string code, string variableName, PrimitiveKind variableType, bool isNullable, ref int startIndex, ref int endIndex)
	{
		bool isEqual, isNotEqual;
		
		if (endIndex < code.Length)
		{
			// Text ending in ')' just before the variable, as in a cast such as (int)x, means the
			// variable is not a standalone operand, so nothing is rewritten.
			if (code.Substring(0, startIndex).EndsWith(')'))
				return false;
			isEqual = CodeTextSearch.MatchesAt(code, endIndex, "==", true, true);
			if (isEqual)
				isNotEqual = false;
			else
				isNotEqual = CodeTextSearch.MatchesAt(code, endIndex, "!=", true, true);
			if (isEqual || isNotEqual)
			{
				// An operator character before the variable means the left side of the comparison
				// is more than the variable alone, so it is left unconverted.
				if (startIndex > 0)
				{
					char previousChar = CodeTextSearch.PreviousNonWhitespaceChar(code, startIndex - 1);
					if (_operatorChars.Contains(previousChar))
						return false;
				}
				
				int operatorIndex;
				if (isEqual)
					operatorIndex = OrdinalText.Copyright_LorriVik_g741(code, "==", endIndex);
				else
					operatorIndex = OrdinalText.Copyright_LorriVik_g741(code, "!=", endIndex);
				string rightOperand = ExpressionNavigator.GetOperandAfter(code, operatorIndex + 1, OperatorPrecedence.None).Trim();
				// The operand is trimmed, so its end is found by searching for its text from the
				// operator onward.
				int rightEnd = OrdinalText.Copyright_LorriVik_g741(code, rightOperand, operatorIndex) + rightOperand.Length;
				// Null checks are rewritten only for nullable variables mapped to Optional. "x ==
				// null" becomes "! x.isPresent()" from startIndex, while "x != null" keeps the
				// variable and replaces only the tail with ".isPresent()". Any other null
				// comparison returns false unchanged.
				if (rightOperand == "null")
				{
					if (isNullable)
					{
						// A primitive type stays a plain null check when wrapper types are
						// enabled, and Optional is used otherwise, provided the Optional option is
						// on.
						if (Options.CSharpToJavaOptions.ConvertNullableToOptional && (!Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes || ! CSharpToJavaLogic.JavaConversionRules.IsPrimitiveType(variableType)))
						{
							if (isEqual)
								code = OrdinalText.ReplaceRange(code, startIndex, rightEnd - startIndex, " ! " + variableName + ".isPresent()");
							else
								code = OrdinalText.ReplaceRange(code, endIndex, rightEnd - endIndex, ".isPresent()");
							return true;
						}
						return false;
					}
					else
						return false;
				}
				string replacement;
				if (variableType == PrimitiveKind.Decimal)
				{
					// Decimal values map to a type compared with compareTo, because equals would
					// also compare scale; a number compared with one is a BigDecimal as well.
					new ValueConverter("decimal", "", "").ConvertValue(ref rightOperand, "", false, false);
					// The result of compareTo is tested against zero, so "d != 1" ends as
					// "d.compareTo(...) != 0".
					if (isNotEqual)
						replacement = ".compareTo(" + rightOperand + ") != 0";
					else
						replacement = ".compareTo(" + rightOperand + ") == 0";
					code = OrdinalText.ReplaceRange(code, endIndex, rightEnd - endIndex, replacement);
				}
				else if (variableType == PrimitiveKind.String)
				{
					// The whole comparison is replaced so that a null on either side works. The
					// variable then sits inside the call, so its indices are found again by a
					// whole-word search from startIndex, which still reaches it after a "! "
					// prefix.
					replacement = "java.util.Objects.equals(" + variableName + ", " + rightOperand + ")";
					code = OrdinalText.ReplaceRange(code, startIndex, rightEnd - startIndex, replacement);
					if (isNotEqual)
						code = code.Insert(startIndex, "! ");
					startIndex = CodeTextSearch.IndexOfWholeWord(code, variableName, startIndex, true);
					endIndex = startIndex + variableName.Length;
				}
				else
				{
					replacement = ".equals(" + rightOperand + ")";
					code = OrdinalText.ReplaceRange(code, endIndex, rightEnd - endIndex, replacement);
					if (isNotEqual)
					{
						// For !=, "! " is put before the variable and both indices move by its two
						// characters.
						code = code.Insert(startIndex, "! ");
						startIndex += "! ".Length;
						endIndex += "! ".Length;
						// After the shift, startIndex - 3 is the character before '!'. If it is
						// not a space, one is added, so "(x != y)" ends as "( ! x.equals(y))".
						if (startIndex > 2 && code[startIndex - 3] != ' ')
						{
							code = code.Insert(startIndex - "! ".Length, " ");
							startIndex ++;
							endIndex ++;
						}
					}
				}
				return true;
			}
		}
		
		// This point is reached when no equality operator follows the variable. A following '.',
		// '(', '[' or '+' means the variable begins a member access, call, index or sum, so it is
		// not rewritten. '\0' stands for end of text.
		char nextChar;
		if (endIndex == code.Length)
			nextChar = '\0';
		else
			nextChar = CodeTextSearch.NextNonWhitespaceChar(code, endIndex);
		if (nextChar == '.' || nextChar == '(' || nextChar == '[' || nextChar == '+')
			return false;
		
		isEqual = false;
		isNotEqual = false;
		if (CodeTextSearch.EndsWithAt(code, startIndex - 1, "==", true, true))
			isEqual = true;
		else if (CodeTextSearch.EndsWithAt(code, startIndex - 1, "!=", true, true))
			isNotEqual = true;
		if (isEqual || isNotEqual)
		{
			int leftOperatorIndex;
			if (isEqual)
				leftOperatorIndex = OrdinalText.Copyright_LorriVik_g746(code, "==", startIndex);
			else
				leftOperatorIndex = OrdinalText.Copyright_LorriVik_g746(code, "!=", startIndex);
			// The left operand is read backwards from the operator. An empty result means no
			// rewrite and a false return.
			string leftOperand = ExpressionNavigator.Copyright_LorriVik_g2031(code, leftOperatorIndex, OperatorPrecedence.None).Trim();
			if (leftOperand.Length > 0)
			{
				int leftStart = OrdinalText.Copyright_LorriVik_g746(code, leftOperand, leftOperatorIndex);
				// Strings give "Objects.equals(a, s)", while other types make the variable the
				// receiver, so "a == s" becomes "s.equals(a)".
				if (variableType == PrimitiveKind.String)
				{
					string stringComparison = "java.util.Objects.equals(" + leftOperand + ", " + variableName + ")";
					code = OrdinalText.ReplaceRange(code, leftStart, endIndex - leftStart, stringComparison);
					startIndex = CodeTextSearch.IndexOfWholeWord(code, variableName, leftStart, true);
					endIndex = startIndex + variableName.Length;
				}
				else
				{
					string equalsCall = variableName + ".equals(" + leftOperand + ")";
					code = OrdinalText.ReplaceRange(code, leftStart, endIndex - leftStart, equalsCall);
					startIndex = CodeTextSearch.IndexOfWholeWord(code, variableName, leftStart, true);
					endIndex = startIndex + variableName.Length;
				}
				if (isNotEqual)
				{
					// "! " goes at leftStart, before the whole call. A space is added before it
					// when the preceding character is not one.
					code = code.Insert(leftStart, "! ");
					startIndex += "! ".Length;
					endIndex += "! ".Length;
					if (leftStart > 0 && code[leftStart - 1] != ' ')
					{
						code = code.Insert(leftStart, " ");
						startIndex ++;
						endIndex ++;
					}
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The indices are passed by value. The method returns true whenever a relational operator
	/// follows, even when a string operand or a null right side leaves the text unchanged.
	/// </summary>
	public static bool ConvertRelationalComparison(ref string code, string variableName, PrimitiveKind variableType, int startIndex, int endIndex)
	{
		if (endIndex < code.Length)
		{
			if (code.Substring(0, startIndex).EndsWith(')'))
				return false;
			string comparisonOperator = "";
			char nextChar = CodeTextSearch.NextNonWhitespaceChar(code, endIndex);
			if (nextChar == '<')
			{
				// "<<" is a shift, not a comparison.
				if (CodeTextSearch.MatchesAt(code, endIndex, "<<", true, true))
					return false;
				code = CodeTextSearch.Copyright_LorriVik_g2241(code, variableName + "<", variableName + " <", false, true);
				if (endIndex < code.Length && CodeTextSearch.MatchesAt(code, endIndex, "<=", true, true))
					comparisonOperator = "<=";
				else
					comparisonOperator = "<";
			}
			else if (nextChar == '>')
			{
				if (CodeTextSearch.MatchesAt(code, endIndex, ">>", true, true))
					return false;
				char previousChar;
				
				if (startIndex > 0)
					previousChar = CodeTextSearch.PreviousNonWhitespaceChar(code, startIndex - 1);
				else
					previousChar = '\0';
				// A '<' or ',' before the variable suggests a generic argument list, as in
				// Dictionary<K, V>, so the '>' is not treated as a comparison.
				if (previousChar != '<' && previousChar != ',')
				{
					code = CodeTextSearch.Copyright_LorriVik_g2241(code, variableName + ">", variableName + " >", false, true);
					if (endIndex < code.Length && CodeTextSearch.MatchesAt(code, endIndex, ">=", true, true))
						comparisonOperator = ">=";
					else
						comparisonOperator = ">";
				}
			}
			if (comparisonOperator.Length > 0)
			{
				if (startIndex > 0)
				{
					char precedingChar = CodeTextSearch.PreviousNonWhitespaceChar(code, startIndex - 1);
					if (_nonBracketOperatorChars.Contains(precedingChar))
						return false;
				}
				
				// This position assumes one space between the variable and the operator, and makes
				// sure a space follows the operator. In "x <5", index 3 holds '5', so a space is
				// added to give "x < 5". With operand "5", four characters from endIndex are then
				// replaced, giving "x.compareTo(5) < 0".
				int afterOperatorIndex = endIndex + 1 + comparisonOperator.Length;
				if (code[afterOperatorIndex] != ' ')
					code = code.Insert(afterOperatorIndex, " ");
				if (variableType != PrimitiveKind.String)
				{
					string rightOperand = ExpressionNavigator.GetOperandAfter(code, endIndex + comparisonOperator.Length + 1, OperatorPrecedence.None);
					string argument = rightOperand;
					// A number compared with a decimal is a BigDecimal as well.
					if (variableType == PrimitiveKind.Decimal)
						new ValueConverter("decimal", "", "").ConvertValue(ref argument, "", false, false);
					if (rightOperand.Trim() != "null")
						code = OrdinalText.ReplaceRange(code, endIndex, comparisonOperator.Length + 2 + rightOperand.Length, ".compareTo(" + argument + ") " + comparisonOperator + " 0");
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Binds one Convert method name to its Java type and to the method name that replaces it.
	/// </summary>
	private sealed class ConvertMethodMapping(string sourceMethod, string javaType, string replacementMethod)
	{
		private readonly string _sourceMethod = sourceMethod;
		private readonly string _javaType = javaType;
		private readonly string _replacementMethod = replacementMethod;

		public void Copyright_LorriVik_g1151(ref string code)
		{
			// Drops the "System." prefix so that ConvertCalls matches the short name.
			code = CodeTextSearch.ReplaceWholeWord(code, "System." + _sourceMethod, _sourceMethod, true, true);
		}

		public void ConvertCalls(ref string code)
		{
			int matchIndex = -1;
			// Each search starts just past the last match, so a call left unchanged by continue is
			// not found again.
			while ((matchIndex = CodeTextSearch.IndexOfWholeWord(code, _sourceMethod + "(", matchIndex + 1, true)) > -1)
			{
				// On cancellation the method returns with the replacements made so far kept.
				if (AppCore.IsCancelled)
					return;
				int openParenIndex = code.IndexOf('(', matchIndex);
				int closeParenIndex = BracketMatcher.IndexOfMatchingClose(code, openParenIndex);
				if (closeParenIndex > -1)
				{
					string argument = BracketMatcher.GetInnerText(code, openParenIndex, closeParenIndex);
					if (argument.Length != 0)
					{
						// When this check on the argument holds, only the method name is swapped
						// and the argument list is kept.
						if (Copyright_LorriVik_g2286.Copyright_LorriVik_g2331(argument))
						{
							code = OrdinalText.ReplaceRange(code, matchIndex, _sourceMethod.Length, _replacementMethod);
						}
						else
						{
							string castExpression = "";
							List<string> arguments;
							switch (_sourceMethod)
							{
								case "Convert.ToByte":
								case "Convert.ToSByte":
								case "Convert.ToInt16":
								case "Convert.ToInt32":
								case "Convert.ToInt64":
								case "Convert.ToUInt16":
								case "Convert.ToUInt32":
								case "Convert.ToUInt64":
									// A second top-level argument is the base overload, as in
									// Convert.ToInt32(s, 16). It is renamed only when that base is
									// integral, and is otherwise left as is.
									arguments = CodeTextSearch.SplitTopLevel(argument, ',', false);
									if (arguments.Count == 2)
									{
										if (!Copyright_LorriVik_g2286.IsIntegralExpression(arguments[1]))
											continue;
										code = OrdinalText.ReplaceRange(code, matchIndex, _sourceMethod.Length, _replacementMethod);
										continue;
									}
									else
									{
										// Floating-point arguments go through a helper. Byte and
										// SByte share toSByte, and unsigned targets use the signed
										// helpers. A decimal argument adds .doubleValue() because
										// it is held as a BigDecimal, and the helper import is
										// registered.
										PrimitiveKind argumentType = Copyright_LorriVik_g2286.GetExpressionKind(argument);
										if (argumentType is PrimitiveKind.Float or PrimitiveKind.Double or PrimitiveKind.Decimal)
										{
											string helperMethod = "";
											switch (_sourceMethod)
											{
												case "Convert.ToByte":
												case "Convert.ToSByte":
													helperMethod = "toSByte";
													break;
												case "Convert.ToInt16":
												case "Convert.ToUInt16":
													helperMethod = "toInt16";
													break;
												case "Convert.ToInt32":
												case "Convert.ToUInt32":
													helperMethod = "toInt32";
													break;
												case "Convert.ToInt64":
												case "Convert.ToUInt64":
													helperMethod = "toInt64";
													break;
											}
											if (helperMethod.Length > 0)
											{
												HelperImports.AddHelpersImport(HelperClassKind.FloatingPointToIntegerHelper);
												if (argumentType == PrimitiveKind.Decimal)
													code = OrdinalText.ReplaceRange(code, matchIndex, 1 + closeParenIndex - matchIndex, DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassNamePackageQualified + "." + helperMethod + "(" + argument + ".doubleValue())");
												else
													code = OrdinalText.ReplaceRange(code, matchIndex, 1 + closeParenIndex - matchIndex, DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassNamePackageQualified + "." + helperMethod + "(" + argument + ")");
											}
											continue;
										}
									}
									break;
							}
							// A compound argument is wrapped, so with javaType int,
							// "Convert.ToInt32(a + b)" becomes "(int)(a + b)", while a simple x
							// becomes "(int)x".
							if (castExpression.Length == 0)
							{
								if (ExpressionNavigator.IsCompoundExpression(argument))
									castExpression = "(" + _javaType + ")(" + argument + ")";
								else
									castExpression = "(" + _javaType + ")" + argument;
							}
							// A following member access must apply to the cast value, so the cast
							// is wrapped, as in "((int)x).".
							if (closeParenIndex > -1 && code.Length > closeParenIndex + 1 && code[closeParenIndex + 1] == '.')
								castExpression = "(" + castExpression + ")";
							code = OrdinalText.ReplaceRange(code, matchIndex, 1 + closeParenIndex - matchIndex, castExpression);
						}
					}
				}
			}
		}
	}
}
