// Member recipes of DotNetTypeIndex and the reflection helpers that build them.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using static CSharpToJavaLogic.RecipeCodeScanner;

namespace CSharpToJavaLogic
{
    /// <summary>
    /// One member of a .NET type as the index records it (a property, method, constructor or
    /// field) and how a use of it in code becomes Java: a property read becomes its getter call
    /// and an assignment its setter call; a call with omitted optional arguments gets their
    /// default values written out (Java has no optional parameters).
    /// </summary>
    internal sealed class RecipesIndex
    {
        private readonly bool _isProtectedOrIndexer;
        private readonly bool _isAbstractOrMethodReference;

        /// <param name="isProtectedOrIndexer">For a property: it is an indexer; otherwise: it is protected.</param>
        /// <param name="isAbstractOrMethodReference">For a property: its value is a delegate; for a method: it is abstract.</param>
        public RecipesIndex(RecipeType recipeType, string name, string typeName, bool isProtectedOrIndexer, bool isStatic, string declaringTypeName, string declaringTypeQualifiedName, int declaringTypeArity, bool hasGetter, bool hasSetter, string typeArguments, string arraySuffix, List<Parameter> parameters, int numOptionalParams, GenericParams genericType, bool returnsValue, bool traceOnly, bool isAbstractOrMethodReference, bool isGenericMethod)
        {
            RecipeKind = recipeType;
            Name = name;
            _isProtectedOrIndexer = isProtectedOrIndexer;
            IsStatic = isStatic;
            DeclaringTypeName = declaringTypeName;
            DeclaringTypeQualifiedName = declaringTypeQualifiedName;
            DeclaringTypeArity = declaringTypeArity;
            HasGetter = hasGetter;
            HasSetter = hasSetter;
            TypeRef = new RecipeTypeRef(typeName, typeArguments, arraySuffix, genericType ?? new GenericParams());
            ParamInfo = new RecipeParams(parameters ?? new List<Parameter>(), numOptionalParams);
            ReturnsValue = returnsValue;
            TraceOnly = traceOnly;
            _isAbstractOrMethodReference = isAbstractOrMethodReference;
            IsGenericMethod = isGenericMethod;
        }

        public RecipeType RecipeKind { get; }

        /// <summary>The member name as recorded (a Java keyword has a leading '@').</summary>
        public string Name { get; }

        /// <summary>The member name as written in code and in Java (without '@').</summary>
        public string JavaName => Name.TrimStart('@');

        public bool IsStatic { get; }
        public string DeclaringTypeName { get; }
        public string DeclaringTypeQualifiedName { get; }
        public int DeclaringTypeArity { get; }
        public bool HasGetter { get; }
        public bool HasSetter { get; }
        public bool ReturnsValue { get; }
        public bool TraceOnly { get; }
        public bool IsGenericMethod { get; }
        public bool IsIndexer => RecipeKind == RecipeType.Properties && _isProtectedOrIndexer;
        public bool IsProtected => RecipeKind != RecipeType.Properties && _isProtectedOrIndexer;
        public bool IsMethodReference => RecipeKind == RecipeType.Properties && _isAbstractOrMethodReference;
        public bool IsAbstract => RecipeKind == RecipeType.Methods && _isAbstractOrMethodReference;

        /// <summary>The member's type (return type of a method).</summary>
        public RecipeTypeRef TypeRef { get; }

        /// <summary>The parameter lists of this member and of the overloads read before it.</summary>
        public RecipeParams ParamInfo { get; }

        public string GetterName => "get" + JavaName;
        public string SetterName => "set" + JavaName;

        /// <summary>
        /// Adds the parameter lists of the overloads already read (same kind, name and type).
        /// </summary>
        public void AddBaseClassParamCombos(List<RecipesIndex> overloads)
        {
            foreach (RecipesIndex overload in overloads)
            {
                if (overload != this && overload.RecipeKind == RecipeKind && overload.Name == Name && overload.DeclaringTypeQualifiedName == DeclaringTypeQualifiedName)
                {
                    ParamInfo.AddCombo(overload.ParamInfo.Own);
                }
            }
        }

        // ---------------------------------------------------------------- applying a recipe

