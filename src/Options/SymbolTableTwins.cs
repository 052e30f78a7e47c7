// The open block a member declaration belongs to (SymbolTable.AddMethod): the main pass's
// block-stack entry.
global using SourceBlock = CSharpToJavaLogic.CodeBlock;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// Set while the declaration pre-pass runs: meanwhile no name is reported as an interface or a
/// delegate, because not all of them are recorded yet.
/// </summary>
internal static class Session
{
	public static bool IsPreprocessing { get; set; }
}

/// <summary>
/// The user symbol registry as the type-mapping code names it: SymbolTable.
/// </summary>
internal static class TypeRegistry
{
	public static SymbolTable Instance => SymbolTable.Instance;
	public static bool IsEnumType(string typeName) => SymbolTable.IsEnumType(typeName);
	public static bool IsStructType(string typeName) => SymbolTable.IsStructType(typeName);
}

/// <summary>
/// The user symbol registry as VariableMapping names it: SymbolTable.
/// </summary>
internal static class UserTypes
{
	public static SymbolTable Instance => SymbolTable.Instance;
}

/// <summary>
/// The user symbol registry as the field statement conversion names it: SymbolTable.
/// </summary>
internal static class FieldRegistry
{
	public static SymbolTable Instance => SymbolTable.Instance;
}

/// <summary>
/// The user symbol registry as the enumerator helpers name it: SymbolTable.
/// </summary>
internal static class MethodIndex
{
	public static SymbolTable Instance => SymbolTable.Instance;
}

/// <summary>
/// Current is the user symbol registry (SymbolTable) as the method-block conversion names it.
/// </summary>
internal static partial class FileContext
{
	public static SymbolTable Current => SymbolTable.Instance;
}

/// <summary>
/// The user symbol registry (SymbolTable) as the delegate creation and clone-method conversion
/// name it: the delegates and the fields of the types being converted.
/// </summary>
internal static class CurrentTypeInfo
{
	public static SymbolTable Instance => SymbolTable.Instance;
}

/// <summary>
/// User enum test as the string helper names it.
/// </summary>
internal static class EnumTypes
{
	public static bool IsKnownEnum(string typeName) => SymbolTable.IsEnumType(typeName);
}

/// <summary>
/// Other names the callers use for SymbolTable members.
/// </summary>
internal static class SymbolTableTwins
{
	public static VariableSymbol RegisterVariable(this SymbolTable table, string name, string typeName, string arraySuffix, bool isParameter, string initialValue, bool isStatic, int scopeDepth, PropertyAccessors accessors) => table.AddGlobalVariable(name, typeName, arraySuffix, isParameter, initialValue, isStatic, scopeDepth, accessors);

	public static VariableSymbol AddLocalVariable(this SymbolTable table, string name, string typeName, string arraySuffix, bool isParameter, string initialValue, bool isStatic, int scopeDepth, PropertyAccessors accessors) => table.AddGlobalVariable(name, typeName, arraySuffix, isParameter, initialValue, isStatic, scopeDepth, accessors);

	public static VariableSymbol RegisterLocalVariable(this SymbolTable table, string name, string typeName, string arraySuffix, bool isParameter, string initialValue, bool isStatic, int scopeDepth, PropertyAccessors accessors) => table.AddGlobalVariable(name, typeName, arraySuffix, isParameter, initialValue, isStatic, scopeDepth, accessors);

	public static VariableSymbol RegisterField(this SymbolTable table, string name, string modifiers, string accessModifier, string typeName, bool isReadOnly, bool isVolatile, string arraySuffix, bool isConstant, string initialValue, bool isStatic, PropertyAccessors accessors) => table.AddField(name, modifiers, accessModifier, typeName, isReadOnly, isVolatile, arraySuffix, isConstant, initialValue, isStatic, accessors);

	public static void ConvertNestedFieldReferences(this SymbolTable table, ref string line, string nestedClassName) => table.ConvertNestedClassFieldReferences(ref line, nestedClassName);

