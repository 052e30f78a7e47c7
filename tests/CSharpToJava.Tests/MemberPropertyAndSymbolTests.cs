/*
 * Checks how C# properties and events come out of single-file conversion through
 * SingleFileTest.Convert. Reads and writes of properties on other objects, and on the class's own
 * abstract properties, become getX and setX calls. Abstract properties become abstract accessor
 * declarations with no backing field. A base class becomes extends, and an event subscription
 * becomes an addListener call.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class MemberPropertyAndSymbolTests : SingleFileTest
{
    [Fact]
    public void PropertyOfAnotherObjectBecomesGetterAndSetterCall()
    {
        // The receivers are a local, a field and a foreach variable typed by an interface, so the
        // property's owner type must be found in each case.
        string java = Convert("namespace Demo\n{\n    public interface IAccount { string Owner { get; set; } }\n    public class Person\n    {\n        public string Name { get; set; }\n        public int Age { get; set; }\n    }\n    public class Program\n    {\n        private Person boss = new Person();\n        public string Run(IAccount[] accounts)\n        {\n            Person p = new Person();\n            p.Name = \"Ann\";\n            boss.Age++;\n            string s = p.Name + boss.Name;\n            foreach (IAccount a in accounts)\n            {\n                s += a.Owner;\n            }\n            return s;\n        }\n    }\n}\n");

        Assert.Contains("p.setName(\"Ann\");", java);
        // An increment of a property becomes a setter call whose argument reads the getter and
        // adds one.
        Assert.Contains("boss.setAge(boss.getAge() + 1);", java);
        Assert.Contains("String s = p.getName() + boss.getName();", java);
        Assert.Contains("s += a.getOwner();", java);
    }

    [Fact]
    public void AnAbstractPropertyGivesAbstractAccessorsWithoutAFieldAndItsUsesCallThem()
    {
        string java = Convert("public abstract class Shape\n{\n    public abstract double Area { get; }\n    protected abstract int Sides { get; set; }\n    public string Describe() { Sides++; return \"area \" + Area; }\n}\n");

        Assert.Contains("public abstract double getArea();", java);
        Assert.Contains("protected abstract int getSides();", java);
        // The setter's parameter is named value, as in a C# accessor.
        Assert.Contains("protected abstract void setSides(int value);", java);
        Assert.Contains("setSides(getSides() + 1);", java);
        Assert.Contains("return \"area \" + getArea();", java);
        Assert.DoesNotContain("private final double Area;", java);
    }

    [Fact]
    public void BaseClassKindAndEventWiringWithADelegateCreation()
    {
        string java = Convert("using System;\nusing System.IO;\npublic class DiskError : IOException\n{\n}\npublic class Calc\n{\n    public event EventHandler Changed;\n    public void OnChanged(object s, EventArgs e) { }\n    public void Run()\n    {\n        Changed += new EventHandler(OnChanged);\n    }\n}\n");

        Assert.Contains("public class DiskError extends IOException", java);
        // The handler is registered under its method name as a string; the rest of the argument
        // list is not checked.
        Assert.Contains("Changed.addListener(\"OnChanged\", ", java);
    }
}
