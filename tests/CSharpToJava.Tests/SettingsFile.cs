using System;
using System.IO;

// The converter keeps its state in static classes, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CSharpToJava.Tests;

/// <summary>
/// Points the settings store at a fresh file of the test run, so no test reads or writes the
/// user's own settings.
/// </summary>
internal static class SettingsFile
{
    public static readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "csharptojava-tests-" + Guid.NewGuid().ToString("N"), "settings.txt");

    public static void Use()
    {
        Environment.SetEnvironmentVariable(OptionStore.SettingsFileVariable, Path);
    }
}

/// <summary>
/// A test through the single-file command: it uses the settings file of the test run and
/// converts a C# text written with "\n" line breaks.
/// </summary>
public abstract class SingleFileTest
{
    protected SingleFileTest()
    {
        SettingsFile.Use();
    }

    protected static string Convert(string csharp)
    {
        return CSharpToJavaConversion.ConvertFile(csharp.Replace("\n", "\r\n"), "Program.cs");
    }
}
