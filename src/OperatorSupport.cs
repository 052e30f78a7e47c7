// Other names the operator pass uses for existing enums and for OperatorMethod.
global using JavaPrecedence = OperatorPrecedence;
global using Operator = OperatorMethod;
global using OperatorOverload = OperatorMethod;

using System;
using System.Collections.Generic;

/// <summary>
/// One operator overload of a type and how a use of it is written in Java, which has no
/// operator overloading. Three forms: a library method called on the left operand
/// ("a.add(b)", "a.negate()": the BigDecimal/BigInteger tables of JavaMappings); a static method
/// of the declaring type, as a declared C# operator becomes after ConvertOperatorDeclaration
/// ("Money.opAdd(a, b)"); and equality without a method ("java.util.Objects.equals(a, b)") for
/// types whose == compares values in C# but references in Java.
/// </summary>
internal sealed class OperatorMethod
{
    public OperatorMethod(OperatorKind operatorType) : this(operatorType, "", "", "")
    {
    }

    public OperatorMethod(OperatorKind operatorType, string javaMethod) : this(operatorType, javaMethod, "", "")
    {
    }

    /// <summary>
    /// declaringType: the type whose static method javaMethod is ("" for a method of the left
    /// operand); castType: the target type of an explicit conversion ("" otherwise).
    /// </summary>
    public OperatorMethod(OperatorKind operatorType, string javaMethod, string declaringType, string castType)
    {
        OperatorType = operatorType;
        JavaMethod = javaMethod;
        DeclaringType = declaringType;
        CastType = castType;
    }

    public OperatorKind OperatorType { get; }

    public OperatorKind Kind => OperatorType;

    public string JavaMethod { get; }

    public string DeclaringType { get; }

    public string CastType { get; }

    /// <summary>
    /// Rewrites "left op right" as a call. operand is the known operand at [startIndex,
    /// endIndex) of code, the left one or (isRightOperand) the right one; the other operand is
    /// read beside the operator up to the operator's operand precedence, so "a + b * c" takes
    /// "b * c" and "a + b + c" takes "b". False, with code unchanged, when op does not stand
    /// beside the operand or the other operand is missing.
    /// </summary>
    public bool ConvertBinaryOverload(ref string code, string op, bool isRightOperand, string typeName, string operand, int startIndex, int endIndex)
    {
        if (JavaMethod.Length == 0 && OperatorType != OperatorKind.OpEquality && OperatorType != OperatorKind.OpInequality)
            return false;

        OperatorPrecedence operandLevel = CSharpToJavaConverter.GetOperandPrecedence(OperatorType);
        string left;
        string right;
        int spanStart;
        int spanEnd;
        if (isRightOperand)
        {
            int opIndex = LastNonBlank(code, startIndex - 1) - op.Length + 1;
            if (!IsAt(code, opIndex, op))
                return false;
            left = CSharpBlockLogic.GetLeftOperand(code, opIndex, operandLevel).Trim();
            if (left.Length == 0)
                return false;
            spanStart = code.LastIndexOf(left, opIndex - 1, StringComparison.Ordinal);
            if (spanStart == -1)
                return false;
            right = operand;
            spanEnd = endIndex;
        }
        else
        {
            int opIndex = FirstNonBlank(code, endIndex);
            if (!IsAt(code, opIndex, op))
                return false;
            right = CSharpBlockLogic.GetRightOperand(code, opIndex + op.Length - 1, operandLevel).Trim();
            if (right.Length == 0)
                return false;
            int rightStart = code.IndexOf(right, opIndex + op.Length, StringComparison.Ordinal);
            if (rightStart == -1)
                return false;
            left = operand;
            spanStart = startIndex;
            spanEnd = rightStart + right.Length;
        }

        string call;
        if (JavaMethod.Length == 0)
        {
            call = "java.util.Objects.equals(" + left + ", " + right + ")";
            if (OperatorType == OperatorKind.OpInequality)
                call = "! " + call;
        }
        else if (DeclaringType.Length > 0)
        {
            call = DeclaringType + "." + JavaMethod + "(" + left + ", " + right + ")";
        }
        else
        {
            // A number beside a decimal is a BigDecimal as well ("d + 1" gives "d.add(new BigDecimal(1))").
            ValueConverter number = new ValueConverter(typeName, "", "");
            number.ConvertValue(ref left, "", false, false);
            number.ConvertValue(ref right, "", false, false);
            call = Receiver(left) + "." + JavaMethod + "(" + right + ")";
        }
        code = OrdinalText.ReplaceRange(code, spanStart, spanEnd - spanStart, call);
        return true;
    }

