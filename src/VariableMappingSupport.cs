// Helpers the type mapping (VariableMapping) calls while it classifies a type and rewrites a use
// of a variable, and the other names it uses for existing classes:
// - a primitive conversion is the unsigned kind of a basic type (JavaConversionRules);
// - the stream conversions are JavaStreamConversion's, the conversion helpers JavaConversionHelper's.
global using PrimitiveConversion = UnsignedKind;

using System.Collections.Generic;

/// <summary>
/// The unsigned-value and enum steps of the type mapping (JavaConversionRules).
/// </summary>
internal static partial class PrimitiveTypes
{
    /// <summary>
    /// The unsigned kind of a basic type (byte, ushort, uint, ulong): the conversion a read of
    /// such a variable needs in Java, whose types are signed.
    /// </summary>
    public static bool TryGetConversion(PrimitiveKind kind, out UnsignedKind conversion) => CSharpToJavaLogic.JavaConversionRules.TryGetUnsignedKind(kind, out conversion);

    /// <summary>Masks an unsigned operand so Java reads its unsigned value.</summary>
    public static void ApplyConversion(ref string line, UnsignedKind conversion, string operand, ref int start, ref int end) => CSharpToJavaLogic.JavaConversionRules.MaskUnsignedOperand(ref line, conversion, operand, ref start, ref end);

    /// <summary>An enum variable assigned or compared with 0, or ordered with &lt; or &gt;.</summary>
    public static void ConvertEnum(ref string line, string enumName, string enumTypeName, int start, int end) => CSharpToJavaLogic.JavaConversionRules.ConvertEnumZeroAssignmentOrComparison(ref line, enumName, enumTypeName, start, end);
}

/// <summary>
/// User struct test as the type mapping names it (SymbolTable).
/// </summary>
internal static class StructTypes
{
    public static bool IsStruct(string typeName) => SymbolTable.IsStructType(typeName);
}

/// <summary>
/// The user's own type mappings (the type renames of JavaNameRules): a mapped type takes the Java name
/// the user gave it instead of the standard resolution.
/// </summary>
internal static class CustomTypeMappings
{
    /// <summary>
    /// True when the user maps typeName; javaType is then the Java name. The type arguments are
    /// not mapped: javaGenericArguments is "", which keeps the type's own arguments.
    /// </summary>
    public static bool TryMap(string typeName, string genericArguments, out string javaType, out string javaGenericArguments)
    {
        javaGenericArguments = "";
        return JavaNameRules.TryRenameType(typeName, out javaType);
    }
}

/// <summary>
/// The Java form of a C# type argument list.
/// </summary>
internal static class GenericArgumentConverter
{
    /// <summary>
    /// Each argument gets its Java type name (TypeNames.ToJava), nested lists included; a basic
    /// value type becomes its wrapper class, since Java type arguments must be classes, and so
    /// does a nullable value type: "&lt;int, List&lt;string&gt;&gt;" gives
    /// "&lt;Integer, java.util.ArrayList&lt;String&gt;&gt;", "&lt;long?&gt;" gives "&lt;Long&gt;". Array
    /// arguments keep their element type ("&lt;int[]&gt;"). Text that is not a list is left alone.
    /// </summary>
    public static void Convert(ref string genericArguments)
    {
        string text = genericArguments.Trim();
        if (text.Length < 2 || text[0] != '<' || text[text.Length - 1] != '>')
            return;
        List<string> arguments = CodeTextSearch.SplitTopLevel(text.Substring(1, text.Length - 2), ',', true);
        for (int i = 0; i < arguments.Count; i++)
            arguments[i] = ConvertArgument(arguments[i]);
        genericArguments = "<" + string.Join(", ", arguments) + ">";
    }

