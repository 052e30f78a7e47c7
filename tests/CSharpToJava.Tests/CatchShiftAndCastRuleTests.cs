/*
 * Checks the Java text the converter gives for single statements placed in a method body: catch
 * clauses without a variable, shifts and casts of unsigned values under the shared options,
 * wrapper-class constants, boxing of ref values and of array arguments, byte sizes, BigInteger
 * remainders, CompareTo on a sum and Enum.GetNames. Each test builds a file with Java and searches
 * the result with Assert.Contains.
 */
using Xunit;

namespace CSharpToJava.Tests;

public class CatchShiftAndCastRuleTests : SingleFileTest
{
    private static string Java(params string[] statements)
    {
        // The statements become the body of M, joined with a newline and eight blanks so each sits
        // at body depth; the field u (a uint) and the parameters i, l and r are what the
        // statements use.
        string csharp = "using System;\nusing System.Collections.Generic;\n\nclass A\n{\n    uint u;\n    void M(int i, long l, ref int r)\n    {\n        " + string.Join("\n        ", statements) + "\n    }\n}\n";
        return Convert(csharp);
    }

    [Fact]
    public void CatchWithoutVariableGetsOneAndThrowRethrowsIt()
    {
        string java = Java("try", "{", "    M(i, l, ref r);", "}", "catch (ArgumentException)", "{", "    throw;", "}", "catch", "{", "    throw;", "}");

        // The first catch takes e and the bare catch takes e2, so the two names differ; the
        // expected text uses "\r\n" although the input lines end in "\n".
        Assert.Contains("catch (IllegalArgumentException e)\r\n        {\r\n            throw e;", java);
        Assert.Contains("catch (java.lang.Exception e2)\r\n        {\r\n            throw e2;", java);
    }

    [Fact]
    public void UnsignedShiftIsLogicalAndUnsignedCastsFollowTheOptions()
    {
        Assert.Contains("u = u >>> 3;", Java("u = u >> 3;"));

        // The options are shared by every later conversion, so each finally puts the flag back to
        // false even when the assert fails.
        Options.SharedConversionOptions.BitMaskUnsignedReferences = true;
        try
        {
            Assert.Contains("u = (int)(l & 0xFFFFFFFFL);", Java("u = (uint)l;"));
        }
        finally
        {
            Options.SharedConversionOptions.BitMaskUnsignedReferences = false;
        }
        Options.SharedConversionOptions.UnsignedTypesToNextLargerSignedType = true;
        try
        {
            Assert.Contains("l = (long)i;", Java("l = (uint)i;"));
        }
        finally
        {
            Options.SharedConversionOptions.UnsignedTypesToNextLargerSignedType = false;
        }
    }

    [Fact]
    public void PrimitiveMembersAndSizeOfTakeTheWrapperConstants()
    {
        string java = Java("int m = int.MaxValue;", "double d = double.MinValue;", "int s = sizeof(int);", "int b = sizeof(byte);");

        Assert.Contains("int m = Integer.MAX_VALUE;", java);
        // Java's Double.MIN_VALUE is the smallest positive double, so the most negative value is
        // the negated MAX_VALUE.
        Assert.Contains("double d = -Double.MAX_VALUE;", java);
        // Integer.SIZE / Byte.SIZE is 32 / 8, four bytes, while sizeof(byte) folds straight to 1.
        Assert.Contains("int s = (Integer.SIZE / Byte.SIZE);", java);
        Assert.Contains("int b = 1;", java);
    }

    [Fact]
    public void RefValuesAndAsListArraysAreBoxed()
    {
        string java = Java("long v = (long)r;", "List<int> li = new List<int>(new int[] { 1, 2 });");

        Assert.Contains("long v = r.refArgValue.longValue();", java);
        Assert.Contains("ArrayList<Integer> li = new ArrayList<Integer>(Arrays.asList(new Integer[] { 1, 2 }));", java);
    }

    [Fact]
    public void MarshalSizeOfIsAByteCountAndOneForAChar()
    {
        string java = Java("char c = 'a';", "int n = System.Runtime.InteropServices.Marshal.SizeOf(l);", "int k = System.Runtime.InteropServices.Marshal.SizeOf(c);");

        Assert.Contains("int n = (Long.SIZE / Byte.SIZE);", java);
        Assert.Contains("int k = 1;", java);
    }

    [Fact]
    public void BigIntegerModulusKeepsTheSignOfTheDividend()
    {
        string java = Java("System.Numerics.BigInteger x = 7;", "System.Numerics.BigInteger y = x % x;");

        Assert.Contains("x.remainder(x)", java);
    }

    [Fact]
    public void CompareToOnAParenthesizedSumRenamesTheCallAndWrapsTheSum()
    {
        Assert.Contains("int c = (new Long(l + 1)).compareTo(l);", Java("int c = (l + 1).CompareTo(l);"));
    }

    [Fact]
    public void EnumGetNamesUsesAHelperThatCompiles()
    {
        string java = Java("string[] names = Enum.GetNames(typeof(DayOfWeek));");

        Assert.Contains("E[] enumValues = enumClass.getEnumConstants();", java);
    }
}
