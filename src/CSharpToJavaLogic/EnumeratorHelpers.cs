/*
 * Rewrites .NET enumerator loops into Java iterator loops within a list of source lines. Each
 * apply method starts from a loop header that calls MoveNext on a variable the method index knows.
 * It finds the line range of the loop body and swaps MoveNext() for hasNext() in the header.
 * ReplaceDotNetIteratorWithJava then turns each Current reference in the body into either a next()
 * call or a local named current. ObjectUsedInsteadOfGenerics picks between these: more than one
 * Current reference means a single current = x.next() line goes at the top of the body, because
 * each Java next() call advances the iterator.
 */
using System.Collections.Generic;

namespace CSharpToJavaLogic;

internal static class EnumeratorHelpers
{
	/// <summary>
	/// Name of the local that holds the element when the body reads Current more than once; the
	/// inserted declaration line spells the same name literally.
	/// </summary>
	private const string currentLabel = "current";

	/// <summary>
	/// Handles a line containing .MoveNext( outside quotes, such as while (e.MoveNext()) {. Each
	/// guard returns with the line and list untouched, so only a variable the method index finds
	/// and reports as existing is rewritten. currentLine is changed in place, and fileContentsList
	/// may gain one line at the start of the body.
	/// </summary>
	public static void ApplyChangesForForEachLoops(ref string currentLine, List<string> fileContentsList, int currentFileContentsListIdx)
	{
		int dotMoveNextIdx = StringUtils.IndexOfOutsideQuotes(currentLine, ".MoveNext(", 0, true);
		if (dotMoveNextIdx == -1)
		{
			return;
		}

		// The variable name is read backwards from the character just before the dot.
		string enumeratorVariableName = NameHelper.ExtractQualifiedNameBackwards(currentLine, dotMoveNextIdx - 1);
		if (enumeratorVariableName.Length == 0)
		{
			return;
		}

		VariableDetails foundVariableDetails = MethodIndex.Instance.FindVariable(enumeratorVariableName);
		if (foundVariableDetails == null || !foundVariableDetails.Declaration.VariableExists)
		{
			return;
		}

		string variableTypeName = foundVariableDetails.Declaration.VariableType;
		string genericTypeName = foundVariableDetails.Declaration.GenericTypeNames;

		// Goes on for a type ending in .Enumerator, for no recorded type arguments, or for
		// arguments wrapped in angle brackets such as <string, int>; anything else leaves the line
		// as it is.
		bool typeNameIsEnumeratorOrIEnumerator = TextHelper.EndsWith(variableTypeName, ".Enumerator");
		if (typeNameIsEnumeratorOrIEnumerator || genericTypeName.Length == 0 ||
			genericTypeName.StartsWith('<') && genericTypeName.EndsWith('>'))
		{
			bool insertStatementsMethodCallIsValid = false;
			int blockStartIndex = -1;
			int blockEndIndex = -1;
			// Inside a lambda the body is bounded by its matching braces; otherwise by the braces of
			// the loop's own block.
			if (LambdaHelpers.IsInLambdaMethodBody(currentLine, fileContentsList, currentFileContentsListIdx))
			{
				int foundIdx;
				if (LambdaHelpers.FindNextMatchingOpenBraceOrEndStatement(fileContentsList, "{", currentFileContentsListIdx + 1, true, false,
					    out foundIdx, "", false))
				{
					blockEndIndex = LambdaHelpers.FindCloseBrace(fileContentsList, foundIdx) - 1;
					if (blockEndIndex > -1)
					{
						insertStatementsMethodCallIsValid = true;
						blockStartIndex = foundIdx + 1;
					}
				}
			}
			else
			{
				// Outside a lambda the body runs from the line after the opening brace to the line
				// before its closing brace; all three checks must pass, so an empty body or a
				// header that opens no block is skipped.
				blockStartIndex = BraceHelpers.GetNextLineIndexAfterOpenBrace(fileContentsList, currentFileContentsListIdx, true);
				blockEndIndex = LambdaHelpers.FindCloseBrace(fileContentsList, currentFileContentsListIdx) - 1;
				insertStatementsMethodCallIsValid = blockStartIndex > -1 && blockEndIndex >= blockStartIndex && BlockSearch.LineOpensBlock(currentLine, fileContentsList, currentFileContentsListIdx);
			}

			if (insertStatementsMethodCallIsValid)
			{
				if (genericTypeName.Length > 0)
				{
					// Strips the angle brackets, so <string, int> becomes string, int.
					genericTypeName = genericTypeName.Substring(1, genericTypeName.Length - 2).Trim();
				}
				// Only the header line changes here; Current references in the body are handled by
				// the calls below.
				currentLine = StringUtils.ReplaceOutsideOfQuotes(currentLine, "MoveNext()", "hasNext()", true, true);

				// Must run before the body rewrite, which replaces the .Current text that this
				// count looks for.
				bool objectUsedInsteadOfGenerics = ObjectUsedInsteadOfGenerics(fileContentsList, blockStartIndex, blockEndIndex, enumeratorVariableName);
				ReplaceDotNetIteratorWithJava(fileContentsList, blockStartIndex, blockEndIndex, enumeratorVariableName, true, objectUsedInsteadOfGenerics);
				if (objectUsedInsteadOfGenerics)
				{
					string iterationVariableType;
					if (genericTypeName.Length > 0)
					{
						// Two type arguments are the key and value of a dictionary enumerator.
						iterationVariableType = genericTypeName.IndexOf(',') > -1 ? "java.util.Map.Entry<" + genericTypeName + ">" : genericTypeName;
					}
					else
					{
						iterationVariableType = "Object";
					}

					// Inserted after the rewrite so the block indices used by the rewrite stay
					// valid; for string, int this writes java.util.Map.Entry<string, int> current
					// = e.next(); as the first body line.
					fileContentsList.Insert(blockStartIndex, StringUtils.Indent + CommentAndRegionTrackers.IndentUnit + iterationVariableType + " current = " + enumeratorVariableName + ".next();");
				}
			}
		}
	}

