/*
 * Converts one source whose plain statements mix out arguments, comments beside one-line if
 * bodies, and an enum compared with zero. The assertions check the exact lines and braces that
 * result.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class EndToEndRegressionTests : SingleFileTest
{
    [Fact]
    public void PlainStatementsKeepWhatTheJoinedRulesLost()
    {
        string java = Convert("public enum Mode { Off, On }\npublic class P\n{\n    private Mode m;\n    static bool Split(string s, out string left) { left = s; return true; }\n    public void Run(int x)\n    {\n        string l;\n        if (Split(\"a:b\", out l)) System.Console.WriteLine(l);\n        if (x > 1) /* big */ x = 2;\n        if (x > 3) x = 4; /* after */\n        bool off = m == 0;\n    }\n}\n");

        // The out argument goes through tempOut_l. Its value is copied back into l inside the new
        // braced body, before the original statement.
        Assert.Contains("        if (Split(\"a:b\", tempOut_l))\r\n        {\r\n            l = tempOut_l.outArgValue;\r\n            System.out.println(l);\r\n", java);
        Assert.Contains("        if (x > 1) /* big */\r\n        {\r\n            x = 2;\r\n", java);
        // A comment after a one-line if body is moved below the closing brace.
        Assert.Contains("            x = 4;\r\n        }\r\n        /* after */\r\n", java);
        // Comparing an enum field with 0 reads its int value through getValue.
        Assert.Contains("        boolean off = m.getValue() == 0;\r\n", java);
    }
}
