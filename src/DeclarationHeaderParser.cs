using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Declaration and header parser: reads the parts of one C# declaration line (a member header
/// such as "public static List&lt;T&gt; Find&lt;T&gt;(int id) where T : class", a property, indexer, field
/// or event header, or a type header such as "public sealed class Foo&lt;T&gt; : Base, IBar"):
/// modifiers, declared name, return type, type parameters, parameter list, accessors and base
/// list. The head of a member ends at its parameter list, or for other members at the first
/// top-level '{', "=&gt;", '=' or ';'. Text inside string/char literals and inside attribute or
/// argument brackets is not read as part of the header.
/// </summary>
internal static class DeclarationHeaderParser
{
	/// <summary>
	/// Words that are modifiers or declaration keywords, never a declared name or a type.
	/// </summary>
	private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.Ordinal)
	{
		"public", "private", "protected", "internal", "static", "readonly", "const", "virtual", "override",
		"abstract", "sealed", "extern", "unsafe", "new", "partial", "async", "volatile", "required", "implicit",
		"explicit", "event", "delegate", "ref", "file", "operator", "class", "struct", "interface", "enum", "record"
	};

	private static readonly string[] AccessModifiers = { "public", "private", "protected", "internal" };

	private static readonly string[] TypeKeywords = { "class", "struct", "interface", "enum", "record" };

	/// <summary>
	/// Index of the '(' opening the parameter list of a method, constructor, operator or delegate
	/// header, -1 when there is none (properties, fields, indexers, type headers). A tuple type
	/// such as "(int, int) Get()" is skipped, and a '(' after "=&gt;" or '=' is a body, not a
	/// parameter list.
	/// </summary>
	public static int IndexOfParameterList(string header)
	{
		for (int i = 0; i < header.Length; i++)
		{
			char c = header[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(header, i);
			}
			else if (c == '{' || c == ';' || (c == '=' && !IsInOperatorSymbol(header, i)))
			{
				return -1;
			}
			else if (c == '[' || c == '(')
			{
				if (c == '(' && OpensParameterList(header, i))
					return i;
				int close = BracketMatcher.IndexOfMatchingClose(header, i);
				if (close == -1)
					return -1;
				i = close;
			}
		}
		return -1;
	}

	/// <summary>
	/// True when the header's modifiers include "static" ("static Foo()", "public static int X").
	/// </summary>
	public static bool IsStatic(string header)
	{
		return HasModifier(header, KeywordTexts.Static);
	}

	/// <summary>
	/// True for an indexer header: the declared name is "this" followed by '['
	/// ("public string this[int i]").
	/// </summary>
	public static bool IsIndexer(string header)
	{
		if (!FindDeclaredName(header, out int nameStart, out int nameEnd))
			return false;
		string name = header.Substring(nameStart, nameEnd - nameStart);
		return (name == KeywordTexts.This || name.EndsWith("." + KeywordTexts.This, StringComparison.Ordinal)) && CodeTextSearch.NextNonWhitespaceChar(header, nameEnd) == '[';
	}

	/// <summary>
	/// True for an extension method: the first parameter has the "this" modifier.
	/// </summary>
	public static bool IsExtensionMethod(string header)
	{
		int open = IndexOfParameterList(header);
		if (open == -1)
			return false;
		string parameters = BracketMatcher.GetInnerText(header, open).TrimStart();
		return parameters.Length > KeywordTexts.This.Length && parameters.StartsWith(KeywordTexts.This, StringComparison.Ordinal) && char.IsWhiteSpace(parameters[KeywordTexts.This.Length]);
	}

	/// <summary>
	/// The access modifiers at the start of a declaration ("public", "protected internal"), ""
	/// when it has none; leading attributes are skipped: ("private set;") gives "private",
	/// ("get") gives "".
	/// </summary>
	public static string GetAccessModifiers(string declaration)
	{
		List<int> starts = new List<int>();
		List<string> words = new List<string>();
		int i = 0;
		while (true)
		{
			i = NextNonBlank(declaration, i);
			if (i < declaration.Length && declaration[i] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(declaration, i);
				if (close == -1)
					break;
				i = close + 1;
				continue;
			}
			string word = IdentifierReader.ReadIdentifierAt(declaration, i);
			if (word.Length == 0 || !Keywords.Contains(word) || Array.IndexOf(TypeKeywords, word) > -1)
				break;
			if (Array.IndexOf(AccessModifiers, word) > -1)
			{
				starts.Add(i);
				words.Add(word);
			}
			i += word.Length;
		}
		if (words.Count == 0)
			return "";
		// Adjacent access words are returned as written ("protected internal"); words with other
		// modifiers between them are joined with one blank.
		int first = starts[0];
		int lastEnd = starts[starts.Count - 1] + words[words.Count - 1].Length;
		string span = declaration.Substring(first, lastEnd - first);
		if (span.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length == words.Count)
			return span;
		return string.Join(" ", words);
	}

	/// <summary>
	/// The declared return type of a member header ("List&lt;int&gt;" for "public List&lt;int&gt; Get()",
	/// "int" for "public int Count { get; }"), "" for constructors and type headers. A conversion
	/// operator gives its target type.
	/// </summary>
	public static string GetReturnType(string header)
	{
		if (!FindDeclaredName(header, out int nameStart, out int nameEnd))
			return "";
		string type = GetTrailingTypeName(header.Substring(0, nameStart));
		string name = header.Substring(nameStart, nameEnd - nameStart);
		if (type.Length == 0 && name.StartsWith("operator", StringComparison.Ordinal) && name.Length > "operator".Length && char.IsWhiteSpace(name["operator".Length]))
			return name.Substring("operator".Length).Trim();
		return type;
	}

	/// <summary>
	/// The type written at the end of text: ("public static List&lt;int&gt;[]") gives "List&lt;int&gt;[]",
	/// ("int?") gives "int?". "" when text ends in a modifier or keyword, or in no type.
	/// </summary>
	public static string GetTrailingTypeName(string text)
	{
		string t = text.TrimEnd();
		int end = t.Length;
		int i = end - 1;
		while (i >= 0)
		{
			char c = t[i];
			if (c == ']')
			{
				int open = t.LastIndexOf('[', i);
				if (open == -1)
					return "";
				i = SkipBlanksBackward(t, open - 1);
			}
			else if (c == '?' || c == '*')
			{
				i--;
			}
			else if (c == '>')
			{
				int open = BracketMatcher.Copyright_LorriVik_g311(t, i);
				if (open == -1)
					return "";
				i = SkipBlanksBackward(t, open - 1);
				break;
			}
			else if (c == ')')
			{
				int open = BracketMatcher.Copyright_LorriVik_g311(t, i);
				return open == -1 ? "" : t.Substring(open, end - open);
			}
			else
			{
				break;
			}
		}
		while (i >= 0 && (IdentifierReader.IsIdentifierChar(t[i]) || t[i] == '.' || t[i] == ':'))
			i--;
		int start = i + 1;
		if (start >= end)
			return "";
		string type = t.Substring(start, end - start);
		if (!char.IsLetter(type[0]) && type[0] != '_')
			return "";
		string firstWord = IdentifierReader.ReadIdentifierAt(type, 0);
		return Keywords.Contains(firstWord) && firstWord.Length == TypeLength(type) ? "" : type;
	}

	/// <summary>
	/// True when the accessor braces of a property ("{ get; private set; }", possibly spread over
	/// lines) hold a get accessor (hasGet) and a set or init accessor (hasSet). Words inside
	/// accessor bodies and expression bodies do not count.
	/// </summary>
	public static void GetAccessors(string braceText, out bool hasGet, out bool hasSet)
	{
		hasGet = false;
		hasSet = false;
		int open = CodeTextSearch.IndexOfCode(braceText, '{', 0);
		if (open == -1)
			return;
		int close = BracketMatcher.IndexOfMatchingClose(braceText, open);
		string inner = close == -1 ? braceText.Substring(open + 1) : braceText.Substring(open + 1, close - open - 1);
		int i = 0;
		while (i < inner.Length)
		{
			char c = inner[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(inner, i) + 1;
			}
			else if (c == '{' || c == '(' || c == '[')
			{
				int end = BracketMatcher.IndexOfMatchingClose(inner, i);
				if (end == -1)
					return;
				i = end + 1;
			}
			else if (c == '=' && i + 1 < inner.Length && inner[i + 1] == '>')
			{
				int semicolon = CodeTextSearch.IndexOfCode(inner, ';', i);
				i = semicolon == -1 ? inner.Length : semicolon + 1;
			}
			else if (IdentifierReader.IsIdentifierChar(c) && (i == 0 || !IdentifierReader.IsIdentifierChar(inner[i - 1])))
			{
				string word = IdentifierReader.ReadIdentifierAt(inner, i);
				if (word == KeywordTexts.Get)
					hasGet = true;
				else if (word == KeywordTexts.Set || word == "init")
					hasSet = true;
				i += Math.Max(word.Length, 1);
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Accessors of a property whose braces start on lines[lineIndex] or on the next non-blank
	/// line and may span several lines: firstLine/lastLine are the lines of the opening and the
	/// matching closing brace (-1 when not found); hasGet/hasSet as for GetAccessors.
	/// </summary>
	public static void FindAccessors(List<string> lines, int lineIndex, out bool hasGet, out bool hasSet, out int firstLine, out int lastLine)
	{
		hasGet = false;
		hasSet = false;
		firstLine = -1;
		lastLine = -1;
		if (lines == null || lineIndex < 0)
			return;
		StringBuilder body = new StringBuilder();
		int depth = 0;
		for (int index = lineIndex; index < lines.Count; index++)
		{
			if (AppCore.IsCancelled)
				return;
			string line = lines[index];
			int from = 0;
			if (firstLine == -1)
			{
				int brace = CodeTextSearch.IndexOfCode(line, '{', 0);
				if (brace == -1)
				{
					// Only the declaration line itself or the line right after it may open the
					// accessor braces.
					if (index > lineIndex && line.Trim().Length > 0)
						return;
					continue;
				}
				firstLine = index;
				from = brace;
			}
			for (int i = from; i < line.Length; i++)
			{
				char c = line[i];
				if (c == '"' || c == '\'')
				{
					i = BracketMatcher.LiteralEnd(line, i);
				}
				else if (c == '{')
				{
					depth++;
				}
				else if (c == '}')
				{
					depth--;
					if (depth == 0)
					{
						body.Append(line, from, i + 1 - from);
						lastLine = index;
						GetAccessors(body.ToString(), out hasGet, out hasSet);
						return;
					}
				}
			}
			body.Append(line, from, line.Length - from).Append('\n');
		}
	}

	/// <summary>
	/// The declared name of a header line: the type name of a type header ("enum Color : byte"
	/// gives "Color"), the method name before the parameter list (without type parameters), the
	/// member name of a property, field or event, "this" for an indexer. An explicit interface
	/// name ("IFoo.Bar") gives its last part. "" when none is found.
	/// </summary>
	public static string ElvaLin_g981(string line)
	{
		return ElvaLin_g981(line, out _, out _);
	}

	/// <summary>
	/// The declared name as above; isGeneric and typeParameters ("&lt;T, U&gt;", brackets included)
	/// describe the type parameter list written after the name.
	/// </summary>
	public static string ElvaLin_g981(string line, out bool isGeneric, out string typeParameters)
	{
		isGeneric = false;
		typeParameters = "";
		if (!FindDeclaredName(line, out int nameStart, out int nameEnd))
			return "";
		typeParameters = TypeParametersAfter(line, nameEnd);
		isGeneric = typeParameters.Length > 0;
		string name = line.Substring(nameStart, nameEnd - nameStart);
		int dot = name.LastIndexOf('.');
		return dot > -1 ? name.Substring(dot + 1) : name;
	}

	/// <summary>
	/// The type parameter list ("&lt;T&gt;", brackets included) written after the declared name, ""
	/// when there is none: ("public delegate T Handler&lt;T&gt;(T x);") gives "&lt;T&gt;".
	/// </summary>
	public static string GetTypeParameters(string declaration)
	{
		if (!FindDeclaredName(declaration, out _, out int nameEnd))
			return "";
		return TypeParametersAfter(declaration, nameEnd);
	}

	/// <summary>
	/// Splits one parameter declaration ("ref int x", "params object[] args",
	/// "List&lt;string&gt; names = null", "[Out] int x", "in Point p", an untyped lambda parameter
	/// "x"): name; dataType the type name (with '?' of a nullable value type); typeSuffix its
	/// generic argument list; arrayBrackets the array rank brackets ("[]", "[,]"); modifiers the
	/// attributes and ref/out/params keywords as written; isOptional/defaultValue the default
	/// value; isArgList for "__arglist"; isReadOnly for an "in" or "ref readonly" parameter (the
	/// "in"/"readonly" words are not kept in modifiers; "this" and "scoped" are dropped). A
	/// one-word parameter is a name without a type, which is how an untyped lambda parameter
	/// reads, so isLambda does not change the split.
	/// </summary>
	public static void ParseParameter(string parameter, bool isLambda, out string name, out string typeSuffix, out string dataType, out string arrayBrackets, out string modifiers, out bool isOptional, out string defaultValue, out bool isArgList, out bool isReadOnly)
	{
		name = "";
		typeSuffix = "";
		dataType = "";
		arrayBrackets = "";
		modifiers = "";
		isOptional = false;
		defaultValue = "";
		isArgList = false;
		isReadOnly = false;
		string text = parameter.Trim();
		if (text == "__arglist")
		{
			name = text;
			isArgList = true;
			return;
		}

		int equals = CodeTextSearch.IndexOfCode(text, "=", 0, true);
		if (equals > -1 && !(equals + 1 < text.Length && (text[equals + 1] == '=' || text[equals + 1] == '>')))
		{
			defaultValue = text.Substring(equals + 1).Trim();
			isOptional = defaultValue.Length > 0;
			text = text.Substring(0, equals).TrimEnd();
		}

		// Leading attributes and parameter modifiers.
		List<string> kept = new List<string>();
		int i = 0;
		while (true)
		{
			while (i < text.Length && char.IsWhiteSpace(text[i]))
				i++;
			if (i < text.Length && text[i] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(text, i);
				if (close == -1)
					break;
				kept.Add(text.Substring(i, close + 1 - i));
				i = close + 1;
				continue;
			}
			string word = IdentifierReader.ReadIdentifierAt(text, i);
			if (word == KeywordTexts.Ref || word == KeywordTexts.Out || word == "params")
				kept.Add(word);
			else if (word == "in" || word == KeywordTexts.Copyright_LorriVik_g476)
				isReadOnly = true;
			else if (word != KeywordTexts.This && word != "scoped")
				break;
			i += word.Length;
		}
		modifiers = string.Join(" ", kept);
		string declaration = text.Substring(Math.Min(i, text.Length)).Trim();

		// The name is the last identifier; what stands before it is the type.
		int nameStart = declaration.Length - 1;
		while (nameStart >= 0 && IdentifierReader.IsIdentifierChar(declaration[nameStart]))
			nameStart--;
		nameStart++;
		if (nameStart > 0 && declaration[nameStart - 1] == '@')
			nameStart--;
		name = declaration.Substring(nameStart);
		string type = declaration.Substring(0, nameStart).Trim();
		if (type.Length == 0)
			return;

		int arrayStart = type.Length;
		while (arrayStart > 0 && type[arrayStart - 1] == ']')
		{
			int open = type.LastIndexOf('[', arrayStart - 1);
			if (open == -1)
				break;
			arrayStart = open;
			while (arrayStart > 0 && char.IsWhiteSpace(type[arrayStart - 1]))
				arrayStart--;
		}
		arrayBrackets = RemoveBlanks(type.Substring(arrayStart));
		type = type.Substring(0, arrayStart).TrimEnd();

		int typeArgumentsStart = type.IndexOf('<');
		if (typeArgumentsStart > -1)
		{
			dataType = type.Substring(0, typeArgumentsStart).TrimEnd();
			typeSuffix = type.Substring(typeArgumentsStart);
		}
		else
		{
			dataType = type;
		}
	}

	/// <summary>
	/// Splits a type header "public class Foo&lt;T&gt; : Base&lt;T&gt;, IBar where T : class" into header
	/// (up to and with the type name: "public class Foo"), genericParameters ("&lt;T&gt;"),
	/// baseList ("Base&lt;T&gt;, IBar") and constraints ("where T : class"); each part "" when absent.
	/// Text from a '{' on the same line on is not part of any of them.
	/// </summary>
	public static void SplitTypeHeader(string declaration, out string header, out string genericParameters, out string baseList, out string constraints)
	{
		header = declaration;
		genericParameters = "";
		baseList = "";
		constraints = "";
		int keyword = TypeKeywordIndex(declaration, out string typeKeyword);
		if (keyword == -1 || !FindDeclaredName(declaration, out _, out int nameEnd))
			return;
		header = declaration.Substring(0, nameEnd);
		genericParameters = TypeParametersAfter(declaration, nameEnd);
		int rest = nameEnd;
		if (genericParameters.Length > 0)
			rest = declaration.IndexOf('<', nameEnd) + genericParameters.Length;
		string remainder = declaration.Substring(rest);
		int brace = CodeTextSearch.IndexOfCode(remainder, '{', 0);
		if (brace > -1)
			remainder = remainder.Substring(0, brace);
		remainder = remainder.Trim();
		// A primary constructor parameter list is not a base list.
		if (remainder.StartsWith("(", StringComparison.Ordinal))
		{
			int close = BracketMatcher.IndexOfMatchingClose(remainder, 0);
			remainder = close == -1 ? "" : remainder.Substring(close + 1).Trim();
		}
		int where = CodeTextSearch.IndexOfWholeWord(remainder, "where", 0, true);
		if (where > -1)
		{
			constraints = remainder.Substring(where).Trim();
			remainder = remainder.Substring(0, where).Trim();
		}
		if (remainder.StartsWith(":", StringComparison.Ordinal))
			baseList = remainder.Substring(1).Trim();
	}

	/// <summary>
	/// True when the base type name (with its number of type arguments) is an interface: one
	/// declared in the converted code (SymbolTable), a library type the replacement sets read as
	/// an interface of that arity, or a type known to neither following the .NET rule that
	/// interface names are "I" and a capital letter ("IRepository").
	/// </summary>
	public static bool Copyright_LorriVik_g1006(string name, int arity)
	{
		if (SymbolTable.Instance.IsInterface(name, arity))
			return true;
		if (ReplacementSetManager.Instance.IsKnownTypeName(name))
			return ReplacementSetManager.Instance.MatchesPrimarySets(name, arity) || ReplacementSetManager.Instance.MatchesSecondarySets(name, arity);
		string simpleName = name.Substring(name.LastIndexOf('.') + 1);
		return simpleName.Length > 1 && simpleName[0] == 'I' && char.IsUpper(simpleName[1]);
	}

	/// <summary>
	/// True when name (simple or qualified) is a recorded interface with that number of type
	/// parameters: interfaces is keyed by qualified name, and a key equal to name or ending in
	/// "." + name is looked at.
	/// </summary>
	public static bool IsInterfaceName(string name, int arity, Dictionary<string, List<InterfaceSymbol>> interfaces)
	{
		foreach (KeyValuePair<string, List<InterfaceSymbol>> entry in interfaces)
		{
			if (entry.Key != name && !entry.Key.EndsWith("." + name, StringComparison.Ordinal))
				continue;
			foreach (InterfaceSymbol symbol in entry.Value)
			{
				if (symbol.Arity == arity)
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Trims the end of the header in place.
	/// </summary>
	public static void RightTrim(ref string header)
	{
		header = header.TrimEnd();
	}

	/// <summary>
	/// Removes the "readonly" modifier (and the blanks after it) from the modifiers of a member
	/// header; true when one was removed.
	/// </summary>
	public static bool RemoveReadOnlyModifier(ref string header)
	{
		int limit = FindDeclaredName(header, out int nameStart, out _) ? nameStart : header.Length;
		int index = CodeTextSearch.IndexOfWholeWord(header, KeywordTexts.Copyright_LorriVik_g476, 0, true);
		if (index == -1 || index >= limit)
			return false;
		int end = index + KeywordTexts.Copyright_LorriVik_g476.Length;
		while (end < header.Length && char.IsWhiteSpace(header[end]))
			end++;
		header = OrdinalText.ReplaceRange(header, index, end - index, "");
		return true;
	}

	/// <summary>
	/// Collapses runs of blanks after the indentation into one blank, outside literals.
	/// </summary>
	public static void RemoveDoubleSpaces(ref string header)
	{
		string indentation = CodeTextSearch.GetIndentation(header);
		string body = header.Substring(indentation.Length);
		int index;
		while ((index = CodeTextSearch.IndexOfCode(body, "  ", 0, true)) > -1)
			body = OrdinalText.ReplaceRange(body, index, 2, " ");
		header = indentation + body;
	}

	/// <summary>
	/// The declared name's span in a header (see ElvaLin_g981); an explicit interface name keeps
	/// its qualifier ("IFoo.Bar"), an operator spans from "operator" to its symbol or type.
	/// </summary>
	private static bool FindDeclaredName(string header, out int nameStart, out int nameEnd)
	{
		nameStart = -1;
		nameEnd = -1;
		int keyword = TypeKeywordIndex(header, out string typeKeyword);
		if (keyword > -1)
		{
			int after = keyword + typeKeyword.Length;
			if (typeKeyword == "record")
			{
				string next = IdentifierReader.ReadIdentifierAt(header, after);
				if (next == "struct" || next == "class")
					after = header.IndexOf(next, after, StringComparison.Ordinal) + next.Length;
			}
			int start = NextNonBlank(header, after);
			string typeName = IdentifierReader.ReadIdentifierAt(header, start);
			if (typeName.Length == 0)
				return false;
			nameStart = start;
			nameEnd = start + typeName.Length;
			return true;
		}

		int open = IndexOfParameterList(header);
		int i = SkipBlanksBackward(header, (open > -1 ? open : HeadEnd(header)) - 1);
		if (i < 0)
			return false;
		if (open == -1 && header[i] == ']')
		{
			int bracket = BracketMatcher.Copyright_LorriVik_g311(header, i);
			if (bracket == -1)
				return false;
			i = SkipBlanksBackward(header, bracket - 1);
		}
		else if (open > -1 && header[i] == '>' && !IsInOperatorSymbol(header, i))
		{
			int angle = BracketMatcher.Copyright_LorriVik_g311(header, i);
			if (angle == -1)
				return false;
			i = SkipBlanksBackward(header, angle - 1);
		}
		else if (open > -1 && IsOperatorChar(header[i]))
		{
			int operatorWord = OperatorKeywordBefore(header, i);
			if (operatorWord == -1)
				return false;
			nameStart = operatorWord;
			nameEnd = i + 1;
			return true;
		}
		if (i < 0)
			return false;
		string name = IdentifierReader.ReadQualifiedNameEndingAt(header, i);
		if (name.Length == 0 || Keywords.Contains(name))
			return false;
		nameEnd = i + 1;
		nameStart = nameEnd - name.Length;
		// A conversion operator ("implicit operator int(") is named from "operator" on.
		if (IdentifierReader.ReadWordEndingAt(header, nameStart - 1) == "operator")
			nameStart = header.LastIndexOf("operator", nameStart - 1, StringComparison.Ordinal);
		return true;
	}

	/// <summary>
	/// End of the head of a non-method member: the first '{', ';', '=' or "=&gt;" outside literals
	/// and brackets; the header length when there is none.
	/// </summary>
	private static int HeadEnd(string header)
	{
		for (int i = 0; i < header.Length; i++)
		{
			char c = header[i];
			if (c == '"' || c == '\'')
			{
				i = BracketMatcher.LiteralEnd(header, i);
			}
			else if (c == '{' || c == ';' || (c == '=' && !IsInOperatorSymbol(header, i)))
			{
				return i;
			}
			else if (c == '[' || c == '(')
			{
				int close = BracketMatcher.IndexOfMatchingClose(header, i);
				if (close == -1)
					return header.Length;
				i = close;
			}
		}
		return header.Length;
	}

	/// <summary>
	/// Index of the first type keyword (class, struct, interface, enum, record) that stands in
	/// the head before any parameter list, -1 when the header is not a type header.
	/// </summary>
	private static int TypeKeywordIndex(string header, out string typeKeyword)
	{
		typeKeyword = "";
		int limit = HeadEnd(header);
		int best = -1;
		foreach (string keyword in TypeKeywords)
		{
			int index = -1;
			while ((index = CodeTextSearch.IndexOfWholeWord(header, keyword, index + 1, true)) > -1 && index < limit)
			{
				if (!InsideBrackets(header, index))
					break;
			}
			if (index > -1 && index < limit && (best == -1 || index < best))
			{
				best = index;
				typeKeyword = keyword;
			}
		}
		if (best > -1)
		{
			int open = ParenthesisBefore(header, best);
			if (open > -1)
				return -1;
		}
		return best;
	}

	/// <summary>
	/// Index of a '(' outside literals before index (a parameter list or attribute arguments
	/// come first: the keyword then belongs to them), -1 when none.
	/// </summary>
	private static int ParenthesisBefore(string header, int index)
	{
		int open = CodeTextSearch.IndexOfCode(header, '(', 0);
		while (open > -1 && open < index && InsideBrackets(header, open))
			open = CodeTextSearch.IndexOfCode(header, '(', open + 1);
		return open > -1 && open < index ? open : -1;
	}

	/// <summary>
	/// True when index lies inside a () or [] pair (attribute arguments, a parameter list).
	/// </summary>
	private static bool InsideBrackets(string header, int index)
	{
		return BracketMatcher.IsInsideBrackets(header, index, BracketKind.Round) || BracketMatcher.IsInsideBrackets(header, index, BracketKind.Square);
	}

	/// <summary>
	/// True when the '(' at open starts a parameter list: it follows a name (not a modifier), a
	/// type parameter list, or an operator symbol after "operator".
	/// </summary>
	private static bool OpensParameterList(string header, int open)
	{
		int previous = SkipBlanksBackward(header, open - 1);
		if (previous < 0)
			return false;
		char c = header[previous];
		if (c == '>' && !IsInOperatorSymbol(header, previous))
			return true;
		if (IdentifierReader.IsIdentifierChar(c))
			return !Keywords.Contains(IdentifierReader.ReadWordEndingAt(header, previous));
		return IsOperatorChar(c) && OperatorKeywordBefore(header, previous) > -1;
	}

	/// <summary>
	/// True when the character at index is part of the symbol of an operator declaration
	/// ("operator ==(", "operator &lt;=(").
	/// </summary>
	private static bool IsInOperatorSymbol(string header, int index)
	{
		return OperatorKeywordBefore(header, index) > -1;
	}

	/// <summary>
	/// Start of the word "operator" when only operator characters and blanks stand between it and
	/// index (index included), else -1.
	/// </summary>
	private static int OperatorKeywordBefore(string header, int index)
	{
		int i = index;
		while (i >= 0 && (IsOperatorChar(header[i]) || char.IsWhiteSpace(header[i])))
			i--;
		if (i < 0 || !IdentifierReader.IsIdentifierChar(header[i]) || IdentifierReader.ReadWordEndingAt(header, i) != "operator")
			return -1;
		return i - "operator".Length + 1;
	}

	private static bool IsOperatorChar(char c)
	{
		return "+-*/%&|^!~<>=".IndexOf(c) > -1;
	}

	/// <summary>
	/// True when the header's modifiers (the words before the declared name) include modifier.
	/// </summary>
	private static bool HasModifier(string header, string modifier)
	{
		int limit = FindDeclaredName(header, out int nameStart, out _) ? nameStart : header.Length;
		int index = -1;
		while ((index = CodeTextSearch.IndexOfWholeWord(header, modifier, index + 1, true)) > -1 && index < limit)
		{
			if (!InsideBrackets(header, index))
				return true;
		}
		return false;
	}

	/// <summary>
	/// The "&lt;...&gt;" list that follows nameEnd (blanks allowed), "" when there is none.
	/// </summary>
	private static string TypeParametersAfter(string header, int nameEnd)
	{
		int open = NextNonBlank(header, nameEnd);
		if (open >= header.Length || header[open] != '<')
			return "";
		int close = BracketMatcher.IndexOfMatchingCloseAngle(header, open);
		return close == -1 ? "" : header.Substring(open, close + 1 - open);
	}

	/// <summary>
	/// Length of the leading name of a type text (the part before '&lt;', '[', '?' or '*').
	/// </summary>
	private static int TypeLength(string type)
	{
		int end = type.IndexOfAny(new[] { '<', '[', '?', '*' });
		return end == -1 ? type.Length : end;
	}

	private static string RemoveBlanks(string text)
	{
		StringBuilder result = new StringBuilder(text.Length);
		foreach (char c in text)
		{
			if (!char.IsWhiteSpace(c))
				result.Append(c);
		}
		return result.ToString();
	}

	private static int NextNonBlank(string text, int index)
	{
		while (index < text.Length && char.IsWhiteSpace(text[index]))
			index++;
		return index;
	}

	private static int SkipBlanksBackward(string text, int index)
	{
		while (index >= 0 && char.IsWhiteSpace(text[index]))
			index--;
		return index;
	}
}
