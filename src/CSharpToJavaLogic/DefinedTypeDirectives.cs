/*
 * Holds the settings read from one directive for a C# type or member and applies them to code text
 * being rewritten into Java. CreateForType, CreateForMember and CreateCopy build instances.
 * UpdateDirective, SetMapping and the type-argument switches adjust an instance afterwards.
 * ApplyToClassLevel, ApplyToNestedOrGlobal and ApplyToGlobalReference find the name in a code
 * string and pass each matching reference to ApplyToReference. ApplyToReference rewrites, in
 * place, overload arguments, extension conversions, property accesses, delegate invocations and
 * mapped names, moving the indexes passed by ref as the text changes. The handled flag stops
 * further work once an extension conversion has taken a reference.
 */
using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

/// <summary>
/// Represents a defined type that can be converted to a defined type in the target language.<br/>
/// A defined type is a class, interface, struct, enum, delegate, or event.<br/>
/// An instance of this class contains an instance of <see cref="DefinedTypeInfo"/> that each provide information specific to its converted defined type.
/// </summary>
internal sealed class DefinedTypeDirectives
{
	/// <summary>
	/// When set, ApplyDirectives and ApplyToGlobalReference do nothing, and ApplyToReference skips
	/// its property rewriting.
	/// </summary>
	private readonly bool ignored;
	public bool IsActive { get; }
	public bool IsInherited { get; }
	public bool IsOverridden { get; }
	public bool AutoConvertSetter { get; }
	public bool AutoConvertGetter { get; }
	public string TypePrefix { get; }
	public bool AppliesGlobally { get; }
	public bool AppliesToNestedTypes { get; }
	public DefinedTypeInfo Info { get; }
	public IReadOnlyList<ParameterInfo>? Parameters { get; private set; }
	public bool StripTypeArguments { get; private set; }
	public bool KeepTypeArguments { get; private set; }
	public ExtensionConverter? Extension { get; private set; }
	public string TargetName { get; private set; }
	public string DirectiveLine { get; private set; }
	public int DirectiveLineNumber { get; private set; }
	public MappingKind Mapping { get; private set; }
	public string MappedName { get; private set; }
	public List<string> SourceLines { get; private set; } = new List<string>();
	public string PreviousDirectiveLine { get; private set; } = "";

	public DefinedTypeDirectives(string name, string targetName, string directiveLine, string signatureName, string returnTypeName, string accessThenMethodnessName, bool ignored, bool appliesGlobally, bool appliesToNestedTypes, bool isTypeLevel, bool isMethod, bool isStaticClass,
	  bool autoConvertGetter, bool autoConvertSetter, int parameterCount, int optionalParameterCount, IReadOnlyList<ParameterInfo>? parameters, bool isExplicit, string mappedName, MappingKind mapping, bool isActive, bool isInherited, bool isOverridden, bool noPrefix, bool qualifyExtension, bool isFinal)
	{
		Parameters = parameters;
		Info = new DefinedTypeInfo(name, isMethod, false, isTypeLevel, parameterCount, optionalParameterCount, isExplicit, isStaticClass, isFinal);
		// With noPrefix the prefix is empty; otherwise it is the trimmed default prefix. Both
		// factory methods pass noPrefix as true, so their instances always get an empty prefix.
		TypePrefix = noPrefix ? "" : DirectiveSettings.DefaultPrefix.Trim();
		AppliesGlobally = appliesGlobally;
		AppliesToNestedTypes = appliesToNestedTypes;
		// Taken from the session's current line, not parsed from directiveLine; CreateCopy and
		// UpdateDirective overwrite it later.
		DirectiveLineNumber = ConversionSession.Instance.LineNumber;
		TargetName = targetName;
		DirectiveLine = directiveLine;
		// Only type-level instances keep the getter and setter auto-conversion flags; member
		// instances leave both false whatever was passed in.
		if (isTypeLevel)
		{
			AutoConvertGetter = autoConvertGetter;
			AutoConvertSetter = autoConvertSetter;
		}
		this.ignored = ignored;
		Mapping = mapping;
		MappedName = mappedName;
		IsActive = isActive;
		IsInherited = isInherited;
		IsOverridden = isOverridden;
		// An extension converter exists only when a signature name is given. CreateForMember
		// passes an empty one for members that are not methods, so those have no extension and
		// HasExtension is false.
		if (signatureName.Length > 0)
			Extension = new ExtensionConverter(signatureName, returnTypeName, accessThenMethodnessName, new ConverterKey(signatureName, returnTypeName), qualifyExtension, ConverterFlags.None);
	}

#pragma warning disable format // @formatter:off
	/// <summary>
	/// MemberwiseClone copies references, so Info and Extension stay shared with the original,
	/// while Parameters and SourceLines are replaced by their own Clone results so the copy's list
	/// changes don't reach the template.
	/// </summary>
	public DefinedTypeDirectives Clone
	{ get {
		var c = (DefinedTypeDirectives)MemberwiseClone();
		c.Parameters = Parameters.Clone(d => d.Clone);
		c.SourceLines = SourceLines.Clone();
		return c;
	}}