        /// <summary>
        /// A constructor call "new Key(args)" (or "new refName.Key(args)") whose key starts at
        /// keyIndex (not before startIndex) with argCount arguments: omitted optional arguments
        /// are written out. typeParams receives the Java type created, parameters the final
        /// arguments, parameterListLevel the parenthesis depth of the call.
        /// </summary>
        public bool TryApplyCall(ref string codeText, int keyIndex, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, int argCount, ParameterListInfo parameterList, int startIndex)
        {
            if (keyIndex < 0 || keyIndex < startIndex || !IsWordAt(codeText, keyIndex, JavaName))
            {
                return false;
            }
            int qualifiedStart = keyIndex;
            if (!string.IsNullOrEmpty(refName))
            {
                qualifiedStart = QualifierStart(codeText, keyIndex, refName);
                if (qualifiedStart < 0)
                {
                    return false;
                }
            }
            int beforeNew = SkipSpacesBack(codeText, qualifiedStart - 1);
            if (beforeNew < 2 || !IsWordAt(codeText, beforeNew - 2, "new"))
            {
                return false;
            }
            int open = OpenParenAfter(codeText, keyIndex + JavaName.Length);
            ParameterListInfo arguments = ArgumentsAt(codeText, open, parameterList);
            if (arguments == null || arguments.Arguments.Count != argCount)
            {
                return false;
            }
            return CompleteCall(ref codeText, keyIndex, arguments, typeParams, parameters, ref parameterListLevel, TraceOnly, DeclaringTypeJavaName());
        }

        /// <summary>
        /// A method call whose name starts at keyIndex and whose argument list opens at
        /// parameterListIndex, called on refName when refName is given: omitted optional
        /// arguments are written out.
        /// </summary>
        public bool TryApplyWithParams(ref string codeText, int keyIndex, string refName, bool isLocalVar, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, bool traceMode, int parameterListIndex, ParameterListInfo parameterList)
        {
            if (RecipeKind != RecipeType.Methods || (isLocalVar && IsStatic) || keyIndex < 0 || !IsWordAt(codeText, keyIndex, JavaName))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(refName) && QualifierStart(codeText, keyIndex, refName) < 0)
            {
                return false;
            }
            if (OpenParenAfter(codeText, keyIndex + JavaName.Length) != parameterListIndex)
            {
                return false;
            }
            ParameterListInfo arguments = ArgumentsAt(codeText, parameterListIndex, parameterList);
            if (arguments == null)
            {
                return false;
            }
            return CompleteCall(ref codeText, keyIndex, arguments, typeParams, parameters, ref parameterListLevel, traceMode, TypeRef.JavaTypeName);
        }

        /// <summary>
        /// A method call "refName.Name(args)" starting at textIndex: omitted optional arguments are
        /// written out; textIndex moves past the call.
        /// </summary>
        public bool TryApplyMethod(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList)
        {
            if (RecipeKind != RecipeType.Methods || (isLocalVar && IsStatic) || !MatchAccess(codeText, textIndex, refName, out int nameStart, out int nameEnd))
            {
                return false;
            }
            int open = OpenParenAfter(codeText, nameEnd);
            ParameterListInfo arguments = ArgumentsAt(codeText, open, parameterList);
            if (arguments == null)
            {
                return false;
            }
            if (!CompleteCall(ref codeText, nameStart, arguments, typeParams, parameters, ref parameterListLevel, traceMode, ReturnsValue ? TypeRef.JavaTypeName : "void"))
            {
                return false;
            }
            textIndex = ParameterListInfo.Parse(codeText, OpenParenAfter(codeText, nameStart + JavaName.Length)).CloseIndex + 1;
            return true;
        }

