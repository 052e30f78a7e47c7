/// <summary>
/// Builds the user-facing status text for a code conversion: a progress notice, a cancellation
/// notice, a completion summary with the line count and elapsed whole seconds, and a report of
/// statements that a preprocessor statement interrupts. Each member only reads shared state from
/// _g387, AppCore and TargetLanguage and returns a string, so callers can ask for any message at
/// any point.
/// </summary>
internal static class ConversionMessages {
    public static string ConvertingMessage {
        get {
            return "Code is being converted - please wait ...";
        }
    }
    public static string CancelledMessage {
        get {
            // Any non-null value held by _g387 is placed inside the message, so an empty string
            // still takes this branch.
            if (_g387.Copyright_LorriVik_g391 != null) {
                return "The conversion was cancelled (while processing file: " + _g387.Copyright_LorriVik_g391 + ").";
            }
            return "The conversion was cancelled.";
        }
    }
    public static string GetCompletionMessage(int startTickCount, int lineCount) {
        if (lineCount > 0) {
            // Integer division truncates the elapsed milliseconds: 2,500 ms gives 2 seconds, and
            // anything under 1,000 ms gives 0, which selects the shorter message with no duration.
            int seconds = (System.Environment.TickCount - startTickCount) / 1000;
            if (seconds == 0) {
                return "The conversion to " + TargetLanguage.LanguageName + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code.";
            }
            return "The conversion to " + TargetLanguage.LanguageName + " is complete. " + AppCore.CurrentProductName + " converted " + lineCount.ToString() + " lines of code in " + seconds.ToString() + (seconds > 1 ? " seconds" : " second") + ".";
        }
        return "No lines of code were converted.";
    }
    public static string InterruptedStatementsMessage {
        get {
            System.Collections.Generic.IReadOnlyList<string> statements = AppCore.InterruptedStatements;
            if (statements.Count > 0) {
                string message;
                if (statements.Count == 1) {
                    message = "The conversion input contains a statement interrupted by a preprocessor statement.\r\nThis cannot be handled by " + AppCore.CurrentProductName + ".\r\nModify this statement so that it is not interrupted by a preprocessor statement and try the conversion again.";
                } else {
                    message = "The conversion input contains statements interrupted by preprocessor statements.\r\nThese cannot be handled by " + AppCore.CurrentProductName + ".\r\nModify these statements so that they are not interrupted by preprocessor statements and try the conversion again.";
                }
                System.Collections.Generic.IReadOnlyList<string> files = AppCore.Copyright_LorriVik_g36;
                System.Collections.Generic.IReadOnlyList<int> lineNumbers = AppCore.InterruptedStatementLineNumbers;
                // The file list and the line numbers are read with the same index as the
                // statements, so all three lists must be parallel and at least as long as the
                // statement list.
                for (int i = 0; i < statements.Count; i++) {
                    // An empty file name leaves out both the file and the line number for that
                    // entry.
                    if (files[i].Length > 0) {
                        message = message + "\r\n\r\nFile: " + files[i];
                        message = message + "\r\nLine number: " + lineNumbers[i].ToString();
                    }
                    message += "\r\nThe original statement starts with:";
                    // A statement under 100 characters is shown whole and a longer one is cut to
                    // its first 100; both get a trailing ellipsis.
                    if (statements[i].Length < 100) {
                        message = message + "\r\n" + statements[i] + "...";
                    } else {
                        message = message + "\r\n" + statements[i].Substring(0, 100) + "...";
                    }
                }
                return message;
            }
            // Callers get an empty string when no statement was interrupted.
            return "";
        }
    }
    public static string WaitForTypeExtractionMessage {
        get {
            return "Wait for the extraction of .NET type information";
        }
    }
}
