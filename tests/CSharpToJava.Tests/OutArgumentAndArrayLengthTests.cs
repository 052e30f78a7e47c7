/*
 * Checks where out-argument write-backs are placed for if, while, foreach and negated-if headers,
 * and for two calls in one statement. It also checks how Length converts on arrays, strings,
 * multidimensional arrays and a class with its own Length property.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class OutArgumentAndArrayLengthTests : SingleFileTest
{
    [Fact]
    public void OutArgumentOfAHeaderWithItsBodyOnTheNextLineIsWrittenBackInTheBody()
    {
        // These bodies sit on the next line without braces; the last if has no out argument and
        // must stay unbraced.
        string java = Convert("class C\n{\n    int[] Parse(out int a) { a = 1; return new int[0]; }\n    int Add(string s, int n)\n    {\n        if (int.TryParse(s, out int a))\n            n += a;\n        while (int.TryParse(s, out int b))\n            n += b;\n        foreach (int x in Parse(out int c))\n            n += c;\n        if (n > 0)\n            n--;\n        return n;\n    }\n}\n");

        Assert.Contains("        if (helperclasses.TryParseHelper.tryParseInt(s, tempOut_a))\r\n        {\r\n            a = tempOut_a.outArgValue;\r\n            n += a;\r\n        }\r\n", java);
        Assert.Contains("        while (helperclasses.TryParseHelper.tryParseInt(s, tempOut_b))\r\n        {\r\n            b = tempOut_b.outArgValue;\r\n            n += b;\r\n        }\r\n", java);
        // foreach becomes Java's enhanced for with a colon, and the out value is written back
        // inside its body.
        Assert.Contains("        for (int x : Parse(tempOut_c))\r\n        {\r\n            c = tempOut_c.outArgValue;\r\n            n += c;\r\n        }\r\n", java);
        Assert.Contains("        if (n > 0)\r\n            n--;\r\n", java);
    }

    [Fact]
    public void ArrayAndStringLengthInAClassWithItsOwnLengthPropertyAreTheFieldsOwn()
    {
        // Words defines its own Length, so next.Length becomes a getter call, data.Length becomes
        // the array's length field and title.Length becomes length().
        string java = Convert("class Words\n{\n    private string[] data;\n    private Words next;\n    private string title;\n    public int Length => data.Length;\n    public int Both() { return this.data.Length + next.Length + title.Length; }\n}\n");

        Assert.Contains("        return data.length;\r\n", java);
        Assert.Contains("        return this.data.length + next.getLength() + title.length();\r\n", java);
    }

    [Fact]
    public void OutArgumentOfANegatedIfIsWrittenBackBeforeTheIf()
    {
        // The negated condition is stored in a boolean first, the out value is copied back, and
        // then the if tests the stored boolean.
        string java = Convert("class C\n{\n    int Parse(string s)\n    {\n        int value;\n        if (!int.TryParse(s, out value))\n        {\n            value = -1;\n        }\n        return value;\n    }\n}\n");

        Assert.Contains("        boolean tempOut_valueCondition = !helperclasses.TryParseHelper.tryParseInt(s, tempOut_value);\r\n        value = tempOut_value.outArgValue;\r\n        if (tempOut_valueCondition)\r\n        {\r\n            value = -1;\r\n", java);
        // The TryParseHelper output sets the out value to 0 and returns false on failure.
        Assert.Contains("\t\t\tresult.outArgValue = 0;\r\n\t\t\treturn false;\r\n", java);
    }

    [Fact]
    public void TheLengthOfAnElementOfARectangularArrayIsTheElementsOwnAndOfAPartialIndexTheSubarrays()
    {
        // names[0, 1] fully indexes the 2-D array and gives a string, hence length(); cube[0, 1]
        // leaves one dimension, a subarray, hence the length field.
        string java = Convert("class Grid\n{\n    private string[,] names = new string[2, 3];\n    private string[,,] cube = new string[2, 3, 4];\n    public int Sizes() { return names[0, 1].Length + cube[0, 1].Length; }\n}\n");

        Assert.Contains("        return names[0][1].length() + cube[0][1].length;\r\n", java);
    }

    [Fact]
    public void TwoCallsOfOneMethodWithOutArgumentsInAStatementAreEachConverted()
    {
        // Both write-backs follow the statement in call order, each from its own temporary.
        string java = Convert("class C\n{\n    static bool Get(string s, out int v) { v = 1; return true; }\n    void Run(string a, string b)\n    {\n        bool ok = Get(a, out int x) && Get(b, out int y);\n    }\n}\n");

        Assert.Contains("        boolean ok = Get(a, tempOut_x) && Get(b, tempOut_y);\r\n        x = tempOut_x.outArgValue;\r\n        y = tempOut_y.outArgValue;\r\n", java);
    }
}
