/// <summary>
/// Rewrites single lines of C# source text into Java text and appends generated Java members to a
/// StringBuilder. Assembly attributes become constant fields: ConvertAssemblyAttribute collects
/// them into a list that AppendAssemblyInfoClass later writes out. Other methods map XML doc tags
/// to Javadoc, turn delegate creations into method references or lambdas, and split
/// multi-dimensional indexers. They also add or remove clone calls and emit clone methods, fill
/// optional arguments and insert narrowing casts. ConvertDelegateCreations uses
/// GetLambdaExpressionBody and FormatLambda to build lambda text. State comes from the shared
/// Options, ConversionState, TypeScope, CurrentTypeInfo and ProjectTypeInfo singletons, and the
/// scanning loops stop early when AppCore.IsCancelled is set.
/// </summary>
internal static class JavaConversionHelper
{
   public const string CloneMethodName = "clone";
   /// <summary>
   /// Writes nothing when the option is off or no fields were collected, so an empty AssemblyInfo
   /// class is never emitted; each collected field is indented one unit inside the class body.
   /// </summary>
   public static void AppendAssemblyInfoClass(System.Collections.Generic.List<string> fields, System.Text.StringBuilder output)
   {
      if (Options.CSharpToJavaOptions.ConvertAssemblyInfoAttributesToFields && fields.Count > 0)
      {
         output.Append("\r\n\r\npublic final class AssemblyInfo");
         output.Append("\r\n{");
         foreach (string field in fields)
            output.Append("\r\n" + Formatting.IndentUnit + field);
         output.Append("\r\n}");
         output.Append("\r\n");
      }
   }

   /// <summary>
   /// Returns true only when the line was turned into a field and added to the list; on false the
   /// caller keeps the line as it was. For example, an assembly title attribute with a non-empty
   /// string argument yields "public static final &lt;Java string name&gt; AssemblyTitle = "...";".
   /// </summary>
   public static bool ConvertAssemblyAttribute(string line, string fileName, System.Collections.Generic.List<string> fields)
   {
      if (ConversionState.IsAssemblyInfoFile || fileName == "AssemblyInfo.java")
      {
         if (Options.CSharpToJavaOptions.ConvertAssemblyInfoAttributesToFields)
         {
            string str = line.TrimStart();
            if (TextHelper.StartsWith(str, "[assembly:"))
            {
               // The line starts with "[assembly:", so this is the colon of that prefix; the check
               // makes sure some text follows it to read the attribute name from.
               int i = str.IndexOf(':');
               if (i + 1 < str.Length)
               {
                  string identifier = IdentifierHelper.ReadIdentifier(str.Substring(i + 1).TrimStart(), 0);
                  if (identifier.Length > 0)
                  {
                     int parenthesisStart = str.IndexOf('(');
                     if (parenthesisStart > -1)
                     {
                        // An unbalanced or multi-line argument list gives -1 and leaves the line
                        // unconverted.
                        int closerIndex = BracketHelper.FindCloser(str, parenthesisStart);
                        if (closerIndex > -1)
                        {
                           string parameters = BracketHelper.GetTrimmedContent(str, parenthesisStart, closerIndex);
                           if (parameters.Length > 0)
                           {
                              string type;
                              // A string literal of length 2 is just the two quotes, so empty
                              // strings are not turned into fields.
                              if (StringUtility.IsStringLiteral(parameters) && parameters.Length > 2)
                                 type = JavaTypeNames.GetName(BuiltInType.String);
                              else if (StringUtility.IsBooleanLiteral(parameters))
                                 type = JavaTypeNames.GetName(BuiltInType.Boolean);
                              else if (NumericLiteralHelper.IsIntegerLiteral(parameters))
                                 type = JavaTypeNames.GetName(BuiltInType.Int);
                              else if (NumericLiteralHelper.IsFloatingPointLiteral(parameters))
                                 type = JavaTypeNames.GetName(BuiltInType.Double);
                              else
                                 type = "";
                              // Any argument that is not recognised as one of these literals
                              // leaves type empty, so the method falls through and returns false.
                              if (type.Length > 0)
                              {
                                 fields.Add("public static final " + type + " " + identifier + " = " + parameters + ";");
                                 return true;
                              }
                           }
                        }
                     }
                  }
               }
            }
         }
      }
      return false;
   }

