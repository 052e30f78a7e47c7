/*
 * Models one named C# member or local: its name, static and access flags, declaring class,
 * namespace, scope list, declared type and any Java name it must take. It rewrites uses of that
 * name inside a source line. ConvertClassLevel, ConvertExternal and ConvertLocal each pick a
 * VariableScope and pass the line to ReplaceOccurrences, which finds matches and hands each one to
 * ConvertOccurrence to convert the typed usage, rename it and add a prefix. When the declared type
 * resolves to a delegate, the constructor builds a DefinedTypeDirectives helper that rewrites
 * invocation forms after the plain matches. The line, offset and output are shared by reference
 * and changed in place by every step.
 */
namespace CSharpToJavaLogic
{
	internal sealed class MemberReference
	{
		public bool QualifyWhenUnqualified { get; }
		public string _name { get; }
		public bool IsStatic { get; }
		public bool IsSpecialMember { get; }
		public int Rank { get; }
		public bool IsInherited { get; }
		public bool IsPublic { get; }
		public bool IsInternal { get; }
		/// <summary>
		/// Stays null unless the member's type yields a delegate signature; every delegate-specific
		/// path checks this field first.
		/// </summary>
		private DefinedTypeDirectives delegateMember = null;
		public VariableMapping MemberType { get; private set; }
		public string ClassName { get; private set; }
		public string Namespace { get; private set; }
		public int ScopeIndex { get; private set; }
		/// <summary>
		/// Starts empty; FromDeclaration seeds it with the declaration's scope and WithScope
		/// appends one, and the whole list goes to the reference matcher.
		/// </summary>
		public System.Collections.Generic.List<string> Scopes { get; private set; } = new System.Collections.Generic.List<string>();
		public NameConflictKind ConversionKind { get; private set; }
		/// <summary>
		/// An empty value means the C# name is kept; SetConvertedName fills it and
		/// ClearConvertedName empties it again.
		/// </summary>
		public string ConvertedName { get; private set; }

		public MemberReference(string name, bool qualifyWhenUnqualified, string className, string namespaceName, bool isPublic, string typeName, string genericArguments, string arraySuffix, bool isStatic, bool isInherited, bool isInternal, bool isSpecialMember, int rank, bool resolveType, string convertedName, NameConflictKind conversionKind, Copyright_LorriVik_g1316 typeFlags)
		{
			_name = name;
			IsStatic = isStatic;
			IsSpecialMember = isSpecialMember;
			Rank = rank;
			QualifyWhenUnqualified = qualifyWhenUnqualified;
			IsPublic = isPublic;
			IsInternal = isInternal;
			// Read from the class context that is active at construction, so
			// ActiveClassContext.Current must already describe the declaring class.
			ScopeIndex = ActiveClassContext.Current.Copyright_LorriVik_g1841;
			ClassName = className;
			Namespace = namespaceName;
			IsInherited = isInherited;
			ConversionKind = conversionKind;
			ConvertedName = convertedName;

			// The declared type is kept both as the mapping and as its source declaration, which
			// RefreshMemberType later reads back through DeclaredTypeIndex.
			MemberType = new VariableMapping(typeName, genericArguments, arraySuffix, new DeclaredTypeRecord(typeName, genericArguments), resolveType, typeFlags);
			DelegateSymbol DelegateInfo;
			if (MemberType.TryGetDelegateSignature(out DelegateInfo))
			{
				// The helper takes its return flag, minimum and maximum argument counts and
				// declared parameters from the delegate signature, and is marked generic when
				// TypeArgumentCount is above zero.
				delegateMember = new DefinedTypeDirectives(_name, className, namespaceName, typeName, genericArguments, arraySuffix, false, isPublic, isInternal, false, DelegateInfo.HasReturnValue, false, false, false, DelegateInfo.MaxArgumentCount, DelegateInfo.MinArgumentCount, DelegateInfo.DeclaredParameters, false, convertedName, NameConflictKind.None, false, false, false, false, resolveType, DelegateInfo.TypeArgumentCount > 0);
			}
		}
		public MemberReference Clone { get {
			// MemberwiseClone shares reference fields, so Scopes and the delegate helper are
			// swapped for copies below; without that, WithScope's Add would also grow the source's
			// list.
			MemberReference clone = (MemberReference)MemberwiseClone();
			if (delegateMember != null)
				clone.delegateMember = delegateMember.Copy;
			clone.Scopes = CollectionCopier.Copy(Scopes);
			return clone;
		} }

