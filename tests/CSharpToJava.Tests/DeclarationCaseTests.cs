/*
 * Converts whole files that declare their own types and checks declaration cases: a getter-only
 * property with an initializer, a user class named like a library type, type arguments in a base
 * list, fields marked NonSerialized, and calls of extension methods.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class DeclarationCaseTests : SingleFileTest
{
    [Fact]
    public void PropertyInitializerOwnTypeNamedLikeALibraryTypeAndBaseListTypeArgumentsConvert()
    {
        string java = Convert("using System.Collections.Generic;\nnamespace Shop\n{\n    public class Bag\n    {\n        public List<string> Items { get; } = new List<string>();\n    }\n    public class Stack<T>\n    {\n        private List<T> items = new List<T>();\n        public void Push(T item) { items.Add(item); }\n    }\n    public class User\n    {\n        public void Run()\n        {\n            Stack<int> s = new Stack<int>();\n            s.Push(1);\n        }\n    }\n    public interface IRepo<T> { T Get(); }\n    public class Repo : IRepo<string>\n    {\n        public string Get() { return \"\"; }\n    }\n}\n");

        // The getter-only property with an initializer becomes a private final field, and its
        // List<string> becomes ArrayList<String>; the user's own Stack<T> keeps its name, and only
        // its int argument becomes Integer.
        Assert.Contains("        private final ArrayList<String> Items = new ArrayList<String>();\r\n", java);
        Assert.DoesNotContain("'new' keyword", java);
        Assert.Contains("    public class Stack<T>\r\n", java);
        Assert.Contains("            Stack<Integer> s = new Stack<Integer>();\r\n            s.Push(1);\r\n", java);
        Assert.Contains("    public class Repo implements IRepo<String>\r\n", java);
    }

    [Fact]
    public void ANonSerializedFieldIsTransientAndKeepsItsTypeConversionAndDefault()
    {
        string java = Convert("using System;\nnamespace Shop\n{\n    public enum Color { Red, Green }\n    [Serializable]\n    public class Box\n    {\n        [NonSerialized]\n        private Color c;\n        [NonSerialized]\n        private Func<int> f;\n    }\n}\n");

        // Each field gets transient and still gets its default: the enum field gets its first
        // constant, and the delegate field gets the Func0Param helper type and null.
        Assert.Contains("        private transient Color c = Color.values()[0];\r\n        private transient helperclasses.Func0Param<Integer> f = null;\r\n", java);
    }

    [Fact]
    public void AnExtensionMethodCallIsACallOfTheStaticMethodOnItsClass()
    {
        string java = Convert("namespace Shop\n{\n    public static class TextTools\n    {\n        public static string Twice(this string s) { return s + s; }\n        public static string Repeat(this string s, int n) { return s; }\n    }\n    public class User\n    {\n        public string Twice() { return \"\"; }\n        public string Run(string name, User other)\n        {\n            return name.Twice() + name.Repeat(3) + other.Twice();\n        }\n    }\n}\n");

        // name is a string, so its extension calls become static calls with name as the first
        // argument; other is a User, whose own Twice method keeps the instance call.
        Assert.Contains("            return TextTools.Twice(name) + TextTools.Repeat(name, 3) + other.Twice();\r\n", java);
    }
}