   public static void ConvertDocumentationComment(ref string line)
   {
      line = StringUtility.ReplaceText(line, "<summary>", "", false, true);
      line = StringUtility.ReplaceText(line, "<remarks>", "", false, true);
      line = StringUtility.ReplaceText(line, "<para>", "<p>", false, true);
      line = StringUtility.ReplaceText(line, "<returns>", "@return ", false, true);
      line = StringUtility.ReplaceText(line, "</summary>", "", false, true);
      line = StringUtility.ReplaceText(line, "</remarks>", "", false, true);
      line = StringUtility.ReplaceText(line, "</exception>", "", false, true);
      line = StringUtility.ReplaceText(line, "</param>", "", false, true);
      line = StringUtility.ReplaceText(line, "</returns>", "", false, true);
      line = StringUtility.ReplaceText(line, "</seealso>", "", false, true);
      line = StringUtility.ReplaceText(line, "</para>", "</p>", false, true);
      // Parallel arrays: the tag at position i is replaced by the Javadoc tag at the same
      // position.
      var tags = new string[] { "exception cref", "param name", "seealso cref" };
      var replaceTags = new string[] { "@exception", "@param", "@see" };
      for (int i = 0; i < tags.Length; i++)
      {
         string tag = tags[i];
         int index = -1;
         while ((index = StringUtility.IndexOfCode(line, "<" + tag, index + 1, true)) > -1)
         {
            // Returning here leaves the line only partly converted.
            if (AppCore.IsCancelled)
               return;
            // Despite its name, quoteStart is the index of the tag's closing '>', and quoteEnd is
            // the last quote before it, which closes the attribute value.
            int quoteStart = BracketHelper.FindCloser(line, index);
            if (quoteStart > -1)
            {
               int quoteEnd = TextHelper.LastIndexOf(line, "\"", quoteStart);
               if (quoteEnd > -1)
               {
                  string replaceTag;
                  // A self-closing seealso becomes an inline link. For example, <seealso
                  // cref="Foo.Bar(int)"/> ends as {@link Foo#Bar(...)}, and the '/' is overwritten
                  // with the closing brace.
                  if (line[quoteStart - 1] == '/' && tags[i] == "seealso cref")
                  {
                     TextHelper.IndexOf(line, "/>", quoteEnd);
                     replaceTag = "{@link";
                     line = TextHelper.ReplaceAt(line, quoteStart - 1, '}');
                  }
                  else
                     replaceTag = replaceTags[i];
                  // Taken before any removal. The '=' lies before every character removed below,
                  // so equalsIndex can still be compared with this earlier position.
                  int greaterThanIndex = StringUtility.IndexOfTagEnd(line, quoteEnd);
                  // Characters are removed from right to left: the '>', then the closing quote,
                  // then the opening quote. Removing them in this order keeps each earlier index
                  // valid, and a space is inserted so the text after the tag stays separated from
                  // the name.
                  line = line.Remove(quoteStart, 1);
                  if (quoteStart < line.Length && line[quoteStart] != ' ')
                     line = line.Insert(quoteStart, " ");
                  line = line.Remove(quoteEnd, 1);
                  line = line.Remove(line.IndexOf('"', index), 1);
                  int equalsIndex = line.IndexOf('=', index);
                  if (equalsIndex < greaterThanIndex)
                  {
                     string theRest = line.Substring(equalsIndex + 1);
                     int parenIndex = theRest.IndexOf('(');
                     if (parenIndex > -1)
                     {
                        string theRest2 = theRest.Substring(parenIndex);
                        TypeNameConverter.ConvertTypeNames(ref theRest2);
                        GenericTypeConverter.ConvertGenerics(ref theRest2);
                        string newMethod = theRest.Substring(0, parenIndex);
                        // Javadoc separates the type from the member with '#'. Only the part
                        // before '(' is changed, so dots in parameter types stay as they are.
                        newMethod = newMethod.Replace('.', '#');
                        line = line.Substring(0, equalsIndex + 1) + newMethod + theRest2;
                     }
                     // Replaces everything from '<' through '=' with the Javadoc tag, so <param
                     // name=x becomes @param x.
                     line = TextHelper.ReplaceSubstring(line, index, 1 + equalsIndex - index, replaceTag + " ");
                  }
               }
            }
         }
      }
   }
   /// <summary>
   /// Produces a one-element list holding the lambda's expression body plus ';'. In new
   /// Func&lt;int&gt;(() =&gt; x + 1), the arrow lies inside the outer parentheses, so the text
   /// runs up to that ')' and is cut at the first top-level comma, giving "x + 1;".
   /// </summary>
   public static void GetLambdaExpressionBody(string line, int arrowIndex, out System.Collections.Generic.List<string> bodyLines)
   {
      int startIndex = arrowIndex + 2;
      string declarator;
      if (BracketHelper.IsWithin(line, arrowIndex, BracketType.Round))
      {
         int parenthesisIndex = BracketHelper.FindOpener(line, arrowIndex, BracketType.Round);
         int closerIndex = BracketHelper.FindCloser(line, parenthesisIndex);
         if (closerIndex > -1)
            declarator = StringUtility.SplitTopLevel(line.Substring(startIndex, closerIndex - startIndex).Trim(), ',', false)[0];
         else
            declarator = line.Substring(startIndex).Trim().TrimEnd(';');
      }
      else
         declarator = line.Substring(startIndex).Trim().TrimEnd(';');
      string enclosingTypeName = TypeScope.Instance.GetEnclosingTypeName();
      // Whole-word "this" is qualified with the enclosing type, e.g. this.count becomes
      // Outer.this.count; nothing changes when no enclosing type name is known.
      if (enclosingTypeName.Length > 0)
         declarator = StringUtility.ReplaceWholeWord(declarator, "this", enclosingTypeName + ".this", true, true);
      bodyLines = new System.Collections.Generic.List<string>();
      bodyLines.Add(declarator + ";");
   }

