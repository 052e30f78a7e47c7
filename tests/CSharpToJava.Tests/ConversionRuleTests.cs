/*
 * Tests individual conversion steps directly rather than whole files: issue comments, operator
 * declarations and their uses, import collection, type replacement and functional interface
 * sources. xUnit builds a new instance for each test, so the constructor runs SettingsFile.Use
 * before every test. Several tests clear shared conversion state first, so entries left by earlier
 * tests cannot change the result.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace CSharpToJava.Tests;

public class ConversionRuleTests
{
    public ConversionRuleTests()
    {
        SettingsFile.Use();
    }

    [Fact]
    public void RecordedIssueIsWrittenAsItsRegisteredComment()
    {
        // Clearing first stops issues recorded by earlier tests from appearing in the output.
        ConversionIssueCollector.ClearPendingIssues();
        _g387.CurrentLine = "        event Handler Changed;";
        ConversionIssueCollector.RecordIssue(ConversionIssue.PartialEvents);
        // The issue is recorded twice, yet the expected output holds a single comment.
        ConversionIssueCollector.RecordIssue(ConversionIssue.PartialEvents);
        StringBuilder output = new StringBuilder();

        ConversionIssueCollector.WritePendingIssues(output);

        // The expected comment has the same eight-space indentation as the line set on
        // _g387.CurrentLine, and it names the current product.
        Assert.Equal("        // TODO: Partial events are not converted by " + CSharpToJavaLogic.AppCore.CurrentProductName + ":", output.ToString());
    }

    [Fact]
    public void OperatorDeclarationBecomesAnOrdinaryMethodHeader()
    {
        string binary = "public static Money operator +(Money a, Money b)";
        string conversion = "public static explicit operator Cents(Money m)";

        CSharpToJavaConverter.ConvertOperatorDeclaration(ref binary);
        CSharpToJavaConverter.ConvertOperatorDeclaration(ref conversion);

        // A binary + becomes a method named opAdd. An explicit conversion to Cents becomes toCents
        // with Cents as its return type.
        Assert.Equal("public static Money opAdd(Money a, Money b)", binary);
        Assert.Equal("public static Cents toCents(Money m)", conversion);
    }

    [Fact]
    public void UseOfAnOverloadedOperatorBecomesACallOfItsMethod()
    {
        ConversionState.ClearInstanceData();
        // The operator is registered for Money, and a and b are declared with type Money, so the
        // converter can match the operand types to this overload.
        ClassOverloadLookup.AddOperator("Money", 0, "public static Money operator +(Money a, Money b)");
        SymbolTable.Instance.AddGlobalVariable("a", "", "", false, "Money", false, 0, JavaStreamType.None);
        SymbolTable.Instance.AddGlobalVariable("b", "", "", false, "Money", false, 0, JavaStreamType.None);
        string code = "Money c = a + b;";
        int literalCount = 0;

        CSharpToJavaConverter.ConvertOperators(ref code, new List<string>(), ref literalCount);

        // The use of + becomes a call of the static opAdd on the operands' type.
        Assert.Equal("Money c = Money.opAdd(a, b);", code);
    }

    [Fact]
    public void JavaUtilQualifiersGiveOneImportLine()
    {
        NamespaceImportList imports = new NamespaceImportList();
        string line = "java.util.ArrayList<Integer> list = new java.util.ArrayList<Integer>(); java.util.function.Predicate p;";

        imports.RemoveNamespaceQualifiers(ref line);

        // Only direct java.util types lose their qualifier. java.util.function.Predicate keeps its
        // qualifier, because java.util.* does not import subpackages.
        Assert.Equal("ArrayList<Integer> list = new ArrayList<Integer>(); java.util.function.Predicate p;", line);
        Assert.Equal("import java.util.*;", imports.GetImportStatements(new StringBuilder("package shop;\r\n")));
        // When the text passed in already contains the wildcard import, no second one is produced.
        Assert.Equal("", imports.GetImportStatements(new StringBuilder("import java.util.*;\r\n")));
    }

    [Fact]
    public void GenericTypeReferencesInBothSpellingsAreReplaced()
    {
        ConversionState.ClearInstanceData();
        TypeReplacement replacement = new TypeReplacement("System.Collections.Generic.List", "List", "java.util.ArrayList", true);
        string line = "List<int> a = new System.Collections.Generic.List<int>(); List <string> b;";

        replacement.ReplaceReferences(ref line);

        // Both the fully qualified name and the short name are replaced when followed by type
        // arguments. "List <string>" is matched too, and the space before the angle bracket is
        // dropped.
        Assert.Equal("java.util.ArrayList<int> a = new java.util.ArrayList<int>(); java.util.ArrayList<string> b;", line);
    }

    [Fact]
    public void TypeReferencesAreReplacedButNotMemberQualifiersOrVariables()
    {
        ConversionState.ClearInstanceData();
        TypeReplacement replacement = new TypeReplacement("System.Random", "Random", "java.util.Random", false);
        string line = "System.Random r = new Random(1); Random.Shared.Next(); int Random = 2;";

        replacement.ReplaceReferences(ref line);

        // Random.Shared, a member qualifier, and the variable named Random stay as written. Only
        // uses of Random as a type are replaced.
        Assert.Equal("java.util.Random r = new java.util.Random(1); Random.Shared.Next(); int Random = 2;", line);
    }

    [Fact]
    public void ActionWithTwoParametersGivesItsInterfaceSource()
    {
        // Reset empties the interface list, so only the interface added here is expected.
        FunctionalInterfaces.Reset();

        FunctionalInterfaces.AddAction(2);

        // A two-parameter Action becomes the generic interface Action2Param in the helperclasses
        // package, with a void invoke method.
        Assert.Equal(new[] { "package helperclasses;\r\n\r\n@FunctionalInterface\r\npublic interface Action2Param<T1, T2>\r\n{\r\n\tvoid invoke(T1 t1, T2 t2);\r\n}" }, FunctionalInterfaces.InterfaceSources);
    }
}
