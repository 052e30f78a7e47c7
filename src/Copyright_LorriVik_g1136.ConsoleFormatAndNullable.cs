/*
 * Rewrites C# source text into Java equivalents for console I/O, string comparison and formatting,
 * nullable types, char members, collection initializers, boxed casts, string constructors and
 * equality calls. The text is held in one string passed by reference. Most conversions share one
 * loop shape: search for a pattern from one past the previous match, find the matching bracket,
 * split the arguments on commas, and replace the span only when the argument count and literal
 * checks fit. Where a known form cannot be converted, a conversion issue is recorded. The format
 * converter is shared by the console writers and String.Format, and turns .NET composite items
 * into Java percent directives. UpdateObjectMemberNames runs the string, equality and other
 * member-name conversions in a fixed order, and each search loop checks AppCore.IsCancelled, so a
 * cancelled run stops with its partial rewrites kept.
 */
using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
    /// <summary>
    /// Rewrites C# console reads and writes into Java System.out, System.err and System.in calls.
    /// The qualified and Out/In spellings are first folded to the short Console forms, so the
    /// handlers below only need to look for one spelling of each call.
    /// </summary>
    private static void Copyright_LorriVik_g1186(ref string text)
    {
        // Every pattern below contains a dot, so text without any dot cannot match and is returned
        // unchanged.
        if (text.IndexOf('.') == -1)
            return;

        text = ReplaceWholeWord(text, "System.Console", "Console", true, true);
        text = ReplaceWholeWord(text, "Console.Out.Write", "Console.Write", true, true);
        text = ReplaceWholeWord(text, "Console.Out.WriteLine", "Console.WriteLine", true, true);
        text = ReplaceWholeWord(text, "Console.In.Read", "Console.Read", true, true);
        text = ReplaceWholeWord(text, "Console.In.ReadLine", "Console.ReadLine", true, true);

        // The handlers' boolean results are not used, and each handler call rewrites at most one
        // occurrence: the first one found from the start of the text.
        HandleConsoleWriteWriteLineMethods(ref text, "Console.Write", "System.out");
        HandleConsoleWriteLineMethods(ref text, "Console.WriteLine", "System.out");
        HandleConsoleWriteWriteLineMethods(ref text, "Console.Error.Write", "System.err");
        HandleConsoleWriteLineMethods(ref text, "Console.Error.WriteLine", "System.err");

        // Read maps directly to System.in.read. ReadLine has no direct System.in method, so a
        // Scanner over System.in is created at the call site and its nextLine is used.
        text = ReplaceWholeWord(text, "Console.Read(", "System.in.read(", true, true);
        if (IndexOf(text, "Console.ReadLine", 0, true) > -1)
            text = ReplaceWholeWord(text, "Console.ReadLine(", "new java.util.Scanner(System.in).nextLine(", true, true);
    }

    /// <summary>
    /// Rewrites the first Write-style call to print or printf and reports whether the text changed.
    /// With one argument the call becomes print. With several arguments the first must be a string
    /// literal; it is converted to a Java pattern and the call becomes printf. An empty argument
    /// list, a non-literal format or an unclosed parenthesis leaves the text unchanged and returns
    /// false.
    /// </summary>
    private static bool HandleConsoleWriteWriteLineMethods(ref string text, string before, string replace)
    {
        int index = IndexOf(text, before, 0, true);
        
        if (index > -1)
        {
            // The call is only rewritten when it begins the text or when the text before it ends
            // with an arrow "->" or "=>", as in an expression-bodied lambda. With any other prefix
            // the method returns false.
            if(!StartsWith(text, 0, before, true, true))
            {
                if(!EndsWith(text, index - 1, "->", true, true))
                {
                    if (!EndsWith(text, index - 1, "=>", true, true))
                        return false;
                }
            }
            
            // Only an invocation counts: the character straight after the name must be the opening
            // parenthesis, so a longer member name sharing the same prefix does not qualify.
            if (CharAt(text, index + before.Length) == '(')
            {
                int start = text.IndexOf('(', index);
                
                // An empty result means a bare Write() call, which has no print form here, so
                // false is returned.
                string parameters = BracketMatcher.GetInnerText(text, start);
                if (parameters.Length == 0)
                    return false;
                
                // Example: Console.Write(x) splits into one part and becomes System.out.print(x).
                // Console.Write("{0}-{1}", a, b) splits into three parts and takes the printf
                // path.
                List<string> parameterList = Split(parameters, ',');
                if (parameterList.Count == 1)
                {
                    text = ReplaceAt(text, index, before.Length, replace + ".print");
                    return true;
                }
                else
                {
                    string format = parameterList[0].Trim();
                    // A format passed as a variable cannot be converted as text, so only a
                    // double-quoted literal is accepted.
                    if (!StartsWith(format, "\"") || !EndsWith(format, "\""))
                        return false;
                    
                    string newFormat = CsharpToJavaFormattingPatternString(format);
                    
                    // end is only used to check that the call's parenthesis is closed before
                    // anything is changed.
                    int end = CloseParen(text, start);
                    if (end == -1)
                        return false;
                    
                    // The literal is swapped before the method name. It sits after the name inside
                    // the parentheses, so index still marks the name for the ReplaceAt below.
                    text = ReplaceWholeText(text, format, newFormat, false, true);

                    text = ReplaceAt(text, index, before.Length, replace + ".printf");
                    return true;
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Uses the same search and prefix checks as the Write handler, but maps both an empty argument
    /// list and a single argument to println.
    /// </summary>
    private static bool HandleConsoleWriteLineMethods(ref string text, string before, string replace)
    {
        int index = IndexOf(text, before, 0, true);

        if (index > -1)
        {
            if (!StartsWith(text, 0, before, true, true))
            {
                if (!EndsWith(text, index - 1, "->", true, true))
                {
                    if (!EndsWith(text, index - 1, "=>", true, true))
                        return false;
                }
            }
            
            if (CharAt(text, index + before.Length) == '(')
            {
                int start = text.IndexOf('(', index);
            
                string parameters = BracketMatcher.GetInnerText(text, start);
                // Unlike Write, an empty argument list is valid here: Console.WriteLine() becomes
                // System.out.println().
                if (parameters.Length == 0)
                {
                    text = ReplaceAt(text, index, before.Length, replace + ".println");
                    return true;
                }

                List<string> parameterList = Split(parameters, ',');
                if (parameterList.Count == 1)
                {
                    text = ReplaceAt(text, index, before.Length, replace + ".println");
                    return true;
                }
                else
                {
                    string format = parameterList[0].Trim();
                    if (!StartsWith(format, "\"") || !EndsWith(format, "\""))
                        return false;
                    
                    string newFormat = CsharpToJavaFormattingPatternString(format);
                    
                    int end = CloseParen(text, start);
                    if (end == -1)
                        return false;
                    
                    // printf adds no line break, so a "\r\n" literal is concatenated after the
                    // converted pattern. Console.WriteLine("{0}", x) therefore ends up with the
                    // pattern followed by + "\r\n".
                    newFormat += " + \"\\r\\n\"";
                    text = ReplaceWholeText(text, format, newFormat, false, true);
                    
                    text = ReplaceAt(text, index, before.Length, replace + ".printf");
                    return true;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// Converts String.Compare calls to Java compareTo or compareToIgnoreCase instance calls, but
    /// only when the third argument plainly states ordinal or ignore-case comparison. Every other
    /// form is left in place and a conversion issue is recorded for it.
    /// </summary>
    private static void StringCompare(ref string text)
    {
        // The System.String and lowercase string spellings are folded to String.Compare first, so
        // one search string covers all three.
        text = ReplaceWholeWord(text, "System.String.Compare", "String.Compare", true, true);
        text = ReplaceWholeWord(text, "string.Compare", "String.Compare", true, true);

        int start = -1;
        // Each pass searches from one past the last match. A rewritten call no longer contains
        // "String.Compare", so the loop moves on.
        while ((start = IndexOf(text, "String.Compare", start + 1, true)) > -1)
        {
            // Cancellation is checked at each match, so a long text can be abandoned midway; the
            // text keeps whatever rewrites were already made.
            if (AppCore.IsCancelled)
                return;

            // 14 is the length of "String.Compare". For String.CompareOrdinal the character at
            // that offset is 'O', so those matches are skipped and left to the ordinal pass.
            if (CharAt(text, start + 14) != '(')
                continue;

            int startParen = text.IndexOf('(', start);
            int endParen = CloseParen(text, startParen);
            string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);
            if (parameters.Length == 0)
                continue;

            List<string> parameterList = Split(parameters, ',');
            // A two-argument call is reported as not converted and left as is.
            if (parameterList.Count == 2)
            {
                Copyright_LorriVik_ConversionIssueFinder.AddConversionIssue(ConversionErrorMessage.StringCompareNotConverted);
            }
            else if (parameterList.Count == 3)
            {
                // A null literal as first argument cannot become the receiver of an instance call,
                // so that form is reported instead.
                if(parameterList[0].Trim() != "null")
                {
                    if (parameterList[2].Trim() == "true" || parameterList[2].Trim() == "StringComparison.OrdinalIgnoreCase" || parameterList[2].Trim() == "System.StringComparison.OrdinalIgnoreCase")
                    {
                        // The replaced span runs from the start of the name through the closing
                        // parenthesis, 1 + endParen - start characters. Example: String.Compare(a,
                        // b, true) becomes a.compareToIgnoreCase(b).
                        text = ReplaceAt(text, start, 1 + endParen - start, parameterList[0].Trim() + ".compareToIgnoreCase(" + parameterList[1].Trim() + ")");
                    }
                    else if (parameterList[2].Trim() == "StringComparison.Ordinal" || parameterList[2].Trim() == "System.StringComparison.Ordinal")
                    {
                        text = ReplaceAt(text, start, 1 + endParen - start, parameterList[0].Trim() + ".compareTo(" + parameterList[1].Trim() + ")");
                    }
                    else
                    {
                        Copyright_LorriVik_ConversionIssueFinder.AddConversionIssue(ConversionErrorMessage.StringCompareNotConverted);
                    }
                }
                else
                {
                    Copyright_LorriVik_ConversionIssueFinder.AddConversionIssue(ConversionErrorMessage.StringCompareNotConverted);
                }
            }
            else
            {
                Copyright_LorriVik_ConversionIssueFinder.AddConversionIssue(ConversionErrorMessage.StringCompareNotConverted);                  
            }
        }
    }
    
    /// <summary>
    /// Converts two-argument String.CompareOrdinal(a, b) calls to a.compareTo(b). Other argument
    /// counts and a null literal first argument are left unchanged and, unlike in the
    /// String.Compare pass, are not reported.
    /// </summary>
    private static void StringCompareOrdinal(ref string text)
    {
        text = ReplaceWholeWord(text, "System.String.CompareOrdinal", "String.CompareOrdinal", true, true);
        text = ReplaceWholeWord(text, "string.CompareOrdinal", "String.CompareOrdinal", true, true);

        int start = -1;
        while ((start = IndexOf(text, "String.CompareOrdinal", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            
            // 21 is the length of "String.CompareOrdinal".
            if (CharAt(text, start + 21) != '(')
                continue;

            int startParen = text.IndexOf('(', start);
            int end = CloseParen(text, startParen);

            string parameters = BracketMatcher.GetInnerText(text, startParen, end);
            if (parameters.Length == 0)
                continue;

            List<string> parameterList = Split(parameters, ',');
            if(parameterList.Count == 2 && parameterList[0].Trim() != "null")
                text = ReplaceAt(text, start, 1 + end - start, parameterList[0].Trim() + ".compareTo(" + parameterList[1].Trim() + ")");
        }
    }

    /// <summary>
    /// Converts String.Format calls, and x.ToString(format) calls with a numeric format specifier,
    /// to Java String.format with a converted pattern. The first loop turns qualifying ToString
    /// calls into String.Format calls, which the second loop then converts along with those already
    /// in the text.
    /// </summary>
    private static void StringFormat(ref string text)
    {
        text = ReplaceWholeWord(text, "System.String.Format", "String.Format", true, true);
        text = ReplaceWholeWord(text, "string.Format", "String.Format", true, true);

        //convert all calls of the form: ___.ToString(format);
        int start = -1;
        while ((start = IndexOfText(text, ".ToString(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;

            int startParen = text.IndexOf('(', start);
            int endParen = CloseParen(text, startParen);

            if (endParen > -1)
            {
                string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);
                if (parameters.Length > 0)
                {
                    // The receiver is the whole expression ending just before ".ToString(".
                    // LastIndexOf then finds where it begins, so the replacement covers the
                    // receiver and the call together.
                    string objectText = PreviousWholeExpression(text, start, PatternOptions.None);
                    if(objectText.Length > 0)
                    {
                        int startObj = LastIndexOf(text, objectText, start);
                        objectText = GetDocumentationCommentExteriorText(objectText);
                        string format = "";
                        List<string> parameterList = Split(parameters, ',');
                        string formatSpecifier = parameterList[0].Trim();
                        // Only a numeric specifier with one or two arguments is handled. The
                        // quotes around the specifier literal are stripped and it is wrapped as a
                        // composite item. Example: price.ToString("N2") becomes
                        // String.Format("{0:N2}", price).
                        if (parameterList.Count < 3 && IsNumericFormatSpecifier(formatSpecifier))
                        {
                            string formatString = "\"{0:" + formatSpecifier[1..^1] + "}\"";

                            // A second argument is placed ahead of the pattern:
                            // value.ToString("N2", p) becomes String.Format(p, "{0:N2}", value).
                            if (parameterList.Count == 2)
                                format = parameterList[1].Trim() + ", " + formatString;
                            else if (parameterList.Count == 1)
                                format = formatString;

                            // The span starts at the receiver, so receiver and ToString call
                            // become one String.Format call, and that spot no longer contains
                            // ".ToString(".
                            text = ReplaceAt(text, startObj, 1 + endParen - startObj, "String.Format(" + format + ", " + objectText + ")");
                        }
                    }
                }
            }
        }

        start = -1;
        // The second pass restarts from the beginning, so it also sees the String.Format calls
        // produced by the first loop.
        while ((start = IndexOf(text, "String.Format", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            
            // 13 is the length of "String.Format"; matches not followed directly by a parenthesis
            // are skipped here.
            if (CharAt(text, start + 13) != '(')
                continue;
            
            int startParen = text.IndexOf('(', start);
            string parameters = BracketMatcher.GetInnerText(text, startParen);
            if (parameters.Length == 0)
                continue;

            List<string> parameterList = Split(parameters, ',');
            // A lone argument has no format items to convert, so only the method name is changed.
            if(parameterList.Count == 1)
            {
                text = ReplaceAt(text, start, 13, "String.format");
                continue;
            }

            // The pattern is normally the first argument. When that is not a quoted literal
            // holding braces and at least three arguments exist, the second argument is tried
            // instead, as when a format provider comes first. The variable holds whichever
            // argument qualifies.
            string secondParam = parameterList[0].Trim();
            if (!StartsWith(secondParam, "\"") || !EndsWith(secondParam, "\"") || secondParam.IndexOf('{') == -1 || secondParam.IndexOf('}') == -1)
            {
                if(parameterList.Count <= 2)
                    continue;
                
                secondParam = parameterList[1].Trim();
                if(!StartsWith(secondParam, "\"") || !EndsWith(secondParam, "\"") || secondParam.IndexOf('{') == -1 || secondParam.IndexOf('}') == -1)
                    continue;
            }
            
            // An unclosed call ends the whole method, so the final rename below does not run
            // either.
            int end = CloseParen(text, startParen);
            if (end == -1)
                return;

            string newSecondParam = CsharpToJavaFormattingPatternString(secondParam);
            text = ReplaceWholeText(text, secondParam, newSecondParam, false, true);

            // Only the 13-character name is swapped; the arguments, including the converted
            // pattern, stay in place.
            text = ReplaceAt(text, start, 13, "String.format");
        }

        // Any String.Format left by the loop, such as calls whose pattern was not a qualifying
        // literal or names not followed by a parenthesis, still gets the Java method name.
        text = ReplaceWholeWord(text, "String.Format", "String.format", true, true);
    }
    
    /// <summary>
    /// Turns a quoted C# composite format literal into a quoted Java format pattern. Each braced
    /// item is split by ParseFormatItem and rebuilt as a percent directive. Literal percent signs
    /// are doubled and doubled braces collapse to single ones. Input that is not a quoted literal
    /// gives an empty string.
    /// </summary>
    private static string CsharpToJavaFormattingPatternString(string ifStatement)
    {
        // Percent signs are doubled before any directive is added, so a literal "50%" prints as
        // text in Java rather than starting a directive. Directives added afterwards keep their
        // single percent.
        string newIfStatement = ifStatement.Replace("%", "%%");

        if (StartsWith(newIfStatement, "\"") && EndsWith(newIfStatement, "\""))
        {
            newIfStatement = newIfStatement[1..^1];
        }
        else 
            return "";

        //evaluate indexNumbers and formats inside the braces - i.e. {0}, {1:N2}, {2,7:F2}, {3,-5}
        
        int start = -1;
        while ((start = newIfStatement.IndexOf('{', start + 1)) > -1)
        {
            if (AppCore.IsCancelled)
                return "";
            
            // An escaped "{{" is reduced to one "{" by removing the second brace. The next search
            // starts past the kept brace, so it is not read as an item.
            if (newIfStatement[start + 1] == '{')
            {
                newIfStatement = newIfStatement.Remove(start + 1, 1);
                continue;
            }

            // If an item has no closing brace, or its contents are empty, conversion stops. The
            // pattern is then returned without surrounding quotes, with the items converted so
            // far.
            int end = CloseParen(newIfStatement, start);
            if(end == -1)
                return newIfStatement;

            string formatItem = CurlyBraces(newIfStatement, start, end);
            if (formatItem.Length == 0)
                return newIfStatement;

            string expression = formatItem;
            ParseFormatItem(formatItem, out bool expressionError, out int positionNumber, out string formatS, 
                out string precisionS, out bool leftAligned, out char formatSpecifierChar);

            char specifierLetter;
            // Maps the .NET specifier letter to a Java conversion. No specifier prints as s; D and
            // d become d; F and f become f; E and e keep their case; G becomes S and g becomes s;
            // X and x keep their case. Any other letter, such as N, marks the item as an error.
            switch (formatSpecifierChar)
            {
                case '\0':
                    specifierLetter = 's';
                    break;
                case 'D':
                case 'd':
                    specifierLetter = 'd';
                    break;
                case 'E':
                    specifierLetter = 'E';
                    break;
                case 'e':
                    specifierLetter = 'e';
                    break;
                case 'F':
                case 'f':
                    specifierLetter = 'f';
                    break;
                case 'g':
                    specifierLetter = 's';
                    break;
                case 'G':
                    specifierLetter = 'S';
                    break;
                case 'X':
                    specifierLetter = 'X';
                    break;
                case 'x':
                    specifierLetter = 'x';
                    break;
                default:
                    specifierLetter = '\0';
                    expressionError = true;
                    break;
            }
            if(expressionError)
            {
                // An item that cannot be converted is reported with its original text and left
                // unchanged in the pattern.
                Copyright_LorriVik_ConversionIssueFinder.AddConversionIssue(ConversionErrorMessage.FormatSpecifierIsNotConverted, expression);
            }
            else
            {
                //build the formatItem
                string newFormatItem = "%";

                if (positionNumber > -1)
                {
                    // Java argument indexes are one-based, so .NET position 0 becomes "1$", and
                    // "{0}" turns into "%1$s".
                    newFormatItem += (positionNumber + 1) + "$";
                }
                if (leftAligned)
                    newFormatItem += "-";
                //for integers get rid of 0 in 0X
                if (specifierLetter is 'd' or 'x' or 'X')
                {
                    // When formatS is "0" for an integer item, a precision becomes a zero-padded
                    // width. For example, formatS "0" with precision "4" and specifier D yields
                    // "%1$04d". With no precision, the "0" is simply dropped.
                    if (formatS == "0")
                    {
                        if (precisionS.Length > 0)
                        {
                            formatS = "0" + precisionS;
                            precisionS = "";
                        }
                        else
                            formatS = "";
                    }
                }
                // Example: if the parts for position 1 are left alignment, formatS "5", precision
                // "2" and F, the item becomes "%2$-5.2f".
                newFormatItem += formatS;
                if (precisionS.Length > 0)
                    newFormatItem += "." + precisionS;
                newFormatItem += specifierLetter;
                // The whole braced item, 1 + end - start characters, is replaced by the directive.
                // The next search begins at start + 1, inside the new directive, which contains no
                // opening brace.
                newIfStatement = ReplaceAt(newIfStatement, start, 1 + end - start, newFormatItem);
            }
        }
        // Escaped closing braces become single ones after the items are rebuilt, matching the
        // removal of doubled opening braces inside the loop.
        newIfStatement = newIfStatement.Replace("}}", "}");

        return "\"" + newIfStatement + "\"";
    }

    /// <summary>
    /// Converts nullable value types. Short "T?" spellings are first expanded to
    /// System.Nullable&lt;T&gt;. Each System.Nullable&lt;T&gt; is then replaced according to the
    /// options: by the boxed Java type when wrapper conversion is on and a boxed type is known, by
    /// java.util.Optional&lt;T&gt; when optional conversion is on, and otherwise by the bare type
    /// argument.
    /// </summary>
    public static void ConvertCSharpNullableTypes(ref string text)
    {
        ConvertNullableSpelling(ref text);
        int start = -1;
        while ((start = IndexOf(text, "System.Nullable<", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            
            int startAngle = text.IndexOf('<', start);
            // If the angle bracket has no match, the occurrence is left as it is and the search
            // moves past it.
            int closeAngle = CloseAngleBracket(text, startAngle);
            if (closeAngle > -1)
            {
                string typeArgument = BracketMatcher.GetInnerText(text, startAngle, closeAngle);
                string valueType = GetJavaBoxedType(typeArgument);
                
                // Wrapper conversion takes precedence when both options are set. The Optional
                // branch replaces only the "System.Nullable" prefix, so System.Nullable<int>
                // becomes java.util.Optional<int> with the type argument kept as written.
                if(Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes && valueType.Length > 0)
                    text = ReplaceAt(text, start, 1 + closeAngle - start, valueType);
                else if (Options.CSharpToJavaOptions.ConvertNullableToOptional)
                    text = ReplaceAt(text, start, "System.Nullable".Length, "java.util.Optional");
                else
                    text = ReplaceAt(text, start, 1 + closeAngle - start, typeArgument);
            }
        }
    }

    /// <summary>
    /// Each listed name gets its own whole-word replacement; type names not in the list keep their
    /// question mark.
    /// </summary>
    public static void ConvertNullableSpelling(ref string text)
    {
        // The "T?" spelling of a primitive value type is Nullable<T>.
        foreach (string primitive in new[] { "bool", "boolean", "byte", "char", "short", "int", "long", "float", "double" })
            text = ReplaceWholeWord(text, primitive + "?", "System.Nullable<" + primitive + ">", true, true);
    }

    /// <summary>
    /// Maps System.Char static members to java.lang.Character members. Both the qualified and short
    /// type names are lowered to char first, so every later pattern only needs the "char." prefix.
    /// Text without a dot is returned unchanged.
    /// </summary>
    private static void ConvertCharMethods(ref string text)
    {
        if (text.IndexOf('.') == -1)
            return;

        text = ReplaceWholeWord(text, "System.Char", "char", true, true);
        text = ReplaceWholeWord(text, "Char", "char", true, true);

        text = ReplaceWholeWord(text, "char.GetNumericValue", "Character.getNumericValue", true, true);
        text = ReplaceWholeWord(text, "char.IsControl", "Character.isISOControl", true, true);
        text = ReplaceWholeWord(text, "char.IsDigit", "Character.isDigit", true, true);
        text = ReplaceWholeWord(text, "char.IsLetter", "Character.isLetter", true, true);
        text = ReplaceWholeWord(text, "char.IsLetterOrDigit", "Character.isLetterOrDigit", true, true);
        text = ReplaceWholeWord(text, "char.IsLower", "Character.isLowerCase", true, true);
        text = ReplaceWholeWord(text, "char.IsUpper", "Character.isUpperCase", true, true);
        text = ReplaceWholeWord(text, "char.IsWhiteSpace", "Character.isWhitespace", true, true);
        text = ReplaceWholeWord(text, "char.ToLower", "Character.toLowerCase", true, true);
        text = ReplaceWholeWord(text, "char.ToString", "Character.toString", true, true);
        text = ReplaceWholeWord(text, "char.ToUpper", "Character.toUpperCase", true, true);
        // Each UnicodeCategory member named by a key in _unicodeCategoryNames is mapped, in both
        // its qualified and short spelling, to the Character constant named by that key's value.
        foreach (string key in _unicodeCategoryNames.Keys)
        {
            text = ReplaceWholeWord(text, "System.Globalization.UnicodeCategory." + key, "Character." + _unicodeCategoryNames[key], true, true);
            text = ReplaceWholeWord(text, "UnicodeCategory." + key, "Character." + _unicodeCategoryNames[key], true, true);
        }
        
        int start = -1;
        // With one argument only the method name changes to Character.getType and the argument
        // list is kept; calls with other argument counts are left in place.
        while ((start = IndexOf(text, "char.GetUnicodeCategory(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int startParen = text.IndexOf('(', start);
            int closeParen = CloseParen(text, startParen);
            // An unclosed call is skipped and the search continues past it.
            if (closeParen == -1)
                continue;
            string args = BracketMatcher.GetInnerText(text, startParen, closeParen);
            if (args.Length > 0)
            {
                List<string> parameterList = Split(args, ',');
                if (parameterList.Count == 1)
                    text = ReplaceAt (text, start, "char.GetUnicodeCategory".Length, "Character.getType");
            }
        }

        start = -1;
        while ((start = IndexOf(text, "char.ConvertToUtf32(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int startParen = text.IndexOf('(', start);
            int closeParen = CloseParen(text, startParen);
            if (closeParen == -1)
                continue;
            string args = BracketMatcher.GetInnerText(text, startParen, closeParen);
            if (args.Length <= 0)
                continue;
            List<string> parameterList = Split(args, ',');
            // A two-argument call, as in char.ConvertToUtf32(s, i), becomes s.codePointAt(i). The
            // replaced span covers the whole call through its closing parenthesis.
            if (parameterList.Count == 2)
            {
                text = ReplaceAt(text, start, 1 + closeParen - start, parameterList[0].Trim() + ".codePointAt(" + parameterList[1].Trim() + ")");
            }
        }
    }

    /// <summary>
    /// For every "new T" of each type in the class's type list, rewrites C# collection initializer
    /// braces into Java calls: list types get java.util.Arrays.asList and map types get
    /// java.util.Map.ofEntries. A single constructor argument that is itself a new expression is
    /// also wrapped in Arrays.asList. A missing closing bracket ends the whole method.
    /// </summary>
    public static void FixObjectInitializers(ref string text, List<string> initializerList, ref int start)
    {
        foreach (string type in Copyright_LorriVik_g1141)
        {
            string newType = "new " + type;
            int startInitializer = -1;
            while ((startInitializer = IndexOf(text, newType, startInitializer + 1, true)) > -1)
            {
                if (AppCore.IsCancelled)
                    return;
                
                int endNew;
                string typeArgument;
                // Generic arguments are skipped to find where the constructor call begins, and
                // typeArgument keeps them for element correction.
                if(CharAt(text, startInitializer + newType.Length) == '<')
                {
                    int startAngle = text.IndexOf('<', startInitializer);
                    int closeAngle = CloseAngleBracket(text, startAngle);
                    if (closeAngle == -1)
                        return;
                    endNew = closeAngle + 1;
                    typeArgument = BracketMatcher.GetInnerText(text, startAngle, closeAngle);
                }
                else
                {
                    endNew = startInitializer + newType.Length;
                    typeArgument = "";
                }

                // An initializer written without parentheses, as in new
                // java.util.ArrayList<Integer>{1, 2}, gets an empty "()" inserted, so the
                // parenthesis-based handling below applies to it too.
                if (CharAt(text, endNew) == '{')
                {
                    text = text.Insert(endNew, "()");
                }

                if (CharAt(text, endNew) != '(')
                    continue;
                
                int startParen = text.IndexOf('(', endNew);
                int endParen = CloseParen(text, startParen);
                if (endParen == -1)
                    return;

                string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);

                // A lone constructor argument starting with "new ", such as an array creation, is
                // wrapped in java.util.Arrays.asList(...).
                if (StartsWith(parameters, "new "))
                {
                    if (Split(parameters, ',').Count == 1)
                    {
                        // The closing parenthesis is inserted first, at the higher index, so
                        // startParen stays valid for the second insertion.
                        text = text.Insert(endParen, ")");
                        text = text.Insert(startParen + 1, "java.util.Arrays.asList(");
                    }
                }
                else if (CharAt(text, endParen + 1) == '{')
                {
                    // Constructor arguments written before an initializer are removed, leaving
                    // "()", and endParen is moved to the new closing parenthesis.
                    if (parameters.Length > 0)
                    {
                        text = text.Remove(startParen + 1, endParen - startParen - 1);
                        endParen = startParen + 1;
                    }

                    int startBrace = text.IndexOf('{', endParen);
                    int endBrace = CloseParen(text, startBrace);
                    if (endBrace == -1)
                        return;

                    switch (type)
                    {
                        case "java.util.ArrayList":
                        case "java.util.List":
                        case "java.util.Collection":
                            if(typeArgument.Length > 0)
                                CorrectInitializerElements(ref text, typeArgument, InitializerKind.ListType, startBrace, ref endBrace);
                            // Example with the text (){1, 2}: inserting "))" after the brace,
                            // removing the original ")" and inserting the asList call gives
                            // (java.util.Arrays.asList({1, 2})). The braces are then found again,
                            // because their indexes moved, and removed, giving
                            // (java.util.Arrays.asList(1, 2)).
                            text = text.Insert(endBrace + 1, "))");
                            text = text.Remove(endParen, 1);
                            text = text.Insert(startParen + 1, "java.util.Arrays.asList(");
                            startBrace = text.IndexOf('{', startParen);
                            endBrace = CloseParen(text, startBrace);
                            // The closing brace is removed before the opening one, so startBrace
                            // still points at the right character.
                            text = text.Remove(endBrace, 1);
                            text = text.Remove(startBrace, 1);
                            // When the source had a space, as in "() {", that space now follows
                            // "asList(" and is removed too.
                            if (startBrace > 0 && text[startBrace - 1] == ' ')
                                text = text.Remove(startBrace - 1, 1);

                            break;
                        case "java.util.Hashtable":
                        case "java.util.Map":
                        case "java.util.HashMap":
                        case "java.util.TreeMap":
                            // For maps, only the value type (the second type argument) is passed
                            // for element correction, and only when exactly two type arguments are
                            // present.
                            if (typeArgument.Length > 0)
                            {
                                List<string> typeArgumentList = Split(typeArgument, ',');
                                if (typeArgumentList.Count == 2)
                                {
                                    CorrectInitializerElements(ref text, typeArgumentList[1].Trim(), InitializerKind.DictionaryType, startBrace, ref endBrace);
                                }
                            }
                            
                            string elements = BracketMatcher.GetInnerText(text, startBrace);
                            // Empty braces, or any element not itself wrapped in braces, leave
                            // this initializer unconverted; continue moves on to the next "new T"
                            // occurrence.
                            if (elements.Length <= 0)
                                continue;
                            
                            List<string> elementList = Split(elements, ',');
                            bool error = false;
                            foreach (string element in elementList)
                            {
                                if (!StartsWith(element, 0, '{', true) || !EndsWith(element, element.Length - 1, '}', true))
                                {
                                    error = true;
                                    break;
                                }
                            }
                            if (error)
                                continue;

                            // Example: {{"a", 1}, {"b", 2}} builds java.util.Map.entry("a", 1),
                            // java.util.Map.entry("b", 2).
                            string newElements = "";
                            for (int ctr = 0; ctr < elementList.Count; ctr++)
                            {
                                string element = elementList[ctr].Trim();
                                element = element[1..^1].Trim();

                                if(ctr > 0)
                                    newElements += ", ";
                                newElements += "java.util.Map.entry(" + element + ")";
                            }
                            // The span from the constructor's opening parenthesis through the
                            // closing brace is replaced, so new java.util.HashMap<String,
                            // Integer>(){...} becomes new java.util.HashMap<String,
                            // Integer>(java.util.Map.ofEntries(...)).
                            text = ReplaceAt(text, startParen, 1 + endBrace - startParen, "(" + "java.util.Map.ofEntries(" + newElements + ")" + ")");
                            
                            break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Finds a parenthesized cast followed by a member access, as in ((int)x).Method(), and boxes
    /// the cast value so a member can be called on it in Java. For a char cast followed by
    /// .ToString(), the whole expression becomes String.valueOf((char)x). Matches where the outer
    /// group is not followed by a dot, or the cast type is not primitive, are left as they are.
    /// </summary>
    public static void ConvertParenthesizedLambdas(ref string text)
    {
        int start = -1;
        while ((start = IndexOfText(text, "((", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            
            int endParen1 = CloseParen(text, start);
            if (endParen1 == -1)
                return;

            if (endParen1 + 1 < text.Length && CharAt(text, endParen1 + 1) == '.')
            {
                // The inner group starts one character after the outer "(" and holds the cast
                // type.
                int identifierSegmentStart = start + 1;
                int identifierSegmentEnd = CloseParen(text, identifierSegmentStart);
                if (identifierSegmentEnd == -1)
                    return;

                string identifier = BracketMatcher.GetInnerText(text, identifierSegmentStart, identifierSegmentEnd);
                if (IsPrimitiveType(identifier))
                {
                    string boxedIdentifier = GetJavaBoxedType(identifier);
                    // The argument is the text between the cast's ")" and the outer ")". For
                    // ((int)x).hashCode() it is x, and the inner span becomes "new" followed by
                    // the boxed name and (x), keeping the outer parentheses.
                    string argument = text.Substring(identifierSegmentEnd + 1, endParen1 - identifierSegmentEnd - 1).Trim();
                    argument = GetDocumentationCommentExteriorText(argument).Trim();
                    if (identifier == "char" && StartsWith(text, endParen1 + 1, ".ToString()", false, true))
                    {
                        // The first ")" after the dot is the one in "ToString()", so the replaced
                        // span runs from the outer "(" through the end of that call.
                        int endToStringPeren = text.IndexOf(')', endParen1 + 1);
                        // A lambda or anonymous function argument is put in its own parentheses so
                        // the cast applies to all of it.
                        if (IsLambdaOrAnonymousFunction(argument))
                            argument = "(" + argument + ")";
                        text = ReplaceAt(text, start, 1 + endToStringPeren - start, "String.valueOf((char)" + argument + ")");
                    }
                    else
                        text = ReplaceAt(text, identifierSegmentStart, endParen1 - identifierSegmentStart, "new " + boxedIdentifier + "(" + argument + ")");
                }
            }
        }
    }
    
    /// <summary>
    /// Converts two-argument new String(c, n) calls to the StringHelper repeatChar helper and adds
    /// the helper import. Only "new String" is replaced, so the arguments are kept; calls with
    /// other argument counts are left unchanged.
    /// </summary>
    public static void ConvertCreateStringCalls(ref string text)
    {
        int start = -1;
        while ((start = IndexOf(text, "new String(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            
            int startParen = text.IndexOf('(', start);
            int endParen = CloseParen(text, startParen);
            if (endParen == -1)
                return;

            string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);

            if (parameters.Length <= 0 || Split(parameters, ',').Count != 2)
                continue;
            ImportManager.AddHelpersImport(HelperClass.StringHelper);
            text = ReplaceAt(text, start, startParen - start, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".repeatChar");
        }
    }
    
    /// <summary>
    /// Runs the member-name conversions in a fixed order. The equality conversion runs before the
    /// dot check because an unqualified ReferenceEquals or Equals call contains no dot, while every
    /// later step matches dotted names.
    /// </summary>
    public static void UpdateObjectMemberNames(ref string text)
    {
        ReferenceEqualsAndEquals(ref text);
        
        if (text.IndexOf('.') == -1)
            return;
        
        StringFormat(ref text);
        StringCompare(ref text);
        StringCompareOrdinal(ref text);
        ConcatenateToStringCallsWithBinaryExpressions(ref text);
        UpdateDateTimeMembers(ref text);
        UpdateStringMembers(ref text);
        UpdateBooleanMembers(ref text);
        
        // String.Empty in any of its spellings becomes the empty string literal.
        text = ReplaceWholeWord(text, "System.String.Empty", "\"\"", true, true);
        text = ReplaceWholeWord(text, "String.Empty", "\"\"", true, true);
        text = ReplaceWholeWord(text, "string.Empty", "\"\"", true, true);
        
        text = ReplaceWholeWord(text, "Boolean.TrueString", "Boolean.TRUE.toString()", true, true);
        text = ReplaceWholeWord(text, "Boolean.FalseString", "Boolean.FALSE.toString()", true, true);
        
        // Parse is mapped when the receiver is spelled java.util.UUID, and NewGuid is mapped when
        // it is spelled either java.util.UUID or System.Guid.
        text = ReplaceWholeWord(text, "java.util.UUID.Parse", "java.util.UUID.fromString", true, true);
        text = ReplaceWholeWord(text, "java.util.UUID.NewGuid()", "java.util.UUID.randomUUID()", true, true);
        text = ReplaceWholeWord(text, "System.Guid.NewGuid()", "java.util.UUID.randomUUID()", true, true);
        
        text = ReplaceWholeWord(text, "System.BitConverter.DoubleToInt64Bits", "Double.doubleToLongBits", false, true);
        text = ReplaceWholeWord(text, "BitConverter.DoubleToInt64Bits", "Double.doubleToLongBits", false, true);
        
        text = ReplaceWholeWord(text, "System.GC.Collect()", "System.gc()", true, true);
        text = ReplaceWholeWord(text, "GC.Collect()", "System.gc()", true, true);
        
        text = ReplaceWholeWord(text, "System.GC.WaitForPendingFinalizers()", "System.runFinalization()", true, true);
        text = ReplaceWholeWord(text, "GC.WaitForPendingFinalizers()", "System.runFinalization()", true, true);
        
        UpdateMathMemberNames(ref text);
        ConvertEnvironmentEntropy(ref text);
        UpdateBigDecimalMemberNames(ref text);
        UpdateEncodingMemberNames(ref text);
        UpdateBigIntegerMemberNames(ref text);

        // DayOfWeek members are upper-cased only when the DateTime to LocalDateTime option is on.
        if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
        {
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Sunday", "java.time.DayOfWeek.SUNDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Monday", "java.time.DayOfWeek.MONDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Tuesday", "java.time.DayOfWeek.TUESDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Wednesday", "java.time.DayOfWeek.WEDNESDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Thursday", "java.time.DayOfWeek.THURSDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Friday", "java.time.DayOfWeek.FRIDAY", true, true);
            text = ReplaceWholeWord(text, "java.time.DayOfWeek.Saturday", "java.time.DayOfWeek.SATURDAY", true, true);
        }

        UpdateThreadMemberNames(ref text);
        UpdateDateTimeFormatMemberNames(ref text);
        UpdateCalendarAndDateFormatMemberNames(ref text);
        UpdateTimeSpanMemberNames(ref text);
        ConvertNullableToOrElse(ref text);
    }
    
    private static void UpdateBigDecimalMemberNames(ref string text)
    {
        text = ReplaceWholeWord(text, "java.math.BigDecimal.Zero", "java.math.BigDecimal.ZERO", true, true);
        text = ReplaceWholeWord(text, "java.math.BigDecimal.One", "java.math.BigDecimal.ONE", true, true);
    }
    
    /// <summary>
    /// Converts ReferenceEquals(a, b) to a == b, or to a != b when negated with "!", and converts
    /// two-argument Equals(a, b) to java.util.Objects.equals(a, b). A call without an explicit
    /// receiver gets "this." inserted first, so both kinds share one path. Calls for which the
    /// lookup on _dotNetBackwardsLookup returns a result are skipped.
    /// </summary>
    private static void ReferenceEqualsAndEquals(ref string text)
    {
        int start = -1;
        while ((start = IndexOfText(text, "ReferenceEquals(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;

            int startParen = text.IndexOf('(', start);
            int endParen = CloseParen(text, startParen);
            
            if (endParen > -1)
            {
                string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);
                if (parameters.Length > 0)
                {
                    List<string> parameterList = Split(parameters, ',');
                    if(parameterList.Count == 2)
                    {
                        string callingObject;
                        // When the helper reports an explicit this or base invocation, the
                        // receiver is the whole expression ending before the dot.
                        if(CommonConversions.IsExplicitInvocationOfThisOrBaseDotMethodMember(text, start))
                        {
                            //get calling object
                            callingObject = PreviousWholeExpression(text, start - 1, PatternOptions.None);
                        }
                        else
                        {
                            //There is no calling object - use this.
                            callingObject = "this";
                            // Inserting "this." shifts everything after start by 5 characters, so
                            // start, startParen and endParen are moved by the same amount.
                            text = text.Insert(start, callingObject + ".");
                            start = start + callingObject.Length + 1;
                            startParen = startParen + callingObject.Length + 1;
                            endParen = endParen + callingObject.Length + 1;
                        }

                        if (_dotNetBackwardsLookup.Lookup(callingObject + ".ReferenceEquals") != null)
                            continue;
                        
                        //get start of calling object expression
                        int startCallingObject = LastIndexOf(text, callingObject, start);
                        
                        // Example: !ReferenceEquals(x, y) becomes !this.ReferenceEquals(x, y), the
                        // "!" is found before the receiver, and the span from "!" through the
                        // closing parenthesis becomes x != y.
                        if(startCallingObject > 0 && PreviousNonWhiteSpaceChar(text, startCallingObject - 1) == '!')
                        {
                            int exclamation = text.LastIndexOf('!', startCallingObject - 1);
                            text = ReplaceAt(text, exclamation, 1 + endParen - exclamation, parameterList[0].Trim() + " != " + parameterList[1].Trim());
                        }
                        else
                        {
                            text = ReplaceAt(text, startCallingObject, 1 + endParen - startCallingObject, parameterList[0].Trim() + " == " + parameterList[1].Trim());
                        }
                    }
                }
            }
        }
        
        start = -1;
        while ((start = IndexOfText(text, "Equals(", start + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;

            int startParen = text.IndexOf('(', start);
            int endParen = CloseParen(text, startParen);
            
            if (endParen > -1)
            {
                string parameters = BracketMatcher.GetInnerText(text, startParen, endParen);
                if (parameters.Length > 0)
                {
                    List<string> parameterList = Split(parameters, ',');
                    // Two-argument calls whose second argument is a StringComparison value compare
                    // strings and are left alone.
                    if(parameterList.Count == 2 && !StartsWith(parameterList[1], 0, "StringComparison.", true, true) && !StartsWith(parameterList[1], 0, "System.StringComparison.", true, true))
                    {
                        string callingObject;
                        if(CommonConversions.IsExplicitInvocationOfThisOrBaseDotMethodMember(text, start))
                        {
                            //get calling object
                            callingObject = PreviousWholeExpression(text, start - 1, PatternOptions.None);
                        }
                        else
                        {
                            //There is no calling object - use this.
                            callingObject = "this";
                            text = text.Insert(start, callingObject + ".");
                            start = start + callingObject.Length + 1;
                            startParen = startParen + callingObject.Length + 1;
                            endParen = endParen + callingObject.Length + 1;
                        }

                        // Calls on a receiver whose data type is String, or for which the lookup
                        // returns a result, are not rewritten.
                        if (DataTypeOf(callingObject) == DataType.String || _dotNetBackwardsLookup.Lookup(callingObject + ".Equals") != null)
                            continue;
                        
                        //get start of calling object expression
                        int startCallingObject = LastIndexOf(text, callingObject, start);
                        
                        // The receiver, the name and the arguments are replaced together, from the
                        // start of the receiver through the closing parenthesis.
                        text = ReplaceAt(text, startCallingObject, 1 + endParen - startCallingObject, "java.util.Objects.equals(" + parameterList[0].Trim() + ", " + parameterList[1].Trim() + ")");
                    }
                }
            }
        }
    }
}
