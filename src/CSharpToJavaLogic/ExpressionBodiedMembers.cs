/*
 * Lifts brace-bodied => bodies out of a line during the main pass and puts them back later.
 * ConvertExpressionBodiedMembersAndMethodBodyExpressions replaces each body, whether on the same
 * line or on following lines, with a numbered placeholder token. It stores the body lines in
 * tempMethods under that token and removes consumed lines from fileContentsList.
 * ConvertBackToExpressionBodyMembersIfTemporaryMethodsRemain later finds the tokens left in a
 * line, converts each stored body through StringHelper.Old, and writes the line and the bodies to
 * the output. The counter and dictionary are static and shared across calls; ClearInstanceData
 * resets both.
 */
using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

internal static class ExpressionBodiedMembers
{
	/// <summary>
	/// Tokens are this text plus the counter, e.g. ConverterLambdaToken1; they are read back as one
	/// name with ExtractQualifiedName.
	/// </summary>
	private const string javaTemporaryLineToken = "ConverterLambdaToken";
	private static int tokenNumber;
	/// <summary>
	/// Maps a token to the body lines it stands for; entries are removed when restored, so a token
	/// that is never restored keeps its body here until ClearInstanceData.
	/// </summary>
	private static readonly Dictionary<string, List<string>> tempMethods = [];

	public static void ClearInstanceData()
	{
		tokenNumber = 0;
		tempMethods.Clear();
	}

