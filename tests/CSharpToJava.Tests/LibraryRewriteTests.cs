using Xunit;

namespace CSharpToJava.Tests;

public class LibraryRewriteTests
{
    public LibraryRewriteTests()
    {
        SettingsFile.Use();
    }

    private static string Java(string statement)
    {
        return CSharpToJavaConversion.ConvertFile("using System;\r\nusing System.IO;\r\nusing System.Linq;\r\nusing System.Collections.Generic;\r\n\r\nclass A\r\n{\r\n    void M(string s, int a, int b, List<int> xs, Stream stream)\r\n    {\r\n        " + statement + "\r\n    }\r\n}\r\n", "A.cs");
    }

    [Fact]
    public void Probe()
    {
        string[] inputs = {
            "int n = Convert.ToInt32(s);",
            "DateTime d = DateTime.Now;",
            "var ys = xs.Where(x => x > 1).Select(x => x * 2).ToList();",
            "StreamReader r = new StreamReader(stream);",
            "StreamReader r = new StreamReader(stream, true);",
            "StreamReader r = new StreamReader(stream, System.Text.Encoding.UTF8);",
        };
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (string i in inputs) sb.Append("=== " + i + "\n" + Java(i) + "\n");
        Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = false;
        Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = true;
        sb.Append("=== util date\n" + Java("DateTime d = DateTime.Now;") + "\n");
        Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = true;
        Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = false;
        Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes = false;
        Options.CSharpToJavaOptions.ConvertNullableToOptional = true;
        sb.Append("=== optional\n" + Java("int? k = a;") + "\n");
        Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes = true;
        Options.CSharpToJavaOptions.ConvertNullableToOptional = false;
        string c = "        StreamReader r = new StreamReader(stream, true);";
        JavaStreamConversion.ConvertStreamConstructors(ref c);
        sb.Append("=== direct\n" + c + "\n" + _g2208._g2250("x = new StreamReader(stream, true);", "new StreamReader(", 0, true) + "\n");
        System.IO.File.WriteAllText("/tmp/hC/probe.txt", sb.ToString());
    }
}
