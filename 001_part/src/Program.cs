/// <summary>
/// The console start of the converter.
/// </summary>
internal static class Program {
    private static int Main(string[] args) {
        System.Console.OutputEncoding = System.Text.Encoding.UTF8;
        System.Console.CancelKeyPress += (sender, e) => {
            e.Cancel = true;
            AppCore._g32 = true;
        };
        if (args.Length == 1 && args[0] == "--license") {
            System.Console.WriteLine(EUAText.LicenseText("C#", _g42._g70));
            return 0;
        }
        System.Console.WriteLine(Usage);
        return args.Length == 0 ? 0 : 2;
    }

    private static string Usage {
        get {
            return "Usage: CSharpToJava <command>\r\n" +
                "  --license    print the licence agreement\r\n" +
                "Settings file: " + OptionStore.SettingsFilePath + " (one key=value line each; the environment variable " + OptionStore.SettingsFileVariable + " names another file).";
        }
    }
}
