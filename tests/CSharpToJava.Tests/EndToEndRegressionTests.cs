using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class EndToEndRegressionTests
{
    public EndToEndRegressionTests()
    {
        SettingsFile.Use();
    }

    private static string Convert(string csharp)
    {
        return CSharpToJavaConversion.ConvertFile(csharp.Replace("\n", "\r\n"), "Program.cs");
    }

    [Fact]
    public void OutArgumentsOfUserMethodsInControlHeadersAreWrittenBack()
    {
        string java = Convert("public class P\n{\n    static bool Split(string s, out string left, out string right) { left = s; right = s; return true; }\n    public void Run()\n    {\n        string l, r;\n        if (Split(\"a:b\", out l, out r)) System.Console.WriteLine(l + r);\n        while (Split(\"c\", out l, out r))\n        {\n            r = l;\n        }\n    }\n}\n");

        Assert.Contains("        if (Split(\"a:b\", tempOut_l, tempOut_r))\r\n        {\r\n            r = tempOut_r.outArgValue;\r\n            l = tempOut_l.outArgValue;\r\n            System.out.println(l + r);\r\n", java);
        Assert.Contains("        while (Split(\"c\", tempOut_l2, tempOut_r2))\r\n        {\r\n            r = tempOut_r2.outArgValue;\r\n            l = tempOut_l2.outArgValue;\r\n            r = l;\r\n", java);
    }

    [Fact]
    public void SameLineBodiesKeepTheirBlockComments()
    {
        string java = Convert("public class P\n{\n    public void Run(int x)\n    {\n        if (x > 1) /* big */ x = 2;\n        if (x > 3) x = 4; /* after */\n    }\n}\n");

        Assert.Contains("        if (x > 1) /* big */\r\n        {\r\n            x = 2;\r\n        }\r\n", java);
        Assert.Contains("        if (x > 3)\r\n        {\r\n            x = 4;\r\n        }\r\n        /* after */\r\n", java);
    }
}