   /// <summary>
   /// Checks each "new" on the line. Creations that match a known delegate by name and
   /// type-argument count are replaced in place, either by a method reference, a lambda or the
   /// plain argument; other "new" expressions are skipped.
   /// </summary>
   public static void ConvertDelegateCreations(ref string line, System.Collections.Generic.List<string> lines, int lineIndex)
   {
      int index = -1;
      while ((index = StringUtility.IndexOfKeyword(line, "new", index + 1, true)) > -1)
      {
         if (AppCore.IsCancelled)
            return;
         int nameStart = index + "new".Length;
         string objectName = IdentifierHelper.ReadIdentifier(line, nameStart);
         string diamondOperator = "";
         // Index just past the type name as it appears after "new", where either generic form of
         // type arguments may follow.
         int afterNameIndex = TextHelper.IndexOf(line, objectName, nameStart) + objectName.Length;
         if (StringUtility.NextNonWhitespaceChar(line, afterNameIndex) == '<')
         {
            int diamondStart = line.IndexOf('<', afterNameIndex);
            int diamondEnd = BracketHelper.FindAngleBracketCloser(line, diamondStart);
            if (diamondEnd > -1)
               diamondOperator = line.Substring(diamondStart, 1 + diamondEnd - diamondStart);
         }
         else if (StringUtility.MatchesAt(line, afterNameIndex, "(Of ", true, true))
         {
            int parenthesisStart = line.IndexOf('(', afterNameIndex);
            int parenthesisEnd = BracketHelper.FindCloser(line, parenthesisStart);
            if (parenthesisEnd > -1)
               diamondOperator = line.Substring(parenthesisStart, 1 + parenthesisEnd - parenthesisStart);
         }
         // The count goes to the lookups with the name, so a lookup needs both the name and the
         // number of type arguments to match.
         int typeArgumentCount = TypeArgumentHelper.CountTypeArguments(diamondOperator);
         string typeParameters;
         bool returnsValue;
         string lambdaParameters;
         string signature;
         string argumentList;
         bool isDelegate = CurrentTypeInfo.Instance.TryGetDelegate(objectName, typeArgumentCount, out typeParameters, out returnsValue, out lambdaParameters, out signature, out argumentList);
         // The current type is searched first, then the whole project; if neither knows the name,
         // this creation is left alone.
         if (!isDelegate)
         {
            isDelegate = ProjectTypeInfo.Instance.TryGetDelegate(objectName, typeArgumentCount, out typeParameters, out returnsValue, out lambdaParameters, out signature, out argumentList);
            if (!isDelegate)
               continue;
         }
         if (isDelegate)
         {
            string ownerType;
            bool typeContainsOwnerInName;
            string qualifier;
            int argumentStart, argumentEnd;
            bool isLambda;
            DelegateCreationParser.ParseArgument(line, index, out ownerType, out typeContainsOwnerInName, out qualifier, out argumentStart, out argumentEnd, out isLambda);
            if (ownerType.Length > 0)
            {
               // A null argument is left unchanged.
               if (IdentifierHelper.IsQualifiedIdentifier(ownerType) && ownerType != "null")
               {
                  string indentation = StringUtility.GetIndentation(line);
                  // When this flag is false, the whole creation is replaced by the argument text
                  // alone, e.g. new Handler(existing) becomes existing.
                  if (typeContainsOwnerInName)
                  {
                     if (Options.Java.TargetsJava8)
                     {
                        string completeType;
                        // For example, new Handler(obj.OnClick) becomes obj::OnClick; an
                        // unqualified name uses the parsed qualifier or falls back to this::Name.
                        // The replaced span runs from "new" through argumentEnd.
                        int dotIndex = ownerType.LastIndexOf('.');
                        if (dotIndex > -1)
                           completeType = TextHelper.ReplaceAt(ownerType, dotIndex, "::");
                        else if (qualifier.Length > 0)
                           completeType = qualifier + "::" + ownerType;
                        else
                           completeType = "this::" + ownerType;
                        line = TextHelper.ReplaceSubstring(line, index, 1 + argumentEnd - index, completeType);
                     }
                     else
                     {
                        // Before Java 8 targets, a lambda that calls ownerType is built instead;
                        // the trailing ';' is trimmed because the result sits inside an
                        // expression.
                        string formattedQualifier = FormatLambda(objectName, diamondOperator, indentation, typeParameters, returnsValue, lambdaParameters, signature, argumentList, ownerType, false, true, null, "");
                        line = TextHelper.ReplaceSubstring(line, index, 1 + argumentEnd - index, formattedQualifier.TrimEnd(';'));
                     }
                  }
                  else
                     line = TextHelper.ReplaceSubstring(line, index, 1 + argumentEnd - index, ownerType);
               }
            }
            else
            {
               bool hasBody = false;
               bool isInitializationExpression = false;
               System.Collections.Generic.List<string> formattedBodyLines = null;
               int arrowIndex = -1;
               if (isLambda)
               {
                  arrowIndex = TextHelper.IndexOf(line, "=>", argumentStart);
                  // A non-negative argumentEnd means the argument closes on this line, and only
                  // then is the expression body extracted.
                  if (argumentEnd > -1)
                     hasBody = true;
                  if (arrowIndex > -1)
                  {
                     if (hasBody)
                     {
                        GetLambdaExpressionBody(line, arrowIndex, out formattedBodyLines);
                        isInitializationExpression = true;
                     }
                  }
                  if (isInitializationExpression)
                  {
                     string lambdaIndentation = StringUtility.GetIndentation(line);
                     string lambda = FormatLambda(objectName, diamondOperator, lambdaIndentation, typeParameters, returnsValue, lambdaParameters, signature, argumentList, "", false, true, formattedBodyLines, "");
                     if (hasBody)
                     {
                        // Text after the argument is kept; if the argument ends the line, a ';' is
                        // appended instead.
                        if (argumentEnd > -1 && argumentEnd + 1 < line.Length)
                           line = line.Substring(0, index) + lambda.TrimEnd(';') + line.Substring(argumentEnd + 1);
                        else
                           line = line.Substring(0, index) + lambda.TrimEnd(';') + ";";
                     }
                     else
                     {
                        int nextLineIndex = CodeHelper.FindNextCodeLine(lines, lineIndex + 1);
                        if (nextLineIndex > -1)
                        {
                           line = line + lines[nextLineIndex];
                           argumentEnd = BracketHelper.FindCloser(line, argumentStart);
                           if (argumentEnd > -1)
                              line = line.Remove(argumentEnd, 1);
                           line = line.Substring(0, index) + lambda.TrimEnd(';') + line.Substring(argumentEnd);
                           lines[nextLineIndex] = "ignore";
                        }
                        else
                           line = line.Substring(0, index) + lambda.TrimEnd(';') + ";";
                     }
                  }
               }
            }
         }
      }
   }

