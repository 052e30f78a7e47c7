// Helpers of the replacement rules (CSharpToJavaLogic.MethodReplacementRule) and of the block
// stack (CodeBlock): statement splitting and tests, the qualifier and argument checks of a rule,
// and the rewrites of a library property's uses.
using System.Collections.Generic;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// Statement splitting and tests of the main pass (CodeBlock, MethodReplacementRule). Partial:
/// the assignment parts of this name are in LibraryConversionHelpers.
/// </summary>
static partial class StatementParser
{
	/// <summary>
	/// Splits a statement into its leading word (head), the part right after it (body: the
	/// parenthesized group when '(' follows the head, otherwise the next type or name with its
	/// type arguments and brackets) and the rest (tail), each trimmed: "switch (color)" gives
	/// "switch", "(color)", ""; "new int[] { 1, 2 }" gives "new", "int[]", "{ 1, 2 }"; "values"
	/// gives "values", "", "". False, with all three "", when the statement does not start with
	/// a name. The last two arguments are carried by the callers' shape (both pass false).
	/// </summary>
	public static bool TrySplit(string statement, out string head, out string body, out string tail, bool unusedFlag1, bool unusedFlag2)
	{
		head = "";
		body = "";
		tail = "";
		string text = statement.Trim();
		if (text.Length == 0 || !IdentifierReader.IsIdentifierChar(text[0]) || char.IsDigit(text[0]))
			return false;
		head = IdentifierReader.ReadIdentifierAt(text, 0);
		int i = head.Length;
		while (i < text.Length && char.IsWhiteSpace(text[i]))
			i++;
		int bodyStart = i;
		if (i < text.Length && text[i] == '(')
		{
			int close = BracketMatcher.IndexOfMatchingClose(text, i);
			i = close == -1 ? text.Length : close + 1;
		}
		else
		{
			while (i < text.Length)
			{
				char c = text[i];
				if (IdentifierReader.IsIdentifierChar(c) || c == '.')
				{
					i++;
				}
				else if (c == '<' || c == '[')
				{
					int close = c == '<' ? BracketMatcher.IndexOfMatchingCloseAngle(text, i) : BracketMatcher.Copyright_LorriVik_g326(text, i);
					if (close == -1)
						break;
					i = close + 1;
				}
				else
				{
					break;
				}
			}
		}
		body = text.Substring(bodyStart, i - bodyStart).Trim();
		tail = text.Substring(i).Trim();
		return true;
	}

	/// <summary>
	/// True for a line comment or a block comment ("// ...", "/* ...").
	/// </summary>
	public static bool IsComment(string statement)
	{
		string text = statement.TrimStart();
		return text.StartsWith("//", System.StringComparison.Ordinal) || text.StartsWith("/*", System.StringComparison.Ordinal);
	}

	/// <summary>
	/// True for a statement keyword followed by a parenthesized expression ("switch", "if",
	/// "while", ...).
	/// </summary>
	public static bool IsKeyword(string word) => KeywordTexts.IsControlKeyword(word);

	/// <summary>
	/// True when the qualifier of a use can denote the declaring type of the used member
	/// ("System.Math" for "Math.Abs"): no qualifier (an inherited or imported member), the type
	/// name itself, a qualified name ending in it, or an expression whose type is it.
	/// </summary>
	public static bool MatchesQualifier(string qualifier, string declaringTypeName)
	{
		string text = qualifier.Trim();
		if (text.Length == 0 || SameType(text, declaringTypeName))
			return true;
		QualifierType type = Copyright_LorriVik_g1586.ResolveQualifierType(text, out _, false);
		return type != null && SameType(type.TypeName, declaringTypeName);
	}

	private static bool SameType(string name, string declaringTypeName)
	{
		int angle = name.IndexOf('<');
		string plain = angle > 0 ? name.Substring(0, angle).Trim() : name;
		return plain == declaringTypeName || declaringTypeName.EndsWith("." + plain, System.StringComparison.Ordinal);
	}
}

/// <summary>
/// Calls of an extension method by its static form (MethodReplacementRule).
/// </summary>
internal static class ExtensionCallHelper
{
	/// <summary>
	/// True when the number of arguments fits both forms of an extension method, the static call
	/// with the extended value as first argument and the instance call without it, so that the
	/// arguments cannot be matched to the parameters with certainty.
	/// </summary>
	public static bool IsAmbiguous(List<string> arguments, ArgumentCount count, IReadOnlyList<ParameterSymbol> parameters)
	{
		int given = arguments.Count;
		bool fitsStatic = given >= count.Minimum && given <= count.Maximum;
		bool fitsInstance = given + 1 >= count.Minimum && (count.Maximum == int.MaxValue || given + 1 <= count.Maximum);
		return fitsStatic && fitsInstance;
	}
}

