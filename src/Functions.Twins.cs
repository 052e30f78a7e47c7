using System.Collections.Generic;
using System.Text;

// Other names the callers use for the members of Functions (Functions.cs). Forwarders go to
// Functions; ArgumentHelper holds the named-argument mapping and the attribute-section split that
// Functions itself calls.

/// <summary>
/// Functions spelled by number (Finalize, TypeDeclarationConverter, OptionalArgumentCallConverter):
/// forwards to Functions.
/// </summary>
internal static class FunctionsForwarder
{
	public static string Copyright_LorriVik_g2666(ref string statement, CalledMethodInfo methodInfo, IReadOnlyList<MethodParameter> parameters, string argumentsText, StringBuilder commentsBuilder, List<string> lines, ref int lineIndex, string enclosingTypeName, string enclosingMethodName, out bool statementInserted, out bool followingStatementAdded, out bool noConversion, ConversionContext context) => Functions.ConvertArguments(ref statement, methodInfo, parameters, argumentsText, commentsBuilder, lines, ref lineIndex, enclosingTypeName, enclosingMethodName, out statementInserted, out followingStatementAdded, out noConversion, context);
	public static void ConvertAccessModifiers(ref string resultText, bool isInterface, bool addDefaultModifier) => Functions.ConvertAccessModifiers(ref resultText, isInterface, addDefaultModifier);
	public static void RemoveNewModifier(ref string text) => Functions.RemoveNewModifier(ref text);
	public static void ConvertGenericConstraints(ref string resultText, string constraintsText) => Functions.ConvertGenericConstraints(ref resultText, constraintsText);
	public static void ConvertAttributes(ref string resultText, out AttributeSet attributes, out string commentsText) => Functions.ConvertAttributes(ref resultText, out attributes, out commentsText);
	public static void ConvertAttributeArgument(ref string text) => Functions.ConvertAttributeArgument(ref text);
}

/// <summary>
/// Member header conversions (CodeBlocks): forwards to Functions. ConvertMethodModifiers makes the
/// access explicit, ConvertSignatureTypes drops the hiding modifier "new", ConvertOverloadModifiers
/// marks a generated overload "final".
/// </summary>
internal static class SignatureConversion
{
	public static void ConvertMethodModifiers(ref string resultText, bool isInterface, bool addDefaultModifier) => Functions.ConvertAccessModifiers(ref resultText, isInterface, addDefaultModifier);
	public static void ConvertSignatureTypes(ref string text) => Functions.RemoveNewModifier(ref text);
	public static void ConvertOverloadModifiers(ref string resultText, bool isInterface, bool isVirtual) => Functions.InsertFinalModifier(ref resultText, isInterface, isVirtual);
	public static void ConvertGenericConstraints(ref string resultText, string constraintsText) => Functions.ConvertGenericConstraints(ref resultText, constraintsText);
	public static void ConvertAttributes(ref string resultText, out AttributeSet attributes, out string commentsText) => Functions.ConvertAttributes(ref resultText, out attributes, out commentsText);
}

/// <summary>
/// Temporaries for ref/out arguments (CSharpToJavaLogic): forwards to Functions.
/// </summary>
internal static class TemporaryVariableHelper
{
	public static void WrapRefArgument(ref string argument, string originalArgument, string argumentType, ref string statement, StringBuilder commentsBuilder, List<string> lines, ref int lineIndex, bool isRef, bool isOut, out bool statementInserted, ref bool followingStatementAdded, ConversionContext context) => Functions.ConvertRefOrOutArgument(ref argument, originalArgument, argumentType, ref statement, commentsBuilder, lines, ref lineIndex, isRef, isOut, out statementInserted, ref followingStatementAdded, context);
}

/// <summary>
/// Argument-list rewrites (CSharpToJavaLogic): AddDefaultArguments forwards to
/// JavaConversionHelper.FillOptionalArguments.
/// </summary>
internal static class ArgumentRewriter
{
	public static void AddDefaultArguments(int parameterCount, ref List<string> arguments, IReadOnlyList<MethodParameter> parameters, ref bool changed) => JavaConversionHelper.FillOptionalArguments(parameterCount, ref arguments, parameters, ref changed);
	public static void ApplyArgumentMapping(ref string code, string typeName, int nameIndex, ref int endIndex) => AssignmentRewriter.Rewrite(ref code, typeName, nameIndex, ref endIndex);
}

/// <summary>
/// Argument conversion of a call to a user member (DefinedTypeDirectives): forwards to Functions.
/// </summary>
internal static class ArgumentConverter
{
	public static string ConvertArguments(ref string statement, CalledMethodInfo methodInfo, IReadOnlyList<MethodParameter> parameters, string argumentsText, StringBuilder commentsBuilder, List<string> lines, ref int lineIndex, string enclosingTypeName, string enclosingMethodName, out bool statementInserted, out bool followingStatementAdded, out bool noConversion, ConversionContext context) => Functions.ConvertArguments(ref statement, methodInfo, parameters, argumentsText, commentsBuilder, lines, ref lineIndex, enclosingTypeName, enclosingMethodName, out statementInserted, out followingStatementAdded, out noConversion, context);
}

