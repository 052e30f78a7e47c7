/*
 * Rewrites single lines of C# source text into Java text. It covers Convert class calls, the Parse
 * and TryParse methods of basic types, Math and MathF calls, the static math members of numeric
 * type names, and the object methods Equals, ToString and GetHashCode. Each method takes the line
 * by ref and edits it in two ways: whole-word replacements from CodeTextSearch, or search loops
 * that find a call, locate its matching parenthesis with BracketMatcher and rewrite the span from
 * its arguments. Most search loops check AppCore.IsCancelled and return at once, which can leave a
 * line partly converted. Options.CSharpToJavaOptions decides how DateTime values are rendered.
 */
using System;
using System.Collections.Generic;

internal static partial class Copyright_LorriVik_g1136
{
	/// <summary>
	/// Converts Convert calls in one line in a fixed order. First the System-qualified forms are
	/// handled, then Base64, ToString, ToChar, ToDateTime and ToDecimal, and last the remaining
	/// short "Convert." forms through _convertMethods. The specific rewrites run before the final
	/// _convertMethods pass, so the mappings there see only the calls that are still left.
	/// </summary>
	public static void ConvertConvertClassCalls(ref string line)
	{
		// Every pattern below contains a dot, so a line without one cannot match anything and is
		// returned unchanged.
		if (line.IndexOf('.') == -1)
			return;

		if (CodeTextSearch.IndexOfWholeWord(line, "System.", 0, true) > -1)
		{
			// Converting "System" namespace methods:
			foreach (ConvertMethodMapping fs in _convertMethods)
				fs.Copyright_LorriVik_g1151(ref line);

			line = CodeTextSearch.ReplaceWholeWord(line, "System.Convert.ToString", "Convert.ToString", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "System.Convert.ToChar", "Convert.ToChar", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "System.Convert.ToDateTime", "Convert.ToDateTime", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "System.Convert.ToDecimal", "Convert.ToDecimal", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "System.Convert.ToBase64String", "Convert.ToBase64String", true, true);
		}

		// Base64 needs no argument analysis, because the method name maps straight to a Java
		// encoder chain and the argument list stays as it is.
		line = CodeTextSearch.ReplaceWholeWord(line, "Convert.ToBase64String", "java.util.Base64.getEncoder().encodeToString", true, true);

		// Each search resumes one character past the last hit. A rewritten call no longer contains
		// "Convert.ToString(", and a call that is left alone is simply stepped over, so the loop
		// always ends.
		int i = -1;
		while ((i = CodeTextSearch.IndexOfWholeWord(line, "Convert.ToString(", i + 1, true)) > -1)
		{
			// When AppCore.IsCancelled is set, the method returns at once and the line may be left partly
			// converted.
			if (AppCore.IsCancelled)
				return;

			// The search text ends in "(", so this finds the call's own opening parenthesis even
			// when other text sits in front of it.
			int openParen = line.IndexOf('(', i);
			// BracketMatcher.IndexOfMatchingClose gives the index of the parenthesis matching openParen, or -1, and an
			// unbalanced call is left untouched. The replaced span 1 + closeParen - i runs from
			// the start of the name through the closing parenthesis.
			int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);
			if (closeParen > -1)
			{
				// Splitting only on top-level commas keeps a nested call such as f(a, b) together
				// as one argument. For example, "Convert.ToString(f(a, b))" yields one argument
				// and becomes "String.valueOf(f(a, b))".
				List<string> arguments = CodeTextSearch.SplitTopLevel(BracketMatcher.GetInnerText(line, openParen, closeParen), ',', false);
				// A single-argument call becomes String.valueOf over the whole span. Three or more
				// arguments match neither branch, and the call stays as written.
				if (arguments.Count == 1)
					line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "String.valueOf(" + arguments[0].Trim() + ")");
				else if (arguments.Count == 2)
				{
					string firstArgument = arguments[0].Trim();
					string secondArgument = arguments[1].Trim();

					PrimitiveKind datatypeEnum = Copyright_LorriVik_g2286.GetExpressionKind(firstArgument);

					if (datatypeEnum == PrimitiveKind.Int)
					{
						// The base is compared as trimmed text, so a constant or variable that
						// holds 16 does not match and the call is kept.
						if (secondArgument == "2")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Integer.toBinaryString(" + firstArgument + ")");
						else if (secondArgument == "8")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Integer.toOctalString(" + firstArgument + ")");
						else if (secondArgument == "16")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Integer.toHexString(" + firstArgument + ")");
					}
					else if (datatypeEnum == PrimitiveKind.Long)
					{
						// This is the same base dispatch as the Int branch, aimed at Java's Long
						// static methods.
						if (secondArgument == "2")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Long.toBinaryString(" + firstArgument + ")");
						else if (secondArgument == "8")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Long.toOctalString(" + firstArgument + ")");
						else if (secondArgument == "16")
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Long.toHexString(" + firstArgument + ")");
					}
				}
			}
		}

		Copyright_LorriVik_g1716.ConvertCallToCast(ref line, "Convert.ToChar", "char", true);

		int j = -1;
		// This loop walks Convert.ToDateTime calls the same way as the ToString loop. Each call's
		// inner text decides between a parse and a cast.
		while ((j = CodeTextSearch.IndexOfWholeWord(line, "Convert.ToDateTime(", j + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;

			int openParen = line.IndexOf('(', j);
			int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);
			if (closeParen > -1)
			{
				// GetInnerText returns the text between the two parentheses. That text is reused
				// unchanged in every rewrite below.
				string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);

				if (Copyright_LorriVik_g2286.Copyright_LorriVik_g2331(argument))
				{
					if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
						line = OrdinalText.ReplaceRange(line, j, "Convert.ToDateTime".Length, "java.time.LocalDateTime.parse");
					else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
						line = OrdinalText.ReplaceRange(line, j, 1 + closeParen - j, "(java.util.Date)" + argument);
				}
				else
				{
					// An argument that is not accepted is turned into a cast prefix in front of
					// the bare inner text. For example, "Convert.ToDateTime(v)" becomes
					// "(java.time.LocalDateTime)v".
					if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
						line = OrdinalText.ReplaceRange(line, j, 1 + closeParen - j, "(java.time.LocalDateTime)" + argument);
					else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
						line = OrdinalText.ReplaceRange(line, j, 1 + closeParen - j, "(java.util.Date)" + argument);
				}
			}
		}

		// ToDecimal goes through the same cast helper as ToChar, with java.math.BigDecimal as the
		// target type text.
		Copyright_LorriVik_g1716.ConvertCallToCast(ref line, "Convert.ToDecimal", "java.math.BigDecimal", true);

		// By this point the System-qualified forms were handled at the top, so this pass applies
		// each mapping's ConvertCalls to what remains of the short forms.
		if (CodeTextSearch.IndexOfWholeWord(line, "Convert.", 0, true) > -1)
		{
			// The Convert calls below catch methods just using the "Convert" class name and not the full "System" namespace.
			foreach (ConvertMethodMapping fs in _convertMethods)
				fs.ConvertCalls(ref line);
		}
	}

	/// <summary>
	/// Rewrites Parse calls of basic C# types into Java parse methods. It then adjusts the
	/// arguments of the names in _parseMethodNames and turns DateTime.Parse into the Java form
	/// chosen in the options. The fixed renames run first, so the argument loop sees the renamed
	/// text.
	/// </summary>
	private static void Copyright_LorriVik_g1221(ref string line)
	{
		// All the patterns contain a dot, so dotless lines are skipped.
		if (line.IndexOf('.') == -1)
			return;

		// Each basic type is listed under its keyword, its framework name and its System-qualified
		// name. Every spelling maps to the same Java method.
		line = CodeTextSearch.ReplaceWholeWord(line, "bool.Parse", "Boolean.parseBoolean", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "boolean.Parse", "Boolean.parseBoolean", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Boolean.Parse", "Boolean.parseBoolean", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Boolean.Parse", "Boolean.parseBoolean", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "byte.Parse", "Byte.parseByte", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Byte.Parse", "Byte.parseByte", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Byte.Parse", "Byte.parseByte", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "sbyte.Parse", "SByte.parseSByte", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "SByte.Parse", "SByte.parseSByte", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.SByte.Parse", "SByte.parseSByte", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "int.Parse", "Integer.parseInt", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Int32.Parse", "Integer.parseInt", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Int32.Parse", "Integer.parseInt", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "uint.Parse", "UInteger.parseUInt", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "UInt32.Parse", "UInteger.parseUInt", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.UInt32.Parse", "UInteger.parseUInt", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "long.Parse", "Long.parseLong", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Int64.Parse", "Long.parseLong", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Int64.Parse", "Long.parseLong", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "ulong.Parse", "ULong.parseULong", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "UInt64.Parse", "ULong.parseULong", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.UInt64.Parse", "ULong.parseULong", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "short.Parse", "Short.parseShort", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Int16.Parse", "Short.parseShort", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Int16.Parse", "Short.parseShort", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "ushort.Parse", "UShort.parseUShort", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "UInt16.Parse", "UShort.parseUShort", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.UInt16.Parse", "UShort.parseUShort", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "float.Parse", "Float.parseFloat", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Single.Parse", "Float.parseFloat", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Single.Parse", "Float.parseFloat", true, true);

		line = CodeTextSearch.ReplaceWholeWord(line, "double.Parse", "Double.parseDouble", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "Double.Parse", "Double.parseDouble", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Double.Parse", "Double.parseDouble", true, true);

		// For each name in _parseMethodNames, only calls with exactly two top-level arguments are
		// changed. Just the text inside the parentheses is replaced, so the method name stays.
		foreach (string className in _parseMethodNames)
		{
			int i = -1;
			while ((i = CodeTextSearch.IndexOfWholeWord(line, className + "(", i + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
					return;

				int openParen = line.IndexOf('(', i);
				int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);
				if (closeParen > -1)
				{
					string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);
					// An empty argument list has nothing to rearrange and is skipped.
					if (argument.Length > 0)
					{
						List<string> args = CodeTextSearch.SplitTopLevel(argument, ',', false);
						if (args.Count == 2)
						{
							// Any second argument that mentions NumberStyles is either the hex
							// style or left untouched. Other NumberStyles values are not
							// converted.
							if (args[1].Contains("NumberStyles"))
							{
								string numberStyle = args[1].Trim();
								if (numberStyle == "System.Globalization.NumberStyles.HexNumber"
									|| numberStyle == "NumberStyles.HexNumber")
								{
									// convert hexadecimal Int32, Int64 or Short to decimal:
									argument = args[0].Trim() + ", 16";
									// The replaced range covers only the inner text, between
									// openParen + 1 and closeParen - 1. For example, "(s,
									// NumberStyles.HexNumber)" becomes "(s, 16)".
									line = OrdinalText.ReplaceRange(line, openParen + 1, closeParen - openParen - 1, argument);
								}
							}
							else if (!argument.Contains("DateTimeStyles"))
								line = OrdinalText.ReplaceRange(line, openParen + 1, closeParen - openParen - 1, "String.Format(" + args[1].Trim() + ", " + args[0].Trim() + ")");
						}
					}
				}
			}
		}

		// DateTime.Parse is converted only when one of the two DateTime options is set. If
		// LocalDateTime is chosen, it takes precedence when both are set.
		if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime ||
			Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
		{
			// A "java.time.LocalDateTime.Parse" (or "java.util.Date.Parse") already in the line is
			// turned back into "DateTime.Parse". A whole-word search for "DateTime.Parse(" would
			// not find it inside "LocalDateTime.Parse", so this lets the loop below treat it like
			// the plain form.
			if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
				line = CodeTextSearch.ReplaceWholeWord(line, "java.time.LocalDateTime.Parse", "DateTime.Parse", true, true);
			else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
				line = CodeTextSearch.ReplaceWholeWord(line, "java.util.Date.Parse", "DateTime.Parse", true, true);

			int i = -1;
			while ((i = CodeTextSearch.IndexOfWholeWord(line, "DateTime.Parse(", i + 1, true)) > -1)
			{
				if (AppCore.IsCancelled)
					return;

				int openParen = line.IndexOf('(', i);
				int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);
				if (closeParen > -1)
				{
					string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);
					if (argument.Length > 0)
					{
						// Only the one-argument form is rewritten. Calls that pass a format
						// provider or styles keep their original text.
						if (CodeTextSearch.SplitTopLevel(argument, ',', false).Count == 1)
						{
							if (Options.CSharpToJavaOptions.ConvertDateTimeToLocalDateTime)
								line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "java.time.LocalDateTime.parse(" + argument + ")");
							else if (Options.CSharpToJavaOptions.ConvertDateTimeToJavaUtilDate)
								line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "new java.util.Date(java.util.Date.parse(" + argument + "))");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// A TryParse call of a basic type whose out argument the replacement rules have passed
	/// through an OutObject temporary ("int.TryParse(s, tempOut_n)") becomes the TryParseHelper
	/// method of that type ("helperclasses.TryParseHelper.tryParseInt(s, tempOut_n)"), and the
	/// helper class is output.
	/// </summary>
	public static void ConvertTryParseCalls(ref string line)
	{
		foreach (KeyValuePair<string, string> type in _tryParseTypes)
		{
			// The replacement text is built from the helper package name, the helper class name
			// and "tryParse" plus the mapped type suffix. For example, "int.TryParse(" maps to
			// "...tryParseInt(".
			string converted = CodeTextSearch.ReplaceWholeWord(line, type.Key + ".TryParse(", AppCore.HelperClassPackageName + "." + CSharpToJavaLogic.HelperClasses.TryParseHelperClassName + ".tryParse" + type.Value + "(", true, true);
			// A changed string shows that at least one call was rewritten. Only then is the
			// TryParse helper marked as used, so lines without such calls do not cause it to be
			// output.
			if (converted != line)
				CSharpToJavaLogic.HelperClassRegistry.SetWasUsed(HelperClassKind.TryParseHelper);
			line = converted;
		}
	}

	// The System forms come first so that the short forms do not match inside them.
	private static readonly Dictionary<string, string> _tryParseTypes = new Dictionary<string, string>() {{"System.Boolean", "Boolean"}, {"System.Byte", "Byte"}, {"System.Int16", "Short"}, {"System.Int32", "Int"}, {"System.Int64", "Long"}, {"System.Single", "Float"}, {"System.Double", "Double"}, {"bool", "Boolean"}, {"Boolean", "Boolean"}, {"byte", "Byte"}, {"Byte", "Byte"}, {"short", "Short"}, {"Int16", "Short"}, {"int", "Int"}, {"Int32", "Int"}, {"long", "Long"}, {"Int64", "Long"}, {"float", "Float"}, {"Single", "Float"}, {"double", "Double"}, {"Double", "Double"}};

	private static void ConvertMathCalls(ref string line)
	{
		// Every pattern here contains a dot, so lines without one return unchanged.
		if (line.IndexOf('.') == -1)
			return;

		// Removing the System prefix first means that the checks and replacements below only need
		// to handle "Math." and "MathF.".
		line = CodeTextSearch.ReplaceWholeWord(line, "System.Math.", "Math.", true, true);
		line = CodeTextSearch.ReplaceWholeWord(line, "System.MathF.", "MathF.", true, true);

		if (OrdinalText.Copyright_LorriVik_g741(line, "Math.") > -1)
		{
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Abs", "Math.abs", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Acos", "Math.acos", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Asin", "Math.asin", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Atan", "Math.atan", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Atan2", "Math.atan2", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Cbrt", "Math.cbrt", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Ceiling", "Math.ceil", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.CopySign", "Math.copySign", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Cos", "Math.cos", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Cosh", "Math.cosh", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Exp", "Math.exp", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Floor", "Math.floor", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.IEEERemainder", "Math.IEEEremainder", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Log", "Math.log", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Log10", "Math.log10", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Max", "Math.max", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Min", "Math.min", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Pow", "Math.pow", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.ScaleB", "Math.scalb", true, true);
			// C# Math.Sign returns an int, while Java Math.signum returns a floating value. The
			// cast keeps the result usable where an int is expected.
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Sign", "(int)Math.signum", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Sin", "Math.sin", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Sinh", "Math.sinh", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Sqrt", "Math.sqrt", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Tan", "Math.tan", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "Math.Tanh", "Math.tanh", true, true);
		}

		if (OrdinalText.Copyright_LorriVik_g741(line, "MathF.") > -1)
		{
			// Java Math works in double for most of these functions, so their results are cast
			// back to float. Abs, CopySign, Max, Min and ScaleB have float overloads in Java and
			// need no cast.
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.E", "(float)Math.E", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.PI", "(float)Math.PI", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Abs", "Math.abs", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Acos", "(float)Math.acos", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Asin", "(float)Math.asin", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Atan", "(float)Math.atan", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Atan2", "(float)Math.atan2", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Cbrt", "(float)Math.cbrt", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Ceiling", "(float)Math.ceil", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.CopySign", "Math.copySign", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Cos", "(float)Math.cos", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Cosh", "(float)Math.cosh", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Exp", "(float)Math.exp", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Floor", "(float)Math.floor", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.IEEERemainder", "(float)Math.IEEEremainder", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Log", "(float)Math.log", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Log10", "(float)Math.log10", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Max", "Math.max", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Min", "Math.min", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Pow", "(float)Math.pow", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.ScaleB", "Math.scalb", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Sign", "(int)Math.signum", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Sin", "(float)Math.sin", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Sinh", "(float)Math.sinh", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Sqrt", "(float)Math.sqrt", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Tan", "(float)Math.tan", true, true);
			line = CodeTextSearch.ReplaceWholeWord(line, "MathF.Tanh", "(float)Math.tanh", true, true);
		}

		// This quick substring check skips the whole Round pass for lines without any ".Round("
		// call.
		if (line.Contains(".Round("))
		{
			foreach (string className in _roundMethodNames)
			{
				int i = -1;
				// Matching the bare class name (such as "Math.Round") and then checking for "("
				// after any whitespace lets "Math.Round (x)" match as well. A name that is not
				// followed by a call is skipped.
				while ((i = CodeTextSearch.IndexOfWholeWord(line, className, i + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
						return;

					// Skip these methods if just the class name is present and the method is not used:
					if (CodeTextSearch.NextNonWhitespaceChar(line, i + className.Length) == '(')
					{
						int openParen = line.IndexOf('(', i);
						int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);
						if (closeParen > -1)
						{
							string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);
							if (argument.Length > 0)
							{
								// Float Round variants get a (float) cast in front of every Java
								// expression below, because Java's rint and pow return double.
								bool isFloatOrSingle = className == "MathF.Round" || className == "float.Round"
									|| className == "System.Single.Round" || className == "Single.Round";

								List<string> args = CodeTextSearch.SplitTopLevel(argument, ',', false);

								// value only
								if (args.Count == 1)
								{
									// Only the name is replaced here, and the argument list stays.
									// C# Round without a mode rounds half to even, as Java rint
									// does. For example, "Math.Round(2.5)" becomes
									// "Math.rint(2.5)", which gives 2.0.
									if (isFloatOrSingle)
										line = OrdinalText.ReplaceRange(line, i, className.Length, "(float)Math.rint");
									else
										line = OrdinalText.ReplaceRange(line, i, className.Length, "Math.rint");
								}
								// value and mode or digits
								else if (args.Count == 2)
								{
									// A MidpointRounding argument chooses the Java method, and the
									// mode argument is dropped from the output.
									if (args[1].Contains("MidpointRounding.ToEven"))
									{
										if (isFloatOrSingle)
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "(float)Math.rint(" + args[0].Trim() + ")");
										else
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Math.rint(" + args[0].Trim() + ")");
									}
									else if (args[1].Contains("MidpointRounding.AwayFromZero"))
									{
										if (isFloatOrSingle)
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "(float)Math.round(" + args[0].Trim() + ")");
										else
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Math.round(" + args[0].Trim() + ")");
									}
									else
									{
										// Any other second argument is taken as a digit count. The
										// value must be parenthesized before it is multiplied by
										// the scale, so that an expression like a + b is not split
										// by operator precedence.
										bool containsOperator = false;
										// An argument that starts with "(" needs wrapping only if
										// its first parenthesis closes before the end. For
										// example, "(a) + (b)" is wrapped, while "(a + b)" is not.
										if (CodeTextSearch.MatchesAt(args[0], 0, '(', true))
										{
											if (BracketMatcher.IndexOfMatchingClose(args[0].Trim(), 0) != args[0].AsSpan().Trim().Length - 1)
												// Identified case where the first parentheses do not contain all the operands, ex: ((a * b) + (c * d)):
												containsOperator = true;
										}
										else if (args[0].IndexOfAny(['(', '-', '+', '*', '/', '^', '%', '&', '|']) > -1)
											containsOperator = true;

										// For example, "Math.Round(a * b, 2)" uses "(a * b)" and
										// produces "Double.isNaN((a * b)) ? Double.NaN :
										// Math.round((a * b) * Math.pow(10, 2)) / Math.pow(10,
										// 2)".
										string arg = containsOperator ? "(" + args[0].Trim() + ")" : args[0].Trim();

										if (isFloatOrSingle)
										{
											string scale = "(float)Math.pow(10, " + args[1].Trim() + ")";
											// The NaN test keeps NaN as the result, because the
											// scale-and-round step would not carry it through.
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Float.isNaN(" + arg + ") ? Float.NaN : (float)Math.round(" + arg + " * " + scale + ") / " + scale);
										}
										else
										{
											string scale = "Math.pow(10, " + args[1].Trim() + ")";
											line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, "Double.isNaN(" + arg + ") ? Double.NaN : Math.round(" + arg + " * " + scale + ") / " + scale);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		// Each name in _floatTypeNames maps its static math members to Java Math. Functions that
		// return double in Java get a (float) cast, as in the MathF block.
		foreach (string className in _floatTypeNames)
		{
			if (OrdinalText.Copyright_LorriVik_g741(line, className + ".") > -1)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".E", "(float)Math.E", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Pi", "(float)Math.PI", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Abs", "Math.abs", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Acos", "(float)Math.acos", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Asin", "(float)Math.asin", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Atan", "(float)Math.atan", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Atan2", "(float)Math.atan2", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cbrt", "(float)Math.cbrt", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Ceiling", "(float)Math.ceil", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".CopySign", "Math.copySign", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cos", "(float)Math.cos", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cosh", "(float)Math.cosh", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Exp", "(float)Math.exp", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".ExpM1", "(float)Math.expm1", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Floor", "(float)Math.floor", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Log", "(float)Math.log", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Log10", "(float)Math.log10", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Max", "Math.max", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Min", "Math.min", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Pow", "(float)Math.pow", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".ScaleB", "Math.scalb", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sign", "(int)Math.signum", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sin", "(float)Math.sin", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sinh", "(float)Math.sinh", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sqrt", "(float)Math.sqrt", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Tan", "(float)Math.tan", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Tanh", "(float)Math.tanh", true, true);
			}
		}

		// The double type names use the same members as the float block without casts, since Java
		// Math already returns double for them.
		foreach (string className in _doubleTypeNames)
		{
			if (OrdinalText.Copyright_LorriVik_g741(line, className + ".") > -1)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".E", "Math.E", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Pi", "Math.PI", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Abs", "Math.abs", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Acos", "Math.acos", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Asin", "Math.asin", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Atan", "Math.atan", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Atan2", "Math.atan2", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cbrt", "Math.cbrt", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Ceiling", "Math.ceil", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".CopySign", "Math.copySign", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cos", "Math.cos", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Cosh", "Math.cosh", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Exp", "Math.exp", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".ExpM1", "Math.expm1", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Floor", "Math.floor", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Log", "Math.log", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Log10", "Math.log10", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Max", "Math.max", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Min", "Math.min", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Pow", "Math.pow", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".ScaleB", "Math.scalb", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sign", "(int)Math.signum", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sin", "Math.sin", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sinh", "Math.sinh", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sqrt", "Math.sqrt", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Tan", "Math.tan", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Tanh", "Math.tanh", true, true);
			}
		}

		// Decimal names map a few members directly to Java Math. Floor, Ceiling and Truncate are
		// rewritten only through the search loops below.
		foreach (string className in _decimalTypeNames)
		{
			if (OrdinalText.Copyright_LorriVik_g741(line, className + ".") > -1)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Abs", "Math.abs", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".CopySign", "Math.copySign", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Max", "Math.max", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Min", "Math.min", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sign", "(int)Math.signum", true, true);

				// Each rounding mode has its own counter, and each restarts at -1 so that every
				// pass scans the whole line.
				int i;
				int j;
				int k;

				i = -1;
				while ((i = CodeTextSearch.IndexOfWholeWord(line, className + ".Floor(", i + 1, true)) > -1)
				{
					int openParen = line.IndexOf('(', i);
					int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);

					if (closeParen > -1)
					{
						string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);

						// Decimal maps to java.math.BigDecimal, as the Convert.ToDecimal rewrite
						// shows, so Floor, Ceiling and Truncate become setScale(0, ...) with
						// FLOOR, CEILING and DOWN. A call is rewritten only when IdentifierReader.IsQualifiedName
						// accepts the argument; otherwise the search moves past it.
						if (IdentifierReader.IsQualifiedName(argument))
							line = OrdinalText.ReplaceRange(line, i, 1 + closeParen - i, argument + ".setScale(0, RoundingMode.FLOOR)");
					}
				}

				// Same pass as Floor, for Ceiling, with RoundingMode.CEILING.
				j = -1;
				while ((j = CodeTextSearch.IndexOfWholeWord(line, className + ".Ceiling(", j + 1, true)) > -1)
				{
					int openParen = line.IndexOf('(', j);
					int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);

					if (closeParen > -1)
					{
						string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);

						if (IdentifierReader.IsQualifiedName(argument))
							line = OrdinalText.ReplaceRange(line, j, 1 + closeParen - j, argument + ".setScale(0, RoundingMode.CEILING)");
					}
				}

				// Same pass as Floor, for Truncate. DOWN rounds toward zero, which matches
				// truncation.
				k = -1;
				while ((k = CodeTextSearch.IndexOfWholeWord(line, className + ".Truncate(", k + 1, true)) > -1)
				{
					int openParen = line.IndexOf('(', k);
					int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);

					if (closeParen > -1)
					{
						string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);

						if (IdentifierReader.IsQualifiedName(argument))
							line = OrdinalText.ReplaceRange(line, k, 1 + closeParen - k, argument + ".setScale(0, RoundingMode.DOWN)");
					}
				}
			}
		}

		// Integer names keep Abs, Max and Min without a cast. CopySign and Sign get an int cast,
		// since Java provides those methods only for floating types.
		foreach (string className in _signedIntegerTypeNames)
		{
			if (OrdinalText.Copyright_LorriVik_g741(line, className + ".") > -1)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Abs", "Math.abs", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".CopySign", "(int)Math.copySign", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Max", "Math.max", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Min", "Math.min", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sign", "(int)Math.signum", true, true);
			}
		}

		foreach (string className in Copyright_LorriVik_g1226)
		{
			if (OrdinalText.Copyright_LorriVik_g741(line, className + ".") > -1)
			{
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Max", "Math.max", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Min", "Math.min", true, true);
				line = CodeTextSearch.ReplaceWholeWord(line, className + ".Sign", "(int)Math.signum", true, true);
			}
		}
	}

	/// <summary>
	/// This reports whether the name is one of the object methods in _objectMethodNames that this class maps to
	/// Java names.
	/// </summary>
	public static bool IsMappedObjectMethod(string methodName) => _objectMethodNames.ContainsKey(methodName);

	/// <summary>
	/// Renames the object methods listed in _objectMethodNames to their mapped Java names. In a
	/// declaration line, every key is renamed unless the line holds the word "static". In other
	/// lines, only Equals, ToString and GetHashCode calls are handled, and any other key is left as
	/// it is.
	/// </summary>
	public static void Copyright_LorriVik_g1231(ref string line, bool isMethodDeclaration)
	{
		foreach (string methodName in _objectMethodNames.Keys)
		{
			if (isMethodDeclaration)
			{
				// A declaration line that contains the whole word "static" keeps its method name.
				if (CodeTextSearch.IndexOfWholeWord(line, "static", 0, true) == -1)
					line = CodeTextSearch.ReplaceWholeWord(line, methodName + "(", _objectMethodNames[methodName] + "(", false, true);
			}
			else
			{
				switch (methodName)
				{
					// "." before and "(" after the method name
					case "Equals":
						{
							int i = -1;
							// The search needs a dot before the name and a "(" right after it. pos
							// is set one past the dot, at the first letter of the method name.
							while ((i = CodeTextSearch.IndexOfCode(line, "." + methodName + "(", i + 1, true)) > -1)
							{
								if (AppCore.IsCancelled)
									return;

								int pos = i + 1;

								int openParen = line.IndexOf('(', pos);
								int closeParen = BracketMatcher.IndexOfMatchingClose(line, openParen);

								if (closeParen > -1)
								{
									string argument = BracketMatcher.GetInnerText(line, openParen, closeParen);
									// Only single-argument Equals calls are renamed. Equals with
									// two or more arguments is left as written.
									if (argument.Length > 0 && CodeTextSearch.SplitTopLevel(argument, ',', false).Count == 1)
									{
										string staticUser = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(line, pos);
										// The call is left as is when the qualifier in front of
										// the dot passes SymbolTable.Current.IsUserType.
										if (!SymbolTable.Current.IsUserType(staticUser))
											line = OrdinalText.ReplaceRange(line, pos, methodName.Length, _objectMethodNames[methodName]);
									}
								}
							}

							break;
						}
					// ToString and GetHashCode share one path. First every whole-word "name(" is
					// renamed, then the loop below catches dotted calls that have whitespace
					// before the parenthesis.
					case "ToString":
					case "GetHashCode":
						line = CodeTextSearch.ReplaceWholeWord(line, methodName + "(", _objectMethodNames[methodName] + "(", true, true);

						// else check: "." before method name
						int dotIndex = -1;
						// This loop repeats the user-type check from the Equals case before it
						// replaces just the method name.
						while ((dotIndex = CodeTextSearch.IndexOfCode(line, "." + methodName, dotIndex + 1, true)) > -1)
						{
							if (AppCore.IsCancelled)
								return;

							int pos = dotIndex + 1;
							int posAfterMethodName = pos + methodName.Length;

							// A match counts only when the next non-whitespace character is "(".
							// For example, "x.ToString ()" is renamed, but a property or member
							// that merely starts with ToString is skipped.
							if (CodeTextSearch.NextNonWhitespaceChar(line, posAfterMethodName) == '(')
							{
								string staticUser = Copyright_LorriVik_g1586.Copyright_LorriVik_g1596(line, pos);
								if (!SymbolTable.Current.IsUserType(staticUser))
									line = OrdinalText.ReplaceRange(line, pos, methodName.Length, _objectMethodNames[methodName]);
							}
						}
						break;
				}
			}
		}
	}
}
