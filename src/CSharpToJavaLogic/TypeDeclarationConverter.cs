/*
 * Rewrites a C# class, struct or interface header, held as text, into Java form. Each public entry
 * point makes its kind-specific keyword edits and then calls ConvertTypeDeclaration. That method
 * drops "partial", converts the access and new modifiers, and turns static or sealed classes
 * final. It then splits the header and rebuilds it with extends and implements clauses. The out
 * parameters report the base class, its generic count, the interfaces and finality. All of it
 * reads ActiveClassContext.Current, which must describe the enclosing class when called.
 */
namespace CSharpToJavaLogic
{
	internal static class TypeDeclarationConverter
	{
		public static void ConvertClassDeclaration(string typeName, int genericCount, ref string declaration, out string baseClassName, out int baseClassGenericCount, out bool hasInterfaces, out bool isFinal, out System.Collections.Generic.List<string> interfaces)
		{
			ConvertTypeDeclaration(typeName, genericCount, ref declaration, true, false, out baseClassName, out baseClassGenericCount, out hasInterfaces, out isFinal, out interfaces);

			// Adds the modifier KeywordTexts.Static before KeywordTexts.Class when the option flag is off and the
			// modifier is absent.
			if (!ActiveClassContext.Current.IsTopLevel && CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Static, 0, true) == -1)
				declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Class, KeywordTexts.Static + " " + KeywordTexts.Class, false, true);
		}
		/// <summary>
		/// Strips two modifiers, recording ConversionIssue.ReadOnlyStruct and RefStruct for them.
		/// It swaps the struct keyword text for a modifier followed by KeywordTexts.Class, then
		/// converts the header as a non-class, so the base list always becomes an implements
		/// clause. The base-class outputs are discarded.
		/// </summary>
		public static void ConvertStructDeclaration(string typeName, int genericCount, ref string declaration, out bool hasInterfaces, out System.Collections.Generic.List<string> interfaces)
		{
			if (CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Copyright_LorriVik_g476, 0, true) > -1)
			{
				declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Copyright_LorriVik_g476 + " ", "", false, true);
				ConversionIssueCollector.RecordIssue(ConversionIssue.ReadOnlyStruct);
			}
			if (CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Ref, 0, true) > -1)
			{
				declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Ref + " ", "", false, true);
				ConversionIssueCollector.RecordIssue(ConversionIssue.RefStruct);
			}

			// The static insertion below looks for KeywordTexts.Class, which exists in the header
			// only after this replacement.
			declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Copyright_LorriVik_g481 + " ", KeywordTexts.Copyright_LorriVik_g456 + " " + KeywordTexts.Class + " ", false, true);

			ConvertTypeDeclaration(typeName, genericCount, ref declaration, false, false, out string baseClassName, out int baseClassGenericCount, out hasInterfaces, out bool isFinal, out interfaces);

			if (!ActiveClassContext.Current.IsTopLevel && CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Static, 0, true) == -1)
				declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Class, KeywordTexts.Static + " " + KeywordTexts.Class, false, true);
		}
		public static void ConvertInterfaceDeclaration(string typeName, int genericCount, ref string declaration, out System.Collections.Generic.List<string> interfaces)
		{
			ConvertTypeDeclaration(typeName, genericCount, ref declaration, false, true, out string baseClassName, out int baseClassGenericCount, out bool hasInterfaces, out bool isFinal, out interfaces);
		}
		/// <summary>
		/// The steps run in order: partial handling, modifier conversion, class-only finality,
		/// header split, variance and constraint handling, then base-list mapping and reassembly.
		/// </summary>
		private static void ConvertTypeDeclaration(string typeName, int genericCount, ref string declaration, bool isClass, bool isInterface, out string baseClassName, out int baseClassGenericCount, out bool hasInterfaces, out bool isFinal, out System.Collections.Generic.List<string> interfaces)
		{
			baseClassName = "";
			baseClassGenericCount = 0;
			hasInterfaces = false;
			isFinal = false;
			interfaces = new System.Collections.Generic.List<string>();

			if (CodeTextSearch.IndexOfWholeWord(declaration, "partial", 0, true) > -1)
			{
				// The partial parts' extra text is prepended only when the header's GetAccessModifiers part is
				// empty. It is looked up by namespace-qualified name and generic count, and the
				// leading indentation is kept.
				if (DeclarationHeaderParser.GetAccessModifiers(declaration).Length == 0)
				{
					string FullName;
					if (ActiveClassContext.Current.CurrentQualifiedClassName.Length > 0)
						FullName = ActiveClassContext.Current.CurrentQualifiedClassName + "." + typeName;
					else
						FullName = typeName;

					TypeSymbol partialInfo = SymbolTable.Current.FindUserType(FullName, genericCount);
					if (partialInfo != null && partialInfo.AccessModifiers.Length > 0)
						declaration = CodeTextSearch.GetIndentation(declaration) + partialInfo.AccessModifiers + " " + declaration.TrimStart();
				}
				// Removed only after the access modifiers were looked up, because the lookup
				// depends on the header still reading as partial.
				declaration = CodeTextSearch.ReplaceWholeWord(declaration, "partial ", "", false, true);
			}

			// Runs after the partial handling, so access modifiers borrowed from the type symbol
			// are converted too.
			FunctionsForwarder.ConvertAccessModifiers(ref declaration, ActiveClassContext.Current.IsTopLevel, true);
			FunctionsForwarder.RemoveNewModifier(ref declaration);

			if (isClass)
			{
				if (!isClass || ActiveClassContext.Current.IsTopLevel)
				{
					if (CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Static, 0, true) > -1)
					{
						declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Static + " ", KeywordTexts.Copyright_LorriVik_g456 + " ", false, true);
						isFinal = true;
					}
				}
				if (CodeTextSearch.IndexOfWholeWord(declaration, KeywordTexts.Sealed, 0, true) > -1)
				{
					declaration = CodeTextSearch.ReplaceWholeWord(declaration, KeywordTexts.Sealed, KeywordTexts.Copyright_LorriVik_g456, false, true);
					isFinal = true;
				}
			}

			// From here on the declaration holds only the header; the generic parameters and
			// inheritance are appended at the end, and constraints reach the output only through
			// ConvertGenericConstraints.
			DeclarationHeaderParser.SplitTypeHeader(declaration, out string header, out string genericParameters, out string baseList, out string constraints);
			declaration = header;

			if (genericParameters.Length > 0)
			{
				// Variance markers are removed and recorded: "<out T, in U>" becomes "<T, U>".
				if (CodeTextSearch.IndexOfWholeWord(genericParameters, "out ", 0, true) > -1 || CodeTextSearch.IndexOfWholeWord(genericParameters, "in ", 0, true) > -1)
				{
					ConversionIssueCollector.RecordIssue(ConversionIssue.GenericCovarianceContravariance);
					genericParameters = CodeTextSearch.ReplaceWholeWord(genericParameters, "out ", "", true, true);
					genericParameters = CodeTextSearch.ReplaceWholeWord(genericParameters, "in ", "", true, true);
				}
				if (constraints.Length > 0)
					FunctionsForwarder.ConvertGenericConstraints(ref genericParameters, constraints);
			}

			string inheritance = "";

			if (baseList.Length > 0)
			{
				if (isClass)
				{
					// Splits only on top-level commas, so "Base<A, B>, IFoo" yields "Base<A, B>"
					// and " IFoo" rather than three pieces.
					System.Collections.Generic.List<string> fullBases = CodeTextSearch.SplitTopLevel(baseList, ',', false);

					string fullBase1 = fullBases[0].Trim();
					string baseName;
					int baseGenericCount = 0;
					// For "Base<A, B>" the matching '<' is found from the last '>', giving
					// baseName "Base" and a count taken from "<A, B>"; with no match, the full
					// text is used as the name.
					if (fullBase1.EndsWith('>'))
					{
						int genericStart = BracketMatcher.Copyright_LorriVik_g311(fullBase1, fullBase1.Length - 1);
						if (genericStart > -1)
						{
							baseGenericCount = GenericArgumentText.CountTypeArguments(fullBase1.Substring(genericStart));
							baseName = fullBase1.Substring(0, genericStart).TrimEnd();
						}
						else
							baseName = fullBase1;
					}
					else
						baseName = fullBase1;

					// When the parser's check on the first base's name and generic count succeeds,
					// the whole base list follows KeywordTexts.Implements, every entry is recorded
					// as an interface, and baseClassName stays empty.
					if (DeclarationHeaderParser.Copyright_LorriVik_g1006(baseName, baseGenericCount))
					{
						hasInterfaces = true;
						inheritance = " " + KeywordTexts.Implements + " " + baseList;
						interfaces.Add(fullBase1);
						for (int i = 1; i < fullBases.Count; i++)
							interfaces.Add(fullBases[i].Trim());
					}
					else
					{
						// Otherwise the first entry becomes the extends target and the rest,
						// trimmed and joined with ", ", form the implements clause.
						hasInterfaces = fullBases.Count > 1;

						baseClassName = fullBase1;
						baseClassGenericCount = baseGenericCount;
						inheritance = " " + KeywordTexts.Extends + " " + baseClassName;

						if (hasInterfaces)
						{
							inheritance += " " + KeywordTexts.Implements + " ";
							for (int i = 1; i < fullBases.Count; i++)
							{
								if (i > 1)
									inheritance += ", ";
								inheritance += fullBases[i].Trim();
								interfaces.Add(fullBases[i].Trim());
							}
						}
					}
				}
				else
				{
					// For interfaces and structs the base list is copied as written, and the
					// interfaces list stays empty on this path.
					if (isInterface)
						inheritance = " " + KeywordTexts.Extends + " " + baseList;
					else
						inheritance = " " + KeywordTexts.Implements + " " + baseList;

					hasInterfaces = true;
				}
			}

			declaration = declaration + genericParameters + inheritance;
			// One final pass runs on the fully reassembled declaration.
			CodeTextSearch.Copyright_LorriVik_g2251(ref declaration);
		}
	}
}
