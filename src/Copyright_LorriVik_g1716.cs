using System;

/// <summary>
/// Member renamer: rewrites one .NET member used at a known position of a line into its Java
/// form. The position given to the "at a position" members is the index of the '.' in front of
/// the member (the end of the receiver), so (ref "sb.Clear();", 2, "Clear()", "setLength(0)")
/// gives "sb.setLength(0);". A member text that ends in an identifier character only matches a
/// whole identifier ("Insert" does not match "InsertItem"); a text ending in another character
/// ("Join(", "Count == 0") matches exactly as written.
/// </summary>
internal static class Copyright_LorriVik_g1716
{
	/// <summary>
	/// If ".oldMember" stands at dotIndex, replaces oldMember by newMember and returns true; else
	/// the line is left unchanged and false is returned. ("list.Count", 4, "Count", "size()") gives
	/// "list.size()".
	/// </summary>
	public static bool ReplaceMemberAt(ref string line, int dotIndex, string oldMember, string newMember)
	{
		if (!IsMemberAt(line, dotIndex, oldMember))
			return false;
		line = OrdinalText.ReplaceRange(line, dotIndex + 1, oldMember.Length, newMember);
		return true;
	}

	/// <summary>
	/// Renames the call ".oldMember(...)" at dotIndex to newMember. With argumentCount >= 0 the
	/// call must have exactly that many arguments; argumentCount 0 also accepts the member used
	/// without an argument list (a property), which then gets "()": ("list.Count", 4, "Count",
	/// "size", 0) gives "list.size()". With the default -1 any call of the member is renamed. True
	/// when the line was changed.
	/// </summary>
	public static bool ReplaceMethodCallAt(ref string line, int dotIndex, string oldMember, string newMember, int argumentCount = -1)
	{
		if (!IsMemberAt(line, dotIndex, oldMember))
			return false;
		int nameStart = dotIndex + 1;
		int nameEnd = nameStart + oldMember.Length;
		int open = NextNonBlank(line, nameEnd);
		if (open < line.Length && line[open] == '(')
		{
			int close = BracketMatcher.IndexOfMatchingClose(line, open);
			if (close == -1)
				return false;
			if (argumentCount >= 0 && CountArguments(BracketMatcher.GetInnerText(line, open, close)) != argumentCount)
				return false;
			line = OrdinalText.ReplaceRange(line, nameStart, oldMember.Length, newMember);
			return true;
		}
		// Without an argument list the member is read like a property; only a zero-argument
		// mapping turns it into a call.
		if (argumentCount != 0)
			return false;
		line = OrdinalText.ReplaceRange(line, nameStart, oldMember.Length, newMember + "()");
		return true;
	}

