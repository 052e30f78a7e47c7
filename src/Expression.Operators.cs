/*
 * Finds the operator overloads a type supports so the operator passes can match against them.
 * GetOperatorOverloads picks the list for the type, and OperatorOverloadExists keeps the entries
 * of one operator kind.
 */
using System.Collections.Generic;
using static TypeConversions;
using static ConversionOptions;
using static NameParser;

static partial class CSharpToJavaConverter
{
    /// <summary>
    /// BigDecimal and BigInteger, judged by the Java name, get fixed lists; other types go through
    /// ClassOverloadLookup unless cSharpNetLibraries is set. Only a null result, not an empty list,
    /// lets a primitive type fall back to == and != alone, and generic types, ref level above 0,
    /// java.lang types and System.Type are excluded from that fallback.
    /// </summary>
    public static IReadOnlyList<Operator>? GetOperatorOverloads(string typeName, int startIndex)
    {
        IReadOnlyList<Operator>? overloads = null;

        string javaType = TypeNames.ToJava(typeName);
        if (javaType == "java.math.BigDecimal")
            overloads = _bigDecimal;
        else if (javaType == "java.math.BigInteger")
            overloads = _bigInteger;
        else if (!cSharpNetLibraries)
            overloads = ClassOverloadLookup.GetOperatorOverloads(typeName, startIndex);

        if (overloads == null && !typeName.EndsWith('>') && GetRefLevel(typeName) == 0 &&
            !typeName.StartsWith("java.lang") && typeName != "System.Type")
        {
            if (IsPrimitiveTypeConvertedFromStruct(typeName) || PrimitiveTypeLookup.IsPrimitiveTypeWithoutStruct(typeName))
                overloads =
                [
                    new Operator(JavaToCSharpConverter.Operators.OpEquality),
                    new Operator(JavaToCSharpConverter.Operators.OpInequality),
                ];
        }

        return overloads;
    }

    /// <summary>
    /// Always creates a new list, which is empty when no entry's OperatorType equals the operator.
    /// </summary>
    private static bool OperatorOverloadExists(IReadOnlyList<Operator> overloads, JavaToCSharpConverter.Operators @operator, out List<Operator> operatorOverloads)
    {
        operatorOverloads = new List<Operator>();
        foreach (Operator overload in overloads)
            if (overload.OperatorType == @operator)
                operatorOverloads.Add(overload);

        return operatorOverloads.Count > 0;
    }

}
