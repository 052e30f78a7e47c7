/// <summary>
/// Converts one C# field declaration or local variable statement into Java, working on the
/// statement text. ConvertFieldLine and ConvertLocalVariableStatement first rewrite keywords such
/// as const, readonly and new in place. Both then call GetTypeAndNames to split the statement into
/// type, type arguments, array brackets and declared names, and to choose a Java type. Each name is
/// then registered with the shared FieldRegistry singleton, the C# type is swapped for the Java
/// type, and the text after the first '=' is rewritten as an initializer. When GetTypeAndNames
/// returns false, because the text is not a declaration or AppCore.IsCancelled is set, the caller
/// keeps only its earlier keyword rewrites.
/// </summary>
internal static class FieldStatementConversion
{
    /// <summary>
    /// Parses a declaration into its parts and returns true only when a type is found and every
    /// comma-separated declarator starts with an identifier. removeModifier chooses field parsing
    /// (true) or local parsing (false). lines and lineIndex are passed on so field type detection
    /// can look at the surrounding code.
    /// </summary>
    public static bool GetTypeAndNames(string statement, bool removeModifier, System.Collections.Generic.List<string> lines, int lineIndex, out string dataType, out string javaType, out string arrayBrackets, out System.Collections.Generic.List<string> names, out string typeArguments, out bool isVar, out FieldType fieldType)
    {
        // Every out value gets an empty default first, so each early return of false still leaves
        // all of them assigned.
        dataType = "";
        javaType = "";
        arrayBrackets = "";
        names = new System.Collections.Generic.List<string>();
        typeArguments = "";
        isVar = false;
        fieldType = FieldType.None;
        // Trimming puts the first word at index 0, which both modifier loops rely on.
        statement = statement.Trim();
        int indexSpace;
        // Fields strip every leading access, static, final, volatile and transient word; locals
        // strip only final, which the const rewrite may have produced. Stripping stops at the
        // first word that is not a modifier, which must be the type.
        if (removeModifier)
        {
            // The loop ends when no space remains outside literals, so a single-word statement is
            // never stripped.
            while ((indexSpace = StringHelperClass.IndexOfOutsideLiterals(statement, ' ', 0)) > -1)
            {
                if (AppCore.IsCancelled)
                {
                    return false;
                }
                string word = statement.Substring(0, indexSpace);
                bool isModifier = false;
                // A word containing '<' is taken as a generic type, not a modifier. For example,
                // "Dictionary<int, string> d" first splits at "Dictionary<int," and stops there.
                if (word.IndexOf('<') == -1)
                {
                    if (word == PreferredModifierOrder.PublicKeyword || word == PreferredModifierOrder.PrivateKeyword || word == PreferredModifierOrder.ProtectedKeyword || word == PreferredModifierOrder.InternalKeyword || word == PreferredModifierOrder.FinalKeyword || word == PreferredModifierOrder.StaticKeyword || word == "volatile" || word == "transient")
                    {
                        isModifier = true;
                    }
                }
                if (isModifier)
                {
                    // Dropping the word plus one character assumes exactly one space between the
                    // modifier and the next word.
                    statement = statement.Substring(word.Length + 1);
                    continue;
                }
                break;
            }
        }
        else
        {
            while ((indexSpace = StringHelperClass.IndexOfOutsideLiterals(statement, ' ', 0)) > -1)
            {
                if (AppCore.IsCancelled)
                {
                    return false;
                }
                string word = statement.Substring(0, indexSpace);
                bool isModifier = false;
                if (word == PreferredModifierOrder.FinalKeyword)
                {
                    isModifier = true;
                }
                if (isModifier)
                {
                    statement = statement.Substring(word.Length + 1);
                    continue;
                }
                break;
            }
        }
        // An empty type means the text does not begin like a declaration, so it is rejected.
        dataType = IdentifierHelperClass.ExtractDataType(statement, 0);
        if (dataType.Length == 0)
        {
            return false;
        }
        // rest holds everything after the type name: type arguments, brackets, declarators and
        // initializers.
        string rest = statement.Substring(dataType.Length);
        if (StringHelperClass.StartsWithInstance(rest, 0, '<', true))
        {
            int indexAngle = StringHelperClass.IndexOfOutsideLiterals(rest, '<', 0);
            if (indexAngle > -1)
            {
                // The generic span is measured by its matching '>', so nested arguments such as
                // "<List<int>>" are kept whole in typeArguments.
                int end = BracketHelperClass.EndOfGenericArgument(rest, indexAngle);
                typeArguments = "<" + BracketHelperClass.ContentsBetween(rest, indexAngle, end) + ">";
                // A member access after the closing '>' is folded into typeArguments. For example,
                // "<K,V>" followed by ".Inner" gives "<K,V>.Inner". The later span is removed
                // first so that indexAngle stays valid for the removal below.
                if (rest.Length > end + 1 && rest[end + 1] == '.')
                {
                    string memberAccess = OperatorHelperClass.ExtractOperand(rest, end + 1, OperatorSet.UnaryOps);
                    typeArguments = typeArguments + "." + memberAccess;
                    rest = rest.Remove(end + 1, memberAccess.Length + 1);
                }
                rest = rest.Remove(indexAngle, 1 + end - indexAngle);
            }
            else
            {
                typeArguments = "";
            }
        }
        // Array brackets directly after the type are kept in arrayBrackets. Without brackets, rest
        // must start with a space; text such as "Foo.Bar()" or "x(1)" is rejected here.
        if (StringHelperClass.StartsWithInstance(rest, 0, '[', true))
        {
            int indexBracket = rest.IndexOf('[');
            int endBracket = BracketHelperClass.EndOfSquareBrackets(rest, indexBracket);
            if (endBracket > -1)
            {
                arrayBrackets = rest.Substring(indexBracket, 1 + endBracket - indexBracket);
                rest = rest.Substring(endBracket + 1);
            }
        }
        else if (!rest.StartsWith(' '))
        {
            return false;
        }
        // var is recognized only for locals. On a field path, "var" goes through TypeNames.ToJava
        // like any other type.
        if (!removeModifier && dataType == "var")
        {
            isVar = true;
        }
        else
        {
            javaType = TypeNames.ToJava(dataType, typeArguments);
        }
        System.Collections.Generic.List<string> declarations;
        if (isVar)
        {
            // A var declaration is not split on commas, so its whole remainder is one declarator.
            declarations = new System.Collections.Generic.List<string> { rest };
        }
        else
        {
            // The remainder is split into declarators, e.g. " a = 1, b = 2;" into " a = 1" and " b
            // = 2;".
            declarations = StringHelperClass.SplitCS(rest, ',', false);
        }
        for (int i = 0; i < declarations.Count; i++)
        {
            string declaration = declarations[i].Trim();
            // Names found before a failing declarator stay in the list even though the call
            // returns false.
            string name = IdentifierHelperClass.ExtractIdentifier(declaration, 0);
            if (name.Length == 0)
            {
                return false;
            }
            names.Add(name);
            if (isVar)
            {
                // For var, the real type is taken from an object creation on the right, as in "var
                // x = new Foo<T>()", or from an element access, as in "var x = list[0]"; without
                // one, the Java type stays "var".
                string declarationRest = declaration.Trim().Substring(name.Length);
                if (StringHelperClass.StartsWithInstance(declarationRest, 0, '=', true))
                {
                    int indexEquals = declarationRest.IndexOf('=');
                    string initializer = declarationRest.Substring(indexEquals + 1).TrimStart().TrimEnd(';');
                    // An object creation is tried first and an element access second. The out
                    // values of whichever succeeds replace the type, type arguments and brackets.
                    if (ExpressionsHelperClass.TryExtractObjectCreation(initializer, out string type, out string typeArgs, out string arrayInit, false, true) || VariableMapping.TryGetElementType(initializer, out type, out typeArgs, out arrayInit))
                    {
                        dataType = type;
                        javaType = TypeNames.ToJava(type, typeArgs);
                        typeArguments = typeArgs;
                        arrayBrackets = arrayInit;
                        // Only a type that TypeNames.ToJava left unchanged is inspected by
                        // DetectFieldType, and a result other than None picks the Java type.
                        if (javaType == dataType)
                        {
                            fieldType = FieldTypeHelperClass.DetectFieldType(dataType, name, lines, lineIndex);
                            if (fieldType != FieldType.None)
                            {
                                javaType = FieldTypeHelperClass.DataTypeForFieldType(fieldType);
                            }
                        }
                    }
                    else
                    {
                        // An initializer that is neither an object creation nor an element access
                        // leaves the Java type as "var".
                        javaType = "var";
                    }
                }
                else
                {
                    javaType = "var";
                }
            }
            else if (javaType == dataType)
            {
                fieldType = FieldTypeHelperClass.DetectFieldType(dataType, name, lines, lineIndex);
                if (fieldType != FieldType.None)
                {
                    javaType = FieldTypeHelperClass.DataTypeForFieldType(fieldType);
                }
            }
        }
        return true;
    }
    /// <summary>
    /// Rewrites a local declaration in place. indentSize is stored with each registered variable,
    /// and lines and lineIndex give context for field type detection and dispose handling.
    /// </summary>
    public static void ConvertLocalVariableStatement(ref string statement, System.Collections.Generic.List<string> lines, int lineIndex, int indentSize)
    {
        bool hasConstKeyword;
        // The trailing space in "const " avoids matching a word that only starts with const.
        int indexConst3 = StringHelperClass.FindInstanceOf(statement, PreferredModifierOrder.ConstKeyword + " ", 0, true);
        if (indexConst3 > -1)
        {
            hasConstKeyword = true;
            // "const int X = 1;" becomes "final int X = 1;", and GetTypeAndNames then strips that
            // final as a modifier.
            statement = ReplacementHelperClass.ReplaceAt(statement, indexConst3, PreferredModifierOrder.ConstKeyword.Length, PreferredModifierOrder.FinalKeyword);
        }
        else
        {
            hasConstKeyword = false;
        }
        string dataType;
        string javaType;
        string arrayBrackets;
        System.Collections.Generic.List<string> names;
        string typeArguments;
        bool isVar;
        FieldType fieldType;
        if (FieldStatementConversion.GetTypeAndNames(statement, false, lines, lineIndex, out dataType, out javaType, out arrayBrackets, out names, out typeArguments, out isVar, out fieldType))
        {
            if (dataType == "dynamic")
            {
                ConversionConcern.Add(Concern.DynamicKeyword);
            }
            // A lambda-typed local with no '=' anywhere gets a default value appended, e.g.
            // "Func<int> f;" becomes "Func<int> f = <default>;". Const locals and arrays are
            // skipped.
            if (!hasConstKeyword && statement.IndexOf('=') == -1 && arrayBrackets.Length == 0 && DataTypeHelperClass.IsLambdaType(javaType))
            {
                statement = statement.TrimEnd(';') + " = " + ValueHelperClass.DefaultValueForType(javaType, typeArguments, false) + ";";
            }
            for (int i = 0; i < names.Count; i++)
            {
                // Every declared name is registered. The const flag and the detected field type go
                // to each name.
                LocalVariableInfo variable = FieldRegistry.Instance.RegisterLocalVariable(names[i], typeArguments, arrayBrackets, false, dataType, hasConstKeyword, indentSize, fieldType);
                // A dispose statement is added only when the statement declares a single
                // FileReader variable.
                if (names.Count == 1 && fieldType == FieldType.FileReader)
                {
                    variable.Disposal.AddCorrespondingDisposeStatement(statement, names[0], lines, lineIndex);
                }
            }
            if (!isVar)
            {
                // The type is replaced everywhere as a whole word. The next two calls put back the
                // C# name where it was really a variable name equal to the type, or the first word
                // after a closing '>' in a generic list, so those are not renamed. Stream
                // constructors are converted first, while they still carry their .NET names.
                JavaStreamConversion.ConvertStreamConstructors(ref statement);
                statement = StringHelperClass.ReplaceWholeWord(statement, dataType, javaType, false, true);
                statement = StringHelperClass.ReplaceWholeWord(statement, javaType + " " + javaType, javaType + " " + dataType, false, true);
                statement = StringHelperClass.ReplaceWholeWord(statement, "> " + javaType, "> " + dataType, false, true);
                // The decimal suffix is applied only when the statement has an initializer.
                if (statement.IndexOf('=') > -1)
                {
                    ValueHelperClass.AppendDecimalSuffixToNumberIfNeeded(ref statement, typeArguments);
                }
            }
            // The '=' position is read again, because the type replacements above may have changed
            // the text length.
            int indexEquals2 = statement.IndexOf('=');
            if (indexEquals2 > -1)
            {
                string initializerValue = statement.Substring(indexEquals2 + 1).TrimStart().TrimEnd(';', ' ');
                // The original length is saved before ConvertInitializer rewrites
                // initializerValue, so ReplaceAt removes exactly the old text.
                int initializerLength = initializerValue.Length;
                int indexInitializer = ReplacementHelperClass.FindInitializerNotInsideCurlyBracesAtCharacterIndex(statement, initializerValue, 1 + indexEquals2);
                if (InitializerConversion.ConvertInitializer(ref initializerValue, javaType, typeArguments, arrayBrackets))
                {
                    statement = ReplacementHelperClass.ReplaceAt(statement, indexInitializer, initializerLength, initializerValue);
                }
                // A var local keeps var, so its type arguments are only those of the creation.
                if (!isVar)
                {
                    CSharpToJavaLogic.JavaConversionRules.ApplyDiamondOperator(ref statement, typeArguments);
                }
                // The brace search starts after the '=' found earlier. The replacement lies after
                // that point, so the index is still valid.
                if (arrayBrackets.Length > 0 && initializerValue.StartsWith('{'))
                {
                    int indexCurly = statement.IndexOf('{', 1 + indexEquals2);
                    // endCurly is passed by reference so the collection conversion can report
                    // where the rewritten braces end.
                    int endCurly = BracketHelperClass.EndOfContainedValue(statement, indexCurly);
                    InitializerConversion.ConvertCollectionInitializer(ref statement, javaType, CollectionType.ArrayType, indexCurly, ref endCurly);
                }
            }
        }
    }
    /// <summary>
    /// Rewrites one field line in place. With isDeclaration true, the field's names are registered;
    /// otherwise existing registry entries are re-marked. A transient keyword is added only for a
    /// non-serialized field when isDeclaration is false.
    /// </summary>
    public static void ConvertFieldLine(ref string line, bool isDeclaration, System.Collections.Generic.List<string> lines, int lineIndex, FieldOptions fieldOptions)
    {
        // The enclosing type name is read first, because RegisterField records each field under
        // it.
        string currentTypeName = TypeContext.Instance.CurrentTypeName();
        InitializerConversion.RemoveLeadingSpaces(ref line);
        // With no explicit modifier, the field is recorded as private. The line text changes only
        // if transient is added.
        string modifier = ModifierHelperClass.ModifierBeforeMemberDeclaration(line);
        if (modifier.Length == 0)
        {
            modifier = PreferredModifierOrder.PrivateKeyword;
            if (fieldOptions.IsNonSerialized && !isDeclaration)
            {
                // transient goes after any leading whitespace, ahead of the first word.
                line = StringHelperClass.LeadingWhitespace(line) + "transient " + line.TrimStart();
            }
        }
        else if (fieldOptions.IsNonSerialized && !isDeclaration)
        {
            // transient is placed right after the modifier, so "public int x;" becomes "public
            // transient int x;".
            line = StringHelperClass.ReplaceWholeWord(line, modifier, modifier + " transient", false, true);
        }
        FieldKeywordsHelperClass.ReplaceCSharpKeywords(ref line, false, true);
        bool hasConstKeyword;
        // "const int Max = 5;" becomes "static final int Max = 5;". This happens before isStatic
        // is computed, so const fields count as static.
        int indexConst = StringHelperClass.FindInstanceOf(line, PreferredModifierOrder.ConstKeyword, 0, true);
        if (indexConst > -1)
        {
            hasConstKeyword = true;
            line = ReplacementHelperClass.ReplaceAt(line, indexConst, PreferredModifierOrder.ConstKeyword.Length, PreferredModifierOrder.StaticKeyword + " " + PreferredModifierOrder.FinalKeyword);
        }
        else
        {
            hasConstKeyword = false;
        }
        bool hasReadonlyKeyword;
        int indexReadonly = StringHelperClass.FindInstanceOf(line, PreferredModifierOrder.ReadonlyKeyword, 0, true);
        if (indexReadonly > -1)
        {
            hasReadonlyKeyword = true;
            // readonly becomes final, and GetTypeAndNames strips it as a modifier.
            line = ReplacementHelperClass.ReplaceAt(line, indexReadonly, PreferredModifierOrder.ReadonlyKeyword.Length, PreferredModifierOrder.FinalKeyword);
        }
        else
        {
            hasReadonlyKeyword = false;
        }
        bool isShadows = false;
        int indexNew = StringHelperClass.FindInstanceOf(line, PreferredModifierOrder.NewModifier, 0, true);
        if (indexNew > -1)
        {
            // new counts as the hiding modifier only if it does not follow '=' or return and is
            // not inside braces or parentheses. This leaves "x = new Foo()" and "return new Foo()"
            // untouched.
            if (indexNew == 0 || !StringHelperClass.EndsWith(line, indexNew - 1, "=", true, false))
            {
                if (indexNew <= 0 || !StringHelperClass.EndsWith(line, indexNew - 1, PreferredModifierOrder.ReturnKeyword, true, true))
                {
                    if (!BracketHelperClass.IsWithinBrackets(line, indexNew, BracketType.Curly) && !BracketHelperClass.IsWithinBrackets(line, indexNew, BracketType.Round))
                    {
                        isShadows = true;
                        ConversionConcern.Add(Concern.NoEquivalentToShadows);
                        line = StringHelperClass.ReplaceWholeWord(line, PreferredModifierOrder.NewModifier + " ", "", false, true);
                    }
                }
            }
        }
        // Static is checked after the const rewrite, so "static final" from a const is included.
        bool isStatic = StringHelperClass.FindInstanceOf(line, PreferredModifierOrder.StaticKeyword, 0, true) > -1;
        string dataType;
        string javaType;
        string arrayBrackets;
        System.Collections.Generic.List<string> names;
        string typeArguments;
        bool isVar;
        FieldType fieldType;
        if (FieldStatementConversion.GetTypeAndNames(line, true, lines, lineIndex, out dataType, out javaType, out arrayBrackets, out names, out typeArguments, out isVar, out fieldType))
        {
            if (dataType == "dynamic")
            {
                ConversionConcern.Add(Concern.DynamicKeyword);
            }
            // A field with no initializer that is not const, readonly or an array gets one. Lambda
            // types get a default value, and enum types get the first constant.
            if (!hasConstKeyword && !hasReadonlyKeyword && line.IndexOf('=') == -1 && arrayBrackets.Length == 0)
            {
                if (DataTypeHelperClass.IsLambdaType(javaType))
                {
                    line = line.TrimEnd(';') + " = " + ValueHelperClass.DefaultValueForType(javaType, typeArguments, false) + ";";
                }
                else
                {
                    string enumType;
                    if (DataTypeHelperClass.IsEnumType(dataType, out enumType))
                    {
                        // When the Java type text equals the first declared name, the enum type
                        // reported by IsEnumType is written instead of javaType.
                        if (javaType == names[0])
                        {
                            line = line.TrimEnd(';') + " = " + enumType + ".values()[0];";
                        }
                        else
                        {
                            line = line.TrimEnd(';') + " = " + javaType + ".values()[0];";
                        }
                    }
                }
            }
            for (int i = 0; i < names.Count; i++)
            {
                if (isDeclaration)
                {
                    // The protected flag is set only when the modifier text is exactly
                    // "protected".
                    FieldRegistry.Instance.RegisterField(names[i], currentTypeName, modifier, typeArguments, isStatic, isShadows, arrayBrackets, modifier == "protected", dataType, hasConstKeyword, fieldType);
                    if (isStatic)
                    {
                        // Static fields are also entered in the current member type map when one
                        // exists. They are entered with their array flag and whether they are
                        // private.
                        MemberTypeMap memberTypes = FieldRegistry.Instance.CurrentMemberTypes;
                        if (memberTypes != null)
                        {
                            memberTypes.SetMemberTypeOfName(names[i], (arrayBrackets.Length > 0), MemberSource.UserCode, modifier == PreferredModifierOrder.PrivateKeyword);
                        }
                    }
                }
                else
                {
                    string existingModifier;
                    FieldUsage existingUsage;
                    // On a line that is not a declaration, only names already registered with a
                    // usage other than None are marked again.
                    if (FieldRegistry.Instance.TryGetField(names[i], out existingModifier, out existingUsage) && existingUsage != FieldUsage.None)
                    {
                        FieldRegistry.Instance.MarkFieldUsage(names[i], existingUsage);
                    }
                }
            }
            if (isVar)
            {
                // A field declared with var has var replaced by the full Java type with its type
                // arguments and brackets.
                line = StringHelperClass.ReplaceWholeWord(line, "var", javaType + typeArguments + arrayBrackets, true, true);
            }
            else
            {
                // This is the same three-step type swap used for locals, here without stream
                // constructor conversion.
                line = StringHelperClass.ReplaceWholeWord(line, dataType, javaType, false, true);
                line = StringHelperClass.ReplaceWholeWord(line, javaType + " " + javaType, javaType + " " + dataType, false, true);
                line = StringHelperClass.ReplaceWholeWord(line, "> " + javaType, "> " + dataType, false, true);
                if (line.IndexOf('=') > -1)
                {
                    ValueHelperClass.AppendDecimalSuffixToNumberIfNeeded(ref line, typeArguments);
                }
            }
            // The initializer is handled as for locals, except that the diamond operator is always
            // applied here.
            int indexEquals = line.IndexOf('=');
            if (indexEquals > -1)
            {
                string initializerValue = line.Substring(indexEquals + 1).TrimStart().TrimEnd(';', ' ');
                int initializerLength = initializerValue.Length;
                int indexInitializer = ReplacementHelperClass.FindInitializerNotInsideCurlyBracesAtCharacterIndex(line, initializerValue, 1 + indexEquals);
                if (InitializerConversion.ConvertInitializer(ref initializerValue, javaType, typeArguments, arrayBrackets))
                {
                    line = ReplacementHelperClass.ReplaceAt(line, indexInitializer, initializerLength, initializerValue);
                }
                CSharpToJavaLogic.JavaConversionRules.ApplyDiamondOperator(ref line, typeArguments);
                if (arrayBrackets.Length > 0 && initializerValue.StartsWith('{'))
                {
                    int indexCurly = line.IndexOf('{', 1 + indexEquals);
                    int endCurly = BracketHelperClass.EndOfContainedValue(line, indexCurly);
                    InitializerConversion.ConvertCollectionInitializer(ref line, javaType, CollectionType.ArrayType, indexCurly, ref endCurly);
                }
            }
        }
    }
}
