/*
 * Wraps small groups of members in one fixed Counter class, converts it and checks single lines of
 * the Java output. Each test covers one rule for symbols and variables: properties, readonly
 * fields, list Count, ref and out arguments, optional parameters, library properties, collections,
 * LINQ and nullables. The constructor calls SettingsFile.Use before every test, because xUnit
 * creates a new instance per test. Some tests then flip a static option between two conversions of
 * the same members and compare the two outputs.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class SymbolAndVariableTests
{
    public SymbolAndVariableTests()
    {
        SettingsFile.Use();
    }

    /// <summary>
    /// System and System.Collections.Generic are imported so List and Version resolve. The members
    /// text must end with CRLF, or the closing brace joins its last line.
    /// </summary>
    private static string Java(string members)
    {
        return CSharpToJavaConversion.ConvertFile("using System;\r\nusing System.Collections.Generic;\r\n\r\npublic class Counter\r\n{\r\n" + members + "}\r\n", "Counter.cs", false);
    }

    [Fact]
    public void PropertyUseBecomesItsGetterAndSetterCalls()
    {
        string java = Java("    public int Size { get; set; }\r\n    public void Run()\r\n    {\r\n        Size = 4;\r\n        int s = Size;\r\n    }\r\n");

        // Assigning Size becomes a setSize call, and reading it becomes a getSize call.
        Assert.Contains("        setSize(4);\r\n        int s = getSize();\r\n", java);
    }

    [Fact]
    public void ReadonlyFieldBecomesFinal()
    {
        Assert.Contains("    private final int x = 5;\r\n", Java("    private readonly int x = 5;\r\n"));
    }

    [Fact]
    public void CountOfAListBecomesSize()
    {
        // items is declared as a List field, and its Count maps to Java's size().
        Assert.Contains("        int n = items.size();\r\n", Java("    private List<int> items = new List<int>();\r\n    public void Run()\r\n    {\r\n        int n = items.Count;\r\n    }\r\n"));
    }

    [Fact]
    public void RefAndOutArgumentsGoThroughTemporariesAndARefParameterIsPassedOn()
    {
        // Three cases sit in one class: a ref parameter passed on again, another object's field
        // passed by ref, and this.total passed as out.
        string java = Java("    private int total;\r\n    public void Change(ref int count)\r\n    {\r\n        Change(ref count);\r\n    }\r\n    public void Get(out int value)\r\n    {\r\n        value = 1;\r\n    }\r\n    public void Run(Counter other)\r\n    {\r\n        Change(ref other.total);\r\n        Get(out this.total);\r\n    }\r\n");

        // Inside Change, count is already a wrapper, so it is passed as is with no temporary.
        Assert.Contains("        Change(count);\r\n", java);
        // The field is copied into a wrapper named after it, and the call receives the wrapper.
        // refArgValue is then written back to the field.
        Assert.Contains("        helperclasses.RefObject<Integer> tempRef_total = new helperclasses.RefObject<Integer>(other.total);\r\n        Change(tempRef_total);\r\n        other.total = tempRef_total.refArgValue;\r\n", java);
        // The out wrapper starts empty because the callee assigns it. Its outArgValue is then
        // copied into the field.
        Assert.Contains("        helperclasses.OutObject<Integer> tempOut_total = new helperclasses.OutObject<Integer>();\r\n        Get(tempOut_total);\r\n        this.total = tempOut_total.outArgValue;\r\n", java);
    }

    [Fact]
    public void LeftOutOptionalArgumentGetsAnOverloadOrItsDefaultInTheCall()
    {
        string members = "    public void Add(int a, int b = 3)\r\n    {\r\n    }\r\n    public void Run()\r\n    {\r\n        Add(1);\r\n    }\r\n";
        // The option is flipped between two conversions of the same members, so each output
        // reflects one setting.
        Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters = false;
        string withDefault = Java(members);
        Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters = true;
        string withOverload = Java(members);

        // With overloads on, a one-parameter Add is generated that forwards the default 3, and the
        // call stays Add(1).
        Assert.Contains("void Add(int a)\r\n    {\r\n        Add(a, 3);\r\n    }\r\n", withOverload);
        Assert.Contains("        Add(1);\r\n", withOverload);
        // With overloads off, the default 3 is written into the call instead, and no overload is
        // generated.
        Assert.Contains("        Add(1, 3);\r\n", withDefault);
        Assert.DoesNotContain("void Add(int a)", withDefault);
    }

    [Fact]
    public void LibraryPropertyBecomesItsGetterOnlyWhenTheOptionIsOn()
    {
        string members = "    public int Run(Version version)\r\n    {\r\n        return version.Major;\r\n    }\r\n";
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = true;
        string getter = Java(members);
        Options.CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences = false;
        string kept = Java(members);

        Assert.Contains("        return version.Major;\r\n", kept);
        // version.Major is rewritten as a getter call only when the option is on.
        Assert.Contains("        return version.getMajor();\r\n", getter);
    }

    [Fact]
    public void CollectionInitializerBecomesArraysAsList()
    {
        // The initializer values become an Arrays.asList call wrapped in a new ArrayList, with int
        // boxed to Integer.
        Assert.Contains("        var list = new ArrayList<Integer>(Arrays.asList( 1, 2, 3 ));\r\n", Java("    public void Run()\r\n    {\r\n        var list = new List<int> { 1, 2, 3 };\r\n    }\r\n"));
    }

    [Fact]
    public void LinqToListCollectsAndImportsTheStreamPackage()
    {
        // Where becomes filter on a stream, and the lambda arrow becomes ->. ToList becomes a
        // collect with Collectors.toList.
        string java = Java("    public void Run(List<int> items)\r\n    {\r\n        var evens = items.Where(x => x > 1).ToList();\r\n    }\r\n");

        Assert.Contains("import java.util.stream.*;\r\n", java);
        Assert.Contains("        var evens = items.stream().filter(x -> x > 1).collect(Collectors.toList());\r\n", java);
    }

    [Fact]
    public void EmptyCollectionExpressionAssignedToAListFieldBecomesANewList()
    {
        // The empty [] takes its type from the List<int> field it is assigned to, giving a new
        // ArrayList<Integer>.
        Assert.Contains("        items = new ArrayList<Integer>();\r\n", Java("    private List<int> items;\r\n    public void Run()\r\n    {\r\n        items = [];\r\n    }\r\n"));
    }

    [Fact]
    public void QualifiedStreamTypeGetsTheAmbiguousStreamWarning()
    {
        // The fully qualified name System.IO.Stream is enough to bring in the warning comment.
        Assert.Contains("// WARNING: The .NET 'Stream' type has no single Java equivalent", Java("    public void Run(System.IO.Stream s)\r\n    {\r\n    }\r\n"));
    }

    [Fact]
    public void RefArgumentThatIsALocalVariableGoesThroughATemporaryAndIsWrittenBack()
    {
        // A local passed by ref is handled like a field: copied into a RefObject temporary and
        // written back after the call.
        string java = Java("    public void Change(ref int x)\r\n    {\r\n    }\r\n    public void Run()\r\n    {\r\n        int c = 0;\r\n        Change(ref c);\r\n    }\r\n");

        Assert.Contains("        helperclasses.RefObject<Integer> tempRef_c = new helperclasses.RefObject<Integer>(c);\r\n        Change(tempRef_c);\r\n        c = tempRef_c.refArgValue;\r\n", java);
    }

    [Fact]
    public void RefParameterPassedAsOutAndOutParameterPassedAsRefAreWrittenBackIntoTheirWrappers()
    {
        // Inside Run, r and o are already wrappers. After each call the value goes into their
        // wrapper field instead of replacing r or o.
        string java = Java("    public void Get(out int v)\r\n    {\r\n        v = 2;\r\n    }\r\n    public void Change(ref int v)\r\n    {\r\n    }\r\n    public void Run(ref int r, out int o)\r\n    {\r\n        o = 1;\r\n        Get(out r);\r\n        Change(ref o);\r\n    }\r\n");

        // r is a ref parameter passed as out, so the out temporary's value is stored into
        // r.refArgValue.
        Assert.Contains("        Get(tempOut_r);\r\n        r.refArgValue = tempOut_r.outArgValue;\r\n", java);
        // o is an out parameter passed as ref, so the ref temporary's value is stored into
        // o.outArgValue.
        Assert.Contains("        Change(tempRef_o);\r\n        o.outArgValue = tempRef_o.refArgValue;\r\n", java);
    }

    [Fact]
    public void NullableParameterFieldLocalAndPropertyGetNullTestsAndUnboxing()
    {
        // Nullables appear as a field, a property, a parameter and a local, used through HasValue,
        // Value and GetValueOrDefault.
        string java = Java("    private int? maybe;\r\n    public int? Age { get; set; }\r\n    public int Get(int? x)\r\n    {\r\n        long? y = 2;\r\n        if (x.HasValue && y.HasValue)\r\n            return x.Value;\r\n        if (!Age.HasValue)\r\n            maybe = 3;\r\n        return maybe.GetValueOrDefault(7);\r\n    }\r\n");

        // long? becomes Long with 2 written as 2L. HasValue becomes a null test, and Value becomes
        // intValue().
        Assert.Contains("        Long y = 2L;\r\n        if (x != null && y != null)\r\n            return x.intValue();\r\n", java);
        // The property is read through getAge(). GetValueOrDefault(7) becomes a conditional that
        // yields 7 when maybe is null.
        Assert.Contains("        if (getAge() == null)\r\n            maybe = 3;\r\n        return (maybe == null ? 7 : maybe.intValue());\r\n", java);
    }
}