   /// <summary>
   /// Builds Java lambda text from delegate information and returns "" when there is neither a
   /// target nor body lines. A one-line body becomes an expression lambda with any leading "return"
   /// dropped; a longer body becomes an indented block ending in "};". Callers strip the trailing
   /// ';' for inline use.
   /// </summary>
   public static string FormatLambda(string delegateName, string typeArguments, string baseIndentation, string typeParameters, bool returnsValue, string lambdaParameters, string signature, string argumentList, string target, bool isMethodCall, bool isMethodGroup, System.Collections.Generic.List<string> bodyLines, string parameterOverride = "")
   {
      if (TextHelper.StartsWith(target, "this."))
         target = target.Substring("this.".Length);
      string indentation = baseIndentation + Formatting.IndentUnit;
      string indentation2 = indentation + Formatting.IndentUnit;
      string body;
      if (target.Length > 0)
         body = indentation2 + (returnsValue ? "return " : "") + target + (isMethodCall || isMethodGroup ? "" : ".invoke") + argumentList + ";";
      else if (bodyLines != null)
      {
         string initialIndentation = StringUtility.GetIndentation(bodyLines[0]);
         string requiredIndentation = "";
         // Every body line gets the same padding, which brings the first line up to the block
         // indentation while keeping the lines' relative indentation.
         if (initialIndentation.Length < indentation2.Length)
            requiredIndentation = "".PadRight(indentation2.Length - initialIndentation.Length);
         body = "";
         for (int i = 0; i < bodyLines.Count; i++)
         {
            if (i > 0)
               body += "\r\n";
            body += requiredIndentation + bodyLines[i];
         }
      }
      else
         return "";
      string newClassCopy = lambdaParameters;
      string typeParametersCopy = signature;
      // Both strings are expected to be angle-bracketed lists, and Substring strips the brackets.
      // For example, "<T>" and "<String>" turn parameters "(T item)" into "(String item)". The
      // substitution happens only when the counts match.
      if (typeParameters.Length > 0 && typeArguments.Length > 0)
      {
         System.Collections.Generic.List<string> originalTypeParameters = StringUtility.SplitTopLevel(typeParameters.Substring(1, typeParameters.Length - 2).Trim(), ',', false);
         System.Collections.Generic.List<string> internalTypeParameters = StringUtility.SplitTopLevel(typeArguments.Substring(1, typeArguments.Length - 2).Trim(), ',', false);
         if (originalTypeParameters.Count == internalTypeParameters.Count)
         {
            for (int i = 0; i < originalTypeParameters.Count; i++)
            {
               typeParametersCopy = StringUtility.ReplaceWholeWord(typeParametersCopy, originalTypeParameters[i].Trim(), internalTypeParameters[i].Trim(), true, true);
               newClassCopy = StringUtility.ReplaceWholeWord(newClassCopy, originalTypeParameters[i].Trim(), internalTypeParameters[i].Trim(), true, true);
            }
         }
      }
      string newClass;
      // The override replaces or is combined with the parameter names that
      // CodeHelper.FormatParameterList builds from the substituted parameters. When that gives an
      // empty result, the substituted list is used unchanged.
      if (parameterOverride.Length > 0)
      {
         if (parameterOverride.StartsWith('('))
         {
            string functionalReference = parameterOverride.Substring(1, parameterOverride.Length - 2).Trim();
            // True only when the text inside the parentheses is exactly one qualified identifier;
            // any other parenthesized override is used as given.
            if (functionalReference == IdentifierHelper.ReadQualifiedIdentifier(functionalReference, -1))
            {
               string typeParametersContent = newClassCopy.Substring(1, newClassCopy.Length - 2).Trim();
               if (typeParametersContent.Length > 0)
               {
                  string typeParametersNames = CodeHelper.FormatParameterList(typeParametersContent, -1, ParameterListOptions.None);
                  if (typeParametersNames.Length > 0)
                     newClass = "(" + typeParametersNames + " " + functionalReference + ")";
                  else
                     newClass = newClassCopy;
               }
               else
                  newClass = newClassCopy;
            }
            else
               newClass = parameterOverride;
         }
         else
         {
            string newClassParametersContent = newClassCopy.Substring(1, newClassCopy.Length - 2).Trim();
            string typeParametersNames = CodeHelper.FormatParameterList(newClassParametersContent, -1, ParameterListOptions.None);
            if (typeParametersNames.Length > 0)
               newClass = "(" + typeParametersNames + " " + parameterOverride + ")";
            else
               newClass = newClassCopy;
         }
      }
      else
         newClass = newClassCopy;
      // For example, a body of "        return obj.Get(x);" gives "(x) -> obj.Get(x);".
      if (StringUtility.CountOccurrences(body, "\r\n") == 0)
      {
         string trimmed = body.Trim();
         if (StringUtility.MatchesAt(trimmed, 0, "return", false, true))
            return newClass + " -> " + trimmed.Substring("return".Length).TrimStart();
         else
            return newClass + " -> " + trimmed;
      }
      return newClass + " ->\r\n" + indentation + "{\r\n" + body + "\r\n" + indentation + "};";
   }
   public static void AppendFunctionalInterface(string name, System.Text.StringBuilder output, string indentation, string modifiers, string methodSignature, string typeParameters)
   {
      if (Options.SharedConversionOptions.FunctionalInterfaceAnnotation)
         output.Append("\r\n" + indentation + "@FunctionalInterface");
      output.Append("\r\n" + indentation + modifiers + " interface " + name + typeParameters);
      output.Append("\r\n" + indentation + "{");
      output.Append("\r\n" + indentation + Formatting.IndentUnit + methodSignature + ";");
      output.Append("\r\n" + indentation + "}");
   }

