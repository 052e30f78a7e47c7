// The member side of the main pass (CodeBlocks.ConvertMethodBlock and CodeBlock): the names it
// uses for existing enums and classes, and the helpers of the member-header conversion.
// - the kind of a converted member block is the existing BlockKind (MethodBlock,
//   ConstructorBlock, PropertyBlock, OperatorBlock);
// - the parse state of an open block is the existing BlockParseState;
// - the return type ConvertMethodBlock hands back is the value converter of that type (TargetTypeLiteralConverter):
//   same (type name, type arguments, array suffix) constructor, so the caller can convert the
//   values the method returns;
// - the renamed method FileContext reports is the method symbol (DefinedTypeDirectives).
global using CodeBlockType = BlockKind;
global using BlockState = BlockParseState;
global using JavaDataType = TargetTypeLiteralConverter;
global using ConvertedMethod = CSharpToJavaLogic.DefinedTypeDirectives;

using System.Collections.Generic;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// The names of the ref and out parameters of the member header being converted; CodeBlocks
/// empties both lists at every header and fills them while it converts the parameters.
/// </summary>
internal sealed class RefOutParameterNames
{
	public List<string> RefNames { get; } = new List<string>();
	public List<string> OutNames { get; } = new List<string>();
}

/// <summary>
/// The Java form of a parameter whose C# type maps to itself (CodeBlocks): a System.IO stream
/// parameter becomes the Java stream class that fits how the method body uses it (read from:
/// an input stream, written to: an output stream). Forwards to JavaStreamConversion.
/// </summary>
internal static class TypeParameterModifiers
{
	public static TypeParameterModifier Determine(string typeName, string parameterName, List<string> lines, int lineIndex) => JavaStreamConversion.DetermineStreamType(typeName, parameterName, lines, lineIndex);
	public static string ToJava(TypeParameterModifier streamType) => JavaStreamConversion.GetJavaStreamClassName(streamType);
}

/// <summary>
/// The state of the statements CodeBlocks writes for the forwarding overloads of a method with
/// default parameter values: the conversion context their user-member conversions run in. Every
/// overload is a method of its own, so ResetOverloadState gives each one a fresh context (no
/// open blocks, temporary-name counts from zero).
/// </summary>
static partial class CodeFormatter
{
	public static ConversionContext OverloadContext { get; private set; } = new ConversionContext();

	public static void ResetOverloadState()
	{
		OverloadContext = new ConversionContext();
	}
}

/// <summary>
/// Conversion of the statements CodeBlocks generates for a forwarding overload: the overload
/// header and the forwarding call.
/// </summary>
internal static class StatementConversion
{
	/// <summary>
	/// The C# type keywords and the Java names they are written with.
	/// </summary>
	private static readonly string[] TypeKeywords = { "bool", "byte", "sbyte", "char", "decimal", "double", "float", "int", "uint", "long", "ulong", "short", "ushort", "object", "string" };

