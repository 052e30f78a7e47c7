using System;
using System.Collections.Generic;

/// <summary>
/// Keyword texts used when C# declarations and statements are rewritten as Java (modifiers,
/// type kinds, parameter modifiers, accessor and instance names), and the keyword tests for Java
/// reserved words and control-statement words. The twin names (CSharpKeyword, Keywords,
/// PreferredModifierOrder, CSharpKeywords, SpecialNames, JavaSyntax) forward here.
/// </summary>
public static class KeywordTexts
{
	// Modifiers.
	public const string Abstract = "abstract";
	public const string Const = "const";
	public const string Internal = "internal";
	public const string New = "new";
	public const string Private = "private";
	public const string Protected = "protected";
	public const string Copyright_LorriVik_g456 = "final";
	public const string Static = "static";
	public const string Override = "override";
	public const string Public = "public";
	public const string Copyright_LorriVik_g476 = "readonly";
	public const string Sealed = "sealed";
	public const string Virtual = "virtual";

	// Type kinds and inheritance.
	public const string Class = "class";
	public const string Enum = "enum";
	public const string Extends = "extends";
	public const string Implements = "implements";
	public const string Copyright_LorriVik_g481 = "struct";

	// Parameter modifiers.
	public const string Out = "out";
	public const string Ref = "ref";

	// Statements, expressions and accessors.
	public const string Case = "case";
	public const string Switch = "switch";
	public const string Get = "get";
	public const string Set = "set";
	public const string Default = "default";
	public const string Null = "null";
	public const string Return = "return";
	public const string Super = "super";
	public const string This = "this";
	public const string Value = "value";
	public const string Void = "void";

	/// <summary>
	/// Java reserved words and the literals true, false and null, none of which can be used as
	/// a Java identifier.
	/// </summary>
	private static readonly HashSet<string> JavaReservedWords = new HashSet<string>(StringComparer.Ordinal)
	{
		"abstract", "assert", "boolean", "break", "byte", "case", "catch", "char", "class", "const",
		"continue", "default", "do", "double", "else", "enum", "extends", "final", "finally", "float",
		"for", "goto", "if", "implements", "import", "instanceof", "int", "interface", "long", "native",
		"new", "package", "private", "protected", "public", "return", "short", "static", "strictfp", "super",
		"switch", "synchronized", "this", "throw", "throws", "transient", "try", "void", "volatile", "while",
		"true", "false", "null"
	};

	/// <summary>
	/// Statement keywords (C# and Java) that are followed by a parenthesized expression and so
	/// look like a call, e.g. the "if" of "if (x >> 2 > 0)".
	/// </summary>
	private static readonly HashSet<string> ControlWords = new HashSet<string>(StringComparer.Ordinal)
	{
		"if", "while", "for", "foreach", "switch", "catch", "using", "lock", "fixed", "synchronized",
		"return", "throw", "case", "when"
	};

	/// <summary>
	/// True when name is a Java reserved word (or literal), so it cannot stay a Java identifier,
	/// e.g. "final" or "native"; false for a name such as "value".
	/// </summary>
	public static bool IsJavaKeyword(string name)
	{
		return JavaReservedWords.Contains(name);
	}

	/// <summary>
	/// True when name is a control-statement keyword rather than a called method name, e.g. "if"
	/// or "while" in front of '('.
	/// </summary>
	public static bool IsControlKeyword(string name)
	{
		return ControlWords.Contains(name);
	}
}
