/*
 * Checks how calls and types of the .NET library are rewritten into Java: string, Math, Convert,
 * Guid, DateTime, nullable, LINQ, stream reader and writer, Path, Enum and Type members, and
 * renamed keyword parameters. Most tests wrap statements in a method with Java and look for one
 * expected line; tests that change a date or nullable option set it back in finally, since the
 * options outlive the test.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class LibraryRewriteTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so SettingsFile.Use runs before every one.
    /// </summary>
    public LibraryRewriteTests()
    {
        SettingsFile.Use();
    }

    private static string Java(params string[] statements)
    {
        // The parameters give the statements a string s, ints a and b, a List<int> xs and a Stream
        // stream, so each member call has a known type; the lines are joined with "\r\n" and eight
        // blanks.
        return CSharpToJavaConversion.ConvertFile("using System;\r\nusing System.IO;\r\nusing System.Linq;\r\nusing System.Collections.Generic;\r\n\r\nclass A\r\n{\r\n    void M(string s, int a, int b, List<int> xs, Stream stream)\r\n    {\r\n        " + string.Join("\r\n        ", statements) + "\r\n    }\r\n}\r\n", "A.cs");
    }

    [Fact]
    public void ConvertToInt32GivesParseInt()
    {
        Assert.Contains("int n = Integer.parseInt(s);", Java("int n = Convert.ToInt32(s);"));
    }

    [Fact]
    public void StringMethodsTakeTheirJavaNamesAndSubstringItsEndIndex()
    {
        string java = Java("string u = s.ToUpper();", "string t = s.Substring(a + 1, b);", "string l = s.ToLowerInvariant() + u.ToUpperInvariant();");

        Assert.Contains("String u = s.toUpperCase();", java);
        Assert.Contains("String l = s.toLowerCase(Locale.ROOT) + u.toUpperCase(Locale.ROOT);", java);
        // C# Substring takes a length, while Java substring takes an end index: start a + 1 and
        // length b give the end a + 1 + b.
        Assert.Contains("String t = s.substring(a + 1, a + 1 + b);", java);
    }

    [Fact]
    public void SubstringWhoseStartIsACallUsesTheHelperClass()
    {
        string java = Java("string t = s.Substring(s.IndexOf(\"x\"), b);");

        // With a call as the start, the start is not copied into an end index; the StringHelper
        // substring, which takes start and length, is called instead, and the helper's source is
        // part of the output.
        Assert.Contains("String t = helperclasses.StringHelper.substring(s, s.indexOf(\"x\"), b);", java);
        Assert.Contains("public static String substring(String string, int start, int length)", java);
    }

    [Fact]
    public void MathMaxGivesMathMax()
    {
        Assert.Contains("int m = Math.max(a, b);", Java("int m = Math.Max(a, b);"));
    }

    [Fact]
    public void DateTimeNowGivesLocalDateTimeOrWithTheOptionANewDate()
    {
        Assert.Contains("LocalDateTime d = LocalDateTime.now();", Java("DateTime d = DateTime.Now;"));

        // Both date flags are switched so that only the Date form applies; finally restores the
        // LocalDateTime form that the first assert of this test relies on.
        Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = false;
        Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = true;
        try
        {
            Assert.Contains("Date d = new Date();", Java("DateTime d = DateTime.Now;"));
        }
        finally
        {
            Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = true;
            Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = false;
        }
    }

    [Fact]
    public void TicksCountsHundredNanosecondIntervalsSinceTheYearOneUnderEitherDateOption()
    {
        // The Duration from year one, month one, day one to d, divided by 100 and read as
        // nanoseconds, is a count of 100-nanosecond ticks.
        Assert.Contains("long t = Duration.between(LocalDateTime.of(1, 1, 1, 0, 0), d).dividedBy(100).toNanos();", Java("DateTime d = DateTime.Now;", "long t = d.Ticks;"));

        Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = false;
        Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = true;
        try
        {
            // getTime gives milliseconds, the zone offset turns them into local time, and one
            // millisecond is 10000 ticks of 100 nanoseconds; the expected text then adds a fixed
            // tick offset.
            Assert.Contains("long t = ((d.getTime() + TimeZone.getDefault().getOffset(d.getTime())) * 10000L + 621355968000000000L);", Java("DateTime d = DateTime.Now;", "long t = d.Ticks;"));
        }
        finally
        {
            Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime = true;
            Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate = false;
        }
    }

    [Fact]
    public void NewGuidGivesRandomUuid()
    {
        Assert.Contains("UUID g = UUID.randomUUID();", Java("Guid g = Guid.NewGuid();"));
    }

    [Fact]
    public void LinqWhereSelectChainGivesAStream()
    {
        // The chain becomes one stream: Where gives filter, Select gives map and ToList gives a
        // collect with Collectors.toList, and the lambdas take -> in place of =>.
        Assert.Contains("var ys = xs.stream().filter(x -> x > 1).map(x -> x * 2).collect(Collectors.toList());", Java("var ys = xs.Where(x => x > 1).Select(x => x * 2).ToList();"));
    }

    [Fact]
    public void NullableIntGivesIntegerOrWithTheOptionAnOptional()
    {
        Assert.Contains("Integer k;", Java("int? k;"));

        Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes = false;
        Options.CSharpToJavaOptions.ConvertNullableToOptional = true;
        try
        {
            Assert.Contains("Optional<Integer> k;", Java("int? k;"));
        }
        finally
        {
            Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes = true;
            Options.CSharpToJavaOptions.ConvertNullableToOptional = false;
        }
    }

    [Fact]
    public void StreamReaderGivesAnInputStreamReaderKeepingItsEncoding()
    {
        Assert.Contains("var r = new InputStreamReader(stream, java.nio.charset.StandardCharsets.UTF_8);", Java("var r = new StreamReader(stream, System.Text.Encoding.UTF8);"));
    }

    [Fact]
    public void StreamReaderArgumentWithoutJavaEquivalentIsDroppedUnderItsIssueComment()
    {
        // The bool argument of StreamReader has no Java counterpart: it is dropped, and the
        // warning comment goes on the line above the statement.
        Assert.Contains("// WARNING: The Java reader constructor is not identical to the following 'StreamReader' constructor - arguments without a Java equivalent are dropped:\r\n        var r = new InputStreamReader(stream);", Java("var r = new StreamReader(stream, true);"));
    }

    [Fact]
    public void DeclaredStreamReaderIsConvertedLikeTheVarForm()
    {
        Assert.Contains("// WARNING: The Java reader constructor is not identical to the following 'StreamReader' constructor - arguments without a Java equivalent are dropped:\r\n        InputStreamReader r = new InputStreamReader(stream);", Java("StreamReader r = new StreamReader(stream, true);"));
    }

    [Fact]
    public void ParameterRenamedAwayFromAJavaKeywordIsRenamedWhereItIsUsed()
    {
        // native is a Java keyword, so the parameter becomes native_ both in the signature and
        // where it is used.
        string java = CSharpToJavaConversion.ConvertFile("class A\r\n{\r\n    int H(int native) { return native + 1; }\r\n}\r\n", "A.cs");

        Assert.Contains("private int H(int native_)", java);
        Assert.Contains("return native_ + 1;", java);
    }

    [Fact]
    public void IntTryParseGivesTheHelperCallWithItsOutObjectTemporary()
    {
        string java = Java("int n;", "bool ok = int.TryParse(s, out this.n);");

        // out this.n is passed through a temporary named after n, and the helper's tryParseInt
        // with an OutObject<Integer> result is emitted into the same output.
        Assert.Contains("boolean ok = helperclasses.TryParseHelper.tryParseInt(s, tempOut_n);", java);
        Assert.Contains("public static boolean tryParseInt(String s, helperclasses.OutObject<Integer> result)", java);
    }

    [Fact]
    public void ToStringOfAPrimitiveGivesStringValueOfAndOfAnObjectToString()
    {
        string java = Java("string t = a.ToString();", "string u = xs.ToString();");

        // a is an int, which has no methods in Java, so String.valueOf takes it; xs is an object
        // and keeps toString.
        Assert.Contains("String t = String.valueOf(a);", java);
        Assert.Contains("String u = xs.toString();", java);
    }

    [Fact]
    public void ToStringOfAParenthesizedPrimitiveSumTakesTheWholeGroup()
    {
        Assert.Contains("String t = String.valueOf((a + 1));", Java("string t = (a + 1).ToString();"));
    }

    [Fact]
    public void StreamWriterWritesTakeTheWholeArgumentAndAUsingHeaderStreamIsConvertedAsAStatementIs()
    {
        string java = Java("StreamWriter w = File.CreateText(s);", "w.WriteLine(s);", "w.Write(a);", "using (StreamWriter log = new StreamWriter(\"log.txt\"))", "{", "    log.WriteLine(\"checked\");", "}", "using (StreamReader r = File.OpenText(s))", "{", "    s = r.ReadLine();", "}");

        // WriteLine appends the line separator to its whole argument, and Write of an int goes
        // through String.valueOf; a using header becomes try-with-resources, and the reader from
        // File.OpenText is read through a BufferedReader named after r.
        Assert.Contains("        w.write(s + System.lineSeparator());\r\n        w.write(String.valueOf(a));\r\n", java);
        Assert.Contains("        try (OutputStreamWriter log = new OutputStreamWriter(\"log.txt\"))\r\n        {\r\n            log.write(\"checked\" + System.lineSeparator());\r\n", java);
        Assert.Contains("        try (FileReader r = new FileReader(s))\r\n        {\r\n            BufferedReader rBufferedReader = new BufferedReader(r);\r\n            s = rBufferedReader.readLine();\r\n", java);
    }

    [Fact]
    public void ACallWithMoreArgumentsThanAnOverloadTakesTheRuleOfItsOwnOverload()
    {
        string java = Java("System.Diagnostics.Debug.Assert(a > 0, \"a must be positive\");", "string n = Enum.GetName(typeof(DayOfWeek), 1);");

        // Both calls have more arguments than a shorter overload; no not-converted message may
        // appear, and Debug.Assert keeps its message argument.
        Assert.DoesNotContain("could not be converted", java);
        Assert.Contains("        Debug.Assert(a > 0, \"a must be positive\");\r\n        String n = ", java);
    }

    [Fact]
    public void NewStringOfACharAndACountGivesRepeatCharInADeclarationAndInsideOtherStatements()
    {
        string java = Java("string t = new string('!', 3);", "s = s + new string('!', a);", "M(new string('-', 2), a, b, xs, stream);");

        Assert.Contains("        String t = helperclasses.StringHelper.repeatChar('!', 3);\r\n        s = s + helperclasses.StringHelper.repeatChar('!', a);\r\n        M(helperclasses.StringHelper.repeatChar('-', 2), a, b, xs, stream);\r\n", java);
    }

    [Fact]
    public void IsPathRootedTestsTheRootAndIsAssignableFromKeepsItsReceiver()
    {
        string java = Java("bool r = Path.IsPathRooted(s);", "bool n = !Path.IsPathRooted(s);", "bool ok = typeof(Stream).IsAssignableFrom(typeof(MemoryStream));");

        Assert.Contains("boolean r = Paths.get(s).getRoot() != null;", java);
        // The negated test flips the comparison to == null instead of keeping the ! in front of
        // it.
        Assert.Contains("boolean n = Paths.get(s).getRoot() == null;", java);
        Assert.Contains("(Stream).isAssignableFrom(", java);
        Assert.Contains("(MemoryStream));", java);
    }

    [Fact]
    public void SplitOnCharsEscapesThemInsideTheRegexClassAndKeepsTrailingEmptyStrings()
    {
        string java = Java("string[] p = s.Split('^', '-');", "string[] q = s.Split(new char[] { '^', '-' });", "string[] r = s.Split(s.ToCharArray());");

        // The chars form a regex character class with each char escaped, and the limit -1 keeps
        // trailing empty strings, which Java's split otherwise drops; chars known only at run time
        // are quoted with Pattern.quote.
        Assert.Contains("String[] p = s.split(\"[\\\\^\\\\-]\", -1);", java);
        Assert.Contains("String[] q = s.split(\"[\\\\^\\\\-]\", -1);", java);
        Assert.Contains("String[] r = s.split(\"[\" + java.util.regex.Pattern.quote(s) + \"]\", -1);", java);
    }

    [Fact]
    public void IndexOfWithACountAndAComparisonGivesTheEndIndex()
    {
        string java = Java("int i = s.IndexOf(\"a\", 2, 3, StringComparison.Ordinal);", "int j = s.IndexOf(\"a\", 2, 3, StringComparison.OrdinalIgnoreCase);");

        // Start 2 and count 3 give the end index 2 + 3; the ignore-case comparison upper-cases
        // both the string and the value searched for.
        Assert.Contains("int i = s.indexOf(\"a\", 2, 2 + 3);", java);
        Assert.Contains("int j = s.toUpperCase().indexOf(\"a\".toUpperCase(), 2, 2 + 3);", java);
    }

    [Fact]
    public void AnEqualsCallOnAVariableWhoseNameEndsInStringKeepsTheVariable()
    {
        string java = Java("string nameString = s;", "bool e = nameString.Equals(s, StringComparison.Ordinal);");

        // Only the prefix is checked: the variable name must stay before the call, whatever the
        // call becomes.
        Assert.Contains("boolean e = nameString.", java);
    }
}
