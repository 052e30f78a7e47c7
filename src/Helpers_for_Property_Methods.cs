/*
 * Rewrites one string of C# source in place so that a member used on a given name becomes its Java
 * form, with separate entry points for BitArray, Array, ConstructorInfo, Type, Nullable and List
 * members. Each entry point takes the text by ref, together with the index where the name starts
 * and/or the index just past it. It checks what follows the name, usually a '.' and a member, and
 * splices in Java text through StringHelper.Replace_Text or StringReplacers. Several converters
 * then move the index parameters so they still point at the name in the rewritten text. Some
 * rewrites depend on Options flags, and some record helper classes through
 * HelperClasses.Add_Helper; when a pattern does not match, the code returns or moves on to the
 * next candidate member.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// This class contains methods that are used by the converter to convert usages of .NET class members to their Java equivalents.
/// </summary>
internal static partial class Copyright_LorriVik_g1136
{
    /// <summary>
    /// This method converts BitArray instance method usages.
    /// </summary>
    public static void Convert_BitArray(ref string file_contents, string property_name, ref int property_name_index, ref int name_end_index)
    {
        // Needs at least two characters after the name, room for a '.' and a member name; a name
        // at the end of the text or one short of it has nothing to convert.
        if (name_end_index >= file_contents.Length - 1)
            return;

        // Only member access on the name is handled; an index such as bits[3], or any other
        // following character, leaves the text as it is.
        if (file_contents[name_end_index] != '.')
            return;

        // function_start points at the first character of the member name, just past the dot; the
        // SetAll branch later replaces text from here.
        int function_start = name_end_index + 1;
        string function = IdentifierParser.Get_Name_At(file_contents, function_start);

        // An empty name means the dot is not followed by an identifier, so there is no member to
        // map.
        if (function.Length == 0) 
            return;

        // And, Or and Xor are rewritten only when the trimmed text begins with x.And( or x=x.And(
        // (likewise Or and Xor), so the call starts the statement; the text is then rebuilt as
        // that one call on its own.
        if (function == "And" || function == "Or" || function == "Xor")
        {
            if (StringHelper.Starts_With(StringHelper.ExtendedTrim(file_contents), property_name + "." + function + "(")
              || StringHelper.Starts_With(StringHelper.ExtendedTrim(file_contents), property_name + "=" + property_name + "." + function + "("))
            {
                // The argument text is taken from the first '(' after the name, and exactly one
                // argument is required after splitting at outer commas.
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index);

                if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                {
                    // The whole text is rebuilt from its leading whitespace, so any 'x =' prefix
                    // and anything after the call disappear. Example: '    bits = bits.Xor(mask);'
                    // becomes '    bits.xor(mask);'.
                    file_contents = StringFunctions.Get_Leading_Whitespace(file_contents) + property_name + "." + function.TrimStart('@').ToLower() + "(" + args + ");";

                    // Dropping the prefix moves the name, so its position is searched again from
                    // index 0 and name_end_index is derived from it, keeping the caller's two
                    // indexes consistent with the new text.
                    property_name_index = StringFunctions.Next_Index_Of_Whole_Word(file_contents, property_name, 0, true);

                    name_end_index = property_name_index + property_name.Length;
                }
            }

            // Every And, Or or Xor usage ends here, converted or not, so it never reaches the
            // other member checks.
            return;
        }

        if (function == "Get")
        {
            // Get(i) becomes get(i); Convert_Function_With_Parameters is given the expected
            // argument count of 1.
            StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, function, "get", 1);
            return;
        }

        if (function == "Not")
        {
            // Like And, Or and Xor, Not is converted only as a whole statement, x.Not() or
            // x=x.Not(), compared after leading whitespace and trailing semicolons are stripped
            // from the copy.
            if (StringHelper.ExtendedTrim(file_contents.TrimStart().TrimEnd(';')) == property_name + "." + function + "()"
              || StringHelper.ExtendedTrim(file_contents.TrimStart().TrimEnd(';')) == property_name + "=" + property_name + "." + function + "()")
            {
                // The negation is written as a flip over the range from 0 to the size() of the
                // same variable. Example: 'b.Not();' becomes 'b.flip(0, b.size());' with the
                // original indentation kept.
                file_contents = StringFunctions.Get_Leading_Whitespace(file_contents) + property_name + ".flip(0, " + property_name + ".size());";

                // Recomputed for the same reason as in the And/Or/Xor branch: the rebuilt text may
                // no longer have the name at its old position.
                property_name_index = StringFunctions.Next_Index_Of_Whole_Word(file_contents, property_name, 0, true);

                name_end_index = property_name_index + property_name.Length;
            }

            return;
        }

        if (function == "Set")
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index);

            // Set(index, value) is renamed only when exactly two arguments are present; other
            // forms stay unchanged.
            if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 2)
            {
                StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, function, "set", 2);
            }

            return;
        }

        if (function == "SetAll")
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            // SetAll needs the matching closing parenthesis because the whole call, from the
            // member name through ')', is replaced below; -1 means no match and nothing is
            // changed.
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                {
                    // An argument written exactly as false clears the bits instead of setting a
                    // range to false: 'b.SetAll(false)' becomes 'b.clear()'.
                    if (args == "false")
                    {
                        // The replaced span runs from function_start through close_paren_index
                        // inclusive, hence the 1 + in the length.
                        file_contents = StringHelper.Replace_Text(file_contents, function_start, 1 + close_paren_index - function_start, "clear()");
                        return;
                    }

                    // Any other single argument becomes a range set over the whole size. Example:
                    // in 'b.SetAll(true)' function_start is 2 and ')' is at 13, so 1 + 13 - 2 = 12
                    // characters, 'SetAll(true)', are replaced, giving 'b.set(0, b.size(), true)'.
                    file_contents = StringHelper.Replace_Text(file_contents, function_start, 1 + close_paren_index - function_start, 
                        "set(0, " + property_name + ".size(), " + args + ")");
                }
            }

            return;
        }

        if (function == "Count")
        {
            // Count is a property in C# and becomes the size() call.
            StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "Count", "size()");
            return;
        }
    }

    /// <summary>
    /// Renames SetValue( to set( in the member that follows the name; name_end_index is the
    /// position just past the name.
    /// </summary>
    public static void Convert_Array(ref string file_contents, int name_end_index)
    {
        StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "SetValue(", "set(");
    }

    /// <summary>
    /// Renames Invoke( to newInstance( on the member that follows the name, in the same way as
    /// Convert_Array.
    /// </summary>
    public static void Convert_ConstructorInfo(ref string file_contents, int name_end_index)
    {
        StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "Invoke(", "newInstance(");
    }

    /// <summary>
    /// Rewrites an already renamed Type method such as getFields(flags) into its parameterless
    /// declared variant when the flags form a recognised combination. The text from
    /// property_name_index + 1 through the closing parenthesis is replaced, so property_name_index
    /// must sit just before the method name. With static_option, DeclaredOnly, Public, NonPublic,
    /// Instance and Static must all appear; without it, exactly Public and NonPublic.
    /// </summary>
    private static void Convert_Variation_Of_Type_Method(ref string file_contents, int property_name_index, string function, string java_equivalent, bool static_option)
    {
        // The first '(' after the position opens the method's argument list; args is everything
        // between it and its matching ')'.
        int open_paren_index = file_contents.IndexOf('(', property_name_index);
        int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);
        string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

        // A flags value wrapped as System.Reflection.BindingFlags.forValue(...) is unwrapped so
        // the flag names inside are examined; if its inner parenthesis has no match, args stays as
        // it was.
        if (StringHelper.Starts_With(args, "System.Reflection.BindingFlags.forValue("))
        {
            int start = args.IndexOf('(');
            int end = BracketHelper.Matching_Close_Paren(args, start);

            if (end > -1)
                args = BracketHelper.Get_Text_Between(args, start, end);
        }

        // Only a single argument combining flags with '|' is considered; a call with no flags, a
        // lone flag or a second argument keeps the plain name given by Convert_System_Type.
        if (args.Length > 0 && args.IndexOf('|') > -1 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
        {
            List<string> split_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, '|', false);

            // Each flag may be counted once; a flag that repeats skips its own check because its
            // flag is already set, and then reaches the final return just as an unknown term does.
            bool declared_Only = false, public_found = false, non_public_found = false, instance_found = false, static_found = false;

            for (int i = 0; i < split_args.Count; i++)
            {
                string arg = split_args[i].Trim();

                // Each term may be written as BindingFlags.X or System.Reflection.BindingFlags.X;
                // Static, DeclaredOnly and Instance are accepted only when static_option is set.
                if (static_option && !static_found
                && (StringHelper.Starts_With(arg, "BindingFlags.Static") || StringHelper.Starts_With(arg, "System.Reflection.BindingFlags.Static")))
                {
                    static_found = true;
                    continue;
                }

                if (!public_found
                && (StringHelper.Starts_With(arg, "BindingFlags.Public") || StringHelper.Starts_With(arg, "System.Reflection.BindingFlags.Public")))
                {
                    public_found = true;
                    continue;
                }

                if (static_option && !declared_Only
                && (StringHelper.Starts_With(arg, "BindingFlags.DeclaredOnly") || StringHelper.Starts_With(arg, "System.Reflection.BindingFlags.DeclaredOnly")))
                {
                    declared_Only = true;
                    continue;
                }

                if (static_option && !instance_found
                && (StringHelper.Starts_With(arg, "BindingFlags.Instance") || StringHelper.Starts_With(arg, "System.Reflection.BindingFlags.Instance")))
                {
                    instance_found = true;
                    continue;
                }

                if (!non_public_found
                && (StringHelper.Starts_With(arg, "BindingFlags.NonPublic") || StringHelper.Starts_With(arg, "System.Reflection.BindingFlags.NonPublic")))
                {
                    non_public_found = true;
                    continue;
                }

                // Reached by an unrecognised, repeated or disallowed term: the conversion is
                // abandoned and the text keeps the plain renamed call.
                return;
            }

            // Example with static_option: getFields(BindingFlags.DeclaredOnly |
            // BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance |
            // BindingFlags.Static) becomes getDeclaredFields(); leaving out any one of the five
            // keeps getFields(...) unchanged.
            if (static_option)
            {
                if (declared_Only && public_found && non_public_found && instance_found && static_found)
                    file_contents = StringHelper.Replace_Text(file_contents, property_name_index + 1, close_paren_index - property_name_index, 
                        java_equivalent + "()");
            }
            else
            {
                // Without static_option, Public | NonPublic in either order is the only
                // combination accepted, so getClasses(BindingFlags.Public |
                // BindingFlags.NonPublic) becomes getDeclaredClasses().
                if (public_found && non_public_found)
                    file_contents = StringHelper.Replace_Text(file_contents, property_name_index + 1, close_paren_index - property_name_index, 
                        java_equivalent + "()");
            }
        }
    }

    /// <summary>
    /// Tries each Type member in turn at the given position and stops after the first one
    /// Convert_Function_Simple reports as converted, so the order of the checks matters.
    /// </summary>
    public static void Convert_System_Type(ref string file_contents, int property_name_index)
    {
        // Method patterns include the '(' so that GetField( cannot match the start of GetFields(;
        // the same holds for GetMethod and GetConstructor.
        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetField(", "getField("))
            return;

        // For the plural lookups the rename happens first; Convert_Variation_Of_Type_Method then
        // inspects the same call, now named getFields, to see whether its flags call for
        // getDeclaredFields().
        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetFields(", "getFields("))
        {
            Convert_Variation_Of_Type_Method(ref file_contents, property_name_index, "getFields", "getDeclaredFields", true);
            return;
        }

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetMethod(", "getMethod("))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetMethods(", "getMethods("))
        {
            Convert_Variation_Of_Type_Method(ref file_contents, property_name_index, "getMethods", "getDeclaredMethods", true);
            return;
        }

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetConstructor(", "getConstructor("))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetConstructors(", "getConstructors("))
        {
            Convert_Variation_Of_Type_Method(ref file_contents, property_name_index, "getConstructors", "getDeclaredConstructors", true);
            return;
        }

        // Properties become calls: t.Name turns into t.getSimpleName(), BaseType into
        // getSuperclass() and DeclaringType into getDeclaringClass().
        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "Name", "getSimpleName()"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "BaseType", "getSuperclass()"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "DeclaringType", "getDeclaringClass()"))
            return;

        // Parameterless methods are matched together with their empty parentheses, so only a call
        // with no arguments is renamed.
        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetElementType()", "getComponentType()"))
            return;

        // Nested types use the variation without static_option, so only Public | NonPublic
        // upgrades getClasses to getDeclaredClasses().
        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetNestedTypes(", "getClasses("))
        {
            Convert_Variation_Of_Type_Method(ref file_contents, property_name_index, "getClasses", "getDeclaredClasses", false);
            return;
        }

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "GetInterfaces()", "getInterfaces()"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsArray", "isArray()"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsAssignableFrom(", "isAssignableFrom("))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsEnum", "isEnum()"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsInstanceOfType(", "isInstance("))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsInterface", "isInterface()"))
            return;

        // Last candidate; if IsPrimitive does not match either, the text is left as it was.
        StringReplacers.Convert_Function_Simple(ref file_contents, property_name_index, "IsPrimitive", "isPrimitive()");
    }

    /// <summary>
    /// This method converts Nullable instance member usages.
    /// </summary>
    public static void Convert_Nullable(ref string file_contents, string property_name, string property_type, bool is_auto_property, bool setter_method, string writable_output_type, string default_value, 
        ref int property_name_index, ref int name_end_index)
    {
        // For an auto-property read outside its setter, the access is passed to
        // TypeConverter.Record_Property_Access with the original indexes, before any rewriting.
        if (is_auto_property && !setter_method)
        {
            TypeConverter.Record_Property_Access(file_contents, property_name_index, name_end_index);
        }

        // Each member branch first checks that the name does not end the text, then looks for the
        // member starting exactly at name_end_index.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".HasValue", false, true))
        {
            // Explicit comparisons with true are collapsed across the whole text, not only at this
            // position, so x.HasValue == true is converted like x.HasValue.
            file_contents = StringFunctions.Replace_All(file_contents, ".HasValue == true", ".HasValue", true, true);

            // When Nullable is converted to wrapper types, HasValue on an auto-property becomes a
            // null test, and a '!' directly before the name is folded into that test instead of
            // staying in front of it.
            if (Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes && is_auto_property)
            {
                if (property_name_index > 0 && StringFunctions.Char_At(file_contents, property_name_index - 1) == '!')
                {
                    // The span replaced runs from the '!' to the last character of .HasValue.
                    // Example: in 'if (!n.HasValue)' the '!' is at 4, n at 5, name_end_index is 6
                    // and else_index is 6 + 9 - 1 = 14, so 11 characters, '!n.HasValue', become 'n
                    // == null'.
                    int not_operator_index = file_contents.LastIndexOf('!', property_name_index);
                    int else_index = name_end_index + ".HasValue".Length - 1;

                    file_contents = StringHelper.Replace_Text(file_contents, not_operator_index, 1 + else_index - not_operator_index, property_name + " == null");

                    // The name now starts where the '!' was, so both indexes move back to match
                    // the rewritten text.
                    property_name_index = not_operator_index;
                    name_end_index = property_name_index + property_name.Length;
                    return;
                }

                // Without a '!' only the member is replaced: 'n.HasValue' becomes 'n != null'.
                file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".HasValue".Length, " != null");
                return;
            }

            // With Optional conversion HasValue maps to isPresent(); with neither option the null
            // test is used.
            if (Options.CSharpToJavaOptions.ConvertNullableToOptional)
            {
                file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".HasValue".Length, ".isPresent()");
                return;
            }

            file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".HasValue".Length, " != null");
            return;
        }

        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".Value", false, true))
        {
            // With wrapper types, .Value on an auto-property becomes an unboxing call whose name
            // ConversionTables gives for the output type; when the table has no entry nothing
            // changes, but the branch still returns.
            if (Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes && is_auto_property)
            {
                string default_value_method = ConversionTables.Get_Nullable_Value_Method(writable_output_type);

                if (default_value_method.Length > 0)
                {
                    // A CompareTo directly after Value is lowercased in the same replacement: for
                    // a table method M, '.Value.CompareTo(' becomes '.M().compareTo('.
                    if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".Value.CompareTo(", false, true))
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".Value.CompareTo".Length,
                            "." + default_value_method + "().compareTo");
                        return;
                    }

                    file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".Value".Length,
                        "." + default_value_method + "()");
                }

                return;
            }

            // Inside a setter .Value is removed, leaving the bare name.
            if (setter_method)
            {
                file_contents = file_contents.Remove(name_end_index, ".Value".Length);
                return;
            }

            // Otherwise Value maps to get() for Optional or to getValue() by default; if that
            // rename does not apply, control falls through to the GetValueOrDefault and comparison
            // checks below.
            if (Options.CSharpToJavaOptions.ConvertNullableToOptional)
            {
                if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "Value", "get()"))
                    return;
            }
            else if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "Value", "getValue()"))
                return;
        }

        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".GetValueOrDefault(", false, true))
        {
            // The wrapper-type form needs a known output type; GetValueOrDefault is expanded into
            // a null-checking conditional that replaces the whole usage, from the name through
            // ')'.
            if (Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes && writable_output_type.Length > 0)
            {
                string default_value_method = ConversionTables.Get_Nullable_Value_Method(writable_output_type);

                if (default_value_method.Length > 0)
                {
                    int open_paren_index = file_contents.IndexOf('(', name_end_index);
                    int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                    // Without a matching ')' there is no call span to replace.
                    if (close_paren_index == -1) return;

                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    // With no argument, default_value from the caller supplies the fallback:
                    // 'n.GetValueOrDefault()' becomes '(n == null ? D : n.M())', where D is
                    // default_value and M the table's method name.
                    if (args.Length == 0)
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            "(" + property_name + " == null ? " + default_value + " : " + property_name + "." + default_value_method + "())");
                        return;
                    }

                    // A single argument is used as the fallback instead; with two or more
                    // arguments the text is left alone.
                    if (StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            "(" + property_name + " == null ? " + args + " : " + property_name + "." + default_value_method + "())");
                        return;
                    }
                }
            }
            else if (Options.CSharpToJavaOptions.ConvertNullableToOptional)
            {
                // For Optional, the form without arguments becomes orElse with default_value;
                // otherwise only the name is swapped, so GetValueOrDefault(v) becomes orElse(v).
                if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "GetValueOrDefault()", "orElse(" + default_value + ")"))
                    return;

                StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "GetValueOrDefault", "orElse");
                return;
            }

            // Every GetValueOrDefault usage ends here, including wrapper-type cases where no table
            // method or argument form matched, so the comparison conversions are never tried for
            // it.
            return;
        }

        // Outside a setter, an equality comparison involving the name goes to
        // ConvertEqualityComparison; a true result means it handled the text and nothing more is
        // done.
        if (setter_method == false 
        && ConvertEqualityComparison(ref file_contents, property_name, Known_Types.None, true, ref property_name_index, ref name_end_index)) return;

        // Relational comparisons are converted only for properties that are not auto-properties,
        // and again only outside a setter.
        if (is_auto_property == false 
        && setter_method == false)
        {
            ConvertRelationalComparison(ref file_contents, property_name, Known_Types.None, property_name_index, name_end_index);
            return;
        }
    }

    /// <summary>
    /// This method converts the ForEach and Count usages common to generic collections.
    /// </summary>
    public static bool Convert_Collection_Common(ref string file_contents, string property_name, ref int property_name_index, ref int name_end_index)
    {
        // ForEach( is renamed to forEach(; true tells the caller that a conversion happened, so it
        // can stop trying other members.
        if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "ForEach(", "forEach("))
            return true;

        // Count with zero parameters becomes size; false is returned when neither member applies.
        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "Count", "size", 0))
            return true;

        return false;
    }

    /// <summary>
    /// This method converts List instance member usages.
    /// </summary>
    public static void Convert_List(ref string file_contents, string property_name, ref int property_name_index, ref int name_end_index, 
        string java_or_sharp_generic)
    {
        // A trailing .ToList() is removed without returning, so the member after it is checked
        // against the same name_end_index: 'xs.ToList().IndexOf(a)' is then handled as
        // 'xs.IndexOf(a)'.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".ToList()", false, true))
        {
            file_contents = file_contents.Remove(name_end_index, ".ToList()".Length);
        }

        // SequenceEqual(other) becomes equals(other), and the
        // ListEqualsNotIdenticalToSequenceEqual message is shown through MessageBoxUtil.ShowError.
        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "SequenceEqual", "equals", 1))
        {
            MessageBoxUtil.ShowError(MessageText.ListEqualsNotIdenticalToSequenceEqual);
            return;
        }

        // ConvertCommonMembers gets the next try; when it reports true, the remaining list members
        // are not examined.
        if (ConvertCommonMembers(ref file_contents, property_name, ref property_name_index, ref name_end_index, java_or_sharp_generic))
            return;

        // CopyTo with one argument becomes toArray, and TrimExcess() becomes trimToSize.
        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "CopyTo", "toArray", 1))
            return;

        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "TrimExcess", "trimToSize", 0))
            return;

        // Capacity is rewritten only when Extract_Prefix_Operator succeeds and yields open_paren
        // and property_value, which Replace_Code turns into an ensureCapacity call; either way the
        // method returns.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".Capacity", false, true))
        {
            string open_paren, property_value;

            if (SearchHelper.Extract_Prefix_Operator(file_contents, "Capacity", name_end_index + 1, out open_paren, out property_value))
            {
                StringReplacers.Replace_Code(ref file_contents, "Capacity", name_end_index + 1, property_value, open_paren, "ensureCapacity");
            }

            return;
        }

        // AddRange with one argument has three outcomes, depending on what Get_Translated_Type
        // reports for the argument: a primitive array goes through a helper class, another typed
        // argument is wrapped in java.util.Arrays.asList, and an unresolved one just gets addAll.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".AddRange(", false, true))
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                {
                    string string_type, is_array, args_type;

                    if (TypeConverter.Get_Translated_Type(args, out string_type, out is_array, out args_type, false, false) && args_type.Length > 0)
                    {
                        // java.util.Arrays.asList does not spread a primitive array into elements,
                        // so primitive types are routed to the helper class for that type; if no
                        // helper class exists for it, nothing is rewritten.
                        if (TypeConverter.Is_Primitive(string_type))
                        {
                            Conversion_Helper_Classes helper_class;
                            string qualified_helper_class_name = HelperClasses.Get_Qualified_Arrays_Helper_Class_Name(string_type, out helper_class);

                            if (helper_class != Conversion_Helper_Classes.None)
                            {
                                // The whole usage, from the name through ')', becomes a static
                                // call with the list last: 'xs.AddRange(arr)' becomes 'H.N(arr,
                                // xs)', where H is the qualified helper class name and N is
                                // AddPrimitiveArrayToListMethodName.
                                file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index,
                                    qualified_helper_class_name + "." + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "("
                                    + args + ", " + property_name + ")");

                                // Records that this helper class is used by the converted code.
                                HelperClasses.Add_Helper(helper_class);

                                // The name now sits inside the helper call after the class name,
                                // so it is searched again from the old start and name_end_index
                                // follows it.
                                property_name_index = StringFunctions.Next_Index_Of_Whole_Word(file_contents, property_name, property_name_index, true);

                                name_end_index = property_name_index + property_name.Length;
                                return;
                            }
                        }
                        else
                        {
                            // Replaces from the '.' through ')', so the name itself stays:
                            // 'xs.AddRange(arr)' becomes
                            // 'xs.addAll(java.util.Arrays.asList(arr))'.
                            file_contents = StringHelper.Replace_Text(file_contents, name_end_index, 1 + close_paren_index - name_end_index, 
                                ".addAll(java.util.Arrays.asList(" + args + "))");
                        }
                    }
                    else
                    {
                        // Only the method name changes; the argument is kept as written.
                        file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".AddRange".Length, ".addAll");
                    }
                }
            }
        }

        // InsertRange(index, items) follows the same three paths as AddRange with the index passed
        // first, and it requires exactly two arguments.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".InsertRange(", false, true))
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (args.Length > 0)
                {
                    List<string> split_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false);

                    if (split_args.Count == 2)
                    {
                        string index_arg_str = split_args[0].Trim();
                        string string_args = split_args[1].Trim();

                        string string_type, is_array, args_type;

                        if (TypeConverter.Get_Translated_Type(string_args, out string_type, out is_array, out args_type, false, false) && args_type.Length > 0)
                        {
                            if (TypeConverter.Is_Primitive(string_type))
                            {
                                Conversion_Helper_Classes helper_class;
                                string qualified_helper_class_name = HelperClasses.Get_Qualified_Arrays_Helper_Class_Name(string_type, out helper_class);

                                if (helper_class != Conversion_Helper_Classes.None)
                                {
                                    // Example: 'xs.InsertRange(2, arr)' becomes 'H.N(2, arr, xs)',
                                    // reusing the AddRange helper method name with an extra
                                    // leading index.
                                    file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index,
                                        qualified_helper_class_name + "." + DotNetToJavaHelperClasses.AddPrimitiveArrayToListMethodName + "("
                                        + index_arg_str + ", " + string_args + ", " + property_name + ")");

                                    HelperClasses.Add_Helper(helper_class);

                                    property_name_index = StringFunctions.Next_Index_Of_Whole_Word(file_contents, property_name, property_name_index, true);

                                    name_end_index = property_name_index + property_name.Length;
                                    return;
                                }
                            }
                            else
                            {
                                // 'xs.InsertRange(i, arr)' becomes 'xs.addAll(i,
                                // java.util.Arrays.asList(arr))'.
                                file_contents = StringHelper.Replace_Text(file_contents, name_end_index, 1 + close_paren_index - name_end_index,
                                    ".addAll(" + index_arg_str + ", java.util.Arrays.asList(" + string_args + "))");
                            }
                        }
                        else
                        {
                            file_contents = StringHelper.Replace_Text(file_contents, name_end_index, ".InsertRange".Length, 
                                ".addAll");
                        }
                    }
                }
            }
        }

        // Sort has no early return, so later checks still run on the rewritten text; with no
        // arguments it becomes java.util.Collections.sort(xs).
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".Sort(", false, true))
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (args.Length > 0)
                {
                    // An ordinal string comparer is dropped, leaving natural ordering; any other
                    // StringComparer, or more than one argument, is reported with
                    // ListSortNotConverted and left unchanged.
                    if (args == "StringComparer.Ordinal" || args == "System.StringComparer.Ordinal")
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            "java.util.Collections.sort(" + property_name + ")");

                    else if (args.Contains("StringComparer") == false 
                    && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        // A single argument that is not a StringComparer is passed through as the
                        // comparator: 'xs.Sort(cmp)' becomes 'java.util.Collections.sort(xs,
                        // cmp)'.
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            "java.util.Collections.sort(" + property_name + ", " + args + ")");
                    }
                    else
                    {
                        MessageBoxUtil.ShowError(MessageText.ListSortNotConverted);
                    }
                }
                else
                {
                    file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index,
                        "java.util.Collections.sort(" + property_name + ")");
                }
            }
        }

        // RemoveAt(i) becomes remove(i) and Insert(i, v) becomes add(i, v);
        // Convert_Function_With_Parameters is given the expected argument counts.
        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "RemoveAt", "remove", 1))
            return;

        if (StringReplacers.Convert_Function_With_Parameters(ref file_contents, name_end_index, "Insert", "add", 2))
            return;

        // IndexOf and LastIndexOf differ from Java only in case.
        if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index , "IndexOf", "indexOf"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index , "LastIndexOf", "lastIndexOf"))
            return;

        // Reverse() has an empty argument list, so the first ')' after the name closes it:
        // 'xs.Reverse()' becomes 'java.util.Collections.reverse(xs)'.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".Reverse()", false, true))
        {
            int close_paren_index = file_contents.IndexOf(')', name_end_index);

            file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                "java.util.Collections.reverse(" + property_name + ")");
        }

        // First() and Last() match only with empty parentheses; Last() repeats the name to index
        // the final element, so 'xs.Last()' becomes 'xs.get(xs.size() - 1)'.
        if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "First()", "get(0)"))
            return;

        if (StringReplacers.Convert_Function_Simple(ref file_contents, name_end_index, "Last()", "get(" + property_name + ".size() - 1)"))
            return;

        // RemoveRange(index, count) becomes a subList view that is cleared. '.clear()' is inserted
        // after ')' before the call is replaced; because the insertion lies after the replaced
        // span, close_paren_index stays valid for the replacement.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".RemoveRange(", false, true))
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string range_args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (range_args.Length > 0)
                {
                    List<string> split_range_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(range_args, ',', false);

                    if (split_range_args.Count == 2)
                    {
                        file_contents = file_contents.Insert(1 + close_paren_index, ".clear()");

                        string index_arg = split_range_args[0].Trim();
                        string count_arg = split_range_args[1].Trim();

                        string subList_end_index;
                        bool is_literal;

                        // Java_End_Index_From_Count turns the index and count into the end index
                        // that subList expects, which is exclusive in Java; the replacement
                        // happens only for a non-null result.
                        if ((subList_end_index = ConversionTables.Java_End_Index_From_Count(index_arg, count_arg, out is_literal)) != null)
                        {
                            // Example: 'xs.RemoveRange(i, n)' ends up as 'xs.subList(i,
                            // E).clear()', where E is the returned end expression.
                            file_contents = StringHelper.Replace_Text(file_contents, name_end_index, 1 + close_paren_index - name_end_index, 
                                ".subList(" + index_arg + ", " + subList_end_index + ")");
                        }
                    }
                }
            }

            return;
        }

        // GetRange returns a new list in C#, while subList is a view, so the view is copied into a
        // new ArrayList wrapped around the expression.
        if (name_end_index < file_contents.Length && StringFunctions.Starts_With_At(file_contents, name_end_index, ".GetRange(", false, true))
        {
            int open_paren_index = file_contents.IndexOf('(', name_end_index);
            int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

            if (close_paren_index > -1)
            {
                string range_args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                if (range_args.Length > 0)
                {
                    List<string> split_range_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(range_args, ',', false);

                    if (split_range_args.Count == 2)
                    {
                        string index_arg = split_range_args[0].Trim();
                        string count_arg = split_range_args[1].Trim();

                        string subList_end_index;
                        bool is_literal;

                        if ((subList_end_index = ConversionTables.Java_End_Index_From_Count(index_arg, count_arg, out is_literal)) != null)
                        {
                            // The replacement ends with two ')': one for subList and one closing
                            // the 'new ArrayList(' inserted before the name next; replacing the
                            // later span first keeps property_name_index valid for that insertion.
                            file_contents = StringHelper.Replace_Text(file_contents, name_end_index, 1 + close_paren_index - name_end_index, 
                                ".subList(" + index_arg + ", " + subList_end_index + "))");

                            // With GenericTypeInference the diamond form is used; otherwise
                            // java_or_sharp_generic from the caller supplies the type arguments.
                            // Example: 'xs.GetRange(0, k)' becomes 'new ArrayList<>(xs.subList(0,
                            // E))'.
                            string use_Array_List_File_Value = Options.SharedConversionOptions.GenericTypeInference ? "new ArrayList<>(" : "new ArrayList" + java_or_sharp_generic + "(";

                            file_contents = file_contents.Insert(property_name_index, use_Array_List_File_Value);

                            // Both indexes shift right by the length of the inserted prefix, so
                            // they still point at the name and just past it.
                            property_name_index = property_name_index + use_Array_List_File_Value.Length;
                            name_end_index = name_end_index + use_Array_List_File_Value.Length;
                        }
                    }
                }
            }

            return;
        }

        // Predicate-based members are converted only when ConvertGenericListMethodsUsingPredicates
        // is on; each becomes a static call on the package-qualified list helper class, with the
        // list as first argument and the original arguments after it, and records that helper
        // class.
        if (name_end_index < file_contents.Length && Options.CSharpToJavaOptions.ConvertGenericListMethodsUsingPredicates)
        {
            // The patterns include '(' so that .Find( cannot match .FindAll(, .FindIndex(,
            // .FindLast( or .FindLastIndex(, which lets the else-if chain stay in this order.
            if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".Exists(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        // The span from the name through ')' is replaced: 'xs.Exists(p)' becomes
                        // 'L.exists(xs, p)', where L is ListHelperClassNamePackageQualified.
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".exists(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".Find(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".find(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".FindAll(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".findAll(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".FindIndex(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    // FindIndex accepts one to three arguments and passes them unchanged after the
                    // list, so 'xs.FindIndex(2, p)' becomes 'L.findIndex(xs, 2, p)'.
                    if (args.Length > 0)
                    {
                        List<string> split_find_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false);

                        if (split_find_args.Count == 1 || split_find_args.Count == 2 || split_find_args.Count == 3)
                        {
                            file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                                DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".findIndex(" + property_name + ", " + args + ")");

                            HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                        }
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".FindLast(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".findLast(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".FindLastIndex(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0)
                    {
                        List<string> split_find_args = StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false);

                        // FindLastIndex takes the same one-to-three argument forms as FindIndex.
                        if (split_find_args.Count == 1 || split_find_args.Count == 2 || split_find_args.Count == 3)
                        {
                            file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                                DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".findLastIndex(" + property_name + ", " + args + ")");

                            HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                        }
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".RemoveAll(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        // RemoveAll(p) becomes L.removeAll(xs, p); as with the other predicate
                        // members, an unmatched parenthesis or a wrong argument count leaves the
                        // text unchanged.
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".removeAll(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
            else if (StringFunctions.Starts_With_At(file_contents, name_end_index, ".TrueForAll(", false, true))
            {
                int open_paren_index = file_contents.IndexOf('(', name_end_index);
                int close_paren_index = BracketHelper.Matching_Close_Paren(file_contents, open_paren_index);

                if (close_paren_index > -1)
                {
                    string args = BracketHelper.Get_Text_Between(file_contents, open_paren_index, close_paren_index);

                    if (args.Length > 0 && StringFunctions.Get_Arguments_Split_At_Outer_Delimiter(args, ',', false).Count == 1)
                    {
                        // TrueForAll(p) becomes L.trueForAll(xs, p).
                        file_contents = StringHelper.Replace_Text(file_contents, property_name_index, 1 + close_paren_index - property_name_index, 
                            DotNetToJavaHelperClasses.ListHelperClassNamePackageQualified + ".trueForAll(" + property_name + ", " + args + ")");

                        HelperClasses.Add_Helper(Conversion_Helper_Classes.ListHelper);
                    }
                }
            }
        }
    }
}
