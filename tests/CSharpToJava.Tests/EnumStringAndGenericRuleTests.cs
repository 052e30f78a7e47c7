/*
 * Converts whole sources to check string indexing, enum casts and parsing, generic calls and
 * creations, members Java needs added, switches over enum properties, constrained type parameters,
 * a property named like its enum type, and static methods of generic classes. Most tests assert on
 * substrings of lines. One test turns on GenericTypeInference and resets it in finally.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class EnumStringAndGenericRuleTests : SingleFileTest
{
    [Fact]
    public void StringIndexerBecomesCharAt()
    {
        string java = Convert("public class P\n{\n    private string name = \"ab\";\n    public void Run(string text)\n    {\n        char second = text[1];\n        char first = name[0];\n    }\n}\n");

        // Indexing a string parameter or field becomes charAt.
        Assert.Contains("char second = text.charAt(1);", java);
        Assert.Contains("char first = name.charAt(0);", java);
    }

    [Fact]
    public void EnumCastsAndZeroArgumentsUseEnumValues()
    {
        string java = Convert("public enum Color { Red, Green, Blue }\npublic class Widget\n{\n    public Widget(Color c) { }\n    public void Run(int code, Color e)\n    {\n        int g = (int)Color.Blue;\n        int k = (int)e;\n        Color d = (Color)code;\n        int n = (int)((Color)code);\n        Color p = (Color)System.Enum.Parse(typeof(Color), \"Red\");\n        Widget w = new Widget(0);\n    }\n}\n");

        // Casting an enum constant to int reads getValue. A cast of an enum variable keeps its
        // (int) in front.
        Assert.Contains("int g = Color.Blue.getValue();", java);
        Assert.Contains("int k = (int)e.getValue();", java);
        // Casting an int to the enum goes through forValue. Enum.Parse with a literal name becomes
        // valueOf.
        Assert.Contains("Color d = Color.forValue(code);", java);
        Assert.Contains("int n = (Color.forValue(code)).getValue();", java);
        Assert.Contains("Color p = Color.valueOf(\"Red\");", java);
        // A 0 passed where the constructor expects a Color is converted with forValue(0).
        Assert.Contains("Widget w = new Widget(Color.forValue(0));", java);
    }

    [Fact]
    public void GenericCallsAndCreationsTakeJavaForms()
    {
        Options.SharedConversionOptions.GenericTypeInference = true;
        try
        {
            string java = Convert("using System.Collections.Generic;\npublic class Util<T>\n{\n    public U Make<U>() { return default(U); }\n    public static U Pick<U>(U a) { return a; }\n    public void Run(int n)\n    {\n        object o = Make<object>();\n        int m = Pick<int>(3);\n        T[] items = new T[n];\n        List<int> list = new List<int>();\n    }\n}\n");

            // Explicit type arguments move in front of the method name, behind this for an
            // instance method or the class name for a static one.
            Assert.Contains("Object o = this.<Object>Make();", java);
            Assert.Contains("int m = Util.<Integer>Pick(3);", java);
            // Java cannot create an array of a type parameter, so an Object array is created and
            // cast to T[].
            Assert.Contains("T[] items = (T[])new Object[n];", java);
            // With inference on, the constructor's type arguments collapse to the diamond <>.
            Assert.Contains("ArrayList<Integer> list = new ArrayList<>();", java);
        }
        finally
        {
            Options.SharedConversionOptions.GenericTypeInference = false;
        }
    }

    [Fact]
    public void MembersJavaNeedsAreAdded()
    {
        string java = Convert("using System;\nusing System.Runtime.InteropServices;\npublic struct Point\n{\n    public int X;\n    public Point(int x) { X = x; }\n}\npublic class Native\n{\n    [DllImport(\"user32.dll\")]\n    public static extern int GetDC(int h);\n    public int Round(double d) { return Convert.ToInt32(d); }\n}\n");

        // The struct declares a constructor with parameters, so an empty parameterless constructor
        // is added as well.
        Assert.Contains("    public Point()\r\n    {\r\n    }\r\n", java);
        // The DllImport library is loaded in a static initializer block.
        Assert.Contains("    static\r\n    {\r\n        System.loadLibrary(\"user32.dll\");\r\n    }\r\n", java);
        // Convert.ToInt32 of a double is routed to a helper class.
        Assert.Contains("return helperclasses.FloatingPointToInteger.toInt32(d);", java);
    }

    [Fact]
    public void CaseLabelsOfASwitchOverAnEnumPropertyLoseTheTypeQualifier()
    {
        string java = Convert("public enum Status { Open, Closed }\npublic class Order\n{\n    public Status State { get; set; }\n    public int Code()\n    {\n        switch (State)\n        {\n            case Status.Open:\n                return 1;\n        }\n        return 0;\n    }\n}\n");

        // The switch reads the property through getState(), and its case labels lose the Status
        // qualifier.
        Assert.Contains("        switch (getState())\r\n        {\r\n            case Open:\r\n", java);
    }

    [Fact]
    public void AVariableOfAConstrainedTypeParameterTakesItsConstraintsMembers()
    {
        string java = Convert("using System;\npublic class Box<T> where T : class, IComparable<T>\n{\n    private T best;\n    public bool Better(T item)\n    {\n        return item.CompareTo(best) > 0 && best.CompareTo(item) < 0;\n    }\n}\n");

        // Because T is constrained to IComparable<T>, CompareTo on T values becomes compareTo.
        Assert.Contains("        return item.compareTo(best) > 0 && best.compareTo(item) < 0;\r\n", java);
    }

    [Fact]
    public void APropertyNamedAsItsEnumTypeBecomesAccessorCallsOnlyWhereItIsAValue()
    {
        string java = Convert("using System.Collections.Generic;\npublic enum Color { Red, Blue }\npublic class Pen\n{\n    private Color ink = Color.Red;\n    public Color Color { get; set; }\n    public bool Same(Color c)\n    {\n        Color[] all = new Color[] { (Color)1 };\n        List<Color> seen = new List<Color>();\n        Color = c;\n        return Color == c;\n    }\n}\n");

        // Where Color names the type, as in the initializer, array type, cast and type argument,
        // it stays. Where it names the property's value, it becomes getColor or setColor.
        Assert.Contains("private Color ink = Color.Red;", java);
        Assert.Contains("Color[] all = new Color[] { Color.forValue(1) };", java);
        Assert.Contains("ArrayList<Color> seen = new ArrayList<Color>();", java);
        Assert.Contains("setColor(c);", java);
        Assert.Contains("return getColor() == c;", java);
    }

    [Fact]
    public void AStaticMethodOfAGenericClassDeclaresTheClassTypeParameterOnce()
    {
        string java = Convert("public class Box<T>\n{\n    public static T Pick(T a, T b)\n    {\n        return a;\n    }\n}\n");

        // Java static methods cannot use the class's type parameter, so the method declares <T>
        // itself, and only once.
        Assert.Contains("public static <T> T Pick(T a, T b)", java);
    }
}
