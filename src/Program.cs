/// <summary>
/// The console start of the converter.
/// </summary>
internal static class Program {
    /// <summary>
    /// The arguments select the mode. "--license" prints the licence, one argument that does not
    /// start with "-" converts a file to standard output, and two such arguments convert into an
    /// output folder. Anything else prints the usage text.
    /// </summary>
    private static int Main(string[] args) {
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        // Setting e.Cancel keeps Ctrl+C from ending the process. The handler only raises
        // AppCore.IsCancelled, and ConvertFile reads that flag once the conversion returns.
        System.Console.CancelKeyPress += (sender, e) => {
            e.Cancel = true;
            AppCore.IsCancelled = true;
        };
        if (args.Length == 1 && args[0] == "--license") {
            System.Console.WriteLine(EUAText.LicenseText("C#", TargetLanguage.LanguageName));
            return 0;
        }
        if (args.Length == 1 && !args[0].StartsWith("-", System.StringComparison.Ordinal)) {
            return ConvertFile(args[0]);
        }
        if (args.Length == 2 && !args[0].StartsWith("-", System.StringComparison.Ordinal)) {
            // The return value of the folder conversion becomes the process exit code.
            return FolderConversion.Convert(args[0], args[1]);
        }
        System.Console.WriteLine(Usage);
        // No arguments counts as a request for help and exits 0. Unrecognised arguments such as a
        // lone "-v", or three paths, exit 2.
        return args.Length == 0 ? 0 : 2;
    }

    /// <summary>
    /// Converts the C# file at path and prints the Java on standard output; the completion
    /// message (and the statements interrupted by preprocessor lines) go to standard error. A
    /// file that cannot be read, or a cancelled conversion, gives a message and exit code 1.
    /// </summary>
    private static int ConvertFile(string path) {
        string csharp;
        try {
            csharp = System.IO.File.ReadAllText(path);
        } catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException || e is System.NotSupportedException || e is System.Security.SecurityException) {
            System.Console.Error.WriteLine("The file " + path + " cannot be read: " + e.Message);
            return 1;
        }
        // Progress and result messages go to standard error, so standard output carries only the
        // Java and can be redirected to a file.
        System.Console.Error.WriteLine(ConversionMessages.ConvertingMessage);
        int startTickCount = System.Environment.TickCount;
        // Only the file name, without its folder, is passed on to the conversion.
        string java = CSharpToJavaConversion.ConvertFile(csharp, System.IO.Path.GetFileName(path));
        // The flag is checked after the conversion, so a cancelled run prints no partial Java.
        if (AppCore.IsCancelled) {
            System.Console.Error.WriteLine(ConversionMessages.CancelledMessage);
            return 1;
        }
        // Write, not WriteLine, prints the converted text unchanged.
        System.Console.Write(java);
        // The completion message receives the start tick count and the number of lines in the
        // original C# source.
        System.Console.Error.WriteLine(ConversionMessages.GetCompletionMessage(startTickCount, CodeTextSearch.SplitLines(csharp).Count));
        string interrupted = ConversionMessages.InterruptedStatementsMessage;
        // An empty message means no statement was interrupted, so nothing is written.
        if (interrupted.Length > 0) {
            System.Console.Error.WriteLine(interrupted);
        }
        return 0;
    }

    /// <summary>
    /// Lines end in "\r\n". The settings path and the environment variable name are read from
    /// OptionStore each time the text is built.
    /// </summary>
    private static string Usage {
        get {
            return "Usage: CSharpToJava <command>\r\n" +
                "  <file.cs>    convert a C# file; the Java is written to standard output\r\n" +
                "  <file.cs|folder|project.csproj> <output folder>\r\n" +
                "               convert a C# file, every .cs file below a folder, or the .cs files of a\r\n" +
                "               project into the output folder, one Java file per type\r\n" +
                "  --license    print the licence agreement\r\n" +
                "Settings file: " + OptionStore.SettingsFilePath + " (one key=value line each; the environment variable " + OptionStore.SettingsFileVariable + " names another file).";
        }
    }
}
