/*
 * Rewrites one line of C# source text, passed by reference, into Java by searching and replacing
 * calls to string, BigInteger, date, thread, environment, array and enum members. Most methods
 * first fold the qualified C# spellings into one short spelling, then loop over each match: they
 * find the matching close parenthesis, split the argument text at top-level commas, and replace
 * the call only when the argument count is one they handle, leaving every other shape as written.
 * Each loop polls AppCore.IsCancelled and returns at once, so a cancelled line keeps only the
 * conversions done so far. A replacement that refers to a generated helper class records this
 * through HelperClassUsage.MarkUsed, and a conversion that cannot be exact records a message
 * through ConversionIssueCollector. ConvertArrayMethodOrProperty works differently: the caller
 * passes the span of an array name, and the method rewrites the member access just after it, then
 * moves the span onto the name in the new text.
 */
using System;

// This class provides methods to help convert C# library calls (strings, big integers,
// dates, threads, the environment, arrays and enums) to Java.
internal static partial class Copyright_LorriVik_g1136
{
    // This method converts the C# string concatenation method String.Concat to the equivalent Java expression.
    private static void StringConcatToJava(ref string convertedLine)
    {
        // Both C# spellings are folded into String.Concat first, so the loop below needs to search
        // for only one pattern.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.String.Concat", "String.Concat", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "string.Concat", "String.Concat", true, true);
        // Starting at -1 makes the first search begin at index 0; each later search starts one
        // past the previous match, so the same match is not found twice.
        int currentIndex = -1;
        // Loop through all occurences of String.Concat in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "String.Concat(", currentIndex + 1, true)) > -1)
        {
            // Cancellation is polled at each match; returning here leaves the line with whatever
            // conversions were already applied.
            if (AppCore.IsCancelled)
                return;
            // The pattern itself ends in '(', so the first '(' at or after the match is the one
            // that opens this call's argument list.
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            // When the parentheses on this line are unbalanced this is -1, and the call is skipped
            // rather than rewritten.
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    // Splitting only at top-level commas keeps a comma inside a nested call within
                    // its argument, so String.Concat(f(a, b), c) still yields two arguments.
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // Only the two-argument form is rewritten; one argument, or three or more,
                    // leave the call unchanged.
                    if (argumentsList.Count == 2) // If there are two arguments...
                    {
                        // Parentheses are only left out where the expression stands alone (an assignment or an argument).
                        bool needsParentheses = true;
                        // Parentheses are kept when the call starts the line or its close
                        // parenthesis is the last character, because then there is no neighbouring
                        // character to examine.
                        if (currentIndex > 0 && argumentListCloseParenIndex + 1 < convertedLine.Length)
                        {
                            char precedingChar = StringSearch.PreviousNonSpaceChar(convertedLine, currentIndex - 1);
                            char followingChar = StringSearch.NextNonSpaceChar(convertedLine, argumentListCloseParenIndex + 1);
                            // Example: x = String.Concat(a, b); has '=' before it and ';' after
                            // it, so it becomes x = a + b; while String.Concat(a, b).Length keeps
                            // its parentheses as (a + b).Length so that the member applies to the
                            // whole sum.
                            if (precedingChar == '=' && followingChar == ';')
                                needsParentheses = false;
                            else if (precedingChar == '(' || precedingChar == ',')
                            {
                                // When the call is a whole argument, as in f(String.Concat(a, b),
                                // c), the sum needs no grouping and becomes f(a + b, c).
                                if (followingChar == ',' || followingChar == ')')
                                    needsParentheses = false;
                            }
                        }
                        // The length 1 + close - start covers the call from its name through the
                        // close parenthesis; for String.Concat(a, b) at index 0 the ')' is at 18,
                        // so 19 characters are replaced.
                        if (needsParentheses)
                            convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, "(" + argumentsList[0].Trim() + " + " + argumentsList[1].Trim() + ")");
                        else
                            convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, argumentsList[0].Trim() + " + " + argumentsList[1].Trim());
                    }
                }
            }
        }
    }
    // This method converts the C# string joining method String.Join to the equivalent Java expression.
    private static void StringJoinToJava(ref string convertedLine)
    {
        // Qualified and lowercase spellings are folded into String.Join so that the loop matches a
        // single form.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.String.Join", "String.Join", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "string.Join", "String.Join", true, true);
        int currentIndex = -1;
        // Loop through all occurences of String.Join in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "String.Join(", currentIndex + 1, true)) > -1)
        {
            // As in the other loops, a cancel returns before this match is touched.
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // Only the two-argument call, a separator followed by the values, is
                    // rewritten.
                    if (argumentsList.Count == 2) // If there are two arguments...
                    {
                        // The replacement names the generated string helper class, so its use is
                        // recorded for the output.
                        HelperClassUsage.MarkUsed(HelperClass.StringHelper);
                        // Only the span from the name to just before '(' is replaced, so the
                        // argument list stays as written: String.Join(sep, items) becomes the
                        // string helper's join(sep, items).
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, argumentListOpenParenIndex - currentIndex, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".join");
                    }
                }
            }
        }
    }
    // This method converts the C# IsNullOrEmpty() and IsNullOrWhiteSpace() methods to the equivalent Java expression.
    private static void StringEmptyMethodsToJava(ref string convertedLine)
    {
        // Both spellings of IsNullOrEmpty are folded into one before the first loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.String.IsNullOrEmpty", "String.IsNullOrEmpty", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "string.IsNullOrEmpty", "String.IsNullOrEmpty", true, true);
        int currentIndex = -1;
        // Loop through all occurences of String.IsNullOrEmpty in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "String.IsNullOrEmpty(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // Only a single-argument call is converted.
                    if (argumentsList.Count == 1) // If there is one argument...
                    {
                        HelperClassUsage.MarkUsed(HelperClass.StringHelper);
                        // As with Join, only the method name is swapped for the helper's
                        // isNullOrEmpty, and the argument list keeps its text.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, argumentListOpenParenIndex - currentIndex, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".isNullOrEmpty");
                    }
                }
            }
        }
        // The whitespace test is handled in a second pass with its own spelling fold and its own
        // loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.String.IsNullOrWhiteSpace", "String.IsNullOrWhiteSpace", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "string.IsNullOrWhiteSpace", "String.IsNullOrWhiteSpace", true, true);
        // Reset so that the second search starts again at the beginning of the line.
        currentIndex = -1;
        // Loop through all occurences of String.IsNullOrWhiteSpace in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "String.IsNullOrWhiteSpace(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // The test is written inline, so no helper class is marked:
                    // String.IsNullOrWhiteSpace(s) becomes (s == null || s.isBlank()), with the
                    // argument text copied into both operands and the outer parentheses keeping
                    // the result a single operand inside a larger expression.
                    if (argumentsList.Count == 1) // If there is one argument...
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, "(" + argumentsText + " == null || " + argumentsText + ".isBlank())");
                }
            }
        }
    }
    // This method converts the C# static String.Equals() method to the equivalent Java expression.
    private static void StringEqualsToJava(ref string convertedLine)
    {
        // Both spellings of the static Equals are folded into String.Equals before the loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.String.Equals", "String.Equals", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "string.Equals", "String.Equals", true, true);
        int currentIndex = -1;
        // Loop through all occurences of String.Equals in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "String.Equals(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // With two arguments, the call becomes a null comparison when the second
                    // argument is the literal null, and otherwise arg0.equals(arg1) called on the
                    // first argument.
                    if (argumentsList.Count == 2) // If there are two arguments...
                    {
                        // The trimmed copies are used both for the null test and for building the
                        // new text.
                        string arg0 = argumentsList[0].Trim();
                        string arg1 = argumentsList[1].Trim();
                        // Convert to a null test or to the Java equals method...
                        if (arg1 == "null")
                        {
                            // Check for a "not equal to" test...
                            if (currentIndex > 0 && StringSearch.PreviousNonSpaceChar(convertedLine, currentIndex - 1) == '!')
                            {
                                // Example: if (!String.Equals(s, null)) first becomes if (!s !=
                                // null); the '!' that stood before the call is then removed below,
                                // giving if (s != null).
                                convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, arg0 + " != null");
                                // The replacement starts at currentIndex, so the text before it is
                                // unchanged, and searching back from just before it finds the '!'
                                // that PreviousNonSpaceChar detected.
                                int leftExclamationMarkIndex = convertedLine.LastIndexOf('!', currentIndex - 1);
                                // A single space after the '!' is removed together with it, so !
                                // String.Equals(s, null) also ends as s != null.
                                if (convertedLine[leftExclamationMarkIndex + 1] == ' ')
                                    convertedLine = convertedLine.Remove(leftExclamationMarkIndex, 2);
                                else
                                    convertedLine = convertedLine.Remove(leftExclamationMarkIndex, 1);
                            }
                            else
                            {
                                // Without a preceding '!', String.Equals(s, null) becomes s ==
                                // null.
                                convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, arg0 + " == null");
                            }
                        }
                        else
                            convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, arg0 + ".equals(" + arg1 + ")");
                    }
                    else if (argumentsList.Count == 3) // If there are three arguments...
                    {
                        string arg0 = argumentsList[0].Trim();
                        string arg1 = argumentsList[1].Trim();
                        string ignoreCaseParameter = argumentsList[2].Trim();
                        // Only the ordinal case-insensitive comparison, in either spelling, is
                        // converted, to arg0.equalsIgnoreCase(arg1); any other third argument
                        // leaves the call unchanged.
                        if (ignoreCaseParameter == "StringComparison.OrdinalIgnoreCase" || ignoreCaseParameter == "System.StringComparison.OrdinalIgnoreCase")
                            convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, arg0 + ".equalsIgnoreCase(" + arg1 + ")");
                    }
                }
            }
        }
    }
    // This method converts C# BigInteger members (Zero, One, ModPow, Max, Min and Parse) to Java.
    private static void ConvertBigInteger(ref string convertedLine)
    {
        // Zero and One become Java's ZERO and ONE constants; each qualified spelling is replaced
        // before the short one, and both map to the same target.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.Zero", "java.math.BigInteger.ZERO", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "BigInteger.Zero", "java.math.BigInteger.ZERO", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.One", "java.math.BigInteger.ONE", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "BigInteger.One", "java.math.BigInteger.ONE", true, true);
        // ModPow is folded to a single spelling before the loop that turns it into an instance
        // call.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.ModPow", "BigInteger.ModPow", true, true);
        int currentIndex = -1;
        // Loop through all occurrences of BigInteger.ModPow in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "BigInteger.ModPow(", currentIndex + 1, true)) > -1)
        {
            // A cancel here also skips the Max, Min and Parse sections further down.
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // C# passes value, exponent and modulus as three arguments, while Java's
                    // modPow is called on the value, so BigInteger.ModPow(b, e, m) becomes
                    // b.modPow(e, m).
                    if (argumentsList.Count == 3) // If there are 3 arguments...
                    {
                        // Convert to method call.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, argumentsList[0].Trim() + ".modPow(" + argumentsList[1].Trim() + ", " + argumentsList[2].Trim() + ")");
                    }
                }
            }
        }
        // Max gets its own fold and loop, and currentIndex is reset so that the search starts
        // again at the beginning of the line.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.Max", "BigInteger.Max", true, true);
        currentIndex = -1;
        // Loop through all occurrences of BigInteger.Max in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "BigInteger.Max(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // BigInteger.Max(a, b) becomes a.max(b), Java's instance method.
                    if (argumentsList.Count == 2) // If there are 2 arguments...
                    {
                        // Convert to method call.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, argumentsList[0].Trim() + ".max(" + argumentsList[1].Trim() + ")");
                    }
                }
            }
        }
        // Min follows the same fold, reset and loop as Max.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.Min", "BigInteger.Min", true, true);
        currentIndex = -1;
        // Loop through all occurrences of BigInteger.Min in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "BigInteger.Min(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // BigInteger.Min(a, b) becomes a.min(b).
                    if (argumentsList.Count == 2) // If there are 2 arguments...
                    {
                        // Convert to method call.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, argumentsList[0].Trim() + ".min(" + argumentsList[1].Trim() + ")");
                    }
                }
            }
        }
        // Parse is folded to a single spelling before its loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Numerics.BigInteger.Parse", "BigInteger.Parse", true, true);
        // Loop through all occurrences of BigInteger.Parse in the line.
        currentIndex = -1;
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "BigInteger.Parse(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            // Get arguments between parentheses "()"...
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            // Unlike the other loops, an unbalanced argument list returns from the whole method
            // instead of moving to the next match, so later matches on the line are not converted.
            if (argumentListCloseParenIndex == -1) return; // Invalid code
            string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
            // An empty argument list also ends the method here.
            if (argumentsText.Length == 0) return; // Invalid code
            // If there are 1 or 2 arguments (1 "valueToParse" and 1 optional System.Globalization.NumberStyles) ...
            System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
            // The first argument is the text to parse and becomes the first constructor argument
            // in every converted form.
            string valueToParse = argumentsList[0].Trim();
            if (argumentsList.Count == 1)
            {
                // BigInteger.Parse(s) becomes new java.math.BigInteger(s).
                convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, "new java.math.BigInteger(" + valueToParse + ")");
            }
            else if (argumentsList.Count == 2)
            {
                string numberStyleParameter = argumentsList[1].Trim();
                // NumberStyles.Integer maps to radix 10 and HexNumber maps to radix 16, passed as
                // the constructor's second argument; any other style, or three or more arguments,
                // leave the call unchanged.
                if (numberStyleParameter == "System.Globalization.NumberStyles.Integer" || numberStyleParameter == "NumberStyles.Integer")
                {
                    convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, "new java.math.BigInteger(" + valueToParse + ", 10)");
                }
                else if (numberStyleParameter == "System.Globalization.NumberStyles.HexNumber" || numberStyleParameter == "NumberStyles.HexNumber")
                {
                    convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, "new java.math.BigInteger(" + valueToParse + ", 16)");
                }
            }
        }
    }
    // This method converts C# DateTimeOffset and DateTime members to Java.
    private static void ConvertDateTime(ref string convertedLine)
    {
        // Reading the current time as Unix seconds maps directly to
        // Instant.now().getEpochSecond(), whichever DateTime option is set.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.DateTimeOffset.Now.ToUnixTimeSeconds()", "java.time.Instant.now().getEpochSecond()", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "DateTimeOffset.Now.ToUnixTimeSeconds()", "java.time.Instant.now().getEpochSecond()", true, true);
        // The rest depends on which Java type DateTime maps to; the patterns search for the Java
        // type name followed by a C# member name such as Now, so they act on text whose type name
        // has already been rewritten but whose member name has not.
        if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
        {
            // Convert Now to now().
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.time.LocalDateTime.Now", "java.time.LocalDateTime.now()", true, true);
            // Now, a property in C#, has already become the call now() by this point, and each
            // occurrence is then passed on so that any member access following it can be handled.
            int currentIndex = -1;
            // Loop through all occurences of now() in the line.
            while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "java.time.LocalDateTime.now()", currentIndex + 1, true)) > -1)
            {
                if (AppCore.IsCancelled)
                    return;
                // endOfIndex marks the end of the name now, just before its parentheses; for a
                // match at index 0 it is 27, the length of java.time.LocalDateTime.now.
                int endOfIndex = currentIndex + "java.time.LocalDateTime.now".Length;
                // MethodInvocation receives the line, the C# type name and both indices by
                // reference, and the loop resumes one past whatever currentIndex it leaves behind.
                MethodInvocation(ref convertedLine, "System.DateTime", ref currentIndex, ref endOfIndex);
            }
            // MinValue and MaxValue become the LocalDateTime constants MIN and MAX.
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.time.LocalDateTime.MinValue", "java.time.LocalDateTime.MIN", true, true);
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.time.LocalDateTime.MaxValue", "java.time.LocalDateTime.MAX", true, true);
        }
        else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
        {
            // The helper class is marked used only when DaysInMonth actually appears, which is why
            // the search comes before the replacement.
            if (StringSearch.FindText(convertedLine, "java.util.Date.DaysInMonth", 0, true) > -1)
            {
                convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.util.Date.DaysInMonth", DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".daysInMonth", true, true);
                HelperClassUsage.MarkUsed(HelperClass.DateHelper);
            }
            // Today likewise becomes a call to the date helper's today() and marks that helper
            // used.
            if (StringSearch.FindText(convertedLine, "java.util.Date.Today", 0, true) > -1)
            {
                convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.util.Date.Today", DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".today()", true, true);
                HelperClassUsage.MarkUsed(HelperClass.DateHelper);
            }
            // MinValue becomes new java.util.Date(0), zero milliseconds, and Now becomes new
            // java.util.Date(), the current time; ConvertDateTimeConstruction rewrites that same
            // no-argument text to new java.util.Date(0), so the order in which the two methods run
            // on a line matters.
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.util.Date.MinValue", "new java.util.Date(0)", true, true);
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "java.util.Date.Now", "new java.util.Date()", true, true);
        }
    }
    /// <summary>
    /// Rewrites constructor calls on whichever Java date type the options select; when neither
    /// DateTime option is set, the line is returned unchanged.
    /// </summary>
    private static void ConvertDateTimeConstruction(ref string convertedLine)
    {
        if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
        {
            // A parameterless LocalDateTime construction becomes MIN, the counterpart of a default
            // C# DateTime; this runs before the open-paren replacement, which would otherwise turn
            // the empty call into LocalDateTime.of().
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "new java.time.LocalDateTime()", "java.time.LocalDateTime.MIN", true, true);
            // Every other construction keeps its argument text and becomes the factory call
            // LocalDateTime.of, and the early return skips the java.util.Date handling.
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "new java.time.LocalDateTime(", "java.time.LocalDateTime.of(", true, true);
            return;
        }
        if (!Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
            return;
        // Convert no argument construction "new java.util.Date()" to "new java.util.Date(0)" (the equivalent of DateTime.MinValue).
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "new java.util.Date()", "new java.util.Date(0)", true, true);
        // The loop below sees the new java.util.Date(0) just written, but that call has one
        // argument and is left alone.
        int currentIndex = -1;
        // Loop through all occurrences of "new java.util.Date(" in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "new java.util.Date(", currentIndex + 1, true)) > -1)
        {
            // Cancellation is checked at each constructor match.
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    // Three arguments become the date helper's dateForYMD and five become
                    // dateForYMDHMS, each receiving the argument text as written; any other count
                    // stays a constructor call.
                    if (argumentsList.Count == 3)
                    {
                        // Convert to method call.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".dateForYMD(" + argumentsText + ")");
                    }
                    else if (argumentsList.Count == 5)
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, DotNetToJavaHelperClasses.DateHelperClassNamePackageQualified + ".dateForYMDHMS(" + argumentsText + ")");
                }
            }
        }
    }
    /// <summary>
    /// Sleep becomes Java's static Thread.sleep, and the CurrentThread property becomes the call
    /// Thread.currentThread(); each qualified spelling is replaced before the short one.
    /// </summary>
    private static void ConvertThreadingThread(ref string convertedLine)
    {
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Threading.Thread.Sleep", "Thread.sleep", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Thread.Sleep", "Thread.sleep", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Threading.Thread.CurrentThread", "Thread.currentThread()", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Thread.CurrentThread", "Thread.currentThread()", true, true);
    }
    /// <summary>
    /// Maps environment access onto Java's System class: variable lookup to System.getenv, exit to
    /// System.exit, and NewLine to System.lineSeparator(); each pair goes through its qualified
    /// spelling before its short one.
    /// </summary>
    private static void ConvertEnvironment(ref string convertedLine)
    {
        NamespaceMethodPropertyConversionHelper.ConvertStaticMethodCall(ref convertedLine, "System.Environment.GetEnvironmentVariable", "System.getenv", +1);
        NamespaceMethodPropertyConversionHelper.ConvertStaticMethodCall(ref convertedLine, "Environment.GetEnvironmentVariable", "System.getenv", +1);
        NamespaceMethodPropertyConversionHelper.ConvertStaticMethodCall(ref convertedLine, "System.Environment.Exit", "System.exit", +1);
        NamespaceMethodPropertyConversionHelper.ConvertStaticMethodCall(ref convertedLine, "Environment.Exit", "System.exit", +1);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Environment.NewLine", "System.lineSeparator()", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Environment.NewLine", "System.lineSeparator()", true, true);
    }
    /// <summary>
    /// Renames static Array calls to their Java counterparts and widens the three-argument
    /// Array.Copy into System.arraycopy's five-argument form.
    /// </summary>
    internal static void ConvertArray(ref string convertedLine)
    {
        // CreateInstance, Sort and BinarySearch are only renamed; their argument lists are kept as
        // written.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Array.CreateInstance", "java.lang.reflect.Array.newInstance", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Array.CreateInstance", "java.lang.reflect.Array.newInstance", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Array.Sort", "java.util.Arrays.sort", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Array.Sort", "java.util.Arrays.sort", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Array.BinarySearch", "java.util.Arrays.binarySearch", true, true);
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Array.BinarySearch", "java.util.Arrays.binarySearch", true, true);
        // Static Array methods and Array class...
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Array.Copy", "System.arraycopy", true, true);
        // Both Copy spellings become System.arraycopy, which the loop below then searches for.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Array.Copy", "System.arraycopy", true, true);
        // Convert to Java "System.arraycopy()" method...
        int currentIndex = -1;
        // Loop through all occurrences of arraycopy in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "System.arraycopy", currentIndex + 1, true)) > -1)
        {
            // The loop checks that a '(' follows the name, so only calls are rewritten and any
            // other use of the name is left alone.
            if (AppCore.IsCancelled)
                return;
            // If it's actually a method that calls arraycopy, as opposed to a variable named arraycopy...
            if (StringSearch.NextNonSpaceChar(convertedLine, currentIndex + "System.arraycopy".Length) == '(')
            {
                // Get arguments between parentheses "()"...
                int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
                // An unbalanced argument list skips this match.
                int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
                if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
                {
                    string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                    if (argumentsText.Length > 0) // If the method has arguments...
                    {
                        System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                        // Array.Copy(src, dst, n) copies from the start of both arrays, so it
                        // becomes System.arraycopy(src, 0, dst, 0, n); the five-argument C# form
                        // already has Java's argument order and is left unchanged.
                        if (argumentsList.Count == 3) // If there are 3 arguments...
                        {
                            string convertedArgumentsText = "";
                            // A start index of 0 is appended after the first and second arguments
                            // only, turning three arguments into five; only the text between the
                            // parentheses is replaced, so the call name stays.
                            for (int i = 0; i < argumentsList.Count; i++)
                            {
                                if (i > 0)
                                    convertedArgumentsText += ", ";
                                convertedArgumentsText += argumentsList[i].Trim();
                                // If 1st or 2nd argument, add start index of 0.
                                if (i == 0 || i == 1)
                                    convertedArgumentsText += ", 0";
                            }
                            // Replace arguments between parentheses "()".
                            convertedLine = TextEditing.ReplaceRange(convertedLine, argumentListOpenParenIndex + 1, argumentListCloseParenIndex - argumentListOpenParenIndex - 1, convertedArgumentsText);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Takes the span startIndex..endIndex of arrayName in the line, looks at the member directly
    /// after endIndex, and rewrites at most one of SequenceEqual, CopyTo, Length, Clone, GetLength,
    /// GetUpperBound or a Length on a partly indexed array; each case that replaces text from
    /// startIndex then moves startIndex and endIndex onto the array name in the new text so the
    /// caller can continue from there.
    /// </summary>
    public static void ConvertArrayMethodOrProperty(ref string convertedLine, string arrayName, int rank, ref int startIndex, ref int endIndex)
    {
        // The endIndex bound check comes first, so MatchesAt is never asked to look past the end
        // of the line.
        if (endIndex < convertedLine.Length && StringSearch.MatchesAt(convertedLine, endIndex, ".SequenceEqual(", false, true))
        {
            // This message is recorded whenever SequenceEqual follows the array, even if the call
            // is not rewritten below.
            ConversionIssueCollector.RecordIssue(ConversionMessage.ArrayEqualsNotIdenticalToSequenceEqual);
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', endIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    if (argumentsList.Count == 1) // If there is only one argument...
                    {
                        // a.SequenceEqual(b) becomes java.util.Arrays.equals(a, b), replacing
                        // everything from the array name through the close parenthesis.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, startIndex, 1 + argumentListCloseParenIndex - startIndex, "java.util.Arrays.equals(" + arrayName + ", " + argumentsText + ")");
                        // The array name now follows java.util.Arrays.equals(, so a whole-word
                        // search from the old start finds it again, and endIndex is set just past
                        // it.
                        startIndex = StringSearch.FindWholeWord(convertedLine, arrayName, startIndex, true);
                        endIndex = startIndex + arrayName.Length;
                    }
                }
            }
            return;
        }
        if (endIndex < convertedLine.Length && StringSearch.MatchesAt(convertedLine, endIndex, ".CopyTo(", false, true))
        {
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', endIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
            if (argumentsText.Length > 0) // If the method has arguments...
            {
                System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                // a.CopyTo(dest, index) copies all of a into dest starting at index, which is
                // System.arraycopy(a, 0, dest, index, a.length).
                if (argumentsList.Count == 2)
                {
                    string replaced = "System.arraycopy(" + arrayName + ", 0, " + argumentsList[0].Trim() + ", " + argumentsList[1].Trim() + ", " + arrayName + ".length)";
                    convertedLine = TextEditing.ReplaceRange(convertedLine, startIndex, 1 + argumentListCloseParenIndex - startIndex, replaced);
                    // The name is found again inside the new text so that the caller's span stays
                    // on it.
                    startIndex = StringSearch.FindWholeWord(convertedLine, arrayName, startIndex, true);
                    endIndex = startIndex + arrayName.Length;
                }
            }
            return;
        }
        // ConvertAmbiguousPropertyCall reports whether it turned the Length after endIndex into
        // length; if it did, any members chained after it are converted with the type int.
        if (NamespaceMethodPropertyConversionHelper.ConvertAmbiguousPropertyCall(ref convertedLine, endIndex, "Length", "length"))
        {
            ConvertMembersAfterMember(ref convertedLine, "int", "length", ref startIndex, ref endIndex);
            return;
        }
        // Clone becomes Java's clone, and nothing more is needed, so the method returns.
        if (NamespaceMethodPropertyConversionHelper.ConvertMethodCall(ref convertedLine, endIndex, "Clone", "clone", 0))
        {
            return;
        }
        if (endIndex < convertedLine.Length && StringSearch.MatchesAt(convertedLine, endIndex, ".GetLength(", false, true))
        {
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', endIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    if (argumentsList.Count == 1) // If there is one argument...
                    {
                        // GetLength(0) is the outer array's own length, so only the text from
                        // endIndex is replaced, and the array name and both indices keep their
                        // positions.
                        if (argumentsText == "0")
                        {
                            convertedLine = TextEditing.ReplaceRange(convertedLine, endIndex, 1 + argumentListCloseParenIndex - endIndex, ".length");
                            // The new length is an int, so any members chained after it are handed
                            // on with that type.
                            ConvertMembersAfterMember(ref convertedLine, "int", "length", ref startIndex, ref endIndex);
                        }
                        else if (NumberParsing.IsIntegerLiteral(argumentsText))
                        {
                            // Only an integer literal gives a fixed nesting depth; any other
                            // argument records an issue naming GetLength and leaves the call.
                            int dimension = NumberParsing.ParseInteger(argumentsText);
                            // A literal that parses to zero or less, written other than as 0, is
                            // not converted.
                            if (dimension > 0)
                            {
                                // GetLength(n) becomes the length of the subarray n levels down,
                                // or 0 if the array or any subarray on the way there is empty.
                                string convertedGetLengthText = arrayName + ".length == 0";
                                // For dimension n the guard tests the outer array and each level
                                // down to n-1 through [0]; GetLength(1) on a gives (a.length == 0
                                // ? 0 : a[0].length), and GetLength(2) gives ((a.length == 0 ||
                                // a[0].length == 0) ? 0 : a[0][0].length).
                                for (int i = 1; i < dimension; i++)
                                {
                                    convertedGetLengthText += " || " + arrayName + StringSearch.Repeat(i, "[0]") + ".length == 0";
                                }
                                // With a single test the guard stays a.length == 0, and with two
                                // or more the || chain is wrapped in its own parentheses before
                                // the conditional is built.
                                if (dimension > 1) // If there's more than one dimension, need parentheses around "boolean" part...
                                    convertedGetLengthText = "(" + convertedGetLengthText + ")";
                                convertedLine = TextEditing.ReplaceRange(convertedLine, startIndex, 1 + argumentListCloseParenIndex - startIndex, "(" + convertedGetLengthText + " ? 0 : " + arrayName + StringSearch.Repeat(dimension, "[0]") + ".length)");
                                // The expression begins with the array name, so the search from
                                // startIndex places the span back on its first occurrence.
                                startIndex = StringSearch.FindWholeWord(convertedLine, arrayName, startIndex, true);
                                endIndex = startIndex + arrayName.Length;
                            }
                        }
                        else
                            ConversionIssueCollector.RecordIssue(ConversionMessage.UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral, "GetLength");
                    }
                }
            }
            return;
        }
        if (endIndex < convertedLine.Length && StringSearch.MatchesAt(convertedLine, endIndex, ".GetUpperBound(", false, true))
        {
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', endIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    if (argumentsList.Count == 1) // If there is one argument...
                    {
                        // GetUpperBound(0) becomes .length - 1 after the name; the branch returns
                        // without touching the indices, since the name keeps its place.
                        if (argumentsText == "0")
                        {
                            convertedLine = TextEditing.ReplaceRange(convertedLine, endIndex, 1 + argumentListCloseParenIndex - endIndex, ".length - 1");
                            return;
                        }
                        else if (NumberParsing.IsIntegerLiteral(argumentsText))
                        {
                            // A non-literal argument records an issue naming GetUpperBound; a
                            // literal of zero or less, written other than as 0, is not converted.
                            int dimension = NumberParsing.ParseInteger(argumentsText);
                            if (dimension > 0)
                            {
                                // GetUpperBound(n) becomes the length of the subarray n levels down minus one,
                                // or -1 if the array or any subarray on the way there is empty.
                                string convertedGetUpperBoundText = arrayName + ".length == 0";
                                // Same shape as GetLength, but an empty level gives -1 and a
                                // reachable one gives length - 1: GetUpperBound(1) on a becomes
                                // (a.length == 0 ? -1 : a[0].length - 1).
                                for (int i = 1; i < dimension; i++)
                                {
                                    convertedGetUpperBoundText += " || " + arrayName + StringSearch.Repeat(i, "[0]") + ".length == 0";
                                }
                                if (dimension > 1) // If there's more than one dimension, need parentheses around "boolean" part...
                                    convertedGetUpperBoundText = "(" + convertedGetUpperBoundText + ")";
                                convertedLine = TextEditing.ReplaceRange(convertedLine, startIndex, 1 + argumentListCloseParenIndex - startIndex, "(" + convertedGetUpperBoundText + " ? -1 : " + arrayName + StringSearch.Repeat(dimension, "[0]") + ".length - 1)");
                                // As above, the span is moved onto the array name at the start of
                                // the new expression.
                                startIndex = StringSearch.FindWholeWord(convertedLine, arrayName, startIndex, true);
                                endIndex = startIndex + arrayName.Length;
                            }
                        }
                        else
                            ConversionIssueCollector.RecordIssue(ConversionMessage.UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral, "GetUpperBound");
                    }
                }
            }
            return;
        }
        if (endIndex < convertedLine.Length && StringSearch.MatchesAt(convertedLine, endIndex, ".GetLowerBound", false, true))
        {
            // GetLowerBound has no Java counterpart, so only an issue is recorded and the text is
            // left as it is.
            ConversionIssueCollector.RecordIssue(ConversionMessage.NoEquivalentToGetLowerBound);
            return;
        }
        // If there are multiple dimensions...
        if (rank > 1 && convertedLine.Contains(".Length"))
        {
            // Check if the current array has a length property accessed...
            char openBracket = '[', closeBracket = ']';
            // The remaining case covers Length on a multi-dimensional array that is indexed only
            // in part; the tests that the line contains .Length and ].Length are cheap filters run
            // before any bracket matching.
            BracketKind bracketKind = BracketKind.Square;
            // The array name must be followed, after optional spaces, by '[' for this case to
            // apply.
            if (convertedLine.Contains(closeBracket + ".Length") && StringSearch.NextNonSpaceChar(convertedLine, endIndex) == openBracket)
            {
                // Get the whole length expression...
                int openBracketIndex = convertedLine.IndexOf(openBracket, endIndex);
                // The bracket must close, be followed by at least one character, and that text
                // must be .Length.
                int closeBracketIndex = BracketMatching.FindCloseBracket(convertedLine, openBracketIndex);
                if (closeBracketIndex > -1 && closeBracketIndex + 1 < convertedLine.Length && StringSearch.MatchesAt(convertedLine, closeBracketIndex + 1, ".Length", false, true))
                {
                    // A subarray (e.g. "jaggedArray[0]") has its own length property in Java.
                    string bracketExpressionText = convertedLine.Substring(openBracketIndex, 1 + closeBracketIndex - openBracketIndex);
                    // For rank 3, a[i].Length has no top-level comma, which is fewer than 2, so it
                    // becomes a[i].length; a[i, j, k].Length has 2 and is left unchanged.
                    int numberOfCommasInExpression = BracketMatching.CountTopLevelCommas(bracketExpressionText, bracketKind);
                    // Fewer top-level commas than the rank minus one means fewer indexes than dimensions, so
                    // the result is still an array, which has a length field in Java.
                    if (numberOfCommasInExpression < rank - 1)
                        convertedLine = TextEditing.ReplaceRange(convertedLine, closeBracketIndex + 1, ".Length".Length, ".length");
                }
            }
        }
    }
    // This method converts C# enum method calls to Java,
    // like Enum.GetValues(), Enum.GetNames(), Enum.GetName(), and Enum.Parse().
    internal static void ConvertEnumMethods(ref string convertedLine)
    {
        // GetValues is folded to one spelling before its loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Enum.GetValues", "Enum.GetValues", true, true);
        int currentIndex = -1;
        // Loop through all occurrences of Enum.GetValues in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "Enum.GetValues(", currentIndex + 1, true)) > -1)
        {
            // Cancellation is checked at each GetValues match.
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    if (argumentsList.Count == 1) // If there is one argument...
                    {
                        // The argument must already be in Java class-literal form, ending in
                        // .class; an argument in any other form leaves the call unchanged.
                        if (TextEditing.EndsWithText(argumentsText, ".class"))
                        {
                            int classKeywordIndex = TextEditing.LastIndexOfText(argumentsText, ".class");
                            // Example: Enum.GetValues(Color.class) gives typeName Color, and
                            // TrimStart drops any spaces after the open parenthesis.
                            string typeName = argumentsText.Substring(0, classKeywordIndex).TrimStart(); // Get type name preceding ".class".
                            // If the type is a known enum, convert to Java method call.
                            if (EnumTypes.IsKnownEnum(typeName))
                            {
                                // For a known enum the call becomes Color.values(), the array of
                                // constants that Java enums provide.
                                convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, typeName + ".values()");
                                // A following C# .Length on that array is changed to Java's length
                                // field wherever it occurs on the line.
                                convertedLine = StringSearch.ReplaceText(convertedLine, typeName + ".values().Length", typeName + ".values().length", true, true);
                            }
                        }
                    }
                }
            }
        }
        // The helper class is marked used only when GetNames occurs; the search also matches the
        // System.Enum spelling, which is folded first.
        if (StringSearch.FindText(convertedLine, "Enum.GetNames", 0, true) > -1)
        {
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Enum.GetNames", "Enum.GetNames", true, true);
            // Only the name is replaced, so Enum.GetNames(Color.class) keeps its argument and
            // calls the enum helper's getNames.
            convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "Enum.GetNames", DotNetToJavaHelperClasses.EnumHelperClassNamePackageQualified + ".getNames", true, true);
            HelperClassUsage.MarkUsed(HelperClass.EnumHelper);
        }
        // GetName is folded to one spelling before its loop, which starts again at the beginning
        // of the line.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Enum.GetName", "Enum.GetName", true, true);
        currentIndex = -1;
        // Loop through all occurrences of Enum.GetName in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "Enum.GetName(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            int argumentListCloseParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
            if (argumentListCloseParenIndex > -1) // If the method has a valid closing parenthesis...
            {
                string argumentsText = BracketMatching.TextBetween(convertedLine, argumentListOpenParenIndex, argumentListCloseParenIndex);
                if (argumentsText.Length > 0) // If the method has arguments...
                {
                    System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                    if (argumentsList.Count == 2) // If there are two arguments...
                    {
                        // Only convert if the first argument ends with ".class"...
                        if (TextEditing.EndsWithText(argumentsList[0].TrimEnd(), ".class"))
                        {
                            // The .class suffix is located in the untrimmed first argument, and
                            // TrimStart then strips leading spaces from the type name.
                            int classKeywordIndex = TextEditing.LastIndexOfText(argumentsList[0], ".class");
                            string typeName = argumentsList[0].Substring(0, classKeywordIndex).TrimStart(); // Get type name preceding ".class".
                            // If the type is a known enum, convert to Java method call.
                            if (EnumTypes.IsKnownEnum(typeName))
                            {
                                string replacementText;
                                // If the value is already of the enum type, its name can be taken directly.
                                string valueTypeName = ExpressionTypes.GetExpressionType(argumentsList[1].Trim(), false);
                                if (valueTypeName == typeName || valueTypeName == ProjectSettings.Current.PackageName + "." + typeName)
                                    replacementText = argumentsList[1].Trim() + ".name()";
                                else
                                    replacementText = typeName + ".forValue(" + argumentsList[1].Trim() + ").name()";
                                // Example: Enum.GetName(Color.class, c) with c of type Color
                                // becomes c.name(), while with an int i it becomes
                                // Color.forValue(i).name().
                                convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + argumentListCloseParenIndex - currentIndex, replacementText);
                            }
                        }
                    }
                }
            }
        }
        // Parse is folded to one spelling before its loop.
        convertedLine = StringSearch.ReplaceWholeWord(convertedLine, "System.Enum.Parse", "Enum.Parse", true, true);
        currentIndex = -1;
        // Loop through all occurrences of Enum.Parse in the line.
        while ((currentIndex = StringSearch.FindWholeWord(convertedLine, "Enum.Parse(", currentIndex + 1, true)) > -1)
        {
            if (AppCore.IsCancelled)
                return;
            int argumentListOpenParenIndex = convertedLine.IndexOf('(', currentIndex);
            // TextInsideParens returns only the argument text; the close index that the
            // replacement needs is found separately further down.
            string argumentsText = BracketMatching.TextInsideParens(convertedLine, argumentListOpenParenIndex);
            if (argumentsText.Length > 0) // If the method has arguments...
            {
                System.Collections.Generic.List<string> argumentsList = StringSearch.SplitTopLevel(argumentsText, ',', false);
                // Two arguments are the type and the value; a third is the ignore-case flag, which
                // has no counterpart in Java's valueOf, so it is dropped and an issue is reported.
                if (argumentsList.Count == 2 || argumentsList.Count == 3) // If there are two or three arguments...
                {
                    string typeName;
                    string firstArgument = argumentsList[0].Trim();
                    // If the first argument ends with ".class"...
                    if (TextEditing.EndsWithText(firstArgument, ".class"))
                    {
                        // Example: a first argument of Color.class gives typeName Color.
                        typeName = firstArgument.Substring(0, firstArgument.Length - ".class".Length);
                    }
                    else
                    {
                        // Otherwise the type name is taken from a cast directly in front of the call...
                        if (StringSearch.PreviousNonSpaceChar(convertedLine, currentIndex - 1) != ')')
                            continue;
                        // Get the enum name from the cast expression...
                        int closeParenIndexOfFirstArg = convertedLine.LastIndexOf(')', currentIndex);
                        // For (Color)Enum.Parse(t, s), the ')' directly before the call closes the
                        // cast, and its matching '(' bounds the type name.
                        int openParenIndexOfFirstArg = BracketMatching.FindOpenParen(convertedLine, closeParenIndexOfFirstArg);
                        // A cast parenthesis without a match skips this call, and the search moves
                        // on.
                        if (openParenIndexOfFirstArg <= -1)
                            continue;
                        string expressionInsideParens = BracketMatching.TextBetween(convertedLine, openParenIndexOfFirstArg, closeParenIndexOfFirstArg);
                        // The cast must name a type other than Enum or System.Enum and must be a
                        // qualified name; otherwise the call is left and the search moves on.
                        if (expressionInsideParens != "Enum" && expressionInsideParens != "System.Enum" && IdentifierChecks.IsQualifiedName(expressionInsideParens))
                            typeName = expressionInsideParens;
                        else
                            continue;
                    }
                    string secondArgument = argumentsList[1].Trim();
                    // The replacement spans from the call name through this close parenthesis.
                    int closeParenIndex = BracketMatching.FindCloseParen(convertedLine, argumentListOpenParenIndex);
                    // If the value is a string literal holding a number...
                    if (StringSearch.IsStringLiteral(secondArgument) && NumberParsing.IsNumber(secondArgument.Substring(1, secondArgument.Length - 2)))
                    {
                        // A quoted number such as "2" is unquoted and passed to forValue, giving
                        // Color.forValue(2); any other value, a quoted name included, is passed to
                        // Color.valueOf as written.
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + closeParenIndex - currentIndex, typeName + ".forValue(" + secondArgument.Substring(1, secondArgument.Length - 2) + ")");
                    }
                    else
                        convertedLine = TextEditing.ReplaceRange(convertedLine, currentIndex, 1 + closeParenIndex - currentIndex, typeName + ".valueOf(" + secondArgument + ")");
                    // Remove any enum cast from the left side, which is no longer needed since now Java's enum function valueOf() is used.
                    if (TextEditing.EndsWithText(TextEditing.TrimEndText(convertedLine.Substring(0, currentIndex)), "(" + typeName + ")") || TextEditing.EndsWithText(TextEditing.TrimEndText(convertedLine.Substring(0, currentIndex)), "(" + typeName + ")("))
                    {
                        // The text before currentIndex was not changed by the replacement, so the
                        // cast (Color) or (Color)( still sits directly in front; the last ')'
                        // before the call closes that cast, and the whole parenthesized type name
                        // is removed.
                        int closeParenIndexOfLeftExpression = convertedLine.LastIndexOf(')', currentIndex - 1);
                        int openParenIndexOfLeftExpression = BracketMatching.FindOpenParen(convertedLine, closeParenIndexOfLeftExpression);
                        if (openParenIndexOfLeftExpression > -1)
                            convertedLine = convertedLine.Remove(openParenIndexOfLeftExpression, 1 + closeParenIndexOfLeftExpression - openParenIndexOfLeftExpression);
                    }
                    // If there's an ignore case parameter,...
                    if (argumentsList.Count == 3)
                        ConversionIssueCollector.RecordIssue(ConversionMessage.NoIgnoreCaseParameterForEnumValueOf);
                }
            }
        }
    }
}
