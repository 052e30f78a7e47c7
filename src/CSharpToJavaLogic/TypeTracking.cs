/*
 * Tracks the declared types of variables and classes while C# source text is rewritten as Java,
 * and uses each variable's type to rewrite the expressions assigned to or compared with it.
 * TrackedVariable stores a variable's type text and rebuilds a VariableTypeInfo whenever that text
 * changes. VariableTypeInfo sorts the type into flags once, in its constructor.
 * AdjustAssignedExpression finds an operand next to a variable name in a line, and
 * AdjustExpression rewrites it from those flags. ClassContextTracker keeps a stack of per-class
 * contexts behind one replaceable static Instance. Results depend on shared state:
 * SymbolTable.Current, LibraryTypeIndex.Current, DeclarationPrePass.IsRunning and the conversion
 * options.
 */
namespace CSharpToJavaLogic;

/// <summary>
/// Read-only classification of one declared type, built from its name, its type-argument text and
/// its array suffix. The collection tests form an else-if chain, so at most one of the ArrayList,
/// HashMap, Iterable and Span flags is set, and each read-only flag is set together with its base
/// flag.
/// </summary>
internal sealed class VariableTypeInfo
{
    private readonly string _typeName;
    private readonly string _arrayTrail;
    private readonly string _typeArguments;
    /// <summary>
    /// Also true for the read-only variant and for java.util.List, so every ArrayList path in
    /// AdjustExpression covers all three names.
    /// </summary>
    private readonly bool _isArrayList; // ArrayList
    private readonly bool _isReadOnlyArrayList; // ArrayList_readonly
    private readonly bool _isHashMap; // HashMap
    private readonly bool _isReadOnlyHashMap; // HashMap_readonly
    private readonly bool _isIterable; // Iterable
    private readonly bool _isSpan; // Span
    /// <summary>
    /// Set only when the array suffix is non-empty; otherwise it stays 0.
    /// </summary>
    private readonly int _arrayDimensions; // arrayDimensions
    private readonly bool _isEnumType; // enumType
    /// <summary>
    /// Meaningful only when _isEnumType was computed; it is passed to CastLargeUnsignedLiteral
    /// later.
    /// </summary>
    private readonly UnsignedKind _enumTypeRemappingStyle; // enumTypeRemappingStyle
    /// <summary>
    /// Filled from the symbol table. _resolvedExternalType is looked up only when this is null, so
    /// at most one of the two is non-null.
    /// </summary>
    private readonly DelegateSymbol _externalType; // externalType
    private readonly DelegateSymbol _resolvedExternalType; // resolvedExternalType
    /// <summary>
    /// True when a nullable wrapper's argument maps to a primitive kind; it lets the Optional
    /// conversion skip primitives when wrapper-type conversion is enabled.
    /// </summary>
    private readonly bool _nullableHelper; // nullableHelper
    private readonly bool _isNullableType;

    /// <summary>
    /// PrimitiveKind.None for arrays and generic types; for a recognised nullable wrapper it
    /// becomes the kind of the wrapped argument.
    /// </summary>
    public PrimitiveKind BasicType { get; }
    /// <summary>
    /// Can be true only for non-array types with no primitive kind that match none of the
    /// collection names.
    /// </summary>
    public bool HasExternalType { get; }

    public VariableTypeInfo(string typeName, string typeArguments, string arrayTrail)
    {
        _typeName = typeName;
        _typeArguments = typeArguments;
        _arrayTrail = arrayTrail;

        // Any array suffix or generic syntax rules out a single primitive name. For example "int"
        // with suffix "[]" gets None, and the suffix check keeps element kinds out of array
        // handling.
        if (_arrayTrail.Length > 0 || _typeArguments.Length > 0 || _typeName.EndsWith('>') || _typeName.EndsWith(']'))
        {
            BasicType = PrimitiveKind.None; // not required
        }
        else
        {
            BasicType = Copyright_LorriVik_g2286.GetTypeKind(_typeName);
        }

        // The nullable test runs only on generic, non-array text, so a bare name such as "int"
        // never counts as nullable.
        if (_arrayTrail.Length == 0 && BasicType == PrimitiveKind.None && _typeArguments.Length > 0)
        {
            _isNullableType = Copyright_LorriVik_g2286.IsNullableTypeName(_typeName);
        }

        if (_isNullableType)
        {
            // The first type argument is checked for a primitive kind. On a match, the variable is
            // then treated as that primitive, and clearing the argument text keeps every
            // type-argument test below from matching.
            string t = GenericArgumentText.GetFirstArgument(_typeArguments);
            BasicType = Copyright_LorriVik_g2286.GetTypeKind(t);
            if (BasicType != PrimitiveKind.None)
            {
                _typeName = t;
                _typeArguments = "";
                _nullableHelper = ConversionRules.IsPrimitiveType(BasicType);
            }
        }

        // Non-array types go to the collection, external or enum checks; array types only get
        // their dimension count.
        if (_arrayTrail.Length == 0)
        {
            if (BasicType == PrimitiveKind.None)
            {
                // Every collection test needs type arguments, so a bare name such as
                // java.util.ArrayList with no arguments falls through to the external-type lookup.
                if (_typeArguments.Length > 0 && _typeName == "java.util.ArrayList_readonly")
                {
                    _isReadOnlyArrayList = true;
                    _isArrayList = true;
                }
                else if (_typeArguments.Length > 0 && _typeName == "java.util.HashMap_readonly")
                {
                    _isReadOnlyHashMap = true;
                    _isHashMap = true;
                }
                else if (_typeArguments.Length > 0 && (_typeName == "java.util.ArrayList" || _typeName == "java.util.List"))
                {
                    _isArrayList = true;
                }
                else if (_typeArguments.Length > 0 && _typeName == "java.util.HashMap")
                {
                    _isHashMap = true;
                }
                else if (_typeArguments.Length > 0 && (_typeName == "System.Collections.Generic.IEnumerable" || _typeName == "IEnumerable" || _typeName == "java.lang.Iterable"))
                {
                    _isIterable = true;
                }
                else if (_typeArguments.Length > 0 && (_typeName == "System.Span" || _typeName == "Span"))
                {
                    _isSpan = true;
                }
                else
                {
                    // The argument count is passed to both lookups, so generic types with the same
                    // name but different arity resolve separately.
                    int numTypeArgs = _typeArguments.Length > 0 ? GenericArgumentText.CountTypeArguments(_typeArguments) : 0;

                    // During the declaration pre-pass the symbol table is not consulted, so only
                    // the library-index lookup can set HasExternalType.
                    if (!DeclarationPrePass.IsRunning)
                    {
                        _externalType = SymbolTable.Current.LookupDelegate(_typeName, numTypeArgs);
                    }

                    // The first lookup takes precedence. The second is only tried when the first
                    // returns null or is skipped by the DeclarationPrePass.IsRunning guard.
                    if (_externalType != null)
                    {
                        HasExternalType = true;
                    }
                    else
                    {
                        _resolvedExternalType = LibraryTypeIndex.Current.FindDelegateShape(_typeName, numTypeArgs);
                        HasExternalType = _resolvedExternalType != null;
                    }
                }
            }
            else
            {
                // The out value is only kept for kinds that this call reports as enum-like.
                _isEnumType = ConversionRules.Copyright_LorriVik_g1486(BasicType, out _enumTypeRemappingStyle);
            }
        }
        else
        {
            _arrayDimensions = CodeTextSearch.Copyright_LorriVik_g2261(_arrayTrail, '[');
        }
    }

