// Small helpers that only the .NET-library rewrites of class g1136 call
// (ConverterOptions.FunctionSynonyms, StatementParser (assignment part), ConversionTables,
// CommonConversions, VariableTypes, ProjectSettings, ImportedNamespaces), and the helper-class
// registry under the names those rewrites use.
global using DotNetClass = HelperClassKind;
global using HelperClass = HelperClassKind;
global using Conversion_Helper_Classes = HelperClassKind;
global using EnumHelperClass = HelperClassKind;

using System.Collections.Generic;

/// <summary>
/// Marks a helper class for output (MemberCallConverter): forwards to HelperClassRegistry.
/// </summary>
static class Imports
{
	public static void AddImport(HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(helperClass);
	public static string ConvertProperType(string primitiveType, out HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.GetHelperClassNameForPrimitiveType(primitiveType, out helperClass);
}

/// <summary>
/// Marks a helper class for output (DotNetToJavaStringHelper, JavaConversionRules): forwards to
/// HelperClassRegistry.
/// </summary>
static class HelperClassUsage
{
	public static void MarkUsed(HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(helperClass);
}

/// <summary>
/// Helper-class registry under the name Helpers_for_Property_Methods uses: forwards to
/// HelperClassRegistry. Partial: the helper-class names of this name for the global-namespace
/// files are another part.
/// </summary>
static partial class HelperClasses
{
	public static void Add_Helper(HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(helperClass);
	public static string Get_Qualified_Arrays_Helper_Class_Name(string primitiveType, out HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.GetHelperClassNameForPrimitiveType(primitiveType, out helperClass);
}

/// <summary>
/// Marks a helper class for output (ConsoleFormatAndNullable part of g1136): forwards to HelperClassRegistry.
/// </summary>
static class ImportManager
{
	public static void AddHelpersImport(HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(helperClass);
}

/// <summary>
/// Marks a helper class for output (ElvaLin part of g1136): forwards to HelperClassRegistry.
/// </summary>
static class HelperImports
{
	public static void AddHelpersImport(HelperClassKind helperClass) => CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(helperClass);
}

/// <summary>
/// The namespaces the using directives of the file being converted import, e.g. whether a short
/// "Guid" can stand for System.Guid. The using-directive handling adds each imported namespace
/// and clears the set for the next file.
/// </summary>
static class ImportedNamespaces
{
	private static readonly HashSet<string> _importedNamespaces = new HashSet<string>();

	/// <summary>True when a using directive of the current file imports namespaceName.</summary>
	public static bool IsImported(string namespaceName) => _importedNamespaces.Contains(namespaceName);

	public static void Add(string namespaceName) => _importedNamespaces.Add(namespaceName.Trim());

	public static void Clear() => _importedNamespaces.Clear();
}

/// <summary>
/// Settings of the project being converted (DotNetToJavaStringHelper).
/// </summary>
sealed class ProjectSettings
{
	public static ProjectSettings Current { get; } = new ProjectSettings();

	/// <summary>
	/// The package the converted types are placed in when their file names no namespace
	/// (SharedConversionOptions.PackageNameIfNoNamespace).
	/// </summary>
	public string PackageName => Options.SharedConversionOptions.PackageNameIfNoNamespace;
}

/// <summary>
/// Converter options the member rewrites consult (MemberCallConverter).
/// </summary>
static class ConverterOptions
{
	public static FunctionSynonymTable FunctionSynonyms { get; } = new FunctionSynonymTable();

	/// <summary>
	/// The user's replacement sets: a function named there has the user's own Java
	/// implementation and is not rewritten by the converter.
	/// </summary>
	public sealed class FunctionSynonymTable
	{
		public bool HasCustomImplementation(string functionName) => ReplacementSetManager.Instance.IsReplacementKey(functionName);
	}
}

/// <summary>
/// Call-site tests of the ConsoleFormatAndNullable part of g1136.
/// </summary>
static class CommonConversions
{
	/// <summary>
	/// True when the method name at index is called on an explicit receiver ("this.Equals(",
	/// "base.Equals(", "object.Equals(", "x.Equals("), i.e. a '.' stands before it; false for an
	/// unqualified call, whose receiver is the implicit this.
	/// </summary>
	public static bool IsExplicitInvocationOfThisOrBaseDotMethodMember(string text, int index)
	{
		return index > 0 && CodeTextSearch.PreviousNonWhitespaceChar(text, index - 1) == '.';
	}
}

/// <summary>
/// Element types of collection types (MemberCallConverter).
/// </summary>
static class VariableTypes
{
	/// <summary>
	/// The element type of a collection, its first type argument: "&lt;int&gt;" and "List&lt;int&gt;" give
	/// "int"; "" when there is none.
	/// </summary>
	public static string GetArrayTypeOfVariableType(string typeArguments) => GenericArgumentText.GetFirstArgument(typeArguments);
}

/// <summary>
/// Lookup tables of the nullable and range rewrites (Helpers_for_Property_Methods).
/// </summary>
static class ConversionTables
{
	/// <summary>
	/// The unboxing method of a wrapper class (the nullable's wrapper type): "Integer" gives
	/// "intValue", "Boolean" gives "booleanValue"; "" for any other type.
	/// </summary>
	public static string Get_Nullable_Value_Method(string javaType) => CSharpToJavaLogic.JavaConversionRules.GetUnboxingMethodName(javaType);

	/// <summary>
	/// The exclusive Java end index of the range that starts at index and holds count elements:
	/// two integer literals are added up ("2", "3" give "5", isLiteral true), a zero start or count
	/// drops out, other operands give "index + count" (the count parenthesized when it is a
	/// compound expression). null when either operand is missing.
	/// </summary>
	public static string Java_End_Index_From_Count(string index, string count, out bool isLiteral)
	{
		isLiteral = false;
		index = index.Trim();
		count = count.Trim();
		if (index.Length == 0 || count.Length == 0)
			return null;
		if (NumericLiteralHelpers.IsSignedIntegerLiteral(index) && NumericLiteralHelpers.IsSignedIntegerLiteral(count))
		{
			isLiteral = true;
			return ((long)NumericLiteralHelpers.ParseInt(index) + NumericLiteralHelpers.ParseInt(count)).ToString();
		}
		if (index == "0")
			return count;
		if (count == "0")
			return index;
		return index + " + " + (ExpressionNavigator.IsCompoundExpression(count) ? "(" + count + ")" : count);
	}
}

/// <summary>
/// Assignment parts of a statement (MemberConverter). Partial: the statement splitting and
/// tests of this name belong to the main pass.
/// </summary>
static partial class StatementParser
{
	/// <summary>
	/// Writes the assignment to variableName with single blanks around its '=', so that the
	/// operator stands at the end of the name as " = ": "d=1.5;" gives "d = 1.5;". Compound
	/// assignments and comparisons are left unchanged, as is a line without the assignment.
	/// </summary>
	public static void PrepareAssignment(ref string line, string variableName)
	{
		int nameStart = CodeTextSearch.IndexOfWholeWord(line, variableName, 0, true);
		if (nameStart == -1)
			return;
		int nameEnd = nameStart + variableName.Length;
		int equals = nameEnd;
		while (equals < line.Length && char.IsWhiteSpace(line[equals]))
			equals++;
		if (equals >= line.Length || line[equals] != '=' || (equals + 1 < line.Length && line[equals + 1] == '='))
			return;
		int valueStart = equals + 1;
		while (valueStart < line.Length && char.IsWhiteSpace(line[valueStart]))
			valueStart++;
		line = OrdinalText.ReplaceRange(line, nameEnd, valueStart - nameEnd, " = ");
	}

	/// <summary>
	/// The right-hand side of the assignment whose '=' is at equalsIndex: the text after it up to
	/// the ';' or ',' that ends the expression (outside brackets and literals), untrimmed.
	/// </summary>
	public static string GetRightHandSide(string line, int equalsIndex, OperatorPrecedence level)
	{
		if (equalsIndex < 0 || equalsIndex + 1 >= line.Length)
			return "";
		string rest = line.Substring(equalsIndex + 1);
		List<string> statements = CodeTextSearch.SplitTopLevel(rest, ';', false);
		string expression = statements.Count > 0 ? statements[0] : rest;
		List<string> declarators = CodeTextSearch.SplitTopLevel(expression, ',', false);
		return declarators.Count > 0 ? declarators[0] : expression;
	}
}
