/*
 * Runs the line-by-line C# to Java conversion over a block of text and assembles the result. New
 * and Old set a static settings slot for one call and clear it in a finally block.
 * ConvertAndOrReplaceMethods uses that slot only when removeHelperClasses is true. Otherwise it
 * creates fresh settings, reloads class data, clears shared conversion state and scans the lines
 * before the main pass. That full conversion then gets a package line and imports in front, while
 * a helper-removing pass returns only the converted lines.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

public static class StringHelper
{
	/// <summary>
	/// Set only between entry and exit of New or Old, and read by ConvertAndOrReplaceMethods when
	/// it chooses its settings.
	/// </summary>
	private static Project currentProjectSettings;

	internal static string New(string toReplace, bool treatAsSnippet = true, Project projectSettings = null, bool usePackageIfThereIsAName = false)
	{
		try
		{
			currentProjectSettings = projectSettings == null ? null : projectSettings.SharedSettings;
			return ConvertAndOrReplaceMethods(toReplace, true, usePackageIfThereIsAName, treatAsSnippet, "");
		}
		finally
		{
			currentProjectSettings = null;
		}
	}

	/// <summary>
	/// With null settings the text is returned unconverted; otherwise the shared settings are
	/// initialised as a snippet and the text converted with package names in use.
	/// </summary>
	internal static string Old(string toReplace, Project projectSettings)
	{
		if (projectSettings == null)
		{
			return toReplace;
		}
		try
		{
			currentProjectSettings = projectSettings.SharedSettings;
			currentProjectSettings.Initialize(true);
			return ConvertAndOrReplaceMethods(toReplace, true, true, true, "");
		}
		finally
		{
			currentProjectSettings = null;
		}
	}

	public static string ConvertAndOrReplaceMethods(string originalCSharp, bool removeHelperClasses, bool usePackageIfThereIsAName, bool treatAsSnippet, string classNameTopLevelNodeToUse)
	{
		int startTime = Environment.TickCount;
		StringBuilder mainOutput = new StringBuilder(originalCSharp.Length);

		bool temporaryLambdaNeedsBraces = false;
		bool waitMethodBlockEnd = false;
		Project projectSettings;
		if (removeHelperClasses && currentProjectSettings != null)
		{
			projectSettings = currentProjectSettings;
		}
		else
		{
			projectSettings = new Project();
			projectSettings.Initialize(treatAsSnippet);
		}

		Stack<Project> projectSettingsStack = new Stack<Project>();
		Stack<ClassNode> skippedCommentsNodesStack = new Stack<ClassNode>();
		List<string> fileContentsList = StringUtils.StringToList(originalCSharp);
		if (!removeHelperClasses)
		{
			ClassNode.Instance.LoadClasses(false, classNameTopLevelNodeToUse);
			ConversionState.ClearInstanceData();
			ConversionState.ResetTokens();
			ConversionState.ResetNames();
			LineScanner.Scan(fileContentsList);
			// After the scan, which forgets its issues: these go with the first line written.
			JavaStreamConversion.CheckAmbiguousStreamTypes(originalCSharp);
		}
		bool showStopWatches = WatchHelper.ShowStopWatches;
		int fileContentsListIdx = -1;
		// The index is advanced at the top of the loop and passed by reference to ProcessLine,
		// which may move it past lines it consumes; Count is read each time because lines can be
		// removed or inserted.
		while (fileContentsListIdx < fileContentsList.Count - 1)
		{
			if (AppCore.IsCancelled)
			{
				return "";
			}
			fileContentsListIdx++;
			string currentLine = fileContentsList[fileContentsListIdx];
			if (currentLine == "ignore")
			{
				continue;
			}
			if (showStopWatches)
			{
				WatchHelper.ReportWatchTime(currentLine, "MainPass.Execute", classNameTopLevelNodeToUse, removeHelperClasses);
			}
			// Preprocessor lines are handled first, which may swap projectSettings through the
			// stack, and they still go on to ProcessLine.
			if (StringUtils.StartsWithAt(currentLine, 0, '#', true))
			{
				CommentAndRegionTrackers.ProcessPreprocessorDirective(currentLine.TrimStart(), fileContentsList, fileContentsListIdx, projectSettingsStack, ref projectSettings, skippedCommentsNodesStack);
			}

			projectSettings.ProcessLine(ref currentLine, fileContentsList, ref fileContentsListIdx, mainOutput,
				removeHelperClasses, usePackageIfThereIsAName, ref temporaryLambdaNeedsBraces,
				ref waitMethodBlockEnd, classNameTopLevelNodeToUse);
		}

		string importStatements;
		if (removeHelperClasses)
		{
			importStatements = "";
		}
		else
		{
			importStatements = projectSettings.ImportTracker.GetImportStatements(mainOutput);
			if (importStatements.Length > 0)
			{
				importStatements += "\r\n\r\n";
			}
		}

		if (!removeHelperClasses)
		{
			DocumentationCommentHelper.AppendPendingComments(projectSettings.DocumentationComments, mainOutput);
		}

		string packageName = "";
		if (!removeHelperClasses)
		{
			if (projectSettings.PackageNames.Count > 0)
			{
				// Each popped name is put in front of those already taken, so pops of B then A
				// give A.B.
				while (projectSettings.PackageNames.Count > 0)
				{
					if (packageName.Length == 0)
					{
						packageName = projectSettings.PackageNames.Pop();
					}
					else
					{
						packageName = projectSettings.PackageNames.Pop() + "." + packageName;
					}
				}
			}
			else if (Options.SharedConversionOptions.PackageNameIfNoNamespace.Length > 0)
			{
				packageName = Options.SharedConversionOptions.PackageNameIfNoNamespace;
			}
		}

		if (!removeHelperClasses)
		{
			ClassNameTracker.CurrentClassName = "";
		}

		if (showStopWatches)
		{
			WatchHelper.ReportElapsedTime(classNameTopLevelNodeToUse, Environment.TickCount - startTime, "MP");
		}

		// Leading newlines are trimmed from the output so the package line or imports come first;
		// the helper-removing pass returns its output as built.
		if (!removeHelperClasses && packageName.Length > 0)
		{
			return "package " + packageName + ";\r\n\r\n" + importStatements +
				mainOutput.ToString().TrimStart('\n', '\r');
		}

		if (!removeHelperClasses && importStatements.Length > 0)
		{
			return importStatements + mainOutput.ToString().TrimStart('\n', '\r');
		}

		return mainOutput.ToString();
	}
}
