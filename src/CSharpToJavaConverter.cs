static partial class CSharpToJavaConverter
{
    /// <summary>
    /// Returns the precedence level ConvertOperators hands to the pass for this binary operator's
    /// group: the level of the next tighter group, with multiplication, division and modulus
    /// bounded by JavaPrecedence.UnaryOps. Unary operators, casts and anything else give
    /// JavaPrecedence.None.
    /// </summary>
    public static JavaPrecedence GetOperandPrecedence(JavaToCSharpConverter.Operators @operator) => @operator switch
    {
        JavaToCSharpConverter.Operators.OpDivision or JavaToCSharpConverter.Operators.OpModulus or JavaToCSharpConverter.Operators.OpMultiply => JavaPrecedence.UnaryOps,
        JavaToCSharpConverter.Operators.OpAddition or JavaToCSharpConverter.Operators.OpSubtraction => JavaPrecedence.Multiplicative,
        JavaToCSharpConverter.Operators.OpLeftShift or JavaToCSharpConverter.Operators.OpRightShift => JavaPrecedence.Additive,
        JavaToCSharpConverter.Operators.OpGreaterThan or JavaToCSharpConverter.Operators.OpGreaterThanOrEqual or
            JavaToCSharpConverter.Operators.OpLessThan or JavaToCSharpConverter.Operators.OpLessThanOrEqual => JavaPrecedence.BitShifts,
        JavaToCSharpConverter.Operators.OpEquality or JavaToCSharpConverter.Operators.OpInequality => JavaPrecedence.Relational,
        JavaToCSharpConverter.Operators.OpBitwiseAnd => JavaPrecedence.Equality,
        JavaToCSharpConverter.Operators.OpExclusiveOr => JavaPrecedence.BitwiseAnd,
        JavaToCSharpConverter.Operators.OpBitwiseOr => JavaPrecedence.BitwiseXor,
        _ => JavaPrecedence.None,
    };

    /// <summary>
    /// True for the same sixteen kinds that GetBinaryOperator maps from a token; unary plus and
    /// negation share the "+" and "-" symbols but are excluded, as are increment, decrement,
    /// logical not and ones complement.
    /// </summary>
    public static bool IsBinaryOperator(JavaToCSharpConverter.Operators @operator) => @operator is
        JavaToCSharpConverter.Operators.OpAddition or
        JavaToCSharpConverter.Operators.OpBitwiseAnd or
        JavaToCSharpConverter.Operators.OpBitwiseOr or
        JavaToCSharpConverter.Operators.OpDivision or
        JavaToCSharpConverter.Operators.OpEquality or
        JavaToCSharpConverter.Operators.OpExclusiveOr or
        JavaToCSharpConverter.Operators.OpGreaterThan or
        JavaToCSharpConverter.Operators.OpGreaterThanOrEqual or
        JavaToCSharpConverter.Operators.OpInequality or
        JavaToCSharpConverter.Operators.OpLeftShift or
        JavaToCSharpConverter.Operators.OpLessThan or
        JavaToCSharpConverter.Operators.OpLessThanOrEqual or
        JavaToCSharpConverter.Operators.OpModulus or
        JavaToCSharpConverter.Operators.OpMultiply or
        JavaToCSharpConverter.Operators.OpRightShift or
        JavaToCSharpConverter.Operators.OpSubtraction;

    /// <summary>
    /// Rewrites the header of a C# operator declaration into a Java method header and leaves code
    /// unchanged when GetOperator finds no operator. For "public static Money operator +(Money a,
    /// Money b)" the text "operator +" becomes the GetOperatorName result, giving "public static
    /// Money opAdd(Money a, Money b)" in camel case. String.Replace replaces every occurrence of
    /// that text in code.
    /// </summary>
    public static void ConvertOperatorDeclaration(ref string code)
    {
        JavaToCSharpConverter.Operators @operator = GetOperator(code);
        if (@operator == JavaToCSharpConverter.Operators.OpNotConverted)
            return;

        // A cast has no symbol to replace: "explicit " is removed and "operator T" becomes "T"
        // plus a conversion method name, so "public static explicit operator int(Money m)" yields
        // "public static int " + GetExplicitCastConversionMethodName("int") + "(Money m)".
        if (@operator == JavaToCSharpConverter.Operators.OpExplicitCast)
        {
            string keyword = "explicit";
            code = JavaToCSharpConverter.ReplaceCode(code, keyword + " ", "", false, true);
            int operatorIndex = code.IndexOf("operator ");
            // The return type is taken to start one character after "operator", past a single
            // space, and to end at the '(' of the parameter list.
            int returnTypeIndex = operatorIndex + "operator".Length + 1;
            int parenthesisIndex = code.IndexOf('(', returnTypeIndex);
            string parameters = JavaToCSharpConverter.BalanceableCode.GetBalanceableCodeContents(code, parenthesisIndex);

            // The rename happens only for exactly one parameter; otherwise only the "explicit "
            // keyword has been removed and "operator" stays in the text.
            if (parameters.Length > 0 && JavaToCSharpConverter.SplitBalanceable(parameters, ',', false).Count == 1)
            {
                string returnType = code.Substring(returnTypeIndex, parenthesisIndex - returnTypeIndex);
                // GetValueAfterLastDot drops any qualifier before the name is formed, so
                // "System.Decimal" contributes "Decimal".
                string methodName = GetExplicitCastConversionMethodName(TypeNameHelper.GetValueAfterLastDot(returnType));
                code = StringHelper.ReplaceAt(code, operatorIndex, parenthesisIndex - operatorIndex, returnType + " " + methodName);
            }
        }
        else
        {
            // GetOperator(@operator) rebuilds the symbol so the literal "operator " + symbol can
            // be found and replaced.
            string operatorName = GetOperatorName(@operator);
            code = code.Replace("operator " + GetOperator(@operator), operatorName);
        }
    }

    /// <summary>
    /// Classifies a declaration from its text by Contains checks, and the first match wins, so the
    /// order carries the rules: "==" and "!=" come before "!", "&lt;&lt;" and "&lt;=" before
    /// "&lt;", "&gt;&gt;" and "&gt;=" before "&gt;", and "++" and "--" before "+" and "-". Those
    /// last two are classified by parameter count, since the symbol alone cannot tell unary from
    /// binary.
    /// </summary>
    public static JavaToCSharpConverter.Operators GetOperator(string code)
    {
        if (code.Contains("operator =="))
            return JavaToCSharpConverter.Operators.OpEquality;
        if (code.Contains("operator !="))
            return JavaToCSharpConverter.Operators.OpInequality;
        if (code.Contains("operator !"))
            return JavaToCSharpConverter.Operators.OpLogicalNot;
        if (code.Contains("operator ~"))
            return JavaToCSharpConverter.Operators.OpOnesComplement;
        if (code.Contains("operator ++"))
            return JavaToCSharpConverter.Operators.OpIncrement;
        if (code.Contains("operator --"))
            return JavaToCSharpConverter.Operators.OpDecrement;
        if (code.Contains("operator %"))
            return JavaToCSharpConverter.Operators.OpModulus;
        if (code.Contains("operator &"))
            return JavaToCSharpConverter.Operators.OpBitwiseAnd;
        if (code.Contains("operator |"))
            return JavaToCSharpConverter.Operators.OpBitwiseOr;
        if (code.Contains("operator ^"))
            return JavaToCSharpConverter.Operators.OpExclusiveOr;
        if (code.Contains("operator *"))
            return JavaToCSharpConverter.Operators.OpMultiply;
        if (code.Contains("operator /"))
            return JavaToCSharpConverter.Operators.OpDivision;
        if (code.Contains("operator <<"))
            return JavaToCSharpConverter.Operators.OpLeftShift;
        if (code.Contains("operator <="))
            return JavaToCSharpConverter.Operators.OpLessThanOrEqual;
        if (code.Contains("operator <"))
            return JavaToCSharpConverter.Operators.OpLessThan;
        if (code.Contains("operator >>"))
            return JavaToCSharpConverter.Operators.OpRightShift;
        if (code.Contains("operator >="))
            return JavaToCSharpConverter.Operators.OpGreaterThanOrEqual;
        if (code.Contains("operator >"))
            return JavaToCSharpConverter.Operators.OpGreaterThan;

        // The parameter list after "operator +" is split with SplitBalanceable on ','; one
        // parameter means unary plus and two mean addition, while any other count falls through to
        // the "-" check.
        int startIndex = code.IndexOf("operator +");
        int parenthesisIndex;
        string parameters;

        if (startIndex > -1)
        {
            parenthesisIndex = code.IndexOf('(', startIndex);
            parameters = JavaToCSharpConverter.BalanceableCode.GetBalanceableCode(code, parenthesisIndex);

            if (parameters.Length > 0)
            {
                var parameterList = JavaToCSharpConverter.SplitBalanceable(parameters, ',', false);
                if (parameterList.Count == 1)
                    return JavaToCSharpConverter.Operators.OpUnaryPlus;
                if (parameterList.Count == 2)
                    return JavaToCSharpConverter.Operators.OpAddition;
            }
        }

        // Same for "operator -": one parameter gives unary negation, two give subtraction.
        startIndex = code.IndexOf("operator -");
        if (startIndex > -1)
        {
            parenthesisIndex = code.IndexOf('(', startIndex);
            parameters = JavaToCSharpConverter.BalanceableCode.GetBalanceableCode(code, parenthesisIndex);

            if (parameters.Length > 0)
            {
                var parameterList = JavaToCSharpConverter.SplitBalanceable(parameters, ',', false);
                if (parameterList.Count == 1)
                    return JavaToCSharpConverter.Operators.OpUnaryNegation;
                if (parameterList.Count == 2)
                    return JavaToCSharpConverter.Operators.OpSubtraction;
            }
        }

        // Reached only when no symbol matched; "explicit" found by IndexOfCodeOfType marks a cast,
        // and anything else gives OpNotConverted.
        if (JavaToCSharpConverter.IndexOfCodeOfType(code, "explicit", 0, true) > -1)
            return JavaToCSharpConverter.Operators.OpExplicitCast;

        return JavaToCSharpConverter.Operators.OpNotConverted;
    }

    /// <summary>
    /// Maps a token found by the unary pass to the kind that overloads are matched against; "+" and
    /// "-" mean unary plus and negation here, and any other token gives OpNotConverted.
    /// </summary>
    public static JavaToCSharpConverter.Operators GetUnaryOperator(string @operator) => @operator switch
    {
        "--" => JavaToCSharpConverter.Operators.OpDecrement,
        "++" => JavaToCSharpConverter.Operators.OpIncrement,
        "!" => JavaToCSharpConverter.Operators.OpLogicalNot,
        "~" => JavaToCSharpConverter.Operators.OpOnesComplement,
        "+" => JavaToCSharpConverter.Operators.OpUnaryPlus,
        "-" => JavaToCSharpConverter.Operators.OpUnaryNegation,
        _ => JavaToCSharpConverter.Operators.OpNotConverted,
    };

    /// <summary>
    /// Counterpart for the binary passes, where "+" and "-" mean addition and subtraction; every
    /// token in the binary lists used by ConvertOperators is mapped, and any other gives
    /// OpNotConverted.
    /// </summary>
    public static JavaToCSharpConverter.Operators GetBinaryOperator(string @operator) => @operator switch
    {
        "+" => JavaToCSharpConverter.Operators.OpAddition,
        "&" => JavaToCSharpConverter.Operators.OpBitwiseAnd,
        "|" => JavaToCSharpConverter.Operators.OpBitwiseOr,
        "/" => JavaToCSharpConverter.Operators.OpDivision,
        "==" => JavaToCSharpConverter.Operators.OpEquality,
        "^" => JavaToCSharpConverter.Operators.OpExclusiveOr,
        ">" => JavaToCSharpConverter.Operators.OpGreaterThan,
        ">=" => JavaToCSharpConverter.Operators.OpGreaterThanOrEqual,
        "!=" => JavaToCSharpConverter.Operators.OpInequality,
        "<<" => JavaToCSharpConverter.Operators.OpLeftShift,
        "<" => JavaToCSharpConverter.Operators.OpLessThan,
        "<=" => JavaToCSharpConverter.Operators.OpLessThanOrEqual,
        "%" => JavaToCSharpConverter.Operators.OpModulus,
        "*" => JavaToCSharpConverter.Operators.OpMultiply,
        ">>" => JavaToCSharpConverter.Operators.OpRightShift,
        "-" => JavaToCSharpConverter.Operators.OpSubtraction,
        _ => JavaToCSharpConverter.Operators.OpNotConverted,
    };

    /// <summary>
    /// Reverse of the token maps, used by ConvertOperatorDeclaration to rebuild the "operator X"
    /// text. OpSubtraction and OpUnaryNegation both give "-", and OpAddition and OpUnaryPlus both
    /// give "+". Kinds without a symbol, such as OpExplicitCast, give an empty string.
    /// </summary>
    public static string GetOperator(JavaToCSharpConverter.Operators @operator) => @operator switch
    {
        JavaToCSharpConverter.Operators.OpAddition => "+",
        JavaToCSharpConverter.Operators.OpBitwiseAnd => "&",
        JavaToCSharpConverter.Operators.OpBitwiseOr => "|",
        JavaToCSharpConverter.Operators.OpDecrement => "--",
        JavaToCSharpConverter.Operators.OpDivision => "/",
        JavaToCSharpConverter.Operators.OpEquality => "==",
        JavaToCSharpConverter.Operators.OpExclusiveOr => "^",
        JavaToCSharpConverter.Operators.OpGreaterThan => ">",
        JavaToCSharpConverter.Operators.OpGreaterThanOrEqual => ">=",
        JavaToCSharpConverter.Operators.OpIncrement => "++",
        JavaToCSharpConverter.Operators.OpInequality => "!=",
        JavaToCSharpConverter.Operators.OpLeftShift => "<<",
        JavaToCSharpConverter.Operators.OpLessThan => "<",
        JavaToCSharpConverter.Operators.OpLessThanOrEqual => "<=",
        JavaToCSharpConverter.Operators.OpLogicalNot => "!",
        JavaToCSharpConverter.Operators.OpModulus => "%",
        JavaToCSharpConverter.Operators.OpMultiply => "*",
        JavaToCSharpConverter.Operators.OpOnesComplement => "~",
        JavaToCSharpConverter.Operators.OpRightShift => ">>",
        JavaToCSharpConverter.Operators.OpSubtraction => "-",
        JavaToCSharpConverter.Operators.OpUnaryNegation => "-",
        JavaToCSharpConverter.Operators.OpUnaryPlus => "+",
        _ => "",
    };

    /// <summary>
    /// With camel case the first letter is capitalized and "to" prefixed, otherwise "to_" is
    /// prefixed to the unchanged name; both pass the type part through ConvertStandardMethodName,
    /// e.g. "int" becomes "to" plus converted "Int", or "to_" plus converted "int".
    /// </summary>
    public static string GetExplicitCastConversionMethodName(string returnType)
    {
        if (LanguageOptions.UseCamelCase)
            return "to" + CommonConverter.ConvertStandardMethodName(JavaToCSharpConverter.CapitalizeFirstLetter(returnType));
        return "to_" + CommonConverter.ConvertStandardMethodName(returnType);
    }

    /// <summary>
    /// Names follow LanguageOptions.UseCamelCase. Every kind GetOperator(string) returns other than
    /// OpExplicitCast and OpNotConverted has a name here, so ConvertOperatorDeclaration never
    /// substitutes an empty name; other values give "".
    /// </summary>
    public static string GetOperatorName(JavaToCSharpConverter.Operators @operator) => @operator switch
    {
        JavaToCSharpConverter.Operators.OpAddition => LanguageOptions.UseCamelCase ? "opAdd" : "op_add",
        JavaToCSharpConverter.Operators.OpBitwiseAnd => LanguageOptions.UseCamelCase ? "opBitwiseAnd" : "op_bitwise_and",
        JavaToCSharpConverter.Operators.OpBitwiseOr => LanguageOptions.UseCamelCase ? "opBitwiseOr" : "op_bitwise_or",
        JavaToCSharpConverter.Operators.OpDecrement => LanguageOptions.UseCamelCase ? "opDecrement" : "op_decrement",
        JavaToCSharpConverter.Operators.OpDivision => LanguageOptions.UseCamelCase ? "opDivide" : "op_divide",
        JavaToCSharpConverter.Operators.OpEquality => LanguageOptions.UseCamelCase ? "opEquals" : "op_equals",
        JavaToCSharpConverter.Operators.OpExclusiveOr => LanguageOptions.UseCamelCase ? "opXOr" : "op_xor",
        JavaToCSharpConverter.Operators.OpGreaterThan => LanguageOptions.UseCamelCase ? "opGreaterThan" : "op_greater_than",
        JavaToCSharpConverter.Operators.OpGreaterThanOrEqual => LanguageOptions.UseCamelCase ? "opGreaterThanOrEquals" : "op_greater_than_or_equals",
        JavaToCSharpConverter.Operators.OpIncrement => LanguageOptions.UseCamelCase ? "opIncrement" : "op_increment",
        JavaToCSharpConverter.Operators.OpInequality => LanguageOptions.UseCamelCase ? "opNotEquals" : "op_not_equals",
        JavaToCSharpConverter.Operators.OpLeftShift => LanguageOptions.UseCamelCase ? "opLeftShift" : "op_left_shift",
        JavaToCSharpConverter.Operators.OpLessThan => LanguageOptions.UseCamelCase ? "opLessThan" : "op_less_than",
        JavaToCSharpConverter.Operators.OpLessThanOrEqual => LanguageOptions.UseCamelCase ? "opLessThanOrEquals" : "op_less_than_or_equals",
        JavaToCSharpConverter.Operators.OpLogicalNot => LanguageOptions.UseCamelCase ? "opLogicalNot" : "op_logical_not",
        JavaToCSharpConverter.Operators.OpModulus => LanguageOptions.UseCamelCase ? "opMod" : "op_mod",
        JavaToCSharpConverter.Operators.OpMultiply => LanguageOptions.UseCamelCase ? "opMultiply" : "op_multiply",
        JavaToCSharpConverter.Operators.OpOnesComplement => LanguageOptions.UseCamelCase ? "opOnesComplement" : "op_ones_complement",
        JavaToCSharpConverter.Operators.OpRightShift => LanguageOptions.UseCamelCase ? "opRightShift" : "op_right_shift",
        JavaToCSharpConverter.Operators.OpSubtraction => LanguageOptions.UseCamelCase ? "opSubtract" : "op_subtract",
        JavaToCSharpConverter.Operators.OpUnaryNegation => LanguageOptions.UseCamelCase ? "opUnaryNegation" : "op_unary_negation",
        JavaToCSharpConverter.Operators.OpUnaryPlus => LanguageOptions.UseCamelCase ? "opUnaryPlus" : "op_unary_plus",
        _ => "",
    };
}
