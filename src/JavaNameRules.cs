// The naming style of Java identifiers is the existing enum NamingConvention, spelled by number
// (Finalize) and RenamingStyle (VariableMapping).
global using RenamingStyle = NamingConvention;

using System.Collections.Generic;
using System.Text;

/// <summary>
/// User renames and the naming convention of the Java output. The naming style (NamingStyle) decides
/// how method names are written (LowerCamelCase "doWork", UpperCamelCase "DoWork", SnakeCase
/// "do_work", AllCaps "DO_WORK", None: as in the C# source); every converted name is also kept
/// clear of the Java reserved words ("native" becomes "native_"). The user's rename lists map
/// source type and member names to the names wanted in Java; they are applied to the output lines
/// in the final pass and take precedence over the naming style.
/// </summary>
internal static class JavaNameRules
{
	private const string NamingStyleKey = "naming_style";
	private static readonly IReadOnlyDictionary<string, NamingConvention> NamingStyleValues = new Dictionary<string, NamingConvention>
	{
		{"LowerCamelCase", NamingConvention.LowerCamelCase},
		{"UpperCamelCase", NamingConvention.UpperCamelCase},
		{"SnakeCase", NamingConvention.SnakeCase},
		{"AllCaps", NamingConvention.AllCaps},
		{"None", NamingConvention.None}
	};

	/// <summary>
	/// The naming style of method names, kept in the settings store. Default: None (names as in
	/// the source).
	/// </summary>
	public static NamingConvention NamingStyle
	{
		get
		{
			return OptionStore.GetEnum(NamingStyleKey, "None", NamingStyleValues);
		}
		set
		{
			OptionStore.SetEnum(NamingStyleKey, value);
		}
	}

	/// <summary>
	/// The user's type renames, source name to Java name.
	/// </summary>
	public static Dictionary<string, string> TypeRenames { get; } = new Dictionary<string, string>();

	/// <summary>
	/// The user's member renames (methods, properties, fields, enum constants), source name to Java
	/// name.
	/// </summary>
	public static Dictionary<string, string> MemberRenames { get; } = new Dictionary<string, string>();

	/// <summary>
	/// Applies the user's type and member renames to a line of output: every whole-word
	/// occurrence outside string and char literals.
	/// </summary>
	public static void ApplyRenames(ref string line)
	{
		ReplaceNames(ref line, TypeRenames);
		ReplaceNames(ref line, MemberRenames);
	}

	/// <summary>
	/// The user's Java name for a type; false when the type is not renamed.
	/// </summary>
	public static bool TryRenameType(string typeName, out string newName)
	{
		return TryGetRename(TypeRenames, typeName, out newName);
	}

	/// <summary>
	/// The Java name of an enum constant or another data member: the user's rename when there is
	/// one, otherwise the name kept clear of the Java reserved words (see ConvertDataName). False,
	/// with newName equal to name, when neither changes it.
	/// </summary>
	public static bool TryRenameDataMember(string name, out string newName)
	{
		if (TryGetRename(MemberRenames, name, out newName))
			return true;
		newName = ConvertDataName(name);
		if (newName == name)
			return false;
		return true;
	}

	/// <summary>
	/// The Java name of a method or property: the user's rename when there is one; otherwise,
	/// unless mapOnly, the name under the naming style (see ConvertMethodName). False, with newName
	/// equal to name, when nothing changes it.
	/// </summary>
	public static bool TryRenameMember(string name, bool mapOnly, out string newName)
	{
		if (TryGetRename(MemberRenames, name, out newName) || mapOnly)
			return newName != name;
		newName = ConvertMethodName(name, false);
		if (newName == name)
			return false;
		return true;
	}

	/// <summary>
	/// Replaces every whole-word occurrence of each key of mappings outside string and char
	/// literals with its value, also after a '.' ("w.OldName()" gives "w.newName()").
	/// </summary>
	public static void ReplaceNames(ref string line, IReadOnlyDictionary<string, string> mappings)
	{
		if (mappings == null)
			return;
		foreach (KeyValuePair<string, string> mapping in mappings)
		{
			if (mapping.Key.Length > 0 && mapping.Key != mapping.Value)
				line = ReplaceWord(line, mapping.Key, mapping.Value);
		}
	}