		/// <summary>
		/// Re-homes a copy under another class and scope index and appends one scope; the source is
		/// left as it was.
		/// </summary>
		public static MemberReference WithScope(MemberReference source, string className, int scopeIndex, string namespaceName, string scope)
		{
			MemberReference clone = source.Clone;
			clone.Scopes.Add(scope);
			clone.ClassName = className;
			clone.Namespace = namespaceName;
			clone.ScopeIndex = scopeIndex;
			return clone;
		}
		public static MemberReference FromDeclaration(TypeDefinition declaration, string className, bool resolveType)
		{
			declaration.Copyright_LorriVik_g276(out string typeName, out string genericArguments, out string arraySuffix, out bool HasAnonymousType);
			// A declaration with an anonymous type turns type resolution off for this member.
			if (HasAnonymousType)
				resolveType = false;
			// Built as qualify-when-unqualified, not public, not inherited and with no converted
			// name, in the namespace taken from the current qualified class name.
			return new MemberReference(declaration.DeclarationName, true, className, ActiveClassContext.Current.CurrentQualifiedClassName, false, typeName, genericArguments, arraySuffix, declaration.Copyright_LorriVik_g261, false, declaration.IsInternalDeclaration, false, 0, resolveType, "", NameConflictKind.None, Copyright_LorriVik_g1316.None) { Scopes = { declaration.DeclarationScope } };
		}
		public void ClearConvertedName()
		{
			ConversionKind = NameConflictKind.None;
			ConvertedName = "";
		}
		public void SetConvertedName(NameConflictKind conversionKind, bool convertCase)
		{
			ConversionKind = conversionKind;
			// The Java name comes from the user customization mapping applied to the C# name, with
			// convertCase passed through.
			ConvertedName = Options.UserCustomizationOptions.GetMappedName(_name, convertCase, NameMappingFlags.None);
		}