	/// <summary>
	/// Visits every =&gt; outside quotes in mainPassLineOfCode, restarting one character after each
	/// hit. fileContentsListSizeChange drops by one for each line removed from the list. The method
	/// calls itself on collected lines, so nested bodies get their own tokens first.
	/// </summary>
	public static void ConvertExpressionBodiedMembersAndMethodBodyExpressions(ref string mainPassLineOfCode, List<string> fileContentsList, int currentFileContentsListIdx, ref int fileContentsListSizeChange, Project projectSettings, StringBuilder output)
	{
		const string methodBodyExpressionToken = "=>";
		int methodBodyExpressionTokenIdx = -1;
		while ((methodBodyExpressionTokenIdx = StringUtils.IndexOfOutsideQuotes(mainPassLineOfCode, methodBodyExpressionToken, methodBodyExpressionTokenIdx + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}

			int mainPassLineOfCodeContentLength = methodBodyExpressionTokenIdx + methodBodyExpressionToken.Length;
			// True when => is the last non-blank text, meaning a block body can only start on a
			// later line.
			bool lineContainsNoMoreText = mainPassLineOfCodeContentLength == mainPassLineOfCode.TrimEnd().Length;
			if (!lineContainsNoMoreText && mainPassLineOfCodeContentLength < mainPassLineOfCode.Length &&
				StringUtils.GetNextNonWhitespaceChar(mainPassLineOfCode, mainPassLineOfCodeContentLength) == '{')
			{
				int openBraceIdx = mainPassLineOfCode.IndexOf('{', mainPassLineOfCodeContentLength);
				int closeBraceIdx = BraceMap.FindCloseBrace(mainPassLineOfCode, openBraceIdx);
				// With no matching close brace on the line, the body is left in place.
				if (closeBraceIdx > -1)
				{
					// Same-line body: in x => { return 1; } the braces and contents become the
					// token, giving x => ConverterLambdaTokenN; the inner text is converted now
					// and stored wrapped in braces at the line's indent.
					tokenNumber++;
					string tempToken = javaTemporaryLineToken + tokenNumber.ToString();
					string tempText = mainPassLineOfCode.Substring(openBraceIdx + 1, closeBraceIdx - openBraceIdx - 1).Trim();
					mainPassLineOfCode = TextHelper.ReplaceStr(mainPassLineOfCode, openBraceIdx, 1 + closeBraceIdx - openBraceIdx, tempToken);

					MethodHelpers.ReplaceOperators(ref tempText);
					int changeInListSize;
					tempText = LineConverter.ConvertLineOfCode(tempText, out changeInListSize, true, false, "", true);
					List<string> linesList = StringUtils.StringToList(tempText);
					List<string> linesListNew = [];
					string indent = StringUtils.GetIndentFromBeginningOfLine(mainPassLineOfCode);
					linesListNew.Add(indent + "{");
					foreach (string s in linesList)
					{
						linesListNew.Add(indent + CommentAndRegionTrackers.IndentUnit + s);
					}
					linesListNew.Add(indent + "}");
					tempMethods.Add(tempToken, linesListNew);
				}
			}
			else if (lineContainsNoMoreText)
			{
				List<string> modifiedLines = [];
				string curlyBracePrefix = "";
				bool bracesFoundOnFutureLine = false;
				// Multi-line body: blank, "ignore", comment and preprocessor lines are passed over
				// until a line starts with {.
				for (int fileContentsListIdx2 = currentFileContentsListIdx + 1; fileContentsListIdx2 < fileContentsList.Count; fileContentsListIdx2++)
				{
					string futureLine = fileContentsList[fileContentsListIdx2].TrimEnd();
					if (!bracesFoundOnFutureLine && StringUtils.StartsWithAt(futureLine, 0, '{', true))
					{
						bracesFoundOnFutureLine = true;
					}
					else if (!bracesFoundOnFutureLine && futureLine.Trim().Length > 0 && futureLine != "ignore" &&
						futureLine.TrimStart()[0] != '/' && futureLine.TrimStart()[0] != '#')
					{
						// The body is a plain expression rather than a block, so nothing is collected.
						break;
					}
					if (bracesFoundOnFutureLine)
					{
						// Blank lines, documentation comments, preprocessor lines and "ignore"
						// markers are stored as they are; other lines have their comment removed,
						// names mapped and nested bodies replaced before being stored.
						if (futureLine.Length > 0 &&
							!StringUtils.StartsWithAt(futureLine, 0, Common.ClassDocumentationCommentToken, true, true) &&
							futureLine.TrimStart()[0] != '#' &&
							futureLine != "ignore")
						{
							string lineComment;
							Common.PossiblyRemoveComment(ref futureLine, out lineComment);
							if (AppCore.IsCancelled)
							{
								return;
							}

							NameReplacer.ReplaceNames(ref futureLine, projectSettings.TypeNameMappings);
							NameReplacer.ReplaceNames(ref futureLine, projectSettings.MemberNameMappings);
							ConvertExpressionBodiedMembersAndMethodBodyExpressions(ref futureLine, fileContentsList, fileContentsListIdx2, ref fileContentsListSizeChange, projectSettings, output);
							// Lines are concatenated so the matching brace can be found across
							// lines, and previousPrefixLength maps its index back into the current
							// line: for lines { and "  a(); }" the prefix {  a(); } has the close
							// at 8, and 8 - 1 = 7 is the } in the second line.
							int previousPrefixLength = curlyBracePrefix.Length;
							curlyBracePrefix += futureLine;
							int openBraceIdx = curlyBracePrefix.IndexOf('{');
							int closeBraceIdx = BraceMap.FindCloseBrace(curlyBracePrefix, openBraceIdx);
							if (closeBraceIdx > -1)
							{
								tokenNumber++;
								string tempToken = javaTemporaryLineToken + tokenNumber.ToString();
								int closeBraceIdxInLine = closeBraceIdx - previousPrefixLength;
								if (closeBraceIdxInLine + 1 < futureLine.Length)
								{
									// Text after the brace, such as );, stays on the main line
									// after the token.
									mainPassLineOfCode = mainPassLineOfCode + " " + tempToken + futureLine.Substring(closeBraceIdxInLine + 1);
								}
								else
								{
									mainPassLineOfCode = mainPassLineOfCode + " " + tempToken;
								}

								// If the statement is still open, following lines are appended to
								// the main line and removed until one ends with ;. The index never
								// moves, because the paired decrement and increment cancel and
								// each RemoveAt shifts the next line into the same slot.
								if (!StatementHelper.IsStatementComplete(mainPassLineOfCode) && !mainPassLineOfCode.EndsWith(';'))
								{
									for (int fileContentsListIdx3 = fileContentsListIdx2 + 1; fileContentsListIdx3 < fileContentsList.Count; fileContentsListIdx3--, fileContentsListIdx3++)
									{
										string futureLine2 = fileContentsList[fileContentsListIdx3].TrimEnd();
										string lineComment2 = "";
										if (futureLine2.Length > 0 &&
											!StringUtils.StartsWithAt(futureLine2, 0, Common.ClassDocumentationCommentToken, true, true) &&
											futureLine2.TrimStart()[0] != '#' &&
											futureLine2 != "ignore")
										{
											Common.PossiblyRemoveComment(ref futureLine2, out lineComment2);
											if (AppCore.IsCancelled)
											{
												return;
											}

											ConvertExpressionBodiedMembersAndMethodBodyExpressions(ref futureLine2, fileContentsList, fileContentsListIdx3,
												ref fileContentsListSizeChange, projectSettings, output);
										}

										if (futureLine2 != "ignore" && !StringUtils.StartsWithAt(futureLine2, 0, Common.SingleLineCommentToken, true, true))
										{
											mainPassLineOfCode = mainPassLineOfCode + futureLine2.TrimStart();
										}
										fileContentsList.RemoveAt(fileContentsListIdx3);
										fileContentsListSizeChange--;
										if (futureLine2.EndsWith(';'))
										{
											break;
										}
									}
								}

								// Then the collected body lines are removed, walking downwards so
								// the lower indices stay valid.
								for (int fileContentsListIdx3 = fileContentsListIdx2; fileContentsListIdx3 >= currentFileContentsListIdx + 1; fileContentsListIdx3--)
								{
									fileContentsList.RemoveAt(fileContentsListIdx3);
									fileContentsListSizeChange--;
								}

								// Only the part through the closing brace becomes the last body
								// line, with its comment put back.
								if (lineComment.Length > 0)
								{
									modifiedLines.Add(futureLine.Substring(0, closeBraceIdxInLine + 1) + " " + Common.SingleLineCommentToken + lineComment);
								}
								else
								{
									modifiedLines.Add(futureLine.Substring(0, closeBraceIdxInLine + 1));
								}
								tempMethods.Add(tempToken, modifiedLines);
								break;
							}

							if (lineComment.Length > 0)
							{
								modifiedLines.Add(futureLine + " " + Common.SingleLineCommentToken + lineComment);
							}
							else
							{
								modifiedLines.Add(futureLine);
							}
						}
						else
						{
							modifiedLines.Add(futureLine);
						}
					}
					else
					{
						// Before the brace, only blank lines, "ignore" markers and single-line
						// comments are kept; any other line, such as a preprocessor directive,
						// ends the search.
						if (futureLine.Trim().Length > 0 && futureLine != "ignore" && !StringUtils.StartsWithAt(futureLine, 0, Common.SingleLineCommentToken, true, true))
						{
							break;
						}
						modifiedLines.Add(futureLine);
					}
				}
			}
		}
	}

	/// <summary>
	/// Restores tokens from the end of the line backwards, moving the text after each token onto
	/// the last line of that token's body. For f(a =&gt; T1, b =&gt; T2);, T2 takes ); and the line
	/// becomes f(a =&gt; T1, b =&gt;; then T1 takes ", b =&gt;" and the line becomes f(a =&gt;. The
	/// stack writes the line, T1's body and T2's body in source order, skipping a line left empty.
	/// Returns false and writes nothing if the first token found is unknown or the run is
	/// cancelled.
	/// </summary>
	public static bool ConvertBackToExpressionBodyMembersIfTemporaryMethodsRemain(ref string mainPassLineOfCode, StringBuilder output, Project projectSettings)
	{
		Stack<List<string>> restoredMethods = null;
		int tokenIdx;
		while ((tokenIdx = TextHelper.LastIndexOf(mainPassLineOfCode, javaTemporaryLineToken, mainPassLineOfCode.Length - 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return false;
			}

			string foundToken = NameHelper.ExtractQualifiedName(mainPassLineOfCode, tokenIdx);
			if (foundToken.Length == 0)
			{
				break;
			}

			// An unknown token stops restoring; the bodies already taken out are still written
			// after the line, which keeps the unknown token.
			if (!tempMethods.ContainsKey(foundToken))
			{
				break;
			}

			string textAfterToken;
			int afterTokenIdx = tokenIdx + foundToken.Length;
			if (afterTokenIdx < mainPassLineOfCode.Length)
			{
				textAfterToken = mainPassLineOfCode.Substring(afterTokenIdx);
			}
			else
			{
				textAfterToken = "";
			}

			mainPassLineOfCode = mainPassLineOfCode.Substring(0, tokenIdx).TrimEnd();
			List<string> tempMethod = tempMethods[foundToken];
			// The body is converted before the trailing text is attached, so that text is not
			// passed through the conversion.
			ConvertTemporaryMethod(tempMethod, projectSettings);
			if (textAfterToken.Length > 0)
			{
				tempMethod[tempMethod.Count - 1] += textAfterToken;
			}

			if (restoredMethods == null)
			{
				restoredMethods = new Stack<List<string>>();
			}

			restoredMethods.Push(tempMethod);
			tempMethods.Remove(foundToken);
		}

		if (restoredMethods != null)
		{
			if (mainPassLineOfCode.Length > 0)
			{
				output.Append("\r\n" + mainPassLineOfCode);
			}

			while (restoredMethods.Count > 0)
			{
				List<string> restoredMethod = restoredMethods.Pop();
				for (int lineIdx = 0; lineIdx < restoredMethod.Count; lineIdx++)
				{
					output.Append("\r\n" + restoredMethod[lineIdx]);
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Joins the body lines with CRLF, resets the temporary name counter, converts the text as one
	/// unit through StringHelper.Old, and refills the same list in place so the caller's reference
	/// holds the result.
	/// </summary>
	private static void ConvertTemporaryMethod(List<string> tempMethod, Project projectSettings)
	{
		string methodText = "";
		for (int lineIdx = 0; lineIdx < tempMethod.Count; lineIdx++)
		{
			string line = tempMethod[lineIdx];
			if (lineIdx > 0)
			{
				methodText += "\r\n";
			}

			methodText += line;
		}

		TemporaryNameCounter.Reset();
		methodText = StringHelper.Old(methodText, projectSettings).TrimEnd();
		tempMethod.Clear();
		tempMethod.AddRange(StringUtils.StringToList(methodText));
	}
}
