/*
 * Drives FolderConversion.Convert end to end. Each test writes C# sources, and sometimes a project
 * file, into a fresh temporary source folder. It converts them into a fresh output folder, then
 * reads the produced Java back by relative path. The assertions cover the package folder layout
 * with one Java file per top-level type, the helper class that a ref parameter pulls in, and the
 * console message for an unresolved assembly reference. They also check that property-to-getter
 * rewriting applies to types from referenced assemblies and not to the project's own types. A
 * return value of 0 from Convert is expected in every case.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CSharpToJava.Tests;

public class FolderConversionTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so these initializers give every test its own
    /// empty source and output folders; nothing here deletes them afterwards.
    /// </summary>
    private readonly string source = NewFolder();
    private readonly string output = NewFolder();

    public FolderConversionTests()
    {
        SettingsFile.Use();
    }

    /// <summary>
    /// A GUID in "N" format (32 hex digits, no hyphens) keeps repeated or parallel runs from
    /// sharing a folder, and returning FullName makes later Path.Combine results absolute.
    /// </summary>
    private static string NewFolder()
    {
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "csharptojava-folder-" + Guid.NewGuid().ToString("N"))).FullName;
    }

    /// <summary>
    /// Reads a converted file by its path relative to the output folder, e.g.
    /// "shop/data/Store.java"; a file that was not produced throws and so fails the test.
    /// </summary>
    private string Java(string relativePath)
    {
        return File.ReadAllText(Path.Combine(output, relativePath));
    }

    [Fact]
    public void FolderGivesOneJavaFilePerTypeAndTheHelperClassOneOfThemUses()
    {
        // Order takes a ref parameter, which is what the expected RefObject helper file is for;
        // Line shares Order's source file and namespace but must still come out as its own file.
        File.WriteAllText(Path.Combine(source, "Order.cs"), "using System.Collections.Generic;\r\n\r\nnamespace Shop\r\n{\r\n    public class Order\r\n    {\r\n        private List<int> lines = new List<int>();\r\n        public void Change(ref int count) { count = 2; }\r\n    }\r\n\r\n    public class Line\r\n    {\r\n    }\r\n}\r\n");
        File.WriteAllText(Path.Combine(source, "Store.cs"), "namespace Shop.Data\r\n{\r\n    public class Store\r\n    {\r\n    }\r\n}\r\n");

        Assert.Equal(0, FolderConversion.Convert(source, output));

        // Paths are turned to forward slashes and sorted ordinally, so the comparison gives the
        // same result on Windows and Unix whatever order the files are enumerated in.
        string[] files = Directory.GetFiles(output, "*", SearchOption.AllDirectories).Select(file => Path.GetRelativePath(output, file).Replace('\\', '/')).OrderBy(file => file, StringComparer.Ordinal).ToArray();
        // Namespace segments become lower-case package folders: Shop maps to shop and Shop.Data to
        // shop/data.
        Assert.Equal(new[] { "helperclasses/RefObject.java", "shop/Line.java", "shop/Order.java", "shop/data/Store.java" }, files);
        Assert.StartsWith("package shop;\r\n\r\nimport java.util.*;\r\n", Java("shop/Order.java"));
        // Line gets the same package and import header as Order although it uses no List, because
        // both come from one C# file.
        Assert.StartsWith("package shop;\r\n\r\nimport java.util.*;\r\n", Java("shop/Line.java"));
        Assert.StartsWith("package shop.data;\r\n", Java("shop/data/Store.java"));
        Assert.Contains("public final class RefObject<T>", Java("helperclasses/RefObject.java"));
    }

    [Fact]
    public void UnresolvedReferenceIsReportedOnceAndTheProjectStillConverts()
    {
        // Set before converting; the expected output below is a single console line.
        Options.AssemblyResolutionOptions.BypassAssemblyResolutionDialogs = true;
        File.WriteAllText(Path.Combine(source, "App.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\">\r\n  <ItemGroup>\r\n    <Reference Include=\"Missing.Lib, Version=1.0.0.0\">\r\n      <HintPath>lib\\Missing.Lib.dll</HintPath>\r\n    </Reference>\r\n  </ItemGroup>\r\n</Project>\r\n");
        File.WriteAllText(Path.Combine(source, "Store.cs"), "namespace Shop\r\n{\r\n    public class Store\r\n    {\r\n    }\r\n}\r\n");
        StringWriter console = new StringWriter();
        TextWriter standardOutput = Console.Out;
        // Console output is redirected to capture the message, and the finally puts back the
        // original writer even if Convert throws.
        Console.SetOut(console);
        try
        {
            Assert.Equal(0, FolderConversion.Convert(Path.Combine(source, "App.csproj"), output));
        }
        finally
        {
            Console.SetOut(standardOutput);
        }

        // Exactly one line ending in Environment.NewLine is expected, so the message must be
        // written once and nothing else may reach the console.
        Assert.Equal("The Missing.Lib assembly could not be resolved." + Environment.NewLine, console.ToString());
        // Store is still converted and placed under the lower-cased namespace folder shop.
        Assert.Contains("public class Store", Java("shop/Store.java"));
    }

    [Fact]
    public void PropertyOfATypeFromAReferencedAssemblyBecomesItsGetterCallButNotOfTheProjectsTypeOfThatName()
    {
        // This static option is turned on only for this conversion and turned off right after it.
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = true;
        File.WriteAllText(Path.Combine(source, "App.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\">\r\n  <ItemGroup>\r\n    <Reference Include=\"System.Drawing.Primitives\" />\r\n  </ItemGroup>\r\n</Project>\r\n");
        File.WriteAllText(Path.Combine(source, "Shape.cs"), "using System.Drawing;\r\n\r\nnamespace Shapes\r\n{\r\n    public class Shape\r\n    {\r\n        public int Area()\r\n        {\r\n            Size size = new Size(3, 4);\r\n            int width = size.Width;\r\n            return width;\r\n        }\r\n    }\r\n}\r\n");

        // Pen.cs has no namespace, so its output sits at the output root as Pen.java; its Color is
        // the project's own enum, with the same simple name as System.Drawing's.
        File.WriteAllText(Path.Combine(source, "Pen.cs"), "public enum Color { Red, Blue }\r\n\r\npublic class Pen\r\n{\r\n    private Color ink = Color.Red;\r\n}\r\n");

        Assert.Equal(0, FolderConversion.Convert(Path.Combine(source, "App.csproj"), output));
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = false;

        // Size comes from the referenced System.Drawing.Primitives assembly, so its Width property
        // becomes getWidth().
        Assert.Contains("int width = size.getWidth();", Java("shapes/Shape.java"));
        // The project's own Color is not the assembly's.
        Assert.Contains("private Color ink = Color.Red;", Java("Pen.java"));
    }
}