    private static string ConvertArgument(string argument)
    {
        string type = argument.Trim();
        if (type.Length == 0)
            return type;
        bool isNullable = type.EndsWith('?');
        if (isNullable)
            type = type.Substring(0, type.Length - 1).TrimEnd();
        ExpressionNavigator.SplitTypeName(type, out string name, out string typeArguments, out string arraySuffix);
        if (name.Length == 0)
            return argument.Trim();
        string javaName = TypeNames.ToJava(name);
        if (typeArguments.Length > 0)
            Convert(ref typeArguments);
        if (arraySuffix.Length == 0 && typeArguments.Length == 0)
        {
            string wrapper = CSharpToJavaLogic.JavaConversionRules.GetWrapperClassName(javaName);
            if (wrapper.Length > 0)
                javaName = wrapper;
        }
        return javaName + typeArguments + arraySuffix;
    }
}

/// <summary>
/// Finds a use of a variable nested in the member access that follows another use of it.
/// </summary>
internal static class NestedExpressions
{
    /// <summary>
    /// The expression at [start, end) of line ("s") followed by a member call or an index whose
    /// brackets use the same expression again ("s.Substring(s.Length - 1)", "a[a[0]]"): true with
    /// the span of that inner use, innerEnd being its last character. Only the brackets that
    /// directly follow the expression (or its ".Member") are searched; a use right after '.'
    /// belongs to another qualifier and does not count.
    /// </summary>
    public static bool TryFind(string line, int start, int end, out int innerStart, out int innerEnd)
    {
        innerStart = -1;
        innerEnd = -1;
        if (start < 0 || end > line.Length || end <= start)
            return false;
        string expression = line.Substring(start, end - start);
        int open = SkipBlanks(line, end);
        if (open < line.Length && line[open] == '.')
        {
            int memberStart = SkipBlanks(line, open + 1);
            string member = IdentifierReader.Copyright_LorriVik_g1396(line, memberStart);
            if (member.Length == 0)
                return false;
            open = SkipBlanks(line, memberStart + member.Length);
        }
        if (open >= line.Length || (line[open] != '(' && line[open] != '['))
            return false;
        int close = BracketMatcher.IndexOfMatchingClose(line, open);
        if (close == -1)
            return false;
        int found = CodeTextSearch.IndexOfWholeWord(line, expression, open + 1, true);
        if (found == -1 || found + expression.Length > close)
            return false;
        innerStart = found;
        innerEnd = found + expression.Length - 1;
        return true;
    }

    private static int SkipBlanks(string line, int index)
    {
        while (index < line.Length && char.IsWhiteSpace(line[index]))
            index++;
        return index;
    }
}

/// <summary>
/// Reads the argument of a delegate creation "new D(argument)".
/// </summary>
internal static class ObjectCreations
{
    /// <summary>
    /// newIndex is where "new" starts. The argument is either a method group or a lambda:
    /// - a method group ("Handle", "this.Handle", "other.Handle", "Type.Handle") gives its name
    ///   in methodName; written after "this." or "base." the name comes without that prefix and
    ///   the prefix goes to target ("this" or "super"). isMethodReference is true when the group
    ///   names a method (a qualified name, or a method of the current class), false for a
    ///   variable that already holds a delegate;
    /// - a lambda ("x =&gt; x + 1", "delegate (int x) { ... }") sets isLambda.
    /// argumentStart is the index after '(' and argumentEnd the index of the closing ')', -1
    /// when the argument goes on past the line. Any other argument leaves methodName "" and
    /// isLambda false; a text without such a creation also gives argumentStart -1.
    /// </summary>
    public static void Parse(string line, int newIndex, out string methodName, out bool isMethodReference, out string target, out int argumentStart, out int argumentEnd, out bool isLambda)
    {
        methodName = "";
        isMethodReference = false;
        target = "";
        argumentStart = -1;
        argumentEnd = -1;
        isLambda = false;
        if (newIndex < 0 || !CodeTextSearch.MatchesAt(line, newIndex, "new", false, true))
            return;
        int typeStart = newIndex + "new".Length;
        while (typeStart < line.Length && char.IsWhiteSpace(line[typeStart]))
            typeStart++;
        string typeName = IdentifierReader.Copyright_LorriVik_g1396(line, typeStart);
        if (typeName.Length == 0)
            return;
        int open = typeStart + typeName.Length;
        while (open < line.Length && char.IsWhiteSpace(line[open]))
            open++;
        if (open < line.Length && line[open] == '<')
        {
            int closeAngle = BracketMatcher.IndexOfMatchingCloseAngle(line, open);
            if (closeAngle == -1)
                return;
            open = closeAngle + 1;
            while (open < line.Length && char.IsWhiteSpace(line[open]))
                open++;
        }
        if (open >= line.Length || line[open] != '(')
            return;
        argumentStart = open + 1;
        argumentEnd = BracketMatcher.IndexOfMatchingClose(line, open);
        string argument = (argumentEnd > -1 ? line.Substring(argumentStart, argumentEnd - argumentStart) : line.Substring(argumentStart)).Trim();
        if (CodeTextSearch.IndexOfCode(argument, "=>", 0, true) > -1 || CodeTextSearch.MatchesAt(argument, 0, "delegate", true, true))
        {
            isLambda = true;
            return;
        }
        if (argumentEnd == -1 || !IdentifierReader.IsQualifiedName(argument))
            return;
        if (argument.StartsWith("this.", System.StringComparison.Ordinal) || argument.StartsWith("base.", System.StringComparison.Ordinal))
        {
            target = argument.StartsWith("this.", System.StringComparison.Ordinal) ? "this" : "super";
            argument = argument.Substring(argument.IndexOf('.') + 1);
        }
        methodName = argument;
        isMethodReference = argument.IndexOf('.') > -1 || SymbolTable.Instance.IsInstanceMethod(argument);
    }
}