        /// <summary>
        /// A property use "refName.Name" starting at textIndex: a read becomes "refName.getName()",
        /// "refName.Name = v" becomes "refName.setName(v)", a compound assignment or ++/-- becomes
        /// the setter called with the getter's value combined. textIndex moves past the rewrite.
        /// </summary>
        public bool TryApplyProperty(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList)
        {
            if (RecipeKind != RecipeType.Properties || IsIndexer || (isLocalVar && IsStatic) || !MatchAccess(codeText, textIndex, refName, out int nameStart, out int nameEnd))
            {
                return false;
            }
            int next = SkipSpaces(codeText, nameEnd);
            if (next < codeText.Length && codeText[next] == '(')
            {
                return false;
            }
            string owner = codeText.Substring(textIndex, nameStart - textIndex);
            string getterCall = owner + GetterName + "()";
            int start = textIndex;
            int end = nameEnd;
            string value = null;
            string replacement;

            string compound = CompoundOperatorAt(codeText, next);
            int prefixStep = PrefixStepBefore(codeText, textIndex, out int prefixStart);
            if (prefixStep != 0 || StartsWithAt(codeText, next, "++") || StartsWithAt(codeText, next, "--"))
            {
                if (!HasGetter || !HasSetter)
                {
                    return false;
                }
                bool increment = prefixStep != 0 ? prefixStep > 0 : StartsWithAt(codeText, next, "++");
                if (prefixStep != 0)
                {
                    start = prefixStart;
                }
                else
                {
                    end = next + 2;
                }
                replacement = owner + SetterName + "(" + getterCall + (increment ? " + 1" : " - 1") + ")";
            }
            else if (compound != null)
            {
                int valueStart = SkipSpaces(codeText, next + compound.Length + 1);
                int valueEnd = ExpressionEnd(codeText, valueStart);
                value = codeText.Substring(valueStart, valueEnd - valueStart).Trim();
                if (value.Length == 0 || !HasSetter || (compound.Length > 0 && !HasGetter))
                {
                    return false;
                }
                end = valueEnd;
                if (compound.Length == 0)
                {
                    replacement = owner + SetterName + "(" + value + ")";
                }
                else if (compound == "??")
                {
                    replacement = owner + SetterName + "(" + getterCall + " != null ? " + getterCall + " : " + value + ")";
                }
                else
                {
                    replacement = owner + SetterName + "(" + getterCall + " " + compound + " " + Parenthesized(value) + ")";
                }
            }
            else
            {
                if (!HasGetter)
                {
                    return false;
                }
                replacement = getterCall;
            }

            if (!traceMode)
            {
                codeText = codeText.Substring(0, start) + replacement + codeText.Substring(end);
            }
            typeParams.Clear();
            typeParams.Append(TypeRef.JavaTypeName);
            parameters.Clear();
            if (value != null)
            {
                parameters.Add(value);
            }
            parameterListLevel = ParenDepth(codeText, start);
            textIndex = traceMode ? end : start + replacement.Length;
            return true;
        }

        /// <summary>
        /// A field use "refName.Name" starting at textIndex: Java keeps the field; a '@' written
        /// before the name is dropped. textIndex moves past the name.
        /// </summary>
        public bool TryApplyField(ref string codeText, bool isLocalVar, bool traceMode, string refName, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, ref int textIndex, ParameterListInfo parameterList)
        {
            if (RecipeKind != RecipeType.Fields || (isLocalVar && IsStatic) || !MatchAccess(codeText, textIndex, refName, out int nameStart, out int nameEnd))
            {
                return false;
            }
            int next = SkipSpaces(codeText, nameEnd);
            if (next < codeText.Length && codeText[next] == '(')
            {
                return false;
            }
            if (!traceMode && codeText[nameStart] == '@')
            {
                codeText = codeText.Remove(nameStart, 1);
                nameEnd--;
            }
            typeParams.Clear();
            typeParams.Append(TypeRef.JavaTypeName);
            parameters.Clear();
            parameterListLevel = ParenDepth(codeText, textIndex);
            textIndex = nameEnd;
            return true;
        }

        private string DeclaringTypeJavaName() => ConversionsIndex.NetToJavaType(DeclaringTypeQualifiedName);

        /// <summary>
        /// Fits the arguments to a parameter list of this member, writes the omitted optional
        /// arguments (named arguments put in parameter order) and reports the call.
        /// </summary>
        private bool CompleteCall(ref string codeText, int nameStart, ParameterListInfo arguments, StringBuilder typeParams, List<string> parameters, ref int parameterListLevel, bool traceMode, string resultType)
        {
            if (!ParamInfo.TryArrange(arguments.Arguments, out List<string> finalArguments))
            {
                return false;
            }
            bool changed = finalArguments.Count != arguments.Arguments.Count;
            for (int i = 0; !changed && i < finalArguments.Count; i++)
            {
                changed = finalArguments[i] != arguments.Arguments[i];
            }
            if (changed && !traceMode)
            {
                codeText = codeText.Substring(0, arguments.OpenIndex + 1) + string.Join(", ", finalArguments) + codeText.Substring(arguments.CloseIndex);
            }
            typeParams.Clear();
            typeParams.Append(resultType);
            parameters.Clear();
            parameters.AddRange(finalArguments);
            parameterListLevel = ParenDepth(codeText, nameStart);
            return true;
        }