	private static string ReplaceWord(string line, string word, string replacement)
	{
		StringBuilder result = null;
		int copied = 0;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				int close = CodeTextSearch.IndexOfClosingQuote(line, i);
				if (close == -1)
					break;
				i = close;
				continue;
			}
			int end = i + word.Length;
			if (end > line.Length || string.CompareOrdinal(line, i, word, 0, word.Length) != 0)
				continue;
			if ((i > 0 && IdentifierReader.IsIdentifierChar(line[i - 1])) || (end < line.Length && IdentifierReader.IsIdentifierChar(line[end])))
				continue;
			result ??= new StringBuilder(line.Length);
			result.Append(line, copied, i - copied).Append(replacement);
			copied = end;
			i = end - 1;
		}
		if (result == null)
			return line;
		result.Append(line, copied, line.Length - copied);
		return result.ToString();
	}

	private static bool TryGetRename(Dictionary<string, string> renames, string name, out string newName)
	{
		string key = name.TrimStart('@');
		if (renames.TryGetValue(key, out newName) && newName.Length > 0 && newName != key)
			return true;
		newName = name;
		return false;
	}

	/// <summary>
	/// "get" plus the property name with its first letter upper case: "count" gives "getCount".
	/// </summary>
	public static string GetGetterName(string propertyName)
	{
		return "get" + Capitalize(propertyName.TrimStart('@'));
	}

	/// <summary>
	/// "set" plus the property name with its first letter upper case: "Count" gives "setCount".
	/// </summary>
	public static string GetSetterName(string propertyName)
	{
		return "set" + Capitalize(propertyName.TrimStart('@'));
	}

	private static string Capitalize(string name)
	{
		if (name.Length == 0 || char.IsUpper(name[0]))
			return name;
		return char.ToUpperInvariant(name[0]) + name.Substring(1);
	}

	/// <summary>
	/// A method name under the naming style, clear of the Java reserved words: with
	/// LowerCamelCase "DoWork" gives "doWork". The style does not depend on isStatic.
	/// </summary>
	public static string ConvertMethodName(string name, bool isStatic)
	{
		return AvoidReservedWord(ApplyStyle(name.TrimStart('@'), NamingStyle));
	}

	/// <summary>
	/// A variable, field or enum constant keeps its name (C# and Java write them alike) except
	/// that a verbatim "@" is dropped and a Java reserved word gets a trailing "_": "@native" and
	/// "native" give "native_", "count" stays "count".
	/// </summary>
	public static string ConvertDataName(string name)
	{
		return AvoidReservedWord(name.TrimStart('@'));
	}

	public static void ConvertEnumConstantName(string name, out string javaName)
	{
		javaName = ConvertDataName(name);
	}

	private static string AvoidReservedWord(string name)
	{
		return KeywordTexts.IsJavaKeyword(name) ? name + "_" : name;
	}

	/// <summary>
	/// The name in a naming style. Words are found at lower-to-upper case changes and at '_':
	/// "DoWork", "doWork" and "do_work" all have the words "do" and "work". A leading '_' stays.
	/// </summary>
	private static string ApplyStyle(string name, NamingConvention style)
	{
		if (style == NamingConvention.None || name.Length == 0)
			return name;
		int leading = 0;
		while (leading < name.Length && name[leading] == '_')
			leading++;
		List<string> words = SplitWords(name.Substring(leading));
		if (words.Count == 0)
			return name;
		StringBuilder result = new StringBuilder(name.Substring(0, leading));
		for (int i = 0; i < words.Count; i++)
		{
			string word = words[i];
			switch (style)
			{
				case NamingConvention.LowerCamelCase:
					result.Append(i == 0 ? word.ToLowerInvariant() : Capitalize(word.ToLowerInvariant()));
					break;
				case NamingConvention.UpperCamelCase:
					result.Append(Capitalize(word.ToLowerInvariant()));
					break;
				case NamingConvention.SnakeCase:
					result.Append(i == 0 ? "" : "_").Append(word.ToLowerInvariant());
					break;
				case NamingConvention.AllCaps:
					result.Append(i == 0 ? "" : "_").Append(word.ToUpperInvariant());
					break;
			}
		}
		return result.ToString();
	}

	/// <summary>
	/// "parseXMLFile2" gives "parse", "XML", "File2"; "do_work" gives "do", "work".
	/// </summary>
	private static List<string> SplitWords(string name)
	{
		List<string> words = new List<string>();
		int start = 0;
		for (int i = 0; i <= name.Length; i++)
		{
			bool boundary = i == name.Length || name[i] == '_';
			if (!boundary && i > start)
			{
				char previous = name[i - 1];
				char current = name[i];
				bool nextIsLower = i + 1 < name.Length && char.IsLower(name[i + 1]);
				// A new word starts at an upper-case letter after a lower-case letter or digit,
				// and at the last capital of an acronym that is followed by lower case ("XMLFile").
				if (char.IsUpper(current) && (char.IsLower(previous) || char.IsDigit(previous) || (char.IsUpper(previous) && nextIsLower)))
				{
					words.Add(name.Substring(start, i - start));
					start = i;
				}
			}
			if (boundary)
			{
				if (i > start)
					words.Add(name.Substring(start, i - start));
				start = i + 1;
			}
		}
		return words;
	}
}