	/// <summary>
	/// Rewrites the references to user members in a generated statement the way the main pass
	/// rewrites them in source lines (SymbolTable): calls of the current class's methods (also
	/// as this.Name(...), which is how the forwarding call is written) and of other classes'
	/// methods, the current class's fields, and variables (the parameters registered for the
	/// method). isDeclaration is true for the overload header. The conversions run in the
	/// overload's context (CodeFormatter.OverloadContext).
	/// </summary>
	public static void ConvertIdentifiers(ref string statement, bool isDeclaration)
	{
		SymbolTable table = SymbolTable.Instance;
		ConversionContext context = CodeFormatter.OverloadContext;
		string currentType = CurrentScope.Instance.QualifiedClassName;
		StringBuilder output = new StringBuilder();
		List<string> lines = new List<string> { statement };
		int lineIndex = 0;
		int nextLineIndex = 0;
		table.ConvertMethodCalls(ref statement, output, currentType, false, lines, lineIndex, ref nextLineIndex, isDeclaration, out bool converted, context);
		table.ConvertQualifiedMethodCalls(ref statement, output, currentType, lines, ref lineIndex, isDeclaration, out converted, context);
		table.ConvertFieldReferences(ref statement, false, currentType, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
		table.ConvertGlobalVariableReferences(ref statement, false, currentType, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
	}

	/// <summary>
	/// Writes the C# type keywords of a generated statement with their Java names, as whole
	/// words outside string and char literals: "List&lt;string&gt; names, bool flag" gives
	/// "List&lt;String&gt; names, boolean flag".
	/// </summary>
	public static void ConvertKeywords(ref string statement)
	{
		foreach (string keyword in TypeKeywords)
		{
			string javaName = Copyright_LorriVik_g2286.ConvertTypeName(keyword);
			if (javaName != keyword)
				statement = CodeTextSearch.ReplaceWholeWord(statement, keyword, javaName, true, true);
		}
	}
}

/// <summary>
/// The signature conversion of a generated overload header (CodeBlocks), next to the header
/// conversions of SignatureConversion.
/// </summary>
internal static class SignatureConversionTwins
{
	extension(SignatureConversion)
	{
		/// <summary>
		/// Writes the parameter list of a member header in Java: each parameter's type gets its
		/// Java name (TypeMapping), an "in" parameter becomes final, and a params array becomes
		/// varargs ("params int[] values" gives "int... values", "params int[][] rows" gives
		/// "int[]... rows"). Parameters already written in Java (the RefObject/OutObject
		/// wrappers) keep their types; a header without a parameter list is left as it is.
		/// </summary>
		public static void ConvertStatement(ref string header)
		{
			int open = MethodHeader.IndexOfParameterList(header);
			if (open == -1)
				return;
			int close = Brackets.FindClosing(header, open);
			if (close == -1)
				return;
			string parameterText = header.Substring(open + 1, close - open - 1);
			if (parameterText.Trim().Length == 0)
				return;
			string converted = "";
			foreach (string parameter in CodeTextSearch.SplitTopLevel(parameterText, ',', true))
			{
				MethodHeader.ParseParameter(parameter, false, out string name, out string typeArguments, out string typeName, out string arrayBrackets, out string modifiers, out bool isOptional, out string defaultValue, out bool isArgList, out bool isReadOnly);
				string javaParameter;
				if (isArgList || typeName.Length == 0)
				{
					javaParameter = parameter;
				}
				else
				{
					string javaType = TypeMapping.ToJava(typeName) + typeArguments;
					javaParameter = isReadOnly ? CSharpKeyword.FINAL + " " : "";
					if (CodeTextSearch.IndexOfWholeWord(modifiers, "params", 0, true) > -1)
					{
						int innerBrackets = arrayBrackets.IndexOf("][", System.StringComparison.Ordinal);
						javaParameter += javaType + (innerBrackets > -1 ? arrayBrackets.Substring(innerBrackets + 1) : "") + "... " + name;
					}
					else
					{
						javaParameter += javaType + arrayBrackets + " " + name;
					}
				}
				converted += (converted.Length > 0 ? ", " : "") + javaParameter;
			}
			header = header.Substring(0, open + 1) + converted + header.Substring(close);
		}
	}
}

/// <summary>
/// The method whose header the main pass is converting (the driver sets it when it records the
/// header with SymbolTable.AddMethod); null outside a method header.
/// </summary>
internal static partial class FileContext
{
	public static ConvertedMethod CurrentMethod { get; set; }
}

/// <summary>
/// Other names CodeBlocks uses for members of SymbolTable and MemberReference.
/// </summary>
internal static class MemberHeaderTwins
{
	extension(SymbolTable table)
	{
		/// <summary>
		/// True when the method whose header is being converted (FileContext.CurrentMethod) has
		/// another name in Java (its symbol's MappedName): renamedName is that name and method its
		/// symbol. False, with "" and null, otherwise.
		/// </summary>
		public bool TryGetRenamedMethod(out string renamedName, out ConvertedMethod method)
		{
			method = FileContext.CurrentMethod;
			if (method != null && method.MappedName.Length > 0 && method.MappedName != method.Info.Name)
			{
				renamedName = method.MappedName;
				return true;
			}
			renamedName = "";
			method = null;
			return false;
		}
	}

	extension(MemberReference variable)
	{
		/// <summary>The Java name the registry gave the variable ("" when it keeps its name).</summary>
		public string NewName => variable.ConvertedName;
	}
}

namespace Options
{
	/// <summary>
	/// The Java names of declared names (SymbolTable, CodeBlocks). A declared name keeps its
	/// source name unless its converted form (the naming convention of JavaNameRules) differs from it;
	/// the Get*Name members give that converted name, or "" when the name stays as written, which
	/// is also the case when a conflict made the caller clear the converted name.
	/// </summary>
	internal static class Naming
	{
		public static string Capitalize(string name) => JavaNameRules.GetGetterName(name).Substring("get".Length);

		public static string GetVariableName(string name, string convertedName, bool nameChanged) => JavaNameOf(name, convertedName);

		public static string GetFieldName(string name, string convertedName, bool isPrivate, bool nameChanged) => JavaNameOf(name, convertedName);

		public static string GetMethodName(string name, string convertedName, bool isStatic, bool nameChanged) => JavaNameOf(name, convertedName);

		private static string JavaNameOf(string name, string convertedName)
		{
			return convertedName != name ? convertedName : "";
		}
	}

	/// <summary>
	/// Conversion options under the names the main pass uses. Partial: other parts give other
	/// options of this name.
	/// </summary>
	internal static partial class Conversion
	{
		/// <summary>
		/// Properties of the referenced assemblies' types are used through their accessor methods
		/// (SomeClass.Name becomes SomeClass.getName()): the option
		/// CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences.
		/// </summary>
		public static bool ConvertPropertiesToMethods => CSharpToJavaOptions.AdjustSyntaxOfAssemblyPropertyReferences;
	}
}
