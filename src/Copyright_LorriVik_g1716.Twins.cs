// Other names the callers use for the member renamer Copyright_LorriVik_g1716. Each member
// forwards to it.

/// <summary>
/// Member renamer (MemberConverter): forwards to Copyright_LorriVik_g1716.
/// </summary>
internal static class MemberReplacer
{
	/// <summary>
	/// Arguments go through unchanged and in order. The bool result and any change to line both
	/// come from ReplaceMemberAt, and the caller sees an edit only because line is passed by ref.
	/// </summary>
	public static bool Replace(ref string line, int dotIndex, string oldMember, string newMember) => Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, dotIndex, oldMember, newMember);
	/// <summary>
	/// Same as Replace, but through ReplaceMethodCallAt, which also takes argumentCount; its bool
	/// is returned as is.
	/// </summary>
	public static bool ReplaceMethod(ref string line, int dotIndex, string oldMember, string newMember, int argumentCount) => Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, dotIndex, oldMember, newMember, argumentCount);
	/// <summary>
	/// Returns nothing, so the caller learns of an edit only through the ref line. After index come
	/// value, assignmentOperator and setterName, in that order; all three are strings, so a swapped
	/// call still compiles.
	/// </summary>
	public static void ReplaceSetter(ref string line, string propertyName, int index, string value, string assignmentOperator, string setterName) => Copyright_LorriVik_g1716.ReplaceSetter(ref line, propertyName, index, value, assignmentOperator, setterName);
}

/// <summary>
/// Member renamer (Helpers_for_Property_Methods): forwards to Copyright_LorriVik_g1716.
/// </summary>
internal static class StringReplacers
{
	/// <summary>
	/// Same target and arguments as MemberReplacer.Replace, so both names give identical results.
	/// </summary>
	public static bool Convert_Function_Simple(ref string line, int dotIndex, string oldMember, string newMember) => Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, dotIndex, oldMember, newMember);
	/// <summary>
	/// Identical to MemberReplacer.ReplaceMethod.
	/// </summary>
	public static bool Convert_Function_With_Parameters(ref string line, int dotIndex, string oldMember, string newMember, int argumentCount) => Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, dotIndex, oldMember, newMember, argumentCount);
	/// <summary>
	/// Identical to MemberReplacer.ReplaceSetter, with the same string argument order to keep.
	/// </summary>
	public static void Replace_Code(ref string line, string propertyName, int index, string value, string assignmentOperator, string setterName) => Copyright_LorriVik_g1716.ReplaceSetter(ref line, propertyName, index, value, assignmentOperator, setterName);
}

/// <summary>
/// Member renamer (MemberCallConverter): forwards to Copyright_LorriVik_g1716.
/// </summary>
internal static class MemberRenamer
{
	/// <summary>
	/// Despite its name this tests no prefix: it calls ReplaceMemberAt, may rewrite line and
	/// returns that method's bool.
	/// </summary>
	public static bool StartsWith(ref string line, int dotIndex, string oldMember, string newMember) => Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, dotIndex, oldMember, newMember);
	public static bool ConvertPhrases(ref string line, int dotIndex, string oldMember, string newMember, int argumentCount) => Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, dotIndex, oldMember, newMember, argumentCount);
	/// <summary>
	/// The only member reaching ConvertPropertyToAccessors. receiverType comes first and
	/// getterIsMethod last; the three names between them are all strings, so their order must be
	/// kept by hand.
	/// </summary>
	public static void ConvertProperty(ref string line, string receiverType, string propertyName, string setterName, string getterName, bool getterIsMethod) => Copyright_LorriVik_g1716.ConvertPropertyToAccessors(ref line, receiverType, propertyName, setterName, getterName, getterIsMethod);
	/// <summary>
	/// Takes the same setter and getter names as ConvertProperty but no receiver type, and adds
	/// nameStart as the final int.
	/// </summary>
	public static void ConvertPropertiesToMethods(ref string line, string propertyName, string setterName, string getterName, int nameStart) => Copyright_LorriVik_g1716.ConvertPropertiesToMethods(ref line, propertyName, setterName, getterName, nameStart);
}

/// <summary>
/// Member renamer (JavaMappings): forwards to Copyright_LorriVik_g1716.
/// </summary>
internal static class MemberCalls
{
	/// <summary>
	/// The only member of MemberCalls, and the same call as MemberReplacer.Replace.
	/// </summary>
	public static bool TryReplaceAt(ref string line, int dotIndex, string oldMember, string newMember) => Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, dotIndex, oldMember, newMember);
}

/// <summary>
/// Member renamer (DotNetToJavaStringHelper): forwards to Copyright_LorriVik_g1716. A static call
/// renamed here becomes a plain call (no object is created).
/// </summary>
internal static class NamespaceMethodPropertyConversionHelper
{
	/// <summary>
	/// The fourth argument of ConvertStaticMethodCall is fixed here, so callers of this name supply
	/// only the static call, its replacement and argumentCount.
	/// </summary>
	public static void ConvertStaticMethodCall(ref string line, string staticCall, string newCall, int argumentCount) => Copyright_LorriVik_g1716.ConvertStaticMethodCall(ref line, staticCall, newCall, "", argumentCount);
	/// <summary>
	/// Adds no handling of its own for ambiguity: it is the same ReplaceMemberAt call as the plain
	/// renamers.
	/// </summary>
	public static bool ConvertAmbiguousPropertyCall(ref string line, int dotIndex, string oldMember, string newMember) => Copyright_LorriVik_g1716.ReplaceMemberAt(ref line, dotIndex, oldMember, newMember);
	/// <summary>
	/// Identical to MemberReplacer.ReplaceMethod.
	/// </summary>
	public static bool ConvertMethodCall(ref string line, int dotIndex, string oldMember, string newMember, int argumentCount) => Copyright_LorriVik_g1716.ReplaceMethodCallAt(ref line, dotIndex, oldMember, newMember, argumentCount);
}
