// Other names the callers use for the keyword texts of KeywordTexts. Each member forwards to KeywordTexts; the
// texts stay constants.

/// <summary>
/// Keyword texts (CodeBlocks): forwards to KeywordTexts.
/// </summary>
public static class CSharpKeyword
{
	public const string ABSTRACT = KeywordTexts.Abstract;
	public const string FINAL = KeywordTexts.Copyright_LorriVik_g456;
	public const string GET = KeywordTexts.Get;
	public const string INTERNAL = KeywordTexts.Internal;
	public const string NULL = KeywordTexts.Null;
	public const string OUT = KeywordTexts.Out;
	public const string OVERRIDE = KeywordTexts.Override;
	public const string PRIVATE = KeywordTexts.Private;
	public const string PROTECTED = KeywordTexts.Protected;
	public const string PUBLIC = KeywordTexts.Public;
	public const string READONLY = KeywordTexts.Copyright_LorriVik_g476;
	public const string REF = KeywordTexts.Ref;
	public const string RETURN = KeywordTexts.Return;
	public const string SEALED = KeywordTexts.Sealed;
	public const string SET = KeywordTexts.Set;
	public const string STATIC = KeywordTexts.Static;
	public const string THIS = KeywordTexts.This;
	public const string VALUE = KeywordTexts.Value;
	public const string VOID = KeywordTexts.Void;
}

/// <summary>
/// Keyword texts and keyword tests (Functions, main pass, JavaConversionRules,
/// DefinedTypeDirectives): forwards to KeywordTexts.
/// </summary>
public static class Keywords
{
	public const string Abstract = KeywordTexts.Abstract;
	public const string Case = KeywordTexts.Case;
	public const string EnclosingTypeName = KeywordTexts.This;
	public const string Extends = KeywordTexts.Extends;
	public const string Final = KeywordTexts.Copyright_LorriVik_g456;
	public const string Internal = KeywordTexts.Internal;
	public const string New = KeywordTexts.New;
	public const string Out = KeywordTexts.Out;
	public const string Override = KeywordTexts.Override;
	public const string Private = KeywordTexts.Private;
	public const string Protected = KeywordTexts.Protected;
	public const string Public = KeywordTexts.Public;
	public const string Ref = KeywordTexts.Ref;
	public const string SelfName = KeywordTexts.Value;
	public const string Switch = KeywordTexts.Switch;

	public static bool IsJavaKeyword(string name) => KeywordTexts.IsJavaKeyword(name);
	public static bool IsControlKeyword(string name) => KeywordTexts.IsControlKeyword(name);
}

/// <summary>
/// Modifier keyword texts (FieldStatementConversion): forwards to KeywordTexts.
/// </summary>
public static class PreferredModifierOrder
{
	public const string ConstKeyword = KeywordTexts.Const;
	public const string FinalKeyword = KeywordTexts.Copyright_LorriVik_g456;
	public const string InternalKeyword = KeywordTexts.Internal;
	public const string NewModifier = KeywordTexts.New;
	public const string PrivateKeyword = KeywordTexts.Private;
	public const string ProtectedKeyword = KeywordTexts.Protected;
	public const string PublicKeyword = KeywordTexts.Public;
	public const string ReadonlyKeyword = KeywordTexts.Copyright_LorriVik_g476;
	public const string ReturnKeyword = KeywordTexts.Return;
	public const string StaticKeyword = KeywordTexts.Static;
}

/// <summary>
/// Keyword texts (SymbolTable): forwards to KeywordTexts.
/// </summary>
public static class CSharpKeywords
{
	public const string Abstract = KeywordTexts.Abstract;
	public const string Internal = KeywordTexts.Internal;
	public const string New = KeywordTexts.New;
	public const string Out = KeywordTexts.Out;
	public const string Override = KeywordTexts.Override;
	public const string Private = KeywordTexts.Private;
	public const string Protected = KeywordTexts.Protected;
	public const string Ref = KeywordTexts.Ref;
	public const string This = KeywordTexts.This;
	public const string Value = KeywordTexts.Value;
	public const string Virtual = KeywordTexts.Virtual;
	public const string Void = KeywordTexts.Void;
}

/// <summary>
/// The instance name "this" (SymbolTable): forwards to KeywordTexts.
/// </summary>
public static class SpecialNames
{
	public const string This = KeywordTexts.This;
}

/// <summary>
/// Java reserved-word test (CodeBlocks): forwards to KeywordTexts.
/// </summary>
public static class JavaSyntax
{
	public static bool IsKeyword(string name) => KeywordTexts.IsJavaKeyword(name);
}