	public static void ConvertIndexerAccess(this SymbolTable table, ref string line, int position, string currentMethod, bool isLeftHandSide, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, ConversionContext context) => table.ConvertIndexerReference(ref line, position, currentMethod, isLeftHandSide, output, lines, lineIndex, ref nextLineIndex, isDeclaration, context);

	public static void ConvertNestedReference(this SymbolTable table, ref string line, int position, string currentMethod, bool isLeftHandSide, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, ConversionContext context) => table.ConvertIndexerReference(ref line, position, currentMethod, isLeftHandSide, output, lines, lineIndex, ref nextLineIndex, isDeclaration, context);

	public static void ConvertQualifiedFieldAccess(this SymbolTable table, ref string line, bool isLeftHandSide, string currentMethod, StringBuilder output, List<string> lines, ref int lineIndex, bool isDeclaration, out bool converted, ConversionContext context) => table.ConvertQualifiedFieldReferences(ref line, isLeftHandSide, currentMethod, output, lines, ref lineIndex, isDeclaration, out converted, context);

	public static DelegateSymbol LookupDelegate(this SymbolTable table, string name, int arity) => table.FindDelegate(name, arity);

	/// <summary>A user delegate of that name (no type arguments) exists.</summary>
	public static bool IsUserDelegate(this SymbolTable table, string name) => table.IsDelegate(name, 0);

	/// <summary>
	/// The functional shape of a user delegate in the slot order of the delegate creation
	/// (JavaConversionHelper, like LibraryTypeIndex.TryGetDelegate): type parameters, whether invoke
	/// returns a value, parameter list, invoke signature, argument list.
	/// </summary>
	public static bool TryGetDelegate(this SymbolTable table, string name, int arity, out string typeParameters, out bool returnsValue, out string parameterList, out string signature, out string argumentList) => table.TryGetDelegateInfo(name, arity, out typeParameters, out returnsValue, out parameterList, out argumentList, out signature);

	extension(SymbolTable table)
	{
		/// <summary>The fields of the current class (null when it has none).</summary>
		public IReadOnlyList<VariableSymbol> Fields => table.CurrentClassVariables;
	}

	extension(VariableSymbol variable)
	{
		/// <summary>How the variable or field has been used so far (SymbolTable.GetUsage).</summary>
		public FieldUsage Usage => SymbolTable.Instance.GetUsage(variable);
	}

	extension(FieldUsage usage)
	{
		public bool IsWritten => (usage & FieldUsage.Written) != 0;

		public bool IsWrittenOutside => (usage & FieldUsage.WrittenOutside) != 0;
	}
}

/// <summary>
/// Choosing among same-named user symbols.
/// </summary>
internal static class Overloads
{
	/// <summary>
	/// The type written after "new" ("Foo&lt;int&gt;", "NS.Foo") names the class className
	/// ("NS.Foo"): equal to it, or its last segments, type arguments left out.
	/// </summary>
	public static bool MatchesType(string typeName, string className)
	{
		string name = WithoutTypeArguments(typeName);
		return className == name || className.EndsWith("." + name);
	}

	/// <summary>
	/// The symbol with the given arity; when name is qualified, only one whose qualified name is
	/// it or ends with it. Null when none fits.
	/// </summary>
	public static T FindByArity<T>(string name, int arity, List<T> symbols) where T : DelegateSymbol
	{
		string baseName = WithoutTypeArguments(name);
		foreach (T symbol in symbols)
		{
			if (symbol.Arity == arity && (baseName.IndexOf('.') == -1 || symbol.QualifiedName == baseName || symbol.QualifiedName.EndsWith("." + baseName)))
			{
				return symbol;
			}
		}
		return null;
	}

	private static string WithoutTypeArguments(string typeName)
	{
		int angle = typeName.IndexOf('<');
		return (angle > -1 ? typeName.Substring(0, angle) : typeName).Trim();
	}
}

/// <summary>
/// The source file each user type was declared in, by qualified name.
/// </summary>
internal static class TypeDirectory
{
	private static readonly Dictionary<string, string> SourceFiles = new Dictionary<string, string>();

