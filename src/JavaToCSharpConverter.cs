using System.Collections.Generic;
using System.Text;

/// <summary>
/// The sibling product's name under which the operator pass (CSharpToJavaConverter.cs and .Operators.cs)
/// calls the shared text and bracket helpers; every member forwards to its owner (CodeTextSearch code-aware
/// search, BracketMatcher brackets). Its nested enum Operators is declared in OperatorKind.cs.
/// </summary>
static partial class JavaToCSharpConverter
{
    public static string ReplaceCode(string text, string find, string replacement, bool outsideLiterals, bool caseSensitive) => CodeTextSearch.ReplaceWholeWord(text, find, replacement, outsideLiterals, caseSensitive);
    public static List<string> SplitBalanceable(string text, char separator, bool trimItems) => CodeTextSearch.SplitTopLevel(text, separator, trimItems);
    public static int IndexOfCodeOfType(string text, string word, int start, bool outsideLiterals) => CodeTextSearch.IndexOfWholeWord(text, word, start, outsideLiterals);

    /// <summary>
    /// The text with its first character upper-cased, e.g. "foo" gives "Foo" (the target type in
    /// the name "toFoo" of an explicit conversion); "" stays "".
    /// </summary>
    public static string CapitalizeFirstLetter(string text)
    {
        if (text.Length == 0)
            return text;
        return char.ToUpperInvariant(text[0]) + text.Substring(1);
    }

    /// <summary>
    /// Bracket helpers of the operator pass; they forward to BracketMatcher.
    /// </summary>
    public static class BalanceableCode
    {
        public static string GetBalanceableCodeContents(string code, int openIndex) => BracketMatcher.GetInnerText(code, openIndex);
        // GetOperator splits this text at top-level commas to count the parameters of "operator +"
        // and "operator -", so it is the text inside the brackets, as GetBalanceableCodeContents.
        public static string GetBalanceableCode(string code, int openIndex) => BracketMatcher.GetInnerText(code, openIndex);
        public static int IndexOfBalancingParenthesis(string code, int openIndex) => BracketMatcher.IndexOfMatchingClose(code, openIndex);
    }
}

/// <summary>
/// The global string helper (not CSharpToJavaLogic.StringHelper): the members the operator pass
/// calls unqualified, forwarding to CodeTextSearch.
/// </summary>
static partial class StringHelper
{
    public static int IndexOfCodeOfAnyType(string code, int start, IReadOnlyList<string> operators, out string op) => CodeTextSearch.IndexOfCodeOfAnyType(code, start, operators, out op);
    // The operator pass asks for the character before a sign or a parenthesis to tell a binary
    // "a - b" from a unary "x = -b" and a call "f (a)" from a grouping "= (a)", so blanks are
    // skipped: the last non-blank character at or before index.
    public static char GetChar(string text, int index) => CodeTextSearch.PreviousNonWhitespaceChar(text, index);
    public static bool IsLetter(char c) => CodeTextSearch.IsLetter(c);
}

/// <summary>
/// Type-name parsing used by the operator pass to find the type of an operand.
/// </summary>
static class NameParser
{
    /// <summary>
    /// The type of the expression, split into type name, generic arguments and array suffix (see
    /// Copyright_LorriVik_g2286.TryGetExpressionType); false when the type is not known.
    /// </summary>
    public static bool SeparateNameFromArgs(string expression, out string typeName, out string genericArguments, out string arraySuffix, bool flag1, bool flag2) => Copyright_LorriVik_g2286.TryGetExpressionType(expression, out typeName, out genericArguments, out arraySuffix, flag1, flag2);

    /// <summary>
    /// Pointer depth of a type name: the number of '*' after it, e.g. "int*" gives 1 and "Money"
    /// gives 0. Only a type without indirection can have operator overloads.
    /// </summary>
    public static int GetRefLevel(string typeName)
    {
        int level = 0;
        for (int i = typeName.Length - 1; i >= 0 && (typeName[i] == '*' || char.IsWhiteSpace(typeName[i])); i--)
        {
            if (typeName[i] == '*')
                level++;
        }
        return level;
    }
}

/// <summary>
/// Parameter and type-argument list helpers of the operator pass.
/// </summary>
static class ParameterLogic
{
    /// <summary>
    /// Number of generic arguments in a type-argument list such as "&lt;K, List&lt;V&gt;&gt;" or
    /// "K, List&lt;V&gt;" (2); "" gives 0. It selects the generic arity of the operand's type
    /// when its operator overloads are looked up.
    /// </summary>
    public static int ToStartIndex(string genericArguments)
    {
        string arguments = genericArguments.Trim();
        if (arguments.StartsWith('<') && arguments.EndsWith('>'))
            arguments = arguments.Substring(1, arguments.Length - 2).Trim();
        if (arguments.Length == 0)
            return 0;
        return CodeTextSearch.SplitTopLevel(arguments, ',', false).Count;
    }
}

/// <summary>
/// Method naming of generated members (explicit conversion methods of the operator pass).
/// </summary>
static class CommonConverter
{
    /// <summary>
    /// A method-name part made from a type name: characters that cannot stand in a Java
    /// identifier (blanks, generic and array brackets, dots) are dropped; in camel case the rest
    /// is kept as it is ("Foo" gives "Foo", for "toFoo"), otherwise it is put in lower snake case
    /// like the other generated names ("FooBar" gives "foo_bar", for "to_foo_bar").
    /// </summary>
    public static string ConvertStandardMethodName(string name)
    {
        StringBuilder result = new StringBuilder();
        foreach (char c in name)
        {
            if (!char.IsLetterOrDigit(c) && c != '_')
                continue;
            if (!LanguageOptions.UseCamelCase)
            {
                if (char.IsUpper(c))
                {
                    if (result.Length > 0 && (char.IsLower(result[result.Length - 1]) || char.IsDigit(result[result.Length - 1])))
                        result.Append('_');
                    result.Append(char.ToLowerInvariant(c));
                    continue;
                }
            }
            result.Append(c);
        }
        return result.ToString();
    }
}

/// <summary>
/// Naming style of the names the converter generates for operator methods.
/// </summary>
static class LanguageOptions
{
    /// <summary>
    /// True (the Java convention, the default): camel-case names such as "opAdd" and "toFoo";
    /// false: lower snake case such as "op_add" and "to_foo".
    /// </summary>
    public static bool UseCamelCase { get; set; } = true;
}