   /// <summary>
   /// Appends ".clone()" right after the expression so the copy semantics of a value are kept. This
   /// happens in three cases: the right side of a plain assignment, e.g. a = b; becomes a =
   /// b.clone();, a return of the expression, and a whole call argument. Nothing is inserted when
   /// skip is set or a '&amp;' precedes the expression.
   /// </summary>
   public static void InsertCloneCall(ref string line, bool skip, int expressionStart, int expressionEnd)
   {
      if (skip)
         return;
      // Requires expressionStart to be at least 2, so an expression at the very start of the line
      // is never changed.
      if (expressionStart - 1 > 0)
      {
         char previousChar = StringUtility.PreviousNonWhitespaceChar(line, expressionStart - 1);
         if (previousChar == '&')
            return;
         bool insert = false;
         bool insert2 = false;
         bool insert3 = false;
         if (previousChar == '=')
         {
            int equalsIndex = line.LastIndexOf('=', expressionStart - 1);
            char previousEqualsChar = StringUtility.PreviousNonWhitespaceChar(line, equalsIndex - 1);
            // Rules out comparisons, because in "a == b" or "a != b" the '=' before the expression
            // is itself preceded by '=' or '!'.
            if (previousEqualsChar != '=' && previousEqualsChar != '!')
            {
               if (expressionEnd < line.Length)
               {
                  char nextTokenChar = StringUtility.NextNonWhitespaceChar(line, expressionEnd);
                  if (nextTokenChar == ':' || nextTokenChar == ';')
                     insert = true;
               }
               else
                  insert = true;
            }
         }
         else if (line.Substring(0, expressionStart).Trim() == "return")
         {
            // For example, return point; becomes return point.clone();.
            if (expressionEnd < line.Length && StringUtility.NextNonWhitespaceChar(line, expressionEnd) == ';')
               insert2 = true;
         }
         else if (BracketHelper.IsWithin(line, expressionStart, BracketType.Round))
         {
            if (previousChar == ',' || previousChar == '(')
            {
               if (expressionEnd < line.Length)
               {
                  char nextChar = StringUtility.NextNonWhitespaceChar(line, expressionEnd);
                  if (nextChar == ',' || nextChar == ')')
                  {
                     int argumentListOpenerIndex = BracketHelper.FindOpener(line, expressionStart, BracketType.Round);
                     if (argumentListOpenerIndex > -1)
                     {
                        insert3 = true;
                        // An argument to a call whose name just before '(' matches a functional
                        // interface name is not cloned; interface kinds with an empty name are
                        // skipped.
                        foreach (var enumValue in System.Enum.GetValues(typeof(FunctionalInterfaceKind)))
                        {
                           string typeInterface = FunctionalInterfaceNames.GetInterfaceName((FunctionalInterfaceKind)enumValue);
                           if (typeInterface.Length > 0 && StringUtility.MatchesBefore(line, argumentListOpenerIndex - 1, typeInterface, false, true))
                           {
                              insert3 = false;
                              break;
                           }
                        }
                        // For a generic call such as a helper constructor with type arguments, the
                        // matching '<' is found (held in closerIndex) and the name before it is
                        // checked against the Ref and Out helper class names.
                        if (insert3 && StringUtility.PreviousNonWhitespaceChar(line, argumentListOpenerIndex - 1) == '>')
                        {
                           int diamondStart = line.LastIndexOf('>', argumentListOpenerIndex);
                           int closerIndex = BracketHelper.FindAngleBracketOpener(line, diamondStart);
                           if (closerIndex > -1)
                           {
                              if (StringUtility.MatchesBefore(line, closerIndex - 1, DotNetToJavaHelperClasses.RefObjectClassNamePackageQualified, true, true))
                                 insert3 = false;
                              else if (StringUtility.MatchesBefore(line, closerIndex - 1, HelperClasses.OutObjectClassNamePackageQualified, true, true))
                                 insert3 = false;
                           }
                        }
                     }
                  }
               }
            }
         }
         if (insert | insert2 | insert3)
            line = line.Insert(expressionEnd, ".clone()");
      }
   }

