/*
 * Tests JavaFileSplitter.SplitIntoFiles, which takes one Java text and writes each top-level class
 * to its own file under folders named from the package line. It repeats the package and import
 * header in every file and adds each written path to the given list. It returns true when every
 * file is written; when one cannot be written it returns false and leaves that path out of the
 * list.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace CSharpToJava.Tests;

public class JavaFileSplitterTests
{
    [Fact]
    public void EachTopLevelClassGoesToItsOwnFileWithThePackageAndImportLines()
    {
        SettingsFile.Use();
        string folder = Path.Combine(Path.GetTempPath(), "csharptojava-split-" + System.Guid.NewGuid().ToString("N"));
        string java = "package shop.model;\r\n\r\nimport java.util.*;\r\n\r\npublic class Order\r\n{\r\n    private int id;\r\n}\r\n\r\nclass Line\r\n{\r\n    // quantity\r\n}\r\n";
        List<string> created = new List<string>();

        // The same folder is passed for both folder arguments, and the package shop.model adds
        // shop/model beneath it.
        Assert.True(JavaFileSplitter.SplitIntoFiles(java, folder, folder, created, System.Text.Encoding.UTF8));

        string packageFolder = Path.Combine(folder, "shop", "model");
        // The list order follows the order of the classes in the source text.
        Assert.Equal(new[] { Path.Combine(packageFolder, "Order.java"), Path.Combine(packageFolder, "Line.java") }, created);
        string order = File.ReadAllText(created[0]);
        string line = File.ReadAllText(created[1]);
        Assert.StartsWith("package shop.model;\r\n\r\nimport java.util.*;\r\n", order);
        Assert.StartsWith("package shop.model;\r\n\r\nimport java.util.*;\r\n", line);
        Assert.Contains("public class Order\r\n{\r\n    private int id;\r\n}", order);
        Assert.DoesNotContain("class Line", order);
        Assert.Contains("class Line\r\n{\r\n    // quantity\r\n}", line);
    }

    [Fact]
    public void AFileThatCannotBeWrittenFailsTheSplitAndIsNotListed()
    {
        SettingsFile.Use();
        string folder = Path.Combine(Path.GetTempPath(), "csharptojava-split-" + System.Guid.NewGuid().ToString("N"));
        // A directory already named Order.java makes writing that file fail.
        Directory.CreateDirectory(Path.Combine(folder, "Order.java"));
        List<string> created = new List<string>();

        // This text has no package line, so its file would go straight into folder.
        Assert.False(JavaFileSplitter.SplitIntoFiles("public class Order\r\n{\r\n}\r\n", folder, folder, created, System.Text.Encoding.UTF8));
        Assert.Empty(created);
    }
}
