/*
 * Checks helper output and option-driven output through SingleFileTest.Convert. The first test
 * covers TryParse with an out declaration in an if or while header; the second covers package and
 * import names, and automatic properties with ConvertAutomaticPropertiesToFields on.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class OptionsAndHelperOutputTests : SingleFileTest
{
    [Fact]
    public void OutArgumentOfAHeaderIsSetAtTheStartOfItsBodyAndItsHelperClassesAreOutput()
    {
        // Three header forms: an if whose body is a single return, a while, and an if with an
        // else, where n must be copied in before the then-branch.
        string java = Convert("class Parser\n{\n    int Read(string text)\n    {\n        if (int.TryParse(text, out int amount)) return amount;\n        while (int.TryParse(text, out int w)) text = \"\";\n        if (int.TryParse(text, out int n)) w = n; else w = 0;\n        return 0;\n    }\n}\n");

        // The single-statement body gains braces so that the copy from tempOut_amount.outArgValue
        // runs before return.
        Assert.Contains("        if (helperclasses.TryParseHelper.tryParseInt(text, tempOut_amount))\r\n        {\r\n            amount = tempOut_amount.outArgValue;\r\n            return amount;\r\n", java);
        Assert.Contains("        while (helperclasses.TryParseHelper.tryParseInt(text, tempOut_w))\r\n        {\r\n            w = tempOut_w.outArgValue;\r\n", java);
        Assert.Contains("            n = tempOut_n.outArgValue;\r\n            w = n;\r\n        }\r\n        else\r\n        {\r\n            w = 0;\r\n", java);
        // The helper classes are appended to the same output text, indented with tabs.
        Assert.Contains("\r\npublic final class OutObject<T>\r\n{\r\n\tpublic T outArgValue;\r\n}", java);
        Assert.Contains("\r\npublic final class TryParseHelper\r\n{\r\n", java);
    }

    [Fact]
    public void PackagesAreLowerCaseAndAutomaticPropertiesCanBeFields()
    {
        // Reset in the finally, since the option is shared static state.
        Options.CSharpToJavaOptions.ConvertAutomaticPropertiesToFields = true;
        try
        {
            string java = Convert("using Shop.Billing;\n\nnamespace Shop.App\n{\n    class Person\n    {\n        public string Name { get; set; }\n        public int Age { get; private set; } = 3;\n        void Rename(Person p) { p.Name = Name; }\n    }\n}\n");

            // Namespace and using names are lower-cased for the package and import lines.
            Assert.Contains("package shop.app;\r\n", java);
            Assert.Contains("import shop.billing.*;\r\n", java);
            Assert.Contains("        public String Name;\r\n", java);
            // The property's initializer of 3 carries over to the field.
            Assert.Contains("        public int Age = 3;\r\n", java);
            Assert.Contains("            p.Name = Name;\r\n", java);
        }
        finally
        {
            Options.CSharpToJavaOptions.ConvertAutomaticPropertiesToFields = false;
        }
    }
}