/// <summary>
/// Naming of declared names (SymbolTable, CSharpToJavaLogic): forwards to JavaNameRules.
/// </summary>
internal static class NameConverter
{
	public static NamingConvention Mode => JavaNameRules.NamingStyle;
	public static string GetGetterName(string propertyName) => JavaNameRules.GetGetterName(propertyName);
	public static string GetSetterName(string propertyName) => JavaNameRules.GetSetterName(propertyName);
	public static bool TryConvertName(string name, out string newName) => JavaNameRules.TryRenameDataMember(name, out newName);
	public static string ConvertMethodName(string name, bool isStatic) => JavaNameRules.ConvertMethodName(name, isStatic);
	public static string ConvertVariableName(string name, bool isStatic) => JavaNameRules.ConvertDataName(name);
	public static string ConvertFieldName(string name, bool isStatic, bool isPrivate) => JavaNameRules.ConvertDataName(name);
	public static void ConvertEnumConstantName(string name, out string javaName) => JavaNameRules.ConvertEnumConstantName(name, out javaName);
}

/// <summary>
/// Accessor names and the user's member renames (CodeBlocks): forwards to JavaNameRules.
/// </summary>
internal static class JavaNaming
{
	public static string GetGetterName(string propertyName) => JavaNameRules.GetGetterName(propertyName);
	public static string GetSetterName(string propertyName) => JavaNameRules.GetSetterName(propertyName);
	public static bool TryGetMappedName(string name, bool mapOnly, out string newName) => JavaNameRules.TryRenameMember(name, mapOnly, out newName);
}

/// <summary>
/// Accessor names (DefinedTypeDirectives): forwards to JavaNameRules.
/// </summary>
internal static class PropertyNames
{
	public static string GetterName(string propertyName) => JavaNameRules.GetGetterName(propertyName);
	public static string SetterName(string propertyName) => JavaNameRules.GetSetterName(propertyName);
}

/// <summary>
/// Method renames of method references (VariableMapping): forwards to JavaNameRules.
/// </summary>
internal static class MethodRenaming
{
	public static NamingConvention Style => JavaNameRules.NamingStyle;
	public static bool TryRename(string name, bool mapOnly, out string newName) => JavaNameRules.TryRenameMember(name, mapOnly, out newName);
}

/// <summary>
/// Name mappings of a project applied to a line (ExpressionBodiedMembers): forwards to JavaNameRules.
/// </summary>
internal static class NameReplacer
{
	public static void ReplaceNames(ref string line, IReadOnlyDictionary<string, string> mappings) => JavaNameRules.ReplaceNames(ref line, mappings);
}

/// <summary>
/// Whether a converted name may be used (SymbolTable): a converted name that differs from the
/// source name must not collide with a name the current class or scope already has, since that
/// would merge two members (or variables) in Java. conflicts tells the caller to keep the source
/// name; nameChange reports a method that would take the name of another method.
/// </summary>
internal static class NameConflicts
{
	/// <summary>
	/// A converted variable name conflicts when a variable in scope already has it.
	/// </summary>
	public static void CheckVariable(string name, string convertedName, out NameConflictKind nameChange, out bool conflicts)
	{
		nameChange = NameConflictKind.None;
		conflicts = convertedName != name && convertedName.Length > 0 && SymbolTable.Instance.IsLocalInScope(convertedName);
	}