    /// <summary>
    /// Rewrites "op operand" (isPrefix) or "operand op" as a call. An increment or decrement
    /// stores the result back ("x = Money.opIncrement(x)"), so it is converted only when it is
    /// the whole statement. False, with code unchanged, otherwise or when op does not stand
    /// beside the operand at [startIndex, endIndex).
    /// </summary>
    public bool ConvertUnaryOverload(ref string code, string op, bool isPrefix, string typeName, string operand, List<string> stringLiterals, ref int literalCount, int startIndex, int endIndex)
    {
        if (JavaMethod.Length == 0)
            return false;

        int spanStart;
        int spanEnd;
        if (isPrefix)
        {
            spanStart = LastNonBlank(code, startIndex - 1) - op.Length + 1;
            if (!IsAt(code, spanStart, op))
                return false;
            spanEnd = endIndex;
        }
        else
        {
            int opIndex = FirstNonBlank(code, endIndex);
            if (!IsAt(code, opIndex, op))
                return false;
            spanStart = startIndex;
            spanEnd = opIndex + op.Length;
        }

        string call;
        if (DeclaringType.Length > 0)
            call = DeclaringType + "." + JavaMethod + "(" + operand + ")";
        else
            call = Receiver(operand) + "." + JavaMethod + "()";

        if (OperatorType == OperatorKind.OpIncrement || OperatorType == OperatorKind.OpDecrement)
        {
            string after = code.Substring(spanEnd).Trim();
            if (code.Substring(0, spanStart).Trim().Length > 0 || (after.Length > 0 && after != ";"))
                return false;
            call = operand + " = " + call;
        }
        code = OrdinalText.ReplaceRange(code, spanStart, spanEnd - spanStart, call);
        return true;
    }

    /// <summary>
    /// For an explicit conversion: a cast "(CastType)" written right before the variable at
    /// [start, end) of line becomes a call of the conversion method, "(Foo)m" giving
    /// "Money.toFoo(m)" (javaType, the variable's type, when no declaring type is known); start
    /// and end then frame the variable inside the call. Other overloads and other text are left
    /// alone.
    /// </summary>
    public void ApplyExplicitCast(ref string line, string javaType, string expression, ref int start, ref int end)
    {
        if (OperatorType != OperatorKind.OpExplicitCast || JavaMethod.Length == 0)
            return;
        int close = LastNonBlank(line, start - 1);
        if (close == -1 || line[close] != ')')
            return;
        int open = BracketMatcher.Copyright_LorriVik_g311(line, close);
        if (open == -1 || !SameTypeName(line.Substring(open + 1, close - open - 1).Trim(), CastType))
            return;

        string variable = line.Substring(start, end - start);
        string owner = DeclaringType.Length > 0 ? DeclaringType : javaType;
        string prefix = owner + "." + JavaMethod + "(";
        line = OrdinalText.ReplaceRange(line, open, end - open, prefix + variable + ")");
        start = open + prefix.Length;
        end = start + variable.Length;
    }

    /// <summary>
    /// The operand as the receiver of a method call: in parentheses when it holds an operator
    /// or a cast ("a * b" gives "(a * b)").
    /// </summary>
    private static string Receiver(string operand)
    {
        return IdentifierReader.ContainsOperator(operand) ? IdentifierReader.SurroundWithParens(operand) : operand;
    }

    /// <summary>
    /// Type names match when equal, or when one is a qualified form of the other ("Foo" and
    /// "a.b.Foo").
    /// </summary>
    private static bool SameTypeName(string written, string declared)
    {
        return written == declared || written.EndsWith("." + declared, StringComparison.Ordinal) || declared.EndsWith("." + written, StringComparison.Ordinal);
    }