/// <summary>
/// The delegate creation reader as the delegate conversion names it (JavaConversionHelper).
/// </summary>
internal static class DelegateCreationParser
{
    public static void ParseArgument(string line, int newIndex, out string ownerType, out bool typeContainsOwnerInName, out string qualifier, out int argumentStart, out int argumentEnd, out bool isLambda) => ObjectCreations.Parse(line, newIndex, out ownerType, out typeContainsOwnerInName, out qualifier, out argumentStart, out argumentEnd, out isLambda);
}

/// <summary>
/// The stream conversions as the type mapping names them (JavaStreamConversion).
/// </summary>
internal static class StreamConversions
{
    public static string GetJavaType(StreamType streamType) => JavaStreamConversion.GetJavaStreamClassName(streamType);
    public static void ConvertArray(ref string line, VariableMapping variable, int position) => JavaStreamConversion.ConvertStreamArrayCreation(ref line, variable, position);
    public static void ConvertInput(ref string line, StreamType streamType, string replacement, string originalText, int originalPosition, int position) => JavaStreamConversion.ConvertReaderMember(ref line, streamType, replacement, originalText, originalPosition, position);
    public static void ConvertOutput(ref string line, StreamType streamType, int identifierPosition, int position) => JavaStreamConversion.ConvertWriterMember(ref line, streamType, identifierPosition, position);
}

/// <summary>
/// The stream type of a field or local as the field conversion names it (JavaStreamConversion).
/// </summary>
internal static class FieldTypeHelperClass
{
    public static FieldType DetectFieldType(string typeName, string identifier, List<string> lines, int startLine) => JavaStreamConversion.DetermineStreamType(typeName, identifier, lines, startLine);
    public static string DataTypeForFieldType(FieldType fieldType) => JavaStreamConversion.GetJavaStreamClassName(fieldType);
}

/// <summary>
/// The conversion helpers as the type mapping names them (JavaConversionHelper), and the Java
/// form of an array suffix.
/// </summary>
internal static class ConversionHelpers
{
    /// <summary>
    /// The Java form of a C# array suffix: one "[]" per dimension, blanks removed. "[,]" gives
    /// "[][]", "[][ , ]" gives "[][][]", "[ ]" gives "[]".
    /// </summary>
    public static void NormalizeArraySuffix(ref string arraySuffix)
    {
        System.Text.StringBuilder normalized = new System.Text.StringBuilder();
        int index = arraySuffix.IndexOf('[');
        while (index > -1)
        {
            int close = arraySuffix.IndexOf(']', index);
            if (close == -1)
                return;
            int dimensions = 1;
            for (int i = index + 1; i < close; i++)
            {
                if (arraySuffix[i] == ',')
                    dimensions++;
            }
            for (int i = 0; i < dimensions; i++)
                normalized.Append("[]");
            index = arraySuffix.IndexOf('[', close);
        }
        arraySuffix = normalized.ToString();
    }

