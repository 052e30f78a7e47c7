// Other names the callers use for the expression and line navigation of _g1969. Each member
// forwards to _g1969.

using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// Operand readers and literal tests (JavaConversionRules): forwards to _g1969 and _g2208.
/// </summary>
static class OperandUtility
{
	public static string GetOperandBefore(string line, int pos, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(line, pos, level);
	public static string GetOperandAfter(string line, int pos, OperatorPrecedence level) => _g1969._g2032(line, pos, level);
	public static string StripOuterParentheses(string expr) => _g1969._g2042(expr);
	public static bool TryGetAssignmentTarget(string line, int start, out string target) => _g1969.TryGetAssignmentTarget(line, start, out target);
	public static bool IsStringLiteral(string text) => _g2208.Copyright_LorriVik_g2226(text);
}

/// <summary>
/// Operand readers, type split and line search (Functions): forwards to _g1969. Partial: the
/// statement insertion helpers of this name are in StatementInsertion.cs.
/// </summary>
static partial class ConversionHelper
{
	public static string GetNextOperand(string text, int idx, OperatorPrecedence level) => _g1969._g2032(text, idx, level);
	public static string GetPreviousOperand(string text, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(text, idx, level);
	public static void SplitTypeName(string type, out string name, out string genericArguments, out string arraySuffix) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
	public static int NextCodeLineIndex(List<string> lines, int start) => _g1969.ElvaLin_g2021(lines, start);
}

/// <summary>
/// Type-name helpers of the variable mappings (VariableMapping): forwards to _g1969.
/// </summary>
static class GenericTypes
{
	public static void Split(string type, out string name, out string genericArguments, out string arraySuffix) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
	public static string GetSimpleName(string typeName) => _g1969._g2017(typeName);
	public static bool IsCollection(string csharpType) => _g1969.IsCollection(csharpType);
	public static bool IsJavaCollection(string javaType) => _g1969.IsJavaCollection(javaType);
	public static bool IsWrapped(string line, int start, int end) => _g1969.IsWrapped(line, start, end);
}

/// <summary>
/// Call and operand navigation of the main pass (CSharpToJavaLogic): forwards to _g1969.
/// Partial: the statement insertion helpers of this name are in StatementInsertion.cs.
/// </summary>
static partial class CodeNavigator
{
	public static int FindArgumentListStart(string code, int nameIdx, string name, out string typeArguments) => _g1969._g2008(code, nameIdx, name, out typeArguments);
	public static int FindArgumentListStart(string code, int nameIdx, string name) => _g1969._g2008(code, nameIdx, name, out _);
	public static string GetPrecedingIdentifier(string text, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(text, idx, level);
	public static void SplitType(string type, out string name, out string genericArguments, out string arraySuffix) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Call and qualifier navigation (DefinedTypeDirectives): forwards to _g1969.
/// </summary>
static class ExpressionParser
{
	public static int FindArgumentListStart(string code, int nameIdx, string name, out string typeArguments) => _g1969._g2008(code, nameIdx, name, out typeArguments);
	public static string GetQualifier(string code, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(code, idx, level);
	public static void SplitSignature(string type, out string name, out string genericArguments, out string arraySuffix) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Type-name helpers (CSharpToJavaConverter, DotNetTypeIndex): forwards to _g1969.
/// </summary>
static class TypeNameHelper
{
	public static string GetValueAfterLastDot(string typeName) => _g1969._g2017(typeName);
	public static bool MatchesQualifiedName(string name, string simpleName) => _g1969.MatchesQualifiedName(name, simpleName);
	public static IntegralType IntegralTypeFromName(string typeName) => _g1969.IntegralTypeFromName(typeName);
	public static T LookupByName<T>(string name, ConcurrentDictionary<string, T> values) => _g1969.LookupByName<T>(name, values);
}

/// <summary>
/// Line and expression helpers (JavaConversionHelper): forwards to _g1969.
/// </summary>
static class CodeHelper
{
	public static int FindNextCodeLine(List<string> lines, int start) => _g1969.ElvaLin_g2021(lines, start);
	public static string FormatParameterList(string parameters, int idx, OperatorPrecedence options) => _g1969.FormatParameterList(parameters, idx, options);
	public static bool IsCompoundExpression(string expr) => _g1969._g2043(expr);
}

/// <summary>
/// Preceding-operand reader (MemberCallConverter): forwards to _g1969. Partial: the identifier
/// members of this name belong to IdentifierReader.
/// </summary>
static partial class Identifiers
{
	public static string GetPrecedingQualifiedIdentifier(string text, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(text, idx, level);
}

/// <summary>
/// Qualifier reader and type split (SymbolTable): forwards to _g1969. Partial: the type-name
/// mapping members of this name are written with the type mapping.
/// </summary>
static partial class TypeNames
{
	public static string GetExpressionBefore(string line, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(line, idx, level);
	// This caller takes the array suffix before the generic arguments.
	public static void SplitTypeName(string type, out string name, out string arraySuffix, out string genericArguments) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Operand readers of the operator-overload passes (CSharpToJavaConverter.2.cs, through
/// "using static"): forwards to _g1969.
/// </summary>
static class CSharpBlockLogic
{
	public static string GetLeftOperand(string code, int idx, OperatorPrecedence level) => _g1969.Copyright_LorriVik_g2031(code, idx, level);
	public static string GetRightOperand(string code, int idx, OperatorPrecedence level) => _g1969._g2032(code, idx, level);
}

/// <summary>
/// Operand reader (FieldStatementConversion): forwards to _g1969.
/// </summary>
static class OperatorHelperClass
{
	public static string ExtractOperand(string text, int idx, OperatorPrecedence level) => _g1969._g2032(text, idx, level);
}

/// <summary>
/// Type split (CodeBlocks): forwards to _g1969.
/// </summary>
static class TypeConversion
{
	public static void SplitType(string type, out string name, out string genericArguments, out string arraySuffix) => _g1969._g2010(type, out name, out genericArguments, out arraySuffix);
}

