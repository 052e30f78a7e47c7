using Xunit;

namespace CSharpToJava.Tests;

public class TypeTrackingAndQualificationTests : SingleFileTest
{
    [Fact]
    public void ValueAssignedToALongOrSmallIntegerVariableFitsItsType()
    {
        string java = Convert("class C\n{\n    private long total;\n    private byte small;\n    private short half;\n    private int wide;\n    public void Run()\n    {\n        long local = 0;\n        local = 7;\n        total = 5;\n        small = wide;\n        half = wide;\n    }\n}\n");

        Assert.Contains("        long local = 0L;\r\n", java);
        Assert.Contains("        local = 7L;\r\n", java);
        Assert.Contains("        total = 5L;\r\n", java);
        Assert.Contains("        small = (byte)wide;\r\n", java);
        Assert.Contains("        half = (short)wide;\r\n", java);
    }
}
