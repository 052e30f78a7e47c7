using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class CollectionAndSignatureCaseTests : SingleFileTest
{
    [Fact]
    public void CollectionsNullableSignaturesBaseTypesAndOneLineStatementsConvert()
    {
        string java = Convert("using System;\nusing System.Collections.Generic;\nusing System.Linq;\n\nclass Animal : IComparable<Animal>\n{\n    public int CompareTo(Animal other) { return 0; }\n    public int? Find(bool? all) { return null; }\n    public void Run(Dictionary<string, int> ages, List<int> xs)\n    {\n        ages[\"a\"] = 3;\n        var ordered = xs.OrderBy(x => x).ToList();\n        int total = 0;\n        foreach (int v in xs) total += v;\n        try { Console.WriteLine(1); }\n        finally { }\n    }\n}\n");

        Assert.Contains("class Animal implements java.lang.Comparable<Animal>\r\n", java);
        Assert.Contains("    public Integer Find(Boolean all)\r\n", java);
        Assert.Contains("        ages.put(\"a\", 3);\r\n", java);
        Assert.Contains("        var ordered = xs.stream().sorted(x -> x).collect(Collectors.toList());\r\n", java);
        Assert.Contains("        for (int v : xs)\r\n        {\r\n            total += v;\r\n        }\r\n", java);
        Assert.Contains("        try\r\n        {\r\n            System.out.println(1);\r\n        }\r\n", java);
    }
}