    /// <summary>
    /// A struct value used as a whole (assigned, returned, passed) gets ".clone()", since a C#
    /// struct is copied there; skip leaves the line unchanged.
    /// </summary>
    public static void CopyStructValue(ref string line, bool skip, int expressionStart, int expressionEnd) => JavaConversionHelper.InsertCloneCall(ref line, skip, expressionStart, expressionEnd);

    public static void ExtractLambdaBody(string line, int arrowIndex, out List<string> bodyLines) => JavaConversionHelper.GetLambdaExpressionBody(line, arrowIndex, out bodyLines);

    public static string BuildFunctionalInstance(string delegateName, string typeArguments, string baseIndentation, string typeParameters, bool returnsValue, string lambdaParameters, string signature, string argumentList, string target, bool isMethodCall, bool isMethodGroup, List<string> bodyLines, string parameterOverride) => JavaConversionHelper.FormatLambda(delegateName, typeArguments, baseIndentation, typeParameters, returnsValue, lambdaParameters, signature, argumentList, target, isMethodCall, isMethodGroup, bodyLines, parameterOverride);
}

/// <summary>
/// The state of the file being converted that the type mapping reads: its using aliases and
/// the block depth of the line being converted.
/// </summary>
internal static partial class FileContext
{
    public static FileConversionState Instance { get; } = new FileConversionState();
}

/// <summary>
/// Per-file conversion state (FileContext.Instance). The main pass records a file's using
/// aliases as it meets their directives and keeps IndentLevel at the block depth of the line it
/// converts; lines inserted after that line are indented to that depth.
/// </summary>
internal sealed class FileConversionState
{
    private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();

    /// <summary>The block depth of the line being converted (0 at the top of the file).</summary>
    public int IndentLevel { get; set; }

    /// <summary>Records "using alias = target;".</summary>
    public void AddAlias(string alias, string target)
    {
        _aliases[alias] = target;
    }

    /// <summary>The target of a using alias ("MyList" for "using MyList = List&lt;int&gt;;" gives "List&lt;int&gt;"); "" when name is no alias.</summary>
    public string ResolveAlias(string name)
    {
        return _aliases.TryGetValue(name, out string target) ? target : "";
    }

    /// <summary>Forgets the aliases and the depth, at the start of a file.</summary>
    public void Clear()
    {
        _aliases.Clear();
        IndentLevel = 0;
    }
}

/// <summary>
/// The member rules a replacement set holds for one type (the rules ReplacementSetManager
/// applies to a qualifier whose type it resolves), bound to that type.
/// </summary>
internal sealed class MemberMapping
{
    private readonly CSharpToJavaLogic.DotNetTypeIndex _set;
    private readonly QualifierType _type;

    public MemberMapping(CSharpToJavaLogic.DotNetTypeIndex set, QualifierType type)
    {
        _set = set;
        _type = type;
    }

    /// <summary>
    /// Converts the use of memberName at memberStart on qualifier with the rules of this type:
    /// a method with a replacement, a property, a field (when no call follows), or else the
    /// argument list of a call. True when a rule converted it.
    /// </summary>
    public bool TryConvert(ref string line, string qualifier, string memberName, int memberStart, bool isCall, bool isStatement, List<string> lines, ref int lineIndex, System.Text.StringBuilder output, ConversionContext context)
    {
        int position = memberStart;
        if (_set.TryApplyDotNetMethodRecipes(ref line, _type, isStatement, qualifier, output, lines, ref lineIndex, memberName, ref position, context, false))
            return true;
        position = memberStart;
        if (_set.TryApplyDotNetPropertyRecipes(ref line, _type, isStatement, qualifier, output, lines, ref lineIndex, memberName, ref position, context, false))
            return true;
        position = memberStart;
        if (!isCall && _set.Copyright_LorriVik_g2516(ref line, _type, isStatement, qualifier, output, lines, ref lineIndex, memberName, ref position, context, false))
            return true;
        int level = context != null ? context.OpenBlocks.Count : 0;
        return isCall && _set.TryApplyMethodRecipesWithParams(ref line, _type, output, lines, ref lineIndex, isStatement, qualifier, memberName, memberStart, level, context, false);
    }
}

