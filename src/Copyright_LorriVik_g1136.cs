/*
 * Rewrites C# source text in place into Java equivalents for reflection calls, assertions,
 * file-object members, and path, file, directory and environment calls. Every method takes the
 * code by ref and applies an ordered series of textual passes. Whole-word substitutions first
 * shorten or replace qualified names. Search loops then find each call, locate its matching close
 * parenthesis with BracketMatcher, split the argument text at top-level commas and replace the
 * whole call span. Calls whose argument count or shape is not recognised are left as they are, and
 * the loops check AppCore.IsCancelled on every match, returning with the code partly converted.
 */
using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// Rewrites reflection calls in a fixed order: object creation, runtime type lookup, assembly
	/// and base-type access, Type.GetType, IsAssignableFrom and GetCustomAttributes. Later passes
	/// depend on earlier ones. For example, the getClass loop and the FullName rewrite only see
	/// calls that the GetType passes have already turned into getClass(). context is used only as a
	/// pass-through to ConvertVariableUsage.
	/// </summary>
	public static void ConvertReflectionCalls(ref string code, Copyright_LorriVik_g2601 context)
	{
	// Normalizes the short name first so the loop below only has to search for one spelling of the
	// call.
	code = CodeTextSearch.ReplaceWholeWord(code, "Activator.CreateInstance", "System.Activator.CreateInstance", true, true);
	int activatorIndex = -1;
	// Converts only single-argument calls, so System.Activator.CreateInstance(t) becomes
	// t.newInstance(). Calls with no arguments or several top-level arguments are skipped. The
	// search resumes one character after the match, so the loop always advances.
	while ((activatorIndex = CodeTextSearch.IndexOfWholeWord(code, "System.Activator.CreateInstance(", activatorIndex + 1, true)) > -1) {

		// Returning here keeps every rewrite made so far, since code is passed by ref.
		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', activatorIndex);
	// The close index is -1 when the call is unbalanced, and the match is then left untouched.
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0 && CodeTextSearch.SplitTopLevel(arguments, ',', false).Count == 1) {
	// The length 1 + closeParen - activatorIndex spans from the start of the name through the
	// close parenthesis inclusive. For "System.Activator.CreateInstance(t)" at index 0, the
	// parentheses sit at 31 and 33, giving 34, the whole call.
	code = OrdinalText.ReplaceRange(code, activatorIndex, 1 + closeParen - activatorIndex, arguments + ".newInstance()");
	}
	}

	}

	// An unqualified GetType() refers to the current object, so it gets an explicit this
	// qualifier; qualified calls are handled on the next line.
	code = CodeTextSearch.ReplaceWholeWord(code, "GetType()", "this.getClass()", true, true);
	code = CodeTextSearch.Copyright_LorriVik_g2241(code, ".GetType()", ".getClass()", true, true);
	// Must run after the GetType rewrite, since it matches the getClass() text that rewrite
	// produces.
	code = CodeTextSearch.Copyright_LorriVik_g2241(code, ".getClass().FullName", ".getClass().getName()", true, true);
	int getClassIndex = -1;
	// The adjustment and changed outputs of each ConvertVariableUsage call are discarded. The next
	// search starts one character after the previous match whether or not the text changed.
	while ((getClassIndex = CodeTextSearch.IndexOfCode(code, ".getClass()", getClassIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	// This parenthesis belongs to getClass() itself, so endPos lands just past getClass().
	int openParen = code.IndexOf('(', getClassIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	// A System.Type description is built for each match and handed to ConvertVariableUsage. ConvertVariableUsage receives the
	// qualifier-to-parenthesis span through startPos and endPos.
	VariableMapping typeInfo = new VariableMapping("System.Type", "", "", new DeclaredTypeRecord(), false, Copyright_LorriVik_g1316.None);
	string qualifier = ExpressionNavigator.Copyright_LorriVik_g2031(code, getClassIndex, OperatorPrecedence.None);
	// An empty qualifier leaves the call as it is.
	if (qualifier.Length > 0) {
	int startPos = OrdinalText.Copyright_LorriVik_g746(code, qualifier, getClassIndex);
	int endPos = closeParen + 1;
	int adjustment = 0;
	bool changed;
	VariableMapping.ConvertVariableUsage(typeInfo, ref code, true, "", ref startPos, ref endPos, false, null, ref adjustment, null, out changed, context);
	}
	}

	}

	// These two lines must stay in this order. The first produces .class.getPackage(), which the
	// second then extends, so Foo.class.Assembly.GetName().Name ends as
	// Foo.class.getPackage().getName().
	code = CodeTextSearch.Copyright_LorriVik_g2241(code, ".class.Assembly", ".class.getPackage()", true, true);
	code = CodeTextSearch.Copyright_LorriVik_g2241(code, ".class.getPackage().GetName().Name", ".class.getPackage().getName()", true, true);
	Copyright_LorriVik_g1716.ConvertPropertyToAccessors(ref code, "<any>", "BaseType", "", "getSuperclass", true);
	// Both the short and the System-qualified spelling of Type.GetType map to Class.forName.
	code = CodeTextSearch.ReplaceWholeWord(code, "Type.GetType(", "java.lang.Class.forName(", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "System.Type.GetType(", "java.lang.Class.forName(", true, true);
	int assignableIndex = -1;
	// Rebuilds a.IsAssignableFrom(b) as a.isAssignableFrom(b). The span from the start of the
	// trimmed type expression through the close parenthesis is replaced, and the argument text is
	// kept as it was.
	while ((assignableIndex = CodeTextSearch.IndexOfCode(code, ".IsAssignableFrom(", assignableIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', assignableIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	string argument = BracketMatcher.GetInnerText(code, openParen, closeParen);
	string typeExpression = ExpressionNavigator.Copyright_LorriVik_g2031(code, assignableIndex, OperatorPrecedence.None).Trim();
	int typeStart = OrdinalText.Copyright_LorriVik_g746(code, typeExpression, assignableIndex);
	code = OrdinalText.ReplaceRange(code, typeStart, 1 + closeParen - typeStart, typeExpression + ".isAssignableFrom(" + argument + ")");
	}

	}

	int attributesIndex = -1;
	// Maps the inherit flag of GetCustomAttributes. A literal true selects getAnnotations(), a
	// literal false selects getDeclaredAnnotations(), and any other single argument becomes a
	// runtime choice. Empty or multi-argument calls stay unchanged.
	while ((attributesIndex = CodeTextSearch.IndexOfCode(code, ".GetCustomAttributes(", attributesIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', attributesIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	string argument = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (argument.Length > 0 && CodeTextSearch.SplitTopLevel(argument, ',', false).Count == 1) {
	if (argument == "true") {
	// For the literal cases only the member text from the dot onward is replaced, so the target
	// expression stays where it is.
	code = OrdinalText.ReplaceRange(code, attributesIndex, 1 + closeParen - attributesIndex, ".getAnnotations()");
	}
	else if (argument == "false") {
	code = OrdinalText.ReplaceRange(code, attributesIndex, 1 + closeParen - attributesIndex, ".getDeclaredAnnotations()");
	}
	else {
	// A non-literal flag needs the target twice, so the replaced span starts at the target. For
	// example, t.GetCustomAttributes(inh) becomes (inh ? t.getAnnotations() :
	// t.getDeclaredAnnotations()). An empty target skips the call.
	string target = ExpressionNavigator.Copyright_LorriVik_g2031(code, attributesIndex, OperatorPrecedence.None).Trim();
	if (target.Length > 0) {
	int targetStart = OrdinalText.Copyright_LorriVik_g746(code, target, attributesIndex);
	string replacement = "(" + argument + " ? " + target + ".getAnnotations() : " + target + ".getDeclaredAnnotations())";
	code = OrdinalText.ReplaceRange(code, targetStart, 1 + closeParen - targetStart, replacement);
	}
	}
	}
	}

	}

	}
	/// <summary>
	/// Turns a single-statement Debug.Assert call with one argument into a Java assert statement,
	/// keeping the indentation of code. The qualified spelling is shortened first so one prefix
	/// test covers both.
	/// </summary>
	internal static void ConvertDebugAssert(ref string code)
	{
	code = CodeTextSearch.ReplaceWholeWord(code, "System.Diagnostics.Debug.Assert", "Debug.Assert", false, true);
	if (CodeTextSearch.MatchesAt(code, 0, "Debug.Assert(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	// The close parenthesis must be the second-last character, so exactly one character, such as
	// the semicolon, follows the call. For "Debug.Assert(x > 0);" the length is 20 and the
	// parenthesis closes at 18. Anything more after the call, or a second argument such as a
	// message, leaves code unchanged.
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0 && CodeTextSearch.SplitTopLevel(arguments, ',', false).Count == 1) {
	// For example, "Debug.Assert(x > 0);" becomes "assert x > 0;" after the original indentation.
	code = CodeTextSearch.GetIndentation(code) + "assert " + arguments + ";";
	}
	}
	}
	}
	/// <summary>
	/// Converts one Assert statement line into a Java assert statement. Each supported form is
	/// tested in turn against the start of code, with the same rule that the close parenthesis is
	/// the second-last character. A converted line begins with "assert " rather than "Assert.", so
	/// it cannot match a later test. Forms with an extra message argument fail the argument-count
	/// check and stay unchanged.
	/// </summary>
	internal static void Copyright_LorriVik_g1216(ref string code)
	{
	if (CodeTextSearch.MatchesAt(code, 0, "Assert.AreEqual(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	// AreEqual(a, b) becomes "assert a == b;", with each argument trimmed; AreNotEqual below uses
	// != in the same way.
	if (argumentList.Count == 2) {
	code = CodeTextSearch.GetIndentation(code) + "assert " + argumentList[0].Trim() + " == " + argumentList[1].Trim() + ";";
	}
	}
	}
	}

	if (CodeTextSearch.MatchesAt(code, 0, "Assert.AreNotEqual(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 2) {
	code = CodeTextSearch.GetIndentation(code) + "assert " + argumentList[0].Trim() + " != " + argumentList[1].Trim() + ";";
	}
	}
	}
	}

	if (CodeTextSearch.MatchesAt(code, 0, "Assert.IsTrue(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {
	code = CodeTextSearch.GetIndentation(code) + "assert " + argumentList[0].Trim() + ";";
	}
	}
	}
	}

	if (CodeTextSearch.MatchesAt(code, 0, "Assert.IsFalse(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {
	// The condition is wrapped in parentheses so the negation covers all of it. IsFalse(a || b)
	// gives "assert !(a || b);" rather than "assert !a || b;".
	code = CodeTextSearch.GetIndentation(code) + "assert !(" + argumentList[0].Trim() + ");";
	}
	}
	}
	}

	if (CodeTextSearch.MatchesAt(code, 0, "Assert.IsNull(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {
	// IsNull(x) becomes "assert x == null;", and IsNotNull below uses != null.
	code = CodeTextSearch.GetIndentation(code) + "assert " + argumentList[0].Trim() + " == null;";
	}
	}
	}
	}

	if (CodeTextSearch.MatchesAt(code, 0, "Assert.IsNotNull(", true, true)) {

	int openParen = code.IndexOf('(');
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1 && closeParen == code.Length - 2) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {
	code = CodeTextSearch.GetIndentation(code) + "assert " + argumentList[0].Trim() + " != null;";
	}
	}
	}
	}

	}
	/// <summary>
	/// Maps the member of a file object at memberIndex to a Java file method, stopping at the first
	/// mapping that ReplaceMemberAt applies. expressionStart and memberIndex are ref because the
	/// IsReadOnly case inserts or removes characters before them. Both indexes are moved by the
	/// same amount, keeping them valid for the caller.
	/// </summary>
	public static void ConvertFileMember(ref string code, string typeName, ref int expressionStart, ref int memberIndex)
	{
	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "MoveTo", "renameTo")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Name", "getName()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "FullName", "getPath()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "DirectoryName", "getParent()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Directory", "getParentFile()")) return;

	// Longer names come before names they start with, here Parent.FullName before Parent and
	// earlier DirectoryName before Directory, so the longer member is tried first.
	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Parent.FullName", "getParent()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Parent", "getParentFile()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Exists", "exists()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Delete()", "delete()")) return;

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "Length", "length()")) return;


	// IsReadOnly needs extra handling because canWrite() has the opposite meaning. Assigning true
	// becomes setReadOnly(), and a read is replaced by canWrite() with its negation flipped.
	if (memberIndex < code.Length && CodeTextSearch.MatchesAt(code, memberIndex, ".IsReadOnly", false, true)) {

	if (Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "IsReadOnly = true", "setReadOnly()")) return;


	string leftSide, rightSide;
	// Only when TryParseAssignment returns false is IsReadOnly treated as a read and negated. Otherwise the
	// code is left for other handling.
	if (!Copyright_LorriVik_g1586.TryParseAssignment(code, "IsReadOnly", expressionStart, out leftSide, out rightSide)) {

	Copyright_LorriVik_g1716.ReplaceMemberAt(ref code, memberIndex, "IsReadOnly", "canWrite()");

	// If the expression is already negated, the ! is removed instead of adding a second one, so
	// !f.IsReadOnly becomes f.canWrite().
	if (expressionStart > 0 && CodeTextSearch.PreviousNonWhitespaceChar(code, expressionStart - 1) == '!') {

	int bangIndex = code.LastIndexOf('!', expressionStart - 1);
	code = code.Remove(bangIndex, 1);
	// A ! exactly two characters back has only whitespace between it and the expression, because
	// PreviousNonWhitespaceChar returned it. That whitespace character is removed as well, so "!
	// f.IsReadOnly" loses two characters and both indexes move back by 2. Otherwise only the !
	// goes and they move back by 1.
	if (bangIndex == expressionStart - 2) {

	code = code.Remove(bangIndex, 1);
	expressionStart = expressionStart - 2;
	memberIndex = memberIndex - 2;

	}
	else {

	expressionStart = expressionStart - 1;
	memberIndex = memberIndex - 1;

	}
	}
	else {

	// With no negation present, "! " is inserted before the expression and both indexes move
	// forward by its 2 characters. For example, "if (f.IsReadOnly)" becomes "if (! f.canWrite())".
	code = code.Insert(expressionStart, "! ");
	expressionStart = expressionStart + 2;
	memberIndex = memberIndex + 2;

	}

	}

	}
	}
	/// <summary>
	/// Rewrites path, environment, file and directory calls to Java equivalents. Most call kinds
	/// first have their qualified spelling shortened, so their loop matches a single pattern. Most
	/// loops stop at the first unbalanced call, leaving later calls of that kind as they are. Calls
	/// with an empty argument list are skipped.
	/// </summary>
	private static void ConvertPathAndEnvironmentCalls(ref string code)
	{
	// Each constant is rewritten in its qualified spelling before its short one, so the qualified
	// text is replaced as a whole.
	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.DirectorySeparatorChar", "java.io.File.separatorChar", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "Path.DirectorySeparatorChar", "java.io.File.separatorChar", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.PathSeparator", "java.io.File.pathSeparatorChar", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "Path.PathSeparator", "java.io.File.pathSeparatorChar", true, true);
	// The OS version and the user name become System.getProperty lookups by property name.
	code = CodeTextSearch.ReplaceWholeWord(code, "System.Environment.OSVersion", "System.getProperty(\"os.version\")", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "Environment.OSVersion", "System.getProperty(\"os.version\")", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "System.Environment.UserName", "System.getProperty(\"user.name\")", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "Environment.UserName", "System.getProperty(\"user.name\")", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.IsPathRooted", "Path.IsPathRooted", true, true);
	int rootedIndex = -1;
	// IsPathRooted(p) becomes a test on Paths.get(p).getRoot(), where non-null means rooted. A !
	// before the call is folded into the comparison rather than kept.
	while ((rootedIndex = CodeTextSearch.IndexOfWholeWord(code, "Path.IsPathRooted(", rootedIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', rootedIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0 && CodeTextSearch.SplitTopLevel(arguments, ',', false).Count == 1) {

	// With a leading !, the comparison flips to == null and the ! is dropped. So
	// "!Path.IsPathRooted(p)" becomes "java.nio.file.Paths.get(p).getRoot() == null".
	if (rootedIndex > 0 && CodeTextSearch.PreviousNonWhitespaceChar(code, rootedIndex - 1) == '!') {

	code = OrdinalText.ReplaceRange(code, rootedIndex, 1 + closeParen - rootedIndex, "java.nio.file.Paths.get(" + arguments + ").getRoot() == null");
	// The call is replaced before the ! is removed. Because the ! lies before rootedIndex, the
	// replacement does not move it. A single space right after the ! is removed with it.
	int bangIndex = code.LastIndexOf('!', rootedIndex - 1);
	if (code[bangIndex + 1] == ' ') {

	code = code.Remove(bangIndex, 2);

	}
	else {

	code = code.Remove(bangIndex, 1);

	}

	}
	else {

	code = OrdinalText.ReplaceRange(code, rootedIndex, 1 + closeParen - rootedIndex, "java.nio.file.Paths.get(" + arguments + ").getRoot() != null");

	}

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.Combine", "Path.Combine", true, true);
	int combineIndex = -1;
	// Only two-argument Combine calls are converted, and longer argument lists stay unchanged. For
	// example, Path.Combine(dir, name) becomes
	// java.nio.file.Paths.get(dir).resolve(name).toString().
	while ((combineIndex = CodeTextSearch.IndexOfWholeWord(code, "Path.Combine(", combineIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', combineIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {

	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 2) {

	string basePath = argumentList[0].Trim();
	// A base of Environment.CurrentDirectory is resolved against the working directory through
	// Paths.get("").toAbsolutePath(). This test needs the original text, so the global
	// CurrentDirectory rewrite at the end must stay after this loop.
	if (basePath == "Environment.CurrentDirectory" || basePath == "System.Environment.CurrentDirectory") {

	code = OrdinalText.ReplaceRange(code, combineIndex, 1 + closeParen - combineIndex, "java.nio.file.Paths.get(\"\").toAbsolutePath().resolve(" + argumentList[1].Trim() + ").toString()");

	}
	else {

	code = OrdinalText.ReplaceRange(code, combineIndex, 1 + closeParen - combineIndex, "java.nio.file.Paths.get(" + argumentList[0].Trim() + ").resolve(" + argumentList[1].Trim() + ").toString()");

	}

	}

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.GetFullPath", "Path.GetFullPath", true, true);
	int fullPathIndex = -1;
	while ((fullPathIndex = CodeTextSearch.IndexOfWholeWord(code, "Path.GetFullPath(", fullPathIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', fullPathIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {

	// The whole argument text is wrapped untrimmed in a java.io.File, whose absolute path stands
	// in for GetFullPath.
	code = OrdinalText.ReplaceRange(code, fullPathIndex, 1 + closeParen - fullPathIndex, "(new java.io.File(" + arguments + ")).getAbsolutePath()");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.GetFileName", "Path.GetFileName", true, true);
	int fileNameIndex = -1;
	// The search pattern ends in "(", so longer method names that begin with GetFileName do not
	// match.
	while ((fileNameIndex = CodeTextSearch.IndexOfWholeWord(code, "Path.GetFileName(", fileNameIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', fileNameIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {

	code = OrdinalText.ReplaceRange(code, fileNameIndex, 1 + closeParen - fileNameIndex, "(new java.io.File(" + arguments + ")).getName()");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Path.GetDirectoryName", "Path.GetDirectoryName", true, true);
	int directoryNameIndex = -1;
	while ((directoryNameIndex = CodeTextSearch.IndexOfWholeWord(code, "Path.GetDirectoryName(", directoryNameIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', directoryNameIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {

	// GetDirectoryName(p) maps to the parent of a java.io.File built from the untrimmed argument
	// text.
	code = OrdinalText.ReplaceRange(code, directoryNameIndex, 1 + closeParen - directoryNameIndex, "(new java.io.File(" + arguments + ")).getParent()");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.Copy", "File.Copy", true, true);
	int copyIndex = -1;
	// Two arguments, or an explicit false overwrite flag, copy with COPY_ATTRIBUTES only; a
	// literal true adds REPLACE_EXISTING. A third argument that is any other expression leaves the
	// call unchanged.
	while ((copyIndex = CodeTextSearch.IndexOfWholeWord(code, "File.Copy(", copyIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', copyIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length == 0) {

	// An empty argument list is skipped, and the search continues one character later.
	continue;

	}
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 2 || (argumentList.Count == 3 && argumentList[2].Trim() == "false")) {

	code = OrdinalText.ReplaceRange(code, copyIndex, 1 + closeParen - copyIndex, "java.nio.file.Files.copy(Paths.get(" + argumentList[0].Trim() + "), Paths.get(" + argumentList[1].Trim() + "), StandardCopyOption.COPY_ATTRIBUTES)");

	}
	else if (argumentList.Count == 3 && argumentList[2].Trim() == "true") {

	code = OrdinalText.ReplaceRange(code, copyIndex, 1 + closeParen - copyIndex, "java.nio.file.Files.copy(Paths.get(" + argumentList[0].Trim() + "), Paths.get(" + argumentList[1].Trim() + "), StandardCopyOption.COPY_ATTRIBUTES, StandardCopyOption.REPLACE_EXISTING)");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.Move", "File.Move", true, true);
	int moveIndex = -1;
	while ((moveIndex = CodeTextSearch.IndexOfWholeWord(code, "File.Move(", moveIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', moveIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length == 0) {

	continue;

	}
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	// Only two-argument Move calls are converted; other counts stay unchanged.
	if (argumentList.Count == 2) {

	code = OrdinalText.ReplaceRange(code, moveIndex, 1 + closeParen - moveIndex, "java.nio.file.Files.move(Paths.get(" + argumentList[0].Trim() + "), java.nio.file.Paths.get(" + argumentList[1].Trim() + "))");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.ReadAllText", "File.ReadAllText", true, true);
	int readIndex = -1;
	while ((readIndex = CodeTextSearch.IndexOfWholeWord(code, "File.ReadAllText(", readIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', readIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {
	code = OrdinalText.ReplaceRange(code, readIndex, "File.ReadAllText".Length, "java.nio.file.Files.readString");
	}
	else if (argumentList.Count == 2) {
	string path = argumentList[0].Trim();
	string encoding = Copyright_LorriVik_g1241(argumentList[1].Trim());
	code = OrdinalText.ReplaceRange(code, readIndex, 1 + closeParen - readIndex, "java.nio.file.Files.readString(" + path + ", " + encoding + ")");
	}
	}
	}
	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.WriteAllText", "File.WriteAllText", true, true);
	int writeIndex = -1;
	// Same scheme as ReadAllText. With two arguments only the name changes, and with three the
	// call is rebuilt around the mapped encoding.
	while ((writeIndex = CodeTextSearch.IndexOfWholeWord(code, "File.WriteAllText(", writeIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', writeIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen > -1) {
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 2) {
	code = OrdinalText.ReplaceRange(code, writeIndex, "File.WriteAllText".Length, "java.nio.file.Files.writeString");
	}
	else if (argumentList.Count == 3) {
	string path = argumentList[0].Trim();
	string contents = argumentList[1].Trim();
	string encoding = Copyright_LorriVik_g1241(argumentList[2].Trim());
	code = OrdinalText.ReplaceRange(code, writeIndex, 1 + closeParen - writeIndex, "java.nio.file.Files.writeString(" + path + ", " + contents + ", " + encoding + ")");
	}
	}
	}
	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.Exists", "File.Exists", true, true);
	// The trailing 1 is passed to ConvertStaticMethodCall with each mapping. The same value is used for all four
	// File and Directory members.
	Copyright_LorriVik_g1716.ConvertStaticMethodCall(ref code, "File.Exists", "isFile()", "java.io.File", 1);

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.File.Delete", "File.Delete", true, true);
	Copyright_LorriVik_g1716.ConvertStaticMethodCall(ref code, "File.Delete", "delete()", "java.io.File", 1);

	// Directory.Exists maps to isDirectory() on a java.io.File, just as File.Exists maps to
	// isFile(), so each keeps its own kind check.
	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.Exists", "Directory.Exists", true, true);
	Copyright_LorriVik_g1716.ConvertStaticMethodCall(ref code, "Directory.Exists", "isDirectory()", "java.io.File", 1);

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.CreateDirectory", "Directory.CreateDirectory", true, true);
	Copyright_LorriVik_g1716.ConvertStaticMethodCall(ref code, "Directory.CreateDirectory", "mkdirs()", "java.io.File", 1);

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.Move", "Directory.Move", true, true);
	int directoryMoveIndex = -1;
	// Directory.Move(a, b) becomes a renameTo call between two java.io.File objects; other
	// argument counts stay unchanged.
	while ((directoryMoveIndex = CodeTextSearch.IndexOfWholeWord(code, "Directory.Move(", directoryMoveIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', directoryMoveIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length > 0) {

	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 2) {

	code = OrdinalText.ReplaceRange(code, directoryMoveIndex, 1 + closeParen - directoryMoveIndex, "(new java.io.File(" + argumentList[0].Trim() + ")).renameTo(new java.io.File(" + argumentList[1].Trim() + "))");

	}

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.GetParent", "Directory.GetParent", true, true);
	int parentIndex = -1;
	// GetParent is converted only when followed directly by .FullName or .getPath(); other uses
	// stay unchanged. The tail is replaced before the head, because the head replacement changes
	// length and would shift closeParen. So Directory.GetParent(p).FullName first becomes
	// Directory.GetParent(p)).getParent(), then (new java.io.File(p)).getParent().
	while ((parentIndex = CodeTextSearch.IndexOfWholeWord(code, "Directory.GetParent(", parentIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', parentIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	// At least one character must follow the close parenthesis before the text after it is tested.
	if (closeParen + 1 < code.Length) {

	if (CodeTextSearch.MatchesAt(code, closeParen + 1, ".FullName", false, true)) {

	code = OrdinalText.ReplaceRange(code, closeParen + 1, ".FullName".Length, ").getParent()");
	code = OrdinalText.ReplaceRange(code, parentIndex, "Directory.GetParent".Length, "(new java.io.File");

	}
	else if (CodeTextSearch.MatchesAt(code, closeParen + 1, ".getPath()", false, true)) {

	code = OrdinalText.ReplaceRange(code, closeParen + 1, ".getPath()".Length, ").getParent()");
	code = OrdinalText.ReplaceRange(code, parentIndex, "Directory.GetParent".Length, "(new java.io.File");

	}

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.Delete", "Directory.Delete", true, true);
	int directoryDeleteIndex = -1;
	// Only the one-argument form is converted; a call with a second argument is left as it is.
	while ((directoryDeleteIndex = CodeTextSearch.IndexOfWholeWord(code, "Directory.Delete(", directoryDeleteIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', directoryDeleteIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length == 0) {

	continue;

	}
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {

	code = OrdinalText.ReplaceRange(code, directoryDeleteIndex, 1 + closeParen - directoryDeleteIndex, "(new java.io.File(" + argumentList[0].Trim() + ")).delete()");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.GetFiles", "Directory.GetFiles", true, true);
	int getFilesIndex = -1;
	// One-argument GetFiles becomes a list call on a java.io.File filtered by isFile, and
	// GetDirectories below uses isDirectory instead.
	while ((getFilesIndex = CodeTextSearch.IndexOfWholeWord(code, "Directory.GetFiles(", getFilesIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', getFilesIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length == 0) {

	continue;

	}
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {

	code = OrdinalText.ReplaceRange(code, getFilesIndex, 1 + closeParen - getFilesIndex, "(new java.io.File(" + arguments + ")).list(java.io.File::isFile)");

	}

	}

	code = CodeTextSearch.ReplaceWholeWord(code, "System.IO.Directory.GetDirectories", "Directory.GetDirectories", true, true);
	int getDirectoriesIndex = -1;
	while ((getDirectoriesIndex = CodeTextSearch.IndexOfWholeWord(code, "Directory.GetDirectories(", getDirectoriesIndex + 1, true)) > -1) {

		if (AppCore.IsCancelled) return;

	int openParen = code.IndexOf('(', getDirectoriesIndex);
	int closeParen = BracketMatcher.IndexOfMatchingClose(code, openParen);
	if (closeParen == -1) {

	break;

	}
	string arguments = BracketMatcher.GetInnerText(code, openParen, closeParen);
	if (arguments.Length == 0) {

	continue;

	}
	List<string> argumentList = CodeTextSearch.SplitTopLevel(arguments, ',', false);
	if (argumentList.Count == 1) {

	code = OrdinalText.ReplaceRange(code, getDirectoriesIndex, 1 + closeParen - getDirectoriesIndex, "(new java.io.File(" + arguments + ")).list(java.io.File::isDirectory)");

	}

	}

	// Runs last so that the Combine loop can still see Environment.CurrentDirectory as its base
	// argument. The qualified spelling is replaced before the short one.
	code = CodeTextSearch.ReplaceWholeWord(code, "System.Environment.CurrentDirectory", "java.nio.file.Paths.get(\"\").toAbsolutePath().toString()", true, true);
	code = CodeTextSearch.ReplaceWholeWord(code, "Environment.CurrentDirectory", "java.nio.file.Paths.get(\"\").toAbsolutePath().toString()", true, true);
	}
}
