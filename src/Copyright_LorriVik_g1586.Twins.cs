using System.Collections.Generic;

// Other names the callers use for the reference/call matcher Copyright_LorriVik_g1586. Each
// member forwards to it.

/// <summary>
/// Reference matcher (SymbolTable): forwards to Copyright_LorriVik_g1586.
/// </summary>
internal static class References
{
	public static bool FindInvocation(string line, string name, int index, VariableScope scope, string owner, int scopeIndex, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, out string typeArguments, bool resolveQualifier, string currentType, object memberInfo, bool strict, CodeOrigin origin, object parameters, bool stripTypeArguments, bool keepTypeArguments, bool option20, bool option21) => Copyright_LorriVik_g1586.TryMatchInvocation(line, name, index, scope, owner, scopeIndex, scopes, out qualifier, out start, out end, out typeArguments, resolveQualifier, currentType, memberInfo, strict, origin, parameters, stripTypeArguments, keepTypeArguments, option20, option21);
	public static bool FindReference(string line, string name, int index, VariableScope scope, bool isStatic, string owner, int scopeIndex, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, bool resolveQualifier, string currentType, bool strict, CodeOrigin origin, bool last) => Copyright_LorriVik_g1586.TryMatchReference(line, name, index, scope, isStatic, owner, scopeIndex, scopes, out qualifier, out start, out end, resolveQualifier, currentType, strict, origin, last);
	public static ResolvedType ResolveType(string qualifier, out bool isStatic, bool third) => Copyright_LorriVik_g1586.ResolveQualifierType(qualifier, out isStatic, third);
}

/// <summary>
/// Reference matcher (DefinedTypeDirectives): forwards to Copyright_LorriVik_g1586.
/// </summary>
internal static class ReferenceMatcher
{
	public static bool TryMatch(string line, string name, int index, VariableScope scope, string owner, int scopeIndex, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, out string typeArguments, bool resolveQualifier, string currentType, object memberInfo, bool strict, CodeOrigin origin, object parameters, bool stripTypeArguments, bool keepTypeArguments, bool option20, bool option21) => Copyright_LorriVik_g1586.TryMatchInvocation(line, name, index, scope, owner, scopeIndex, scopes, out qualifier, out start, out end, out typeArguments, resolveQualifier, currentType, memberInfo, strict, origin, parameters, stripTypeArguments, keepTypeArguments, option20, option21);
}

/// <summary>
/// Assignment finder (MemberConverter): forwards to Copyright_LorriVik_g1586.TryParseAssignment. The first
/// out is the operator, the second the value (the caller's names are swapped).
/// </summary>
internal static class SetterParser
{
	public static bool TryParseAssignment(string line, string name, int index, out string assignmentOperator, out string value) => Copyright_LorriVik_g1586.TryParseAssignment(line, name, index, out assignmentOperator, out value);
}

/// <summary>
/// Assignment finder (Helpers_for_Property_Methods): forwards to Copyright_LorriVik_g1586.TryParseAssignment.
/// </summary>
internal static class SearchHelper
{
	public static bool Extract_Prefix_Operator(string line, string name, int index, out string assignmentOperator, out string value) => Copyright_LorriVik_g1586.TryParseAssignment(line, name, index, out assignmentOperator, out value);
}

/// <summary>
/// Replacement-rule matcher (MethodReplacementRule): forwards to Copyright_LorriVik_g1586. Its
/// callers pass the rule's declaring type as the owner; a call matches only when its argument
/// count fits the rule's ArgumentCount; the return type, statement flag and extension flag of the
/// rule are not part of the match, and the match kind gives the static-ness of a reference.
/// </summary>
internal static class RegularExpressionsHelper
{
	public static bool TryFindCall(string text, string name, int index, VariableScope scope, string declaringType, string returnType, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, out string typeArguments, bool resolveQualifier, string currentType, object argumentCount, bool isStatement, MatchKind kind, object parameters, bool isExtension, bool option19, bool option20, bool option21) => Copyright_LorriVik_g1586.TryMatchInvocation(text, name, index, scope, declaringType, 0, scopes, out qualifier, out start, out end, out typeArguments, resolveQualifier, currentType, argumentCount, false, CodeOrigin.UserCode, parameters, false, false, option20, option21);
	public static bool TryFindReference(string text, string name, int index, VariableScope scope, bool targetName, string declaringType, string returnType, IReadOnlyList<string> scopes, out string qualifier, out int start, out int end, bool resolveQualifier, string currentType, bool isStatement, MatchKind kind, bool last) => Copyright_LorriVik_g1586.TryMatchReference(text, name, index, scope, kind == MatchKind.Static, declaringType, 0, scopes, out qualifier, out start, out end, resolveQualifier, currentType, false, CodeOrigin.UserCode, last);
}

/// <summary>
/// Whether a replacement rule matches static uses (Type.Member) or instance uses (x.Member).
/// </summary>
internal enum MatchKind
{
	Static,
	Instance
}