    private static bool IsAt(string code, int index, string text)
    {
        return index >= 0 && index + text.Length <= code.Length && string.CompareOrdinal(code, index, text, 0, text.Length) == 0;
    }

    private static int FirstNonBlank(string code, int index)
    {
        while (index < code.Length && char.IsWhiteSpace(code[index]))
            index++;
        return index;
    }

    private static int LastNonBlank(string code, int index)
    {
        while (index >= 0 && char.IsWhiteSpace(code[index]))
            index--;
        return index;
    }
}

/// <summary>
/// Operator overloads declared in the converted code, per declaring type: a declaration
/// "public static Money operator +(Money a, Money b)" of type Money is kept as the static method
/// the header becomes (opAdd), so a later "a + b" on Money operands becomes "Money.opAdd(a, b)".
/// </summary>
internal static class ClassOverloadLookup
{
    private static readonly Dictionary<string, List<OperatorMethod>> _overloadsByType = new Dictionary<string, List<OperatorMethod>>();

    /// <summary>
    /// The overloads declared by the type with that many generic arguments; a qualified name
    /// also finds a type recorded by its simple name. null when it declares none.
    /// </summary>
    public static IReadOnlyList<OperatorMethod> GetOperatorOverloads(string typeName, int genericArgumentCount)
    {
        if (_overloadsByType.TryGetValue(Key(typeName, genericArgumentCount), out List<OperatorMethod> overloads))
            return overloads;
        int lastDot = typeName.LastIndexOf('.');
        if (lastDot > -1 && _overloadsByType.TryGetValue(Key(typeName.Substring(lastDot + 1), genericArgumentCount), out overloads))
            return overloads;
        return null;
    }

    /// <summary>
    /// Records the operator declared by a C# member header of the type typeName (with
    /// genericArgumentCount type parameters). The method name is the one
    /// CSharpToJavaConverter.ConvertOperatorDeclaration gives the header; an explicit conversion
    /// also keeps its target type. Headers without a convertible operator are ignored.
    /// </summary>
    public static void AddOperator(string typeName, int genericArgumentCount, string declaration)
    {
        OperatorKind kind = CSharpToJavaConverter.GetOperator(declaration);
        if (kind == OperatorKind.OpNotConverted)
            return;

        string header = declaration;
        CSharpToJavaConverter.ConvertOperatorDeclaration(ref header);
        int parenthesis = header.IndexOf('(');
        if (parenthesis == -1 || header.Contains("operator"))
            return;
        string methodName = IdentifierReader.ReadWordEndingAt(header, parenthesis - 1);
        string castType = "";
        if (kind == OperatorKind.OpExplicitCast)
        {
            int nameStart = header.LastIndexOf(methodName, parenthesis, StringComparison.Ordinal);
            castType = IdentifierReader.ReadQualifiedNameEndingAt(header, nameStart - 1);
        }

        string key = Key(typeName, genericArgumentCount);
        if (!_overloadsByType.TryGetValue(key, out List<OperatorMethod> overloads))
        {
            overloads = new List<OperatorMethod>();
            _overloadsByType.Add(key, overloads);
        }
        overloads.Add(new OperatorMethod(kind, methodName, typeName, castType));
    }

    /// <summary>Forgets every recorded overload (a new file is converted).</summary>
    public static void Clear() => _overloadsByType.Clear();

    private static string Key(string typeName, int genericArgumentCount)
    {
        return genericArgumentCount > 0 ? typeName + "`" + genericArgumentCount : typeName;
    }
}

/// <summary>
/// The operator overloads of a Java type, as CSharpToJavaConverter.GetOperatorOverloads finds
/// them (VariableMapping reads the explicit conversion, increment and decrement ones).
/// </summary>
internal static class OperatorOverloads
{
    public static IReadOnlyList<OperatorMethod> Find(string javaType, int genericArgumentCount) => CSharpToJavaConverter.GetOperatorOverloads(javaType, genericArgumentCount);
}