        /// <summary>
        /// Matches [refName] '.' Name (or just Name when refName is "") at textIndex.
        /// </summary>
        private bool MatchAccess(string code, int textIndex, string refName, out int nameStart, out int nameEnd)
        {
            nameStart = -1;
            nameEnd = -1;
            if (textIndex < 0 || textIndex >= code.Length)
            {
                return false;
            }
            int i = textIndex;
            if (!string.IsNullOrEmpty(refName))
            {
                if (!StartsWithAt(code, i, refName))
                {
                    return false;
                }
                i = SkipSpaces(code, i + refName.Length);
                if (i >= code.Length || code[i] != '.')
                {
                    return false;
                }
                i = SkipSpaces(code, i + 1);
            }
            int wordStart = i < code.Length && code[i] == '@' ? i + 1 : i;
            if (!IsWordAt(code, wordStart, JavaName))
            {
                return false;
            }
            nameStart = i;
            nameEnd = wordStart + JavaName.Length;
            return true;
        }

    }

    /// <summary>
    /// Reading positions in a line of code for the recipes: spaces, words, argument lists,
    /// assignment operators and where an expression ends (string and char literals skipped).
    /// </summary>
    internal static class RecipeCodeScanner
    {
        public static ParameterListInfo ArgumentsAt(string code, int open, ParameterListInfo given)
        {
            if (open < 0)
            {
                return null;
            }
            if (given != null && given.OpenIndex == open)
            {
                return given;
            }
            return ParameterListInfo.Parse(code, open);
        }

        /// <summary>
        /// The start of "refName." (spaces allowed around the dot) ending right before keyIndex,
        /// or -1.
        /// </summary>
        public static int QualifierStart(string code, int keyIndex, string refName)
        {
            int dot = SkipSpacesBack(code, keyIndex - 1);
            if (dot < 0 || code[dot] != '.')
            {
                return -1;
            }
            int refEnd = SkipSpacesBack(code, dot - 1) + 1;
            int refStart = refEnd - refName.Length;
            return refStart >= 0 && StartsWithAt(code, refStart, refName) ? refStart : -1;
        }

        /// <summary>
        /// The index of the '(' after a name ending at index (explicit type arguments "&lt;...&gt;"
        /// may come between); -1 when none follows.
        /// </summary>
        public static int OpenParenAfter(string code, int index)
        {
            int i = SkipSpaces(code, index);
            if (i < code.Length && code[i] == '<')
            {
                int close = _g305._g328(code, i);
                if (close < 0)
                {
                    return -1;
                }
                i = SkipSpaces(code, close + 1);
            }
            return i < code.Length && code[i] == '(' ? i : -1;
        }

        /// <summary>
        /// The assignment operator at index: "" for '=', the operator for a compound assignment
        /// ("+" for "+=", "??" for "??="), null for none ("==" and "=>" are not assignments).
        /// </summary>
        public static string CompoundOperatorAt(string code, int index)
        {
            if (index >= code.Length)
            {
                return null;
            }
            if (code[index] == '=')
            {
                return index + 1 < code.Length && (code[index + 1] == '=' || code[index + 1] == '>') ? null : "";
            }
            foreach (string op in new[] { "<<", ">>", "??", "+", "-", "*", "/", "%", "&", "|", "^" })
            {
                if (StartsWithAt(code, index, op + "=") && !StartsWithAt(code, index, op + "=="))
                {
                    return op;
                }
            }
            return null;
        }

        /// <summary>
        /// +1 for a "++" and -1 for a "--" written right before textIndex as a prefix operator
        /// (its start in prefixStart); 0 otherwise.
        /// </summary>
        public static int PrefixStepBefore(string code, int textIndex, out int prefixStart)
        {
            prefixStart = -1;
            int last = SkipSpacesBack(code, textIndex - 1);
            if (last < 1 || code[last] != code[last - 1] || (code[last] != '+' && code[last] != '-'))
            {
                return 0;
            }
            int before = SkipSpacesBack(code, last - 2);
            if (before >= 0 && (char.IsLetterOrDigit(code[before]) || code[before] == '_' || code[before] == ')' || code[before] == ']'))
            {
                return 0;
            }
            prefixStart = last - 1;
            return code[last] == '+' ? 1 : -1;
        }

        /// <summary>
        /// The end of the expression starting at start: the first ';' or ',' outside brackets,
        /// or a closing bracket that was not opened in it, or the end of the code.
        /// </summary>
        public static int ExpressionEnd(string code, int start)
        {
            int depth = 0;
            for (int i = start; i < code.Length; i++)
            {
                char c = code[i];
                if (c == '"' || c == '\'')
                {
                    i = LiteralEnd(code, i);
                }
                else if (c == '(' || c == '[' || c == '{')
                {
                    depth++;
                }
                else if (c == ')' || c == ']' || c == '}')
                {
                    if (depth == 0)
                    {
                        return i;
                    }
                    depth--;
                }
                else if ((c == ';' || c == ',') && depth == 0)
                {
                    return i;
                }
            }
            return code.Length;
        }

        /// <summary>The index of the quote closing the literal opened at start.</summary>
        public static int LiteralEnd(string code, int start)
        {
            char quote = code[start];
            for (int i = start + 1; i < code.Length; i++)
            {
                if (code[i] == '\\')
                {
                    i++;
                }
                else if (code[i] == quote)
                {
                    return i;
                }
            }
            return code.Length - 1;
        }

        /// <summary>The number of '(' not yet closed before index (literals skipped).</summary>
        public static int ParenDepth(string code, int index)
        {
            int depth = 0;
            for (int i = 0; i < index && i < code.Length; i++)
            {
                char c = code[i];
                if (c == '"' || c == '\'')
                {
                    i = LiteralEnd(code, i);
                }
                else if (c == '(')
                {
                    depth++;
                }
                else if (c == ')' && depth > 0)
                {
                    depth--;
                }
            }
            return depth;
        }

        public static string Parenthesized(string value)
        {
            foreach (char c in value)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '.')
                {
                    return "(" + value + ")";
                }
            }
            return value;
        }

        public static int SkipSpaces(string code, int index)
        {
            while (index < code.Length && char.IsWhiteSpace(code[index]))
            {
                index++;
            }
            return index;
        }

        public static int SkipSpacesBack(string code, int index)
        {
            while (index >= 0 && char.IsWhiteSpace(code[index]))
            {
                index--;
            }
            return index;
        }

        public static bool StartsWithAt(string code, int index, string text)
        {
            return index >= 0 && index + text.Length <= code.Length && string.CompareOrdinal(code, index, text, 0, text.Length) == 0;
        }

        /// <summary>True when word is written at index as a whole identifier.</summary>
        public static bool IsWordAt(string code, int index, string word)
        {
            if (!StartsWithAt(code, index, word))
            {
                return false;
            }
            if (index > 0 && IsIdentifierChar(code[index - 1]))
            {
                return false;
            }
            int end = index + word.Length;
            return end >= code.Length || !IsIdentifierChar(code[end]);
        }

        public static bool IsIdentifierChar(char c) => char.IsLetterOrDigit(c) || c == '_';
    }

    /// <summary>
    /// The type of a recorded member: qualified .NET name, type arguments and array suffix as
    /// Java text, and where it is a generic parameter.
    /// </summary>
    internal sealed class RecipeTypeRef
    {
        public RecipeTypeRef(string qualifiedTypeName, string typeArguments, string arraySuffix, GenericParams genericParams)
        {
            QualifiedTypeName = qualifiedTypeName;
            TypeArguments = typeArguments;
            ArraySuffix = arraySuffix;
            GenericParams = genericParams;
        }

        public string QualifiedTypeName { get; }
        public string TypeArguments { get; }
        public string ArraySuffix { get; }
        public GenericParams GenericParams { get; }

        /// <summary>The Java type text, e.g. "java.util.ArrayList&lt;String&gt;[]"; "" when none.</summary>
        public string JavaTypeName => QualifiedTypeName.Length == 0 ? "" : ConversionsIndex.NetToJavaType(QualifiedTypeName) + TypeArguments + ArraySuffix;
    }

    /// <summary>
    /// The parameter lists a recipe knows: its own first, then those of overloads read before it.
    /// </summary>
    internal sealed class RecipeParams
    {
        private readonly List<List<Parameter>> _combos = new List<List<Parameter>>();

        public RecipeParams(List<Parameter> own, int optionalCount)
        {
            Own = own;
            OptionalCount = optionalCount;
            _combos.Add(own);
        }

        public List<Parameter> Own { get; }
        public int OptionalCount { get; }
        public IReadOnlyList<List<Parameter>> Combos => _combos;

        /// <summary>The longest parameter list known.</summary>
        public int MaxParamsLength
        {
            get
            {
                int max = 0;
                foreach (List<Parameter> combo in _combos)
                {
                    max = Math.Max(max, combo.Count);
                }
                return max;
            }
        }

        public void AddCombo(List<Parameter> combo)
        {
            if (!_combos.Contains(combo))
            {
                _combos.Add(combo);
            }
        }

        /// <summary>
        /// Arranges the written arguments for the best fitting parameter list: positional ones
        /// first, named ones ("name: value") at their parameter's place, omitted optional ones as
        /// their default value. A list taking exactly the written arguments wins; false when no
        /// list takes them.
        /// </summary>
        public bool TryArrange(List<string> written, out List<string> arranged)
        {
            arranged = null;
            foreach (bool exactOnly in new[] { true, false })
            {
                foreach (List<Parameter> combo in _combos)
                {
                    if (exactOnly && combo.Count != written.Count)
                    {
                        continue;
                    }
                    if (TryArrange(combo, written, out arranged))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool TryArrange(List<Parameter> combo, List<string> written, out List<string> arranged)
        {
            arranged = null;
            bool hasParamArray = combo.Count > 0 && combo[combo.Count - 1].IsParams;
            string[] slots = new string[combo.Count];
            List<string> extra = new List<string>();
            int position = 0;
            foreach (string argument in written)
            {
                string parameterName = NamedArgument(argument, out string value);
                if (parameterName != null)
                {
                    int index = combo.FindIndex(p => p.Name == parameterName);
                    if (index < 0 || slots[index] != null)
                    {
                        return false;
                    }
                    slots[index] = value;
                }
                else if (position < combo.Count && !(hasParamArray && position == combo.Count - 1))
                {
                    slots[position++] = argument;
                }
                else if (hasParamArray)
                {
                    extra.Add(argument);
                    position++;
                }
                else
                {
                    return false;
                }
            }
            arranged = new List<string>();
            for (int i = 0; i < slots.Length; i++)
            {
                Parameter parameter = combo[i];
                if (parameter.IsParams)
                {
                    arranged.AddRange(extra);
                    break;
                }
                if (slots[i] != null)
                {
                    arranged.Add(slots[i]);
                }
                else if (parameter.IsOptional)
                {
                    arranged.Add(parameter.DefaultValue);
                }
                else
                {
                    arranged = null;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The parameter name of a named argument "name: value" (value in value), else null.
        /// </summary>
        private static string NamedArgument(string argument, out string value)
        {
            value = argument;
            string text = argument.Trim();
            int i = 0;
            while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || (i == 0 && text[i] == '@')))
            {
                i++;
            }
            if (i == 0 || !char.IsLetter(text.TrimStart('@')[0]) && text.TrimStart('@')[0] != '_')
            {
                return null;
            }
            int colon = i;
            while (colon < text.Length && text[colon] == ' ')
            {
                colon++;
            }
            if (colon >= text.Length || text[colon] != ':' || (colon + 1 < text.Length && text[colon + 1] == ':'))
            {
                return null;
            }
            value = text.Substring(colon + 1).Trim();
            return text.Substring(0, i).TrimStart('@');
        }
    }

    /// <summary>
    /// Reflection helpers: the Java text of a reflected type, parameter lists, property access,
    /// generic parameter positions and default values.
    /// </summary>
    internal static class TypeReflection
    {
        /// <summary>
        /// The members read from a type: public and non-public, instance and static, inherited
        /// ones included (special-name members are skipped by the reader itself).
        /// </summary>
        public const BindingFlags BidnIgnoreSpecialName = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>"List`1" gives "List".</summary>
        public static string WithoutArity(string name)
        {
            int tick = name.IndexOf('`');
            return tick > -1 ? name.Substring(0, tick) : name;
        }

        public static bool IsDelegateType(Type type)
        {
            return type.BaseType != null && (type.BaseType.FullName == "System.MulticastDelegate" || type.BaseType.FullName == "System.Delegate");
        }

        /// <summary>
        /// Splits a reflected type into its qualified .NET name (a generic parameter gives its
        /// name, a nested type "Outer.Inner"), its type arguments as Java text ("&lt;String,
        /// T&gt;") and its array/pointer suffix ("[]", "[,]", "*"); a ref type gives its element.
        /// </summary>
        public static void ParseTypeInfo(Type type, out string baseName, out string before, out string after)
        {
            after = "";
            while (type.IsByRef || type.IsArray || type.IsPointer)
            {
                if (type.IsArray)
                {
                    after = "[" + new string(',', type.GetArrayRank() - 1) + "]" + after;
                }
                else if (type.IsPointer)
                {
                    after = "*" + after;
                }
                type = type.GetElementType();
            }
            if (type.IsGenericParameter)
            {
                baseName = type.Name;
                before = "";
                return;
            }
            string name = WithoutArity(type.Name);
            Type declaring = type.DeclaringType;
            while (declaring != null)
            {
                name = WithoutArity(declaring.Name) + "." + name;
                declaring = declaring.DeclaringType;
            }
            baseName = string.IsNullOrEmpty(type.Namespace) ? name : type.Namespace + "." + name;
            before = "";
            if (type.IsGenericType)
            {
                StringBuilder arguments = new StringBuilder("<");
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (arguments.Length > 1)
                    {
                        arguments.Append(", ");
                    }
                    ParseTypeInfo(argument, out string argumentName, out string argumentBefore, out string argumentAfter);
                    arguments.Append(argument.IsGenericParameter ? argumentName : ConversionsIndex.NetToJavaType(argumentName));
                    arguments.Append(argumentBefore).Append(argumentAfter);
                }
                before = arguments.Append('>').ToString();
            }
        }

        /// <summary>
        /// Where a member type named baseName is a generic parameter: its position among the
        /// type's type parameters and among the method's.
        /// </summary>
        public static GenericParams ParsePossibleGenericParam(Type[] typeGenArgs, Type[] methodGenArgs, string baseName, string before, string after)
        {
            return new GenericParams(PositionOf(typeGenArgs, baseName), PositionOf(methodGenArgs, baseName));
        }

        private static int PositionOf(Type[] genericArguments, string name)
        {
            if (genericArguments != null)
            {
                for (int i = 0; i < genericArguments.Length; i++)
                {
                    if (genericArguments[i].Name == name)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// The parameters of a method or constructor with Java type names. genArgs holds the
        /// generic parameters of the member itself (or of the type, for a constructor), and
        /// otherGenArgs those of the declaring type (null for a constructor).
        /// </summary>
        public static List<Parameter> RegisterParameters(System.Reflection.ParameterInfo[] parameterInfos, Type[] genArgs, Type[] otherGenArgs, out int numOptionalParams, out bool hasParamArray)
        {
            numOptionalParams = 0;
            hasParamArray = false;
            List<Parameter> parameters = new List<Parameter>();
            bool genArgsAreMethods = genArgs != null && genArgs.Length > 0 && genArgs[0].DeclaringMethod != null;
            Type[] typeGenArgs = genArgsAreMethods ? otherGenArgs : genArgs;
            Type[] methodGenArgs = genArgsAreMethods ? genArgs : null;
            foreach (System.Reflection.ParameterInfo parameterInfo in parameterInfos)
            {
                Type parameterType = parameterInfo.ParameterType;
                bool isByRef = parameterType.IsByRef;
                bool isOut = isByRef && parameterInfo.IsOut;
                bool isRef = isByRef && !isOut;
                bool isParams = HasAttribute(parameterInfo, "System.ParamArrayAttribute");
                hasParamArray |= isParams;
                ParseTypeInfo(parameterType, out string baseName, out string before, out string after);
                string javaType = parameterType.IsGenericParameter || (isByRef && parameterType.GetElementType().IsGenericParameter) ? baseName : ConversionsIndex.NetToJavaType(baseName);
                string defaultValue = "";
                if (parameterInfo.IsOptional && !isParams)
                {
                    numOptionalParams++;
                    defaultValue = DefaultValueText(parameterInfo, isByRef ? parameterType.GetElementType() : parameterType);
                }
                parameters.Add(new Parameter(parameterInfo.Name, javaType, after, before, defaultValue, isRef, isOut, ParsePossibleGenericParam(typeGenArgs, methodGenArgs, baseName, before, after), isParams));
            }
            return parameters;
        }

        private static bool HasAttribute(System.Reflection.ParameterInfo parameterInfo, string attributeName)
        {
            foreach (CustomAttributeData attribute in parameterInfo.GetCustomAttributesData())
            {
                if (attribute.AttributeType.FullName == attributeName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The Java text of an optional parameter's default value: literals as Java literals, an
        /// enum value as "Enum.Member", no value as the type's default (null, 0, false).
        /// </summary>
        public static string DefaultValueText(System.Reflection.ParameterInfo parameterInfo, Type type)
        {
            object value;
            try
            {
                value = parameterInfo.RawDefaultValue;
            }
            catch (FormatException)
            {
                value = null;
            }
            if (value == null || value is DBNull || value == Missing.Value)
            {
                return JavaDefaultOf(type);
            }
            if (type.IsEnum)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (Equals(field.GetRawConstantValue(), value))
                    {
                        return WithoutArity(type.Name) + "." + field.Name;
                    }
                }
            }
            switch (value)
            {
                case bool flag:
                    return flag ? "true" : "false";
                case string text:
                    return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t") + "\"";
                case char character:
                    return character == '\'' ? "'\\''" : character == '\\' ? "'\\\\'" : "'" + character + "'";
                case float single:
                    return single.ToString("R", CultureInfo.InvariantCulture) + "f";
                case double number:
                    return number.ToString("R", CultureInfo.InvariantCulture);
                case long or ulong:
                    return Convert.ToString(value, CultureInfo.InvariantCulture) + "L";
                case decimal:
                    return "new java.math.BigDecimal(\"" + Convert.ToString(value, CultureInfo.InvariantCulture) + "\")";
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static string JavaDefaultOf(Type type)
        {
            if (!type.IsValueType || type.IsGenericParameter)
            {
                return "null";
            }
            if (type.IsEnum)
            {
                return "0";
            }
            switch (type.FullName)
            {
                case "System.Boolean":
                    return "false";
                case "System.Char":
                    return "'\\0'";
                case "System.Int64":
                case "System.UInt64":
                    return "0L";
                case "System.Single":
                    return "0f";
                case "System.Double":
                    return "0.0";
                case "System.Byte":
                case "System.SByte":
                case "System.Int16":
                case "System.UInt16":
                case "System.Int32":
                case "System.UInt32":
                    return "0";
                default:
                    // Any other struct: its default instance.
                    ParseTypeInfo(type, out string baseName, out string before, out string after);
                    return "new " + ConversionsIndex.NetToJavaType(baseName) + before + "()";
            }
        }

        /// <summary>
        /// Names of the properties with index parameters that are not the type's default member
        /// (its C# indexer): Java has no named indexed properties.
        /// </summary>
        public static HashSet<string> TypesWithIndexPropsMethods(Type type)
        {
            string defaultMember = "";
            foreach (CustomAttributeData attribute in type.GetCustomAttributesData())
            {
                if (attribute.AttributeType.FullName == "System.Reflection.DefaultMemberAttribute" && attribute.ConstructorArguments.Count == 1)
                {
                    defaultMember = attribute.ConstructorArguments[0].Value as string ?? "";
                }
            }
            HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
            foreach (PropertyInfo property in type.GetProperties(BidnIgnoreSpecialName))
            {
                if (property.Name != defaultMember && property.GetIndexParameters().Length > 0)
                {
                    names.Add(property.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// Whether a property can be read and written from outside (public, protected or
        /// protected internal accessor), is static, is an indexer, and holds a delegate.
        /// </summary>
        public static void DeterminePropAccess(PropertyInfo property, out bool getter, out bool setter, out bool isStatic, out bool isIndexer, out bool isMethodRef)
        {
            MethodInfo get = property.GetMethod;
            MethodInfo set = property.SetMethod;
            getter = get != null && (get.IsPublic || get.IsFamily || get.IsFamilyOrAssembly);
            setter = set != null && (set.IsPublic || set.IsFamily || set.IsFamilyOrAssembly);
            isStatic = (get ?? set) != null && (get ?? set).IsStatic;
            isIndexer = property.GetIndexParameters().Length > 0;
            isMethodRef = IsDelegateType(property.PropertyType);
        }
    }
}
