/*
 * Rewrites C# operator expressions in code text into calls for operand types that have operator
 * overloads, working as a series of passes over the whole string. ConvertOperators runs the unary
 * pass first and then one binary pass per precedence group, tightest first, so an inner product is
 * rewritten before the sum around it is examined. Each pass scans for its group's tokens, reads
 * the operand on one side, and asks GetOperatorOverloads whether that operand's type declares the
 * operator. A matching Operator then rewrites the text, and if none does, the text is restored.
 * RemoveBalancingParentheses strips a redundant pair around an operand before the rewrite.
 */
using System.Collections.Generic;
using static CSharpBlockLogic;
using static CommonConverter;
using static JavaToCSharpConverter;
using static JavaToCSharpConverter.BalanceableCode;
using static NameParser;
using static ParameterLogic;
using static StringHelper;

static partial class CSharpToJavaConverter
{
    /// <summary>
    /// Used only by the unary pass, where "+" and "-" mean unary plus and minus; the same tokens in
    /// _additiveOps are binary.
    /// </summary>
    private static readonly IReadOnlyList<string> _unaryOps = ["!", "~", "++", "--", "+", "-"]; // order is important; check ++ and -- before + and -

    private static readonly IReadOnlyList<string> _multiplicativeOps = ["*", "/", "%"];

    private static readonly IReadOnlyList<string> _additiveOps = ["+", "-"];

    /// <summary>
    /// Only the two-character shifts; a lone '&lt;' or '&gt;' belongs to _relationalOps.
    /// </summary>
    private static readonly IReadOnlyList<string> _bitShiftOps = [">>", "<<"];

    private static readonly IReadOnlyList<string> _relationalOps = ["<=", ">=", "<", ">"]; // order is important; check <= and >= before < and >

    private static readonly IReadOnlyList<string> _equalityOps = ["==", "!="];

    private static readonly IReadOnlyList<string> _bitwiseAndOps = ["&"];

    private static readonly IReadOnlyList<string> _bitwiseXorOps = ["^"];

    private static readonly IReadOnlyList<string> _bitwiseOrOps = ["|"];

    /// <summary>
    /// Each binary group passes the precedence level of the group converted just before it, for
    /// example JavaPrecedence.UnaryOps for the multiplicative pass, and that level is what the
    /// operand readers receive; GetOperandPrecedence encodes the same pairing, so both must change
    /// together.
    /// </summary>
    public static void ConvertOperators(ref string code, List<string> stringLiterals, ref int literalCount)
    {
        ConvertAnyOperator(ref code, _unaryOps, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _multiplicativeOps, JavaPrecedence.UnaryOps, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _additiveOps, JavaPrecedence.Multiplicative, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _bitShiftOps, JavaPrecedence.Additive, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _relationalOps, JavaPrecedence.BitShifts, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _equalityOps, JavaPrecedence.Relational, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _bitwiseAndOps, JavaPrecedence.Equality, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _bitwiseXorOps, JavaPrecedence.BitwiseAnd, stringLiterals, ref literalCount);
        ConvertAnyOperator(ref code, _bitwiseOrOps, JavaPrecedence.BitwiseXor, stringLiterals, ref literalCount);
    }