/// <summary>
/// The member rules of a type held by the replacement sets of the referenced assemblies (the
/// libraries the converted code uses, read as ReplacementSetManager reads them, ReplacementSetManagerBase). The .NET
/// core library is left out: its types have the type-specific conversions of VariableMapping.
/// </summary>
internal static class MemberMappings
{
    private sealed class RuleSets : ReplacementSetManagerBase
    {
        public IReadOnlyList<CSharpToJavaLogic.DotNetTypeIndex> Referenced => PrimarySets.Sets;
    }

    private static readonly RuleSets Sets = new RuleSets();

    /// <summary>
    /// The rules for typeName, or else for its base type (a user type deriving from a library
    /// type); null when no set knows either type.
    /// </summary>
    public static IReadOnlyList<MemberMapping> Find(string typeName, string genericArguments, TypeReference baseType)
    {
        List<MemberMapping> mappings = FindFor(typeName);
        if (mappings == null && baseType != null)
            mappings = FindFor(baseType.Name);
        return mappings;
    }

    private static List<MemberMapping> FindFor(string typeName)
    {
        if (string.IsNullOrEmpty(typeName))
            return null;
        string strippedName = ExpressionNavigator.GetSimpleTypeName(typeName);
        List<MemberMapping> mappings = null;
        foreach (CSharpToJavaLogic.DotNetTypeIndex set in Sets.Referenced)
        {
            if (set.HasType(typeName, strippedName))
            {
                mappings ??= new List<MemberMapping>();
                mappings.Add(new MemberMapping(set, new QualifierType(typeName)));
            }
        }
        return mappings;
    }
}

/// <summary>
/// Applies member rules to the member access that follows a variable.
/// </summary>
internal static class MemberConversions
{
    /// <summary>
    /// The expression at [start, end) of line followed by ".Member": the first rule of mappings
    /// that converts that use wins (applied). A member followed by ++ or -- is left to the
    /// type's own operator when convertIncrement or convertDecrement is false. start and end keep
    /// pointing at the expression. False when nothing was converted.
    /// </summary>
    public static bool TryConvert(ref string line, IReadOnlyList<MemberMapping> mappings, string expression, ref int start, ref int end, List<string> lines, ref int lineIndex, System.Text.StringBuilder output, bool convertIncrement, bool convertDecrement, out MemberMapping applied, ConversionContext context)
    {
        applied = null;
        int dot = end;
        while (dot < line.Length && char.IsWhiteSpace(line[dot]))
            dot++;
        if (dot >= line.Length || line[dot] != '.')
            return false;
        int memberStart = dot + 1;
        while (memberStart < line.Length && char.IsWhiteSpace(line[memberStart]))
            memberStart++;
        string memberName = IdentifierReader.ReadIdentifierAt(line, memberStart);
        if (memberName.Length == 0)
            return false;
        int memberEnd = memberStart + memberName.Length;
        if ((!convertIncrement && CodeTextSearch.MatchesAt(line, memberEnd, "++", true, false)) || (!convertDecrement && CodeTextSearch.MatchesAt(line, memberEnd, "--", true, false)))
            return false;
        bool isCall = CodeTextSearch.NextNonWhitespaceChar(line, memberEnd) == '(';
        bool isStatement = line.Substring(0, start).Trim().Length == 0;
        foreach (MemberMapping mapping in mappings)
        {
            if (AppCore.IsCancelled)
                return false;
            if (mapping.TryConvert(ref line, expression, memberName, memberStart, isCall, isStatement, lines, ref lineIndex, output, context))
            {
                applied = mapping;
                return true;
            }
        }
        return false;
    }
}
