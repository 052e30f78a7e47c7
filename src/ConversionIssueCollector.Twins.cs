using System.Text;

/// <summary>The conversion-issue collector ConversionIssueCollector under the name CodeBlocks uses.</summary>
public static class ErrorLogger
{
	public static void Log(ConversionIssue issue) => ConversionIssueCollector.RecordIssue(issue);
	public static void LogConversionComment(StringBuilder output) => ConversionIssueCollector.WritePendingIssues(output);
	public static void LogConversionCommentEnd() => ConversionIssueCollector.ClearPendingIssues();
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name Functions uses.</summary>
public static class ErrorReporter
{
	public static void Report(ConversionIssue issue, string detail = "") => ConversionIssueCollector.RecordIssue(issue, detail);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name MemberConverter and SymbolTable use.</summary>
public static class Warnings
{
	public static void Add(ConversionIssue issue) => ConversionIssueCollector.RecordIssue(issue);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name Copyright_LorriVik uses.</summary>
public static class Copyright_LorriVik_ConversionIssueFinder
{
	public static void AddConversionIssue(ConversionIssue issue, string detail = "") => ConversionIssueCollector.RecordIssue(issue, detail);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name JavaConversionRules uses.</summary>
public static class ConversionModel
{
	public static void AddWarningComment(ConversionIssue issue, string detail = "") => ConversionIssueCollector.RecordIssue(issue, detail);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name FieldStatementConversion uses.</summary>
public static class ConversionConcern
{
	public static void Add(ConversionIssue issue) => ConversionIssueCollector.RecordIssue(issue);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name Helpers_for_Property_Methods uses.</summary>
public static class MessageBoxUtil
{
	public static void ShowError(ConversionIssue issue) => ConversionIssueCollector.RecordIssue(issue);
}

/// <summary>The conversion-issue collector ConversionIssueCollector under the name VariableMapping uses.</summary>
public static class OutputBuffer
{
	public static void Flush(StringBuilder output) => ConversionIssueCollector.WritePendingIssues(output);
}