   /// <summary>
   /// Whole-word replacement turns, for example, x = p.clone(); back into x = p; for each listed
   /// name.
   /// </summary>
   public static void RemoveCloneCalls(ref string line, System.Collections.Generic.List<string> objectNames)
   {
      foreach (string objectName in objectNames)
      {
         line = StringUtility.ReplaceWholeWord(line, objectName + ".clone()", objectName, true, true);
      }
   }

   /// <summary>
   /// Emits a clone method that builds varCopy with the parameterless constructor and copies every
   /// non-static field except those named this, base or super. Nothing is written when the field
   /// list is null or no such field exists, which the first loop checks.
   /// </summary>
   public static void AppendCloneMethod(string typeName, System.Text.StringBuilder output, string baseIndentation)
   {
      var fieldList = CurrentTypeInfo.Instance.Fields;
      if (fieldList != null)
      {
         bool continueAppending = false;
         for (int i = 0; i < fieldList.Count; i++)
         {
            if (!fieldList[i].IsStatic && fieldList[i]._name != "this" && fieldList[i]._name != "base" && fieldList[i]._name != "super")
            {
               continueAppending = true;
               break;
            }
         }
         if (!continueAppending)
            return;
         output.Append("\r\n\r\n" + baseIndentation + Formatting.IndentUnit + "public " + typeName + " clone()");
         output.Append("\r\n" + baseIndentation + Formatting.IndentUnit + "{");
         string indentation = baseIndentation + Formatting.IndentUnit + Formatting.IndentUnit;
         output.Append("\r\n" + indentation + typeName + " varCopy = new " + typeName + "();");
         output.Append("\r\n");
         for (int i = 0; i < fieldList.Count; i++)
         {
            // Fields whose FieldType reports IsClass are copied with their own clone call; other
            // fields are assigned directly.
            bool isClass = fieldList[i].FieldType.IsClass;
            if (!fieldList[i].IsStatic && fieldList[i]._name != "this" && fieldList[i]._name != "base" && fieldList[i]._name != "super")
               output.Append("\r\n" + indentation + "varCopy." + fieldList[i]._name + " = this." + fieldList[i]._name + (isClass ? ".clone()" : "") + ";");
         }
         output.Append("\r\n");
         output.Append("\r\n" + indentation + "return varCopy;");
         output.Append("\r\n" + baseIndentation + Formatting.IndentUnit + "}");
      }
   }

