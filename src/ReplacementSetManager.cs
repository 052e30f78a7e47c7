/*
 * Answers type and member questions for the C#-to-Java conversion by searching two groups of
 * DotNetTypeIndex sets, PrimarySets.Sets and CoreLibrarySets.Sets. Lines are rewritten by the
 * first set whose recipe applies. The Convert methods take a line by ref and walk its '(' or '.'
 * characters, resolving each qualifier's type and letting one set rewrite the line in place. The
 * scan then resumes at an index adjusted for the edit. The one shared instance is exposed through
 * Instance, and its name cache survives between calls until Reset clears it.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Routes every lookup through two groups of replacement sets: those in PrimarySets.Sets, then those in
/// CoreLibrarySets.Sets. Most lookups try PrimarySets first and return the first match, so a set there shadows an
/// equal match in CoreLibrarySets. IsMatchingType and the MatchesPrimarySets/MatchesSecondarySets pair are the
/// exceptions.
/// </summary>
public sealed class ReplacementSetManager : ReplacementSetManagerBase
{
	/// <summary>
	/// Remembers both hits and misses from IsReplacementKey. It becomes stale if the sets change,
	/// which is why Reset clears it.
	/// </summary>
	private readonly Dictionary<string, bool> replacementKeyCache = new Dictionary<string, bool>();

	/// <summary>
	/// The constructor is private so that Instance is the only object, which means every caller
	/// shares one cache.
	/// </summary>
	private ReplacementSetManager()
	{
	}

	public override void Reset()
	{
		// Clearing first means that if the base reset throws, no stale cached answers are left
		// behind.
		replacementKeyCache.Clear();

		base.Reset();
	}

	/// <summary>
	/// Both the full name and its simple form are handed to each set, so a set can match on either,
	/// and primary sets are asked before core library sets.
	/// </summary>
	internal bool IsKnownTypeName(string typeName)
	{
		string strippedName = ExpressionNavigator.GetSimpleTypeName(typeName);

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			if (set.HasType(typeName, strippedName))
			{
				return true;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.HasType(typeName, strippedName))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// This checks only the core library sets. Together with MatchesPrimarySets below, a caller can
	/// tell which group matched, which the combined lookups cannot report.
	/// </summary>
	internal bool MatchesSecondarySets(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.Copyright_LorriVik_g1006(text, position))
			{
				return true;
			}
		}

		return false;
	}

	internal bool MatchesPrimarySets(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			if (set.Copyright_LorriVik_g1006(text, position))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// The answer is cached per exact name, and a negative result is cached as well. Any change to
	/// the sets' keys therefore needs a Reset call, or a missing key keeps returning false.
	/// </summary>
	public bool IsReplacementKey(string name)
	{
		if (replacementKeyCache.TryGetValue(name, out bool cached))
		{
			return cached;
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			// Sets without a key table are skipped, so a null table is never enumerated.
			if (set.Copyright_LorriVik_g2506 != null)
			{
				foreach (string key in set.Copyright_LorriVik_g2506.Keys)
				{
					// The first key in either group for which RefersToType holds ends the search,
					// and later keys and sets are not examined.
					if (Copyright_LorriVik_g2286.RefersToType(name, key))
					{
						// TryAdd leaves an existing entry in place instead of throwing as Add
						// would.
						replacementKeyCache.TryAdd(name, true);
						return true;
					}
				}
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.Copyright_LorriVik_g2506 != null)
			{
				foreach (string key in set.Copyright_LorriVik_g2506.Keys)
				{
					if (Copyright_LorriVik_g2286.RefersToType(name, key))
					{
						replacementKeyCache.TryAdd(name, true);
						return true;
					}
				}
			}
		}

		// This is reached only when no key in any set matched, including when every set's key
		// table is null.
		replacementKeyCache.TryAdd(name, false);

		return false;
	}

	/// <summary>
	/// Both groups are asked in order, so a delegate shape in a primary set hides a core library
	/// shape for the same text and position. FindPrimaryReplacement and FindSecondaryReplacement
	/// below each search a single group.
	/// </summary>
	internal DelegateSymbol FindReplacement(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			DelegateSymbol replacement = set.FindDelegateShape(text, position);

			if (replacement != null)
			{
				return replacement;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			DelegateSymbol replacement = set.FindDelegateShape(text, position);

			if (replacement != null)
			{
				return replacement;
			}
		}

		return null;
	}

	internal DelegateSymbol FindSecondaryReplacement(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			DelegateSymbol replacement = set.FindDelegateShape(text, position);

			if (replacement != null)
			{
				return replacement;
			}
		}

		return null;
	}

	internal DelegateSymbol FindPrimaryReplacement(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			DelegateSymbol replacement = set.FindDelegateShape(text, position);

			if (replacement != null)
			{
				return replacement;
			}
		}

		return null;
	}

	/// <summary>
	/// This uses a different per-set test from FindReplacement, so its result is not computed from
	/// whether a DelegateSymbol is found.
	/// </summary>
	public bool HasReplacement(string text, int position)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			if (set.Copyright_LorriVik_g201(text, position))
			{
				return true;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.Copyright_LorriVik_g201(text, position))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Copies five fields of the first matching DelegateSymbol into the outs. On a miss every
	/// string out is empty, never null, and the flag is false, so callers can use them without null
	/// checks.
	/// </summary>
	public bool TryGetReplacement(string text, int position, out string replacementText, out bool flag, out string firstExtra, out string secondExtra, out string thirdExtra)
	{
		DelegateSymbol replacement = FindReplacement(text, position);

		if (replacement != null)
		{
			replacementText = replacement.JavaTypeParameters;
			flag = replacement.HasReturnValue;
			firstExtra = replacement.JavaParameterList;
			secondExtra = replacement.Copyright_LorriVik_g2696;
			thirdExtra = replacement.JavaArgumentList;

			return true;
		}
		else
		{
			replacementText = "";
			flag = false;
			firstExtra = "";
			secondExtra = "";
			thirdExtra = "";

			return false;
		}
	}

	/// <summary>
	/// PrimitiveKind.None doubles as 'not found': a set returning None is passed over, and None is
	/// returned only when no set in either group gives another kind.
	/// </summary>
	public PrimitiveKind GetKind(string name)
	{
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			PrimitiveKind kind = set.Copyright_LorriVik_g2486(name);

			if (kind != PrimitiveKind.None)
			{
				return kind;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			PrimitiveKind kind = set.Copyright_LorriVik_g2486(name);

			if (kind != PrimitiveKind.None)
			{
				return kind;
			}
		}

		return PrimitiveKind.None;
	}

	public bool TryConvertMember(string line, out bool handled, out string result)
	{
		handled = false;
		result = "";

		// The line is passed by ref, so the sets below see whatever text FindLastMemberAccess
		// leaves in it.
		Copyright_LorriVik_g1586.FindLastMemberAccess(ref line, out string memberName, out string qualifier, out bool found, out bool excluded);

		if ((!found) || memberName.Length == 0)
		{
			return false;
		}

		if (excluded)
		{
			return false;
		}

		// If the qualifier's type cannot be resolved, the method returns before any set is
		// consulted.
		QualifierType typeInfo = Copyright_LorriVik_g1586.ResolveQualifierType(qualifier, out bool isStaticReference, false);

		if (typeInfo == null)
		{
			return false;
		}

		// Each set call assigns handled and result. On a false return after both loops, they
		// therefore hold what the last core library set wrote, not the empty values set at the
		// start.
		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			if (set.Copyright_LorriVik_g131(line, qualifier, typeInfo, memberName, out handled, out result, isStaticReference))
			{
				return true;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.Copyright_LorriVik_g131(line, qualifier, typeInfo, memberName, out handled, out result, isStaticReference))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Checks CoreLibrarySets before PrimarySets, unlike the other lookups. Reordering the loops changes nothing for
	/// a boolean, but do not copy this order into the methods that return a replacement.
	/// </summary>
	public bool IsMatchingType(string text, string typeName)
	{
		string strippedName = ExpressionNavigator.GetSimpleTypeName(typeName);

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
		{
			if (set.IsDotNetAccessor(text, strippedName))
			{
				return true;
			}
		}

		foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
		{
			if (set.IsDotNetAccessor(text, strippedName))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Scans every '(' from left to right and converts only the ones preceded by a type name that
	/// itself follows "new". At most one set converts each creation. Returns early whenever
	/// AppCore.IsCancelled is set.
	/// </summary>
	internal void ConvertObjectCreations(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, Copyright_LorriVik_g2601 context)
	{
		// Starting at -1 makes the first search begin at index 0. For "x = new Foo(1)" the '(' at
		// 11 yields "Foo", which starts at 8, and the 'new' test looks back from index 7. Because
		// a set can rewrite line, later searches run on the rewritten text from parenIndex + 1.
		int parenIndex = -1;
		while ((parenIndex = CodeTextSearch.IndexOfCode(line, '(', parenIndex + 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}

			string typeName = IdentifierReader.ReadQualifiedNameEndingAt(line, parenIndex - 1);

			if (typeName.Length != 0)
			{
				int typeStart = OrdinalText.Copyright_LorriVik_g746(line, typeName, parenIndex);

				if (CodeTextSearch.EndsWithAt(line, typeStart - 1, "new", true, true))
				{
					string strippedName = ExpressionNavigator.GetSimpleTypeName(typeName);

					bool converted = false;

					foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
					{
						if (set.TryApplyMethodRecipes(ref line, output, lines, ref lineIndex, context, strippedName, typeName, parenIndex))
						{
							converted = true;
							break;
						}
					}

					// The flag keeps the core library sets from running once a primary set has
					// already converted this creation.
					if (!converted)
					{
						foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
						{
							if (set.TryApplyMethodRecipes(ref line, output, lines, ref lineIndex, context, strippedName, typeName, parenIndex))
							{
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks dots from left to right and handles only members followed, after any whitespace, by
	/// '(' whose qualifier resolves to a type. The current depth context.OpenBlocks.Count is passed
	/// to each set.
	/// </summary>
	internal void ConvertMethodCalls(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, bool flag, string text, Copyright_LorriVik_g2601 context)
	{
		int dotIndex = -1;
		while ((dotIndex = CodeTextSearch.IndexOfCode(line, '.', dotIndex + 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}

			int memberStart = dotIndex + 1;
			string memberName = IdentifierReader.Copyright_LorriVik_g1396(line, memberStart);

			if (memberName.Length != 0)
			{
				int memberEnd = memberStart + memberName.Length;

				// The length test keeps the lookahead from starting past the end when the member
				// name closes the line.
				if (memberEnd != line.Length && CodeTextSearch.NextNonWhitespaceChar(line, memberEnd) == '(')
				{
					string qualifier = ExpressionNavigator.Copyright_LorriVik_g2031(line, dotIndex, OperatorPrecedence.None);

					if (qualifier.Length != 0)
					{
						QualifierType typeInfo = Copyright_LorriVik_g1586.ResolveQualifierType(qualifier, out bool isStaticReference, false);

						if (typeInfo != null)
						{
							bool converted = false;

							foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
							{
								if (set.TryApplyMethodRecipesWithParams(ref line, typeInfo, output, lines, ref lineIndex, flag, text, memberName, memberStart, context.OpenBlocks.Count, context, isStaticReference))
								{
									// After a conversion the index is bumped by one, so with a dot
									// at 5 the next search starts at 7 instead of 6.
									dotIndex++;
									converted = true;
									break;
								}
							}

							if (!converted)
							{
								foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
								{
									if (set.TryApplyMethodRecipesWithParams(ref line, typeInfo, output, lines, ref lineIndex, flag, text, memberName, memberStart, context.OpenBlocks.Count, context, isStaticReference))
									{
										dotIndex++;
										break;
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
	/// Unlike ConvertMethodCalls, this walks dots from right to left, starting at line.Length so
	/// the first search begins at the last character. It tries three recipe kinds per set in order:
	/// method, then property, then a third kind only when the member is not followed by '('.
	/// </summary>
	internal void ConvertMemberAccesses(ref string line, bool flag, string text, StringBuilder output, List<string> lines, ref int lineIndex, Copyright_LorriVik_g2601 context)
	{
		int dotIndex = line.Length;
		while ((dotIndex = CodeTextSearch.LastIndexOfCodeChar(line, '.', dotIndex - 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}

			int memberStart = dotIndex + 1;
			string memberName = IdentifierReader.Copyright_LorriVik_g1396(line, memberStart);

			if (memberName.Length != 0)
			{
				int memberEnd = memberStart + memberName.Length;
				bool isCall = memberEnd < line.Length && CodeTextSearch.NextNonWhitespaceChar(line, memberEnd) == '(';

				string qualifier = ExpressionNavigator.Copyright_LorriVik_g2031(line, dotIndex, OperatorPrecedence.None);

				if (qualifier.Length != 0)
				{
					QualifierType typeInfo = Copyright_LorriVik_g1586.ResolveQualifierType(qualifier, out bool isStaticReference, false);

					if (typeInfo != null)
					{
						bool converted = false;

						foreach (CSharpToJavaLogic.DotNetTypeIndex set in PrimarySets.Sets)
						{
							if (set.TryApplyDotNetMethodRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
							{
								// The recipe updates memberStart. If memberStart still lies after
								// the dot, scanning resumes to its left: a member at 5 gives
								// dotIndex 4, and the next search starts at 3. Otherwise the scan
								// restarts from the line's end, so the whole rewritten line is
								// searched again.
								if (memberStart > dotIndex)
								{
									dotIndex = memberStart - 1;
								}
								else
								{
									dotIndex = line.Length;
								}
								converted = true;
								break;
							}
							else if (set.TryApplyDotNetPropertyRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
							{
								if (memberStart > dotIndex)
								{
									dotIndex = memberStart - 1;
								}
								else
								{
									dotIndex = line.Length;
								}
								converted = true;
								break;
							}
							else if ((!isCall) && set.Copyright_LorriVik_g2516(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
							{
								if (memberStart > dotIndex)
								{
									dotIndex = memberStart - 1;
								}
								else
								{
									dotIndex = line.Length;
								}
								converted = true;
								break;
							}
						}

						// Core library sets repeat the same three tests and index adjustment, and
						// no flag is needed because nothing runs after this loop.
						if (!converted)
						{
							foreach (CSharpToJavaLogic.DotNetTypeIndex set in CoreLibrarySets.Sets)
							{
								if (set.TryApplyDotNetMethodRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
								{
									if (memberStart > dotIndex)
									{
										dotIndex = memberStart - 1;
										break;
									}
									else
									{
										dotIndex = line.Length;
										break;
									}
								}
								else if (set.TryApplyDotNetPropertyRecipes(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
								{
									if (memberStart > dotIndex)
									{
										dotIndex = memberStart - 1;
										break;
									}
									else
									{
										dotIndex = line.Length;
										break;
									}
								}
								else if ((!isCall) && set.Copyright_LorriVik_g2516(ref line, typeInfo, flag, text, output, lines, ref lineIndex, memberName, ref memberStart, context, isStaticReference))
								{
									if (memberStart > dotIndex)
									{
										dotIndex = memberStart - 1;
										break;
									}
									else
									{
										dotIndex = line.Length;
										break;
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
	/// The instance is created once when the type is initialised, and all callers share this object
	/// and its cache.
	/// </summary>
	public static ReplacementSetManager Instance { get; } = new ReplacementSetManager();
}
