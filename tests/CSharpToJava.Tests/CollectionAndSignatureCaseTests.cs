/*
 * Converts whole C# sources and checks exact Java lines, including the four-space indentation and
 * the "\r\n" endings the converter writes. The first test covers a generic base interface,
 * nullable types in signatures, dictionary indexing, a LINQ chain, and one-line statement bodies.
 * The second covers collection initializers whose braces sit on the lines after the declaration,
 * both as static fields and as locals.
 */
using CSharpToJavaLogic;
using Xunit;

namespace CSharpToJava.Tests;

public class CollectionAndSignatureCaseTests : SingleFileTest
{
    [Fact]
    public void CollectionsNullableSignaturesBaseTypesAndOneLineStatementsConvert()
    {
        string java = Convert("using System;\nusing System.Collections.Generic;\nusing System.Linq;\n\nclass Animal : IComparable<Animal>\n{\n    public int CompareTo(Animal other) { return 0; }\n    public int? Find(bool? all) { return null; }\n    public void Run(Dictionary<string, int> ages, List<int> xs)\n    {\n        ages[\"a\"] = 3;\n        var ordered = xs.OrderBy(x => x).ToList();\n        int total = 0;\n        foreach (int v in xs) total += v;\n        try { Console.WriteLine(1); }\n        finally { }\n    }\n}\n");

        // The generic base interface is written fully qualified as java.lang.Comparable.
        Assert.Contains("class Animal implements java.lang.Comparable<Animal>\r\n", java);
        // int? and bool? become the wrapper types Integer and Boolean.
        Assert.Contains("    public Integer Find(Boolean all)\r\n", java);
        // An assignment through the dictionary indexer becomes put(key, value).
        Assert.Contains("        ages.put(\"a\", 3);\r\n", java);
        // OrderBy becomes stream().sorted and ToList becomes collect(Collectors.toList()).
        Assert.Contains("        var ordered = xs.stream().sorted(x -> x).collect(Collectors.toList());\r\n", java);
        // The unbraced foreach body is given its own braced block on separate lines.
        Assert.Contains("        for (int v : xs)\r\n        {\r\n            total += v;\r\n        }\r\n", java);
        Assert.Contains("        try\r\n        {\r\n            System.out.println(1);\r\n        }\r\n", java);
    }

    [Fact]
    public void CollectionInitializersOnTheLinesAfterTheirDeclarationConvertLikeTheOneLineForm()
    {
        string java = Convert("using System.Collections.Generic;\n\nclass Weights\n{\n    private static readonly Dictionary<string, int> Table = new Dictionary<string, int>\n    {\n        { \"low\", 1 },\n        { \"high\", 3 }\n    };\n    private static readonly List<int> Xs = new List<int>\n    {\n        1,\n        2\n    };\n\n    public int Sum()\n    {\n        var d = new Dictionary<string, int>\n        {\n            { \"a\", 1 }\n        };\n        List<int> ys = new List<int>\n        {\n            1,\n            2\n        };\n        return Table[\"low\"] + Xs[0] + d[\"a\"] + ys[1];\n    }\n}\n");

        // Each key and value pair becomes a Map.entry passed to Map.ofEntries, which seeds the
        // HashMap. readonly becomes final.
        Assert.Contains("    private static final HashMap<String, Integer> Table = new HashMap<String, Integer>(Map.ofEntries(Map.entry(\"low\", 1), Map.entry(\"high\", 3)));\r\n", java);
        // List initializer items go through Arrays.asList, keeping the spaces just inside the
        // braces.
        Assert.Contains("    private static final ArrayList<Integer> Xs = new ArrayList<Integer>(Arrays.asList( 1, 2 ));\r\n", java);
        Assert.Contains("        var d = new HashMap<String, Integer>(Map.ofEntries(Map.entry(\"a\", 1)));\r\n", java);
        Assert.Contains("        ArrayList<Integer> ys = new ArrayList<Integer>(Arrays.asList( 1, 2 ));\r\n", java);
        // Reads through list and dictionary indexers become get calls.
        Assert.Contains("        return Table.get(\"low\") + Xs.get(0) + d.get(\"a\") + ys.get(1);\r\n", java);
    }
}
