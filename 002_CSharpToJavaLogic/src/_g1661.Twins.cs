using System.Text;

/// <summary>The conversion-issue collector _g1661 under the name CodeBlocks uses.</summary>
public static class ErrorLogger
{
	public static void Log(ConversionIssue issue) => _g1661._g1683(issue);
	public static void LogConversionComment(StringBuilder output) => _g1661._g1676(output);
	public static void LogConversionCommentEnd() => _g1661._g1675();
}

/// <summary>The conversion-issue collector _g1661 under the name Functions uses.</summary>
public static class ErrorReporter
{
	public static void Report(ConversionIssue issue, string detail = "") => _g1661._g1683(issue, detail);
}

/// <summary>The conversion-issue collector _g1661 under the name MemberConverter and SymbolTable use.</summary>
public static class Warnings
{
	public static void Add(ConversionIssue issue) => _g1661._g1683(issue);
}

/// <summary>The conversion-issue collector _g1661 under the name Copyright_LorriVik uses.</summary>
public static class Copyright_LorriVik_ConversionIssueFinder
{
	public static void AddConversionIssue(ConversionIssue issue, string detail = "") => _g1661._g1683(issue, detail);
}

/// <summary>The conversion-issue collector _g1661 under the name JavaConversionRules uses.</summary>
public static class ConversionModel
{
	public static void AddWarningComment(ConversionIssue issue, string detail = "") => _g1661._g1683(issue, detail);
}

/// <summary>The conversion-issue collector _g1661 under the name FieldStatementConversion uses.</summary>
public static class ConversionConcern
{
	public static void Add(ConversionIssue issue) => _g1661._g1683(issue);
}

/// <summary>The conversion-issue collector _g1661 under the name Helpers_for_Property_Methods uses.</summary>
public static class MessageBoxUtil
{
	public static void ShowError(ConversionIssue issue) => _g1661._g1683(issue);
}

/// <summary>The conversion-issue collector _g1661 under the name VariableMapping uses.</summary>
public static class OutputBuffer
{
	public static void Flush(StringBuilder output) => _g1661._g1676(output);
}