   /// <summary>
   /// Rewrites comma-separated indices into chained brackets, e.g. grid[x, y + 1] becomes grid[x][y
   /// + 1] and new int[3, 4] becomes new int[3][4].
   /// </summary>
   public static void ConvertMultiDimensionalIndexers(ref string line)
   {
      int startIndex = -1;
      while ((startIndex = StringUtility.IndexOfCode(line, '[', startIndex + 1)) > -1)
      {
         // Only brackets after an identifier character, ')', ']' or '>' are treated as indexers; a
         // bracket after "return" or after characters such as '=' or ',' is skipped.
         if (startIndex > 0)
         {
            if (StringUtility.MatchesBefore(line, startIndex - 1, "return", true, true))
               continue;
            char previousChar = StringUtility.PreviousNonWhitespaceChar(line, startIndex - 1);
            switch (previousChar)
            {
            case ')':
            case ']':
               break;
            default:
               if (previousChar != '>' && (!IdentifierHelper.IsIdentifierCharacter(previousChar)))
                  continue;
               break;
            }
         }
         int closingIndex = BracketHelper.FindCloser(line, startIndex);
         // The comma must lie before the closer, so commas after the brackets don't count, and a
         // closer of -1 skips the bracket. A comma nested in a call, as in a[f(x, y)], passes this
         // test but splits into one part, so the Count check leaves it unchanged.
         int commaIndex = line.IndexOf(',', startIndex);
         if (commaIndex > startIndex && commaIndex < closingIndex)
         {
            var parameters = StringUtility.SplitTopLevel(BracketHelper.GetContent(line, startIndex, closingIndex), ',', false);
            if (parameters.Count > 1)
            {
               string converted = "";
               for (int j = 0; j < parameters.Count; j++)
               {
                  if (j > 0)
                     converted += "][";
                  converted += parameters[j].Trim();
               }
               // Only the text between the brackets is replaced; the scan goes on from the next
               // character, and the new inner brackets hold no top-level comma.
               line = TextHelper.ReplaceSubstring(line, startIndex + 1, closingIndex - startIndex - 1, converted);
            }
         }
      }
   }

