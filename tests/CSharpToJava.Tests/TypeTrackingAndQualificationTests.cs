/*
 * Checks that the declared types of fields, locals, collection elements and dictionary values are
 * tracked. Those types are then used to suffix literals, add narrowing casts and turn member
 * access into Java calls.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class TypeTrackingAndQualificationTests : SingleFileTest
{
    [Fact]
    public void ValueAssignedToALongOrSmallIntegerVariableFitsItsType()
    {
        string java = Convert("class C\n{\n    private long total;\n    private byte small;\n    private short half;\n    private int wide;\n    public void Run()\n    {\n        long local = 0;\n        local = 7;\n        total = 5;\n        small = wide;\n        half = wide;\n    }\n}\n");

        // A literal assigned to a long gets the L suffix, both in a declaration and in later
        // assignments.
        Assert.Contains("        long local = 0L;\r\n", java);
        Assert.Contains("        local = 7L;\r\n", java);
        Assert.Contains("        total = 5L;\r\n", java);
        // Assigning the int field to byte or short narrows it, so an explicit cast is added.
        Assert.Contains("        small = (byte)wide;\r\n", java);
        Assert.Contains("        half = (short)wide;\r\n", java);
    }

    [Fact]
    public void MapValueAndVarFromForeachOrIndexTakeTheElementType()
    {
        // The dictionary's value type is List<int>, and the var locals take their types from
        // parts, a List<Part>.
        string java = Convert("using System.Collections.Generic;\nclass Part\n{\n    public string Name { get; set; }\n    public int Qty { get; set; }\n}\nclass C\n{\n    private Dictionary<string, List<int>> groups = new Dictionary<string, List<int>>();\n    private List<Part> parts = new List<Part>();\n    public string Run(string key)\n    {\n        groups[key].Add(1);\n        int n = groups[key].Count;\n        foreach (var p in parts)\n            n += p.Qty;\n        var first = parts[0];\n        return first.Name + n;\n    }\n}\n");

        Assert.Contains("        groups.get(key).add(1);\r\n", java);
        Assert.Contains("        int n = groups.get(key).size();\r\n", java);
        // p takes Part from the loop, so Qty becomes getQty(). parts[0] gives first the type Part,
        // so Name becomes getName().
        Assert.Contains("        for (var p : parts)\r\n            n += p.getQty();\r\n", java);
        Assert.Contains("        var first = parts.get(0);\r\n", java);
        Assert.Contains("        return first.getName() + n;\r\n", java);
    }
}
