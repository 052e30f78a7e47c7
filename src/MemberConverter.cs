internal static partial class Copyright_LorriVik_g1136
{
    /// <summary>Converts .NET StringBuilder members to Java equivalents.</summary>
    public static void ConvertStringBuilderMember(ref string line, string variableName, int startPosition, int memberPosition)
    {
        // Tries the StringBuilder members at memberPosition in a fixed order and stops at the
        // first branch that matches. Both AppendLine checks come before the plain Append check, so
        // an AppendLine call is always handled by its own branch first. Clear() becomes
        // setLength(0), which empties a Java StringBuilder, and nothing further is converted.
        if (MemberReplacer.Replace(ref line, memberPosition, "Clear()", "setLength(0)"))
        {
            return;
        }

        // Insert is only renamed. The line then goes to MethodInvocation with the StringBuilder
        // type name, so anything chained after the call is still processed.
        if (MemberReplacer.Replace(ref line, memberPosition, "Insert", "insert"))
        {
            MethodInvocation(ref line, "System.Text.StringBuilder", ref startPosition, ref memberPosition);
            return;
        }

        // A bare AppendLine() becomes append of the escaped CR LF literal written into the Java
        // source, because Java's StringBuilder has no appendLine.
        if (MemberReplacer.Replace(ref line, memberPosition, "AppendLine()", "append(\"\\r\\n\")"))
        {
            MethodInvocation(ref line, "System.Text.StringBuilder", ref startPosition, ref memberPosition);
            return;
        }

        // An AppendLine call with an argument is rebuilt around its argument text. Example:
        // sb.AppendLine(name); becomes sb.append(name + "\r\n"); with everything after the closing
        // bracket kept as it was. If no matching closing bracket is found (q is -1), the line
        // stays unchanged but the branch still returns.
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".AppendLine(", false, true))
        {
            int p = line.IndexOf('(', memberPosition);
            int q = Brackets.FindClosing(line, p);
            if (q > -1)
            {
                string r = Brackets.GetArgumentText(line, p, q);
                // Only the text from memberPosition through q is replaced. A trailing chained call
                // or the semicolon after q + 1 survives unchanged.
                line = line.Substring(0, memberPosition) + ".append(" + r + " + \"\\r\\n\")" + line.Substring(q + 1);
                MethodInvocation(ref line, "System.Text.StringBuilder", ref startPosition, ref memberPosition);
            }
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "Append", "append"))
        {
            MethodInvocation(ref line, "System.Text.StringBuilder", ref startPosition, ref memberPosition);
            return;
        }

        // Rewrites AppendFormat as append(String.format(...)). The argument text must be non-empty
        // and split at top-level commas.
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".AppendFormat(", false, true))
        {
            int p = line.IndexOf('(', memberPosition);
            int q = Brackets.FindClosing(line, p);
            if (q > -1)
            {
                string r = Brackets.GetInnerText(line, p, q);
                if (r.Length == 0)
                {
                    // An empty argument list leaves the call untouched.
                    return;
                }

                var arguments = TextSearch.SplitTopLevel(r, ',', false);
                // With exactly one argument there is nothing to format, so only the name is
                // swapped. Example: sb.AppendFormat(s) becomes sb.append(s).
                if (arguments.Count == 1)
                {
                    line = line.Substring(0, memberPosition) + ".append" + line.Substring(memberPosition + ".AppendFormat".Length);
                    return;
                }

                // If there are additional arguments after the first string argument, remove any missing format indexes from the string.
                string arg0 = arguments[0].Trim();
                // Only a first argument that is a quoted literal can have its pattern converted. A
                // format held in a variable is left as AppendFormat.
                if (!arg0.StartsWith("\"") || !arg0.EndsWith("\""))
                {
                    return;
                }

                // The extra ')' goes in first, while q still indexes the original closing bracket.
                // Replacing arg0 next changes the text before q and would shift it. The inserted
                // bracket closes the String.format( opened below.
                line = line.Insert(q, ")");
                string firstArg = CsharpToJavaFormattingPatternString(arg0);
                line = TextSearch.ReplaceToken(line, arg0, firstArg, false, true);

                // Everything up to startPosition is kept, then variableName and the new call head,
                // then the original text after the opening bracket. p is still valid because both
                // earlier edits lie after it. Example: sb.AppendFormat("{0}", x); becomes
                // sb.append(String.format(P, x)); where P is the converted pattern.
                line = line.Substring(0, startPosition) + variableName + ".append(String.format(" + line.Substring(p + 1);
            }
            return;
        }

        // Element reads written as get( become charAt(, and writes written as set( become
        // setCharAt(, matching Java's StringBuilder character accessors.
        if (MemberReplacer.Replace(ref line, memberPosition, "get(", "charAt("))
        {
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "set(", "setCharAt("))
        {
            return;
        }

        // For Capacity, an assignment is turned into an ensureCapacity call through ReplaceSetter.
        // Any other use reads capacity(). memberPosition + 1 skips the leading dot.
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".Capacity", false, true))
        {
            if (SetterParser.TryParseAssignment(line, "Capacity", memberPosition + 1, out string value, out string methodName))
            {
                MemberReplacer.ReplaceSetter(ref line, "Capacity", memberPosition + 1, methodName, value, "ensureCapacity");
            }
            else
            {
                MemberReplacer.Replace(ref line, memberPosition, "Capacity", "capacity()");
            }
            return;
        }

        // Java's ensureCapacity returns nothing, while the .NET method returns an int. So the call
        // is renamed only when the line itself starts with variableName.EnsureCapacity(; otherwise
        // the line is left as is.
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".EnsureCapacity(", false, true))
        {
            if (TextSearch.MatchesAt(line, 0, variableName + ".EnsureCapacity(", true, true))
            {
                MemberReplacer.Replace(ref line, memberPosition, "EnsureCapacity", "ensureCapacity");
            }
            return;
        }

        // ToString().IndexOf collapses to indexOf on the builder itself, since Java's
        // StringBuilder searches its own content.
        if (MemberReplacer.Replace(ref line, memberPosition, "ToString().IndexOf", "indexOf"))
        {
            return;
        }

        // Same split as Capacity. Assigning Length becomes a setLength call, and reading it
        // becomes length().
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".Length", false, true))
        {
            if (SetterParser.TryParseAssignment(line, "Length", memberPosition + 1, out string value, out string methodName))
            {
                MemberReplacer.ReplaceSetter(ref line, "Length", memberPosition + 1, methodName, value, "setLength");
            }
            else
            {
                MemberReplacer.Replace(ref line, memberPosition, "Length", "length()");
            }
            return;
        }

        // .NET Remove(start, count) takes a count, but Java's delete(start, end) takes an
        // exclusive end. The second argument is therefore turned into start + count.
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".Remove(", false, true))
        {
            int p = line.IndexOf('(', memberPosition);
            int q = Brackets.FindClosing(line, p);
            if (q > -1)
            {
                string r = Brackets.GetInnerText(line, p, q);
                if (r.Length > 0)
                {
                    var arguments = TextSearch.SplitTopLevel(r, ',', false);
                    if (arguments.Count == 2)
                    {
                        // Removing exactly one character maps to deleteCharAt(start). Example:
                        // sb.Remove(i, 1) becomes sb.deleteCharAt(i).
                        if (arguments[1].Trim() == "1")
                        {
                            string arg1 = arguments[0].Trim();
                            line = line.Substring(0, memberPosition) + ".deleteCharAt(" + arg1 + ")" + line.Substring(q + 1);
                        }
                        else
                        {
                            string replace;
                            // When both arguments are int literals, the end is folded into one
                            // number. Example: Remove(2, 3) becomes delete(2, 5).
                            if (NumericLiterals.TryGetType(arguments[0].Trim(), out PrimitiveKind firstType) && firstType == PrimitiveKind.Int && NumericLiterals.TryGetType(arguments[1].Trim(), out PrimitiveKind secondType) && secondType == PrimitiveKind.Int)
                            {
                                replace = (NumericLiterals.ToInt(arguments[0].Trim()) + NumericLiterals.ToInt(arguments[1].Trim())).ToString();
                            }
                            else if (arguments[0].Trim() == "0")
                            {
                                replace = arguments[1].Trim();
                            }
                            else if (arguments[1].Trim() == "0")
                            {
                                replace = arguments[0].Trim();
                            }
                            else
                            {
                                // In the general case the end is written as an expression.
                                // Example: Remove(i, n) becomes delete(i, i + n).
                                replace = arguments[0].Trim() + " + " + arguments[1].Trim();
                            }
                            line = line.Substring(0, memberPosition) + ".delete(" + arguments[0].Trim() + ", " + replace + ")" + line.Substring(q + 1);
                        }
                    }
                    // Runs for any non-empty argument list, including counts other than two that
                    // were left untouched, so chained members are still processed.
                    MethodInvocation(ref line, "System.Text.StringBuilder", ref startPosition, ref memberPosition);
                }
            }
            return;
        }
    }

    /// <summary>
    /// Basic collections have no conversions of their own beyond the shared ones. The bool result
    /// of ConvertCommonMembers is ignored.
    /// </summary>
    public static void ConvertBasicCollectionMember(ref string line, string variableName, ref int startPosition, ref int memberPosition, string typeName)
    {
        ConvertCommonMembers(ref line, variableName, ref startPosition, ref memberPosition, typeName);
    }

    /// <summary>
    /// Maps exception properties onto Java's getter calls, covering at most two levels of inner
    /// exception.
    /// </summary>
    public static void ConvertExceptionMember(ref string line, int memberPosition)
    {
        if (MemberReplacer.Replace(ref line, memberPosition, "Message", "getMessage()")) { return; }

        // This step does not return, so the checks below can convert a .Message or a second
        // .InnerException chained onto the new getCause(). Example: ex.InnerException.Message
        // becomes ex.getCause().getMessage().
        MemberReplacer.Replace(ref line, memberPosition, "InnerException", "getCause()");
        if (MemberReplacer.Replace(ref line, memberPosition, "getCause().Message", "getCause().getMessage()")) { return; }

        // Example: ex.InnerException.InnerException becomes ex.getCause().getCause().
        MemberReplacer.Replace(ref line, memberPosition, "getCause().InnerException", "getCause().getCause()");
    }

    /// <summary>Converts .NET LinkedList members to Java equivalents.</summary>
    public static void ConvertLinkedListMember(ref string line, string variableName, ref int startPosition, ref int memberPosition, string typeName)
    {
        // The shared collection conversions run first. Only when none of them matched are the
        // LinkedList-specific names tried.
        if (ConvertCommonMembers(ref line, variableName, ref startPosition, ref memberPosition, typeName))
        {
            return;
        }

        // SequenceEqual becomes equals. A warning is recorded because list equality in Java does
        // not behave identically.
        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "SequenceEqual", "equals", 1))
        {
            Warnings.Add(WarningKind.ListEqualsNotIdenticalToSequenceEqual);
            return;
        }
        if (MemberReplacer.Replace(ref line, memberPosition, "AddFirst(", "addFirst(")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "AddLast(", "addLast(")) { return; }

        // .NET First and Last return nodes whose Value holds the element, while Java's getFirst
        // and getLast return the element itself. That is why the .Value part is consumed too.
        if (MemberReplacer.Replace(ref line, memberPosition, "First.Value", "getFirst()")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "Last.Value", "getLast()")) { return; }

        if (MemberReplacer.Replace(ref line, memberPosition, "RemoveFirst(", "removeFirst(")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "RemoveLast(", "removeLast(")) { return; }

        // Queue/Dequeue method calls:

        if (MemberReplacer.Replace(ref line, memberPosition, "Peek", "peek")) { return; }
        // Java's poll returns null on an empty list, whereas .NET Dequeue throws.
        if (MemberReplacer.Replace(ref line, memberPosition, "Enqueue", "offer")) { return; }
        MemberReplacer.Replace(ref line, memberPosition, "Dequeue", "poll");
    }

    /// <summary>
    /// Handles sorted-set members after the shared conversions. Min and Max map to first() and
    /// last().
    /// </summary>
    public static void ConvertOrderedCollectionMember(ref string line, string variableName, ref int startPosition, ref int memberPosition, string typeName)
    {
        if (ConvertCommonMembers(ref line, variableName, ref startPosition, ref memberPosition, typeName))
        {
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "Min", "first()")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "Max", "last()")) { return; }

        // The text from startPosition through the first ')' after the member is replaced by a
        // Collections.reverse call on the variable. Example: set.Reverse() becomes
        // java.util.Collections.reverse(set).
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".Reverse()", false, true))
        {
            int p = line.IndexOf(')', memberPosition);
            line = line.Substring(0, startPosition) + "java.util.Collections.reverse(" + variableName + ")" + line.Substring(p + 1);
        }
    }

    /// <summary>Converts .NET Collection members to Java equivalents.</summary>
    public static void ConvertCollectionMember(ref string line, string variableName, ref int startPosition, ref int memberPosition, string typeName)
    {
        // Shared conversions take precedence. The Collection-specific renames are tried only when
        // they did not match.
        if (ConvertCommonMembers(ref line, variableName, ref startPosition, ref memberPosition, typeName))
        {
            return;
        }

        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "SequenceEqual", "equals", 1))
        {
            Warnings.Add(WarningKind.ListEqualsNotIdenticalToSequenceEqual);
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "ClearItems", "clear")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "IndexOf", "indexOf")) { return; }

        // The Insert and InsertItem methods in .NET are conceptually the same as the Add method with Java lists.
        if (MemberReplacer.Replace(ref line, memberPosition, "Insert", "add") || MemberReplacer.Replace(ref line, memberPosition, "InsertItem", "add")) { return; }

        // RemoveAt and RemoveItem both map to Java's remove. RemoveItem is tried only when
        // RemoveAt did not match.
        if (!MemberReplacer.Replace(ref line, memberPosition, "RemoveAt", "remove"))
        {
            MemberReplacer.Replace(ref line, memberPosition, "RemoveItem", "remove");
        }
    }

    /// <summary>Converts .NET Stack members to Java equivalents.</summary>
    public static void ConvertStackMember(ref string line, int memberPosition)
    {
        if (memberPosition < line.Length)
        {
            // Each listed member relies on indexing or enumeration order. They are only flagged
            // with a warning and left unconverted, and no rename below is attempted for them.
            if (TextSearch.MatchesAt(line, memberPosition, ".ToArray(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".GetEnumerator(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".Reverse(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".ElementAt(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".ElementAtOrDefault(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".First(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".FirstOrDefault(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".Last(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".LastOrDefault(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".ToList(", false, true))
            {
                Warnings.Add(WarningKind.StackIndexing);
                return;
            }
        }

        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "SequenceEqual", "equals", 1))
        {
            Warnings.Add(WarningKind.ListEqualsNotIdenticalToSequenceEqual);
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "Peek", "peek")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "Pop", "pop")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "Push", "push")) { return; }

        // The comparison is checked before plain Count, so s.Count == 0 collapses to s.empty()
        // instead of s.size() == 0.
        if (MemberReplacer.Replace(ref line, memberPosition, "Count == 0", "empty()")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "Count", "size()")) { return; }

        if (MemberReplacer.Replace(ref line, memberPosition, "Clear", "clear")) { return; }
        MemberReplacer.Replace(ref line, memberPosition, "Contains", "contains");
    }

    /// <summary>Warns about .NET enumerator members, which are only converted within loop contexts.</summary>
    public static void ConvertIteratorMember(ref string line, int memberPosition)
    {
        // Enumerator members are never rewritten here. MoveNext() and Current only add a warning,
        // and the line is returned unchanged.
        if (memberPosition < line.Length)
        {
            if (TextSearch.MatchesAt(line, memberPosition, ".MoveNext()", false, true) || TextSearch.MatchesAt(line, memberPosition, ".Current", false, true))
            {
                Warnings.Add(WarningKind.IteratorsOnlyConvertedWithinLoopContexts);
            }
        }
    }

    /// <summary>Converts .NET KeyValuePair members to Java Map.Entry equivalents.</summary>
    public static void ConvertKeyValuePairMember(ref string line, int startPosition, int memberPosition, string typeName)
    {
        // After Key becomes getKey(), MethodInvocation receives the generic argument at index 0 of
        // typeName as the type. Anything chained on the key is then processed as that type; Value
        // uses the argument at index 1 the same way.
        if (MemberReplacer.Replace(ref line, memberPosition, "Key", "getKey()"))
        {
            string keyType = GenericArguments.GetArgument(typeName, 0);
            MethodInvocation(ref line, keyType, ref startPosition, ref memberPosition);
        }
        else if (MemberReplacer.Replace(ref line, memberPosition, "Value", "getValue()"))
        {
            string valueType = GenericArguments.GetArgument(typeName, 1);
            MethodInvocation(ref line, valueType, ref startPosition, ref memberPosition);
        }
    }

    /// <summary>Converts .NET Generic Dictionary members to Java equivalents.</summary>
    public static void ConvertDictionaryMember(ref string line, string variableName, ref int startPosition, ref int memberPosition, bool isConcurrent, bool preferContainsKey, string typeName)
    {
        // The .NET Add method throws for duplicate keys while the Java put method replaces the value, so the conversion won't be exact.
        if (MemberReplacer.Replace(ref line, memberPosition, "Add(", "put("))
        {
            return;
        }

        // Use containsKey by preference because .NET has ContainsKey and ContainsValue.
        if (preferContainsKey && MemberReplacer.Replace(ref line, memberPosition, "Contains", "containsKey"))
        {
            // This runs before ConvertCommonMembers, so that step cannot claim Contains for the
            // dictionary first.
            return;
        }

        if (ConvertCommonMembers(ref line, variableName, ref startPosition, ref memberPosition, typeName))
        {
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "ContainsKey", "containsKey")) { return; }
        if (MemberReplacer.Replace(ref line, memberPosition, "ContainsValue", "containsValue")) { return; }
        // A dictionary's enumerator walks its entries, so GetEnumerator() maps to an iterator over
        // entrySet().
        if (MemberReplacer.Replace(ref line, memberPosition, "GetEnumerator()", "entrySet().iterator()")) { return; }

        // Values and getValues() both become values(). A GetEnumerator or Count chained onto the
        // result is converted right away. Example: d.Values.Count becomes d.values().size().
        if (MemberReplacer.Replace(ref line, memberPosition, "Values", "values()") || MemberReplacer.Replace(ref line, memberPosition, "getValues()", "values()"))
        {
            MemberReplacer.Replace(ref line, memberPosition, "values().GetEnumerator()", "values().iterator()");
            MemberReplacer.Replace(ref line, memberPosition, "values().Count", "values().size()");
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "Keys", "keySet()") || MemberReplacer.Replace(ref line, memberPosition, "getKeys()", "keySet()"))
        {
            MemberReplacer.Replace(ref line, memberPosition, "keySet().GetEnumerator()", "keySet().iterator()");
            MemberReplacer.Replace(ref line, memberPosition, "keySet().Count", "keySet().size()");
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "set(", "put("))
        {
            return;
        }

        // These members exist only on concurrent dictionaries, and a dot must start the member
        // text. Because the warned names return here, TryGetValue on a concurrent dictionary never
        // reaches the rewrite below.
        if (isConcurrent && memberPosition < line.Length && line[memberPosition] == '.')
        {
            if (MemberReplacer.Replace(ref line, memberPosition, "IsEmpty", "isEmpty()")) { return; }
            if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "GetOrAdd", "putIfAbsent", 2)) { return; }
            if (TextSearch.MatchesAt(line, memberPosition, ".AddOrUpdate(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".TryAdd(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".TryGetValue(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".TryRemove(", false, true) || TextSearch.MatchesAt(line, memberPosition, ".TryUpdate(", false, true))
            {
                Warnings.Add(WarningKind.NoJavaConcurrentHashMapMethodEquivalent);
                return;
            }
        }

        // Rewrites TryGetValue(key, out v) into Java get and containsKey calls. It only acts when
        // there are exactly two arguments and the second starts with "out ".
        if (memberPosition < line.Length && TextSearch.MatchesAt(line, memberPosition, ".TryGetValue(", false, true))
        {
            int p = line.IndexOf('(', memberPosition);
            int q = Brackets.FindClosing(line, p);
            if (q > -1)
            {

                string r = Brackets.GetArgumentText(line, p, q);
                if (r.Length > 0)
                {
                    var arguments = TextSearch.SplitTopLevel(r, ',', false);
                    if (arguments.Count == 2)
                    {
                        string key = arguments[0].Trim();
                        string value = arguments[1].Trim();
                        string variable;
                        if (value.StartsWith("out "))
                        {
                            // Drops the out keyword and the space after it. Example: out value
                            // gives value.
                            variable = value.Substring("out".Length + 1);
                        }
                        else
                        {
                            variable = "";
                        }

                        if (variable.Length > 0)
                        {
                            string replace;
                            // When the call opens the line, it is a statement whose bool result is
                            // unused, so it becomes a plain assignment. Example: d.TryGetValue(k,
                            // out v); becomes v = d.get(k);
                            if(TextSearch.MatchesAt(line, 0, variableName + ".TryGetValue(", true, true))
                            {
                                replace = variable + " = " + variableName + ".get(" + key + ")";
                                line = line.Substring(0, startPosition) + replace + line.Substring(q + 1);
                                // Both positions move forward by the length of "v = " so they
                                // still point at the variable and the member after the inserted
                                // prefix.
                                startPosition = startPosition + (variable + " = ").Length;
                                memberPosition = memberPosition + (variable + " = ").Length;
                            }
                            else
                            {
                                // Inside an expression, the bool is rebuilt from containsKey. The
                                // assignment is then compared with the variable itself, so it
                                // still runs and the whole condition stays boolean. Example:
                                // d.containsKey(k) && (v = d.get(k)) == v.
                                replace = variableName + ".containsKey(" + key + ") && (" + variable + " = " + variableName + ".get(" + key + ")) == " + variable;
                                // If the call already fills a pair of brackets, as in if
                                // (d.TryGetValue(k, out v)), no extra brackets are added.
                                // Otherwise the replacement is wrapped, and both positions move
                                // one place right for the new '('.
                                if (startPosition > 0 && line[startPosition - 1] == '(' && q + 1 < line.Length && line[q + 1] == ')')
                                {
                                    line = line.Substring(0, startPosition) + replace + line.Substring(q + 1);
                                }
                                else
                                {
                                    replace = "(" + replace + ")";
                                    line = line.Substring(0, startPosition) + replace + line.Substring(q + 1);
                                    startPosition = startPosition + 1;
                                    memberPosition = memberPosition + 1;
                                }
                            }
                        }
                    }
                }
            }
            return;
        }

        // The remaining First, Last and Reverse calls are renamed to firstEntry, lastEntry and
        // reversed.
        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "First", "firstEntry", 0)) { return; }
        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "Last", "lastEntry", 0)) { return; }
        MemberReplacer.ReplaceMethod(ref line, memberPosition, "Reverse", "reversed", 0);
    }

    /// <summary>Converts primitive casts next to a member and .NET Monitor calls to Java equivalents.</summary>
    public static void ConvertCastOrMonitorCall(ref string line, bool isNested, ref int startPosition, ref int memberPosition)
    {
        // Casts are matched in their Java spelling, for example boolean rather than bool.
        string[] primitiveCasts = { "(boolean)", "(byte)", "(char)", "(double)", "(float)", "(int)", "(long)", "(short)" };

        string textBefore = line.Substring(0, startPosition).TrimEnd();
        bool castBefore = false;
        // A cast directly before startPosition, ignoring trailing spaces, is looked for first. The
        // text after startPosition is checked only if none is found.
        if (textBefore.EndsWith(')'))
        {
            foreach (string cast in primitiveCasts)
            {
                if (TextUtil.EndsWithOrdinal(textBefore, cast))
                {
                    castBefore = true;
                    break;
                }
            }
        }

        bool castAfter = false;
        if (!castBefore)
        {
            string textAfter = line.Substring(startPosition);
            if (textAfter.StartsWith('('))
            {
                foreach (string cast in primitiveCasts)
                {
                    if (TextUtil.StartsWithOrdinal(textAfter, cast))
                    {
                        castAfter = true;
                        break;
                    }
                }
            }
        }

        if (castAfter || castBefore)
        {
            int open;
            int close;
            if (castAfter)
            {
                open = line.IndexOf('(', startPosition);
                close = Brackets.FindClosing(line, open);
            }
            else
            {
                close = line.LastIndexOf(')', startPosition);
                open = Brackets.FindOpening(line, close);
            }

            // The type between the cast's brackets is passed through ConvertTypeName, and the
            // whole bracketed cast is replaced with the result.
            string castType = line.Substring(open + 1, close - open - 1).Trim();
            string javaType = TypeConverter.ConvertTypeName(castType);
            line = TextUtil.ReplaceRange(line, open, 1 + close - open, "(" + javaType + ")");

            int previousStart = startPosition;
            // Both positions shift by the change in the cast's length. Example: a 3-character type
            // converted to a 5-character one moves both forward by 2. Returning here means the
            // Monitor handling never runs on a line that had a cast.
            startPosition = startPosition + (javaType.Length - castType.Length);
            memberPosition = memberPosition + (startPosition - previousStart);
            return;
        }

        // The Monitor handling needs "Monitor." somewhere in the line, a call that is not nested,
        // and a round bracket as the next bracket after startPosition.
        if (!line.Contains("Monitor.") || isNested || !Brackets.IsNextBracket(line, startPosition, BracketKind.Round))
        {
            return;
        }

        int argumentsStart = Brackets.FindNext(line, startPosition, BracketKind.Round);
        if (argumentsStart < 0)
        {
            return;
        }

        int argumentsEnd = Brackets.FindClosing(line, argumentsStart);
        // The call's closing bracket must be the last character, or be followed only by a
        // semicolon. Example: Monitor.Pulse(obj); passes, but Monitor.Pulse(obj) + x does not.
        bool callEndsLine = argumentsEnd == line.Length - 1 || (argumentsEnd == line.Length - 2 && line.EndsWith(';'));
        if (!callEndsLine)
        {
            return;
        }

        string monitorArguments = Brackets.GetArgumentText(line, argumentsStart, argumentsEnd);
        if (monitorArguments.Length == 0)
        {
            return;
        }

        // Whitespace is removed from both the statement and the arguments before comparing.
        // Spacing therefore does not matter, but any text besides the bare call prevents a
        // rewrite.
        string compactStatement = TextUtil.RemoveWhitespace(line.Trim().TrimEnd(';'));
        string compactArguments = TextUtil.RemoveWhitespace(monitorArguments);

        if (compactStatement == "System.Threading.Monitor.Wait(" + compactArguments + ")" || compactStatement == "Monitor.Wait(" + compactArguments + ")")
        {
            // Wait(obj) becomes obj.wait(). Wait(obj, t) becomes obj.wait(t), and the rebuilt line
            // keeps the original indentation.
            var waitArguments = TextSearch.SplitTopLevel(monitorArguments, ',', false);
            if (waitArguments.Count == 1)
            {
                line = TextSearch.GetIndentation(line) + monitorArguments + ".wait()";
            }
            else
            {
                line = TextSearch.GetIndentation(line) + waitArguments[0].Trim() + ".wait(" + waitArguments[1].Trim() + ")";
            }
        }
        else if (Identifiers.IsValid(monitorArguments))
        {
            // Pulse and PulseAll are rewritten only when the whole argument is a valid identifier.
            // They become notify() and notifyAll() on that object.
            if (compactStatement == "System.Threading.Monitor.Pulse(" + compactArguments + ")" || compactStatement == "Monitor.Pulse(" + compactArguments + ")")
            {
                line = TextSearch.GetIndentation(line) + monitorArguments + ".notify()";
            }
            else if (compactStatement == "System.Threading.Monitor.PulseAll(" + compactArguments + ")" || compactStatement == "Monitor.PulseAll(" + compactArguments + ")")
            {
                line = TextSearch.GetIndentation(line) + monitorArguments + ".notifyAll()";
            }
        }

        // Runs for every line that reaches this point, rewritten or not, so a matching Monitor
        // call line always ends with a semicolon.
        if (!line.EndsWith(';'))
        {
            line = line + ";";
        }
    }

    /// <summary>Converts .NET Random method calls to Java Random equivalents.</summary>
    public static void ConvertRandomMember(ref string line, int memberPosition)
    {
        // After the rename, a two-argument call is inspected. Example: r.Next(0, n) becomes
        // r.nextInt(n), because the lower bound is 0. Any other lower bound keeps both arguments
        // and adds a warning; calls with zero or one argument are left as renamed.
        if (MemberReplacer.Replace(ref line, memberPosition, "Next", "nextInt"))
        {
            int p = line.IndexOf('(', memberPosition);
            int q = Brackets.FindClosing(line, p);
            if (q > -1)
            {
                string r = Brackets.GetArgumentText(line, p, q);
                if (r.Length > 0)
                {
                    var arguments = TextSearch.SplitTopLevel(r, ',', false);
                    if (arguments.Count == 2)
                    {
                        // Set Arg1 as the upper bound (Arg0 is the lower bound).
                        if (arguments[0].Trim() == "0")
                        {
                            string arg1 = arguments[1].Trim();
                            // The text up to and including the opening bracket is kept, then the
                            // upper bound, then the text from the closing bracket onward.
                            line = line.Substring(0, p + 1) + arg1 + line.Substring(q);
                        }
                        else
                        {
                            Warnings.Add(WarningKind.NoJavaTwoArgumentVersionOfRandomNextInt);
                        }
                    }
                }
            }
            return;
        }

        if (MemberReplacer.Replace(ref line, memberPosition, "NextDouble", "nextDouble"))
        {
            return;
        }

        MemberReplacer.Replace(ref line, memberPosition, "NextBytes", "nextBytes");
    }

    /// <summary>Converts .NET decimal values and members to Java BigDecimal equivalents.</summary>
    public static void ConvertDecimalMember(ref string line, string variableName, bool isMethodCall, ref int startPosition, ref int memberPosition)
    {
        // A setter call, meaning a method name starting with set or a variable containing .set,
        // takes its value from the last bracket pair on the line. Otherwise the value is the
        // right-hand side of a " = " at memberPosition.
        bool settingValue = (isMethodCall && variableName.StartsWith("set")) || variableName.Contains(".set");

        string value = "";
        int valuePosition = -1;
        if (settingValue)
        {
            int p = line.LastIndexOf(')');
            int q = Brackets.FindOpening(line, p);
            if (q > -1)
            {
                value = Brackets.GetInnerText(line, q, p);
                // The value's position is searched from the opening bracket onward, so an
                // identical text earlier in the line is not picked.
                valuePosition = TextUtil.IndexOfOrdinal(line, value, q);
            }
        }
        else
        {
            StatementParser.PrepareAssignment(ref line, variableName);
            if (TextSearch.MatchesAt(line, memberPosition, " = ", false, true))
            {
                int p = line.IndexOf('=', memberPosition);
                value = StatementParser.GetRightHandSide(line, p, ExpressionOptions.None).Trim();
                valuePosition = TextUtil.IndexOfOrdinal(line, value, p);
            }
        }

        if (valuePosition > -1)
        {
            bool replaceWithConstructor = false;
            bool isNumber = false;
            string argument = value;
            // Three cases get wrapped in a BigDecimal constructor. The first is values that
            // RequiresBigNumberConstructor accepts, kept as written. The second is plain integer
            // literals. The third is integer literals with a one-character type suffix, whose
            // suffix is dropped.
            if (LiteralChecks.RequiresBigNumberConstructor(value))
            {
                replaceWithConstructor = true;
            }
            else if (NumericLiterals.IsInteger(value))
            {
                isNumber = true;
                replaceWithConstructor = true;
            }
            else if (NumericLiterals.HasTypeSuffix(value) && NumericLiterals.IsInteger(value.Substring(0, value.Length - 1)))
            {
                isNumber = true;
                replaceWithConstructor = true;
                argument = value.Substring(0, value.Length - 1);
            }

            if (replaceWithConstructor)
            {
                if (isNumber)
                {
                    // Integers above long.MaxValue are passed as a quoted string, and those above
                    // int.MaxValue get an L suffix so Java reads them as long. Example: 5000000000
                    // becomes new java.math.BigDecimal(5000000000L), while 3 becomes new
                    // java.math.BigDecimal(3).
                    double number = NumericLiterals.ToDouble(argument);
                    if (number > long.MaxValue)
                    {
                        argument = "\"" + argument + "\"";
                    }
                    else if (number > int.MaxValue)
                    {
                        argument += "L";
                    }
                }
                line = line.Substring(0, valuePosition) + "new java.math.BigDecimal(" + argument + ")" + line.Substring(valuePosition + value.Length);
            }
            // Once a value was found, the method returns whether or not it was wrapped. The
            // comparison conversions run only when no value was found.
            return;
        }

        if (!settingValue)
        {
            // For a read that is not a setter, an equality comparison is tried first. A relational
            // comparison is tried only when that did not match.
            if (ConvertEqualityComparison(ref line, variableName, PrimitiveKind.Decimal, false, ref startPosition, ref memberPosition))
            {
                return;
            }
            ConvertRelationalComparison(ref line, variableName, PrimitiveKind.Decimal, startPosition, memberPosition);
        }
    }

    /// <summary>Converts .NET BigInteger values and members to Java BigInteger equivalents.</summary>
    public static void ConvertBigIntegerMember(ref string line, string variableName, bool isMethodCall, ref int startPosition, ref int memberPosition)
    {
        string value = "";
        int valuePosition = -1;
        // ToByteArray and ToString are only renamed, and they return before any value or
        // comparison handling.
        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "ToByteArray", "toByteArray", 0))
        {
            return;
        }
        if (MemberReplacer.ReplaceMethod(ref line, memberPosition, "ToString", "toString", 0))
        {
            return;
        }
        bool settingValue = (isMethodCall && variableName.StartsWith("set")) || variableName.Contains(".set");

        if (settingValue)
        {
            int p = line.LastIndexOf(')');
            int q = Brackets.FindOpening(line, p);
            if (q > -1)
            {
                value = Brackets.GetInnerText(line, q, p);
                valuePosition = TextUtil.IndexOfOrdinal(line, value, q);
            }
        }
        else
        {
            StatementParser.PrepareAssignment(ref line, variableName);
            if (TextSearch.MatchesAt(line, memberPosition, " = ", false, true))
            {
                int p = line.IndexOf('=', memberPosition);
                value = StatementParser.GetRightHandSide(line, p, ExpressionOptions.None).Trim();
                valuePosition = TextUtil.IndexOfOrdinal(line, value, p);
            }
        }

        if (valuePosition > -1)
        {
            // Unlike the decimal case, a value is wrapped only when RequiresBigNumberConstructor
            // accepts it. Plain integer literals are not wrapped here.
            bool replacementIsNecessary = LiteralChecks.RequiresBigNumberConstructor(value);
            if (replacementIsNecessary)
            {
                line = line.Substring(0, valuePosition) + "new java.math.BigInteger(" + value + ")" + line.Substring(valuePosition + value.Length);
            }
            return;
        }

        if (!settingValue)
        {
            // Comparisons go through the same helpers as decimals, but with PrimitiveKind.None as
            // the kind.
            if (ConvertEqualityComparison(ref line, variableName, PrimitiveKind.None, false, ref startPosition, ref memberPosition))
            {
                return;
            }
            ConvertRelationalComparison(ref line, variableName, PrimitiveKind.None, startPosition, memberPosition);
        }
    }
}