	/// <summary>
	/// Property on a receiver to getter/setter calls, for every ".propertyName" in the line (not
	/// inside literals, not followed by '('). receiverType "&lt;any&gt;" accepts every receiver;
	/// another type accepts a receiver whose text is that type name (static use) or whose resolved
	/// type has that name. A read becomes getterName, with "()" appended when getterIsMethod; an
	/// assignment becomes a setterName call, or is left alone when setterName is "".
	/// ("t.BaseType.Name", "&lt;any&gt;", "BaseType", "", "getSuperclass", true) gives
	/// "t.getSuperclass().Name".
	/// </summary>
	public static void ConvertPropertyToAccessors(ref string line, string receiverType, string propertyName, string setterName, string getterName, bool getterIsMethod)
	{
		string getterCall = getterIsMethod ? getterName + "()" : getterName;
		string pattern = "." + propertyName;
		int dotIndex = -1;
		while ((dotIndex = CodeTextSearch.IndexOfCode(line, pattern, dotIndex + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			int nameStart = dotIndex + 1;
			if (!IsMemberAt(line, dotIndex, propertyName) || IsCalled(line, nameStart + propertyName.Length))
				continue;
			if (receiverType != "<any>" && !ReceiverHasType(line, nameStart, receiverType))
				continue;
			RewriteProperty(ref line, nameStart, propertyName, setterName, getterCall);
		}
	}

	/// <summary>
	/// Turns the one-argument static conversion call "conversionCall(x)" into the cast
	/// "(targetType)x" for every such call in the line; with parenthesize the operand is kept in
	/// parentheses: ("c = Convert.ToChar(n + 1);", "Convert.ToChar", "char", true) gives
	/// "c = (char)(n + 1);". Calls with another number of arguments are left alone.
	/// </summary>
	public static void ConvertCallToCast(ref string line, string conversionCall, string targetType, bool parenthesize)
	{
		int index = -1;
		while ((index = CodeTextSearch.IndexOfWholeWord(line, conversionCall, index + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			int open = NextNonBlank(line, index + conversionCall.Length);
			if (open >= line.Length || line[open] != '(')
				continue;
			int close = BracketMatcher.IndexOfMatchingClose(line, open);
			if (close == -1)
				continue;
			string argument = BracketMatcher.Copyright_LorriVik_g306(line, open, close);
			if (CountArguments(argument) != 1)
				continue;
			string operand = parenthesize ? "(" + argument + ")" : argument;
			line = OrdinalText.ReplaceRange(line, index, close + 1 - index, "(" + targetType + ")" + operand);
		}
	}

	/// <summary>
	/// Rewrites every call "staticCall(args)" that has argumentCount arguments. With objectType
	/// the call becomes a member call on a new object built from the arguments:
	/// ("File.Exists(p)", "File.Exists", "isFile()", "java.io.File", 1) gives
	/// "new java.io.File(p).isFile()"; with objectType "" it becomes the call newCall(args):
	/// ("Environment.Exit(1)", "Environment.Exit", "System.exit", "", 1) gives "System.exit(1)".
	/// </summary>
	public static void ConvertStaticMethodCall(ref string line, string staticCall, string newCall, string objectType, int argumentCount)
	{
		int index = -1;
		while ((index = CodeTextSearch.IndexOfWholeWord(line, staticCall, index + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			int open = NextNonBlank(line, index + staticCall.Length);
			if (open >= line.Length || line[open] != '(')
				continue;
			int close = BracketMatcher.IndexOfMatchingClose(line, open);
			if (close == -1)
				continue;
			string arguments = BracketMatcher.Copyright_LorriVik_g306(line, open, close);
			if (CountArguments(arguments) != argumentCount)
				continue;
			string replacement;
			if (objectType.Length > 0)
				replacement = "new " + objectType + "(" + arguments + ")." + newCall;
			else
				replacement = newCall + "(" + arguments + ")";
			line = OrdinalText.ReplaceRange(line, index, close + 1 - index, replacement);
		}
	}

	/// <summary>
	/// Turns the assignment "x.propertyName op value" whose property name is found at or after
	/// index into a call of setterName: with "=" ("sb.Length = 0;", "Length", 3, "0", "=",
	/// "setLength") gives "sb.setLength(0);"; a compound operator reads the old value through the
	/// Java getter (the property name with a lower-case first letter): "sb.Length -= 2;" gives
	/// "sb.setLength(sb.length() - 2);". value and assignmentOperator are the parts found by
	/// Copyright_LorriVik_g1586.TryParseAssignment; nothing changes when the assignment is not found again.
	/// </summary>
	public static void ReplaceSetter(ref string line, string propertyName, int index, string value, string assignmentOperator, string setterName)
	{
		string getterCall = (propertyName.Length > 0 ? char.ToLowerInvariant(propertyName[0]) + propertyName.Substring(1) : "") + "()";
		ReplaceAssignment(ref line, propertyName, index, value, assignmentOperator, setterName, getterCall);
	}

	/// <summary>
	/// Property at nameStart (the index of its name, right after the '.') to getter/setter
	/// calls: an assignment becomes setterName(value) (compound operators read the old value with
	/// getterName()), a read becomes getterName(). ("s.Length", "Length", "setLength", "length", 2)
	/// gives "s.length()". A member followed by '(' is a method and is left alone.
	/// </summary>
	public static void ConvertPropertiesToMethods(ref string line, string propertyName, string setterName, string getterName, int nameStart)
	{
		if (nameStart < 1 || !IsMemberAt(line, nameStart - 1, propertyName) || IsCalled(line, nameStart + propertyName.Length))
			return;
		RewriteProperty(ref line, nameStart, propertyName, setterName, getterName + "()");
	}

	/// <summary>
	/// The property read or assignment at nameStart rewritten with getterCall / setterName. An
	/// assignment is left alone when there is no setter.
	/// </summary>
	private static void RewriteProperty(ref string line, int nameStart, string propertyName, string setterName, string getterCall)
	{
		if (Copyright_LorriVik_g1586.FindAssignment(line, propertyName, nameStart, out int foundAt, out string assignmentOperator, out int valueStart, out int valueEnd) && foundAt == nameStart)
		{
			if (setterName.Length > 0)
				ReplaceAssignment(ref line, propertyName, nameStart, line.Substring(valueStart, valueEnd - valueStart), assignmentOperator, setterName, getterCall);
			return;
		}
		line = OrdinalText.ReplaceRange(line, nameStart, propertyName.Length, getterCall);
	}

	/// <summary>
	/// Replaces "propertyName op value" (found at or after index) by "setterName(newValue)". For a
	/// compound operator newValue is "receiver.getterCall op value", the value in parentheses
	/// unless it is a plain name or number. "??=" has no Java operator and is left alone.
	/// </summary>
	private static void ReplaceAssignment(ref string line, string propertyName, int index, string value, string assignmentOperator, string setterName, string getterCall)
	{
		if (!Copyright_LorriVik_g1586.FindAssignment(line, propertyName, index, out int nameStart, out _, out _, out int valueEnd))
			return;
		string newValue = value.Trim();
		if (assignmentOperator != "=")
		{
			if (assignmentOperator == "??=")
				return;
			string binaryOperator = assignmentOperator.Substring(0, assignmentOperator.Length - 1);
			string receiver = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(line, nameStart);
			string oldValue = receiver.Length > 0 ? receiver + "." + getterCall : getterCall;
			if (!IdentifierReader.IsQualifiedName(newValue) && !IsNumber(newValue))
				newValue = "(" + newValue + ")";
			newValue = oldValue + " " + binaryOperator + " " + newValue;
		}
		line = OrdinalText.ReplaceRange(line, nameStart, valueEnd - nameStart, setterName + "(" + newValue + ")");
	}

	/// <summary>
	/// True when line[dotIndex] is '.' and member follows it, as a whole identifier when member
	/// ends in an identifier character.
	/// </summary>
	private static bool IsMemberAt(string line, int dotIndex, string member)
	{
		if (dotIndex < 0 || dotIndex >= line.Length || line[dotIndex] != '.' || member.Length == 0)
			return false;
		int start = dotIndex + 1;
		if (start + member.Length > line.Length || string.CompareOrdinal(line, start, member, 0, member.Length) != 0)
			return false;
		int end = start + member.Length;
		return end == line.Length || !IdentifierReader.IsIdentifierChar(member[member.Length - 1]) || !IdentifierReader.IsIdentifierChar(line[end]);
	}

	/// <summary>
	/// True when the first non-blank character at or after index is '('.
	/// </summary>
	private static bool IsCalled(string line, int index)
	{
		int next = NextNonBlank(line, index);
		return next < line.Length && line[next] == '(';
	}

	/// <summary>
	/// True when the receiver in front of ".name" at nameStart is the type name itself or an
	/// expression whose resolved type has that name (compared without namespace).
	/// </summary>
	private static bool ReceiverHasType(string line, int nameStart, string typeName)
	{
		string receiver = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(line, nameStart);
		if (receiver.Length == 0)
			return false;
		if (SameTypeName(receiver, typeName))
			return true;
		QualifierType type = Copyright_LorriVik_g1586.ResolveQualifierType(receiver, out _, false);
		return type != null && SameTypeName(type.TypeName, typeName);
	}

	private static bool SameTypeName(string a, string b)
	{
		return a == b || SimpleName(a) == SimpleName(b);
	}

	private static string SimpleName(string name)
	{
		int dot = name.LastIndexOf('.');
		return dot > -1 ? name.Substring(dot + 1) : name;
	}

	private static int NextNonBlank(string line, int index)
	{
		while (index < line.Length && char.IsWhiteSpace(line[index]))
			index++;
		return index;
	}

	/// <summary>
	/// Number of arguments in an argument list text: 0 for "" or blanks, else the top-level
	/// comma-separated items.
	/// </summary>
	private static int CountArguments(string arguments)
	{
		if (arguments.Trim().Length == 0)
			return 0;
		return CodeTextSearch.SplitTopLevel(arguments, ',', false).Count;
	}

	private static bool IsNumber(string text)
	{
		if (text.Length == 0)
			return false;
		foreach (char c in text)
		{
			if (!char.IsDigit(c))
				return false;
		}
		return true;
	}
}
