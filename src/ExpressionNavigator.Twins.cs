// Other names the callers use for the expression and line navigation of ExpressionNavigator. Each member
// forwards to ExpressionNavigator.

using System.Collections.Concurrent;
using System.Collections.Generic;

/// <summary>
/// Operand readers and literal tests (JavaConversionRules): forwards to ExpressionNavigator and CodeTextSearch.
/// </summary>
static class OperandUtility
{
	public static string GetOperandBefore(string line, int pos, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(line, pos, level);
	public static string GetOperandAfter(string line, int pos, OperatorPrecedence level) => ExpressionNavigator.GetOperandAfter(line, pos, level);
	public static string StripOuterParentheses(string expr) => ExpressionNavigator.StripOuterParentheses(expr);
	public static bool TryGetAssignmentTarget(string line, int start, out string target) => ExpressionNavigator.TryGetAssignmentTarget(line, start, out target);
	public static bool IsStringLiteral(string text) => CodeTextSearch.Copyright_LorriVik_g2226(text);
}

/// <summary>
/// Operand readers, type split and line search (Functions): forwards to ExpressionNavigator. Partial: the
/// statement insertion helpers of this name are in StatementInsertion.cs.
/// </summary>
static partial class ConversionHelper
{
	public static string GetNextOperand(string text, int idx, OperatorPrecedence level) => ExpressionNavigator.GetOperandAfter(text, idx, level);
	public static string GetPreviousOperand(string text, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(text, idx, level);
	public static void SplitTypeName(string type, out string name, out string genericArguments, out string arraySuffix) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
	public static int NextCodeLineIndex(List<string> lines, int start) => ExpressionNavigator.ElvaLin_g2021(lines, start);
}

/// <summary>
/// Type-name helpers of the variable mappings (VariableMapping): forwards to ExpressionNavigator.
/// </summary>
static class GenericTypes
{
	public static void Split(string type, out string name, out string genericArguments, out string arraySuffix) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
	public static string GetSimpleName(string typeName) => ExpressionNavigator.GetSimpleTypeName(typeName);
	public static bool IsCollection(string csharpType) => ExpressionNavigator.IsCollection(csharpType);
	public static bool IsJavaCollection(string javaType) => ExpressionNavigator.IsJavaCollection(javaType);
	public static bool IsWrapped(string line, int start, int end) => ExpressionNavigator.IsWrapped(line, start, end);
}

/// <summary>
/// Call and operand navigation of the main pass (CSharpToJavaLogic): forwards to ExpressionNavigator.
/// Partial: the statement insertion helpers of this name are in StatementInsertion.cs.
/// </summary>
static partial class CodeNavigator
{
	public static int FindArgumentListStart(string code, int nameIdx, string name, out string typeArguments) => ExpressionNavigator.FindArgumentListStart(code, nameIdx, name, out typeArguments);
	public static int FindArgumentListStart(string code, int nameIdx, string name) => ExpressionNavigator.FindArgumentListStart(code, nameIdx, name, out _);
	public static string GetPrecedingIdentifier(string text, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(text, idx, level);
	public static void SplitType(string type, out string name, out string genericArguments, out string arraySuffix) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Call and qualifier navigation (DefinedTypeDirectives): forwards to ExpressionNavigator.
/// </summary>
static class ExpressionParser
{
	public static int FindArgumentListStart(string code, int nameIdx, string name, out string typeArguments) => ExpressionNavigator.FindArgumentListStart(code, nameIdx, name, out typeArguments);
	public static string GetQualifier(string code, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(code, idx, level);
	public static void SplitSignature(string type, out string name, out string genericArguments, out string arraySuffix) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Type-name helpers (CSharpToJavaConverter, DotNetTypeIndex): forwards to ExpressionNavigator.
/// </summary>
static class TypeNameHelper
{
	public static string GetValueAfterLastDot(string typeName) => ExpressionNavigator.GetSimpleTypeName(typeName);
	public static bool MatchesQualifiedName(string name, string simpleName) => ExpressionNavigator.MatchesQualifiedName(name, simpleName);
	public static IntegralType IntegralTypeFromName(string typeName) => ExpressionNavigator.IntegralTypeFromName(typeName);
	public static T LookupByName<T>(string name, ConcurrentDictionary<string, T> values) => ExpressionNavigator.LookupByName<T>(name, values);
}

/// <summary>
/// Line and expression helpers (JavaConversionHelper): forwards to ExpressionNavigator.
/// </summary>
static class CodeHelper
{
	public static int FindNextCodeLine(List<string> lines, int start) => ExpressionNavigator.ElvaLin_g2021(lines, start);
	public static string FormatParameterList(string parameters, int idx, OperatorPrecedence options) => ExpressionNavigator.FormatParameterList(parameters, idx, options);
	public static bool IsCompoundExpression(string expr) => ExpressionNavigator.IsCompoundExpression(expr);
}

/// <summary>
/// Preceding-operand reader (MemberCallConverter): forwards to ExpressionNavigator. Partial: the identifier
/// members of this name belong to IdentifierReader.
/// </summary>
static partial class Identifiers
{
	public static string GetPrecedingQualifiedIdentifier(string text, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(text, idx, level);
}

/// <summary>
/// Qualifier reader and type split (SymbolTable): forwards to ExpressionNavigator. Partial: the type-name
/// mapping members of this name are written with the type mapping.
/// </summary>
static partial class TypeNames
{
	public static string GetExpressionBefore(string line, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(line, idx, level);
	// This caller takes the array suffix before the generic arguments.
	public static void SplitTypeName(string type, out string name, out string arraySuffix, out string genericArguments) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
}

/// <summary>
/// Operand readers of the operator-overload passes (CSharpToJavaConverter.Operators.cs, through
/// "using static"): forwards to ExpressionNavigator.
/// </summary>
static class CSharpBlockLogic
{
	public static string GetLeftOperand(string code, int idx, OperatorPrecedence level) => ExpressionNavigator.Copyright_LorriVik_g2031(code, idx, level);
	public static string GetRightOperand(string code, int idx, OperatorPrecedence level) => ExpressionNavigator.GetOperandAfter(code, idx, level);
}

/// <summary>
/// Operand reader (FieldStatementConversion): forwards to ExpressionNavigator.
/// </summary>
static class OperatorHelperClass
{
	public static string ExtractOperand(string text, int idx, OperatorPrecedence level) => ExpressionNavigator.GetOperandAfter(text, idx, level);
}

/// <summary>
/// Type split (CodeBlocks): forwards to ExpressionNavigator.
/// </summary>
static class TypeConversion
{
	public static void SplitType(string type, out string name, out string genericArguments, out string arraySuffix) => ExpressionNavigator.SplitTypeName(type, out name, out genericArguments, out arraySuffix);
}