	public bool HasExtension
	{ get {
		return Extension != null;
	}}
#pragma warning restore format // @formatter:on

	/// <summary>
	/// Turns keeping off, but RequireTypeArguments does not clear stripping, so calling this first
	/// and that second leaves both flags true.
	/// </summary>
	public void EnableTypeArgumentStripping()
	{
		StripTypeArguments = true;
		KeepTypeArguments = false;
	}

	public void RequireTypeArguments()
	{
		KeepTypeArguments = true;
	}

	/// <summary>
	/// The instance form of an extension method is a member of the type it extends (SymbolTable):
	/// that type, with its type arguments and array suffix, becomes the target.
	/// </summary>
	public void SetExtendedType(string typeName, string arraySuffix, string typeArguments)
	{
		// For example, typeName "List", typeArguments "<T>" and arraySuffix "[]" give the target
		// "List<T>[]".
		TargetName = typeName + typeArguments + arraySuffix;
	}

	/// <summary>
	/// The copy keeps the template's source lines and adds sourceLine after them, then takes the
	/// new target and directive position.
	/// </summary>
	public static DefinedTypeDirectives CreateCopy(DefinedTypeDirectives template, string targetName, int directiveLineNumber, string directiveLine, string sourceLine)
	{
		var c = template.Clone;
		c.SourceLines.Add(sourceLine);
		c.TargetName = targetName;
		c.DirectiveLine = directiveLine;
		c.DirectiveLineNumber = directiveLineNumber;
		return c;
	}

	/// <summary>
	/// Builds an active, type-level instance whose SourceLines starts with the definition's
	/// directive line. A global alias turns off extension qualification whatever the caller asked
	/// for.
	/// </summary>
	public static DefinedTypeDirectives CreateForType(TypeDefinition definition, string targetName, bool qualifyExtension)
	{
		definition.GetSignatureParts(out string signatureName, out string returnTypeName, out string accessThenMethodnessName, out var globalAlias);
		if (globalAlias)
			qualifyExtension = false;
		return new DefinedTypeDirectives(definition.Name, targetName, ConversionSession.Instance.CurrentLine, signatureName, returnTypeName, accessThenMethodnessName, false, false, definition.AppliesToNestedTypes, true, false, definition.IsStaticClass,
		   definition.AutoConvertGetter, definition.AutoConvertSetter, 0, 0, null, false, "", MappingKind.None, true, false, false, true, qualifyExtension, false) { SourceLines = { definition.DirectiveLine } };
	}

	/// <summary>
	/// Builds an active member-level instance with the definition's parameter counts and final
	/// flag. Only methods get signature parts, and therefore an extension converter.
	/// </summary>
	public static DefinedTypeDirectives CreateForMember(TypeDefinition definition, string targetName, bool qualifyExtension)
	{
		string signatureName, returnTypeName, accessThenMethodnessName;
		List<ParameterInfo>? converterParameters;

		if (definition.Info.IsMethod)
		{
			definition.GetSignatureParts(out signatureName, out returnTypeName, out accessThenMethodnessName, out var globalAlias);
			if (globalAlias)
				qualifyExtension = false;
		}
		else
		{
			signatureName = "";
			returnTypeName = "";
			accessThenMethodnessName = "";
		}

		if (definition.Parameters == null)
			converterParameters = null;
		else
		{
			converterParameters = [];
			foreach (var c in definition.Parameters)
			{
				var c2 = c.Clone;
				converterParameters.Add(c2);
				// The reset runs on the clone, so the definition's own parameter objects keep
				// their state.
				c2.Reset();
			}
		}

		return new DefinedTypeDirectives(definition.Name, targetName, ConversionSession.Instance.CurrentLine, signatureName, returnTypeName, accessThenMethodnessName, false, false, definition.AppliesToNestedTypes, false, definition.Info.IsMethod,
		   definition.IsStaticClass, false, false, definition.Info.ParameterCount, definition.Info.OptionalParameterCount, converterParameters, false, "", MappingKind.None, true, false, false, true, qualifyExtension, definition.Info.IsFinal) { SourceLines = { definition.DirectiveLine } };
	}

