// Helpers the field and local declaration conversion (FieldStatementConversion) calls, and the
// other names it uses for existing classes:
// - the options of a field declaration are the attributes read in front of it (AttributeFlags,
//   whose IsNonSerialized turns into "transient");
// - an initializer kind is the existing CollectionKind.
global using FieldOptions = CSharpToJavaLogic.AttributeFlags;
global using CollectionType = CollectionKind;

using System.Collections.Generic;

/// <summary>
/// Default values and numeric literals of declarations.
/// </summary>
internal static class ValueHelperClass
{
    /// <summary>The Java default value of a type (JavaConversionRules.GetDefaultValue).</summary>
    public static string DefaultValueForType(string typeName, string typeArguments, bool isArray) => CSharpToJavaLogic.JavaConversionRules.GetDefaultValue(typeName, typeArguments, isArray);

    /// <summary>
    /// A declaration whose type has type arguments and whose initializer holds a brace list
    /// ("List&lt;long&gt; l = new List&lt;long&gt; { 1, 2 };") gets the elements in the Java form of
    /// the element type, which Java needs because it boxes a literal only to its own type:
    /// "1" becomes "1L" for long, "1d" for double, "1f" for float; with two type arguments
    /// (a dictionary) the values of the "{key, value}" pairs take the second one. A declaration
    /// without a brace list after '=' is left alone.
    /// </summary>
    public static void AppendDecimalSuffixToNumberIfNeeded(ref string statement, string typeArguments)
    {
        string arguments = typeArguments.Trim();
        if (arguments.Length < 2 || arguments[0] != '<' || arguments[arguments.Length - 1] != '>')
            return;
        List<string> types = CodeTextSearch.SplitTopLevel(arguments.Substring(1, arguments.Length - 2), ',', true);
        if (types.Count > 2)
            return;
        int equals = CodeTextSearch.IndexOfCode(statement, '=', 0);
        if (equals == -1)
            return;
        int open = statement.IndexOf('{', equals);
        if (open == -1)
            return;
        int close = BracketMatcher.IndexOfMatchingClose(statement, open);
        if (close == -1)
            return;
        if (types.Count == 1)
            Copyright_LorriVik_g1136.ConvertInitializerElements(ref statement, types[0], CollectionKind.ListType, open, ref close);
        else
            Copyright_LorriVik_g1136.ConvertInitializerElements(ref statement, types[1], CollectionKind.DictionaryType, open, ref close);
    }
}

/// <summary>
/// Initializers of field and local declarations.
/// </summary>
internal static class InitializerConversion
{
    /// <summary>
    /// Collapses every run of blanks between the tokens of a declaration to one space (outside
    /// string and char literals), so that each modifier is followed by exactly one space; the
    /// indentation is kept. "private  static   int x;" gives "private static int x;".
    /// </summary>
    public static void RemoveLeadingSpaces(ref string line)
    {
        string indentation = CodeTextSearch.GetIndentation(line);
        string text = line.Substring(indentation.Length);
        System.Text.StringBuilder result = new System.Text.StringBuilder(indentation);
        int i = 0;
        while (i < text.Length)
        {
            char c = text[i];
            if (c == '"' || c == '\'')
            {
                int closeQuote = CodeTextSearch.IndexOfClosingQuote(text, i);
                int literalEnd = closeQuote == -1 ? text.Length : closeQuote + 1;
                result.Append(text, i, literalEnd - i);
                i = literalEnd;
                continue;
            }
            if (char.IsWhiteSpace(c))
            {
                while (i < text.Length && char.IsWhiteSpace(text[i]))
                    i++;
                if (i < text.Length)
                    result.Append(' ');
                continue;
            }
            result.Append(c);
            i++;
        }
        line = result.ToString();
    }

    /// <summary>
    /// The initializer value in the form Java accepts for the declared type (ValueConverter): a
    /// numeric literal gets the suffix or cast its type needs ("3000000000" for long gives
    /// "3000000000L"), a decimal becomes a BigDecimal. True when value was changed.
    /// </summary>
    public static bool ConvertInitializer(ref string value, string javaType, string typeArguments, string arrayBrackets) => new ValueConverter(javaType, typeArguments, arrayBrackets).ConvertValue(ref value, "", false, false);

    /// <summary>The elements of a brace list in the Java form of the element type.</summary>
    public static void ConvertCollectionInitializer(ref string text, string elementType, CollectionKind kind, int startBrace, ref int endBrace) => Copyright_LorriVik_g1136.ConvertInitializerElements(ref text, elementType, kind, startBrace, ref endBrace);
}

/// <summary>
/// The element correction of initializer lists (ConsoleFormatAndNullable part of class g1136), as the
/// declaration conversion reaches it.
/// </summary>
internal static partial class Copyright_LorriVik_g1136
{
    internal static void ConvertInitializerElements(ref string text, string elementType, CollectionKind kind, int startBrace, ref int endBrace) => CorrectInitializerElements(ref text, elementType, kind, startBrace, ref endBrace);
}

/// <summary>
/// Access modifier of a member declaration as the field conversion names it (JavaConversionRules).
/// </summary>
internal static class ModifierHelperClass
{
    public static string ModifierBeforeMemberDeclaration(string line) => CSharpToJavaLogic.JavaConversionRules.GetAccessModifier(line);
}

/// <summary>
/// Access modifiers of a field declaration as the field conversion names it (Functions).
/// </summary>
internal static class FieldKeywordsHelperClass
{
    public static void ReplaceCSharpKeywords(ref string line, bool isInterface, bool addDefaultModifier) => Functions.ConvertAccessModifiers(ref line, isInterface, addDefaultModifier);
}

/// <summary>
/// The type mapping of a variable or field (MemberReference.MemberType) under the names the
/// declaration conversion and the clone method use.
/// </summary>
internal static class VariableSymbolMappingTwins
{
    extension(VariableSymbol variable)
    {
        /// <summary>
        /// The type mapping of the variable, as the declaration conversion reaches its
        /// disposal (the BufferedReader of a file reader).
        /// </summary>
        public VariableMapping Disposal => variable.MemberType;

        /// <summary>The type mapping of the field, as the clone method reads it.</summary>
        public VariableMapping FieldType => variable.MemberType;
    }
}