	/// <summary>
	/// A converted field name conflicts when a field of the current class already has it. The
	/// access of the field does not change the check.
	/// </summary>
	public static void CheckField(string name, string convertedName, bool isPrivate, out NameConflictKind nameChange, out bool conflicts)
	{
		nameChange = NameConflictKind.None;
		conflicts = convertedName != name && convertedName.Length > 0 && SymbolTable.Instance.IsCurrentClassField(convertedName);
	}

	/// <summary>
	/// A converted method name conflicts when another method of the current class already has it
	/// (reported as MethodSameNameAsChangedMethodName), and when the method belongs to an external
	/// type, whose member names the converted code cannot change. The other flags and the
	/// parameters are carried by the caller's shape (the method symbol keeps them) and are not
	/// read here.
	/// </summary>
	public static void CheckMethod(string name, string convertedName, bool isStatic, bool mustRename, bool isVirtual, bool isAbstract, bool isExternal, IReadOnlyList<ParameterSymbol> parameters, out NameConflictKind nameChange, out bool conflicts)
	{
		nameChange = NameConflictKind.None;
		conflicts = false;
		if (isExternal)
		{
			conflicts = convertedName != name;
			return;
		}
		if (convertedName != name && convertedName.Length > 0 && SymbolTable.Instance.IsCurrentClassMethod(convertedName))
		{
			nameChange = NameConflictKind.MethodSameNameAsChangedMethodName;
			conflicts = true;
		}
	}

	/// <summary>
	/// A method that hides an inherited one with "new" must get another name in Java, where the
	/// same signature would override the inherited method instead of hiding it; an override
	/// never must.
	/// </summary>
	public static bool MustRename(string name, IReadOnlyList<ParameterSymbol> parameters, bool isGeneric, bool isOverride, bool hidesInherited)
	{
		return hidesInherited && !isOverride;
	}
}

/// <summary>
/// Method names that keep their source name (SymbolTable): the System.Object members, whose Java
/// counterparts (toString, equals, hashCode, ...) the library conversions write, and the Main
/// entry point, which the member conversion turns into main.
/// </summary>
internal static class SpecialMethods
{
	private static readonly HashSet<string> ReservedNames = new HashSet<string>
	{
		"Main", "ToString", "Equals", "GetHashCode", "GetType", "Finalize", "MemberwiseClone", "ReferenceEquals"
	};

	public static bool IsReserved(string name)
	{
		return ReservedNames.Contains(name.TrimStart('@'));
	}
}

/// <summary>
/// Overloaded constructors (SymbolTable): a class with more than one constructor has each of them
/// marked (OptionalArgumentCallConverter.SetExtraFlag), so that a call is matched against the
/// constructor whose parameters fit rather than the first one with the name.
/// </summary>
internal static class OverloadMarker
{
	/// <summary>
	/// Marks constructor and the constructors already recorded for the current class when there
	/// are any; constructor itself is added to the table by the caller afterwards.
	/// </summary>
	public static void MarkConstructor(OptionalArgumentCallConverter constructor, Dictionary<string, List<OptionalArgumentCallConverter>> constructorsByClass)
	{
		if (!constructorsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out List<OptionalArgumentCallConverter> constructors) || constructors.Count == 0)
			return;
		constructor.SetExtraFlag();
		foreach (OptionalArgumentCallConverter other in constructors)
			other.SetExtraFlag();
	}

	/// <summary>
	/// Methods of one name in the current class are overloads of one another: when one of them is
	/// renamed because of a name conflict, the others are renamed with it, so the overloads keep
	/// one Java name.
	/// </summary>
	public static void MarkMethod(MethodSymbol method, Dictionary<string, List<MethodSymbol>> methodsByClass, string qualifier)
	{
		if (!methodsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out List<MethodSymbol> methods))
			return;
		foreach (MethodSymbol other in methods)
		{
			if (other.Info._name != method.Info._name || other.Mapping == method.Mapping)
				continue;
			if (method.Mapping == MappingKind.None)
				method.SetMapping(other.Mapping, qualifier.Length > 0);
			else
				other.SetMapping(method.Mapping, qualifier.Length > 0);
		}
	}
}
