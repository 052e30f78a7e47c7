/*
 * Gives several callers their own class names for declaration and header parsing, and every static
 * member passes its arguments straight to DeclarationHeaderParser, returning its result unchanged
 * or letting that method fill the out and ref parameters. Nothing here keeps state, and no member
 * depends on another, so they can be called in any order. A signature change in
 * DeclarationHeaderParser must be matched in every member that forwards to it. MethodHeader and
 * DeclarationParser overlap: both offer IsStatic, GetReturnType, IndexOfParameterList, accessor
 * detection and a GetMethodName reaching ElvaLin_g981. The using directive supplies the List and
 * Dictionary types that FindAccessors and IsInterfaceName take.
 */
using System.Collections.Generic;

// Other names the callers use for the declaration/header parser DeclarationHeaderParser. Each member forwards to
// it.

/// <summary>
/// Member header parser (CodeBlocks): forwards to DeclarationHeaderParser.
/// </summary>
internal static class MethodHeader
{
	public static bool IsStatic(string header) => DeclarationHeaderParser.IsStatic(header);
	public static string GetReturnType(string header) => DeclarationHeaderParser.GetReturnType(header);
	/// <summary>
	/// Named for visibility, but it returns whatever GetAccessModifiers returns for the
	/// declaration.
	/// </summary>
	public static string GetVisibility(string declaration) => DeclarationHeaderParser.GetAccessModifiers(declaration);
	public static int IndexOfParameterList(string header) => DeclarationHeaderParser.IndexOfParameterList(header);
	/// <summary>
	/// Same call as DeclarationParser.GetAccessors; both out flags are set by the target.
	/// </summary>
	public static void AnalyzeAccessors(string braceText, out bool hasGet, out bool hasSet) => DeclarationHeaderParser.GetAccessors(braceText, out hasGet, out hasSet);
	/// <summary>
	/// Uses the one-argument ElvaLin_g981, while DeclarationParser.GetMethodName uses the overload
	/// that also reports isGeneric and typeParameters.
	/// </summary>
	public static string GetMethodName(string header) => DeclarationHeaderParser.ElvaLin_g981(header);
	/// <summary>
	/// The nine out values are passed in the target's order. Several of them are strings, so
	/// reordering either signature would still compile and silently swap values.
	/// </summary>
	public static void ParseParameter(string parameter, bool isLambda, out string name, out string typeSuffix, out string dataType, out string arrayBrackets, out string modifiers, out bool isOptional, out string defaultValue, out bool isArgList, out bool isReadOnly) => DeclarationHeaderParser.ParseParameter(parameter, isLambda, out name, out typeSuffix, out dataType, out arrayBrackets, out modifiers, out isOptional, out defaultValue, out isArgList, out isReadOnly);
}

/// <summary>
/// Declaration parser (SymbolTable): forwards to DeclarationHeaderParser.
/// </summary>
internal static class DeclarationParser
{
	public static string GetTypeParameters(string declaration) => DeclarationHeaderParser.GetTypeParameters(declaration);
	public static string GetMethodName(string declaration, out bool isGeneric, out string typeParameters) => DeclarationHeaderParser.ElvaLin_g981(declaration, out isGeneric, out typeParameters);
	public static bool IsIndexer(string declaration) => DeclarationHeaderParser.IsIndexer(declaration);
	public static bool IsStatic(string declaration) => DeclarationHeaderParser.IsStatic(declaration);
	public static bool IsExtensionMethod(string declaration) => DeclarationHeaderParser.IsExtensionMethod(declaration);
	public static int IndexOfParameterList(string declaration) => DeclarationHeaderParser.IndexOfParameterList(declaration);
	public static string GetReturnType(string declaration) => DeclarationHeaderParser.GetReturnType(declaration);
	public static void GetAccessors(string braceText, out bool hasGet, out bool hasSet) => DeclarationHeaderParser.GetAccessors(braceText, out hasGet, out hasSet);
	/// <summary>
	/// lineIndex is a position in lines. firstLine and lastLine come back from FindAccessors
	/// together with the two flags.
	/// </summary>
	public static void FindAccessors(List<string> lines, int lineIndex, out bool hasGet, out bool hasSet, out int firstLine, out int lastLine) => DeclarationHeaderParser.FindAccessors(lines, lineIndex, out hasGet, out hasSet, out firstLine, out lastLine);
	/// <summary>
	/// interfaces maps a name to a list of InterfaceSymbol; name, arity and the map pass through in
	/// that order.
	/// </summary>
	public static bool IsInterfaceName(string name, int arity, Dictionary<string, List<InterfaceSymbol>> interfaces) => DeclarationHeaderParser.IsInterfaceName(name, arity, interfaces);
}

/// <summary>
/// Header tidy-ups (CodeBlocks): forwards to DeclarationHeaderParser.
/// </summary>
internal static class HeaderCleanup
{
	/// <summary>
	/// All three tidy-ups edit header in place through ref; only RemoveReadOnlyModifier also
	/// returns a bool.
	/// </summary>
	public static void RightTrim(ref string header) => DeclarationHeaderParser.RightTrim(ref header);
	public static bool RemoveReadOnlyModifier(ref string header) => DeclarationHeaderParser.RemoveReadOnlyModifier(ref header);
	public static void RemoveDoubleSpaces(ref string header) => DeclarationHeaderParser.RemoveDoubleSpaces(ref header);
}

/// <summary>
/// Type text reader (CodeBlocks): forwards to DeclarationHeaderParser.
/// </summary>
internal static class TypeParsing
{
	/// <summary>
	/// The only member of TypeParsing; it returns GetTrailingTypeName's string for text unchanged.
	/// </summary>
	public static string GetTrailingTypeName(string text) => DeclarationHeaderParser.GetTrailingTypeName(text);
}