		/// <summary>
		/// Global scope looks for whole-word matches and converts only unqualified ones; other
		/// scopes look for code matches and let TryMatchReference return the qualifier and span.
		/// StartIndex is passed by ref into ConvertOccurrence, so each next search starts one past
		/// the name's adjusted position rather than inside rewritten text. A cancellation or a
		/// parenthesis result returns at once, which also skips the delegate pass.
		/// </summary>
		private void ReplaceOccurrences(ref string line, VariableScope scope, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineNumber, ref int offset, string currentType, bool strict, out bool HasParenthesis, Copyright_LorriVik_g2601 context, bool inSetter)
		{
			HasParenthesis = false;

			int StartIndex = -1;
			if (scope == VariableScope.Global)
			{
				while ((StartIndex = CodeTextSearch.IndexOfWholeWord(line, _name, StartIndex + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
						return;

					int qualifierStart = StartIndex;
					int EndIndex = StartIndex + _name.Length;
					if (Copyright_LorriVik_g1586.IsUnqualifiedNameAt(line, _name, StartIndex, strict, false))
					{
						ConvertOccurrence(ref line, "", output, lines, ref offset, ref qualifierStart, ref StartIndex, ref EndIndex, out HasParenthesis, context);
						if (HasParenthesis)
							return;
					}
				}
			}
			else
			{
				while ((StartIndex = CodeTextSearch.IndexOfCode(line, _name, StartIndex + 1, true)) > -1)
				{
					if (AppCore.IsCancelled)
						return;

					if (Copyright_LorriVik_g1586.TryMatchReference(line, _name, StartIndex, scope, IsStatic, Namespace, ScopeIndex, Scopes, out string qualifier, out int qualifierStart, out int EndIndex, false, currentType, strict, CodeOrigin.UserCode, false))
					{
						ConvertOccurrence(ref line, qualifier, output, lines, ref offset, ref qualifierStart, ref StartIndex, ref EndIndex, out HasParenthesis, context);
						if (HasParenthesis)
							return;

						// Indexer handling runs only for unqualified class-level uses whose name
						// still sits at StartIndex after conversion, and never for the two
						// NullPatternSyntax names.
						if (qualifier.Length == 0 && scope == VariableScope.ClassLevel && _name != NullPatternSyntax.Copyright_LorriVik_g1581 && _name != NullPatternSyntax.NotNullKeyword && StartIndex < line.Length && CodeTextSearch.MatchesAt(line, StartIndex, _name, false, true))
							SymbolTable.Current.ConvertIndexerAccess(ref line, StartIndex, currentType, inSetter, output, lines, lineNumber, ref offset, strict, context);
					}
				}
			}

			if (delegateMember != null)
				ReplaceDelegateOccurrences(ref line, scope, currentType, strict, output, lines, lineNumber, ref offset, context);
		}
		/// <summary>
		/// For a delegate array, the first indexed use is swapped for a plain identifier so the
		/// directives see a simple name. For example, with _name "handlers", "handlers[i](x)"
		/// becomes "handlersIndexedTemp(x)" and is put back afterwards. The ".Invoke" form is tried
		/// first, and the bare form is skipped when it reports a parenthesis.
		/// </summary>
		private void ReplaceDelegateOccurrences(ref string line, VariableScope scope, string currentType, bool strict, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineNumber, ref int offset, Copyright_LorriVik_g2601 context)
		{
			if (delegateMember != null)
			{
				string tempName = "";
				string indexExpression = "";
				try
				{
					string target = _name;
					if (MemberType.ArraySuffixText.Length > 0)
					{
						int IndexFrom = CodeTextSearch.IndexOfCode(line, _name + "[", 0, true);
						if (IndexFrom > -1)
						{
							int openBracket = line.IndexOf('[', IndexFrom);

							// A result of -1 means no matching bracket, and the line is left
							// without a substitution.
							int closeBracket = BracketMatcher.Copyright_LorriVik_g326(line, openBracket);
							if (closeBracket > -1)
							{
								tempName = _name + "IndexedTemp";
								// From the name's start to the closing bracket inclusive: in
								// "handlers[i]" at index 0 the bracket closes at 10, so 1 + 10 - 0
								// = 11 characters are taken.
								indexExpression = line.Substring(IndexFrom, 1 + closeBracket - IndexFrom);
								target = tempName;
								line = OrdinalText.ReplaceRange(line, IndexFrom, 0 + indexExpression.Length, tempName);
							}
						}
					}

					delegateMember.ApplyDirectives(ref line, target + ".Invoke", scope, currentType, false, strict, output, lines, lineNumber, ref offset, out bool HasParenthesis, true, context);
					if (HasParenthesis) return;
					delegateMember.ApplyDirectives(ref line, target, scope, currentType, false, strict, output, lines, lineNumber, ref offset, out HasParenthesis, true, context);
				}
				finally
				{
					// Runs even when ApplyDirectives throws or returns early, so the temporary
					// name never stays in the line.
					if (tempName.Length > 0)
					{
						line = CodeTextSearch.Copyright_LorriVik_g2241(line, tempName, indexExpression, false, true);
					}
				}
			}
		}

		/// <summary>
		/// Picks the member's type, refined through the qualifier when possible, converts the typed
		/// usage, then renames and prefixes the bare name. Any shift ConvertVariableUsage applies
		/// to qualifierStart is applied to nameStart as well: if qualifierStart moves from 10 to
		/// 15, a nameStart of 12 becomes 17.
		/// </summary>
		private void ConvertOccurrence(ref string line, string qualifier, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, ref int offset, ref int qualifierStart, ref int nameStart, ref int endIndex, out bool HasParenthesis, Copyright_LorriVik_g2601 context)
		{
			string typeName = MemberType.CSharpTypeName;
			string genericArguments = MemberType.CSharpTypeArguments;
			string arraySuffix = MemberType.ArraySuffixText;
			VariableMapping memberType;
			// When the qualifier yields a more specific type, a fresh mapping is built without
			// resolution or flags; otherwise the stored mapping is used.
			if (GenericArgumentText.TryResolveMemberType("", MemberType.SourceDeclaration, qualifier, ref typeName, ref genericArguments, ref arraySuffix, true))
				memberType = new VariableMapping(typeName, genericArguments, arraySuffix, new DeclaredTypeRecord(), false, Copyright_LorriVik_g1316.None);
			else
				memberType = MemberType;

			int oldQualifierStart = qualifierStart;
			VariableMapping.ConvertVariableUsage(memberType, ref line, false, "", ref qualifierStart, ref endIndex, IsStatic, lines, ref offset, output, out HasParenthesis, context);
			if (HasParenthesis)
				return;

			nameStart = nameStart + (qualifierStart - oldQualifierStart);
			// Only rewrites when the name is still at the adjusted position; otherwise the line is
			// left as the type conversion produced it.
			// An unqualified name that a local or parameter of the same name shadows is that
			// variable, not this member, and is left alone; a local or parameter (no ClassName)
			// is that variable itself.
			if (nameStart < line.Length && CodeTextSearch.MatchesAt(line, nameStart, _name, false, true) && (qualifier.Length > 0 || ClassName.Length == 0 || !SymbolTable.Current.IsLocalInScope(_name)))
			{
				int nameEnd = nameStart + _name.Length;
				// This may move nameStart and nameEnd, so the rename below uses the adjusted
				// start.
				new VariableTypeInfo(memberType.JavaType, memberType.JavaGenericArguments, memberType.ArraySuffixText).AdjustAssignedExpression(ref line, "", ref nameStart, ref nameEnd);
				string prefix = "";
				if (ConvertedName.Length > 0)
				{
					// A prefix is needed only for unqualified uses. Static members take the class
					// name, others take the keyword held in KeywordTexts.This.
					if (QualifyWhenUnqualified && qualifier.Length == 0 && (SymbolTable.Current.IsJavaNameOfLocal(ConvertedName) || SymbolTable.Current.IsJavaNameOfOtherField(_name, ConvertedName)))
					{
						if (IsStatic)
							prefix = ClassName;
						else
							prefix = KeywordTexts.This;
					}

					// Exactly _name.Length characters are replaced; any prefix is then inserted at
					// the same start, in front of the new name.
					line = OrdinalText.ReplaceRange(line, nameStart, _name.Length, ConvertedName);
				}
				else if (QualifyWhenUnqualified && qualifier.Length == 0 && SymbolTable.Current.IsJavaNameOfLocal(_name))
				{
					if (IsStatic)
						prefix = ClassName;
					else
						prefix = KeywordTexts.This;
				}

				if (prefix.Length > 0)
				{
					line = line.Insert(nameStart, prefix + ".");
					// Moves nameStart past the prefix, so the caller's next search starts from the
					// name. For example, ClassName "Foo" inserts "Foo." and adds 4.
					nameStart = nameStart + (prefix + ".").Length;
				}
			}
		}

		/// <summary>
		/// Converts only a match that starts exactly at index, and only for members that have a
		/// class name. It returns true once the plain match is converted, even when HasParenthesis
		/// is set. Otherwise it falls back to the delegate invocation forms.
		/// </summary>
		public bool TryConvertAt(ref string line, ref int index, string currentType, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, ref int offset, bool strict, out bool HasParenthesis, Copyright_LorriVik_g2601 context)
		{
			HasParenthesis = false;
			if (ClassName.Length > 0)
			{
				if (Copyright_LorriVik_g1586.TryMatchReference(line, _name, index, VariableScope.Global, IsStatic, Namespace, ScopeIndex, Scopes, out string qualifier, out int qualifierStart, out int EndIndex, true, currentType, strict, CodeOrigin.UserCode, false))
				{
					ConvertOccurrence(ref line, qualifier, output, lines, ref offset, ref qualifierStart, ref index, ref EndIndex, out HasParenthesis, context);
					return true;
				}

				if (delegateMember != null && TryConvertDelegateAt(ref line, VariableScope.Global, currentType, strict, output, lines, ref offset, context, ref index))
					return true;
			}

			return false;
		}
		/// <summary>
		/// If the text at index reads name.Invoke, only that invocation form is tried; otherwise
		/// only the bare-name invocation is tried. Either way it returns true only when the helper
		/// reports a rewrite.
		/// </summary>
		private bool TryConvertDelegateAt(ref string line, VariableScope scope, string currentType, bool strict, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, ref int offset, Copyright_LorriVik_g2601 context, ref int index)
		{
			if (delegateMember != null)
			{
				if (CodeTextSearch.MatchesAt(line, index, _name + ".Invoke", false, true) && Copyright_LorriVik_g1586.TryMatchInvocation(line, _name + ".Invoke", index, scope, Namespace, ScopeIndex, Scopes, out string qualifier, out int qualifierStart, out int EndIndex, out string arguments, true, currentType, delegateMember.Info, strict, CodeOrigin.UserCode, null, false, false, false, false))
				{
					if (delegateMember.Copyright_LorriVik_g2836(ref line, _name + ".Invoke", qualifier, arguments, scope, output, lines, ref offset, ref qualifierStart, ref index, ref EndIndex, true, out bool HasParenthesis, context))
						return true;
				}
				else
				{
					if (Copyright_LorriVik_g1586.TryMatchInvocation(line, _name, index, scope, Namespace, ScopeIndex, Scopes, out qualifier, out qualifierStart, out EndIndex, out arguments, true, currentType, delegateMember.Info, strict, CodeOrigin.UserCode, null, false, false, false, false) && delegateMember.Copyright_LorriVik_g2836(ref line, _name, qualifier, arguments, scope, output, lines, ref offset, ref qualifierStart, ref index, ref EndIndex, true, out bool HasParenthesis, context))
						return true;
				}
			}
			return false;
		}

		public void ConvertClassLevel(ref string line, bool inSetter, string currentType, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineNumber, ref int offset, bool strict, out bool HasParenthesis, Copyright_LorriVik_g2601 context)
		{
			HasParenthesis = false;
			// A quick code search skips lines that never contain the name before the costlier
			// matching starts.
			if (CodeTextSearch.IndexOfCode(line, _name, 0, true) > -1)
			{
				// Inside a setter, a member whose name equals the keyword held in KeywordTexts.Value is
				// left alone.
				if (inSetter && _name == KeywordTexts.Value)
					return;

				ReplaceOccurrences(ref line, VariableScope.ClassLevel, output, lines, lineNumber, ref offset, currentType, strict, out HasParenthesis, context, inSetter);
			}
		}
		/// <summary>
		/// Static members are matched at class-level scope against currentType, while non-static
		/// public or internal members are matched globally against globalType. Private non-static
		/// members are never rewritten here.
		/// </summary>
		public void ConvertExternal(ref string line, bool inSetter, string currentType, string globalType, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineNumber, ref int offset, bool strict, out bool HasParenthesis, Copyright_LorriVik_g2601 context)
		{
			HasParenthesis = false;
			if (IsStatic)
			{
				if (CodeTextSearch.IndexOfCode(line, _name, 0, true) > -1)
				{
					if (inSetter && _name == KeywordTexts.Value)
						return;

					ReplaceOccurrences(ref line, VariableScope.ClassLevel, output, lines, lineNumber, ref offset, currentType, strict, out HasParenthesis, context, inSetter);
				}
			}
			else if (IsPublic || IsInternal)
			{
				if (CodeTextSearch.IndexOfCode(line, _name, 0, true) > -1)
				{
					if (inSetter && _name == KeywordTexts.Value)
						return;

					ReplaceOccurrences(ref line, VariableScope.Global, output, lines, lineNumber, ref offset, globalType, strict, out HasParenthesis, context, inSetter);
				}
			}
		}
		public void ConvertLocal(ref string line, bool inSetter, string currentType, System.Text.StringBuilder output, System.Collections.Generic.List<string> lines, int lineNumber, ref int offset, bool strict, out bool HasParenthesis, Copyright_LorriVik_g2601 context)
		{
			HasParenthesis = false;
			if (CodeTextSearch.IndexOfCode(line, _name, 0, true) > -1)
			{
				// Unlike the class-level and external paths, no setter check is made here.
				ReplaceOccurrences(ref line, VariableScope.Local, output, lines, lineNumber, ref offset, currentType, strict, out HasParenthesis, context, inSetter);
			}
		}

		/// <summary>
		/// Re-reads the declared type text from the current class context by its index and rebuilds
		/// the mapping without resolution. An index below zero or empty text leaves the type
		/// unchanged.
		/// </summary>
		public void RefreshMemberType()
		{
			if (MemberType.SourceDeclaration.DeclaredTypeIndex > -1)
			{
				string declaredType = ActiveClassContext.Current.GetDeclaredType(MemberType.SourceDeclaration.DeclaredTypeIndex);
				if (declaredType.Length > 0)
				{
					ExpressionNavigator.SplitTypeName(declaredType, out string typeName, out string genericArguments, out string arraySuffix);
					MemberType = new VariableMapping(typeName, genericArguments, arraySuffix, new DeclaredTypeRecord(), false, Copyright_LorriVik_g1316.None);
				}
			}
		}
	}
}