    /// <summary>
    /// Handles unary operators. "++" and "--" are checked as postfix on the left operand first and
    /// then as prefix on the right operand. The loop ends early when AppCore.IsCancelled is set.
    /// </summary>
    private static void ConvertAnyOperator(ref string code, IReadOnlyList<string> operators, List<string> stringLiterals, ref int literalCount)
    {
        // startIndex begins at -1 so the first search starts at 0; after a successful rewrite it
        // is not advanced, so scanning resumes one character past the same position in the
        // rewritten text.
        int startIndex = -1;
        while ((startIndex = IndexOfCodeOfAnyType(code, startIndex + 1, operators, out string op)) > -1)
        {
            if (AppCore.IsCancelled) return;

            // Postfix is tried first; if no overload converts it, control falls through to the
            // prefix attempt on the right operand below.
            if (op is "++" or "--")
            {
                // handle postfix increment and decrement operators
                string operand1 = GetLeftOperand(code, startIndex, JavaPrecedence.UnaryOps).Trim();
                // varName is passed to the lookup as the type name and args supplies the start
                // position through ToStartIndex; an operand that cannot be split is left alone.
                if (operand1.Length > 0 && SeparateNameFromArgs(operand1, out string varName, out string args, out _, false, false))
                {
                    var candidates = GetOperatorOverloads(varName, ToStartIndex(args));
                    if (candidates != null && OperatorOverloadExists(candidates, GetUnaryOperator(op), out List<Operator> overloads))
                    {
                        // Searching backward from the operator finds the text GetLeftOperand just
                        // read; startIndex1 and endIndex1 bound it for the rewrite.
                        int startIndex1 = code.LastIndexOf(operand1, startIndex);
                        int endIndex1 = startIndex1 + operand1.Length;
                        // The snapshot is taken before the parentheses are stripped, so a failed
                        // rewrite leaves code exactly as found.
                        string codeBefore1 = code;
                        RemoveBalancingParentheses(ref code, ref operand1, startIndex1, ref endIndex1);
                        bool converted = false;
                        // When several overloads match, the first whose ConvertUnaryOverload
                        // returns true wins and the rest are not tried.
                        foreach (var overload in overloads)
                            if (overload.ConvertUnaryOverload(ref code, op, isPrefix: false, varName, operand1, stringLiterals, ref literalCount, startIndex1, endIndex1))
                            {
                                converted = true;
                                break;
                            }
                        if (converted) continue;
                        code = codeBefore1;
                    }
                }
            }
            else if (op == "+")
            {
                // A '+' directly followed by '+' is part of "++": stepping startIndex one further
                // makes the next search begin after both, e.g. '+' at 4 and 5 gives startIndex 5
                // and a search from 6.
                if (startIndex + 1 < code.Length && code[startIndex + 1] == '+')
                {
                    startIndex++;
                    continue;
                }
            }
            else if (op == "-" && startIndex + 1 < code.Length && code[startIndex + 1] == '-')
            {
                // Same skip for a '-' that begins "--".
                startIndex++;
                continue;
            }

            // See if the possible "+" or "-" existed in the middle of a token (identifier?, float?) or follows a closing parenthesis or bracket.
            if ((op == "+" || op == "-") && startIndex > 0)
            {
                // Such a sign is left for the additive pass that runs later; at index 0 there is
                // no previous character, so the sign is handled as unary.
                char prevChar = GetChar(code, startIndex - 1);
                if (IsLetter(prevChar) || char.IsDigit(prevChar) || prevChar == '_' || prevChar == ')' || prevChar == ']')
                    continue;
            }

            int endIndex = startIndex + op.Length;
            // GetRightOperand gets the index of the operator's last character, so for "-x" with
            // '-' at 3 the operand is read after index 3.
            string operand = GetRightOperand(code, endIndex - 1, JavaPrecedence.UnaryOps).Trim();

            if (operand.Length > 0)
            {
                if (SeparateNameFromArgs(operand, out string varName, out string args, out _, false, false))
                {
                    var candidates = GetOperatorOverloads(varName, ToStartIndex(args));
                    if (candidates != null && OperatorOverloadExists(candidates, GetUnaryOperator(op), out List<Operator> overloads))
                    {
                        // Searching forward from endIndex finds the operand's first occurrence
                        // after the operator.
                        int startIndex1 = code.IndexOf(operand, endIndex);
                        int endIndex1 = startIndex1 + operand.Length;
                        string codeBefore = code;
                        RemoveBalancingParentheses(ref code, ref operand, startIndex1, ref endIndex1);
                        bool converted = false;
                        foreach (var overload in overloads)
                            if (overload.ConvertUnaryOverload(ref code, op, isPrefix: true, varName, operand, stringLiterals, ref literalCount, startIndex1, endIndex1))
                            {
                                converted = true;
                                break;
                            }
                        if (converted) continue;
                        // No overload accepted the prefix form; code is restored and the scan goes
                        // on.
                        code = codeBefore;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Binary pass for one precedence group: the left operand's type is tried first, and the right
    /// operand's type only when the left side was not converted.
    /// </summary>
    private static void ConvertAnyOperator(ref string code, IReadOnlyList<string> operators, JavaPrecedence precedenceLevelToConvert, List<string> stringLiterals, ref int literalCount)
    {
        int startIndex = -1;
        while ((startIndex = IndexOfCodeOfAnyType(code, startIndex + 1, operators, out string op)) > -1)
        {
            // A '>' followed by '>' or '=' is skipped; startIndex += 1 plus the loop's + 1 resumes
            // after both characters, so ">>" at 7 resumes the search at 9.
            if (op == ">")
            {
                if (startIndex + 1 < code.Length && code[startIndex + 1] is '>' or '=')
                {
                    startIndex += 1;
                    continue;
                }
            }
            else if (op == "<")
            {
                // Likewise a '<' followed by '<', '=' or '>' is skipped as part of a two-character
                // token.
                if (startIndex + 1 < code.Length && code[startIndex + 1] is '<' or '=' or '>')
                {
                    startIndex += 1;
                    continue;
                }
            }
            else if (op == "+")
            {
                // A '+' that begins "++" is not binary addition.
                if (startIndex + 1 < code.Length && code[startIndex + 1] == '+')
                {
                    startIndex++;
                    continue;
                }
                // A string on either side (the left one read as the whole chain before it) makes "+" a concatenation.
                if (KnownMembers.IsStringType(GetLeftOperand(code, startIndex, JavaPrecedence.Additive)) || KnownMembers.IsStringType(GetRightOperand(code, startIndex, precedenceLevelToConvert)))
                    continue;
            }
            else if (op == "-" && startIndex + 1 < code.Length && code[startIndex + 1] == '-')
            {
                // Same for a '-' that begins "--".
                startIndex++;
                continue;
            }

            // The left operand is read at the group's own precedence boundary, and its type
            // decides first whether the operator is overloaded.
            string operand1 = CSharpBlockLogic.GetLeftOperand(code, startIndex, precedenceLevelToConvert).Trim();
            if (operand1.Length > 0 && SeparateNameFromArgs(operand1, out string varName, out string args, out _, false, false))
            {
                var candidates = GetOperatorOverloads(varName, ToStartIndex(args));
                if (candidates != null && OperatorOverloadExists(candidates, GetBinaryOperator(op), out List<Operator> overloads))
                {
                    // Position of the left operand, found backward from the operator.
                    int startIndex1 = code.LastIndexOf(operand1, startIndex);
                    int endIndex1 = startIndex1 + operand1.Length;
                    // A compound assignment "x += y" is written out as "x = x + y" (y in parentheses
                    // when it holds a binary operator); the search goes on from here to its operator.
                    if (startIndex + op.Length < code.Length && code[startIndex + op.Length] == '=')
                    {
                        // First character after the '=' of the compound form: for "x += y" with
                        // '+' at 2, valueStart is 4.
                        int valueStart = startIndex + op.Length + 1;
                        string value = code.Substring(valueStart, ElementAccessScanner.ExpressionEnd(code, valueStart) - valueStart).Trim();
                        // Comparing the unary-level right operand with the whole value detects a
                        // value of more than one operand: in "x += a * b" the operand is "a" but
                        // the value is "a * b", giving "x += (a * b)"; "x += y" stays as it is.
                        if (GetRightOperand(code, valueStart - 1, JavaPrecedence.UnaryOps).Trim() != value)
                            code = OrdinalText.ReplaceRange(code, code.IndexOf(value, valueStart), value.Length, "(" + value + ")");
                        // If ConvertCompoundOperator does not rewrite, execution falls through to
                        // the ordinary left-operand rewrite, keeping any parentheses just added.
                        if (ConversionHelper.ConvertCompoundOperator(ref code, operand1, op, endIndex1))
                            continue;
                    }
                    // Snapshot restored below when no overload converts the left-operand form.
                    string codeBefore2 = code;
                    RemoveBalancingParentheses(ref code, ref operand1, startIndex1, ref endIndex1);
                    bool converted = false;
                    // The first overload whose ConvertBinaryOverload returns true wins.
                    foreach (var overload in overloads)
                        if (overload.ConvertBinaryOverload(ref code, op, isRightOperand: false, varName, operand1, startIndex1, endIndex1))
                        {
                            converted = true;
                            break;
                        }
                    if (converted) continue;
                    code = codeBefore2;
                }
            }

            int endIndex = startIndex + op.Length;
            // Reached when the left side gave no conversion; the right operand's type now gets its
            // chance with isRightOperand true.
            string operand = CSharpBlockLogic.GetRightOperand(code, endIndex - 1, precedenceLevelToConvert).Trim();

            if (operand.Length > 0)
            {
                if (SeparateNameFromArgs(operand, out string varName1, out string args1, out _, false, false))
                {
                    var candidates1 = GetOperatorOverloads(varName1, ToStartIndex(args1));
                    if (candidates1 != null && OperatorOverloadExists(candidates1, GetBinaryOperator(op), out List<Operator> overloads1))
                    {
                        // Forward search from the end of the operator locates the right operand's
                        // text.
                        int startIndex1 = code.IndexOf(operand, endIndex);
                        int endIndex1 = startIndex1 + operand.Length;
                        string codeBefore3 = code;
                        RemoveBalancingParentheses(ref code, ref operand, startIndex1, ref endIndex1);
                        bool converted1 = false;
                        foreach (var overload in overloads1)
                            if (overload.ConvertBinaryOverload(ref code, op, isRightOperand: true, varName1, operand, startIndex1, endIndex1))
                            {
                                converted1 = true;
                                break;
                            }
                        if (converted1) continue;
                        code = codeBefore3;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes one pair of parentheses wrapping the whole operand and keeps code, operand and
    /// endIndex in step: "(a+b)" at 4 with endIndex 9 becomes "a+b" with endIndex 7. Expects
    /// startIndex and endIndex - 1 to be valid indexes in code.
    /// </summary>
    private static void RemoveBalancingParentheses(ref string code, ref string operand, int startIndex, ref int endIndex)
    {
        // The last ')' must be the partner IndexOfBalancingParenthesis finds for the first '(', so
        // "(a) + (b)" is not taken for a wrapped operand.
        if (code[startIndex] == '(' && code[endIndex - 1] == ')' && endIndex - 1 == IndexOfBalancingParenthesis(code, startIndex))
        {
            if (startIndex - 1 > -1)
            {
                char prevChar = GetChar(code, startIndex - 1);
                // A name character, digit, '>', ')' or ']' before '(' means the parentheses belong
                // to what precedes them, such as an argument list; removing them would join that
                // text to the contents.
                if (IsLetter(prevChar) || prevChar == '_' || char.IsDigit(prevChar) || prevChar == '>' || prevChar == ')' || prevChar == ']')
                    return;
            }

            // The closing parenthesis goes first so startIndex still points at the opening one.
            code = code.Remove(endIndex - 1, 1);
            code = code.Remove(startIndex, 1);
            endIndex -= 2;
            operand = operand.Substring(1, operand.Length - 2);
        }
    }
}