	/// <summary>
	/// Handles a three-part for header whose condition ends in .MoveNext(), such as for (;
	/// e.MoveNext(); ) {. It finds the body the same way as ApplyChangesForForEachLoops, rewrites
	/// the header, then applies the same Current replacement and optional current declaration.
	/// </summary>
	public static void ApplyChangesForForLoops(ref string currentLine, List<string> fileContentsList, int currentFileContentsListIdx)
	{
		int openParenthesisIdx = currentLine.IndexOf('(');
		string insideParenthesis = BraceMap.BraceContents(currentLine, openParenthesisIdx);
		if (insideParenthesis.Length == 0)
		{
			return;
		}

		List<string> initializeHaltAdjustStatements = StringUtils.SplitOutsideOfQuotes(insideParenthesis, ';', false);
		// Anything other than initializer, condition and adjuster parts, for example a header with
		// no semicolons, leaves the line alone.
		if (initializeHaltAdjustStatements.Count != 3)
		{
			return;
		}

		if (StringUtils.EndsWithAt(initializeHaltAdjustStatements[1], initializeHaltAdjustStatements[1].Length - 1, ".MoveNext()", true, true))
		{
			// The name is read from the start of the trimmed condition.
			string enumeratorVariableName1 = NameHelper.ExtractQualifiedName(initializeHaltAdjustStatements[1].Trim(), 0);
			if (enumeratorVariableName1.Length == 0)
			{
				return;
			}

			VariableDetails foundVariableDetails = MethodIndex.Instance.FindVariable(enumeratorVariableName1);
			if (foundVariableDetails == null || !foundVariableDetails.Declaration.VariableExists)
			{
				return;
			}

			string genericTypeName = foundVariableDetails.Declaration.GenericTypeNames;

			if (genericTypeName.Length == 0 || genericTypeName.StartsWith('<') && genericTypeName.EndsWith('>'))
			{
				bool insertStatementsMethodCallIsValid = false;
				int blockStartIndex = -1;
				int blockEndIndex = -1;
				if (LambdaHelpers.IsInLambdaMethodBody(currentLine, fileContentsList, currentFileContentsListIdx))
				{
					int foundIdx;
					if (LambdaHelpers.FindNextMatchingOpenBraceOrEndStatement(fileContentsList, "{", currentFileContentsListIdx + 1,
						    true, false, out foundIdx, "", false))
					{
						blockEndIndex = LambdaHelpers.FindCloseBrace(fileContentsList, foundIdx) - 1;
						if (blockEndIndex > -1)
						{
							insertStatementsMethodCallIsValid = true;
							blockStartIndex = foundIdx + 1;
						}
					}
				}
				else
				{
					blockStartIndex = BraceHelpers.GetNextLineIndexAfterOpenBrace(fileContentsList, currentFileContentsListIdx, true);
					blockEndIndex = LambdaHelpers.FindCloseBrace(fileContentsList, currentFileContentsListIdx) - 1;
					insertStatementsMethodCallIsValid = blockStartIndex > -1 && blockEndIndex >= blockStartIndex && BlockSearch.LineOpensBlock(currentLine, fileContentsList, currentFileContentsListIdx);
				}

				if (insertStatementsMethodCallIsValid)
				{
					if (genericTypeName.Length > 0)
					{
						genericTypeName = GenericTypeHelper.RemoveFirstAndLastCharacters(genericTypeName);
					}
					bool objectUsedInsteadOfGenerics = ObjectUsedInsteadOfGenerics(fileContentsList, blockStartIndex, blockEndIndex, enumeratorVariableName1);

					bool statementRemoved = false;
					// The header is rebuilt only when the condition, with all whitespace removed,
					// is exactly name.MoveNext(); otherwise the header keeps MoveNext while the
					// body is still rewritten below.
					if (TextHelper.RemoveAllWhitespace(initializeHaltAdjustStatements[1]) ==
						enumeratorVariableName1 + ".MoveNext()")
					{
						initializeHaltAdjustStatements[1] = enumeratorVariableName1 + ".hasNext()";
						statementRemoved = true;
					}

					if (statementRemoved)
					{
						// Text after the header's ')' (such as a '{') is kept.
						string afterHeader = currentLine.Substring(BraceMap.FindCloseBrace(currentLine, currentLine.IndexOf('(')) + 1);
						// Parts are trimmed and joined with "; ", so for (;e.MoveNext();) becomes
						// for (; e.hasNext(); ).
						currentLine = StringUtils.GetIndentFromBeginningOfLine(currentLine) + "for (" +
									  initializeHaltAdjustStatements[0].Trim() + "; " +
									  initializeHaltAdjustStatements[1].Trim() + "; " +
									  initializeHaltAdjustStatements[2].Trim() + ")" + afterHeader;

						openParenthesisIdx = currentLine.IndexOf('(');
						// The rebuilt header is split again; a blank initializer and adjuster turn
						// it into while (e.hasNext()), keeping afterHeader.
						List<string> salsList = StringUtils.SplitOutsideOfQuotes(BraceMap.BraceContents(currentLine, openParenthesisIdx), ';', false);
						if (string.IsNullOrWhiteSpace(salsList[0]) && string.IsNullOrWhiteSpace(salsList[2]))
						{
							currentLine = StringUtils.GetIndentFromBeginningOfLine(currentLine) + "while (" + salsList[1].Trim() + ")" + afterHeader;
						}
					}

					ReplaceDotNetIteratorWithJava(fileContentsList, blockStartIndex, blockEndIndex, enumeratorVariableName1, true, objectUsedInsteadOfGenerics);
					if (objectUsedInsteadOfGenerics)
					{
						string iterationVariableType;
						if (genericTypeName.Length > 0)
						{
							iterationVariableType = genericTypeName.IndexOf(',') > -1 ? "java.util.Map.Entry<" + genericTypeName + ">" : genericTypeName;
						}
						else
						{
							iterationVariableType = "Object";
						}

						fileContentsList.Insert(blockStartIndex, StringUtils.Indent + CommentAndRegionTrackers.IndentUnit + iterationVariableType + " current = " + enumeratorVariableName1 + ".next();");
					}
				}
			}
		}
	}

