using System.Collections.Generic;

// Other names the callers use for the declaration/header parser _g938. Each member forwards to
// it.

/// <summary>
/// Member header parser (CodeBlocks): forwards to _g938.
/// </summary>
internal static class MethodHeader
{
	public static bool IsStatic(string header) => _g938.IsStatic(header);
	public static string GetReturnType(string header) => _g938.GetReturnType(header);
	public static string GetVisibility(string declaration) => _g938._g973(declaration);
	public static int IndexOfParameterList(string header) => _g938.IndexOfParameterList(header);
	public static void AnalyzeAccessors(string braceText, out bool hasGet, out bool hasSet) => _g938.GetAccessors(braceText, out hasGet, out hasSet);
	public static string GetMethodName(string header) => _g938.ElvaLin_g981(header);
	public static void ParseParameter(string parameter, bool isLambda, out string name, out string typeSuffix, out string dataType, out string arrayBrackets, out string modifiers, out bool isOptional, out string defaultValue, out bool isArgList, out bool isReadOnly) => _g938.ParseParameter(parameter, isLambda, out name, out typeSuffix, out dataType, out arrayBrackets, out modifiers, out isOptional, out defaultValue, out isArgList, out isReadOnly);
}

/// <summary>
/// Declaration parser (SymbolTable): forwards to _g938.
/// </summary>
internal static class DeclarationParser
{
	public static string GetTypeParameters(string declaration) => _g938.GetTypeParameters(declaration);
	public static string GetMethodName(string declaration, out bool isGeneric, out string typeParameters) => _g938.ElvaLin_g981(declaration, out isGeneric, out typeParameters);
	public static bool IsIndexer(string declaration) => _g938.IsIndexer(declaration);
	public static bool IsStatic(string declaration) => _g938.IsStatic(declaration);
	public static bool IsExtensionMethod(string declaration) => _g938.IsExtensionMethod(declaration);
	public static int IndexOfParameterList(string declaration) => _g938.IndexOfParameterList(declaration);
	public static string GetReturnType(string declaration) => _g938.GetReturnType(declaration);
	public static void GetAccessors(string braceText, out bool hasGet, out bool hasSet) => _g938.GetAccessors(braceText, out hasGet, out hasSet);
	public static void FindAccessors(List<string> lines, int lineIndex, out bool hasGet, out bool hasSet, out int firstLine, out int lastLine) => _g938.FindAccessors(lines, lineIndex, out hasGet, out hasSet, out firstLine, out lastLine);
	public static bool IsInterfaceName(string name, int arity, Dictionary<string, List<InterfaceSymbol>> interfaces) => _g938.IsInterfaceName(name, arity, interfaces);
}

/// <summary>
/// Header tidy-ups (CodeBlocks): forwards to _g938.
/// </summary>
internal static class HeaderCleanup
{
	public static void RightTrim(ref string header) => _g938.RightTrim(ref header);
	public static bool RemoveReadOnlyModifier(ref string header) => _g938.RemoveReadOnlyModifier(ref header);
	public static void RemoveDoubleSpaces(ref string header) => _g938.RemoveDoubleSpaces(ref header);
}

/// <summary>
/// Type text reader (CodeBlocks): forwards to _g938.
/// </summary>
internal static class TypeParsing
{
	public static string GetTrailingTypeName(string text) => _g938.GetTrailingTypeName(text);
}