	public static void Register(string sourceFile, string qualifiedName)
	{
		SourceFiles[qualifiedName] = sourceFile;
	}
}

/// <summary>
/// Declaration helpers of the symbol table.
/// </summary>
internal static class Declarations
{
	/// <summary>
	/// The type at the end of a declaration's type part, with its array suffix: "ref int[]"
	/// gives "int[]", "params string [ ]" gives "string [ ]", "this Foo" gives "Foo".
	/// </summary>
	public static string GetTypePart(string typePart)
	{
		string text = typePart.Trim();
		int end = text.Length;
		int index = end - 1;
		// Steps back over the trailing "[...]" groups of the array suffix.
		while (index >= 0)
		{
			if (char.IsWhiteSpace(text[index]))
			{
				index--;
			}
			else if (text[index] == ']')
			{
				int open = text.LastIndexOf('[', index);
				if (open == -1)
				{
					break;
				}
				index = open - 1;
			}
			else
			{
				break;
			}
		}
		int start = index;
		while (start >= 0 && (IdentifierReader.IsIdentifierChar(text[start]) || text[start] == '.' || text[start] == '?' || text[start] == '*' || text[start] == ':'))
		{
			start--;
		}
		return text.Substring(start + 1);
	}

	/// <summary>
	/// Drops earlier variables of this name before a new one is added. C# lets no local hide
	/// another local that is still in scope, so an earlier entry of the same name is one whose
	/// scope has ended.
	/// </summary>
	public static void HideOuterVariable(string name, List<VariableSymbol> variables)
	{
		variables.RemoveAll(variable => variable._name == name);
	}
}

/// <summary>
/// Attribute text in declarations.
/// </summary>
internal static class Attributes
{
	/// <summary>
	/// Removes the attribute sections in front of a declaration: "[In, Out] ref int x" becomes
	/// "ref int x".
	/// </summary>
	public static void Remove(ref string text)
	{
		string rest = text.TrimStart();
		while (rest.StartsWith('['))
		{
			int close = BracketMatcher.Copyright_LorriVik_g326(rest, 0);
			if (close == -1)
			{
				break;
			}
			rest = rest.Substring(close + 1).TrimStart();
		}
		text = rest;
	}
}

/// <summary>
/// Leaving a block scope (the static helper called as VariableScope.ExitScope next to the enum
/// VariableScope).
/// </summary>
internal static class VariableScopes
{
	/// <summary>
	/// Drops the locals declared at depth or deeper: they go out of scope with the block.
	/// </summary>
	public static void ExitScope(int depth, List<VariableSymbol> variables)
	{
		variables.RemoveAll(variable => variable.Rank >= depth);
	}
}

namespace Options
{
	/// <summary>
	/// Event options under the name the symbol table uses: ConvertEvents is
	/// CSharpToJavaOptions.ConvertEvents.
	/// </summary>
	internal static class Events
	{
		public static bool ConvertEvents => CSharpToJavaOptions.ConvertEvents;
	}
}

/// <summary>
/// User enum questions (JavaConversionRules): the constants of a converted enum carry their value
/// through getValue().
/// </summary>
internal static class EnumModel
{
	/// <summary>
	/// "Color.Red" where Color is an enum declared in the converted code.
	/// </summary>
	public static bool IsEnumConstant(string text)
	{
		int dot = text.LastIndexOf('.');
		return dot > 0 && IdentifierReader.IsQualifiedName(text) && SymbolTable.IsEnumType(text.Substring(0, dot));
	}

	/// <summary>
	/// The underlying type of a user enum ("enum Color : byte" gives Byte, no base type gives
	/// Int); None for a name that is not a user enum.
	/// </summary>
	public static PrimitiveKind GetUnderlyingType(string enumName)
	{
		if (!SymbolTable.IsEnumType(enumName))
		{
			return PrimitiveKind.None;
		}
		TypeReference underlying = SymbolTable.Instance.LookupType(enumName, 0).BaseType;
		return Copyright_LorriVik_g2286.GetTypeKind(underlying == null ? "int" : underlying.Name);
	}
}
