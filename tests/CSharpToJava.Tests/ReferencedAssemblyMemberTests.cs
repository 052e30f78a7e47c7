/*
 * Converts a project that references this test assembly through its HintPath. A class inheriting
 * ReferencedBaseShape uses Size by its bare name, and with
 * AdjustSyntaxOfAssemblyPropertyReferences on, each use must become a getSize or setSize call.
 */
using System;
using System.IO;
using Xunit;

namespace CSharpToJava.Tests;

/// <summary>
/// A class of an assembly a converted project references (this test assembly, by its HintPath).
/// </summary>
public class ReferencedBaseShape
{
    public int Size { get; set; }
}

public class ReferencedAssemblyMemberTests
{
    /// <summary>
    /// A new temporary folder for each test instance; the conversion writes into its out subfolder.
    /// </summary>
    private readonly string source = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "csharptojava-external-" + Guid.NewGuid().ToString("N"))).FullName;

    public ReferencedAssemblyMemberTests()
    {
        SettingsFile.Use();
    }

    [Fact]
    public void PropertyOfABaseClassFromAReferencedAssemblyUsedByItsNameBecomesItsAccessorCalls()
    {
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = true;
        // The HintPath is the file location of the loaded test assembly, so the reference points
        // at a real file.
        File.WriteAllText(Path.Combine(source, "App.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\">\r\n  <ItemGroup>\r\n    <Reference Include=\"CSharpToJava.Tests\">\r\n      <HintPath>" + typeof(ReferencedBaseShape).Assembly.Location + "</HintPath>\r\n    </Reference>\r\n  </ItemGroup>\r\n</Project>\r\n");
        File.WriteAllText(Path.Combine(source, "Box.cs"), "using CSharpToJava.Tests;\r\n\r\nnamespace Shapes\r\n{\r\n    public class Box : ReferencedBaseShape\r\n    {\r\n        public int Grow()\r\n        {\r\n            Size = 5;\r\n            return Size + 1;\r\n        }\r\n    }\r\n}\r\n");
        string output = Path.Combine(source, "out");

        Assert.Equal(0, FolderConversion.Convert(Path.Combine(source, "App.csproj"), output));
        // Turned off after the conversion so later tests see it off.
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = false;

        string java = File.ReadAllText(Path.Combine(output, "shapes", "Box.java"));
        Assert.Contains("            setSize(5);\r\n", java);
        Assert.Contains("            return getSize() + 1;\r\n", java);
    }
}
