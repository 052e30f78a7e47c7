/*
 * Converts one C# member header (method, constructor, operator, property or indexer) into
 * Java-style text, rewriting the header string in place. ConvertMethodBlock classifies the header,
 * adjusts modifiers, generic lists and the Main entry point, then takes one of two paths.
 * Properties and indexers become getter and setter lines inserted into methodBodyLines, directly
 * or through ConvertPropertyAccessors. Other members get their signature rebuilt from parts
 * produced by ConvertParameters, plus optional forwarding overloads appended to methodBodyBuilder.
 * FileContext.Current, TypeContext.Current and ErrorLogger are shared state read or written along
 * the way.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

/// <summary>
/// Holds no fields: every input arrives as a parameter or through the shared FileContext.Current,
/// TypeContext.Current and Options objects.
/// </summary>
internal static class CodeBlocks
{
    /// <summary>
    /// blockHeader is read and replaced in place, and blockType is set on every path. Property
    /// lines are inserted into methodBodyLines right after lineIndex, and overloads are appended to
    /// methodBodyBuilder. returnType is filled only for methods with a parameter list whose return
    /// type is not void.
    /// </summary>
    public static void ConvertMethodBlock(ref String blockHeader, String basicName, String typeName, Boolean isOperatorOverload, Boolean isInterfaceMember, Boolean isAbstractMethod, Boolean isAutoProperty, Boolean isDeclarationOnly, Boolean skipOverloadCreation, out CodeBlockType blockType, StringBuilder methodBodyBuilder, List<String> methodBodyLines, Int32 lineIndex, Boolean recordParameters, AttributeFlags attributes, Boolean adjustOverloadModifiers, out JavaDataType returnType, Boolean isInterfaceImplementation, RefOutParameterNames refOutParameterNames, Boolean isConstructor)
    {
        // Stays null for void methods, constructors, properties, indexers and each early return
        // below.
        returnType = null;
        // Cleared first so that names recorded for an earlier header cannot carry over.
        // ConvertParameters refills these lists for this header.
        if (refOutParameterNames != null)
        {
            refOutParameterNames.RefNames.Clear();
            refOutParameterNames.OutNames.Clear();
        }

        var isStatic = MethodHeader.IsStatic(blockHeader);
        // Static constructors leave early with the header untouched. Only the missing-type check
        // is logged for them.
        if (isConstructor & isStatic)
        {
            blockType = CodeBlockType.ConstructorBlock;
            if (typeName.Length == 0)
            {
                ErrorLogger.Log(ErrorMessages.ConstructorOutsideOfType);
            }
            return;
        }

        // Trailing spaces are removed first because the generic-list checks below compare bracket
        // positions with blockHeader.Length - 1.
        HeaderCleanup.RightTrim(ref blockHeader);

        // The readonly modifier is removed from the header, and a conversion note is written into
        // methodBodyBuilder because Java has no counterpart.
        if (HeaderCleanup.RemoveReadOnlyModifier(ref blockHeader))
        {
            ErrorLogger.Log(ErrorMessages.NoEquivalentToReadOnlyStructMembers);
            ErrorLogger.LogConversionComment(methodBodyBuilder);
            ErrorLogger.LogConversionCommentEnd();
        }
        // Any of these means the header is only a declaration. A trailing ';' is then stripped
        // from a where clause and added back after the signature is rebuilt.
        var hasNoBody = isInterfaceMember | isAbstractMethod | isAutoProperty | isDeclarationOnly;
        // Read from the unmodified header. Properties use this text to locate the type before the
        // name; methods recompute it after the rebuild.
        var returnTypeName = MethodHeader.GetReturnType(blockHeader);
        var isOverride = CSharpProjectLogic.IndexOfCodeWord(blockHeader, CSharpKeyword.OVERRIDE, 0, true) > -1;
        Boolean isSealed;
        // The sealed keyword is rewritten as final inside the header text. The flag itself is kept
        // so that ConvertPropertyAccessors can add the modifier to accessor lines.
        var indexOfSealedKeyword = CSharpProjectLogic.IndexOfCodeWord(blockHeader, CSharpKeyword.SEALED, 0, true);
        if (indexOfSealedKeyword > -1)
        {
            isSealed = true;
            blockHeader = TextSearch.ReplaceAt(blockHeader, indexOfSealedKeyword, CSharpKeyword.SEALED.Length, CSharpKeyword.FINAL);
        }
        else
        {
            isSealed = false;
        }
        // Captured before the modifiers are converted. An empty result means the header had no
        // access modifier.
        var visibility = MethodHeader.GetVisibility(blockHeader);

        // Treated as an entry point only for a non-interface static member named Main whose header
        // contains "void Main" or "int Main" as code words.
        if (isStatic && !isInterfaceMember && basicName == "Main" && (CSharpProjectLogic.IndexOfCodeWord(blockHeader, "void Main", 0, true) > -1 || CSharpProjectLogic.IndexOfCodeWord(blockHeader, "int Main", 0, true) > -1))
        {
            // An int-returning Main is logged, but its return type is left as it is here.
            if (CSharpProjectLogic.IndexOfCodeWord(blockHeader, "int Main", 0, true) > -1)
            {
                ErrorLogger.Log(ErrorMessages.MainMethodReturnsInteger);
            }
            // Both the header and basicName are renamed, because basicName is compared against the
            // name before the parameter list further down.
            blockHeader = CSharpProjectLogic.Replace(blockHeader, "Main", "main", false, true);
            basicName = "main";
            // Without a modifier, "public " goes after the leading whitespace; any other modifier
            // word is replaced by public.
            if (visibility.Length == 0)
            {
                blockHeader = CSharpProjectLogic.GetLeadingWhitespace(blockHeader) + "public " + blockHeader.TrimStart();
            }
            else if (visibility != "public")
            {
                blockHeader = CSharpProjectLogic.Replace(blockHeader, visibility, "public", false, true);
            }
            // An empty parameter list receives the args parameter, e.g. "static void Main()"
            // becomes "public static void main(String[] args)". A non-empty list is kept
            // unchanged.
            var indexOfParameterStart = blockHeader.IndexOf('(');
            if (indexOfParameterStart > -1)
            {
                var indexOfParameterEnd = Brackets.IndexOfClosing(blockHeader, indexOfParameterStart);
                if (indexOfParameterEnd > -1 && String.IsNullOrWhiteSpace(Brackets.GetInnerText(blockHeader, indexOfParameterStart, indexOfParameterEnd)))
                {
                    blockHeader = blockHeader.Insert(indexOfParameterStart + 1, "String[] args");
                }
            }
        }
        else if (!isInterfaceMember)
        {
            if (visibility.Length == 0)
            {
                visibility = CSharpKeyword.PRIVATE;
            }
            SignatureConversion.ConvertMethodModifiers(ref blockHeader, false, true);
        }

        // A method's own type parameter list is found by taking the last '>' before the parameter
        // list, or the last one in the whole header when there is none, and matching it back to
        // its '<'.
        var genericConstraints = "";
        var indexOfParameterList = MethodHeader.IndexOfParameterList(blockHeader);
        Int32 lastIndexOfGenericEnd;
        if (indexOfParameterList == -1)
        {
            lastIndexOfGenericEnd = CSharpProjectLogic.LastIndexOfCodeChar(blockHeader, '>', -1);
        }
        else
        {
            lastIndexOfGenericEnd = CSharpProjectLogic.LastIndexOfCodeChar(blockHeader, '>', indexOfParameterList);
        }
        Int32 indexOfGenericStart;
        if (lastIndexOfGenericEnd > -1)
        {
            indexOfGenericStart = Brackets.IndexOfOpening(blockHeader, lastIndexOfGenericEnd);
        }
        else
        {
            indexOfGenericStart = -1;
        }
        if (indexOfGenericStart > -1)
        {
            var indexOfGenericEnd = Brackets.IndexOfClosingAngle(blockHeader, indexOfGenericStart);
            if (indexOfGenericEnd > -1)
            {
                // Implicit conversion operators are excluded, so angle brackets in their headers
                // are never cut out as a method type parameter list.
                if (!isOperatorOverload || TextSearch.IndexOfOrdinal(blockHeader, "implicit operator") == -1)
                {
                    // The list counts as the method's type parameters only if it ends the header,
                    // or ends one or two characters before '(' (allowing a single space). Example:
                    // "T Foo<T>(T x)" puts '>' directly before '(' and so matches.
                    if ((indexOfParameterList == -1 && indexOfGenericEnd == blockHeader.Length - 1) || (indexOfParameterList > -1 && (indexOfGenericEnd == indexOfParameterList - 1 || indexOfGenericEnd == indexOfParameterList - 2)))
                    {
                        // The "<T>" text is moved out of the header into genericConstraints, which
                        // is later inserted before the return type.
                        var genericConstraintsPart = blockHeader.Substring(indexOfGenericStart, 1 + indexOfGenericEnd - indexOfGenericStart);
                        if (indexOfGenericEnd != blockHeader.Length - 1)
                        {
                            blockHeader = blockHeader.Substring(0, indexOfGenericStart) + blockHeader.Substring(indexOfGenericEnd + 1);
                        }
                        else
                        {
                            blockHeader = blockHeader.Substring(0, indexOfGenericStart);
                        }
                        genericConstraints = genericConstraintsPart;

                        // A where clause runs to the end of the header. It is folded into
                        // genericConstraints by ConvertGenericConstraints and then cut off,
                        // together with the space before it.
                        var indexOfWhereKeyword = CSharpProjectLogic.IndexOfCodeWord(blockHeader, "where", 0, true);
                        if (indexOfWhereKeyword > -1)
                        {
                            var part = blockHeader.Substring(indexOfWhereKeyword).Trim();
                            if (hasNoBody)
                            {
                                part = part.TrimEnd(';');
                            }
                            SignatureConversion.ConvertGenericConstraints(ref genericConstraints, part);
                            blockHeader = blockHeader.Substring(0, indexOfWhereKeyword).TrimEnd();
                        }
                    }
                    else if (indexOfGenericEnd + 1 < blockHeader.Length && blockHeader[indexOfGenericEnd + 1] != ' ')
                    {
                        var symbol = CSharpProjectLogic.GetCharFromStringAtIndex(blockHeader, indexOfGenericEnd + 1);
                        // For a qualified name such as "IList<T>.Add(", where the word after the
                        // dot ends the header or is followed by '(' or '[', the interface's type
                        // arguments are removed, leaving "IList.Add(".
                        if (symbol == '.')
                        {
                            var indexOfDot = blockHeader.IndexOf('.', indexOfGenericEnd + 1);
                            var nextName = CodeWords.GetWordAt(blockHeader, indexOfDot + 1);
                            var newIndex = indexOfDot + nextName.Length + 1;
                            if (newIndex == blockHeader.Length || CSharpProjectLogic.GetCharFromStringAtIndex(blockHeader, newIndex) == '(' || CSharpProjectLogic.GetCharFromStringAtIndex(blockHeader, newIndex) == '[')
                            {
                                blockHeader = blockHeader.Substring(0, indexOfGenericStart) + blockHeader.Substring(indexOfGenericEnd + 1);
                            }
                        }
                        else if (symbol != '[' && symbol != '(')
                        {
                            blockHeader = blockHeader.Insert(indexOfGenericEnd + 1, " ");
                        }
                    }
                }
            }
        }
        // A second pass over the first '<' (when it is past position 0) adds a space after its
        // matching '>' unless a space or '.' already follows. This is the space that later
        // produces "> [" in generic array types.
        if (blockHeader.IndexOf('<') > 0)
        {
            var index = blockHeader.IndexOf('<');
            var indexOfCorrespondingEnd = Brackets.IndexOfClosingAngle(blockHeader, index);
            if (indexOfCorrespondingEnd > -1 && indexOfCorrespondingEnd + 1 < blockHeader.Length && blockHeader[indexOfCorrespondingEnd + 1] != ' ' && blockHeader[indexOfCorrespondingEnd + 1] != '.')
            {
                blockHeader = blockHeader.Insert(indexOfCorrespondingEnd + 1, " ");
            }
        }

        Boolean isProperty;
        // A header is a property, or a bracketed indexer, only when it is not an operator, has no
        // void word and has no parameter list.
        if (!isOperatorOverload && CSharpProjectLogic.IndexOfCodeWord(blockHeader, CSharpKeyword.VOID, 0, true) == -1)
        {
            if (MethodHeader.IndexOfParameterList(blockHeader) > -1)
            {
                isProperty = false;
            }
            else
            {
                isProperty = true;
            }
        }
        else
        {
            isProperty = false;
        }
        // Every generated line below starts with this same leading whitespace, so the output lines
        // align with the original header.
        var indentation = CSharpProjectLogic.GetLeadingWhitespace(blockHeader);

        if (isProperty)
        {
            blockType = CodeBlockType.PropertyBlock;
            // Double spaces are collapsed so that the literal searches below, such as "private
            // get;", can match.
            HeaderCleanup.RemoveDoubleSpaces(ref blockHeader);

            var treatAsMethod = false;
            // A '{' inside the header means the accessors sit on the header line itself, e.g. "int
            // X { get; set; }". Otherwise the accessors are on the following lines and
            // ConvertPropertyAccessors handles them.
            var indexOfPropertyStart = blockHeader.IndexOf('{');
            if (indexOfPropertyStart > -1)
            {
                var indexOfPropertyEnd = Brackets.IndexOfClosing(blockHeader, indexOfPropertyStart);
                if (indexOfPropertyEnd > -1)
                {
                    Boolean hasGet, hasSet;
                    MethodHeader.AnalyzeAccessors(blockHeader.Substring(indexOfPropertyStart, 1 + indexOfPropertyEnd - indexOfPropertyStart), out hasGet, out hasSet);

                    // An auto property with a getter and no setter gets a readonly backing field.
                    var isReadOnlyAutoProperty = isAutoProperty & hasGet && !hasSet;

                    String backingFieldValue;
                    // An initializer after the accessor braces moves to the backing field.
                    // Example: "public int X { get; set; } = 5;" gives backingFieldValue " = 5",
                    // and the header is cut at the '}'.
                    if (isAutoProperty && indexOfPropertyEnd < blockHeader.Length - 1)
                    {
                        backingFieldValue = blockHeader.Substring(indexOfPropertyEnd + 1).TrimEnd(';', ' ');
                        blockHeader = blockHeader.Substring(0, indexOfPropertyEnd + 1).TrimEnd(' ');
                    }
                    else
                    {
                        backingFieldValue = "";
                    }

                    // A ']' just before the '{' marks a bracketed member. Only one named this
                    // becomes get/set methods; any other name falls through to method handling via
                    // treatAsMethod.
                    if (CSharpProjectLogic.GetPreviousNonSpaceChar(blockHeader, indexOfPropertyStart - 1) == ']')
                    {
                        //an indexer - C# specific
                        var lastIndexOfArrayEnd = blockHeader.LastIndexOf(']', indexOfPropertyStart);
                        var indexOfArrayStart = Brackets.IndexOfOpening(blockHeader, lastIndexOfArrayEnd);
                        if (indexOfArrayStart > -1)
                        {
                            var name = CodeWords.GetWordBefore(blockHeader, indexOfArrayStart - 1);

                            if (TextSearch.EqualsOrdinal(name, CSharpKeyword.THIS))
                            {
                                // Each generated line is inserted one position after the previous
                                // one, so the output lines stay in order directly below the header
                                // line.
                                var indexInMethodBody = lineIndex;
                                var indexOfName = TextSearch.LastIndexOfOrdinal(blockHeader, name, indexOfArrayStart);
                                var parameterContent = Brackets.GetInnerTextTrimmed(blockHeader, indexOfArrayStart, lastIndexOfArrayEnd);
                                if (hasGet)
                                {
                                    // The prefix before "this" keeps the modifiers and type.
                                    // Example: "public int this[int i] { get; }" gives "public int
                                    // get(int i);".
                                    var javaMethod = indentation + blockHeader.Substring(0, indexOfName).TrimStart() + "get(" + parameterContent + ");";
                                    // Recognized attributes are re-emitted as bracketed text at
                                    // the front of the line. WebMethod is applied last, so it ends
                                    // up first.
                                    if (attributes.IsObsolete)
                                    {
                                        javaMethod = indentation + "[Obsolete()]" + javaMethod.TrimStart();
                                    }
                                    if (attributes.IsWebMethod)
                                    {
                                        javaMethod = indentation + "[System.Web.Services.WebMethod()]" + javaMethod.TrimStart();
                                    }
                                    indexInMethodBody = indexInMethodBody + 1;
                                    methodBodyLines.Insert(indexInMethodBody, javaMethod);
                                }
                                if (hasSet)
                                {
                                    // The setter keeps only the text before the type, turning
                                    // "public int this[int i]" into "public void set(int i, int
                                    // value);".
                                    var indexOfType = TextSearch.LastIndexOfOrdinal(blockHeader, returnTypeName, indexOfName);
                                    string javaMethod;
                                    if (indexOfType > -1)
                                    {
                                        javaMethod = indentation + blockHeader.Substring(0, indexOfType).TrimStart() + CSharpKeyword.VOID + " set(" + parameterContent + ", " + returnTypeName + " " + CSharpKeyword.VALUE + ");";
                                    }
                                    else
                                    {
                                        javaMethod = blockHeader.Substring(0, indexOfName) + CSharpKeyword.VOID + " set(" + parameterContent + ", " + returnTypeName + " " + CSharpKeyword.VALUE + ");";
                                    }

                                    if (attributes.IsObsolete)
                                    {
                                        javaMethod = indentation + "[Obsolete()]" + javaMethod.TrimStart();
                                    }
                                    if (attributes.IsWebMethod)
                                    {
                                        javaMethod = indentation + "[System.Web.Services.WebMethod()]" + javaMethod.TrimStart();
                                    }
                                    indexInMethodBody = indexInMethodBody + 1;
                                    methodBodyLines.Insert(indexInMethodBody, javaMethod);
                                }
                            }
                            else
                            {
                                treatAsMethod = true;
                            }
                        }
                    }
                    else
                    {
                        // Ordinary properties: the word just before '{' is the property name.
                        var name = CodeWords.GetWordBefore(blockHeader, indexOfPropertyStart - 1);
                        // An explicitly implemented name such as "IFoo.Name" is shortened to its
                        // last part and made public. The '{' position is looked up again because
                        // the header text has shifted.
                        if (name.IndexOf('.') > 0)
                        {
                            var lastName = CodeWords.GetLastIdentifierPart(name, -1);
                            blockHeader = CSharpProjectLogic.Replace(blockHeader, name, lastName, false, true);
                            blockHeader = CSharpProjectLogic.Replace(blockHeader, CSharpKeyword.PRIVATE, CSharpKeyword.PUBLIC, false, true);
                            name = lastName;
                            indexOfPropertyStart = blockHeader.IndexOf('{');
                        }
                        var indexInMethodBody = lineIndex;
                        var varName = "";
                        // Auto properties need a backing field. A mapped name wins, and otherwise
                        // the fixed prefix is added to the name without any leading '@'. A
                        // stripped name that JavaSyntax.IsKeyword reports as a keyword is
                        // capitalized first.
                        if (isAutoProperty)
                        {
                            String mappedName;
                            if (JavaNaming.TryGetMappedName(name, true, out mappedName))
                            {
                                varName = mappedName;
                            }
                            else if (name.StartsWith('@'))
                            {
                                if (JavaSyntax.IsKeyword(name.TrimStart('@')))
                                {
                                    varName = "tempPrivateFieldPrefix" + Options.Naming.Capitalize(name.TrimStart('@'));
                                }
                                else
                                {
                                    varName = "tempPrivateFieldPrefix" + name.TrimStart('@');
                                }
                            }
                            else
                            {
                                varName = "tempPrivateFieldPrefix" + name;
                            }
                            indexInMethodBody = indexInMethodBody + 1;
                            // Emitted as, for example, "private static readonly int
                            // tempPrivateFieldPrefixX = 5;", with static and readonly present only
                            // when they apply.
                            methodBodyLines.Insert(indexInMethodBody, indentation + CSharpKeyword.PRIVATE + " " + (isStatic ? CSharpKeyword.STATIC + " " : "") + (isReadOnlyAutoProperty ? CSharpKeyword.READONLY + " " : "") + returnTypeName + " " + varName + backingFieldValue + ";");
                        }
                        // Searching backward from the '{' finds the name occurrence nearest the
                        // accessor braces, so earlier text that contains the same word is skipped.
                        var indexOfName = TextSearch.LastIndexOfOrdinal(blockHeader, name, indexOfPropertyStart);
                        if (hasGet)
                        {
                            // Auto properties get a body on the next lines and so no ';'. Other
                            // single-line properties, such as abstract or interface ones, become
                            // declarations ending in ';'.
                            var javaMethod = indentation + blockHeader.Substring(0, indexOfName).TrimStart() + JavaNaming.GetGetterName(name) + "()";
                            if (isAutoProperty)
                            {
                                if (blockHeader.Contains("private get;"))
                                {
                                    javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PUBLIC, CSharpKeyword.PRIVATE, false, true);
                                    javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PROTECTED, CSharpKeyword.PRIVATE, false, true);
                                    javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.INTERNAL, CSharpKeyword.PRIVATE, false, true);
                                }
                                else if (blockHeader.Contains("protected get;"))
                                {
                                    javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PUBLIC, CSharpKeyword.PROTECTED, false, true);
                                }
                            }
                            else
                            {
                                javaMethod = javaMethod + ";";
                            }

                            if (attributes.IsObsolete)
                            {
                                javaMethod = indentation + "[Obsolete()]" + javaMethod.TrimStart();
                            }
                            if (attributes.IsWebMethod)
                            {
                                javaMethod = indentation + "[System.Web.Services.WebMethod()]" + javaMethod.TrimStart();
                            }
                            indexInMethodBody = indexInMethodBody + 1;
                            methodBodyLines.Insert(indexInMethodBody, javaMethod);
                            // The getter body simply returns the backing field, indented one
                            // CodeFormatter.Indent step inside its braces.
                            if (isAutoProperty)
                            {
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + "{");
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + CodeFormatter.Indent + CSharpKeyword.RETURN + " " + varName + ";");
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + "}");
                            }
                        }
                        if (hasSet)
                        {
                            var indexOfType = TextSearch.LastIndexOfOrdinal(blockHeader, returnTypeName, indexOfName);
                            if (indexOfType == -1 && returnTypeName.IndexOf('>') > -1)
                            {
                                indexOfType = TextSearch.LastIndexOfOrdinal(blockHeader, returnTypeName.Replace(">[", "> ["), indexOfName);
                            }

                            string javaMethod;
                            if (indexOfType > -1)
                            {
                                // The setter is void and takes the property type as a single
                                // parameter named value. Example: "public void setX(int value)".
                                javaMethod = indentation + blockHeader.Substring(0, indexOfType).TrimStart() + CSharpKeyword.VOID + " " + JavaNaming.GetSetterName(name) + "(" + returnTypeName + " " + CSharpKeyword.VALUE + ")";
                                if (isAutoProperty)
                                {
                                    if (blockHeader.Contains("private set;"))
                                    {
                                        javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PUBLIC, CSharpKeyword.PRIVATE, false, true);
                                        javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PROTECTED, CSharpKeyword.PRIVATE, false, true);
                                        javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.INTERNAL, CSharpKeyword.PRIVATE, false, true);
                                    }
                                    else if (blockHeader.Contains("protected set;"))
                                    {
                                        javaMethod = CSharpProjectLogic.Replace(javaMethod, CSharpKeyword.PUBLIC, CSharpKeyword.PROTECTED, false, true);
                                    }
                                }
                                else
                                {
                                    javaMethod = javaMethod + ";";
                                }
                            }
                            else
                            {
                                javaMethod = blockHeader.Substring(0, indexOfName) + CSharpKeyword.VOID + " " + JavaNaming.GetSetterName(name) + "(" + returnTypeName + " " + CSharpKeyword.VALUE + ");";
                            }

                            if (attributes.IsObsolete)
                            {
                                javaMethod = indentation + "[Obsolete()]" + javaMethod.TrimStart();
                            }
                            if (attributes.IsWebMethod)
                            {
                                javaMethod = indentation + "[System.Web.Services.WebMethod()]" + javaMethod.TrimStart();
                            }
                            indexInMethodBody = indexInMethodBody + 1;
                            methodBodyLines.Insert(indexInMethodBody, javaMethod);
                            // The setter body assigns the value parameter to the backing field.
                            if (isAutoProperty)
                            {
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + "{");
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + CodeFormatter.Indent + varName + " = " + CSharpKeyword.VALUE + ";");
                                indexInMethodBody = indexInMethodBody + 1;
                                methodBodyLines.Insert(indexInMethodBody, indentation + "}");
                            }
                        }
                    }
                }
            }
            else
            {
                // The abstract keyword is detected here because multi-line accessors need it
                // repeated on each generated header.
                var isAbstract = CSharpProjectLogic.IndexOfCodeWord(blockHeader, CSharpKeyword.ABSTRACT, 0, true) > -1;
                // Members implementing an interface must be public in Java, so their accessors use
                // public whatever the header said.
                if (isInterfaceImplementation)
                {
                    visibility = CSharpKeyword.PUBLIC;
                }
                // "this [" is normalized to "this[" so a single search recognizes a multi-line
                // indexer.
                blockHeader = CSharpProjectLogic.ReplaceText(blockHeader, CSharpKeyword.THIS + " [", CSharpKeyword.THIS + "[", false, true);
                if (CSharpProjectLogic.IndexOfText(blockHeader, CSharpKeyword.THIS + "[", 0, true) > -1)
                {
                    // Points at the '[' right after "this", and GetInnerText returns the parameter
                    // text between the brackets.
                    var indexOfIndexerArrayStart = CSharpProjectLogic.IndexOfText(blockHeader, CSharpKeyword.THIS + "[", 0, true) + CSharpKeyword.THIS.Length;
                    var parameterContent = Brackets.GetInnerText(blockHeader, indexOfIndexerArrayStart);
                    ConvertPropertyAccessors(methodBodyLines, lineIndex, "this", returnTypeName, parameterContent, visibility, indentation, isAbstract, isSealed, isOverride, attributes.IsObsolete, isStatic);
                }
                else
                {
                    ConvertPropertyAccessors(methodBodyLines, lineIndex, basicName, returnTypeName, "", visibility, indentation, isAbstract, isSealed, isOverride, attributes.IsObsolete, isStatic);
                }
            }

            // Only a bracketed member not named this continues as a method. Properties and
            // indexers stop here, skipping parameter conversion and overload generation.
            if (treatAsMethod)
            {
                blockType = CodeBlockType.MethodBlock;
            }
            else
            {
                return;
            }
        }
        else if (isOperatorOverload)
        {
            blockType = CodeBlockType.OperatorBlock;
            var operatorName = basicName;
            // The true and false operators have no conversion. They are logged and the header is
            // left with the edits made so far.
            if ((operatorName == "true") || (operatorName == "false"))
            {
                ErrorLogger.Log(ErrorMessages.OperatorOverloadNotConverted);
                return;
            }
            CSharpToJavaConverter.ConvertOperatorDeclaration(ref blockHeader);
            basicName = MethodHeader.GetMethodName(blockHeader);
        }
        else if (isConstructor)
        {
            blockType = CodeBlockType.ConstructorBlock;
        }
        else
        {
            blockType = CodeBlockType.MethodBlock;
        }

        // Types in the signature are converted before the parameter list is split, so
        // ConvertParameters works on the converted text.
        SignatureConversion.ConvertSignatureTypes(ref blockHeader);

        List<String> parameters = null;
        List<String> parameterNames = null;
        List<String> defaultValues = null;
        var defaultParameterCount = 0;
        List<String> staticMethodTypeParameters;
        // Java static methods cannot use the enclosing class's type parameters. For static members
        // of a generic non-interface type, the type parameters they use are collected here and
        // declared on the method itself.
        if (isStatic && TypeContext.Current.HasTypeParameters && !TypeContext.Current.IsInterface)
        {
            staticMethodTypeParameters = new List<String>();
        }
        else
        {
            staticMethodTypeParameters = null;
        }

        // Looked up again because the header has been edited since the first lookup.
        indexOfParameterList = MethodHeader.IndexOfParameterList(blockHeader);
        if (indexOfParameterList > -1)
        {
            if (isConstructor && typeName.Length == 0)
            {
                ErrorLogger.Log(ErrorMessages.ConstructorOutsideOfType);
            }
            var textBeforeParameters = blockHeader.Substring(0, indexOfParameterList).TrimEnd().TrimStart();
            var nameWithoutParameters = CodeWords.GetWordBefore(textBeforeParameters, -1);
            // When the name before '(' differs from basicName, as with an explicit interface name
            // like "IFoo.Bar", it is replaced by basicName and the method is made public.
            if (!isConstructor && (nameWithoutParameters.Length > 0) && (nameWithoutParameters != basicName))
            {
                blockHeader = CSharpProjectLogic.Replace(blockHeader, CSharpKeyword.PRIVATE, CSharpKeyword.PUBLIC, false, true);
                blockHeader = CSharpProjectLogic.ReplaceText(blockHeader, nameWithoutParameters, basicName, false, true);
                indexOfParameterList = MethodHeader.IndexOfParameterList(blockHeader);
                textBeforeParameters = blockHeader.Substring(0, indexOfParameterList).Trim();
            }

            // The header must end with basicName at this point; cutting its length from the end
            // leaves the modifiers and return type.
            var modifiersAndReturnType = textBeforeParameters.Substring(0, textBeforeParameters.Length - basicName.Length).Trim();
            String modifiers;
            if (isConstructor)
            {
                returnTypeName = "";
                modifiers = modifiersAndReturnType;
            }
            else
            {
                // modifiers is whatever remains after removing the trailing type text. Example:
                // "public static List<T>" splits into "List<T>" and "public static".
                returnTypeName = TypeParsing.GetTrailingTypeName(modifiersAndReturnType);
                modifiers = modifiersAndReturnType.Substring(0, modifiersAndReturnType.Length - returnTypeName.Length).Trim();
                // A return type that is one of the type's parameters is recorded first.
                // ConvertParameters only adds types not already in the list, so it is not
                // repeated.
                if (staticMethodTypeParameters != null && TypeContext.Current.IsTypeParameter(returnTypeName))
                {
                    staticMethodTypeParameters.Add(returnTypeName);
                }
            }

            // An empty modifier set becomes private, except for interface members, whose modifiers
            // stay empty.
            if ((modifiers.Length == 0) && !isInterfaceMember)
            {
                modifiers = CSharpKeyword.PRIVATE;
            }
            var parameterNamesString = "";
            var parameterContent = Brackets.GetInnerTextTrimmed(blockHeader, indexOfParameterList);
            if (parameterContent.Length > 0)
            {
                // The this modifier of an extension method's first parameter is dropped, e.g.
                // "this string s" becomes "string s".
                if (TextSearch.StartsWithOrdinal(parameterContent, CSharpKeyword.THIS + " "))
                {
                    parameterContent = parameterContent.Substring(CSharpKeyword.THIS.Length + 1);
                }
                parameters = CSharpProjectLogic.Split(parameterContent, ',', false);
                parameterNames = new List<String>();
                defaultValues = new List<String>();

                // Passing null lists makes ConvertParameters skip recording ref and out names.
                if (refOutParameterNames == null)
                {
                    parameterNamesString = ConvertParameters(parameters, recordParameters, staticMethodTypeParameters, parameterNames, defaultValues, null, null, out defaultParameterCount, methodBodyLines, lineIndex, false, -1);
                }
                else
                {
                    parameterNamesString = ConvertParameters(parameters, recordParameters, staticMethodTypeParameters, parameterNames, defaultValues, refOutParameterNames.RefNames, refOutParameterNames.OutNames, out defaultParameterCount, methodBodyLines, lineIndex, false, -1);
                }
            }

            // The header is rebuilt from its parts: indentation, modifiers, return type, name and
            // converted parameters. Any text the header held after its parameter list is not
            // carried over.
            if (isConstructor)
            {
                blockHeader = indentation + ((modifiers.Length > 0) ? modifiers + " " : "") + basicName + "(" + parameterNamesString + ")";
            }
            else if (returnTypeName == CSharpKeyword.VOID)
            {
                blockHeader = indentation + ((modifiers.Length > 0) ? modifiers + " " : "") + CSharpKeyword.VOID + " " + basicName + "(" + parameterNamesString + ")";
                // Java places a generic method's type parameters before the return type, e.g.
                // "public <T> void Foo(T x)".
                if (genericConstraints.Length > 0)
                {
                    var indexOfVoid = CSharpProjectLogic.IndexOfCodeWord(blockHeader, CSharpKeyword.VOID, 0, true);
                    if (indexOfVoid > -1)
                    {
                        blockHeader = blockHeader.Insert(indexOfVoid, genericConstraints + " ");
                    }
                }
            }
            else
            {
                String javaType, arraySuffix, otherSuffix;
                // The return type is split into base name, array suffix and remaining suffix. The
                // base is mapped to its Java name, and the split is also reported through
                // returnType.
                TypeConversion.SplitType(returnTypeName, out javaType, out arraySuffix, out otherSuffix);
                returnType = new JavaDataType(javaType, arraySuffix, otherSuffix);
                var javaReturnType = TypeNames.ToJava(javaType, arraySuffix) + arraySuffix + otherSuffix;
                blockHeader = indentation + ((modifiers.Length > 0) ? modifiers + " " : "") + javaReturnType + " " + basicName + "(" + parameterNamesString + ")";
                if (genericConstraints.Length > 0)
                {
                    var indexOfReturnType = CSharpProjectLogic.IndexOfCodeWord(blockHeader, javaReturnType, 0, true);
                    if (indexOfReturnType > -1)
                    {
                        blockHeader = blockHeader.Insert(indexOfReturnType, genericConstraints + " ");
                    }
                }
            }
            // Type keywords left in type argument lists ("List<string>") get their Java names.
            StatementConversion.ConvertKeywords(ref blockHeader);
            // Bodiless declarations are closed with ';' so they stand as complete Java
            // declarations.
            if (hasNoBody)
            {
                blockHeader = blockHeader + ";";
            }
        }

        // Nothing is declared when no class type parameter was used in the return type or the
        // parameters.
        if (staticMethodTypeParameters != null && staticMethodTypeParameters.Count > 0)
        {
            var typeParameterList = "<";
            for (var i = 0; i < staticMethodTypeParameters.Count; i++)
            {
                if (i > 0)
                {
                    typeParameterList += ", ";
                }
                typeParameterList += staticMethodTypeParameters[i];
            }
            typeParameterList += ">";
            // The collected parameters are declared right after static, e.g. "public static <T, U>
            // T Foo(...)". A type parameter used twice is listed once.
            blockHeader = CSharpProjectLogic.Replace(blockHeader, CSharpKeyword.STATIC, CSharpKeyword.STATIC + " " + typeParameterList, false, true);
        }

        // One extra overload is created per optional parameter, when enabled in the options. C#
        // requires optional parameters to come last, so each overload drops one more of them from
        // the end.
        if (defaultParameterCount > 0 && !skipOverloadCreation && Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters)
        {
            var indexOfMethodEnd = MethodHeader.IndexOfParameterList(blockHeader);
            if (indexOfMethodEnd > 0)
            {
                ErrorLogger.Log(ErrorMessages.OverloadedMethodsCreated);
                var overloadIndentation = CSharpProjectLogic.GetLeadingWhitespace(blockHeader);
                // The overload reuses everything up to the '(', including indentation, modifiers,
                // return type and name.
                var overloadName = blockHeader.Substring(0, indexOfMethodEnd).TrimEnd();
                methodBodyBuilder.Append("\r\n");
                String targetMethodName;
                // Plain methods may have been renamed in FileContext.Current. In that case both
                // the overload's name and its forwarding target use the new name.
                if (!isConstructor && blockType != CodeBlockType.PropertyBlock && blockType != CodeBlockType.OperatorBlock)
                {
                    String renamedMethodName;
                    ConvertedMethod convertedMethod;
                    if (FileContext.Current.TryGetRenamedMethod(out renamedMethodName, out convertedMethod))
                    {
                        overloadName = CSharpProjectLogic.Replace(overloadName, basicName, renamedMethodName, false, true);
                        targetMethodName = renamedMethodName;
                    }
                    else
                    {
                        targetMethodName = basicName;
                    }
                }
                else
                {
                    targetMethodName = basicName;
                }

                // Example: for "int a, int b = 1, int c = 2" the count is 2. Overload 1 is (int a,
                // int b) forwarding (a, b, <c's default>), and overload 2 is (int a) forwarding
                // (a, <b's default>, <c's default>).
                for (var overloadNumber = 1; overloadNumber <= defaultParameterCount; overloadNumber++)
                {
                    CodeFormatter.ResetOverloadState();
                    var overloadParameters = "";
                    var forwardedArguments = "";
                    // The entries of parameters were trimmed and had their defaults cut off by
                    // ConvertParameters, so this is still C# text without "= value" parts.
                    var keptParameterCount = parameters.Count - overloadNumber;
                    for (var j = 0; j < keptParameterCount; j++)
                    {
                        var parameter = parameters[j].Trim();
                        // These parameter strings skipped ConvertParameters' output, so ref and
                        // out parameters are wrapped here in the package-qualified helper classes,
                        // e.g. "ref int x" becomes "<ref helper><int> x".
                        if (TextSearch.StartsWithOrdinal(parameter, CSharpKeyword.REF + " "))
                        {
                            var name = CodeWords.GetWordBefore(parameter, -1);
                            if (name.Length > 0)
                            {
                                var rest = parameter.Substring(CSharpKeyword.REF.Length + 1);
                                var type = rest.Substring(0, rest.Length - name.Length).Trim();
                                parameter = DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + "<" + type + "> " + name;
                            }
                        }
                        else if (TextSearch.StartsWithOrdinal(parameter, CSharpKeyword.OUT + " "))
                        {
                            var name = CodeWords.GetWordBefore(parameter, -1);
                            if (name.Length > 0)
                            {
                                var rest = parameter.Substring(CSharpKeyword.OUT.Length + 1);
                                var type = rest.Substring(0, rest.Length - name.Length).Trim();
                                parameter = HelperClasses.OutObjectClassNamePackageQualified + "<" + type + "> " + name;
                            }
                        }
                        else if (parameter.StartsWith('['))
                        {
                            var indexOfAttributeEnd = Brackets.IndexOfClosing(parameter, 0);
                            if (indexOfAttributeEnd > -1 && indexOfAttributeEnd + 1 < parameter.Length)
                            {
                                parameter = parameter.Substring(indexOfAttributeEnd + 1).TrimStart();
                            }
                        }
                        if (j == 0)
                        {
                            overloadParameters += parameter;
                            forwardedArguments += parameterNames[j];
                        }
                        else
                        {
                            overloadParameters = overloadParameters + ", " + parameter;
                            forwardedArguments = forwardedArguments + ", " + parameterNames[j];
                        }
                    }
                    // The dropped optional parameters are forwarded as their converted default
                    // values. When k is 0 every parameter was dropped, so no comma comes first.
                    for (var k = keptParameterCount; k < parameters.Count; k++)
                    {
                        if (k == 0)
                        {
                            forwardedArguments += defaultValues[k];
                        }
                        else
                        {
                            forwardedArguments = forwardedArguments + ", " + defaultValues[k];
                        }
                    }
                    // The modifiers are adjusted, and then the statement, identifier and keyword
                    // conversions run, because the overload's parameters are still in C# form.
                    var overloadHeader = overloadName + "(" + overloadParameters + ")";
                    if (!isConstructor)
                    {
                        SignatureConversion.ConvertOverloadModifiers(ref overloadHeader, isStatic, adjustOverloadModifiers);
                    }
                    SignatureConversion.ConvertStatement(ref overloadHeader);
                    StatementConversion.ConvertIdentifiers(ref overloadHeader, true);
                    StatementConversion.ConvertKeywords(ref overloadHeader);
                    // Interface and abstract overloads are declarations ending in ';' and get no
                    // body.
                    if (isInterfaceMember | isAbstractMethod)
                    {
                        methodBodyBuilder.Append("\r\n" + overloadHeader + ";");
                    }
                    else
                    {
                        methodBodyBuilder.Append("\r\n" + overloadHeader);
                        methodBodyBuilder.Append("\r\n" + overloadIndentation + "{");
                    }
                    if (!isInterfaceMember && !isAbstractMethod)
                    {
                        String forwardingCall;
                        if (isConstructor)
                        {
                            // Constructor overloads chain to the full constructor through
                            // this(...).
                            forwardingCall = "this(" + forwardedArguments + ");";
                        }
                        else
                        {
                            // A void method just calls the full method, while any other method
                            // returns its result.
                            if (TextSearch.IndexOfOrdinal(blockHeader, " " + CSharpKeyword.VOID + " ", 0) > -1)
                            {
                                forwardingCall = CSharpKeyword.THIS + "." + targetMethodName + "(" + forwardedArguments + ");";
                            }
                            else
                            {
                                forwardingCall = CSharpKeyword.RETURN + " " + CSharpKeyword.THIS + "." + targetMethodName + "(" + forwardedArguments + ");";
                            }
                            // Identifiers are converted with the this. prefix in place, and the
                            // prefix is removed afterwards.
                            StatementConversion.ConvertIdentifiers(ref forwardingCall, false);
                            forwardingCall = CSharpProjectLogic.Replace(forwardingCall, CSharpKeyword.THIS + ".", "", false, true);
                        }
                        methodBodyBuilder.Append("\r\n" + overloadIndentation + CodeFormatter.Indent + forwardingCall);
                        methodBodyBuilder.Append("\r\n" + overloadIndentation + "}\r\n");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the comma-joined Java parameter list. Each entry of parameters is trimmed in place
    /// and loses its "= default" part. parameterNames and defaultValues grow with each parameter,
    /// with "" for a required one. Ref and out names, static type parameters and variable
    /// registrations are recorded as side effects.
    /// </summary>
    public static string ConvertParameters(List<string> parameters, bool recordParameters, List<string> staticMethodTypeParameters, List<string> parameterNames, List<string> defaultValues, List<string> refParameterNames, List<string> outParameterNames, out int defaultParameterCount, List<string> methodBodyLines, int lineIndex, bool isLambda, int lambdaScopeLevel)
    {
        defaultParameterCount = 0;
        var result = "";
        for (var i = 0; i < parameters.Count; i++)
        {
            parameters[i] = parameters[i].Trim();

            String parameterName, typeSuffix, dataType, arrayBrackets, modifiers;
            bool isOptional;
            String defaultValue;
            bool isArgList, isReadOnly;
            // ParseParameter splits the text into name, type, type suffix, array brackets,
            // modifiers, default value and the arglist and readonly flags.
            MethodHeader.ParseParameter(parameters[i], isLambda, out parameterName, out typeSuffix, out dataType, out arrayBrackets, out modifiers, out isOptional, out defaultValue, out isArgList, out isReadOnly);

            var hasNoType = isLambda && dataType.Length == 0;
            if (hasNoType)
            {
                dataType = "object";
            }
            if (staticMethodTypeParameters != null && TypeContext.Current.IsTypeParameter(dataType) && !staticMethodTypeParameters.Contains(dataType))
            {
                staticMethodTypeParameters.Add(dataType);
            }
            parameterNames.Add(parameterName);

            // __arglist replaces the whole result, discarding parameters converted before it, and
            // stops the loop.
            if (isArgList)
            {
                result = "__arglist";
                ErrorLogger.Log(ErrorMessages.ArgListKeyword);
                break;
            }
            if (dataType == "dynamic")
            {
                ErrorLogger.Log(ErrorMessages.DynamicKeyword);
            }

            var javaDataType = TypeNames.ToJava(dataType, typeSuffix);

            // The default value is converted for the Java type, and a "default(...)" form becomes
            // null. Example: "int b = 1" leaves "int b" in parameters and the converted value in
            // defaultValues.
            if (defaultValue.Length > 0)
            {
                var indexOfEquals = parameters[i].IndexOf('=');

                defaultParameterCount = defaultParameterCount + 1;
                var defaultValueConverter = new DefaultValueConverter(javaDataType, typeSuffix, arrayBrackets);
                defaultValueConverter.Convert(ref defaultValue, "", false, false);
                if (TextSearch.StartsWithOrdinal(defaultValue, "default("))
                {
                    defaultValue = CSharpKeyword.NULL;
                }
                defaultValues.Add(defaultValue);
                parameters[i] = parameters[i].Substring(0, indexOfEquals).TrimEnd();
            }
            else
            {
                defaultValues.Add("");
            }

            // Only types that TypeNames.ToJava leaves unchanged are checked for a type-parameter
            // modifier, based on the method body lines. A modifier found replaces the Java type
            // text.
            var typeParamMod = TypeParameterModifier.None;
            if (javaDataType == dataType)
            {
                typeParamMod = TypeParameterModifiers.Determine(dataType, parameterName, methodBodyLines, lineIndex);
                if (typeParamMod != TypeParameterModifier.None)
                {
                    javaDataType = TypeParameterModifiers.ToJava(typeParamMod);
                }
            }

            var isRef = false;
            var isOut = false;
            // The out keyword is recognized unless the modifiers begin with an Out attribute, in
            // short or fully qualified form.
            if (CSharpProjectLogic.IndexOfCodeWord(modifiers, CSharpKeyword.OUT, 0, true) > -1 && !CSharpProjectLogic.StartsWith(modifiers, 0, "[Out", false, true) && !CSharpProjectLogic.StartsWith(modifiers, 0, "[System.Runtime.InteropServices.Out", false, true))
            {
                isOut = true;
                modifiers = CSharpProjectLogic.Replace(modifiers, CSharpKeyword.OUT, "", false, true);
                CSharpProjectLogic.Trim(ref modifiers);
            }
            else if (CSharpProjectLogic.IndexOfCodeWord(modifiers, CSharpKeyword.REF, 0, true) > -1)
            {
                isRef = true;
                modifiers = CSharpProjectLogic.Replace(modifiers, CSharpKeyword.REF, "", false, true);
                CSharpProjectLogic.Trim(ref modifiers);
            }

            // Attributes on a parameter are converted in the modifiers text and logged.
            if (modifiers.StartsWith('['))
            {
                AttributeFlags parameterAttributes;
                String attributeText;
                SignatureConversion.ConvertAttributes(ref modifiers, out parameterAttributes, out attributeText);
                ErrorLogger.Log(ErrorMessages.Attributes);
            }
            bool varargs;
            if (CSharpProjectLogic.IndexOfCodeWord(modifiers, "params", 0, true) > -1)
            {
                modifiers = CSharpProjectLogic.Replace(modifiers, "params", "", false, true);
                varargs = true;
            }
            else
            {
                varargs = false;
            }

            var convertedParameter = "";
            if (isReadOnly)
            {
                convertedParameter = CSharpKeyword.FINAL + " ";
            }

            // Java varargs take the element type. "params int[] x" becomes "int... x", and "params
            // int[][] x" keeps the brackets after the first pair: "int[]... x".
            if (varargs)
            {
                var indexOfInnerBrackets = TextSearch.IndexOfOrdinal(arrayBrackets, "][");
                if (indexOfInnerBrackets > -1)
                {
                    convertedParameter = convertedParameter + javaDataType + typeSuffix + arrayBrackets.Substring(indexOfInnerBrackets + 1) + "... " + parameterName;
                }
                else
                {
                    convertedParameter = convertedParameter + javaDataType + typeSuffix + "... " + parameterName;
                }
            }
            else if (hasNoType)
            {
                convertedParameter += parameterName;
            }
            else if (isRef | isOut)
            {
                // Ref and out parameters are wrapped in a generic helper type. The "name.<value
                // field>" reference is registered with the original type so that uses of the
                // wrapped value keep their type.
                string valueFieldReference;
                if (isRef)
                {
                    if (refParameterNames != null)
                    {
                        refParameterNames.Add(parameterName);
                    }
                    convertedParameter = convertedParameter + (modifiers.Length > 0 ? modifiers + " " : "") + DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified + "<" + javaDataType + typeSuffix + arrayBrackets + "> " + parameterName;
                    valueFieldReference = parameterName + "." + DotNetToJavaHelperClasses.RefArgValueFieldName;
                }
                else
                {
                    if (outParameterNames != null)
                    {
                        outParameterNames.Add(parameterName);
                    }
                    convertedParameter = convertedParameter + (modifiers.Length > 0 ? modifiers + " " : "") + HelperClasses.OutObjectClassNamePackageQualified + "<" + javaDataType + typeSuffix + arrayBrackets + "> " + parameterName;
                    valueFieldReference = parameterName + "." + HelperClasses.OutArgValueFieldName;
                }
                // Lambda parameters are registered at the lambda's scope level, and all others at
                // level 0.
                FileContext.Current.RegisterVariable(valueFieldReference, typeSuffix, arrayBrackets, false, dataType, false, isLambda ? lambdaScopeLevel : 0, TypeParameterModifier.None);
            }
            else
            {
                convertedParameter = convertedParameter + (modifiers.Length > 0 ? modifiers + " " : "") + javaDataType + typeSuffix + arrayBrackets + " " + parameterName;
            }

            // Registration can return a new name for the parameter, which is then substituted into
            // the converted text.
            if (recordParameters)
            {
                var registration = FileContext.Current.RegisterVariable(parameterName, typeSuffix, arrayBrackets, false, dataType, false, isLambda ? lambdaScopeLevel : 0, typeParamMod);
                if (registration != null && registration.NewName.Length > 0)
                {
                    convertedParameter = CSharpProjectLogic.Replace(convertedParameter, parameterName, registration.NewName, false, true);
                }
            }
            if (i == 0)
            {
                result = convertedParameter;
            }
            else
            {
                result = result + ", " + convertedParameter;
            }
        }
        // Default values in lambda parameters are counted like any others, but are logged here
        // instead of producing overloads.
        if (isLambda && defaultParameterCount > 0)
        {
            ErrorLogger.Log(ErrorMessages.LambdaDefaultParameterValue);
        }
        return result;
    }

    /// <summary>
    /// Rewrites a property whose accessors sit on the lines after startLineIndex. Its closing brace
    /// and first lone "{" become "ignore", each get and set line becomes a Java method header, and
    /// the remaining lines are shifted left by the accessors' extra indentation.
    /// </summary>
    private static void ConvertPropertyAccessors(List<string> methodBodyLines, int startLineIndex, string propertyName, string propertyType, string indexerParameters, string visibility, string indent, bool isAbstract, bool isSealed, bool isOverride, bool isObsolete, bool isStatic)
    {
        // When no block end is found, endLineIndex is -1 and the loop below does not run.
        var endLineIndex = LineSearch.IndexOfBlockEnd(methodBodyLines, startLineIndex);
        if (endLineIndex > -1)
        {
            methodBodyLines[endLineIndex] = "ignore";
        }
        var baseIndentLength = indent.Length;
        var accessorIndentLength = 0;
        // Each modifier carries its own trailing space, so the empty and non-empty cases
        // concatenate cleanly.
        var accessorModifiers = (isStatic ? CSharpKeyword.STATIC + " " : "") + (isAbstract ? CSharpKeyword.ABSTRACT + " " : "") + (isSealed ? CSharpKeyword.SEALED + " " : "") + (isOverride ? CSharpKeyword.OVERRIDE + " " : "");
        var openingBraceRemoved = false;
        var getterFound = false;
        var setterFound = false;
        for (var lineIndex = startLineIndex + 1; lineIndex < endLineIndex; lineIndex++)
        {
            var line = methodBodyLines[lineIndex].TrimEnd();
            // Comment lines are handled first. Once an accessor has set a deeper indent, they
            // shift left like code lines. Before any accessor, a comment indented by more than
            // four spaces loses four.
            if (CSharpProjectLogic.StartsWith(line, 0, Comments.LineCommentStart, true, true))
            {
                if (accessorIndentLength > baseIndentLength)
                {
                    // Example: accessors at 8 spaces and property at 4 give an excess of 4, so a
                    // line at 12 spaces moves to 8. Lines indented less than the excess are left
                    // as they are.
                    var lineIndentLength = line.Length - line.TrimStart().Length;
                    var excessIndentLength = accessorIndentLength - baseIndentLength;
                    if (lineIndentLength >= excessIndentLength)
                    {
                        methodBodyLines[lineIndex] = new string(' ', lineIndentLength - excessIndentLength) + methodBodyLines[lineIndex].TrimStart();
                    }
                }
                else if (!getterFound && !setterFound)
                {
                    var trimmedLine = line.TrimStart();
                    if (trimmedLine.StartsWith('/'))
                    {
                        var lineIndentLength = line.Length - trimmedLine.Length;
                        if (lineIndentLength > 4)
                        {
                            methodBodyLines[lineIndex] = new string(' ', lineIndentLength - 4) + trimmedLine;
                        }
                    }
                }
            }
            else
            {
                string trailingComment;
                // The trailing comment is split off so the keyword tests see only code, and it is
                // appended again after the generated header.
                Comments.SplitTrailingComment(ref line, out trailingComment);
                // The first line holding only "{" is the property's opening brace and is dropped.
                if (!openingBraceRemoved && line.Trim() == "{")
                {
                    methodBodyLines[lineIndex] = "ignore";
                    openingBraceRemoved = true;
                }
                else
                {
                    var isGetter = false;
                    // A bare "get" uses the property's visibility. A line containing get as a code
                    // word, such as "protected get", uses that line's own visibility instead.
                    if (!getterFound && line.Trim() == CSharpKeyword.GET)
                    {
                        var getterHeader = indent + visibility + " " + accessorModifiers + propertyType + " ";
                        if (isObsolete)
                        {
                            getterHeader = indent + "[Obsolete()]" + getterHeader.TrimStart();
                        }
                        methodBodyLines[lineIndex] = getterHeader;
                        isGetter = true;
                    }
                    else if (!getterFound && CSharpProjectLogic.IndexOfCodeWord(line, CSharpKeyword.GET, 0, true) > -1)
                    {
                        var accessorVisibility = MethodHeader.GetVisibility(line);
                        var getterHeader = indent + accessorVisibility + " " + accessorModifiers + propertyType + " ";
                        if (isObsolete)
                        {
                            getterHeader = indent + "[Obsolete()]" + getterHeader.TrimStart();
                        }
                        methodBodyLines[lineIndex] = getterHeader;
                        isGetter = true;
                    }

                    if (isGetter)
                    {
                        getterFound = true;
                        // The accessor's own indentation sets how far its body lines are shifted
                        // left.
                        accessorIndentLength = CSharpProjectLogic.GetLeadingWhitespace(line).Length;
                        // Indexers produce get(parameters), and properties produce the getter name
                        // for the property.
                        if (indexerParameters.Length > 0)
                        {
                            methodBodyLines[lineIndex] = methodBodyLines[lineIndex] + "get(" + indexerParameters + ")";
                        }
                        else
                        {
                            methodBodyLines[lineIndex] = methodBodyLines[lineIndex] + JavaNaming.GetGetterName(propertyName) + "()";
                        }
                        methodBodyLines[lineIndex] += trailingComment.Length > 0 ? " " + Comments.LineCommentStart + trailingComment : "";
                    }
                    else
                    {
                        var isSetter = false;
                        // Setters follow the same two forms as getters, with a void return and a
                        // value parameter of the property type.
                        if (!setterFound && line.Trim() == CSharpKeyword.SET)
                        {
                            var setterHeader = indent + visibility + " " + accessorModifiers + CSharpKeyword.VOID + " ";
                            if (isObsolete)
                            {
                                setterHeader = indent + "[Obsolete()]" + setterHeader.TrimStart();
                            }
                            methodBodyLines[lineIndex] = setterHeader;
                            isSetter = true;
                        }
                        else if (!setterFound && CSharpProjectLogic.IndexOfCodeWord(line, CSharpKeyword.SET, 0, true) > -1)
                        {
                            var accessorVisibility = MethodHeader.GetVisibility(line);
                            var setterHeader = indent + accessorVisibility + " " + accessorModifiers + CSharpKeyword.VOID + " ";
                            if (isObsolete)
                            {
                                setterHeader = indent + "[Obsolete()]" + setterHeader.TrimStart();
                            }
                            methodBodyLines[lineIndex] = setterHeader;
                            isSetter = true;
                        }

                        if (isSetter)
                        {
                            setterFound = true;
                            accessorIndentLength = CSharpProjectLogic.GetLeadingWhitespace(line).Length;
                            if (indexerParameters.Length > 0)
                            {
                                methodBodyLines[lineIndex] = methodBodyLines[lineIndex] + "set(" + indexerParameters + ", " + propertyType + " " + CSharpKeyword.VALUE + ")";
                            }
                            else
                            {
                                methodBodyLines[lineIndex] = methodBodyLines[lineIndex] + JavaNaming.GetSetterName(propertyName) + "(" + propertyType + " " + CSharpKeyword.VALUE + ")";
                            }
                            methodBodyLines[lineIndex] += trailingComment.Length > 0 ? " " + Comments.LineCommentStart + trailingComment : "";
                        }
                        else if (accessorIndentLength > baseIndentLength)
                        {
                            var lineIndentLength = line.Length - line.TrimStart().Length;
                            var excessIndentLength = accessorIndentLength - baseIndentLength;
                            if (lineIndentLength >= excessIndentLength)
                            {
                                methodBodyLines[lineIndex] = new string(' ', lineIndentLength - excessIndentLength) + methodBodyLines[lineIndex].TrimStart();
                            }
                        }
                    }
                }
            }
        }
    }
}