/// <summary>
/// A library property passed as a ref or out argument (MethodReplacementRule).
/// </summary>
internal static class PropertyArgumentTemporaries
{
	extension(TemporaryVariableHelper)
	{
		/// <summary>
		/// When the property use at [start, end) ("p.Count") is a whole "ref"/"out" argument, it is
		/// passed through a temporary as Functions does for a member: "Foo(ref p.Count)" gets
		/// "RefObject&lt;Integer&gt; tempRef_Count = new RefObject&lt;Integer&gt;(p.Count);" before the
		/// statement and "p.Count = tempRef_Count.argValue;" after it (the later property
		/// conversion turns those into the getter and setter), and the argument becomes
		/// "tempRef_Count". A ref argument needs a getter and a setter, an out argument a setter;
		/// otherwise, and for any other use, nothing changes. typeText is the property type
		/// ("int", "List&lt;int&gt;"); start, end and position then point at the temporary.
		/// sourceName is carried by the caller's shape (name is the property name).
		/// </summary>
		public static void WrapPropertyArguments(ref string text, string sourceName, ref int start, ref int position, ref int end, string name, bool hasGetter, bool hasSetter, List<string> addedLines, ref int lineIndex, StringBuilder insertions, string typeText, ConversionContext context)
		{
			if (start < 0 || end > text.Length || start >= end)
				return;
			int keywordEnd = start - 1;
			while (keywordEnd >= 0 && char.IsWhiteSpace(text[keywordEnd]))
				keywordEnd--;
			int keywordStart = keywordEnd;
			while (keywordStart >= 0 && char.IsLetter(text[keywordStart]))
				keywordStart--;
			keywordStart++;
			string keyword = keywordEnd >= keywordStart ? text.Substring(keywordStart, keywordEnd + 1 - keywordStart) : "";
			bool isRef = keyword == KeywordTexts.Ref;
			bool isOut = keyword == KeywordTexts.Out;
			if (!isRef && !isOut)
				return;
			if (!CodeTextSearch.MatchesAt(text, end, ',', true) && !CodeTextSearch.MatchesAt(text, end, ')', true))
				return;
			if ((isRef && !(hasGetter && hasSetter)) || (isOut && !hasSetter))
				return;
			string original = text.Substring(keywordStart, end - keywordStart);
			string argument = text.Substring(start, end - start);
			string argumentType = GenericArgumentText.GetBoxedArguments("<" + typeText + ">");
			string propertyUse = argument;
			bool followingStatementAdded = false;
			Functions.ConvertRefOrOutArgument(ref argument, original, argumentType, ref text, insertions, addedLines, ref lineIndex, isRef, isOut, out bool inserted, ref followingStatementAdded, context);
			if (argument == propertyUse)
				return;
			int found = text.IndexOf(original, keywordStart, System.StringComparison.Ordinal);
			if (found == -1)
				return;
			text = OrdinalText.ReplaceRange(text, found, original.Length, argument);
			start = found;
			end = found + argument.Length;
			position = found;
		}
	}
}

/// <summary>
/// Property uses to accessor calls as the replacement rules name it: the first whole-word use of
/// the property name at or after position (outside literals) goes to PropertyRewriter.
/// </summary>
internal static class PropertyAccessConverter
{
	public static void ConvertAccess(ref string text, string name, string getterName, string setterName, int position)
	{
		int nameIndex = System.Math.Max(position, 0) - 1;
		while ((nameIndex = CodeTextSearch.IndexOfCode(text, name, nameIndex + 1, true)) > -1 && !CodeTextSearch.MatchesAt(text, nameIndex, name, false, true))
		{
		}
		if (nameIndex > -1)
			PropertyRewriter.Rewrite(ref text, name, getterName, setterName, nameIndex);
	}
}

/// <summary>
/// A getter call renamed by a replacement rule (MethodReplacementRule).
/// </summary>
internal static class GetterRenamer
{
	/// <summary>
	/// Renames every call of the getter (getterName followed by '(', outside literals) to
	/// newName: ("s.getLength()", "getLength", "length") gives "s.length()".
	/// </summary>
	public static void Rename(ref string text, string getterName, string newName)
	{
		if (getterName.Length == 0 || newName.Length == 0 || getterName == newName)
			return;
		int index = -1;
		while ((index = CodeTextSearch.IndexOfCode(text, getterName, index + 1, true)) > -1)
		{
			if (CodeTextSearch.MatchesAt(text, index, getterName, false, true) && (index == 0 || !IdentifierReader.IsIdentifierChar(text[index - 1])) && CodeTextSearch.MatchesAt(text, index + getterName.Length, '(', true))
			{
				text = OrdinalText.ReplaceRange(text, index, getterName.Length, newName);
				index += newName.Length - 1;
			}
		}
	}
}