	/// <summary>
	/// Counts name.Current references over the body lines, skipping lines that start with a line
	/// comment, and returns true once the running total across lines exceeds one. One reference
	/// gives false, so it becomes a direct next() call; two give true, because two next() calls
	/// would fetch two different elements.
	/// </summary>
	private static bool ObjectUsedInsteadOfGenerics(List<string> fileContentsList, int startIndex, int endIndex, string enumeratorVariableName)
	{
		int regionDocAndEndpointRegionsCount = 0;
		for (int fileContentsListIdx = startIndex; fileContentsListIdx <= endIndex; fileContentsListIdx++)
		{
			if (!StringUtils.StartsWithAt(fileContentsList[fileContentsListIdx], 0, Common.SingleLineCommentToken, true, true))
			{
				int startIndexOfLine = -1;
				// Each search restarts one character after the previous hit, so every occurrence
				// on the line is counted.
				while ((startIndexOfLine = StringUtils.IndexOfIdentifier(fileContentsList[fileContentsListIdx], enumeratorVariableName + ".Current", startIndexOfLine + 1, true)) > -1)
				{
					regionDocAndEndpointRegionsCount++;
				}

				if (regionDocAndEndpointRegionsCount > 1)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Rewrites each line from startIndex to endIndex inclusive that does not start with a line
	/// comment. A trailing comment is taken off first so the replacements never touch it. It is
	/// then put back after a space and the comment token, except on a line that is "ignore". The
	/// replacements run only when removeOpenBraces is true.
	/// </summary>
	private static void ReplaceDotNetIteratorWithJava(List<string> fileContentsList, int startIndex, int endIndex, string enumeratorVariableName, bool removeOpenBraces, bool objectUsedInsteadOfGenerics)
	{
		string objectName;
		if (objectUsedInsteadOfGenerics)
		{
			objectName = currentLabel;
		}
		else
		{
			objectName = enumeratorVariableName + ".next()";
		}
		for (int fileContentsListIdx = startIndex; fileContentsListIdx <= endIndex; fileContentsListIdx++)
		{
			if (!StringUtils.StartsWithAt(fileContentsList[fileContentsListIdx], 0, Common.SingleLineCommentToken, true, true))
			{
				string listLine = fileContentsList[fileContentsListIdx];
				Common.PossiblyRemoveComment(ref listLine, out string regionOrEndRegionComment);
				if (removeOpenBraces)
				{
					// The Key and Value forms are replaced before bare .Current; in the other
					// order e.Current.Key would become current.Key and never reach getKey().
					listLine = StringUtils.ReplaceStringOutsideOfQuotes(listLine, enumeratorVariableName + ".Current.Key", objectName + ".getKey()",
						true, true);
					listLine = StringUtils.ReplaceStringOutsideOfQuotes(listLine, enumeratorVariableName + ".Current.Value", objectName + ".getValue()",
						true, true);
					listLine = StringUtils.ReplaceStringOutsideOfQuotes(listLine, enumeratorVariableName + ".Current", objectName,
						true, true);
				}

				if (regionOrEndRegionComment.Length > 0 && listLine != "ignore")
				{
					listLine = listLine + " " + Common.SingleLineCommentToken + regionOrEndRegionComment;
				}

				fileContentsList[fileContentsListIdx] = listLine;
			}
		}
	}
}
