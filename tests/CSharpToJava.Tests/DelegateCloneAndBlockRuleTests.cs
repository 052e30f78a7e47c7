/*
 * Converts whole sources to check delegates, multi-dimensional arrays, struct copies, enum flags
 * and switches, assertions, array helpers, and events whose handlers belong to another object.
 * Assertions match full output lines.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class DelegateCloneAndBlockRuleTests : SingleFileTest
{
    [Fact]
    public void DelegateCreationsBecomeMethodReferencesAndLambdas()
    {
        string java = Convert("public delegate int Calc(int a, int b);\npublic class P\n{\n    private int Add(int a, int b) { return a + b; }\n    private static int Mul(int a, int b) { return a * b; }\n    public void Use(Calc c) { }\n    public Calc Run()\n    {\n        Use(new Calc(P.Mul));\n        Use(new Calc((a, b) => a - b));\n        return new Calc(Add);\n    }\n}\n");

        // A static method group becomes P::Mul. A lambda takes its parameter types from the
        // delegate Calc.
        Assert.Contains("        Use(P::Mul);\r\n", java);
        Assert.Contains("        Use((int a, int b) -> a - b);\r\n", java);
        // A method group for an instance method becomes a reference through this.
        Assert.Contains("        return this::Add;\r\n", java);
    }

    [Fact]
    public void MultiDimensionalArraysAndStructCopies()
    {
        string java = Convert("public struct Pt\n{\n    public int X;\n}\npublic class G\n{\n    public int this[int a, int b] { get { return a; } }\n}\npublic class P\n{\n    private int[,] grid = new int[3, 4];\n    public Pt Run(Pt p, int[,] m, G g)\n    {\n        grid[0, 1] = g[1, 2];\n        return p;\n    }\n}\n");

        // int[,] becomes int[][], and new int[3, 4] becomes new int[3][4].
        Assert.Contains("    private int[][] grid = new int[3][4];\r\n", java);
        Assert.Contains("    public Pt Run(Pt p, int[][] m, G g)\r\n", java);
        // Two-index element access becomes [0][1]. The two-argument indexer of G becomes get(1,
        // 2).
        Assert.Contains("        grid[0][1] = g.get(1, 2);\r\n", java);
        // Returning the struct parameter returns a copy via clone, which preserves C#'s
        // copy-by-value for structs in Java.
        Assert.Contains("        return p.clone();\r\n", java);
        // The generated clone builds a new Pt and copies each field.
        Assert.Contains("    public Pt clone()\r\n    {\r\n        Pt varCopy = new Pt();\r\n\r\n        varCopy.X = this.X;\r\n", java);
    }

    [Fact]
    public void EnumSwitchAndFlagOperandsUseTheJavaEnum()
    {
        string java = Convert("using System;\npublic enum Opts { None = 0, A = 1, B = 2, Predicate = 4 }\npublic class P\n{\n    public int Run(Opts o, Opts p)\n    {\n        Opts both = o | p;\n        o |= Opts.B;\n        switch (o)\n        {\n            case Opts.A:\n                return 1;\n            case Opts.Predicate:\n                return 2;\n        }\n        return 0;\n    }\n}\n");

        // | on enum values goes through their int values and converts the result back with
        // forValue.
        Assert.Contains("        Opts both = Opts.forValue(o.getValue() | p.getValue());\r\n", java);
        Assert.Contains("        o = Opts.forValue(o.getValue() | Opts.B.getValue());\r\n", java);
        // Case labels drop the enum type qualifier, as Java requires. The constant named Predicate
        // keeps its name.
        Assert.Contains("            case A:\r\n", java);
        Assert.Contains("            case Predicate:\r\n", java);
    }

    [Fact]
    public void AssertStatementsAndArrayMethodsBecomeJava()
    {
        string java = Convert("using System;\nusing System.Diagnostics;\npublic class P\n{\n    public void Run(int[] a, int[] b, int v)\n    {\n        Debug.Assert(v > 0);\n        Assert.IsFalse(v > 9);\n        Assert.AreEqual(v, 3);\n        Array.Copy(a, b, 3);\n        Array.Sort(a);\n    }\n}\n");

        Assert.Contains("        assert v > 0;\r\n", java);
        // Assert.IsFalse becomes an assert of the negated condition.
        Assert.Contains("        assert !(v > 9);\r\n", java);
        Assert.Contains("        assert v == 3;\r\n", java);
        // Array.Copy gains zero source and destination offsets for System.arraycopy.
        Assert.Contains("        System.arraycopy(a, 0, b, 0, 3);\r\n", java);
        Assert.Contains("        Arrays.sort(a);\r\n", java);
    }

    [Fact]
    public void AnEventHandlerRaiseAndHandlerUseTheHelperTypesAndAnotherObjectsMethodSubscribes()
    {
        string java = Convert("using System;\nnamespace Probe\n{\n    public class C\n    {\n        public event EventHandler Changed;\n        public void Touch()\n        {\n            if (Changed != null)\n                Changed(this, EventArgs.Empty);\n        }\n        public void Seen(object sender, EventArgs e) { }\n        public static void Hook(C c)\n        {\n            c.Changed += c.Seen;\n            c.Changed -= c.Seen;\n        }\n    }\n}\n");

        // Raising the event inside the null check becomes a loop over its listeners, typed with
        // the helper EventHandler.
        Assert.Contains("                for (helperclasses.EventHandler<helperclasses.EventArgs> listener : Changed.listeners())\r\n", java);
        Assert.Contains("        public void Seen(Object sender, helperclasses.EventArgs e)\r\n", java);
        // A handler on another object is keyed by the full text "c.Seen", and removal uses the
        // same key.
        Assert.Contains("            c.Changed.addListener(\"c.Seen\", (Object sender, helperclasses.EventArgs e) -> c.Seen(sender, e));\r\n", java);
        Assert.Contains("            c.Changed.removeListener(\"c.Seen\");\r\n", java);
    }
}
