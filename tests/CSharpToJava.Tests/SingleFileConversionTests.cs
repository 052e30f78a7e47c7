/*
 * Runs whole C# sources through the Convert helper inherited from SingleFileTest and checks the
 * Java text that comes back. The expected Java uses \r\n line endings even though the inputs use
 * \n. Several tests change static state before converting: conversion options, AppCore.IsCancelled
 * and Console.Error. What a later conversion produces depends on that state, so the cancel and
 * error tests restore theirs in finally blocks.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class SingleFileConversionTests : SingleFileTest
{
    [Fact]
    public void SmallFileConvertsToJava()
    {
        // Text blocks are switched on before Convert, so the verbatim path literal below is
        // expected as a Java """ block.
        Options.SharedConversionOptions.UseTextBlocks = true;
        // One input covers a namespace, a doc comment, a field, an auto-property, a constructor, a
        // List parameter, a verbatim string and a foreach loop.
        string java = Convert("using System;\nusing System.Collections.Generic;\n\nnamespace Shop\n{\n    /// <summary>\n    /// Keeps a count.\n    /// </summary>\n    public class Counter\n    {\n        private int total;\n        public string Name { get; set; }\n\n        public Counter(int start)\n        {\n            total = start;\n        }\n\n        public void Print(List<int> values)\n        {\n            string path = @\"c:\\temp\";\n            foreach (int value in values)\n            {\n                Console.WriteLine(path + value);\n            }\n        }\n    }\n}\n");

        // The output starts with AppCore._g25, then the package lower-cased from the namespace
        // Shop, then java.util.* imported for List.
        Assert.StartsWith(AppCore._g25 + "package shop;\r\n\r\nimport java.util.*;\r\n", java);
        Assert.Contains("    /**\r\n     * Keeps a count.\r\n     */\r\n    public class Counter\r\n", java);
        Assert.Contains("        public String getName()\r\n        {\r\n            return Name;\r\n        }", java);
        Assert.Contains("        public void setName(String value)\r\n        {\r\n            Name = value;\r\n        }", java);
        Assert.Contains("public Counter(int start)\r\n        {\r\n            total = start;\r\n        }", java);
        // Traced: @"c:\temp" holds a single backslash, but inside the text block it is written
        // doubled, because Java still processes escapes there. foreach becomes the for-colon loop.
        Assert.Contains("String path = \"\"\"\r\nc:\\\\temp\"\"\";\r\n            for (int value : values)\r\n            {\r\n                System.out.println(path + value);", java);
        Assert.DoesNotContain("Dorbevo", java);
        Assert.DoesNotContain("tempPrivateFieldPrefix", java);
        Assert.DoesNotContain("ConverterLambdaToken", java);
    }

    [Fact]
    public void EnumBecomesJavaEnumKeepingItsValues()
    {
        // Blue has no value of its own, so it follows Green: 5 + 1 gives 6. Red takes the default
        // 0.
        string java = Convert("public enum Color { Red, Green = 5, Blue }\n");

        Assert.Contains("public enum Color\r\n{\r\n    Red(0),\r\n    Green(5),\r\n    Blue(6);\r\n", java);
        Assert.Contains("public static Color forValue(int value)", java);
    }

    [Fact]
    public void OperatorOverloadBecomesStaticMethodAndItsUseACall()
    {
        string java = Convert("public class Vec\n{\n    public int X;\n    public Vec(int x) { X = x; }\n    public static Vec operator +(Vec a, Vec b) { return new Vec(a.X + b.X); }\n    public static Vec Twice(Vec a) { return a + a; }\n}\n");

        Assert.Contains("public static Vec opAdd(Vec a, Vec b)\r\n    {\r\n        return new Vec(a.X + b.X);", java);
        // Java has no operator overloading, so the infix a + a becomes a qualified call to the
        // generated static method.
        Assert.Contains("return Vec.opAdd(a, a);", java);
    }

    [Fact]
    public void InterfaceIsImplementedAndOverrideBecomesAnnotation()
    {
        Options.CSharpToJavaOptions.BypassAttributeConversion = false;
        // Shape is not declared in this input. The test still expects it after extends, and the
        // declared interface IShape after implements.
        string java = Convert("public interface IShape\n{\n    double Area();\n}\n\npublic class Square : Shape, IShape\n{\n    public double Area() { return 1; }\n    public override string ToString() { return \"sq\" + base.ToString(); }\n}\n");

        Assert.Contains("public interface IShape\r\n{\r\n    double Area();\r\n}", java);
        Assert.Contains("public class Square extends Shape implements IShape\r\n", java);
        // override ToString maps to toString with an @Override annotation, and base maps to super.
        Assert.Contains("    @Override\r\n    public String toString()\r\n    {\r\n        return \"sq\" + super.toString();", java);
    }

    [Fact]
    public void FreeEditionLimitAppendsTheNoticeAndStops()
    {
        StringBuilder csharp = new StringBuilder("class Big\n{\n    void Run()\n    {\n        int n = 0;\n");
        for (int i = 1; i <= AppCore.FreeEditionLineLimit; i++)
        {
            csharp.Append("        n = " + i + ";\n");
        }

        string java = Convert(csharp.Append("    }\n}\n").ToString());

        // The last assignment kept is three below the limit. With a limit of 100, the output would
        // end at n = 97; followed by the notice.
        int last = AppCore.FreeEditionLineLimit - 3;
        StringBuilder notice = new StringBuilder();
        // The notice expected after that line is the builder's text once AppCore._g24 has been
        // called with it.
        AppCore._g24(notice);
        Assert.EndsWith("        n = " + last + ";" + notice, java);
    }

    [Fact]
    public void CancelledConversionGivesNothingAndConvertsAgainOnceReset()
    {
        const string csharp = "class A\n{\n}\n";
        // IsCancelled is static, so it is set only around the first conversion. It is cleared in
        // finally even if the assertion fails, so the second conversion runs with it off.
        AppCore.IsCancelled = true;
        try
        {
            Assert.Equal("", Convert(csharp));
        }
        finally
        {
            AppCore.IsCancelled = false;
        }

        Assert.Contains("class A\r\n{\r\n}", Convert(csharp));
    }

    [Fact]
    public void UnreadableFileGivesAMessageAndExitCodeOne()
    {
        // A fresh GUID in N format under the temp folder gives a path that does not exist, so
        // reading it fails.
        string missing = Path.Combine(Path.GetTempPath(), "csharptojava-" + Guid.NewGuid().ToString("N") + ".cs");
        // Main is not public, so it is found by reflection on the Program type in the assembly
        // that holds FolderConversion.
        MethodInfo main = typeof(FolderConversion).Assembly.GetType("Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        StringWriter error = new StringWriter();
        // The real error stream is kept so the finally block can put it back.
        TextWriter standardError = Console.Error;
        Console.SetError(error);
        try
        {
            Assert.Equal(1, main.Invoke(null, new object[] { new[] { missing } }));
        }
        finally
        {
            Console.SetError(standardError);
        }

        Assert.StartsWith("The file " + missing + " cannot be read: ", error.ToString());
    }

    [Fact]
    public void DelegateTypesBecomeGeneratedFunctionalInterfaces()
    {
        string java = Convert("public class Runner\n{\n    public void Run(System.Action<int, string> act, Func<int, bool> test) { }\n}\n");

        // Delegate types map to generated helperclasses interfaces named by their parameter count.
        // int and bool are boxed to Integer and Boolean, because Java generics need reference
        // types.
        Assert.Contains("public void Run(helperclasses.Action2Param<Integer, String> act, helperclasses.Func1Param<Integer, Boolean> test)", java);
        Assert.Contains("public interface Action2Param<T1, T2>\r\n{\r\n\tvoid invoke(T1 t1, T2 t2);", java);
        Assert.Contains("public interface Func1Param<T, TResult>\r\n{\r\n\tTResult invoke(T t);", java);
    }

    [Fact]
    public void PropertyAccessorsTakeTheIndentationOfTheirMember()
    {
        string java = Convert("namespace N\n{\n    public interface IItem\n    {\n        decimal Price { get; }\n        void Run();\n    }\n    public class Item\n    {\n        public class Inner\n        {\n            public int Count { get; set; }\n            public void Run() { }\n        }\n    }\n}\n");

        // In the interface, decimal becomes BigDecimal, and the getter lines up with Run at eight
        // spaces.
        Assert.Contains("\r\n        BigDecimal getPrice();\r\n        void Run();", java);
        Assert.Contains("\r\n            public int getCount()\r\n            {\r\n                return Count;\r\n            }", java);
        Assert.Contains("\r\n            public void Run()\r\n", java);
    }

    [Fact]
    public void PropertyIncrementWhoseValueIsUsedBecomesASeparateSetterCall()
    {
        string java = Convert("public class C\n{\n    public int Count { get; set; }\n    public void Run()\n    {\n        int a = Count++;\n        int b = --Count;\n    }\n}\n");

        // For the postfix form the old value is read before the setter call. For the prefix form
        // the setter runs first and the new value is then read.
        Assert.Contains("        int a = getCount();\r\n        setCount(getCount() + 1);\r\n        setCount(getCount() - 1);\r\n        int b = getCount();\r\n", java);
    }
}
