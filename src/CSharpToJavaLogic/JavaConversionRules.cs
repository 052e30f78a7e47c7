/*
 * Rewrites single lines of C# source, and C++ source where Settings says so, into Java by
 * searching the text and splicing in replacements, and also appends generated Java members to a
 * StringBuilder. Most line rewriters take the line by ref and loop on a search position restarted
 * one character past the last hit, checking AppCore.IsCancelled each pass, so a cancelled run
 * returns a partly rewritten line. Type decisions come from TypeModel, TypeRegistry and EnumModel,
 * and the wrapper-name lookups near the end are shared by the boxing, sizeof and enum code.
 * Unsigned values are either bit-masked or widened, depending on Options.SharedConversionOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CSharpToJavaLogic;

/// <summary>
/// Holds no mutable state of its own; the only fields are constants and readonly lookup tables, so
/// each method works purely on the strings and builders passed in plus the shared models it
/// queries.
/// </summary>
internal static class JavaConversionRules
{
	#region doc comment tags and shifts

	internal const string DocCommentStartTag = "Dorbevo_doc_comment_start";
	internal const string DocCommentBodyTag = "Dorbevo_doc_comment_body";
	internal const string DocCommentEndTag = "Dorbevo_doc_comment_end";
	/// <summary>
	/// Matches the name ConvertCatchClauses gives to the first generated catch variable; later
	/// generated variables in the same range get the running catch count appended, as in e2, e3.
	/// </summary>
	internal const string DefaultExceptionVariableName = "e";

	/// <summary>
	/// Only records a warning through ConversionModel; the name itself is not changed, so renaming
	/// is left to the caller or the user.
	/// </summary>
	public static void WarnIfKeywordName(string name)
	{
		if (Keywords.IsJavaKeyword(name))
		{
			ConversionModel.AddWarningComment(WarningComments.KeywordSoChangeName, name);
		}
	}

	/// <summary>
	/// Java's &gt;&gt; keeps the sign bit while &gt;&gt;&gt; shifts in zeros, so a shift whose left
	/// operand is one of the unsigned types, or C# byte, is turned into &gt;&gt;&gt;. For example,
	/// with x typed as uint, "x &gt;&gt; 2" becomes "x &gt;&gt;&gt; 2"; pos then moves past the
	/// inserted character so the next search starts beyond the new operator.
	/// </summary>
	public static void ConvertUnsignedRightShifts(ref string line)
	{
		int pos = -1;
		while ((pos = StringUtility.FindText(line, ">>", pos + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			// An existing >>> in C# source is stepped over by two characters so its trailing >> is
			// not found again as a separate operator on the next search.
			if (Settings.SourceIsCSharp && StringUtility.StartsWithAt(line, pos, ">>>", false, true))
			{
				pos += 2;
			}
			else if (BracketUtility.IndexOfMatchingOpenAngle(line, pos + 1) <= -1)
			{
				// For C++ sources, finding any of these stream-style patterns anywhere on the line
				// disables the rewrite for every >> on that line.
				if (!Settings.SourceIsCPlusPlus || StringUtility.FindText(line, "cin >>", 0, true) <= -1 && StringUtility.FindText(line, "cout >>", 0, true) <= -1 && StringUtility.FindText(line, "cin>>", 0, true) <= -1 && StringUtility.FindText(line, "cout>>", 0, true) <= -1)
				{
					// The decision rests only on the expression type of the operand just before
					// the operator; any other type, including an unknown one, keeps >> and records
					// a warning instead.
					switch (TypeModel.GetExpressionType(OperandUtility.GetOperandBefore(line, pos, OperandKind.None).Trim()))
					{
						case CommonTypes.Byte:
						case CommonTypes.UnsignedShort:
						case CommonTypes.UnsignedInt:
						case CommonTypes.UnsignedLong:
							line = line.Insert(pos, ">");
							pos += 1;
							ConversionModel.AddWarningComment(WarningComments.RightShiftReplaced);
							continue;
						default:
							ConversionModel.AddWarningComment(WarningComments.RightShiftNotReplaced);
							continue;
					}
				}
			}
		}
	}

	#endregion

	#region generally applicable

	/// <summary>
	/// Mixes C# keyword names with boolean, which is already the Java name; each entry has a
	/// wrapper in GetWrapperClassName, and the unsigned names map to the U-prefixed wrapper names.
	/// </summary>
	private static readonly IReadOnlyList<string> PrimitiveTypeNames = new[] { "int", "uint", "boolean", "double", "long", "ulong", "short", "ushort", "float", "char", "byte", "sbyte" };

	public static bool StartsWithControlStatement(string line)
	{
		// Whitespace is removed first so "if (x)" and "if(x)" compare the same; keywords that take
		// parentheses are therefore matched together with their opening parenthesis.
		string compact = TextUtility.RemoveWhitespace(line);
		// finally is tested only for C# sources; for other sources a line starting with finally
		// returns false.
		if (TextUtility.StartsWithOrdinal(compact, "if(") || TextUtility.StartsWithOrdinal(compact, "for(") || TextUtility.StartsWithOrdinal(compact, "while(") ||
			StringUtility.StartsWithAt(compact, 0, "do", false, true) ||
			StringUtility.StartsWithAt(compact, 0, "else", false, true) ||
			StringUtility.StartsWithAt(compact, 0, "try", false, true) ||
			StringUtility.StartsWithAt(compact, 0, "catch", false, true) ||
			(Settings.SourceIsCSharp && StringUtility.StartsWithAt(compact, 0, "finally", false, true)) ||
			TextUtility.StartsWithOrdinal(compact, "switch(") || TextUtility.StartsWithOrdinal(compact, "synchronized("))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Strips the quotes from a string-literal case label while keeping the indentation. For
	/// example, the line "    case \"Red\":" yields the label "\"Red\"", which becomes Red, and the
	/// line is rebuilt as "    case Red:". Lines without "case", or whose label is not a string
	/// literal, are left unchanged.
	/// </summary>
	public static void ConvertStringCaseLabels(ref string line)
	{
		int casePos = TextUtility.IndexOfOrdinal(line, "case");
		if (casePos == -1)
		{
			return;
		}
		// Everything after the first "case" is taken as the label, with the trailing colon and
		// spaces trimmed before the literal test.
		string label = line.Substring(casePos + "case".Length).Trim().TrimEnd(new[] { ':', ' ' });
		if (OperandUtility.IsStringLiteral(label))
		{
			label = label.Substring(1, label.Length - 2);
			line = StringUtility.LeadingWhitespace(line) + "case " + label + ":";
		}
	}

	/// <summary>
	/// Arrays.asList on a primitive array yields a one-element list holding the array, so the
	/// element type of an array created inline is swapped for its wrapper. For example,
	/// "Arrays.asList(new int[] {1, 2})" becomes "Arrays.asList(new Integer[] {1, 2})". Arguments
	/// not starting with "new ", non-built-in type names, and types with no wrapper are left as
	/// they are.
	/// </summary>
	public static void BoxArraysAsListArguments(ref string line)
	{
		int pos = -1;
		while ((pos = StringUtility.FindText(line, "Arrays.asList(", pos + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			int openParen = line.IndexOf('(', pos);
			int closeParen = BracketUtility.IndexOfMatchingClose(line, openParen);
			// An unmatched parenthesis skips this occurrence, but the loop still goes on to later
			// ones.
			if (closeParen > -1)
			{
				string arguments = BracketUtility.InnerText(line, openParen, closeParen);
				if (arguments.Length > 0 && TextUtility.StartsWithOrdinal(arguments, "new "))
				{
					int typeStart = "new ".Length;
					string typeName = IdentifierUtility.IdentifierAt(arguments.Substring(typeStart), 0);
					if (TypeModel.IsBuiltInTypeName(typeName))
					{
						string wrapperName = GetWrapperClassNameForType(TypeModel.GetTypeFromName(typeName));
						if (wrapperName.Length > 0)
						{
							// Searching from the open parenthesis finds the type name right after
							// "new" rather than an earlier occurrence of the same word on the
							// line.
							int typePos = TextUtility.IndexOfOrdinal(line, typeName, openParen);
							line = TextUtility.ReplaceAt(line, typePos, typeName.Length, wrapperName);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces the inclusive span start..end, which the caller sets to cover the whole sizeof
	/// expression, with a Java size expression. For int the text becomes "(Integer.SIZE /
	/// Byte.SIZE)", which Java evaluates to 32 / 8 = 4; for byte it is the literal 1. Decimal and
	/// types with no wrapper are left unchanged unless the type name is itself a known wrapper
	/// class.
	/// </summary>
	public static void ConvertSizeOf(ref string line, string typeName, CommonTypes type, int start, int end)
	{
		// Decimal is numeric but has no wrapper here, so it is excluded; char is added explicitly
		// because it is not counted as numeric.
		if (TypeModel.IsNumeric(type) && type != CommonTypes.Decimal || type == CommonTypes.Char)
		{
			string wrapperName = GetWrapperClassNameForType(type);
			if (wrapperName.Length > 0)
			{
				// Only CommonTypes.Byte maps to "Byte", and a byte is one byte in size, so no
				// division is emitted.
				if (wrapperName == "Byte")
				{
					line = TextUtility.ReplaceAt(line, start, 1 + end - start, "1");
				}
				else
				{
					line = TextUtility.ReplaceAt(line, start, 1 + end - start, "(" + wrapperName + ".SIZE / Byte.SIZE)");
				}
			}
		}
		else if (JavaLibraryModel.Instance.IsWrapperClass(typeName))
		{
			line = TextUtility.ReplaceAt(line, start, 1 + end - start, "(" + typeName + ".SIZE / Byte.SIZE)");
		}
	}

	#endregion generally applicable

	#region via determined conversion

	/// <summary>
	/// Appends Java members that give an enum the numeric values its source had: an optional SIZE
	/// constant, a value field with a lazily built value-to-constant map and a registering
	/// constructor when explicit values exist, then getValue() and forValue(). Without explicit
	/// values, getValue() returns ordinal() and forValue() indexes values(), so constant order
	/// stands in for the numbers. The synchronizeMappings flag wraps both map registration and
	/// lookup in blocks locked on the enum class.
	/// </summary>
	public static void AppendEnumValueMembers(System.Text.StringBuilder output, string leadingWhitespace, string enumName, string underlyingTypeName, bool hasExplicitValues, bool synchronizeMappings)
	{
		string indent = StringUtility.LeadingWhitespace(leadingWhitespace) + Formatting.Indent;
		// Drops one trailing line break so that, together with the one appended below, the
		// generated members follow the existing text without an extra blank line.
		if (TextUtility.EndsWithOrdinal(output.ToString(), "\r\n"))
		{
			output.Remove(output.Length - 2, 2);
		}
		CommonTypes type;
		// An enum with no declared underlying type is treated as int, matching the C# default.
		if (underlyingTypeName.Length == 0)
		{
			type = CommonTypes.Int;
		}
		else
		{
			type = TypeModel.GetTypeFromName(underlyingTypeName);
		}
		string javaTypeName = TypeModel.GetJavaTypeName(type);
		string wrapperName = GetWrapperClassNameForType(type);
		string valueFieldName;
		// Unsigned and sbyte underlying types get the field name of their signed counterpart;
		// other types use the Java type name plus "Value", so an int-backed enum gets the field
		// intValue if GetJavaTypeName returns "int".
		switch (type)
		{
			case CommonTypes.UnsignedInt:
				valueFieldName = "intValue";
				break;
			case CommonTypes.UnsignedLong:
				valueFieldName = "longValue";
				break;
			case CommonTypes.UnsignedShort:
				valueFieldName = "shortValue";
				break;
			case CommonTypes.SByte:
				valueFieldName = "byteValue";
				break;
			default:
				valueFieldName = javaTypeName + "Value";
				break;
		}
		output.Append("\r\n");
		// SIZE is exposed so converted sizeof(EnumName) expressions can read it like the wrapper
		// classes' SIZE.
		if (Settings.SourceIsCSharp || Settings.SourceIsCPlusPlus)
		{
			output.Append("\r\n" + indent + "public static final int SIZE = java.lang." + wrapperName + ".SIZE;\r\n");
		}
		if (hasExplicitValues)
		{
			output.Append("\r\n" + indent + "private " + javaTypeName + " " + valueFieldName + ";");
			output.Append("\r\n" + indent + "private static java.util.HashMap<" + wrapperName + ", " + enumName + "> mappings;");

			// The emitted getter uses double-checked creation under a lock on the enum class, so
			// the map exists before the first constructor registers its constant.
			output.Append("\r\n" + indent + "private static java.util.HashMap<" + wrapperName + ", " + enumName + "> getMappings()");
			output.Append("\r\n" + indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + "if (mappings == null)");
			output.Append("\r\n" + indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "synchronized (" + enumName + ".class)");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "if (mappings == null)");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "mappings = new java.util.HashMap<" + wrapperName + ", " + enumName + ">();");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + Formatting.Indent + "return mappings;");
			output.Append("\r\n" + indent + "}");
			output.Append("\r\n");

			output.Append("\r\n" + indent + "private " + enumName + "(" + javaTypeName + " value)");
			output.Append("\r\n" + indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + valueFieldName + " = value;");
			// With synchronizeMappings each put also runs under the class lock, matching the
			// locked lookup emitted for forValue below.
			if (synchronizeMappings)
			{
				output.Append("\r\n" + indent + Formatting.Indent + "synchronized (" + enumName + ".class)");
				output.Append("\r\n" + indent + Formatting.Indent + "{");
				output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "getMappings().put(value, this);");
				output.Append("\r\n" + indent + Formatting.Indent + "}");
			}
			else
			{
				output.Append("\r\n" + indent + Formatting.Indent + "getMappings().put(value, this);");
			}
			output.Append("\r\n" + indent + "}");
			output.Append("\r\n");
		}
		output.Append("\r\n" + indent + "public " + javaTypeName + " getValue()");
		output.Append("\r\n" + indent + "{");
		if (hasExplicitValues)
		{
			output.Append("\r\n" + indent + Formatting.Indent + "return " + valueFieldName + ";");
		}
		else
		{
			output.Append("\r\n" + indent + Formatting.Indent + "return this.ordinal();");
		}
		output.Append("\r\n" + indent + "}");
		output.Append("\r\n");

		output.Append("\r\n" + indent + "public static " + enumName + " forValue(" + javaTypeName + " value)");
		output.Append("\r\n" + indent + "{");
		// The locked variant emits its own closing brace and returns early, skipping the plain
		// return statements appended after this block; a value with no mapping produces a
		// constructor call instead of null.
		if (synchronizeMappings)
		{
			output.Append("\r\n" + indent + Formatting.Indent + "synchronized (" + enumName + ".class)");
			output.Append("\r\n" + indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + enumName + " enumObj = getMappings().get(value);");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "if (enumObj == null)");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "return new " + enumName + "(value);");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "else");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + Formatting.Indent + "return enumObj;");
			output.Append("\r\n" + indent + Formatting.Indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + Formatting.Indent + "}");
			output.Append("\r\n" + indent + "}");
			return;
		}
		// Without explicit values, a value outside 0..count-1 makes the emitted values()[value]
		// throw at run time.
		if (hasExplicitValues)
		{
			output.Append("\r\n" + indent + Formatting.Indent + "return getMappings().get(value);");
		}
		else
		{
			output.Append("\r\n" + indent + Formatting.Indent + "return values()[value];");
		}
		output.Append("\r\n" + indent + "}");
	}

	/// <summary>
	/// Walks the lines strictly between startIndex and endIndex, editing the list in place: a
	/// catch-all becomes catch (java.lang.Exception e), a type-only catch gets a generated
	/// variable, and a bare "throw;" gets the variable of the innermost open catch. For example,
	/// "catch (IOException)" then "catch" in one range become "catch (IOException e)" and "catch
	/// (java.lang.Exception e2)", because one counter numbers both kinds. Nothing happens when
	/// endIndex is -1.
	/// </summary>
	public static void ConvertCatchClauses(ref string line, System.Collections.Generic.List<string> lines, int startIndex, int endIndex)
	{
		if (endIndex > -1)
		{
			System.Collections.Generic.Stack<CatchBlock> catchBlocks = new();
			int catchCount = 0;
			for (int index = startIndex + 1; index < endIndex; index++)
			{
				string trimmedLine = lines[index].Trim();
				// Whole-line comments are skipped; for other lines the trailing comment is split
				// off first and appended again after any rewrite, so it survives the line being
				// rebuilt.
				if (!StringUtility.StartsWithAt(trimmedLine, 0, CommentUtility.LineCommentStart, true, true))
				{
					CommentUtility.SplitTrailingComment(ref trimmedLine, out string trailingComment);
					// Brace-only lines are consumed here to keep each open catch's depth; a line
					// starting with } counts as a brace line, so the rest of such a line is not
					// examined.
					CatchBlock.TrackBraces(trimmedLine, catchBlocks, out bool isBrace);
					if (!isBrace)
					{
						bool isCatchAll = false;
						if (Settings.SourceIsCSharp)
						{
							// In C# a catch-all is the bare word catch; in C++ it is catch(...),
							// compared with whitespace removed.
							isCatchAll = trimmedLine == "catch";
						}
						else if (Settings.SourceIsCPlusPlus)
						{
							isCatchAll = TextUtility.RemoveWhitespace(trimmedLine) == "catch(...)";
						}
						string variableName;
						if (isCatchAll)
						{
							// Numbering gives the first generated variable e and the next ones e2,
							// e3 and so on, keeping nested or sibling catches from clashing.
							catchCount++;
							if (catchCount == 1)
							{
								variableName = "e";
							}
							else
							{
								variableName = "e" + catchCount;
							}
							catchBlocks.Push(new CatchBlock("java.lang.Exception", variableName));
							lines[index] = StringUtility.LeadingWhitespace(lines[index]) + "catch (java.lang.Exception " + variableName + ")";
							if (trailingComment.Length > 0)
							{
								lines[index] = lines[index] + " " + CommentUtility.LineCommentPrefix + trailingComment;
							}
						}
						else
						{
							if (Settings.SourceIsCSharp || Settings.SourceIsCPlusPlus)
							{
								if (StringUtility.StartsWithAt(trimmedLine, 0, "catch", false, true))
								{
									// A catch header that does not end with its closing
									// parenthesis, such as one with the opening brace on the same
									// line, is skipped and never pushed, so a later throw; cannot
									// see it.
									if (!trimmedLine.EndsWith(')'))
									{
										continue;
									}
									int openParen = BracketUtility.IndexOfMatchingOpen(trimmedLine, trimmedLine.Length - 1);
									if (openParen <= -1)
									{
										continue;
									}
									string declaration = BracketUtility.InnerText(trimmedLine, openParen, trimmedLine.Length - 1);
									string exceptionVariable;
									string exceptionType;
									// With a space in the declaration, as in "IOException ex", the
									// last word is the variable and the first identifier the type,
									// and the line is kept as written.
									if (declaration.Contains(' '))
									{
										exceptionVariable = IdentifierUtility.WordAtIndex(declaration, -1);
										exceptionType = IdentifierUtility.IdentifierAt(declaration, 0);
									}
									else
									{
										exceptionVariable = "e";
										exceptionType = declaration;
										catchCount++;
										if (catchCount > 1)
										{
											exceptionVariable += catchCount;
										}
										lines[index] = StringUtility.LeadingWhitespace(lines[index]) + "catch (" + exceptionType + " " + exceptionVariable + ")";
										if (trailingComment.Length > 0)
										{
											lines[index] = lines[index] + " " + CommentUtility.LineCommentPrefix + trailingComment;
										}
									}
									// Pushed before its opening brace arrives; TrackBraces raises
									// the depth to 1 on that brace and pops the block when the
									// matching closing brace comes back at depth 1.
									catchBlocks.Push(new CatchBlock(exceptionType, exceptionVariable));
									continue;
								}
							}
							// A rethrow inside a catch takes the innermost variable, so "throw;"
							// becomes "throw e;"; outside any tracked catch the line is left
							// unchanged.
							if (trimmedLine == "throw;" && catchBlocks.Count > 0)
							{
								string rethrownVariable = catchBlocks.Peek().VariableName;
								lines[index] = lines[index].TrimEnd().TrimEnd(';') + " " + rethrownVariable + ";";
								if (trailingComment.Length > 0)
								{
									lines[index] = lines[index] + " " + CommentUtility.LineCommentPrefix + trailingComment;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns the length argument of a C#-style Substring(start, length) into the end index Java's
	/// substring(begin, end) needs. Examples: start "0" returns the length unchanged; start "2" and
	/// length "3" return "5"; start "i" and length "n - i" return "n"; start "i" and length "3"
	/// return "i + 3". When start contains a parenthesis after outer ones are stripped, null is
	/// returned and needsHelper is set.
	/// </summary>
	public static string ComputeSubstringEnd(string startIndex, string length, out bool needsHelper)
	{
		needsHelper = false;
		if (startIndex == "0")
		{
			return length;
		}
		if (NumberUtility.TryGetLiteralType(startIndex, out CommonTypes startType) && startType == CommonTypes.Int)
		{
			if (NumberUtility.TryGetLiteralType(length, out CommonTypes lengthType) && lengthType == CommonTypes.Int)
			{
				return (NumberUtility.ParseInt(startIndex) + NumberUtility.ParseInt(length)).ToString();
			}
		}
		// Normalizes "n -i" style spacing, and the next line collapses the double space left when
		// the source was "n  -i" style, so both spellings reach the " - start" test below as "n -
		// i".
		length = StringUtility.ReplaceAllText(length, "-" + startIndex, " - " + startIndex, false, true);
		length = StringUtility.ReplaceAllText(length, "  - " + startIndex, " - " + startIndex, false, true);
		if (StringUtility.FindText(length, " - " + startIndex, 0, true) > -1)
		{
			// start + (x - start) equals x, so removing the subtraction gives the end index
			// without repeating start.
			length = StringUtility.ReplaceAllText(length, " - " + startIndex, "", false, true);
			return length;
		}
		// The fallback "start + length" writes start a second time in the rewritten call, so only
		// a start with no parenthesis, and thus no call or grouping, is accepted here.
		if (StringUtility.FindText(OperandUtility.StripOuterParentheses(startIndex), '(', 0) == -1)
		{
			return startIndex + " + " + length;
		}
		needsHelper = true;
		return null;
	}

	/// <summary>
	/// Converts two-argument .substring(start, length) calls, as produced from C# Substring, into
	/// Java's begin/end form using ComputeSubstringEnd. For example, "s.substring(2, 3)" becomes
	/// "s.substring(2, 5)", while "s.substring(f(x), 3)" becomes a call to the string helper class
	/// with the target passed first, and that helper is marked as used. One-argument calls are left
	/// alone since both languages read them the same way.
	/// </summary>
	public static void ConvertSubstringCalls(ref string line)
	{
		// For C++ sources, lines that begin with this exact return statement are left untouched.
		if (Settings.SourceIsCPlusPlus && StringUtility.StartsWithAt(line, 0, "return activestring.substring", true, true))
		{
			return;
		}
		int pos = -1;
		while ((pos = StringUtility.FindText(line, ".substring(", pos + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			int openParen = line.IndexOf('(', pos);
			int closeParen = BracketUtility.IndexOfMatchingClose(line, openParen);
			// An unmatched parenthesis ends processing of the whole line, not just this
			// occurrence.
			if (closeParen == -1)
			{
				return;
			}
			string arguments = BracketUtility.InnerText(line, openParen, closeParen);
			if (arguments.Length > 0)
			{
				// Splitting only at top-level commas keeps commas inside nested calls, such as
				// f(a, b), within one argument.
				System.Collections.Generic.List<string> argumentList = StringUtility.SplitOutsideBrackets(arguments, ',', false);
				if (argumentList.Count == 2)
				{
					string startIndex = argumentList[0].Trim();
					string length = argumentList[1].Trim();
					string endIndex;
					bool needsHelper;
					endIndex = ComputeSubstringEnd(startIndex, length, out needsHelper);
					if (needsHelper)
					{
						string target = OperandUtility.GetOperandBefore(line, pos, OperandKind.None);
						// The target is found as the last occurrence of its text before the call,
						// and the replacement spans from there through the closing parenthesis.
						int targetStart = TextUtility.LastIndexOfOrdinal(line, target, pos);
						line = TextUtility.ReplaceAt(line, targetStart, 1 + closeParen - targetStart, DotNetToJavaHelperClasses.StringHelperClassNamePackageQualified + ".substring(" + target + ", " + arguments + ")");
						HelperClassUsage.MarkUsed(HelperClassKind.StringHelper);
					}
					else
					{
						line = TextUtility.ReplaceAt(line, openParen + 1, closeParen - openParen - 1, startIndex + ", " + endIndex);
					}
				}
			}
		}
	}

	/// <summary>
	/// Java type arguments cannot be primitives, so primitive names that sit directly inside angle
	/// brackets are replaced by their wrapper names. For example, "Dictionary&lt;int, long&gt;"
	/// becomes "Dictionary&lt;Integer, Long&gt;", and "List&lt;uint&gt;" becomes
	/// "List&lt;UInteger&gt;". A type is treated as a type argument only when the nearest non-space
	/// characters around it are &lt; and , or &gt;, or , and &gt;, or two commas inside an
	/// angle-bracket group.
	/// </summary>
	public static void BoxPrimitiveTypeArguments(ref string line)
	{
		// Lines without any < cannot hold a type argument and are skipped before scanning.
		if (line.IndexOf('<') > -1)
		{
			foreach (string typeName in PrimitiveTypeNames)
			{
				int pos = -1;
				while ((pos = StringUtility.FindWord(line, typeName, pos + 1, true)) > -1)
				{
					if (AppCore.IsCancelled) { return; }

					bool isTypeArgument = false;
					char charBefore = (pos > 0) ? StringUtility.LastNonSpaceCharFrom(line, pos - 1) : '\0';
					char charAfter = pos + typeName.Length < line.Length ? StringUtility.FirstNonSpaceCharFrom(line, pos + typeName.Length) : '\0';
					if (charBefore == '<' && (charAfter == ',' || charAfter == '>'))
					{
						isTypeArgument = true;
					}
					else if (charBefore == ',' && charAfter == '>')
					{
						isTypeArgument = true;
					}
					else if (charBefore == ',' && charAfter == ',' && BracketUtility.IsWithin(line, pos, BracketKind.Angle))
					{
						isTypeArgument = true;
					}

					if (isTypeArgument)
					{
						string wrapperName = GetWrapperClassName(typeName);
						if (wrapperName.Length > 0)
						{
							line = TextUtility.ReplaceAt(line, pos, typeName.Length, wrapperName);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Java does not allow sizes in an array creation that has an initializer, so the bracket group
	/// right before a { is reduced to its brackets and commas. For example, "new int[3] {1, 2, 3}"
	/// becomes "new int[] {1, 2, 3}" and "new int[2, 3] {…}" becomes "new int[,] {…}". Only the
	/// last bracket group before the brace is reduced.
	/// </summary>
	public static void NormalizeArrayInitializerDimensions(ref string line)
	{
		int bracePos = -1;
		// The loop condition also stops the scan at the first { that does not follow ], so later
		// braces on the line are not examined.
		while ((bracePos = StringUtility.FindText(line, "{", bracePos + 1, true)) > -1 && StringUtility.LastNonSpaceCharFrom(line, bracePos - 1) == ']')
		{
			if (AppCore.IsCancelled) { return; }

			int closeBracket = line.LastIndexOf(']', bracePos);
			int openBracket = BracketUtility.IndexOfMatchingOpenSquare(line, closeBracket);
			if (openBracket > -1)
			{
				string dimensions = StringUtility.KeepOnlyChars(line.Substring(openBracket, 1 + closeBracket - openBracket), "[]");
				line = TextUtility.ReplaceAt(line, openBracket, 1 + closeBracket - openBracket, dimensions);
			}
		}
	}

	public static bool IsPreprocessorDirective(string line)
	{
		return line.StartsWith('#') && (TextUtility.StartsWithOrdinal(line, "#if") || TextUtility.StartsWithOrdinal(line, "#else") || TextUtility.StartsWithOrdinal(line, "#elif") || TextUtility.StartsWithOrdinal(line, "#endif") || TextUtility.StartsWithOrdinal(line, "#define") || TextUtility.StartsWithOrdinal(line, "#undefine"));
	}

	/// <summary>
	/// First maps a primitive keyword used as a receiver to its wrapper class, then maps .NET
	/// member names on the wrappers to Java members. The order matters: "int.MaxValue" becomes
	/// "Integer.MaxValue" in the first group and "Integer.MAX_VALUE" in the second. Lines without a
	/// dot are returned untouched.
	/// </summary>
	public static void ConvertPrimitiveTypeMembers(ref string line)
	{
		if (line.IndexOf('.') == -1)
		{
			return;
		}
		line = StringUtility.ReplaceWholeWords(line, "boolean.", "Boolean.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "short.", "Short.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "ushort.", "UShort.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "int.", "Integer.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "uint.", "UInteger.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "long.", "Long.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "ulong.", "ULong.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "double.", "Double.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "float.", "Float.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "char.", "Character.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "byte.", "Byte.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "sbyte.", "SByte.", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Byte.MaxValue", "Byte.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "SByte.MaxValue", "SByte.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Character.MaxValue", "Character.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.MaxValue", "Double.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.MaxValue", "Float.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Integer.MaxValue", "Integer.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UInteger.MaxValue", "UInteger.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Long.MaxValue", "Long.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "ULong.MaxValue", "ULong.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Short.MaxValue", "Short.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UShort.MaxValue", "UShort.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Byte.MinValue", "Byte.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "SByte.MinValue", "SByte.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Character.MinValue", "Character.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Integer.MinValue", "Integer.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UInteger.MinValue", "UInteger.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Long.MinValue", "Long.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "ULong.MinValue", "ULong.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Short.MinValue", "Short.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UShort.MinValue", "UShort.MIN_VALUE", true, true);
		// Java's MIN_VALUE for floating types is the smallest positive value, so the .NET
		// most-negative value becomes the negated MAX_VALUE, and Epsilon, the smallest positive
		// value, maps to MIN_VALUE.
		line = StringUtility.ReplaceWholeWords(line, "Double.MinValue", "-Double.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.MinValue", "-Float.MAX_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.Epsilon", "Double.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.Epsilon", "Float.MIN_VALUE", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.PositiveInfinity", "Double.POSITIVE_INFINITY", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.PositiveInfinity", "Float.POSITIVE_INFINITY", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.NegativeInfinity", "Double.NEGATIVE_INFINITY", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.NegativeInfinity", "Float.NEGATIVE_INFINITY", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.IsInfinity", "Double.isInfinite", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.IsInfinity", "Float.isInfinite", true, true);
		// Java has only isInfinite, so the signed infinity checks lose the sign and return true
		// for either infinity.
		line = StringUtility.ReplaceWholeWords(line, "Double.IsPositiveInfinity", "Double.isInfinite", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.IsPositiveInfinity", "Float.isInfinite", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.IsNegativeInfinity", "Double.isInfinite", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.IsNegativeInfinity", "Float.isInfinite", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Double.IsNaN", "Double.isNaN", true, true);
		line = StringUtility.ReplaceWholeWords(line, "Float.IsNaN", "Float.isNaN", true, true);
	}

	/// <summary>
	/// Maps the unsigned parse calls produced for unsigned types onto the signed Java parse methods
	/// of the same bit width, for example "UInteger.parseUInt" to "Integer.parseInt".
	/// </summary>
	public static void ConvertUnsignedParseCalls(ref string line)
	{
		line = StringUtility.ReplaceWholeWords(line, "SByte.parseSByte", "Byte.parseByte", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UShort.parseUShort", "Short.parseShort", true, true);
		line = StringUtility.ReplaceWholeWords(line, "UInteger.parseUInt", "Integer.parseInt", true, true);
		line = StringUtility.ReplaceWholeWords(line, "ULong.parseULong", "Long.parseLong", true, true);
	}

	/// <summary>
	/// Rewrites every unsigned type name and its wrapper name to the signed Java type of the same
	/// width. Parse calls go first, so "UInteger.parseUInt" becomes "Integer.parseInt" rather than
	/// "Integer.parseUInt" once UInteger is renamed. The C++ and other branches apply the same
	/// pairs in different orders.
	/// </summary>
	public static void ReplaceUnsignedTypes(ref string line)
	{
		ConvertUnsignedParseCalls(ref line);
		if (Settings.SourceIsCPlusPlus)
		{
			// Dotted forms go before bare keywords so "uint.Parse" becomes "Integer.Parse" rather
			// than "int.Parse".
			line = StringUtility.ReplaceWholeWords(line, "sbyte.", "Byte.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "uint.", "Integer.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ulong.", "Long.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ushort.", "Short.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "sbyte", "byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "uint", "int", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ulong", "long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ushort", "short", true, true);
			line = StringUtility.ReplaceWholeWords(line, "SByte", "Byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.SByte", "java.lang.Byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "UInteger", "Integer", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.UInteger", "java.lang.Integer", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ULong", "Long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.ULong", "java.lang.Long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "UShort", "Short", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.UShort", "java.lang.Short", true, true);
		}
		else
		{
			line = StringUtility.ReplaceWholeWords(line, "sbyte.", "Byte.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "sbyte", "byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "SByte", "Byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.SByte", "java.lang.Byte", true, true);
			line = StringUtility.ReplaceWholeWords(line, "uint.", "Integer.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "uint", "int", true, true);
			line = StringUtility.ReplaceWholeWords(line, "UInteger", "Integer", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.UInteger", "java.lang.Integer", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ulong.", "Long.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ulong", "long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ULong", "Long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.ULong", "java.lang.Long", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ushort.", "Short.", true, true);
			line = StringUtility.ReplaceWholeWords(line, "ushort", "short", true, true);
			line = StringUtility.ReplaceWholeWords(line, "UShort", "Short", true, true);
			line = StringUtility.ReplaceWholeWords(line, "java.lang.UShort", "java.lang.Short", true, true);
		}
	}

	#endregion via determined conversion

	#region specific methods

	/// <summary>
	/// Maps the cast spellings handled by ConvertUnsignedCasts to their unsigned kind; C# byte is
	/// unsigned, so "(byte)" is listed, and there is no ulong entry, so ulong casts are not
	/// rewritten there.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, UnsignedKind> UnsignedCasts = new()
		{
			{"(byte)", UnsignedKind.UnsignedByte },
			{"(ushort)", UnsignedKind.UnsignedShort },
			{"(uint)", UnsignedKind.UnsignedInt },
			{"(System.Byte)", UnsignedKind.UnsignedByte },
			{"(System.UInt16)", UnsignedKind.UnsignedShort },
			{"(System.UInt32)", UnsignedKind.UnsignedInt }
		};

	/// <summary>
	/// byte maps to UnsignedByte because it is unsigned in C#; sbyte and all signed types return
	/// false with NotApplicable.
	/// </summary>
	public static bool TryGetUnsignedKind(CommonTypes type, out UnsignedKind kind)
	{
		switch (type)
		{
			case CommonTypes.UnsignedInt:
				kind = UnsignedKind.UnsignedInt;
				return true;
			case CommonTypes.UnsignedLong:
				kind = UnsignedKind.UnsignedLong;
				return true;
			case CommonTypes.UnsignedShort:
				kind = UnsignedKind.UnsignedShort;
				return true;
			case CommonTypes.Byte:
				kind = UnsignedKind.UnsignedByte;
				return true;
			default:
				kind = UnsignedKind.NotApplicable;
				return false;
		}
	}

	/// <summary>
	/// Values above the signed maximum of the same width would be out of range as Java literals, so
	/// they get a narrowing cast and true is returned. Examples: byte 200 becomes "(byte)200",
	/// ushort 40000 becomes "(short)40000", uint 3000000000 becomes "(int)3000000000L", and ulong
	/// 18446744073709551615 becomes "(long)0xFFFFFFFFFFFFFFFFL". Values within range, and literals
	/// that are not integer literals, return false and are left unchanged.
	/// </summary>
	public static bool CastLargeUnsignedLiteral(ref string literal, UnsignedKind kind)
	{
		if (NumberUtility.IsIntegerLiteral(literal))
		{
			switch (kind)
			{
				case UnsignedKind.UnsignedByte:
					if (byte.TryParse(literal, out byte byteValue))
					{
						if (byteValue > sbyte.MaxValue)
						{
							literal = "(byte)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (TextUtility.StartsWithOrdinal(literal, "0x") || TextUtility.StartsWithOrdinal(literal, "0X"))
						{
							if (byte.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out byteValue) && byteValue > sbyte.MaxValue)
							{
								literal = "(byte)" + literal;
								return true;
							}
						}
					}
					break;
				case UnsignedKind.UnsignedShort:
					if (ushort.TryParse(literal, out ushort shortValue))
					{
						if (shortValue > short.MaxValue)
						{
							literal = "(short)" + literal;
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (TextUtility.StartsWithOrdinal(literal, "0x") || TextUtility.StartsWithOrdinal(literal, "0X"))
						{
							if (ushort.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out shortValue) && shortValue > short.MaxValue)
							{
								literal = "(short)" + literal;
								return true;
							}
						}
					}
					break;
				case UnsignedKind.UnsignedInt:
					if (uint.TryParse(literal, out uint intValue))
					{
						if (intValue > int.MaxValue)
						{
							// The L suffix makes the decimal value a legal long literal before the
							// cast narrows it to int.
							literal = "(int)" + literal + "L";
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (TextUtility.StartsWithOrdinal(literal, "0x") || TextUtility.StartsWithOrdinal(literal, "0X"))
						{
							if (uint.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out intValue) && intValue > int.MaxValue)
							{
								literal = "(int)" + literal;
								return true;
							}
						}
					}
					break;
				case UnsignedKind.UnsignedLong:
					if (ulong.TryParse(literal, out ulong longValue))
					{
						if (longValue > long.MaxValue)
						{
							// No decimal Java literal can hold this value, so it is re-emitted in
							// hex; for example 18446744073709551615 becomes 0xFFFFFFFFFFFFFFFFL.
							literal = "(long)0x" + longValue.ToString("X") + "L";
							return true;
						}
					}
					else if (literal.Length > 2)
					{
						if (TextUtility.StartsWithOrdinal(literal, "0x") || TextUtility.StartsWithOrdinal(literal, "0X"))
						{
							if (ulong.TryParse(literal.Substring(2), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out longValue) && longValue > long.MaxValue)
							{
								literal = "(long)" + literal + "L";
								return true;
							}
						}
					}
					break;
			}
		}
		return false;
	}

	/// <summary>
	/// Wraps the operand at start..end in "(operand &amp; mask)" so a signed Java value reads as
	/// the unsigned source value, then moves start and end to cover the operand inside the new
	/// text. Wrapping is skipped for assignment targets, ulong, a line-start position, operands
	/// already followed by &amp;, a return of just the operand, declarations and out/ref wrapper
	/// arguments, call arguments, and targets of the same unsigned type. A byte stored into a short
	/// or ushort target becomes "(short)(b &amp; 0xFF)".
	/// </summary>
	public static void MaskUnsignedOperand(ref string line, UnsignedKind kind, string operand, ref int start, ref int end)
	{
		// An operand followed by an assignment or increment operator, or preceded only by a prefix
		// ++ or --, is being written; Java rejects a masked expression such as "(b & 0xFF) = 1" on
		// the left of an assignment.
		bool isAssignmentTarget = false;
		if (end < line.Length)
		{
			char nextChar = StringUtility.FirstNonSpaceCharFrom(line, end);
			if (nextChar == '=')
			{
				int equalsPos = line.IndexOf('=', end);
				// A single = is assignment, while == is a comparison and still counts as a read.
				if (equalsPos + 1 == line.Length || line[equalsPos + 1] != '=')
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '+')
			{
				if (StringUtility.StartsWithAt(line, end, "++", true, true) || StringUtility.StartsWithAt(line, end, "+=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '-')
			{
				if (StringUtility.StartsWithAt(line, end, "--", true, true) || StringUtility.StartsWithAt(line, end, "-=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '*')
			{
				if (StringUtility.StartsWithAt(line, end, "*=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '/')
			{
				if (StringUtility.StartsWithAt(line, end, "/=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '|')
			{
				if (StringUtility.StartsWithAt(line, end, "|=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '&')
			{
				if (StringUtility.StartsWithAt(line, end, "&=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '%')
			{
				if (StringUtility.StartsWithAt(line, end, "%=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '<')
			{
				if (StringUtility.StartsWithAt(line, end, "<<=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (nextChar == '>')
			{
				if (StringUtility.StartsWithAt(line, end, ">>=", true, true))
				{
					isAssignmentTarget = true;
				}
			}
			else if (line.Substring(0, start).Trim() == "--" || line.Substring(0, start).Trim() == "++")
			{
				isAssignmentTarget = true;
			}
		}

		// The mask option must be on, ulong has no mask, and start > 0 excludes an operand at the
		// very start of the line.
		if (Options.SharedConversionOptions.BitMaskUnsignedReferences && kind != UnsignedKind.UnsignedLong && !isAssignmentTarget && start > 0)
		{
			if (end < line.Length && StringUtility.FirstNonSpaceCharFrom(line, end) == '&')
			{
				return;
			}
			if (StringUtility.StartsWithAt(line, 0, "return", true, true))
			{
				string returnedExpression = line.TrimStart().Substring("return".Length).Trim().TrimEnd(';');
				if (returnedExpression == operand || returnedExpression == "(" + operand + ")")
				{
					return;
				}
			}
			char charBefore = StringUtility.LastNonSpaceCharFrom(line, start - 1);
			string textBefore = line.Substring(0, start).TrimEnd();
			// An operand right after an unsigned type name is being declared, as in "byte b"; the
			// C#-only spellings such as UInt16 are checked only for C# sources.
			if (!StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "byte", false, true) && !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "ushort", false, true) && !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "uint", false, true))
			{
				if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "Byte", false, true))
				{
					if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "System.Byte", false, true))
					{
						if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "UInt16", false, true))
						{
							if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "System.UInt16", false, true))
							{
								if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "UInt32", false, true))
								{
									if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "System.UInt32", false, true))
									{
										// Together with the check two steps below, an operand
										// after a comma passes only when it is inside both round
										// and curly brackets; an operand right after { is skipped.
										if (charBefore != ',' || BracketUtility.IsWithin(line, start, BracketKind.Round))
										{
											if (charBefore != '{')
											{
												if (charBefore != ',' || BracketUtility.IsWithin(line, start, BracketKind.Curly))
												{
													// First arguments of OutObject or RefObject
													// constructors for unsigned types are skipped,
													// leaving the value passed to the wrapper unmasked.
													if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<byte>(", false, true))
													{
														if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<ushort>(", false, true))
														{
															if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<uint>(", false, true))
															{
																if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<Byte>(", false, true))
																{
																	if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<System.Byte>(", false, true))
																	{
																		if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<UInt16>(", false, true))
																		{
																			if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<System.UInt16>(", false, true))
																			{
																				if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<UInt32>(", false, true))
																				{
																					if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "OutObject<System.UInt32>(", false, true))
																					{
																						if (!StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<byte>(", false, true) && !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<ushort>(", false, true) && !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<uint>(", false, true))
																						{
																							if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<Byte>(", false, true))
																							{
																								if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<System.Byte>(", false, true))
																								{
																									if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<UInt16>(", false, true))
																									{
																										if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<System.UInt16>(", false, true))
																										{
																											if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<UInt32>(", false, true))
																											{
																												if (!Settings.SourceIsCSharp || !StringUtility.EndsWithAt(textBefore, textBefore.Length - 1, "RefObject<System.UInt32>(", false, true))
																												{
																													bool narrowToShort = false;
																													string assignmentTarget;
																													// When the operand is on the right of an assignment
																													// to a simple name with no type or call arguments,
																													// the target's type decides: a short or ushort
																													// target narrows a byte, and a target of the same
																													// unsigned type needs no mask.
																													if (OperandUtility.TryGetAssignmentTarget(line, start, out assignmentTarget))
																													{
																														if (TypeModel.TryParseInvocation(assignmentTarget, out string targetName, out string typeArguments, out string invocationArguments, false, false) && typeArguments.Length == 0 && invocationArguments.Length == 0)
																														{
																															CommonTypes targetType = TypeModel.GetTypeFromName(targetName);
																															if ((targetType == CommonTypes.Short || targetType == CommonTypes.UnsignedShort) && kind == UnsignedKind.UnsignedByte)
																															{
																																narrowToShort = true;
																															}
																															else
																															{
																																if (kind == UnsignedKind.UnsignedByte && targetType == CommonTypes.Byte)
																																{
																																	return;
																																}
																																if (kind == UnsignedKind.UnsignedShort && targetType == CommonTypes.UnsignedShort)
																																{
																																	return;
																																}
																																if (kind == UnsignedKind.UnsignedInt && targetType == CommonTypes.UnsignedInt)
																																{
																																	return;
																																}
																															}
																														}
																													}
																													else
																													{
																														// With no assignment, an operand after a comma, the
																														// first of several arguments, or the only argument
																														// of a named call that is not a control keyword, is
																														// a call argument and stays unmasked; an if or while
																														// condition is still masked.
																														if (charBefore == ',')
																														{
																															return;
																														}
																														if (charBefore == '(')
																														{
																															if (StringUtility.FirstNonSpaceCharFrom(line, end) == ',')
																															{
																																return;
																															}
																															int openParen = line.LastIndexOf('(', start - 1);
																															if (openParen > 0 && IdentifierUtility.IsIdentifierChar(StringUtility.LastNonSpaceCharFrom(line, openParen - 1)))
																															{
																																string calledName = IdentifierUtility.IdentifierEndingAt(line, openParen - 1);
																																if (calledName.Length > 0 && !Keywords.IsControlKeyword(calledName))
																																{
																																	return;
																																}
																															}
																														}
																													}

																													string mask = GetUnsignedMask(kind);
																													if (narrowToShort)
																													{
																														// start and end move by the inserted prefix length
																														// so they still bracket the operand; for example
																														// "short s = b;" becomes "short s = (short)(b &
																														// 0xFF);".
																														line = TextUtility.ReplaceAt(line, start, end - start, "(short)(" + operand + " & " + mask + ")");
																														start += "(short)(".Length;
																														end += "(short)(".Length;
																														return;
																													}
																													line = TextUtility.ReplaceAt(line, start, end - start, "(" + operand + " & " + mask + ")");
																													start += 1;
																													end += 1;
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the mask matching the kind's bit width, or "" when masking is off or for ulong. The
	/// uint mask carries an L suffix because in Java 0xFFFFFFFF as an int is -1, so masking with it
	/// would change nothing, while the long mask widens the result to keep the unsigned value.
	/// </summary>
	public static string GetUnsignedMask(UnsignedKind kind)
	{
		if (Options.SharedConversionOptions.BitMaskUnsignedReferences)
		{
			return kind switch
			{
				UnsignedKind.UnsignedByte => "0xFF",
				UnsignedKind.UnsignedShort => "0xFFFF",
				UnsignedKind.UnsignedInt => "0xFFFFFFFFL",
				_ => "",
			};
		}
		return "";
	}

	/// <summary>
	/// Cast and boxing-constructor prefixes that ConvertCastsFromEnum looks for in front of enum
	/// expressions; nullable forms are included so casts to nullable numeric types are handled too.
	/// </summary>
	private static readonly IReadOnlyList<string> NumericCastPrefixes = new[] { "(int)", "(long)", "(short)", "(byte)", "(sbyte)", "(uint)", "(ulong)", "(ushort)", "(float)", "(double)", "(System.Nullable<int>)", "(System.Nullable<long>)", "(System.Nullable<short>)", "(System.Nullable<byte>)", "(System.Nullable<sbyte>)", "(System.Nullable<uint>)", "(System.Nullable<ulong>)", "(System.Nullable<ushort>)", "(System.Nullable<float>)", "(System.Nullable<double>)", "new Integer(", "new Long(", "new Short(", "new Byte(", "new Float(", "new Double(" };

	/// <summary>
	/// Rewrites each cast listed in UnsignedCasts in one of two ways. With masking on, the operand
	/// is wrapped, so "(byte)x" becomes "(byte)(x &amp; 0xFF)"; an operand that already ends with
	/// the mask and a closing parenthesis is left alone so repeated passes do not wrap twice.
	/// Otherwise, with widening on, the cast moves to the next larger signed type: (byte) becomes
	/// (short), (ushort) becomes (int), and (uint) becomes (long). With both options off the line
	/// is unchanged.
	/// </summary>
	public static void ConvertUnsignedCasts(ref string line)
	{
		foreach (string cast in UnsignedCasts.Keys)
		{
			int castPos = -1;
			while ((castPos = StringUtility.FindText(line, cast, castPos + 1, true)) > -1)
			{
				if (AppCore.IsCancelled) { return; }

				int afterCast = castPos + cast.Length;
				// afterCast - 1 is the cast's closing parenthesis, so the operand is read from
				// right after the cast.
				string operand = OperandUtility.GetOperandAfter(line, afterCast - 1, OperandKind.UnaryOps);
				if (operand.Length > 0)
				{
					if (Options.SharedConversionOptions.BitMaskUnsignedReferences)
					{
						string mask = GetUnsignedMask(UnsignedCasts[cast]);
						if (!StringUtility.EndsWithAt(operand, operand.Length - 1, mask + ")", false, false) && !StringUtility.EndsWithAt(operand, operand.Length - 1, mask + " )", false, false))
						{
							int operandStart = TextUtility.IndexOfOrdinal(line, operand, afterCast);
							int operandEnd = operandStart + operand.Length;
							// The closing text is inserted first, at the later position, so
							// operandStart still points at the operand when the opening
							// parenthesis goes in.
							line = line.Insert(operandEnd, " & " + mask + ")");
							line = line.Insert(operandStart, "(");
						}
					}
					else if (Options.SharedConversionOptions.UnsignedTypesToNextLargerSignedType)
					{
						switch (UnsignedCasts[cast])
						{
							case UnsignedKind.UnsignedByte:
								line = TextUtility.ReplaceAt(line, castPos, cast.Length, "(short)");
								continue;
							case UnsignedKind.UnsignedShort:
								line = TextUtility.ReplaceAt(line, castPos, cast.Length, "(int)");
								continue;
							case UnsignedKind.UnsignedInt:
								line = TextUtility.ReplaceAt(line, castPos, cast.Length, "(long)");
								continue;
							default:
								continue;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A cast applied to a ref-argument wrapper's value field is replaced by an unboxing call on
	/// that field, since the field holds a boxed value. For example, with the field named F,
	/// "(int)x.F + 1" becomes "x.F.intValue() + 1". Unsigned casts use the signed method of the
	/// same width, and casts to other types are left as they are.
	/// </summary>
	public static void ConvertCastsOfRefArgValues(ref string line)
	{
		// Lines lacking either a parenthesis or a dot cannot hold such a cast and return at once.
		if (line.IndexOf('(') == -1 || line.IndexOf('.') == -1)
		{
			return;
		}
		string fieldName = DotNetToJavaHelperClasses.RefArgValueFieldName;
		int pos = -1;
		while ((pos = StringUtility.FindText(line, "." + fieldName, pos + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			string variableName = IdentifierUtility.IdentifierEndingAt(line, pos - 1);
			if (variableName.Length > 0)
			{
				int variableStart = TextUtility.LastIndexOfOrdinal(line, variableName, pos);
				string textBefore = line.Substring(0, variableStart).TrimEnd();
				if (textBefore.EndsWith(')'))
				{
					string unboxingMethod;
					if (TextUtility.EndsWithOrdinal(textBefore, "(byte)") || TextUtility.EndsWithOrdinal(textBefore, "(sbyte)"))
					{
						unboxingMethod = "byteValue";
					}
					else if (TextUtility.EndsWithOrdinal(textBefore, "(short)") || TextUtility.EndsWithOrdinal(textBefore, "(ushort)"))
					{
						unboxingMethod = "shortValue";
					}
					else if (TextUtility.EndsWithOrdinal(textBefore, "(int)") || TextUtility.EndsWithOrdinal(textBefore, "(uint)"))
					{
						unboxingMethod = "intValue";
					}
					else if (TextUtility.EndsWithOrdinal(textBefore, "(long)") || TextUtility.EndsWithOrdinal(textBefore, "(ulong)"))
					{
						unboxingMethod = "longValue";
					}
					else if (TextUtility.EndsWithOrdinal(textBefore, "(double)"))
					{
						unboxingMethod = "doubleValue";
					}
					else if (TextUtility.EndsWithOrdinal(textBefore, "(float)"))
					{
						unboxingMethod = "floatValue";
					}
					else
					{
						unboxingMethod = "";
					}
					if (unboxingMethod.Length > 0)
					{
						int afterField = pos + 1 + fieldName.Length;
						// The unboxing call is added only if the field is not already followed by
						// it; the cast is removed in either case.
						if (!StringUtility.StartsWithAt(line, afterField, "." + unboxingMethod, false, true))
						{
							// The insertion comes after the variable, so variableStart stays valid
							// for finding and removing the cast in front of it.
							line = line.Insert(afterField, "." + unboxingMethod + "()");
						}
						int castStart = line.LastIndexOf('(', variableStart - 1);
						line = line.Remove(castStart, variableStart - castStart);
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a primitive type keyword to its wrapper class name and returns "" for anything else,
	/// which callers test with Length before replacing. Unsigned and sbyte names get U- or
	/// S-prefixed names, which ReplaceUnsignedTypes maps to the signed Java wrappers; boolean
	/// appears here and bool does not.
	/// </summary>
	public static string GetWrapperClassName(string primitiveTypeName)
	{
		return primitiveTypeName switch
		{
			"float" => "Float",
			"boolean" => "Boolean",
			"double" => "Double",
			"byte" => "Byte",
			"sbyte" => "SByte",
			"char" => "Character",
			"short" => "Short",
			"ushort" => "UShort",
			"int" => "Integer",
			"uint" => "UInteger",
			"long" => "Long",
			"ulong" => "ULong",
			_ => "",
		};
	}

	/// <summary>
	/// Same mapping as GetWrapperClassName but keyed by CommonTypes; types without a wrapper here,
	/// such as Decimal or String, give "".
	/// </summary>
	public static string GetWrapperClassNameForType(CommonTypes type)
	{
		return type switch
		{
			CommonTypes.Float => "Float",
			CommonTypes.Boolean => "Boolean",
			CommonTypes.Double => "Double",
			CommonTypes.Byte => "Byte",
			CommonTypes.SByte => "SByte",
			CommonTypes.Char => "Character",
			CommonTypes.Short => "Short",
			CommonTypes.UnsignedShort => "UShort",
			CommonTypes.Int => "Integer",
			CommonTypes.UnsignedInt => "UInteger",
			CommonTypes.Long => "Long",
			CommonTypes.UnsignedLong => "ULong",
			_ => "",
		};
	}

	/// <summary>
	/// True for the same twelve types that have wrapper names above; Decimal, String and the other
	/// CommonTypes values are false.
	/// </summary>
	public static bool IsPrimitiveType(CommonTypes type)
	{
		return type switch
		{
			CommonTypes.Int or CommonTypes.Long or CommonTypes.Short or CommonTypes.Byte or CommonTypes.SByte or CommonTypes.Double or CommonTypes.Float or CommonTypes.Char or CommonTypes.Boolean or CommonTypes.UnsignedInt or CommonTypes.UnsignedLong or CommonTypes.UnsignedShort => true,
			_ => false,
		};
	}

	/// <summary>
	/// Unsigned types map to the signed parse method of the same width; types with no entry, such
	/// as Char, give "".
	/// </summary>
	public static string GetParseMethodName(CommonTypes type)
	{
		return type switch
		{
			CommonTypes.Float => "Float.parseFloat",
			CommonTypes.Boolean => "Boolean.parseBoolean",
			CommonTypes.Double => "Double.parseDouble",
			CommonTypes.Byte or CommonTypes.SByte => "Byte.parseByte",
			CommonTypes.Short or CommonTypes.UnsignedShort => "Short.parseShort",
			CommonTypes.Int or CommonTypes.UnsignedInt => "Integer.parseInt",
			CommonTypes.Long or CommonTypes.UnsignedLong => "Long.parseLong",
			_ => "",
		};
	}

	/// <summary>
	/// Accepts exactly the twelve names produced by GetWrapperClassName, including the U- and
	/// S-prefixed ones.
	/// </summary>
	public static bool IsWrapperClassName(string className)
	{
		return className switch
		{
			"Float" or "SByte" or "Short" or "ULong" or "Boolean" or "Integer" or "Double" or "UShort" or "Byte" or "Long" or "Character" or "UInteger" => true,
			_ => false,
		};
	}

	/// <summary>
	/// Delegates to GetDefaultValue for the matching primitive, so "Integer" and "UInteger" both
	/// give "0" and "Character" gives a char zero literal; unknown names give "".
	/// </summary>
	public static string GetWrapperDefaultValue(string className)
	{
		return className switch
		{
			"Float" => GetDefaultValue(CommonTypes.Float),
			"Boolean" => GetDefaultValue(CommonTypes.Boolean),
			"Double" => GetDefaultValue(CommonTypes.Double),
			"SByte" or "Byte" => GetDefaultValue(CommonTypes.Byte),
			"Character" => GetDefaultValue(CommonTypes.Char),
			"Short" or "UShort" => GetDefaultValue(CommonTypes.Short),
			"Integer" or "UInteger" => GetDefaultValue(CommonTypes.Int),
			"ULong" or "Long" => GetDefaultValue(CommonTypes.Long),
			_ => "",
		};
	}

	/// <summary>
	/// Unsigned and signed wrappers of one width share an unboxing method, so "UInteger" gives
	/// intValue and "ULong" gives longValue; unknown names give "".
	/// </summary>
	public static string GetUnboxingMethodName(string className)
	{
		return className switch
		{
			"Float" => "floatValue",
			"Boolean" => "booleanValue",
			"Double" => "doubleValue",
			"SByte" or "Byte" => "byteValue",
			"Character" => "charValue",
			"Short" or "UShort" => "shortValue",
			"Integer" or "UInteger" => "intValue",
			"ULong" or "Long" => "longValue",
			_ => ""
		};
	}

	/// <summary>
	/// The trailing space in each keyword keeps a name that merely begins with a modifier from
	/// matching. internal is recognized only for C# sources, while protected is accepted for every
	/// source.
	/// </summary>
	public static bool StartsWithAccessModifier(string line)
	{
		if (StringUtility.StartsWithAt(line, 0, "private ", true, true) || StringUtility.StartsWithAt(line, 0, "public ", true, true) || (Settings.SourceIsCSharp && StringUtility.StartsWithAt(line, 0, "internal ", true, true) || StringUtility.StartsWithAt(line, 0, "protected ", true, true)))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Searches the whole line, not just its start, and returns the first modifier found in this
	/// order; "protected internal" is tested before internal and protected so the combined C# form
	/// is returned whole. Returns "" when no modifier is present.
	/// </summary>
	public static string GetAccessModifier(string line)
	{
		if (StringUtility.FindWord(line, "public", 0, true) > -1)
		{
			return "public";
		}
		if (StringUtility.FindWord(line, "private", 0, true) > -1)
		{
			return "private";
		}
		if (Settings.SourceIsCSharp && StringUtility.FindWord(line, "protected internal", 0, true) > -1)
		{
			return "protected internal";
		}
		if (Settings.SourceIsCSharp && StringUtility.FindWord(line, "internal", 0, true) > -1)
		{
			return "internal";
		}
		if (StringUtility.FindWord(line, "protected", 0, true) > -1)
		{
			return "protected";
		}
		return "";
	}

	/// <summary>
	/// Every whole-word use of each ref parameter name gets the wrapper's value field appended, so
	/// with the field named F, "count++" becomes "count.F++".
	/// </summary>
	public static void AppendRefArgValueAccess(ref string line, System.Collections.Generic.List<string> refParameterNames)
	{
		foreach (string parameterName in refParameterNames)
		{
			line = StringUtility.ReplaceWholeWords(line, parameterName, parameterName + "." + DotNetToJavaHelperClasses.RefArgValueFieldName, true, true);
		}
	}

	public static void ConvertHexEscapeSequences(ref string line)
	{
		char[] escapeLetters = new char[]
		{
				'x',
				'u'
		};
		for (int letterIndex = 0; letterIndex < escapeLetters.Length; letterIndex++)
		{
			int pos = -1;
			while (pos + 1 < line.Length && (pos = TextUtility.IndexOfOrdinal(line, @"\" + escapeLetters[letterIndex], pos + 1)) > 0)
			{
				if (AppCore.IsCancelled) { return; }

				// An escape letter in the last character of the line has no room for digits, so
				// processing of the line stops.
				if (line.Length < pos + 2)
				{
					return;
				}
				if (StringUtility.IsHexEscapeAt(line, pos) || StringUtility.IsUnicodeEscapeAt(line, pos))
				{
					int digitCount = NumberUtility.CountHexDigits(line, pos + 1);
					if (digitCount > 0)
					{
						if (escapeLetters[letterIndex] == 'x' && line.Length > pos + 2)
						{
							line = TextUtility.ReplaceCharAt(line, pos + 1, 'u');
						}
						if (digitCount < 4)
						{
							line = line.Insert(pos + 2, new string('0', 4 - digitCount));
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Java only accepts explicit type arguments on a method call with a receiver, so an
	/// unqualified generic call gets the class name when static or this otherwise. For example,
	/// "Foo&lt;T&gt;(x)" becomes "this.Foo&lt;T&gt;(x)". methodStart, memberStart and end all move
	/// by the inserted length, 5 for "this.", so they still point at the same text.
	/// </summary>
	public static void QualifyGenericMethodCall(ref string line, string methodName, bool isStatic, string className, ref string qualifier, ref int methodStart, ref int memberStart, ref int end)
	{
		// memberStart equal to methodStart means no receiver is written in front of the method
		// name.
		if (memberStart == methodStart)
		{
			int afterName = methodStart + methodName.Length;
			if (afterName < line.Length && StringUtility.FirstNonSpaceCharFrom(line, afterName) == '<')
			{
				if (isStatic)
				{
					qualifier = className;
				}
				else
				{
					qualifier = "this";
				}
				line = line.Insert(methodStart, qualifier + ".");
				int insertedLength = qualifier.Length + 1;
				methodStart += insertedLength;
				memberStart += insertedLength;
				end += insertedLength;
			}
		}
	}

	/// <summary>
	/// Moves type arguments from after the method name to after the dot, as Java writes them. For
	/// example, "list.Convert&lt;String&gt;(x)" becomes "list.&lt;String&gt;Convert(x)". Only
	/// targets containing a dot are moved, and constructor calls with new are excluded, since those
	/// keep their type arguments after the class name.
	/// </summary>
	public static void MoveGenericMethodTypeArguments(ref string line)
	{
		if (line.IndexOf('.') == -1)
		{
			return;
		}
		int closeAngle = -1;
		while ((closeAngle = StringUtility.FindText(line, '>', closeAngle + 1)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			// Only a > followed by ( can end the type arguments of a call; other > characters are
			// comparisons or closings of type names.
			if (StringUtility.FirstNonSpaceCharFrom(line, closeAngle + 1) == '(')
			{
				int openAngle = BracketUtility.IndexOfMatchingOpenAngle(line, closeAngle);
				if (openAngle > -1)
				{
					string target = OperandUtility.GetOperandBefore(line, openAngle, OperandKind.UnaryOps);
					if (target.Length > 0 && !TextUtility.StartsWithOrdinal(target, "new ") && target.LastIndexOf('.') > -1)
					{
						int targetStart = TextUtility.LastIndexOfOrdinal(line, target, openAngle);
						if (!(IdentifierUtility.IdentifierEndingAt(line, targetStart - 1) == "new"))
						{
							int dotPos = line.LastIndexOf('.', openAngle);
							string typeArguments = line.Substring(openAngle, 1 + closeAngle - openAngle);
							// The dot lies before the open angle, so removing the type arguments
							// first leaves dotPos unchanged for the insertion.
							line = line.Remove(openAngle, 1 + closeAngle - openAngle);
							line = line.Insert(dotPos + 1, typeArguments);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces == and != against a string literal on the right with equals calls, since Java's ==
	/// compares references. For example, "if (s == \"a\")" becomes "if (s.equals(\"a\"))" and "x =
	/// s != \"a\";" becomes "x = ! s.equals(\"a\");". A literal on the left of the operator, or one
	/// followed by ., ( or [, is left as it is.
	/// </summary>
	public static void ConvertStringLiteralComparisons(ref string line)
	{
		int quotePos = -1;
		while ((quotePos = TextUtility.IndexOfOrdinal(line, @"""", quotePos + 1)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			// The operator must sit immediately before the opening quote, ignoring spaces, for the
			// comparison to be rewritten.
			bool isEquals = StringUtility.EndsWithAt(line, quotePos - 1, "==", true, true);
			bool isNotEquals;
			if (isEquals)
			{
				isNotEquals = false;
			}
			else
			{
				isNotEquals = StringUtility.EndsWithAt(line, quotePos - 1, "!=", true, true);
			}
			int closingQuote = StringUtility.IndexOfClosingQuote(line, quotePos);
			if (closingQuote <= -1)
			{
				// An unterminated literal stops the scan for the rest of the line.
				break;
			}
			if (isEquals ^ isNotEquals)
			{
				char charAfter = (closingQuote + 1 == line.Length) ? '\0' : StringUtility.FirstNonSpaceCharFrom(line, closingQuote + 1);
				if (charAfter == '.' || charAfter == '(' || charAfter == '[')
				{
					quotePos = closingQuote;
				}
				else
				{
					int equalsPos = line.LastIndexOf('=', quotePos);
					string literal = OperandUtility.GetOperandAfter(line, equalsPos, OperandKind.None);
					int literalEnd = TextUtility.IndexOfOrdinal(line, literal, equalsPos) + literal.Length;
					if (isEquals)
					{
						int operatorPos = TextUtility.LastIndexOfOrdinal(line, "==", quotePos);
						line = line.Substring(0, operatorPos).TrimEnd() + ".equals(" + literal.Trim() + ")" + line.Substring(literalEnd);
						// The search resumes at the closing quote of the literal now inside
						// equals(...), so that literal is not taken up again.
						quotePos = TextUtility.IndexOfOrdinal(line, @"""", operatorPos);
						quotePos = StringUtility.IndexOfClosingQuote(line, quotePos);
					}
					else
					{
						int operatorPos = TextUtility.LastIndexOfOrdinal(line, "!=", quotePos);
						string leftOperand = OperandUtility.GetOperandBefore(line, operatorPos, OperandKind.None).Trim();
						if (leftOperand.Length > 0)
						{
							line = line.Substring(0, operatorPos).TrimEnd() + ".equals(" + literal.Trim() + ")" + line.Substring(literalEnd);
							int leftStart = TextUtility.LastIndexOfOrdinal(line, leftOperand, operatorPos);
							// The negation is inserted before the left operand, and a doubled
							// space left by the insertion is collapsed to one.
							line = line.Insert(leftStart, " ! ");
							operatorPos += 3;
							line = StringUtility.ReplaceAllText(line, "  ! ", " ! ", false, true);
							quotePos = TextUtility.IndexOfOrdinal(line, @"""", operatorPos);
							quotePos = StringUtility.IndexOfClosingQuote(line, quotePos);
						}
						else
						{
							quotePos = closingQuote;
						}
					}
				}
			}
			else
			{
				quotePos = closingQuote;
			}
		}
	}

	/// <summary>
	/// Appends a static initializer that loads the given library, once per name for all calls
	/// sharing the loadedLibraries set. libraryName is written verbatim between the parentheses, so
	/// it has to be a Java expression such as a quoted name.
	/// </summary>
	public static void AppendStaticLibraryLoader(string leadingWhitespace, string libraryName, System.Collections.Generic.HashSet<string> loadedLibraries, System.Text.StringBuilder output)
	{
		if (!loadedLibraries.Contains(libraryName))
		{
			loadedLibraries.Add(libraryName);
			string indent = StringUtility.LeadingWhitespace(leadingWhitespace);
			output.Append("\r\n" + indent + "static");
			output.Append("\r\n" + indent + "{");
			output.Append("\r\n" + indent + Formatting.Indent + "System.loadLibrary(" + libraryName + ");");
			output.Append("\r\n" + indent + "}");
		}
	}

	#endregion specific methods

	#region alternate implementation Csharp to Java

	/// <summary>
	/// Returns the Java text for a type's default value: "0" for every integral type before the
	/// switch is consulted, literal forms for floating, boolean and char, and "null" for reference
	/// and unknown types. For dates the options are checked in order, so LocalDateTime wins over
	/// java.util.Date when both are set.
	/// </summary>
	public static string GetDefaultValue(CommonTypes type)
	{
		if (TypeModel.IsIntegral(type))
		{
			return "0";
		}
		return type switch
		{
			CommonTypes.String => "null",
			CommonTypes.Double => "0D",
			CommonTypes.Float => "0F",
			CommonTypes.Boolean => "false",
			CommonTypes.Object => "null",
			CommonTypes.Char => "'\\0'",
			CommonTypes.Decimal => "new java.math.BigDecimal(0)",
			CommonTypes.IntPtr => "System.IntPtr.Zero",
			CommonTypes.UIntPtr => "System.UIntPtr.Zero",
			CommonTypes.Date => Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime ? "java.time.LocalDateTime.MIN" : Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate ? "new java.util.Date(0)" : "new System.DateTime()",
			_ => "null",
		};
	}

	/// <summary>
	/// Array types and names ending in &gt; or ] skip the primitive lookup and fall to the
	/// reference-type rules. Struct types get a constructor call with their type arguments, so a
	/// struct MyStruct with "&lt;int&gt;" gives "new MyStruct&lt;int&gt;()"; enum types give "0",
	/// and everything else gives "null".
	/// </summary>
	public static string GetDefaultValue(string typeName, string typeArguments, bool isArray)
	{
		if (!isArray && !typeName.EndsWith('>') && !typeName.EndsWith(']'))
		{
			CommonTypes type = TypeModel.GetTypeFromName(typeName);
			if (type != CommonTypes.None)
			{
				return GetDefaultValue(type);
			}
		}
		if (typeName == "java.math.BigInteger")
		{
			return "new java.math.BigInteger(0)";
		}
		// A nullable type with type arguments defaults to null rather than to its inner type's
		// value.
		if (typeName == "System.Nullable" && typeArguments.Length > 0)
		{
			return "null";
		}
		return TypeRegistry.IsStructType(typeName) ? "new " + typeName + typeArguments + "()" : TypeRegistry.IsEnumType(typeName) ? "0" : "null";
	}

	/// <summary>
	/// Appends an empty public constructor named after the class ProjectModel reports as current,
	/// followed by a blank line.
	/// </summary>
	public static void AppendDefaultConstructor(System.Text.StringBuilder output, string leadingWhitespace)
	{
		string indent = StringUtility.LeadingWhitespace(leadingWhitespace);
		output.Append("\r\n" + indent + "public " + ProjectModel.Instance.GetCurrentClassName() + "()");
		output.Append("\r\n" + indent + "{");
		output.Append("\r\n" + indent + "}");
		output.Append("\r\n");
	}

	/// <summary>
	/// Turns a string indexer into a charAt call, so "s[i]" becomes "s.charAt(i)"; nothing changes
	/// if the first non-space character at indexerPos is not [ or the bracket is unmatched.
	/// </summary>
	public static void ConvertStringIndexerToCharAt(ref string line, int indexerPos)
	{
		if (StringUtility.FirstNonSpaceCharFrom(line, indexerPos) == '[')
		{
			int pOpenBracket = line.IndexOf('[', indexerPos);
			int pCloseBracket = BracketUtility.IndexOfMatchingClose(line, pOpenBracket);
			if (pCloseBracket > -1)
			{
				// Both brackets are replaced before ".charAt" is inserted, because the insertion
				// would shift their positions.
				line = TextUtility.ReplaceCharAt(line, pOpenBracket, '(');
				line = TextUtility.ReplaceCharAt(line, pCloseBracket, ')');
				line = line.Insert(indexerPos, ".charAt");
			}
		}
	}

	/// <summary>
	/// A line ending in Name(0), ignoring whitespace and semicolons, has its zero argument replaced
	/// by a forValue call. For example, with enumName "Foo" and enumTypeName "Color", "x = Foo(0);"
	/// becomes "x = Foo(Color.forValue(0));". The line always ends with a single semicolon
	/// afterward.
	/// </summary>
	public static void ConvertEnumZeroConstruction(ref string line, string enumName, string enumTypeName)
	{
		if (TextUtility.EndsWithOrdinal(TextUtility.RemoveWhitespace(line.TrimEnd(';')), enumName + "(0)") && enumTypeName.Length > 0)
		{
			int zeroPos = line.LastIndexOf('0');
			line = line.Substring(0, zeroPos) + enumTypeName + ".forValue(0))";
			line += ";";
		}
	}

	/// <summary>
	/// Handles an enum variable compared with or assigned zero. A line ending in "name=0" is
	/// rebuilt as an assignment from forValue, so with enumName "c" and enumTypeName "Color", "c =
	/// 0;" becomes "c = Color.forValue(0);" and the method returns there. Otherwise a relational
	/// operator next to the operand appends .getValue() so it compares as a number, and the line is
	/// then handed to EnumConversion.ConvertEnumOperand with start and end unchanged.
	/// </summary>
	public static void ConvertEnumZeroAssignmentOrComparison(ref string line, string enumName, string enumTypeName, int start, int end)
	{
		if (TextUtility.EndsWithOrdinal(TextUtility.RemoveWhitespace(line.TrimEnd(';')), enumName + "=0") && enumTypeName.Length > 0)
		{
			int equalsPos = line.LastIndexOf('=');
			line = line.Substring(0, equalsPos + 1) + " " + enumTypeName + ".forValue(0)";
			line += ";";
			return;
		}
		if (end < line.Length)
		{
			char nextChar = StringUtility.FirstNonSpaceCharFrom(line, end);
			// A < or > right after the operand, or a relational operator right before it, makes
			// this a numeric comparison; an operand already followed by .getValue() is not given a
			// second one.
			if (nextChar == '<' || nextChar == '>')
			{
				line = line.Insert(end, ".getValue()");
			}
			else if (!StringUtility.StartsWithAt(line, end, ".getValue()", true, true))
			{
				string textBefore = line.Substring(0, start).TrimEnd();
				if (textBefore.EndsWith('>') || textBefore.EndsWith('<') || TextUtility.EndsWithOrdinal(textBefore, ">=") || TextUtility.EndsWithOrdinal(textBefore, "<="))
				{
					line = line.Insert(end, ".getValue()");
				}
			}
		}
		EnumConversion.ConvertEnumOperand(ref line, enumName, enumTypeName, start, end);
	}

	/// <summary>
	/// Replaces casts to an enum type with forValue calls, so "(Color)x" becomes
	/// "Color.forValue(x)". A cast stacked on an int, short or long cast keeps that cast inside the
	/// call, and a cast compared with a constant of the same enum compares raw numbers instead: "if
	/// ((Color)v == Color.Red)" becomes "if (v == Color.Red.getValue())". Enum.Parse operands and
	/// operands typed as object are left unchanged.
	/// </summary>
	public static void ConvertCastsToEnum(ref string line)
	{
		int openParen = -1;
		while ((openParen = StringUtility.FindText(line, "(", openParen + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			int closeParen = BracketUtility.IndexOfMatchingClose(line, openParen);
			if (closeParen > -1)
			{
				string enumName = BracketUtility.InnerText(line, openParen, closeParen);
				// Only a qualified name that TypeRegistry knows as an enum counts as an enum cast;
				// other parenthesized text is skipped.
				if (IdentifierUtility.IsQualifiedName(enumName) && TypeRegistry.IsEnumType(enumName))
				{
					int afterCast = closeParen + 1;
					if (StringUtility.FirstNonSpaceCharFrom(line, afterCast) == '(')
					{
						int innerOpen = line.IndexOf('(', afterCast);
						int innerClose = BracketUtility.IndexOfMatchingClose(line, innerOpen);
						if (innerClose > -1)
						{
							string innerCastType = BracketUtility.InnerText(line, innerOpen, innerClose);
							if (innerCastType == "int" || innerCastType == "short" || innerCastType == "long")
							{
								string castOperand = OperandUtility.GetOperandAfter(line, innerClose, OperandKind.None);
								if (castOperand.Length > 0)
								{
									int castOperandEnd = TextUtility.IndexOfOrdinal(line, castOperand, innerClose) + castOperand.Length;
									line = TextUtility.ReplaceAt(line, openParen, castOperandEnd - openParen, enumName + ".forValue((" + innerCastType + ")" + castOperand.Trim() + ")");
									// After a rewrite the scan continues past the current opening
									// parenthesis, which now starts the enum name, so the new
									// forValue call's parentheses are examined next.
									continue;
								}
							}
						}
					}
					string operand = OperandUtility.GetOperandAfter(line, closeParen, OperandKind.None);
					string trimmedOperand = operand.Trim();
					if (trimmedOperand.Length > 0)
					{
						int operandEnd = TextUtility.IndexOfOrdinal(line, operand, closeParen) + operand.Length;
						trimmedOperand = OperandUtility.StripOuterParentheses(trimmedOperand);
						if (!TextUtility.StartsWithOrdinal(trimmedOperand, "Enum.Parse") && !TextUtility.StartsWithOrdinal(trimmedOperand, "System.Enum.Parse"))
						{
							char nextChar = StringUtility.FirstNonSpaceCharFrom(line, operandEnd);
							if ((nextChar == '!' && StringUtility.StartsWithAt(line, operandEnd, "!=", true, true)) || (nextChar == '=' && StringUtility.StartsWithAt(line, operandEnd, "==", true, true)))
							{
								int castStart = BracketUtility.IndexOfMatchingOpen(line, closeParen);
								if (castStart > -1)
								{
									string comparison;
									if (nextChar == '!')
									{
										comparison = "!=";
									}
									else
									{
										comparison = "==";
									}
									int rightStart = TextUtility.IndexOfOrdinal(line, comparison, operandEnd) + comparison.Length;
									if (rightStart < line.Length && StringUtility.StartsWithAt(line, rightStart, enumName, true, true))
									{
										int enumNameEnd = TextUtility.IndexOfOrdinal(line, enumName, rightStart) + enumName.Length;
										if (enumNameEnd < line.Length && line[enumNameEnd] == '.')
										{
											int dotPos = line.IndexOf('.', enumNameEnd);
											string constantName = IdentifierUtility.IdentifierAt(line, dotPos + 1);
											if (constantName.Length > 0)
											{
												int constantEnd = TextUtility.IndexOfOrdinal(line, constantName, dotPos + 1) + constantName.Length;
												bool endsExpression = false;
												char charAfterConstant = StringUtility.FirstNonSpaceCharFrom(line, constantEnd);
												// The comparison is rewritten only when the constant
												// ends the expression, followed by ;, ) or ,, so a
												// constant used further in a longer expression is
												// not split.
												if (charAfterConstant == ';' || charAfterConstant == ')' || charAfterConstant == ',')
												{
													endsExpression = true;
												}
												if (endsExpression)
												{
													line = TextUtility.ReplaceAt(line, castStart, constantEnd - castStart, operand + " " + comparison + " " + enumName + "." + constantName + ".getValue()");
													continue;
												}
											}
										}
									}
								}
							}
							if (TypeModel.GetExpressionType(trimmedOperand) != CommonTypes.Object)
							{
								// When the enum has a known underlying type, the operand goes
								// through NumericLiteralConverter for that type's Java name before
								// being wrapped in forValue.
								CommonTypes underlyingType = EnumModel.GetUnderlyingType(enumName);
								if (underlyingType != CommonTypes.None)
								{
									NumericLiteralConverter converter = new(TypeModel.GetJavaTypeName(underlyingType), "", "");
									converter.Convert(ref trimmedOperand, "", true, false);
								}
								line = TextUtility.ReplaceAt(line, openParen, operandEnd - openParen, enumName + ".forValue(" + trimmedOperand + ")");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Turns numeric casts of enum values into getValue() calls, dropping the cast for int, long
	/// and their nullable forms. Examples: "y = (int)(Color)x;" becomes "y =
	/// ((Color)x).getValue();", "(int)Color.Red" becomes "Color.Red.getValue()", and "(int)(Color.A
	/// | Color.B)" becomes "Color.A.getValue() | Color.B.getValue()". Narrower casts such as
	/// (short) are kept in front of the result.
	/// </summary>
	public static void ConvertCastsFromEnum(ref string line)
	{
		foreach (string castPrefix in NumericCastPrefixes)
		{
			int castPos = -1;
			while ((castPos = StringUtility.FindText(line, castPrefix, castPos + 1, true)) > -1)
			{
				if (AppCore.IsCancelled) { return; }

				int afterCast = castPos + castPrefix.Length;
				char nextChar = StringUtility.FirstNonSpaceCharFrom(line, afterCast);
				bool converted;
				if (nextChar == '(')
				{
					int innerOpen = line.IndexOf('(', afterCast);
					bool doubleParen;
					// A second opening parenthesis, as in "(int)((Color)x)", means the enum cast
					// sits inside an extra group; innerOpen moves to it and doubleParen records
					// this.
					if (line[innerOpen + 1] == '(')
					{
						innerOpen++;
						doubleParen = true;
					}
					else
					{
						doubleParen = false;
					}
					int innerClose = BracketUtility.IndexOfMatchingClose(line, innerOpen);
					if (innerClose > -1)
					{
						string enumName = BracketUtility.InnerText(line, innerOpen, innerClose);
						if (IdentifierUtility.IsQualifiedName(enumName) && TypeRegistry.IsEnumType(enumName))
						{
							string operand = OperandUtility.GetOperandAfter(line, innerClose, OperandKind.None);
							if (operand.Length > 0)
							{
								int operandEnd = TextUtility.IndexOfOrdinal(line, operand, innerClose) + operand.Length;
								char charBefore = (castPos - 1 > 0) ? StringUtility.LastNonSpaceCharFrom(line, castPos - 1) : '\0';
								// After =, (, , or [ the getValue() call can stand as it is;
								// elsewhere, such as after an operator, an extra pair of
								// parentheses keeps the result grouped.
								if (charBefore == '=' || charBefore == '(' || charBefore == ',' || charBefore == '[')
								{
									line = line.Insert(operandEnd, ").getValue()");
									line = line.Insert(innerOpen, "(");
								}
								else
								{
									line = line.Insert(operandEnd, ").getValue())");
									line = line.Insert(innerOpen, "((");
								}
								if (castPrefix == "(int)" || castPrefix == "(long)" || castPrefix == "(System.Nullable<int>)" || castPrefix == "(System.Nullable<long>)")
								{
									line = line.Remove(castPos, castPrefix.Length);
								}
								if (!doubleParen || StringUtility.FirstNonSpaceCharFrom(line, castPos) != '(')
								{
									continue;
								}
								// For C# sources, an outer group whose closing parenthesis is the
								// second-last character of the line, just before a final
								// semicolon, is redundant after the rewrite and is removed.
								int outerOpen = line.IndexOf('(', castPos);
								int outerClose = BracketUtility.IndexOfMatchingClose(line, outerOpen);
								if (!Settings.SourceIsCSharp || outerClose != line.Length - 2)
								{
									continue;
								}
								line = line.Remove(outerClose, 1);
								line = line.Remove(outerOpen, 1);
								continue;
							}
						}
					}
					// Not an enum cast, so the text is treated as a parenthesized group of
					// |-joined enum constants instead.
					afterCast = innerOpen + 1;
				}
				converted = false;
				if (nextChar == '(')
				{
					int groupOpen = line.IndexOf('(', afterCast - 1);
					System.Collections.Generic.List<string> parts = StringUtility.SplitOutsideBrackets(BracketUtility.InnerText(line, groupOpen), '|', false);
					string replacement = "";
					// Every part must be a known enum constant; one non-constant part leaves the
					// whole group unchanged.
					bool allEnumConstants = true;
					for (int partIndex = 0; partIndex < parts.Count; partIndex++)
					{
						string part = parts[partIndex].Trim();
						if (partIndex > 0)
						{
							replacement += " | ";
						}
						if (EnumModel.IsEnumConstant(part))
						{
							replacement = replacement + part + ".getValue()";
						}
						else
						{
							allEnumConstants = false;
							break;
						}
					}
					if (allEnumConstants)
					{
						int groupClose = BracketUtility.IndexOfMatchingClose(line, groupOpen);
						if (groupClose > -1)
						{
							// For (int) the group's own parentheses are dropped too, since the
							// cast before it is removed below; other casts keep the parentheses
							// around the joined getValue() calls.
							if (castPrefix == "(int)")
							{
								line = TextUtility.ReplaceAt(line, groupOpen, 1 + groupClose - groupOpen, replacement);
							}
							else
							{
								line = TextUtility.ReplaceAt(line, groupOpen + 1, groupClose - groupOpen - 1, replacement);
							}
							converted = true;
						}
					}
				}
				else
				{
					string operand = OperandUtility.GetOperandAfter(line, afterCast - 1, OperandKind.None).Trim();
					if (operand.Length > 0 && EnumModel.IsEnumConstant(operand))
					{
						int operandStart = TextUtility.IndexOfOrdinal(line, operand, afterCast);
						line = line.Insert(operandStart + operand.Length, ".getValue()");
						converted = true;
					}
				}
				if (converted)
				{
					if (castPrefix == "(int)" || castPrefix == "(long)" || castPrefix == "(System.Nullable<int>)" || castPrefix == "(System.Nullable<long>)")
					{
						line = line.Remove(castPos, castPrefix.Length);
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses Java's diamond form when the type arguments after new equal the declared ones exactly.
	/// For example, with typeArguments "&lt;String&gt;", "List&lt;String&gt; x = new
	/// ArrayList&lt;String&gt;();" becomes "List&lt;String&gt; x = new ArrayList&lt;&gt;();". It
	/// does nothing unless the GenericTypeInference option is on and typeArguments is non-empty,
	/// and only the first = on the line is examined.
	/// </summary>
	public static void ApplyDiamondOperator(ref string line, string typeArguments)
	{
		if (Options.SharedConversionOptions.GenericTypeInference && typeArguments.Length > 0)
		{
			int equalsPos = line.IndexOf('=');
			if (equalsPos > -1 && StringUtility.StartsWithAt(line, equalsPos + 1, "new ", true, true))
			{
				int typeStart = TextUtility.IndexOfOrdinal(line, "new", equalsPos + 1) + "new".Length;
				string typeName = IdentifierUtility.IdentifierAt(line, typeStart);
				if (typeName.Length > 0)
				{
					int typeEnd = TextUtility.IndexOfOrdinal(line, typeName, typeStart) + typeName.Length;
					if (typeEnd < line.Length && StringUtility.FirstNonSpaceCharFrom(line, typeEnd) == '<')
					{
						int openAngle = line.IndexOf('<', typeEnd);
						int closeAngle = BracketUtility.IndexOfMatchingCloseAngle(line, openAngle);
						if (closeAngle > -1 && line.Substring(openAngle, 1 + closeAngle - openAngle) == typeArguments)
						{
							line = line.Remove(openAngle + 1, closeAngle - openAngle - 1);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Prefixes the root namespace onto references that start with one of its parts. With root
	/// namespace R, a reference "P.Widget" becomes "R.P.Widget" when JavaLibraryModel knows a class
	/// named R.P.Widget. partPos then advances past the inserted root and its dot, so the next
	/// search begins at the same part and the whole-word match does not take it again.
	/// </summary>
	public static void QualifyPartialNamespaceReferences(ref string line)
	{
		if (ProjectModel.Instance.RootNamespace.Length > 0)
		{
			System.Collections.Generic.IReadOnlyList<string> namespaceParts = NamespaceUtility.SplitNamespace(ProjectModel.Instance.RootNamespace);
			if (namespaceParts != null)
			{
				foreach (string part in namespaceParts)
				{
					int partPos = -1;
					while ((partPos = StringUtility.FindWord(line, part + ".", partPos + 1, true)) > -1)
					{
						if (AppCore.IsCancelled) { return; }

						int dotPos = line.IndexOf('.', partPos + part.Length);
						string className = IdentifierUtility.IdentifierAt(line, dotPos + 1);
						if (className.Length > 0 && JavaLibraryModel.Instance.ContainsClass(ProjectModel.Instance.RootNamespace + "." + part + "." + className))
						{
							line = TextUtility.ReplaceAt(line, partPos, part.Length, ProjectModel.Instance.RootNamespace + "." + part);
							partPos += ProjectModel.Instance.RootNamespace.Length + 1;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Java cannot create arrays of a type parameter, so "new T[...]" for a class or method type
	/// parameter T becomes a cast of an Object array. For example, "new T[3][4]" becomes
	/// "(T[][])new Object[3][4]" and "new T[2, 3]" becomes "(T[,])new Object[2, 3]". Only the
	/// keyword and type name are replaced, so the original size brackets remain, and each
	/// conversion records a warning.
	/// </summary>
	public static void ConvertGenericArrayCreation(ref string line)
	{
		int newPos = -1;
		while ((newPos = StringUtility.FindWord(line, "new", newPos + 1, true)) > -1)
		{
			if (AppCore.IsCancelled) { return; }

			int typeStart = newPos + "new".Length;
			string typeName = IdentifierUtility.IdentifierAt(line, typeStart);
			int typeEnd = TextUtility.IndexOfOrdinal(line, typeName, typeStart) + typeName.Length;
			// In C++ sources a pointer star after the type name is taken into the replaced span.
			if (Settings.SourceIsCPlusPlus && StringUtility.FirstNonSpaceCharFrom(line, typeEnd) == '*')
			{
				typeEnd = line.IndexOf('*', typeEnd) + 1;
			}
			if (StringUtility.FirstNonSpaceCharFrom(line, typeEnd) == '[' && (ProjectModel.Instance.IsClassTypeParameter(typeName) || ProjectModel.Instance.IsMethodTypeParameter(typeName)))
			{
				string dimensions = "";
				int closeBracket = typeEnd - 1;
				// Each consecutive bracket group adds [] for a single size, or brackets holding
				// one comma fewer than its size count, so the cast's rank matches the created
				// array.
				do
				{
					int openBracket = line.IndexOf('[', closeBracket + 1);
					closeBracket = BracketUtility.IndexOfMatchingClose(line, openBracket);
					System.Collections.Generic.List<string> sizes = StringUtility.SplitOutsideBrackets(BracketUtility.InnerText(line, openBracket, closeBracket), ',', false);
					if (sizes.Count == 1)
					{
						dimensions += "[]";
					}
					else
					{
						dimensions = dimensions + "[" + StringUtility.Repeat(sizes.Count - 1, ",") + "]";
					}
					if (AppCore.IsCancelled) { return; }
				}
				while (closeBracket + 1 < line.Length && StringUtility.FirstNonSpaceCharFrom(line, closeBracket + 1) == '[');
				line = TextUtility.ReplaceAt(line, newPos, typeEnd - newPos, "(" + typeName + dimensions + ")new Object");
				ConversionModel.AddWarningComment(WarningComments.InstantiationOfArrayOfGenericTypeParamConverted);
			}
		}
	}

	/// <summary>
	/// Expands references that begin with a trailing part of the root namespace to the full root
	/// namespace. Suffixes are tried from the shortest: for root "A.B.C" the loop tries "C", then
	/// "B.C", and stops once no dot remains after index 0; a root with no dot is never used. A
	/// match such as "C.Widget" becomes "A.B.C.Widget" when JavaLibraryModel knows a class named
	/// C.Widget.
	/// </summary>
	public static void ExpandNamespaceSuffixReferences(ref string line)
	{
		string rootNamespace = ProjectModel.Instance.RootNamespace;
		if (rootNamespace.Length > 0)
		{
			int dotPos = rootNamespace.Length;
			while ((dotPos = rootNamespace.LastIndexOf('.', dotPos - 1)) > 0)
			{
				string suffix = rootNamespace.Substring(dotPos + 1);
				int suffixPos = -1;
				while ((suffixPos = StringUtility.FindWord(line, suffix + ".", suffixPos + 1, true)) > -1)
				{
					string className = IdentifierUtility.IdentifierAt(line, suffixPos + (suffix + ".").Length);
					if (className.Length > 0 && JavaLibraryModel.Instance.ContainsClass(suffix + "." + className))
					{
						line = TextUtility.ReplaceAt(line, suffixPos, suffix.Length, rootNamespace);
						// Moving by the length difference lands on the suffix at the end of the
						// expanded text, so the next search starts after it and it is not expanded
						// again.
						suffixPos += rootNamespace.Length - suffix.Length;
					}
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Records one open catch while ConvertCatchClauses walks its lines: the variable that a bare
	/// throw inside it must rethrow, and how many braces deep the walk is inside it.
	/// </summary>
	private sealed class CatchBlock
	{
		private readonly string exceptionType;
		public string VariableName { get; }

		public CatchBlock(string exceptionType, string variableName)
		{
			this.exceptionType = exceptionType;
			VariableName = variableName;
		}

		/// <summary>
		/// Becomes 1 at the catch's own opening brace; a closing brace seen at depth 1 ends the
		/// block.
		/// </summary>
		private int braceDepth;

		/// <summary>
		/// Acts only while some catch is open, so braces of the try block before the first catch
		/// are ignored. A line that is exactly { deepens the innermost catch, and a line starting
		/// with } either pops that catch at depth 1 or reduces its depth; other lines leave isBrace
		/// false.
		/// </summary>
		public static void TrackBraces(string trimmedLine, System.Collections.Generic.Stack<CatchBlock> catchBlocks, out bool isBrace)
		{
			isBrace = false;
			if (catchBlocks.Count > 0)
			{
				if (trimmedLine == "{")
				{
					catchBlocks.Peek().braceDepth++;
					isBrace = true;
					return;
				}
				else if (trimmedLine.StartsWith('}'))
				{
					if (catchBlocks.Peek().braceDepth == 1)
					{
						_ = catchBlocks.Pop();
					}
					else
					{
						catchBlocks.Peek().braceDepth--;
					}
					isBrace = true;
				}
			}
		}
	}
}
