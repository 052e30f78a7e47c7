using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

/// <summary>
/// Program-wide state of the converter: the product, the line break of the emitted helper
/// classes, the helper-class package, the cancel flag, the statements interrupted by
/// preprocessor lines, and the Free Edition line limit.
/// </summary>
public static class AppCore
{
	public const string CurrentProductName = "CSharpToJava";
	public static ConverterProduct _currentProductEnum = ConverterProduct.CSharpToJavaConverter;

	public static string endOfLine = "\r\n";
	public static string HelperClassPackageName = "helperclasses";

	/// <summary>
	/// Set (for example by Ctrl+C) to cancel the conversion; every pass returns early.
	/// </summary>
	public static volatile bool IsCancelled;

	/// <summary>
	/// Statements interrupted by a preprocessor line, with the file ("" for a snippet) and line
	/// number of each, indexed together.
	/// </summary>
	public static readonly List<string> InterruptedStatements = new List<string>();
	public static readonly List<string> Copyright_LorriVik_g36 = new List<string>();
	public static readonly List<int> InterruptedStatementLineNumbers = new List<int>();

	/// <summary>
	/// The Free Edition converts at most this many code lines of one file.
	/// </summary>
	public const int FreeEditionLineLimit = 100;

	public static bool _g23(int convertedLines)
	{
		return convertedLines > FreeEditionLineLimit;
	}

	public static void _g24(StringBuilder output)
	{
		output.Append("\r\n\r\n// The Free Edition converts at most " + FreeEditionLineLimit + " lines of code per file: the conversion stopped here.\r\n");
	}

	public static string _g25
	{
		get
		{
			return "// Converted by the Free Edition of " + CurrentProductName + " (at most " + FreeEditionLineLimit + " lines of code per file).\r\n\r\n";
		}
	}
}