   /// <summary>
   /// Returns at once when no argument is missing, that is, when the list exists with at least
   /// parameterCount entries, or is null while parameterCount is zero or less. For example,
   /// parameters (a, b = 5) with arguments ["x"] give ["x", "5"]. changed is set for every optional
   /// parameter met.
   /// </summary>
   public static void FillOptionalArguments(int parameterCount, ref System.Collections.Generic.List<string> arguments, System.Collections.Generic.IReadOnlyList<MethodParameter> parameters, ref bool changed)
   {
      if ((arguments != null || parameterCount <= 0) && (arguments == null || arguments.Count >= parameterCount))
         return;
      for (int i = 0; i < parameters.Count; i++)
      {
         if (parameters[i].IsOptional)
         {
            if (arguments == null)
               arguments = new System.Collections.Generic.List<string>();
            if (i >= arguments.Count)
               arguments.Add(parameters[i].DefaultValue);
            else if ((arguments[i] == null || arguments[i].Length == 0))
               arguments[i] = parameters[i].DefaultValue;
            changed = true;
         }
      }
   }

   /// <summary>
   /// Adds a byte or short cast inside a parenthesized group that ends just before end. The group
   /// is the one at the first '(' from start, and end is advanced by every inserted character so
   /// the caller's range still covers it. Other target types, or a group that doesn't end at end,
   /// leave the line unchanged.
   /// </summary>
   public static void InsertNarrowingCast(ref string line, BuiltInType targetType, int start, ref int end)
   {
      if ((targetType != BuiltInType.Byte && targetType != BuiltInType.SByte && targetType != BuiltInType.UnsignedShort && targetType != BuiltInType.Short) || (line.IndexOf('(', start) <= -1))
         return;
      int openParenthesisIndex = line.IndexOf('(', start);
      int closeParenthesisIndex = BracketHelper.FindCloser(line, openParenthesisIndex);
      // end must be the position just past the matching ')'.
      if (closeParenthesisIndex <= -1 || closeParenthesisIndex + 1 != end)
         return;
      string type = BracketHelper.GetTrimmedContent(line, openParenthesisIndex, closeParenthesisIndex);
      if (type.Length > 0 && JavaTypeNames.GetBuiltInType(type) == BuiltInType.Int)
      {
         // The extra parentheses make the cast apply to the whole expression rather than only its
         // first operand.
         if (CodeHelper.IsCompoundExpression(type))
         {
            line = line.Insert(closeParenthesisIndex, ")");
            line = line.Insert(openParenthesisIndex + 1, "(");
            end = end + 2;
         }
         if (targetType == BuiltInType.Byte || targetType == BuiltInType.SByte)
         {
            // Inserting just after the opening parenthesis places the cast inside it, e.g. "(a +
            // b)" becomes "((byte)(a + b))", so end grows by 6.
            line = line.Insert(openParenthesisIndex + 1, "(byte)");
            end = end + "(byte)".Length;
         }
         else if (targetType == BuiltInType.UnsignedShort || targetType == BuiltInType.Short)
         {
            // Java has no unsigned short, so both the signed and unsigned targets get the Java
            // short cast.
            line = line.Insert(openParenthesisIndex + 1, "(short)");
            end = end + "(short)".Length;
         }
      }
   }
}
