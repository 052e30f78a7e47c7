// Other names the callers use for the keyword texts of _g438. Each member forwards to _g438; the
// texts stay constants.

/// <summary>
/// Keyword texts (CodeBlocks): forwards to _g438.
/// </summary>
public static class CSharpKeyword
{
	public const string ABSTRACT = _g438.Abstract;
	public const string FINAL = _g438.Copyright_LorriVik_g456;
	public const string GET = _g438.Get;
	public const string INTERNAL = _g438.Internal;
	public const string NULL = _g438._g468;
	public const string OUT = _g438.Out;
	public const string OVERRIDE = _g438._g472;
	public const string PRIVATE = _g438.Private;
	public const string PROTECTED = _g438.Protected;
	public const string PUBLIC = _g438._g475;
	public const string READONLY = _g438.Copyright_LorriVik_g476;
	public const string REF = _g438._g477;
	public const string RETURN = _g438._g478;
	public const string SEALED = _g438._g479;
	public const string SET = _g438.Set;
	public const string STATIC = _g438._g365;
	public const string THIS = _g438._g484;
	public const string VALUE = _g438._g490;
	public const string VOID = _g438._g493;
}

/// <summary>
/// Keyword texts and keyword tests (Functions, main pass, JavaConversionRules,
/// DefinedTypeDirectives): forwards to _g438.
/// </summary>
public static class Keywords
{
	public const string Abstract = _g438.Abstract;
	public const string Case = _g438.Case;
	public const string EnclosingTypeName = _g438._g484;
	public const string Extends = _g438._g453;
	public const string Final = _g438.Copyright_LorriVik_g456;
	public const string Internal = _g438.Internal;
	public const string New = _g438.New;
	public const string Out = _g438.Out;
	public const string Override = _g438._g472;
	public const string Private = _g438.Private;
	public const string Protected = _g438.Protected;
	public const string Public = _g438._g475;
	public const string Ref = _g438._g477;
	public const string SelfName = _g438._g490;
	public const string Switch = _g438.Switch;

	public static bool IsJavaKeyword(string name) => _g438.IsJavaKeyword(name);
	public static bool IsControlKeyword(string name) => _g438.IsControlKeyword(name);
}

/// <summary>
/// Modifier keyword texts (FieldStatementConversion): forwards to _g438.
/// </summary>
public static class PreferredModifierOrder
{
	public const string ConstKeyword = _g438.Const;
	public const string FinalKeyword = _g438.Copyright_LorriVik_g456;
	public const string InternalKeyword = _g438.Internal;
	public const string NewModifier = _g438.New;
	public const string PrivateKeyword = _g438.Private;
	public const string ProtectedKeyword = _g438.Protected;
	public const string PublicKeyword = _g438._g475;
	public const string ReadonlyKeyword = _g438.Copyright_LorriVik_g476;
	public const string ReturnKeyword = _g438._g478;
	public const string StaticKeyword = _g438._g365;
}

/// <summary>
/// Keyword texts (SymbolTable): forwards to _g438.
/// </summary>
public static class CSharpKeywords
{
	public const string Abstract = _g438.Abstract;
	public const string Internal = _g438.Internal;
	public const string New = _g438.New;
	public const string Out = _g438.Out;
	public const string Override = _g438._g472;
	public const string Private = _g438.Private;
	public const string Protected = _g438.Protected;
	public const string Ref = _g438._g477;
	public const string This = _g438._g484;
	public const string Value = _g438._g490;
	public const string Virtual = _g438._g492;
	public const string Void = _g438._g493;
}

/// <summary>
/// The instance name "this" (SymbolTable): forwards to _g438.
/// </summary>
public static class SpecialNames
{
	public const string This = _g438._g484;
}

/// <summary>
/// Java reserved-word test (CodeBlocks): forwards to _g438.
/// </summary>
public static class JavaSyntax
{
	public static bool IsKeyword(string name) => _g438.IsJavaKeyword(name);
}