/// <summary>
/// Operator kinds of the .NET operator methods found by reflection (op_Addition, op_Explicit,
/// ...).
/// </summary>
internal static class OperatorTable
{
    /// <summary>
    /// The kind of the .NET operator method named at the start of target ("op_Addition" gives
    /// OpAddition, "op_Explicit" OpExplicitCast); OpNotConverted for any other name, such as
    /// op_Implicit or op_True.
    /// </summary>
    public static OperatorKind Find(string target)
    {
        int end = 0;
        while (end < target.Length && (char.IsLetterOrDigit(target[end]) || target[end] == '_'))
            end++;
        return target.Substring(0, end) switch
        {
            "op_Addition" => OperatorKind.OpAddition,
            "op_BitwiseAnd" => OperatorKind.OpBitwiseAnd,
            "op_BitwiseOr" => OperatorKind.OpBitwiseOr,
            "op_Decrement" => OperatorKind.OpDecrement,
            "op_Division" => OperatorKind.OpDivision,
            "op_Equality" => OperatorKind.OpEquality,
            "op_ExclusiveOr" => OperatorKind.OpExclusiveOr,
            "op_Explicit" => OperatorKind.OpExplicitCast,
            "op_GreaterThan" => OperatorKind.OpGreaterThan,
            "op_GreaterThanOrEqual" => OperatorKind.OpGreaterThanOrEqual,
            "op_Increment" => OperatorKind.OpIncrement,
            "op_Inequality" => OperatorKind.OpInequality,
            "op_LeftShift" => OperatorKind.OpLeftShift,
            "op_LessThan" => OperatorKind.OpLessThan,
            "op_LessThanOrEqual" => OperatorKind.OpLessThanOrEqual,
            "op_LogicalNot" => OperatorKind.OpLogicalNot,
            "op_Modulus" => OperatorKind.OpModulus,
            "op_Multiply" => OperatorKind.OpMultiply,
            "op_OnesComplement" => OperatorKind.OpOnesComplement,
            "op_RightShift" => OperatorKind.OpRightShift,
            "op_Subtraction" => OperatorKind.OpSubtraction,
            "op_UnaryNegation" => OperatorKind.OpUnaryNegation,
            "op_UnaryPlus" => OperatorKind.OpUnaryPlus,
            _ => OperatorKind.OpNotConverted,
        };
    }

    /// <summary>
    /// True for a type conversion (only the explicit cast among the kinds).
    /// </summary>
    public static bool IsConversion(OperatorKind kind) => kind == OperatorKind.OpExplicitCast;
}

/// <summary>
/// Built-in types whose C# == compares values and that are not structs.
/// </summary>
internal static class PrimitiveTypeLookup
{
    /// <summary>
    /// True for string ("string", "System.String", "String"): its == and != compare the text in
    /// C#, so in Java they become Objects.equals.
    /// </summary>
    public static bool IsPrimitiveTypeWithoutStruct(string typeName) => typeName is "string" or "System.String" or "String";
}

/// <summary>
/// Type facts the operator pass needs about .NET types converted to Java.
/// </summary>
internal static class TypeConversions
{
    /// <summary>
    /// True for a .NET struct that becomes a Java class (DateTime, Guid, TimeSpan, IntPtr,
    /// decimal, BigInteger; C# or Java name), whose == compares values in C# only.
    /// </summary>
    public static bool IsPrimitiveTypeConvertedFromStruct(string typeName) => Copyright_LorriVik_g1136.IsValueType(typeName);
}

/// <summary>
/// Settings of the conversion target that the operator pass reads.
/// </summary>
internal static class ConversionOptions
{
    /// <summary>
    /// True only for a conversion whose output still runs on the .NET libraries, where the
    /// declared operators can stay; this program writes Java, which has no operator overloading,
    /// so the operators declared in the converted code are always looked up and rewritten.
    /// </summary>
    public static readonly bool cSharpNetLibraries = false;
}

static partial class CSharpToJavaConverter
{
    // The fixed operator tables of java.math.BigDecimal and java.math.BigInteger.
    private static IReadOnlyList<OperatorMethod> _bigDecimal => Copyright_LorriVik_g1136.BigDecimalOperators;

    private static IReadOnlyList<OperatorMethod> _bigInteger => Copyright_LorriVik_g1136.BigIntegerOperators;
}