/// <summary>
/// Named arguments of the main pass (CSharpToJavaLogic): forwards to ArgumentHelper.
/// </summary>
internal static class NamedArgumentHelper
{
	public static void Reorder(ref string argumentsText, int parameterCount, IReadOnlyList<MethodParameter> parameters, out List<int> positions, out bool failed) => ArgumentHelper.MapNamedArguments(ref argumentsText, parameterCount, parameters, out positions, out failed);
}

/// <summary>
/// Argument and attribute text of a call or declaration, for Functions: named arguments put in
/// parameter order, and the leading attribute sections of a declaration taken off.
/// </summary>
internal static class ArgumentHelper
{
	/// <summary>
	/// Puts the named arguments of an argument list ("1, c: 3") in parameter order, since Java has
	/// no named arguments: each argument goes to the slot of its parameter, a slot left empty
	/// before the last written one gets the parameter's default value ("1, 5, 3" for (a, b = 5,
	/// c = 6)), and missing trailing slots are left for the caller to fill. positions gives, for
	/// each written argument, the index of the parameter it went to. The text is left as it is
	/// when no argument is named. failed is set (text unchanged) when a name matches no parameter
	/// among the first parameterCount, a slot is given twice, or an empty slot has no default.
	/// </summary>
	public static void MapNamedArguments(ref string argumentsText, int parameterCount, IReadOnlyList<MethodParameter> parameters, out List<int> positions, out bool failed)
	{
		positions = new List<int>();
		failed = false;
		if (argumentsText.Trim().Length == 0)
			return;
		List<string> arguments = CodeTextSearch.SplitTopLevel(argumentsText, ',', true);
		bool anyNamed = false;
		string[] slots = new string[System.Math.Max(parameterCount, arguments.Count)];
		int lastSlot = -1;
		for (int i = 0; i < arguments.Count; i++)
		{
			int slot = i;
			string value = arguments[i];
			if (TryGetArgumentName(arguments[i], out string name, out string namedValue))
			{
				anyNamed = true;
				slot = -1;
				if (parameters != null)
				{
					for (int p = 0; p < parameters.Count && p < parameterCount; p++)
					{
						if (parameters[p]._name == name)
						{
							slot = p;
							break;
						}
					}
				}
				if (slot == -1)
				{
					failed = true;
					return;
				}
				value = namedValue;
			}
			if (slots[slot] != null)
			{
				failed = true;
				return;
			}
			slots[slot] = value;
			positions.Add(slot);
			if (slot > lastSlot)
				lastSlot = slot;
		}
		if (!anyNamed)
			return;
		string result = "";
		for (int slot = 0; slot <= lastSlot; slot++)
		{
			string value = slots[slot];
			if (value == null)
			{
				if (parameters == null || slot >= parameters.Count || !parameters[slot].IsOptional)
				{
					failed = true;
					return;
				}
				value = parameters[slot].DefaultValue;
			}
			if (slot > 0)
				result += ", ";
			result += value;
		}
		argumentsText = result;
	}

	/// <summary>
	/// True for a named argument "name: value" (the name may be written "@name"); "a ? b : c"
	/// and "x::y" are not named.
	/// </summary>
	private static bool TryGetArgumentName(string argument, out string name, out string value)
	{
		name = "";
		value = "";
		int start = argument.StartsWith('@') ? 1 : 0;
		int end = start;
		while (end < argument.Length && IdentifierReader.IsIdentifierChar(argument[end]))
			end++;
		if (end == start || char.IsDigit(argument[start]))
			return false;
		int colon = end;
		while (colon < argument.Length && char.IsWhiteSpace(argument[colon]))
			colon++;
		if (colon >= argument.Length || argument[colon] != ':' || (colon + 1 < argument.Length && argument[colon + 1] == ':'))
			return false;
		name = argument.Substring(start, end - start);
		value = argument.Substring(colon + 1).Trim();
		return true;
	}

	/// <summary>
	/// Takes the attribute sections ("[Obsolete]", "[A, B(1)]") off the start of a declaration,
	/// in order and each as written with its brackets; the declaration keeps its indentation:
	/// "  [A] [B] public int X;" gives "  public int X;" and "[A]", "[B]". An unclosed '[' ends
	/// the scan.
	/// </summary>
	public static void ExtractAttributeSections(ref string text, out List<string> sections)
	{
		sections = new List<string>();
		string indentation = CodeTextSearch.GetIndentation(text);
		string rest = text.TrimStart();
		while (rest.StartsWith('['))
		{
			int close = BracketMatcher.IndexOfMatchingClose(rest, 0);
			if (close == -1)
				break;
			sections.Add(rest.Substring(0, close + 1));
			rest = rest.Substring(close + 1).TrimStart();
		}
		if (sections.Count > 0)
			text = indentation + rest;
	}
}