    /// <summary>
    /// Rewrites an expression in place for assignment to this type and returns true if it changed.
    /// The steps up to the external-type branch return as soon as one applies. The later steps all
    /// add to modified2, so several of them can apply to the same expression. isConditionalContext
    /// turns off Optional wrapping, enum literal casts and the narrowing field casts, and
    /// addCastHints turns on the literal cast hints and unsigned masking.
    /// </summary>
    public bool AdjustExpression(ref string expression, string typeArgumentsOverride, bool addCastHints, bool isConditionalContext)
    {
        // A conditional expression has each result operand adjusted by recursion. If either
        // changes, the whole expression is returned at once and no later step sees it.
        if (AdjustSubExpressions(ref expression, typeArgumentsOverride, addCastHints))
        {
            return true;
        }

        if (expression == NullPatternSyntax.NewKeyword + "()")
        {
            // Target-typed construction gets the full type. For example, name Foo with arguments
            // <Bar> and no suffix gives the keyword followed by " Foo<Bar>()".
            expression = NullPatternSyntax.NewKeyword + " " + _typeName + _typeArguments + _arrayTrail + "()";
            return true;
        }

        // Bracketed collection literals become Java constructions that depend on the target's
        // collection kind.
        if (expression.StartsWith('[') && expression.EndsWith(']'))
        {
            if (_isArrayList) // ArrayList or ArrayList_readonly
            {
                string typeArgs = GenericArgumentText.GetBoxedArguments(_typeArguments);

                if (expression == "[]")
                {
                    expression = "new java.util.ArrayList<" + typeArgs + ">()";
                }
                else
                {
                    // For example, "[1, 2]" with argument "<int>" becomes "new
                    // java.util.ArrayList<" plus the boxed argument text plus ">() { 1, 2 }". The
                    // read-only variant gets no unmodifiable wrapper in this branch.
                    expression = "new java.util.ArrayList<" + typeArgs + ">() { " + BracketMatcher.GetInnerText(expression, 0) + " }";
                }
                return true;
            }

            // Only the empty literal is rewritten for maps. A non-empty map literal skips the
            // Iterable and array branches, because they are in the same else-if chain, and goes on
            // to the later steps.
            if (_isHashMap) // HashMap or HashMap_readonly
            {
                if (expression == "[]")
                {
                    expression = "new HashMap" + _typeArguments + "()";

                    if (_isReadOnlyHashMap) // HashMap_readonly
                    {
                        expression = "Collections.unmodifiableMap(" + expression + ")";
                    }
                    return true;
                }
            }
            else if (_isIterable || _isSpan) // Iterable or Span
            {
                string typeArgs = GenericArgumentText.GetBoxedArguments(_typeArguments);
                // Iterable and Span targets get an array creation of the boxed element type around
                // the literal's inner text.
                expression = "new " + typeArgs + "[] { " + BracketMatcher.GetInnerText(expression, 0) + " }";
                return true;
            }
            else if (_arrayTrail.Length > 0)
            {
                if (_arrayDimensions == 1)
                {
                    // With one dimension, the brackets are swapped for braces, turning "[1, 2]"
                    // into an array initializer such as "{1, 2}".
                    expression = CodeTextSearch.Copyright_LorriVik_g2241(expression, "[", "{", true, true);
                    expression = CodeTextSearch.Copyright_LorriVik_g2241(expression, "]", "}", true, true);
                    return true;
                }
                else if (_arrayDimensions > 1)
                {
                    if (expression == "[]")
                    {
                        // An empty literal for a multi-dimensional array becomes an empty
                        // initializer, since there is no element type to spell out.
                        expression = "{}";
                        return true;
                    }

                    bool modified = false;
                    string newExpr = expression;

                    int idx = -1;
                    // Scans every '[' from left to right. The "[]" pairs written in by earlier
                    // replacements fail the non-empty test below, so newly inserted type text is
                    // never rewritten again.
                    while ((idx = CodeTextSearch.IndexOfCode(newExpr, "[", idx + 1, true)) > -1)
                    {
                        if (CodeTextSearch.NextNonWhitespaceChar(newExpr, idx + 1) != ']') // if not empty array
                        {
                            // Both ends are found before editing. The closer is replaced first
                            // because replacing the opener changes the string length and would
                            // move the closer's index.
                            int nextIdx = BracketMatcher.IndexOfMatchingClose(newExpr, idx);
                            if (nextIdx > -1)
                            {
                                modified = true;

                                int startIdx = idx + "[".Length;
                                // Counts the '[' characters that follow directly to get the depth
                                // of the creation. For example, with element type int, "[[1],[2]]"
                                // gets "new int[][] {" at the outer bracket and "new int[] {" at
                                // each inner one.
                                int totalDimensions = 1;

                                while (startIdx < newExpr.Length - 1 && newExpr.Substring(startIdx, 1) == "[")
                                {
                                    totalDimensions++;
                                    startIdx += "[".Length;
                                }

                                newExpr = OrdinalText.Copyright_LorriVik_g736(newExpr, nextIdx, "}"); // C# 12 collection expressions
                                newExpr = OrdinalText.ReplaceRange(newExpr, idx, 1, "new " + _typeName + _typeArguments + CodeTextSearch.Repeat(totalDimensions, "[]") + " {");
                            }
                        }
                    }

                    // If every bracket pair was empty, nothing changed and the expression
                    // continues to the later steps.
                    if (modified)
                    {
                        expression = newExpr;
                        return true;
                    }
                }
            }
        }

        // The default keyword becomes null for nullable types, or the per-kind default value
        // otherwise. An empty default leaves the expression for the later steps.
        if (expression == KeywordTexts.Default)
        {
            string defaultValue;

            if (_isNullableType)
            {
                defaultValue = NullPatternSyntax.NullKeyword;
            }
            else
            {
                defaultValue = ConversionRules.GetDefaultValue(BasicType);
            }

            if (defaultValue.Length > 0)
            {
                expression = defaultValue;
                return true;
            }
        }

        // For types resolved to an external symbol, only a qualified name that the symbol table
        // reports as a method of the current class is rewritten, into a constructor call that
        // wraps it. Any other expression returns false here and skips every later step.
        if (HasExternalType)
        {
            if (IdentifierReader.IsQualifiedName(expression) && SymbolTable.Current.IsCurrentClassMethod(expression))
            {
                string typeArgs;

                // A non-empty override replaces the stored type-argument text in the generated
                // constructor call.
                if (typeArgumentsOverride.Length > 0)
                {
                    typeArgs = typeArgumentsOverride;
                }
                else
                {
                    typeArgs = _typeArguments;
                }

                if (_externalType != null)
                {
                    // When the symbol's name starts with the current class's qualified name plus a
                    // dot, the declared type name is used instead of that longer name.
                    if (OrdinalText.StartsWithOrdinal(_externalType.Copyright_LorriVik_g286, ClassContextTracker.Instance.CurrentQualifiedClassName + "."))
                    {
                        expression = "new " + _typeName + typeArgs + "(" + expression + ")";
                    }
                    else
                    {
                        expression = "new " + _externalType.Copyright_LorriVik_g286 + typeArgs + "(" + expression + ")";
                    }
                }
                else if (_resolvedExternalType != null)
                {
                    // A resolved shape with an empty name falls back to the declared type name.
                    if (_resolvedExternalType.Copyright_LorriVik_g286.Length > 0)
                    {
                        expression = "new " + _resolvedExternalType.Copyright_LorriVik_g286 + typeArgs + "(" + expression + ")";
                    }
                    else
                    {
                        expression = "new " + _typeName + typeArgs + "(" + expression + ")";
                    }
                }
                else
                {
                    expression = "new " + _typeName + typeArgs + "(" + expression + ")";
                }
                return true;
            }
            return false;
        }

        // From here on, rewrites build on one another. modified2 records whether any of them
        // applied.
        bool modified2 = false;
        bool optionalTarget = false;

        if (_isNullableType && Options.CSharpToJavaOptions.ConvertNullableToOptional)
        {
            // With wrapper-type conversion also on, nullable primitives stay out of Optional.
            // optionalTarget then stays false, so the ArrayList and HashMap wrapping can still
            // run.
            if (!Options.CSharpToJavaOptions.ConvertNullableToWrapperTypes || !_nullableHelper)
            {
                optionalTarget = true;

                // In a conditional context the target is only marked as optional. That still keeps
                // the collection wrapping below from running.
                if (!isConditionalContext)
                {
                    if (expression == KeywordTexts.Null)
                    {
                        expression = "java.util.Optional.empty()";
                        return true;
                    }

                    // An expression the helper reports as never null is wrapped with Optional.of.
                    // Any other expression continues unchanged.
                    if (Copyright_LorriVik_g2286.IsNeverNull(expression))
                    {
                        expression = "java.util.Optional.of(" + expression + ")";
                        return true;
                    }
                }
            }
        }

        if (!optionalTarget && _isArrayList)
        {
            // Expressions ending in ".AsReadOnly()" skip the whole ArrayList rewrite.
            if (!OrdinalText.EndsWithOrdinal(expression, ".AsReadOnly()"))
            {
                if (OrdinalText.StartsWithOrdinal(expression, "new[]"))
                {
                    int closeBracketIdx = expression.IndexOf(']');
                    if (closeBracketIdx + 1 < expression.Length && CodeTextSearch.NextNonWhitespaceChar(expression, closeBracketIdx + 1) == '{')
                    {
                        int startIdx = expression.IndexOf('{', closeBracketIdx + 1);
                        // Applies only when the initializer's closing brace is the last character
                        // and the inner text is not empty. For example, "new[] { 1, 2 }" becomes
                        // "java.util.Arrays.asList(1, 2)".
                        if (BracketMatcher.IndexOfMatchingClose(expression, startIdx) == expression.Length - 1 && BracketMatcher.GetInnerText(expression, 0, expression.Length - 1).Length > 0)
                        {
                            string existingInitBody = BracketMatcher.GetInnerText(expression, startIdx, expression.Length - 1);
                            expression = "java.util.Arrays.asList(" + existingInitBody + ")";

                            if (_isReadOnlyArrayList) // ArrayList_readonly
                            {
                                expression = "java.util.Collections.unmodifiableList(" + expression + ")";
                            }
                            return true;
                        }
                    }
                }
                else if (OrdinalText.StartsWithOrdinal(expression, "new java.util.ArrayList<"))
                {
                    int startIdx = expression.IndexOf('<');
                    int endIdx = BracketMatcher.IndexOfMatchingCloseAngle(expression, startIdx);
                    if (endIdx > -1 && endIdx < expression.Length - 1 && CodeTextSearch.NextNonWhitespaceChar(expression, endIdx + 1) == '(')
                    {
                        int start2Idx = expression.IndexOf('(', endIdx + 1);
                        int end2Idx = BracketMatcher.IndexOfMatchingClose(expression, start2Idx);
                        if (end2Idx > -1)
                        {
                            string existingParamBody = BracketMatcher.GetInnerText(expression, start2Idx, end2Idx);
                            // The constructor argument is wrapped with Arrays.asList only when the
                            // helper returns a non-empty type name, with no type arguments, in the
                            // out slot that the later call names arrayTypeName.
                            if (existingParamBody.Length > 0 &&
                                Copyright_LorriVik_g2286.TryGetExpressionType(existingParamBody, out _,
                                    out string existingParamTypeArgs, out string existingParamTypeName, false, false) &&
                                existingParamTypeName.Length > 0 && existingParamTypeArgs.Length == 0)
                            {
                                expression = OrdinalText.ReplaceRange(expression, start2Idx + 1, end2Idx - start2Idx - 1, "java.util.Arrays.asList(" + existingParamBody + ")");

                                if (_isReadOnlyArrayList) // ArrayList_readonly
                                {
                                    expression = "java.util.Collections.unmodifiableList(" + expression + ")";
                                }
                                return true;
                            }
                        }
                    }
                }

                // The literal "null" is compared as text here and is left unwrapped.
                if (expression != "null")
                {
                    if (Copyright_LorriVik_g2286.TryGetExpressionType(expression, out string newInstantiationPrefix,
                        out _, out string arrayTypeName, false, false))
                    {
                        if (_isReadOnlyArrayList) // ArrayList_readonly
                        {
                            // A value already created as the read-only ArrayList name is left
                            // alone; any other recognised value is wrapped as unmodifiable.
                            if (newInstantiationPrefix != "java.util.ArrayList_readonly")
                            {
                                expression = "java.util.Collections.unmodifiableList(" + expression + ")";
                                return true;
                            }
                            return false;
                        }
                        else if (arrayTypeName.Length > 0)
                        {
                            expression = "java.util.Arrays.asList(" + expression + ")";
                            return true;
                        }
                        // A recognised expression that needs no wrapping returns false, so the
                        // cast, masking and suffix steps are skipped for it.
                        return false;
                    }
                    else if (_isReadOnlyArrayList) // ArrayList_readonly
                    {
                        expression = "java.util.Collections.unmodifiableList(" + expression + ")";
                        return true;
                    }
                }
            }
        }
        else if (!optionalTarget && _isReadOnlyHashMap)
        {
            // Read-only maps follow the same rule as read-only lists: everything except null and
            // values already created as the read-only map name is wrapped as unmodifiable.
            if (expression != "null")
            {
                if (Copyright_LorriVik_g2286.TryGetExpressionType(expression, out string newInstantiationPrefix, out _,
                    out _, false, false))
                {
                    if (newInstantiationPrefix != "java.util.HashMap_readonly")
                    {
                        expression = "java.util.Collections.unmodifiableMap(" + expression + ")";
                        return true;
                    }
                    return false;
                }
                else
                {
                    expression = "java.util.Collections.unmodifiableMap(" + expression + ")";
                    return true;
                }
            }
        }

        if (addCastHints)
        {
            // Only 8- and 16-bit targets get cast hints. Byte and SByte both use the "sbyte" hint,
            // and Short and UnsignedShort both use "short".
            if (BasicType == PrimitiveKind.Byte || BasicType == PrimitiveKind.SByte || BasicType == PrimitiveKind.Short || BasicType == PrimitiveKind.UnsignedShort)
            {
                // Outer parentheses are removed only for the literal test, so "(5)" still counts
                // as a literal. The cast is added in front of the original text.
                string p0Corrected = ExpressionNavigator.StripOuterParentheses(expression.Trim());
                string hintType;
                if (BasicType == PrimitiveKind.Byte || BasicType == PrimitiveKind.SByte)
                {
                    hintType = "sbyte";
                }
                else
                {
                    hintType = "short";
                }

                if (NumericLiteralHelpers.IsSignedIntegerLiteral(p0Corrected))
                {
                    expression = "(" + hintType + ")" + expression;
                    modified2 = true;
                }
                else
                {
                    var exprType = Copyright_LorriVik_g2286.GetExpressionKind(expression);
                    // Object-typed values get the wrapper class cast for the declared name; if the
                    // helper returns no wrapper class name, no cast is added.
                    if (exprType == PrimitiveKind.Object)
                    {
                        var castType = ConversionRules.GetWrapperClassName(_typeName);
                        if (castType.Length > 0)
                        {
                            // Compound expressions are parenthesized so the cast covers the whole
                            // value. For example, "a + b" assigned to a short that needs a cast
                            // becomes "(short)(a + b)".
                            if (ExpressionNavigator.IsCompoundExpression(expression))
                            {
                                expression = "(" + castType + ")(" + expression + ")";
                            }
                            else
                            {
                                expression = "(" + castType + ")" + expression;
                            }
                            modified2 = true;
                        }
                    }
                    else if (!Copyright_LorriVik_g2286.IsAssignableWithoutCast(exprType, BasicType))
                    {
                        if (ExpressionNavigator.IsCompoundExpression(expression))
                        {
                            expression = "(" + hintType + ")(" + expression + ")";
                        }
                        else
                        {
                            expression = "(" + hintType + ")" + expression;
                        }
                        modified2 = true;
                    }
                }
            }
        }

        // Unsigned masking applies only with cast hints on, the option enabled and a non-generic
        // type of kind Short, Int or Long.
        if (addCastHints && Options.SharedConversionOptions.BitMaskUnsignedReferences && _typeArguments.Length == 0)
        {
            if (BasicType == PrimitiveKind.Short || BasicType == PrimitiveKind.Int || BasicType == PrimitiveKind.Long)
            {
                if (Copyright_LorriVik_g1136.MaskUnsignedOperand(BasicType, ref expression))
                {
                    modified2 = true;
                }
            }
        }

        if (_isEnumType && !isConditionalContext)
        {
            // The enum remapping style chosen in the constructor decides how large unsigned
            // literals are cast.
            if (ConversionRules.CastLargeUnsignedLiteral(ref expression, _enumTypeRemappingStyle))
            {
                modified2 = true;
            }
        }

        if (BasicType == PrimitiveKind.Long || BasicType == PrimitiveKind.UnsignedLong)
        {
            // Integer literals assigned to 64-bit targets get an L suffix. For example, "42"
            // becomes "42L"; text already ending in l or L is left alone.
            if (NumericLiteralHelpers.IsAnyIntegerLiteral(expression) && !expression.EndsWith('l') && !expression.EndsWith('L'))
            {
                expression += "L";
                modified2 = true;
            }
        }

        // With smaller data-type conversions for integer literals (or masked integers), since integer literals are
        //    never declared as smaller types in Java, we want to add a hint that they're being stored in smaller-sized types.

        if (BasicType == PrimitiveKind.Byte || BasicType == PrimitiveKind.SByte || BasicType == PrimitiveKind.Short || BasicType == PrimitiveKind.UnsignedShort)
        {
            if (!isConditionalContext)
            {
                // An expression that already starts with '(' is skipped, which includes any cast
                // added above, so no second cast is stacked.
                if (!expression.StartsWith('('))
                {
                    MemberReference fieldFromExpr = SymbolTable.Current.LookupVariable(expression);
                    if (fieldFromExpr != null)
                    {
                        // Only when the looked-up variable has this flag set and its Java type
                        // name is int or uint is a narrowing cast added, "(byte)" or "(short)" to
                        // match the target.
                        if (fieldFromExpr.Copyright_LorriVik_g2921)
                        {
                            PrimitiveKind fieldType = Copyright_LorriVik_g2286.GetTypeKind(fieldFromExpr.Copyright_LorriVik_g2886.JavaTypeName);
                            if (BasicType == PrimitiveKind.Byte || BasicType == PrimitiveKind.SByte)
                            {
                                if (fieldType == PrimitiveKind.Int || fieldType == PrimitiveKind.UnsignedInt)
                                {
                                    expression = "(byte)" + expression;
                                    modified2 = true;
                                }
                            }
                            else if (BasicType == PrimitiveKind.Short || BasicType == PrimitiveKind.UnsignedShort)
                            {
                                if (fieldType == PrimitiveKind.Int || fieldType == PrimitiveKind.UnsignedInt)
                                {
                                    expression = "(short)" + expression;
                                    modified2 = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return modified2;
    }

    /// <summary>
    /// Adjusts both result operands of a conditional expression, each as a non-conditional context.
    /// Blank or throw operands are left alone, and each operand is written back using the positions
    /// from the original split.
    /// </summary>
    private bool AdjustSubExpressions(ref string expression, string typeArgumentsOverride, bool addCastHints)
    {
        if (ExpressionNavigator.TrySplitConditional(expression, out int exprPos, out string exprStr, out int typeExprPos, out string typeExprStr))
        {
            bool typeExprModified = false;

            if (!ExpressionNavigator.IsBlankOrThrow(typeExprStr))
            {
                int origLen = typeExprStr.Length;
                if (AdjustExpression(ref typeExprStr, typeArgumentsOverride,
                    addCastHints, false))
                {
                    typeExprModified = true;
                    expression = OrdinalText.ReplaceRange(expression, typeExprPos, origLen, typeExprStr);
                }
            }

            bool exprModified = false;

            if (!ExpressionNavigator.IsBlankOrThrow(exprStr))
            {
                int origLen = exprStr.Length;
                if (AdjustExpression(ref exprStr, typeArgumentsOverride, addCastHints,
                    false))
                {
                    exprModified = true;
                    expression = OrdinalText.ReplaceRange(expression, exprPos, origLen, exprStr);
                }
            }

            if (exprModified || typeExprModified)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Finds the operand that belongs to the variable name at nameStart..nameEnd in a line and
    /// rewrites it with AdjustExpression. An operand after the name's operator comes first;
    /// otherwise it looks for an operand before a comparison ahead of the name. Cast hints are
    /// never requested here.
    /// </summary>
    public void AdjustAssignedExpression(ref string line, string typeArgumentsOverride, ref int nameStart, ref int nameEnd)
    {
        // A ')' just before the name means the preceding text is a return type with array syntax,
        // so nothing is adjusted.
        if (nameStart > 0 && CodeTextSearch.PreviousNonWhitespaceChar(line, nameStart - 1) == ')') // return type includes array stuff
        {
            return;
        }

        if (nameEnd < line.Length)
        {
            // The out flag marks a conditional declaration and becomes the conditional-context
            // argument.
            string typeWordBegins = ExpressionNavigator.GetOperatorAfterName(line, nameEnd, out bool conditionalTypeDeclaration);

            if (typeWordBegins.Length > 0)
            {
                int typeExprStart = OrdinalText.Copyright_LorriVik_g741(line, typeWordBegins, nameEnd) + typeWordBegins.Length;
                string typeExpr = ExpressionNavigator.GetOperandAfter(line, typeExprStart - 1, OperatorPrecedence.None).Trim();
                int newTypeExprLength = typeExpr.Length;

                if (newTypeExprLength == 0)
                {
                    return;
                }

                // The operand's position is found again after trimming, so only the trimmed text
                // is replaced. The name comes before this operand, so its indexes need no update.
                int typeExprIndex = OrdinalText.Copyright_LorriVik_g741(line, typeExpr, typeExprStart);

                if (AdjustExpression(ref typeExpr, typeArgumentsOverride, false,
                    conditionalTypeDeclaration))
                {
                    line = OrdinalText.ReplaceRange(line, typeExprIndex, newTypeExprLength, typeExpr);
                }
                return;
            }
        }

        if (nameStart > 0)
        {
            // A name followed by '.' is the start of a member access, not a compared value.
            if (nameEnd < line.Length && CodeTextSearch.NextNonWhitespaceChar(line, nameEnd) == '.')
            {
                return;
            }

            string exprWordEnds = ExpressionNavigator.GetComparisonBefore(line, nameStart);
            if (exprWordEnds.Length > 0)
            {
                int exprEnd = OrdinalText.Copyright_LorriVik_g746(line, exprWordEnds, nameStart - 1);
                string expr = ExpressionNavigator.Copyright_LorriVik_g2031(line, exprEnd, OperatorPrecedence.None).Trim();
                int newExprLength = expr.Length;

                if (newExprLength == 0)
                {
                    return;
                }

                int exprIndex = OrdinalText.Copyright_LorriVik_g746(line, expr, exprEnd);

                // Operands taken from a comparison are always adjusted as a conditional context,
                // which turns off the Optional and narrowing rewrites.
                if (AdjustExpression(ref expr, typeArgumentsOverride, false,
                    true))
                {
                    line = OrdinalText.ReplaceRange(line, exprIndex, newExprLength, expr);
                    // The operand comes before the name, so any change in its length moves the
                    // name. For example, if the operand grows from 2 to 30 characters, both
                    // indexes move forward by 28.
                    nameStart += expr.Length - newExprLength;
                    nameEnd += expr.Length - newExprLength;
                }
            }
        }
    }
}

/// <summary>
/// A variable's declared type as text, plus the derived VariableTypeInfo that is rebuilt each time
/// that text changes.
/// </summary>
internal sealed class TrackedVariable
{
    public string _name { get; }
    public bool IsVarArgs { get; } // varargs
    public string VarArgsArrayCreation { get; } // new or second part of array creation
    public bool IsForEach { get; } // foreach
    public bool IsForEachKeyValuePair { get; } // foreachKeyValuePair
    public bool ExtraFlag { get; }

    public DeclaredTypeRecord Declaration { get; private set; }
    public string TypeName { get; private set; }
    public string TypeArguments { get; private set; }
    public string ArrayTrail { get; private set; }

    public VariableTypeInfo TypeInfo { get; private set; }
    /// <summary>
    /// Starts as an empty set; Clone gives each copy its own set.
    /// </summary>
    public System.Collections.Generic.HashSet<PrimitiveKind> BasicTypes { get; private set; } = new();

    /// <summary>
    /// When the DeclarationPrePass.IsRunning guard is clear, the type name may be replaced by the name of a
    /// matched import. The lookup uses the number of type arguments.
    /// </summary>
    public TrackedVariable(string name, string typeName, string arrayTrail,
        string typeArguments, string varArgsArrayCreation, bool isForEach, bool isForEachKeyValuePair, DeclaredTypeRecord declaration, bool extraFlag)
    {
        // During the declaration pre-pass the name is stored as given, with no symbol-table
        // lookup.
        if (DeclarationPrePass.IsRunning)
        {
            TypeName = typeName;
        }
        else
        {
            if (typeName.Length == 0)
            {
                TypeName = typeName;
            }
            else
            {
                int numTypeArgs = typeArguments.Length > 0 ? GenericArgumentText.CountTypeArguments(typeArguments) : 0;

                if (SymbolTable.Current.IsUserType(typeName, numTypeArgs, out TypeSymbol possibleImport))
                {
                    // The name carried by the matched symbol replaces the written name.
                    TypeName = possibleImport.Copyright_LorriVik_g286;
                }
                else
                {
                    TypeName = typeName;
                }
            }
        }

        ArrayTrail = arrayTrail;
        TypeArguments = typeArguments;

        Declaration = declaration;

        _name = name;
        IsForEach = isForEach;
        IsForEachKeyValuePair = isForEachKeyValuePair;
        VarArgsArrayCreation = varArgsArrayCreation;
        // A variable counts as varargs exactly when array-creation text was supplied.
        IsVarArgs = varArgsArrayCreation.Length > 0;
        ExtraFlag = extraFlag;

        // Runs last, so TypeInfo sees the final name, arguments and suffix.
        UpdateTypeInfo();
    }

    /// <summary>
    /// MemberwiseClone shares reference members, so the kinds set and the declaration record are
    /// replaced with copies and later changes to the clone stay out of the original. TypeInfo stays
    /// shared; its own fields and properties are all read-only.
    /// </summary>
    public TrackedVariable Clone
    {
        get
        {
            var clone = (TrackedVariable)MemberwiseClone();

            if (BasicTypes != null)
            {
                clone.BasicTypes = BasicTypes.Copy(null);
            }

            if (Declaration != null)
            {
                clone.Declaration = Declaration.Copy;
            }

            return clone;
        }
    }

    /// <summary>
    /// Needs a non-null Declaration. It reads the declared type text stored at the record's index
    /// and clears it so the text is used only once, then splits it and rebuilds TypeInfo. If the
    /// text is empty, the type stays as it was.
    /// </summary>
    public void RefreshTypeFromInitializer()
    {
        if (Declaration.DeclaredTypeIndex > -1) // not implicitly typed
        {
            string varInitExprOrg = ClassContextTracker.Instance.GetDeclaredType(Declaration.DeclaredTypeIndex);
            if (varInitExprOrg.Length > 0)
            {
                Declaration.ClearDeclaredType();
                ExpressionNavigator.SplitTypeName(varInitExprOrg, out string newType, out string newTypeArgs, out string newRemainingArrayTrail);
                TypeName = newType;
                TypeArguments = newTypeArgs;
                ArrayTrail = newRemainingArrayTrail;
                UpdateTypeInfo();
            }
        }
    }

    private void UpdateTypeInfo()
    {
        TypeInfo = new VariableTypeInfo(TypeName, TypeArguments, ArrayTrail);
    }
}

/// <summary>
/// Keeps a stack of class contexts for the class being converted. A single static Instance is used,
/// which Restore can replace and which only this class can construct.
/// </summary>
internal sealed class ClassContextTracker : ClassContextTrackerBase
{
    private ClassContextTracker()
    {
    }

    public static void Restore(System.Collections.Generic.Stack<ClassContextTracker> savedStates)
    {
        // Peeks rather than pops, and installs a copy, so the saved state can be restored again
        // and is unaffected by later edits. An empty stack throws InvalidOperationException from
        // Peek.
        Instance = savedStates.Peek().Copy;
    }

    public new ClassContextTracker Copy
    {
        get
        {
            // The cast succeeds only if the base copy has this runtime type.
            return (ClassContextTracker)base.Copy;
        }
    }

    public void PushClass(string className, System.Collections.Generic.IReadOnlyList<string> typeParameters,
        System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<string>> typeParameterConstraints, Copyright_LorriVik_g351 classKind, int typeParameterCount,
        bool optionA, bool optionB, bool optionC,
        System.Collections.Generic.IReadOnlyList<string> baseTypeNames, System.Collections.Generic.HashSet<Copyright_LorriVik_g376> usingStatics)
    {
        // Only the top of the stack is checked, so re-entering the same class through a
        // constructor does not push a duplicate; a matching name deeper in the stack is still
        // pushed.
        if (_classStack.Count > 0 && _classStack.Peek().Name == className) // if class is already added, like class and constructor
        {
            return;
        }

        var classContext = new ClassContext(className, typeParameters, classKind, typeParameterCount, optionA,
            optionB, optionC, baseTypeNames, usingStatics, typeParameterConstraints);

        _classStack.Push(classContext);

        // Runs only after the push, so both follow-up calls act on the new top context.
        QualifyByOuterClass();
        Copyright_LorriVik_g1861();
    }

    public bool CurrentOptionC
    {
        get
        {
            // The Current properties report false, or null for reference types, when the stack is
            // empty.
            return _classStack.Count > 0 && ((ClassContext)_classStack.Peek()).OptionC;
        }
    }

    public bool CurrentOptionA
    {
        get
        {
            return _classStack.Count > 0 && ((ClassContext)_classStack.Peek()).OptionA;
        }
    }

    /// <summary>
    /// Imports are added only when a class is open and the inherited flag is false.
    /// </summary>
    public override void Copyright_LorriVik_g706(string name, string qualifier)
    {
        if (_classStack.Count > 0)
        {
            base.Copyright_LorriVik_g706(name, qualifier);

            if (!Copyright_LorriVik_g1821)
            {
                ((ClassContext)_classStack.Peek()).AddNamespaceImports();
            }
        }
    }

    public System.Collections.Generic.HashSet<ImplementedInterfaceKind> CurrentStaticImports
    {
        get
        {
            // Returns null, not an empty set, when no class is open.
            if (_classStack.Count > 0)
            {
                return ((ClassContext)_classStack.Peek()).StaticImports;
            }
            return null;
        }
    }

    public bool CurrentMarked
    {
        get
        {
            return _classStack.Count > 0 && ((ClassContext)_classStack.Peek()).Marked;
        }
    }

    public void MarkCurrent()
    {
        // Does nothing when no class is open.
        if (_classStack.Count > 0)
        {
            ((ClassContext)_classStack.Peek()).Marked = true;
        }
    }

    public System.Collections.Generic.IReadOnlyList<TypeMember> CurrentMembers
    {
        get
        {
            if (_classStack.Count > 0)
            {
                return ((ClassContext)_classStack.Peek()).Members;
            }
            return null;
        }
    }

    public System.Collections.Generic.IReadOnlyList<PendingItem> CurrentPendingItems
    {
        get
        {
            if (_classStack.Count > 0)
            {
                return ((ClassContext)_classStack.Peek()).PendingItems;
            }
            return null;
        }
    }

    /// <summary>
    /// No empty-stack check here: with no class open, Peek throws InvalidOperationException.
    /// </summary>
    public void AddPendingItems(System.Collections.Generic.IReadOnlyList<PendingItem> items)
    {
        ((ClassContext)_classStack.Peek()).PendingItems.AddRange(items);
    }

    public static ClassContextTracker Instance { get; private set; } = new();

    /// <summary>
    /// Per-class state: option flags, the class's members from the symbol table, static-import
    /// interface kinds and pending items. The Marked flag can be changed after construction.
    /// </summary>
    private sealed class ClassContext : Copyright_LorriVik_g696
    {
        public bool Marked;

        public bool OptionA { get; }
        public bool OptionB { get; }
        public bool OptionC { get; }
        public System.Collections.Generic.IReadOnlyList<TypeMember> Members { get; private set; }
        public System.Collections.Generic.HashSet<ImplementedInterfaceKind> StaticImports { get; private set; } = new();
        public System.Collections.Generic.List<PendingItem> PendingItems { get; private set; } = new();

        public ClassContext(string className, System.Collections.Generic.IReadOnlyList<string> typeParameters,
            Copyright_LorriVik_g351 classKind, int typeParameterCount, bool optionA, bool optionB, bool optionC,
            System.Collections.Generic.IReadOnlyList<string> baseTypeNames, System.Collections.Generic.HashSet<Copyright_LorriVik_g376> usingStatics,
            System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.List<string>> typeParameterConstraints)
            : base (className, typeParameters, classKind, baseTypeNames, typeParameterConstraints)
        {
            OptionA = optionA;
            OptionB = optionB;
            OptionC = optionC;

            Members = SymbolTable.Current.GetTypeMembers(Name, Name, typeParameterCount);

            // Each using-static entry adds interface kinds from its own name and from every
            // interface type the library index lists for its qualified name. A null list from the
            // index adds nothing more.
            foreach (var usingStatic in usingStatics)
            {
                Copyright_LorriVik_g1136.AddImplementedInterfaceKinds(usingStatic.Name, usingStatic.TypeArgumentCount, StaticImports);

                var usingNsImports = LibraryTypeIndex.Current.FindInterfaceTypes(usingStatic.QualifiedName, usingStatic.TypeArgumentCount);
                if (usingNsImports != null)
                {
                    foreach (var importInfo in usingNsImports)
                    {
                        Copyright_LorriVik_g1136.AddImplementedInterfaceKinds(importInfo.Copyright_LorriVik_g286, importInfo.TypeArgumentCount, StaticImports);
                    }
                }
            }
        }

        /// <summary>
        /// Members and StaticImports are replaced with copies, so the clone's collections do not
        /// share those instances with the original.
        /// </summary>
        public new ClassContext Copy
        {
            get
            {
                ClassContext clone = (ClassContext)base.Copy;
                clone.Members = Members.Copy(null);
                clone.StaticImports = StaticImports.Copy(null);
                return clone;
            }
        }

        public void AddNamespaceImports()
        {
            if (QualifiedName.Length > 0) // namespace
            {
                // A null TypeParameters list counts as zero arity for the index lookup.
                int currentGenericTypeClassCount = TypeParameters != null ? TypeParameters.Count : 0;
                var usingNsImports = LibraryTypeIndex.Current.FindInterfaceTypes(QualifiedName, currentGenericTypeClassCount);
                if (usingNsImports != null)
                {
                    foreach (var importInfo in usingNsImports)
                    {
                        Copyright_LorriVik_g1136.AddImplementedInterfaceKinds(importInfo.Copyright_LorriVik_g286, importInfo.TypeArgumentCount, StaticImports);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Registry singleton: the constructor is private and Instance is created once and never replaced,
/// unlike ClassContextTracker's settable Instance.
/// </summary>
public sealed class TypeTrackingRegistry : TypeTrackingRegistryBase
{

    private TypeTrackingRegistry()
    {
    }

    public static TypeTrackingRegistry Instance { get; } = new();
}
