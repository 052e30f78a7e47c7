/*
 * Checks property chains in which a property of another object, or a static property, is followed
 * by a member whose conversion depends on the property's type. The List<string> members tested are
 * Add and Count, and the string members are Length, ToUpper and Trim.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class PropertyChainTests : SingleFileTest
{
    [Fact]
    public void APropertyOfAnotherObjectFollowedByAMemberConvertsBothByTheirTypes()
    {
        string java = Convert("using System.Collections.Generic;\nnamespace Shop\n{\n    public class Book\n    {\n        public string Title { get; set; }\n    }\n    public class Config\n    {\n        public string Name { get; set; }\n        public List<string> Items { get; set; }\n        public static List<string> Names { get; } = new List<string>();\n    }\n    public class User\n    {\n        public void Use(Config cfg, List<Book> books)\n        {\n            cfg.Items.Add(\"x\");\n            Config.Names.Add(\"y\");\n            int c = Config.Names.Count;\n            int n = cfg.Items.Count;\n            int l = cfg.Name.Length;\n            string u = cfg.Name.ToUpper();\n            Book first = books[0];\n            string t0 = first.Title.Trim();\n            foreach (Book b in books)\n            {\n                string t = b.Title.ToUpper();\n            }\n        }\n    }\n}\n");

        // The property becomes a getter call, then its List<string> type turns Add into add and
        // Count into size().
        Assert.Contains("cfg.getItems().add(\"x\");\r\n", java);
        Assert.Contains("int n = cfg.getItems().size();\r\n", java);
        Assert.Contains("Config.getNames().add(\"y\");\r\n", java);
        Assert.Contains("int c = Config.getNames().size();\r\n", java);
        Assert.Contains("int l = cfg.getName().length();\r\n", java);
        Assert.Contains("String u = cfg.getName().toUpperCase();\r\n", java);
        // first comes from a list index and b from a foreach, so the element type Book must be
        // known to turn Title into getTitle; Trim becomes strip.
        Assert.Contains("String t0 = first.getTitle().strip();\r\n", java);
        Assert.Contains("String t = b.getTitle().toUpperCase();\r\n", java);
    }
}