	public void ClearMapping()
	{
		Mapping = MappingKind.None;
		MappedName = "";
	}

	public void SetMapping(MappingKind mapping, bool qualified)
	{
		Mapping = mapping;
		// The mapped name is looked up from Info's name in the type-name options, qualified or not
		// as requested, so the earlier name is replaced rather than kept.
		MappedName = Options.TypeNames.GetMappedName(Info._name, qualified, NameFlags.None);
	}

	public void UpdateDirective(string directiveLine, string directive, string lineText)
	{
		PreviousDirectiveLine = DirectiveLine; // Saved for any SyntaxException.
		DirectiveLine = directiveLine;
		// The number is parsed from lineText, not read from the session as the constructor does.
		DirectiveLineNumber = SignatureHelper.ParseNumber(lineText);
		Info.SetDirective(directiveLine, directive);
	}

	/// <summary>
	/// Scans code for each identifier occurrence of name and passes each accepted match to
	/// ApplyToReference. The search resumes after nextIndex, which ApplyToReference may move as it
	/// edits code. The method stops early when the instance is ignored, for the self name in a
	/// static context, on cancellation, or once a reference is handled.
	/// </summary>
	public void ApplyDirectives(ref string code, string name, ReferenceScope scope, string qualifier, bool isStaticContext, bool allowPartial, StringBuilder output, List<string> lines, int lineIndex, ref int position, out bool handled, bool isDelegate, ConversionContext context)
	{
		handled = false;

		if (ignored)
			return;

		// In a static context the self name cannot refer to an instance, so nothing is rewritten.
		if (isStaticContext && name == Keywords.SelfName)
			return;

		int nextIndex = -1;
		// nextIndex starts at -1, so the first search begins at 0.
		while ((nextIndex = TextSearch.IndexOfIdentifier(code, name, nextIndex + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
				return;
			// A property is no member of an array or string qualifier ("data.Length" of a string[] field),
			// and a property named as its type ("public Color Color") is not where the name stands for the type.
			if (ReferenceMatcher.TryMatch(code, name, nextIndex, scope, DirectiveLine, DirectiveLineNumber, SourceLines, out var LCB_DEF, out var LCB_REF, out var RCB_REF, out var RCB_DEF, false, qualifier, Info, allowPartial, CodeOrigin.UserCode, Parameters, StripTypeArguments, KeepTypeArguments, false, false)
				&& !(Info.IsProperty && (References.ResolveType(LCB_DEF, out _, false)?.TypeName.EndsWith(']') == true || KnownMembers.IsStringType(LCB_DEF)))
				&& !(Info.IsProperty && Extension?.CSharpType == name && IsTypeUse(code, name, nextIndex)))
			{
				ApplyToReference(ref code, name, LCB_DEF, RCB_DEF, scope, output, lines, ref position, ref LCB_REF, ref nextIndex, ref RCB_REF, isDelegate, out handled, context);
				if (handled)
					return;

				// When no defining qualifier was matched at class scope and the name still stands
				// at nextIndex, the type registry converts it as a nested reference.
				if (LCB_DEF.Length == 0 && scope == ReferenceScope.ClassLevel && nextIndex < code.Length && TextSearch.IsIdentifierAt(code, nextIndex, name, false, true))
				{
					TypeRegistry.Instance.ConvertNestedReference(ref code, nextIndex, qualifier, isStaticContext, output, lines, lineIndex, ref position, allowPartial, context);
				}
			}
		}

		// After every reference has been visited, a property with getter auto-conversion also has
		// its getter call converted.
		if (Info.IsProperty && AutoConvertGetter)
		{
			ConvertStatements(ref code, name);
		}
	}

	/// <summary>
	/// The name at index stands for the type of that name, not for a value: before a declared
	/// name or array brackets ("Color d", "Color[] all"), as a type argument ("List&lt;Color&gt;"),
	/// as the operand of typeof or a cast ("typeof(Color)", "(Point)o"), or before a constant or
	/// a static method of the enum of that name ("Color.Red", "Color.values()"). An instance call
	/// ("Color.toString()") and the operand of is, as or switch are the value's.
	/// </summary>
	private static bool IsTypeUse(string code, string name, int index)
	{
		// Traces: "Color d" gives after 'd', an identifier other than is/as/instanceof/switch, so
		// true; "Color[] all" gives after '[' followed by ']', so true.
		int end = index + name.Length;
		char after = TextSearch.NextNonSpaceChar(code, end);
		if (IdentifierUtility.IsIdentifierChar(after) && Identifiers.ReadIdentifierAt(code, end) is not ("is" or "as" or "instanceof" or "switch") || after == '[' && TextSearch.IsAt(code, code.IndexOf('[', end) + 1, ']', true))
			return true;
		// Covers a type-argument position: the name is followed by '>' or ',' and the angle
		// bracket found has its closing angle after the name.
		int lt = Brackets.FindNext(code, index, BracketKind.Angle);
		if ((after == '>' || after == ',') && lt > -1 && Brackets.FindClosingAngle(code, lt) > index)
			return true;
		// For "(Point)o" the operand after ')' is the identifier 'o', so this is a cast; for
		// "typeof(Color)" the word before '(' is typeof. "(Point)" followed by ';' is neither.
		if (after == ')' && global::StringHelper.PrecedingTextIs(code, index - 1, "(", true, false))
		{
			int open = code.LastIndexOf('(', index), close = code.IndexOf(')', end);
			char operand = TextSearch.NextNonSpaceChar(code, close + 1);
			return open > 0 && Identifiers.GetLastWord(code, open - 1) == "typeof" || IdentifierUtility.IsIdentifierChar(operand) || operand == '(';
		}
		// Past this point only an enum name followed by a dot can still be a type use.
		if (after != '.' || !TypeRegistry.IsEnumType(name))
			return false;
		int member = code.IndexOf('.', end) + 1;
		string memberName = Identifiers.ReadIdentifierAt(code, member);
		// "Color.Red" has no '(' after the member, so true; "Color.values()" is true by name;
		// "Color.toString()" is false.
		return !TextSearch.IsAt(code, member + memberName.Length, '(', true) || memberName is "values" or "valueOf" or "forValue";
	}

	/// <summary>
	/// Finds the first getter call of the property in code. If the extension converts calls or
	/// alternate calls, it passes CallConverter the span from the start of the call's qualifier (or
	/// the call itself when unqualified) to just past its closing parenthesis. Only that first call
	/// is converted. Read-only extensions go through MemberRewriter instead. Without an extension,
	/// code is left alone.
	/// </summary>
	private void ConvertStatements(ref string code, string name)
	{
		if (Extension != null)
		{
			var statement = PropertyNames.GetterName(name);
			if (Extension.ConvertsCall)
			{
				int statement_Index = TextSearch.IndexOfIdentifier(code, statement + "(", 0, true);
				if (statement_Index > -1)
				{
					string fieldOrMethodName;
					if (MemberAccess.IsQualified(code, statement_Index))
						fieldOrMethodName = ExpressionParser.GetQualifier(code, statement_Index - 1, ParseOptions.None).Trim();
					else
						fieldOrMethodName = "";
					int lcb_index = code.IndexOf('(', statement_Index);
					// With no closing parenthesis (-1) the call is left unconverted.
					int rcb_index = Brackets.FindClosing(code, lcb_index);
					if (rcb_index > -1)
					{
						int statementStart_Index;
						if (fieldOrMethodName.Length == 0) // Local reference.
							statementStart_Index = statement_Index;
						else
							statementStart_Index = global::StringHelper.FindStatementStart(code, fieldOrMethodName, statement_Index);
						int endIndex = rcb_index + 1;
						CallConverter.ConvertCall(ref code, statement, true, ref statementStart_Index, ref endIndex);
						return;
					}
				}
			}
			else if (Extension.ConvertsAlternateCall)
			{
				int statement_Index = TextSearch.IndexOfIdentifier(code, statement + "(", 0, true);
				if (statement_Index > -1)
				{
					string fieldOrMethodName;
					if (MemberAccess.IsQualified(code, statement_Index))
						fieldOrMethodName = ExpressionParser.GetQualifier(code, statement_Index - 1, ParseOptions.None).Trim();
					else
						fieldOrMethodName = "";
					int lcb_index = code.IndexOf('(', statement_Index);
					int rcb_index = Brackets.FindClosing(code, lcb_index);
					if (rcb_index > -1)
					{
						int statementStart_Index;
						if (fieldOrMethodName.Length == 0) // Local reference.
							statementStart_Index = statement_Index;
						else
							statementStart_Index = global::StringHelper.FindStatementStart(code, fieldOrMethodName, statement_Index);
						int endIndex = rcb_index + 1;
						CallConverter.ConvertAlternateCall(ref code, statement, true, ref statementStart_Index, ref endIndex);
						return;
					}
				}
			}
			else if (Extension.IsReadOnly)
			{
				MemberRewriter.ConvertReadOnly(ref code, statement, Extension.Modifier);
			}
		}
	}

	// Returns false if this defined type's directives are not to be applied to the conversion of this member reference.
	public bool ApplyToReference(ref string code, string name, string lcb_definitionNameSplit, string rcb_definitionNameSplit, ReferenceScope scope, StringBuilder output, List<string> lines, ref int position, ref int lcbIndex, ref int nameIndex, ref int rcbIndex, bool isDelegate, out bool handled, ConversionContext context)
	{
		// Indexes passed by ref are kept pointing at the name and the argument parentheses as each
		// step edits code; later steps depend on those positions.
		handled = false;

		// At class scope, references that are not properties are qualified first, which can move
		// nameIndex, lcbIndex and rcbIndex.
		if (scope == ReferenceScope.ClassLevel && !Info.IsProperty)
			MemberRewriter.QualifyReference(ref code, name, Info.IsNested, DirectiveLine, ref lcb_definitionNameSplit, ref lcbIndex, ref nameIndex, ref rcbIndex);
		// An unqualified call with type arguments is qualified, since Java takes them only after a
		// dot; the static flag of a method symbol is AppliesGlobally and its class TargetName.
		if (scope == ReferenceScope.ClassLevel && !Info.IsProperty)
			JavaConversionRules.QualifyGenericMethodCall(ref code, name, AppliesGlobally, TargetName, ref lcb_definitionNameSplit, ref nameIndex, ref lcbIndex, ref rcbIndex);

		// Method Overload.
		if (Parameters != null && nameIndex < code.Length && TextSearch.IsIdentifierAt(code, nameIndex, name, false, true))
		{
			int LCB;
			string genericArguments;
			LCB = ExpressionParser.FindArgumentListStart(code, nameIndex, name, out genericArguments);
			// No argument list after the name means the directive is not applied to this
			// reference.
			if (LCB == -1)
				return false;
			int RCB = Brackets.FindClosing(code, LCB);
			if (RCB == -1)
				return false;
			string oldArguments = Brackets.GetInner(code, LCB, RCB);
			if (oldArguments.Length > 0)
			{
				int oldArgumentsLength = oldArguments.Length;
				string codeBefore = code;
				string newArguments = ArgumentConverter.ConvertArguments(ref code, Info, Parameters, oldArguments, output, lines, ref position, lcb_definitionNameSplit, rcb_definitionNameSplit, out var argumentsChanged, out var friendNameHasChanged, out var outOfOrderNamedArguments, context);
				if (newArguments.Length == 0) // Provided nothing was wrong with the arguments, this means that the conversion attempt failed.
					return false;

				// Out-of-order named arguments give up on this reference, leaving code as
				// ArgumentConverter left it.
				if (outOfOrderNamedArguments)
					return false;

				// When argument conversion changed the code, the old offsets are stale, so the
				// name and the closing parenthesis are found again from the call's previous position,
				// moved past a statement put before the old code.
				if (argumentsChanged || friendNameHasChanged)
				{
					// IndexOf(codeBefore) is the offset of the old text inside the new code, for
					// example 12 when a 12-character statement was put before it; Max with 0
					// covers -1 when the old text no longer appears whole.
					nameIndex = TextSearch.IndexOfIdentifier(code, name, nameIndex + System.Math.Max(code.IndexOf(codeBefore, System.StringComparison.Ordinal), 0), true); // Fix nameIndex to reference the friend's name.
					if (nameIndex == -1)
						return false;

					LCB = ExpressionParser.FindArgumentListStart(code, nameIndex, name, out genericArguments);
					rcbIndex = Brackets.FindClosing(code, LCB) + 1; // Fix rcbIndex to reference the position after the closing parenthesis of the arguments list.
				}

				// Only the text between the parentheses is replaced. rcbIndex then moves by the
				// length change: "a" becoming "a, b" adds 3.
				code = global::StringHelper.Replace(code, LCB + 1, oldArgumentsLength, newArguments);
				rcbIndex += (newArguments.Length - oldArgumentsLength);
			}

			if (!Options.SharedConversionOptions.GenerateOverloadsForOptionalParameters) // Provide Defaults
			{
				// The closing parenthesis is found again because the arguments may have changed
				// length.
				RCB = Brackets.FindClosing(code, LCB);
				string arguments = Brackets.GetArgumentText(code, LCB, RCB);
				int argumentCount;
				if (arguments.Length == 0)
					argumentCount = 0;
				else
					argumentCount = TextSearch.SplitTopLevel(arguments, ',', false).Count;
				// Example: "f(1)" with ParameterCount 3 and defaults "0" and "null" has
				// argumentCount 1 and gains ", 0, null", giving "f(1, 0, null)". With no arguments
				// the first default gets no leading comma.
				if (argumentCount < Info.ParameterCount)
				{
					string additionalArguments = "";
					for (int index = argumentCount; index < Info.ParameterCount; index++)
					{
						if (index > 0)
							additionalArguments += ", ";
						additionalArguments += Parameters[index].DefaultValue;
					}

					// Inserted just before the closing parenthesis, so rcbIndex moves by the same
					// length.
					code = code.Insert(RCB, additionalArguments);
					rcbIndex = rcbIndex + additionalArguments.Length;
				}
			}
		}

		// Auto Convert Extension.
		if (Extension != null)
		{
			// Extension conversion applies to methods and to properties with getter
			// auto-conversion.
			if (Info.IsMethod || Info.IsProperty && AutoConvertGetter)
			{
				if (nameIndex < code.Length && TextSearch.IsIdentifierAt(code, nameIndex, name, false, true))
				{
					// When no right-hand signature part was matched, a method with parameters gets
					// one built from the call site, so overload resolution has something to
					// compare.
					if (Info.IsMethod && rcb_definitionNameSplit.Length == 0 && Info.ParameterCount > 0)
					{
						rcb_definitionNameSplit = SignatureHelper.BuildParameterSignature(code, nameIndex, rcbIndex, Parameters);
					}

					string signatureName = Extension.SignatureName, returnType = Extension.ReturnType, accessThenMethodnessName = Extension.AccessThenMethodness;
					ExtensionConverter convertExtension;
					// If overload resolution picks other signature parts, a one-off unqualified
					// converter is built for them; otherwise the stored extension is used.
					if (SignatureHelper.TryResolveOverload(rcb_definitionNameSplit, Extension.Signature, lcb_definitionNameSplit, ref signatureName, ref returnType, ref accessThenMethodnessName, true))
					{
						convertExtension = new ExtensionConverter(signatureName, returnType, accessThenMethodnessName, new ConverterKey(), false, ConverterFlags.None);
					}
					else
					{
						convertExtension = Extension;
					}

					int previousLcbIndex = lcbIndex;
					ExtensionConverter.Apply(convertExtension, ref code, Info.IsMethod, rcb_definitionNameSplit, ref lcbIndex, ref rcbIndex, Info.IsNested, lines, ref position, output, out handled, context);
					// A handled reference is finished; true tells the caller the directive
					// applied.
					if (handled)
						return true;

					// nameIndex moves by the same amount as lcbIndex. If the name is no longer
					// there, the extension replaced it and the remaining steps are skipped.
					nameIndex = nameIndex + (lcbIndex - previousLcbIndex);
					if (nameIndex < code.Length && !TextSearch.IsIdentifierAt(code, nameIndex, name, false, true))
					{
						return true;
					}
				}
			}
		}

		if (Info.IsProperty && !ignored)
		{
			// Auto Convert Property.
			if (AutoConvertGetter)
			{
				var signatureName = Extension.Modifier + Extension.TypeName + Extension.AccessThenMethodness;
				// The converter is told whether the extension lacks a getter or a setter, and gets
				// the extension's modifier, type name and access parts joined as one signature.
				ArgumentConverter.ConvertPropertyAccess(ref code, name, ref lcbIndex, ref nameIndex, ref rcbIndex, lcb_definitionNameSplit, !Extension.HasGetter, !Extension.HasSetter, lines, ref position, output, signatureName, context);
			}

			if (Extension != null && (!Extension.SuppressSetter || Options.Properties.AllowSetterEscalation))
			{
				// Read-Only Property.
				if (!Extension.IsReadOnly || AssignmentDetector.IsRead(code, name, nameIndex))
				{
					string setterSubstitution;
					if (AutoConvertSetter)
					{
						setterSubstitution = PropertyNames.SetterName(name);
					}
					else
					{
						setterSubstitution = "";
					}
					string getterSubstitution;
					if (AutoConvertGetter)
					{
						getterSubstitution = PropertyNames.GetterName(name);
					}
					else
					{
						getterSubstitution = "";
					}

					// "x = P++" first becomes "x = P;" then "P = P + 1;", so the setter call is a statement.
					Copyright_LorriVik_g1586.GetQualifier(code, nameIndex, out string receiver, out int operandStart);
					int contentsStart = nameIndex + name.Length, noLineIndex = -1, oldLength = code.Length;
					Functions.ConvertIncrementOrDecrement(ref code, name, ref operandStart, ref nameIndex, ref contentsStart, receiver, true, true, null, ref noLineIndex, output, "", context);
					// Expanding an increment or decrement lengthens the code, so the name is
					// searched again from the start.
					if (code.Length > oldLength)
						nameIndex = CodeTextSearch.IndexOfWholeWord(code, name, 0, true); // the "P = P + 1;" statement comes first or is the statement
					PropertyRewriter.Rewrite(ref code, name, getterSubstitution, setterSubstitution, nameIndex);
				}

				// Verify Assignment Target Condition.
				if (AutoConvertGetter && TextSearch.IsIdentifierAt(code, nameIndex, PropertyNames.GetterName(name), false, true))
				{
					// Runs only when the name now stands as a getter call, so the assignment
					// rewrite sees the converted form.
					AssignmentRewriter.Rewrite(ref code, Extension.AssignmentTarget, nameIndex, ref rcbIndex);
				}
			}
		}

		// Example: "h.Invoke(x)" becomes "h.invoke(x)", or "h.test(x)" for a predicate; a bare
		// "h(x)" gets ".invoke" or ".test" inserted after the name.
		if (isDelegate) // Delegate
		{
			if (global::StringHelper.EndsWithOrdinal(name, ".Invoke"))
			{
				int _index = global::StringHelper.IndexOfFrom(code, ".Invoke", nameIndex);

				if (Extension != null && Extension.IsPredicate)
				{
					code = global::StringHelper.Replace(code, _index, ".Invoke".Length, ".test");
				}
				else
				{
					code = global::StringHelper.Replace(code, _index, ".Invoke".Length, ".invoke");
				}
			}
			else
			{
				if (Extension != null && Extension.IsPredicate)
				{
					code = code.Insert(nameIndex + name.Length, ".test");
				}
				else
				{
					code = code.Insert(nameIndex + name.Length, ".invoke");
				}
			}
		}

		// Delegate Class Interface Method Prefix
		if (MappedName.Length > 0 && !Info.IsProperty && nameIndex < code.Length && TextSearch.IsIdentifierAt(code, nameIndex, name, false, true))
		{
			string memberTypeName = "";
			if (MappedName.Length > 0)
			{
				// With an empty left split, the enclosing prefix is added only when the registry
				// reports the mapped name as undefined or outside this type; otherwise only the
				// name is replaced.
				if (lcb_definitionNameSplit.Length == 0) // The member is defined in this defined type and not in some base class.
				{
					if (TypeRegistry.Instance.IsUndefinedType(MappedName) || TypeRegistry.Instance.IsOutsideType(Info._name, MappedName)) // The member is not defined as a class, interface, enum, etc. within this defined type. Thus, since it is not seen, it must exist outside of this defined type.
					{
						if (Info.IsNested)
							memberTypeName = TargetName;
						else
							memberTypeName = Keywords.EnclosingTypeName;
					}
				}

				code = global::StringHelper.Replace(code, nameIndex, name.Length, MappedName);
			}

			if (memberTypeName.Length > 0)
			{
				code = code.Insert(nameIndex, memberTypeName + ".");
				nameIndex = nameIndex + (memberTypeName + ".").Length;
			}
		}

		// Reaching the end means the directive applied, whether or not any step changed code.
		return true;
	}

	/// <summary>
	/// Matches the name only at the given nameIndex, in global scope. Returns true only when
	/// ApplyToReference accepted the reference; getter statements are converted only when that
	/// reference was not already handled.
	/// </summary>
	public bool ApplyToGlobalReference(ref string code, ref int nameIndex, StringBuilder output, string qualifier, List<string> lines, ref int position, bool allowPartial, out bool handled, ConversionContext context)
	{
		handled = false;
		if (Info.IsStaticImport)
			return false; // This allows for the removal of this function typename prefix in a static using.
		if (!ignored && TargetName.Length > 0 && ReferenceMatcher.TryMatch(code, Info._name, nameIndex, ReferenceScope.Global, DirectiveLine, DirectiveLineNumber, SourceLines, out var LCB_DEF, out var LCB_REF, out var RCB_REF, out var RCB_DEF, true, qualifier, Info, allowPartial, CodeOrigin.UserCode, Parameters, StripTypeArguments, KeepTypeArguments, false, false))
		{
			if (ApplyToReference(ref code, Info._name, LCB_DEF, RCB_DEF, ReferenceScope.Global, output, lines, ref position, ref LCB_REF, ref nameIndex, ref RCB_REF, false, out handled, context))
			{
				if (handled)
					return true;

				if (Info.IsProperty && AutoConvertGetter)
				{
					ConvertStatements(ref code, Info._name);
				}

				return true;
			}
		}
		return false;
	}

	public void ApplyToClassLevel(ref string code, StringBuilder output, string qualifier, bool isStaticContext, List<string> lines, int lineIndex, ref int position, bool allowPartial, out bool handled, ConversionContext context)
	{
		handled = false;
		if (Info.IsStaticImport)
			return; // This allows for the removal of this function typename prefix in a static using.

		// A quick presence check avoids the full scan when the name does not occur.
		if (TextSearch.IndexOfIdentifier(code, Info._name, 0, true) > -1)
		{
			ApplyDirectives(ref code, Info._name, ReferenceScope.ClassLevel, qualifier, isStaticContext, allowPartial, output, lines, lineIndex, ref position, out handled, false, context);
		}
	}

	/// <summary>
	/// Nested instances scan at class scope with the local qualifier. Others scan globally with the
	/// global qualifier, and only when they apply globally or to nested types.
	/// </summary>
	public void ApplyToNestedOrGlobal(ref string code, StringBuilder output, string qualifier, string globalQualifier, bool isStaticContext, List<string> lines, int lineIndex, ref int position, bool allowPartial, out bool handled, ConversionContext context)
	{
		handled = false;
		if (Info.IsStaticImport)
			return; // This allows for the removal of this function typename prefix in a static using.

		if (Info.IsNested) // is nested
		{
			if (TextSearch.IndexOfIdentifier(code, Info._name, 0, true) > -1)
			{
				ApplyDirectives(ref code, Info._name, ReferenceScope.ClassLevel, qualifier, isStaticContext, allowPartial, output, lines, lineIndex, ref position, out handled, false, context);
			}
		}
		else if (AppliesGlobally || AppliesToNestedTypes)
		{
			if (TextSearch.IndexOfIdentifier(code, Info._name, 0, true) > -1)
			{
				ApplyDirectives(ref code, Info._name, ReferenceScope.Global, globalQualifier, isStaticContext, allowPartial, output, lines, lineIndex, ref position, out handled, false, context);
			}
		}
	}

	/// <summary>
	/// Resets every parameter's state, so the next call site starts from fresh parameters; a null
	/// or empty list is a no-op.
	/// </summary>
	public void ResetParameters()
	{
		if (Parameters == null || Parameters.Count == 0)
			return;

		for (int index = 0; index < Parameters.Count; index++)
			Parameters[index].Reset();
	}

	/// <summary>
	/// Replaces the extension with one built from the session's signatureless name at the stored
	/// index. An index of -1 or an empty name keeps the current extension.
	/// </summary>
	public void ResolveSignaturelessExtension()
	{
		if (Extension.Signature.SignaturelessIndex > -1)
		{
			var signatureless = ConversionSession.Instance.GetSignaturelessName(Extension.Signature.SignaturelessIndex);
			if (signatureless.Length > 0)
			{
				ExpressionParser.SplitSignature(signatureless, out var signatureName, out var returnTypeName, out var accessThenMethodnessName);
				Extension = new ExtensionConverter(signatureName, returnTypeName, accessThenMethodnessName, new ConverterKey(), false, ConverterFlags.None);
			}
		}
	}
}
