/*
 * Rewrites uses of a C# member into their replacement text, tracks the state of emitted code
 * blocks, and records recognized attributes. MethodReplacementRule builds its MethodReplacement
 * lazily and re-resolves it against generic type arguments. It then rewrites a matched call,
 * property access or member reference in place, and moves the caller's position by the same amount
 * the match start moved. Its argument path reorders and completes the argument list, declares out
 * variables, converts each argument to its parameter type and wraps ref and out arguments before
 * splicing the rejoined list back. CodeBlock holds a block's kind and state and rewrites case
 * labels for enum switches, and AttributeFlags sets a flag for each known attribute name.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
#nullable enable
namespace CSharpToJavaLogic;
using TypeConverter = TargetTypeLiteralConverter;
using ConversionContext = DeclaredTypeRecord;

internal sealed class MethodReplacementRule : Converter_Statement
{
	/// <summary>
	/// Cache for the replacement built on the first qualifying read of Replacement; it stays null
	/// while the rule is not applicable or the prefix is empty.
	/// </summary>
	private MethodReplacement? _replacement;
	private readonly string _prefix;
	private readonly string _body;
	private readonly string _suffix;
	private readonly bool _replacementIsStatic;
	/// <summary>
	/// Ensures the replacement is built once; after that Replacement returns the stored instance
	/// even if IsApplicable changes later.
	/// </summary>
	private bool _replacementCreated;

	public MethodReplacementRule(CSToJavaConverter converter, string sourceName, string replacementPrefix, bool isStatic, bool isProperty, string declaringTypeName, string returnTypeName, int maximumArguments, bool hasGetter, bool hasSetter, string replacementBody, string replacementSuffix, IReadOnlyList<ParameterDefinition> parameters, int minimumArguments, ConversionContext context, bool isExtension, bool replacementIsStatic, bool matchesGenerics, bool isInherited)
		: base(converter, sourceName, isStatic, isProperty, declaringTypeName, returnTypeName, maximumArguments, hasGetter, hasSetter, parameters, minimumArguments, context, isExtension, matchesGenerics, isInherited)
	{
		// The raw parts are kept so that MemberType can expose them before any MethodReplacement
		// exists.
		_prefix = replacementPrefix;
		_replacementIsStatic = replacementIsStatic;
		_body = replacementBody;
		_suffix = replacementSuffix;
	}

	/// <summary>
	/// The member's type as the index read it (.NET name, Java type arguments, array suffix),
	/// also while the declaration pre-pass runs, when the replacement is not built yet.
	/// </summary>
	public TypeReference MemberType => new TypeReference(_prefix, _body, _suffix);

	public override MethodReplacement? Replacement
	{
		get
		{
			// A replacement is built only for an applicable rule with a non-empty prefix;
			// otherwise the getter keeps returning the cached value, which starts as null.
			if (IsApplicable && !_replacementCreated && _prefix.Length > 0)
			{
				// The built replacement carries the rule's own Context and static flag, unlike the
				// generic-resolved copies made in ResolveReplacement.
				_replacement = new MethodReplacement(_prefix, _body, _suffix, Context, _replacementIsStatic, MemberKind.None);
				_replacementCreated = true;
			}
			return _replacement;
		}
	}

	/// <summary>
	/// Expects Replacement to be built. It copies the three parts, lets GenericTypeResolver
	/// substitute the type arguments for the matched name, and on success returns a fresh
	/// non-static replacement with an empty context. Otherwise it returns the cached replacement
	/// unchanged.
	/// </summary>
	private MethodReplacement ResolveReplacement(string name, string typeArguments = "")
	{
		MethodReplacement replacement = Replacement!;
		string prefix = replacement.ReplacementPrefix;
		string body = replacement.ReplacementBody;
		string suffix = replacement.Suffix;
		if (GenericTypeResolver.TryResolve(typeArguments, replacement.GenericParameters, name, ref prefix, ref body, ref suffix, true))
		{
			replacement = new MethodReplacement(prefix, body, suffix, new ConversionContext(), false, MemberKind.None);
		}
		return replacement;
	}

	/// <summary>
	/// Looks for the next call of SourceName from position, matching it as static or as instance.
	/// On a match it rewrites text through MethodReplacement.Apply and returns true. With no match
	/// it returns false and leaves text untouched.
	/// </summary>
	public bool ConvertMethodCall(ref string text, bool isStatement, bool isStatic, string qualifier, StringBuilder insertions, List<string> addedLines, ref int lineIndex, ref int position, ConversionScope scope)
	{
		string name;
		int start, end;
		string typeArguments;
		if (RegularExpressionsHelper.TryFindCall(text, SourceName, position, RegexOptionsFlags.Global, DeclaringTypeName, ReturnTypeName, null, out name, out start, out end, out typeArguments, true, qualifier, ArgumentCount, isStatement, isStatic ? MatchKind.Static : MatchKind.Instance, Parameters, IsExtension, false, false, false))
		{
			// When no type arguments were written explicitly and the member accepts arguments,
			// they are inferred from the argument text between position and the match end.
			if (typeArguments.Length == 0 && ArgumentCount.Maximum > 0)
			{
				typeArguments = GenericTypeResolver.GetTypeArguments(text, position, end, Parameters);
			}
			MethodReplacement replacement = ResolveReplacement(name, typeArguments);
			int originalStart = start;
			bool lengthChanged;
			MethodReplacement.Apply(replacement, ref text, true, typeArguments, ref start, ref end, TargetName, addedLines, ref lineIndex, insertions, out lengthChanged, scope);
			// Keeps position aligned with the rewritten text. For example, if Apply moves start
			// from 10 to 14, position also advances by 4.
			position = position + (start - originalStart);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Handles three cases. A static property is replaced directly when properties stay properties.
	/// Otherwise the access is converted to getter and setter calls and then adjusted by prefix,
	/// suffix or rename rules. When no getter call ends up at position, the replacement is applied
	/// as a call.
	/// </summary>
	public bool ConvertPropertyAccess(ref string text, bool isStatement, bool isStatic, string qualifier, StringBuilder insertions, List<string> addedLines, ref int lineIndex, ref int position, ConversionScope scope)
	{
		string name;
		int start, end;
		string typeArguments;
		if (RegularExpressionsHelper.TryFindCall(text, SourceName, position, RegexOptionsFlags.Global, DeclaringTypeName, ReturnTypeName, null, out name, out start, out end, out typeArguments, true, qualifier, ArgumentCount, isStatement, isStatic ? MatchKind.Static : MatchKind.Instance, null, false, false, false, false))
		{
			int originalStart = start;
			MethodReplacement replacement = ResolveReplacement(name, "");
			// The false argument applies the replacement in reference form rather than call form,
			// because the static property stays a property.
			if (isStatic && !Options.Conversion.ConvertPropertiesToMethods)
			{
				bool lengthChanged;
				MethodReplacement.Apply(replacement, ref text, false, "", ref start, ref end, TargetName, addedLines, ref lineIndex, insertions, out lengthChanged, scope);
				position = position + (start - originalStart);
			}
			else
			{
				string getterName;
				if (HasGetter)
				{
					// The full replacement text is passed so that the wrapping helper can see the
					// target form the property will take.
					string replacementText = replacement.ReplacementPrefix + replacement.ReplacementBody + replacement.Suffix;
					TemporaryVariableHelper.WrapPropertyArguments(ref text, SourceName, ref start, ref position, ref end, name, !replacement.LacksGetter, !replacement.LacksSetter, addedLines, ref lineIndex, insertions, replacementText, scope);
				}
				// With no getter, getterName stays empty, so hasGetterCall below is false and the
				// access falls through to a plain Apply.
				if (HasGetter)
				{
					getterName = NameConverter.GetGetterName(SourceName);
				}
				else
				{
					getterName = "";
				}
				if (Options.Conversion.ConvertPropertiesToMethods)
				{
					// The accessor conversion is skipped only for a getter-renaming replacement
					// whose property is read, not assigned, at position; the rename is then done
					// later by GetterRenamer.
					if (!replacement.RenamesGetter || SymbolTable.IsAssignedAt(text, SourceName, position))
					{
						string setterName;
						if (HasSetter)
						{
							setterName = NameConverter.GetSetterName(SourceName);
						}
						else
						{
							setterName = "";
						}
						PropertyAccessConverter.ConvertAccess(ref text, SourceName, getterName, setterName, position);
					}
				}
				// The getter-specific rewrites below run only if the getter name now appears as an
				// identifier at position, that is, only if the accessor conversion actually
				// produced a getter call.
				bool hasGetterCall = HasGetter && TextSearch.ContainsIdentifierAt(text, position, getterName, false, true);
				if (hasGetterCall)
				{
					ArgumentRewriter.ApplyArgumentMapping(ref text, replacement.ArgumentMapping, position, ref end);
				}
				if (hasGetterCall)
				{
					if (replacement.AppliesPrefixConversion)
					{
						// The search starts at index 0, so this finds the first getter call in the
						// whole text, not necessarily the one at position.
						int getterIndex = TextSearch.IndexOfIdentifier(text, getterName + "(", 0, true);
						if (getterIndex > -1 && IdentifierHelper.IsStandaloneAt(text, getterIndex))
						{
							// The identifier before the getter call is the receiver. The wrap
							// spans from that receiver's last occurrence before the call through
							// the call's closing parenthesis.
							string target = CodeNavigator.GetPrecedingIdentifier(text, getterIndex - 1, NavigationOptions.None);
							int openIndex = text.IndexOf('(', getterIndex);
							int closeIndex = BracketHelper.FindClosingParen(text, openIndex);
							// With no matching closing parenthesis, nothing is wrapped.
							if (closeIndex > -1)
							{
								int endIndex = closeIndex + 1;
								int targetIndex = StringComparisonService.LastIndexOf(text, target, getterIndex);
								CallWrapper.WrapPrefix(ref text, getterName, true, ref targetIndex, ref endIndex);
							}
						}
					}
					else if (replacement.AppliesSuffixConversion)
					{
						int getterIndex = TextSearch.IndexOfIdentifier(text, getterName + "(", 0, true);
						if (getterIndex > -1 && IdentifierHelper.IsStandaloneAt(text, getterIndex))
						{
							string target = CodeNavigator.GetPrecedingIdentifier(text, getterIndex - 1, NavigationOptions.None);
							int openIndex = text.IndexOf('(', getterIndex);
							int closeIndex = BracketHelper.FindClosingParen(text, openIndex);
							if (closeIndex > -1)
							{
								int endIndex = closeIndex + 1;
								int targetIndex = StringComparisonService.LastIndexOf(text, target, getterIndex);
								CallWrapper.WrapSuffix(ref text, getterName, true, ref targetIndex, ref endIndex);
							}
						}
					}
					else if (replacement.RenamesGetter)
					{
						// The getter call is renamed to the replacement prefix.
						GetterRenamer.Rename(ref text, getterName, replacement.ReplacementPrefix);
					}
				}
				else
				{
					bool lengthChanged;
					// With no getter call present, the whole access is replaced in call form, and
					// position follows the shift of start as in ConvertMethodCall.
					MethodReplacement.Apply(replacement, ref text, true, "", ref start, ref end, TargetName, addedLines, ref lineIndex, insertions, out lengthChanged, scope);
					position = position + (start - originalStart);
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Matches a bare reference to the member (not a call) and replaces it in reference form.
	/// </summary>
	public bool ConvertMemberReference(ref string text, bool isStatement, bool isStatic, string qualifier, StringBuilder insertions, List<string> addedLines, ref int lineIndex, ref int position, ConversionScope scope)
	{
		string name;
		int start, end;
		if (RegularExpressionsHelper.TryFindReference(text, SourceName, position, RegexOptionsFlags.Global, TargetName, DeclaringTypeName, ReturnTypeName, null, out name, out start, out end, true, qualifier, isStatement, isStatic ? MatchKind.Static : MatchKind.Instance, false))
		{
			MethodReplacement replacement = ResolveReplacement(name, "");
			int originalStart = start;
			bool lengthChanged;
			MethodReplacement.Apply(replacement, ref text, false, "", ref start, ref end, TargetName, addedLines, ref lineIndex, insertions, out lengthChanged, scope);
			position = position + (start - originalStart);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Works on a call already renamed to ConvertedSourceName. Top-level commas are counted, so "a,
	/// f(b, c)" gives 2. The count must lie between the minimum and maximum argument counts and the
	/// qualifier must match the declaring type. An empty argument list returns false.
	/// </summary>
	public bool ConvertConvertedCallArguments(ref string text, int nameIndex, string qualifier, StringBuilder insertions, List<string> addedLines, ref int lineIndex, int declarationLevel, ConversionScope scope, int openIndex)
	{
		string arguments = BracketHelper.GetParenthesizedContent(text, openIndex);
		if (arguments.Length > 0)
		{
			int count = TextSearch.SplitTopLevel(arguments, ',', false).Count;
			if (count <= ArgumentCount.Maximum && !(count < ArgumentCount.Minimum) && StatementParser.MatchesQualifier(qualifier, DeclaringTypeName) && ConvertArguments(ref text, "", true, nameIndex, insertions, addedLines, ref lineIndex, declarationLevel, scope))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches the original C# call first and then converts its arguments under SourceName.
	/// </summary>
	public bool ConvertCallArguments(ref string text, int nameIndex, string qualifier, bool isStatement, StringBuilder insertions, List<string> addedLines, ref int lineIndex, bool isStatic, int declarationLevel, ConversionScope scope)
	{
		string name;
		int start, end;
		string typeArguments;
		if (RegularExpressionsHelper.TryFindCall(text, SourceName, nameIndex, RegexOptionsFlags.Global, DeclaringTypeName, ReturnTypeName, null, out name, out start, out end, out typeArguments, true, qualifier, ArgumentCount, isStatement, isStatic ? MatchKind.Static : MatchKind.Instance, Parameters, IsExtension, false, false, false) && ConvertArguments(ref text, name, false, nameIndex, insertions, addedLines, ref lineIndex, declarationLevel, scope))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rewrites the argument list after the name at nameIndex. It returns false when there are no
	/// parameters, no argument list, a reorder failure, an ambiguous extension call, or a call name
	/// lost after a line insertion. Otherwise it returns true, even when nothing changed.
	/// </summary>
	private bool ConvertArguments(ref string text, string name, bool useConvertedName, int nameIndex, StringBuilder insertions, List<string> addedLines, ref int lineIndex, int declarationLevel, ConversionScope scope)
	{
		string searchName;
		if (useConvertedName)
		{
			searchName = ConvertedSourceName;
		}
		else
		{
			searchName = SourceName;
		}
		if (Parameters == null)
		{
			return false;
		}
		int openIndex;
		string typeArguments;
		openIndex = CodeNavigator.FindArgumentListStart(text, nameIndex, searchName, out typeArguments);
		if (openIndex == -1)
		{
			return false;
		}
		string arguments = BracketHelper.GetParenthesizedContent(text, openIndex);
		// The length is taken before reordering or any rewriting, so the final ReplaceRange
		// overwrites exactly the argument text as it stood in the source.
		int originalLength = arguments.Length;
		List<int> positions;
		bool reorderFailed;
		NamedArgumentHelper.Reorder(ref arguments, ArgumentCount.Maximum, Parameters, out positions, out reorderFailed);
		if (reorderFailed)
		{
			return false;
		}
		List<string>? argumentList;
		bool changed, defaultsAdded, refArgumentsInserted, linesInserted;
		if (!string.IsNullOrWhiteSpace(arguments))
		{
			argumentList = TextSearch.SplitTopLevel(arguments, ',', false);
			for (int index = 0; index < argumentList.Count; index++)
			{
				argumentList[index] = argumentList[index].Trim();
			}
			// Only converted-name extension calls are checked. If it is unclear whether the
			// receiver is among the arguments, conversion stops.
			if (useConvertedName && IsExtension && ArgumentCount.Maximum > 0 && ExtensionCallHelper.IsAmbiguous(argumentList, ArgumentCount, Parameters))
			{
				return false;
			}
		}
		else
		{
			argumentList = null;
		}
		changed = false;
		defaultsAdded = false;
		ArgumentRewriter.AddDefaultArguments(ArgumentCount.Maximum, ref argumentList, Parameters, ref changed);
		if (changed)
		{
			defaultsAdded = true;
		}
		// A null list after defaults are added means there were no arguments and none to add,
		// which counts as success with no edit.
		if (argumentList == null)
		{
			return true;
		}
		refArgumentsInserted = false;
		linesInserted = false;
		// Per-argument work runs when arguments were written or defaults were added.
		if (arguments.Length > 0 | defaultsAdded)
		{
			for (int index = 0; index < argumentList.Count; index++)
			{
				string argument = argumentList[index].Trim();
				// Out-variable declarations are split out only when an insertions buffer is given.
				// An argument such as "out int x" splits into three parts. "out var x" takes its
				// type from the parameter: a parameter whose parts read "int" yields the inserted
				// line "int x;", and the argument becomes "out x".
				if (insertions != null && StringComparisonService.StartsWith(argument, Keywords.Out + " "))
				{
					List<string> parts = TextSearch.SplitTopLevel(argument, ' ', false);
					if (parts.Count == 3)
					{
						changed = true;
						string type = parts[1].Trim();
						string typePrefix, typeBody, typeSuffix;
						if (type == "var")
						{
							type = Parameters[index].Prefix + Parameters[index].Body + Parameters[index].Suffix;
							typePrefix = Parameters[index].Prefix;
							typeBody = Parameters[index].Body;
							typeSuffix = Parameters[index].Suffix;
						}
						else
						{
							CodeNavigator.SplitType(type, out typePrefix, out typeBody, out typeSuffix);
						}
						string variableName = parts[2].Trim();
						argument = Keywords.Out + " " + variableName;
						argumentList[index] = argument;
						InsertionPoint insertionPoint = CodeNavigator.FindInsertionPoint(text);
						string declaration = type + " " + variableName + ";";
						declaration = StatementFormatter.Format(declaration, true, null, false);
						bool inserted;
						CodeNavigator.InsertStatement(ref text, insertionPoint, insertions, declaration, addedLines, lineIndex, out inserted, scope, "", "");
						// The new variable is registered at the current declaration level so that
						// later lookups know its type.
						TypeRegistry.Instance.RegisterVariable(variableName, typeBody, typeSuffix, false, typePrefix, false, declarationLevel, MemberKind.None);
						if (inserted)
						{
							linesInserted = true;
							// Inserting a statement shifts the text, so the call name is searched
							// again starting past its old position. If the name can no longer be
							// found, the conversion fails.
							nameIndex = TextSearch.IndexOfIdentifier(text, searchName, nameIndex + searchName.Length, true);
							if (nameIndex == -1)
							{
								return false;
							}
							openIndex = CodeNavigator.FindArgumentListStart(text, nameIndex, searchName);
							arguments = BracketHelper.GetRawParenthesizedContent(text, openIndex);
						}
					}
				}
			}
			for (int index = 0; index < argumentList.Count; index++)
			{
				string argument = argumentList[index].Trim();
				TypeConverter? converter;
				string typePrefix, typeBody, typeSuffix;
				// For a params parameter, arguments from index Minimum onward are converted to the
				// type of the parameter at Minimum, with the suffix dropped. A single last
				// argument at Minimum that splits with a non-empty tail is taken as an explicit
				// array and left as written.
				if (ArgumentCount.HasParamsArray)
				{
					bool isExplicitArray = false;
					string head, body, tail;
					if (index == ArgumentCount.Minimum && index == argumentList.Count - 1 && StatementParser.TrySplit(argument, out head, out body, out tail, false, false) && tail.Length > 0)
					{
						isExplicitArray = true;
					}
					if (index >= ArgumentCount.Minimum)
					{
						if (!isExplicitArray && argument != null && new TypeConverter(Parameters[ArgumentCount.Minimum].Prefix, Parameters[ArgumentCount.Minimum].Body, "").TryConvert(ref argument, typeArguments, true, false))
						{
							changed = true;
						}
						argumentList[index] = argument!;
						continue;
					}
				}
				typePrefix = Parameters[index].Prefix;
				typeBody = Parameters[index].Body;
				typeSuffix = Parameters[index].Suffix;
				// When the parameter's generics resolve against the call's type arguments, a
				// converter is built for the concrete type; otherwise the parameter's stored
				// converter is used.
				if (GenericTypeResolver.TryResolve(typeArguments, Parameters[index].GenericParameters, name, ref typePrefix, ref typeBody, ref typeSuffix, false))
				{
					converter = new TypeConverter(typePrefix, typeBody, typeSuffix);
				}
				else
				{
					converter = Parameters[index].Converter;
				}
				// Ref and out arguments are never type-converted, because they are wrapped below
				// instead.
				if (converter != null && argument != null && !Parameters[index].IsRef && !Parameters[index].IsOut && converter.TryConvert(ref argument, typeArguments, true, false))
				{
					changed = true;
				}
				if (Parameters[index].IsRef || Parameters[index].IsOut)
				{
					// TryGetValue calls and arguments already named tempRef_ or tempOut_ are left
					// alone. A ref or out argument written without its keyword hits the continue,
					// which keeps the list entry unchanged.
					if (searchName != "TryGetValue" && !StringComparisonService.StartsWith(argument, "tempRef_") && !StringComparisonService.StartsWith(argument, "tempOut_"))
					{
						if (StringComparisonService.StartsWith(argument, Keywords.Ref + " "))
						{
							argument = argument!.Substring(Keywords.Ref.Length + 1);
						}
						else
						{
							if (!StringComparisonService.StartsWith(argument, Keywords.Out + " "))
							{
								continue;
							}
							argument = argument!.Substring(Keywords.Out.Length + 1);
						}
						bool inserted;
						// Receives the argument without its keyword, together with the original
						// entry, and the parameter type built from prefix, body and suffix.
						TemporaryVariableHelper.WrapRefArgument(ref argument, argumentList[index], typePrefix + typeBody + typeSuffix, ref text, insertions, addedLines, ref lineIndex, Parameters[index].IsRef, Parameters[index].IsOut, out inserted, ref refArgumentsInserted, scope);
						if (inserted)
						{
							linesInserted = true;
						}
						changed = true;
					}
				}
				argumentList[index] = argument!;
			}
		}
		if (changed)
		{
			// The arguments are rejoined with ", ", so ["a", "b"] becomes "a, b".
			string joined = "";
			for (int index = 0; index < argumentList.Count; index++)
			{
				joined += argumentList[index];
				if (index < argumentList.Count - 1)
				{
					joined += ", ";
				}
			}
			// After any line insertion, offsets are stale, so the name is searched again from the
			// start of the text and its first occurrence is used.
			if (linesInserted | refArgumentsInserted)
			{
				nameIndex = TextSearch.IndexOfIdentifier(text, searchName, 0, true);
				if (nameIndex == -1)
				{
					return false;
				}
				openIndex = CodeNavigator.FindArgumentListStart(text, nameIndex, searchName);
			}
			// Replaces originalLength characters just after the opening parenthesis with the
			// rebuilt list.
			text = StringComparisonService.ReplaceRange(text, openIndex + 1, originalLength, joined);
		}
		return true;
	}
}

/// <summary>
/// One open block during output: its kind, its state (which starts as HeaderState unless given),
/// its header, optional closing text, and the enum type of a switch.
/// </summary>
internal sealed class CodeBlock
{
	public string Header { get; }
	public BlockKind Kind { get; private set; }
	public BlockState State { get; private set; }
	/// <summary>
	/// Set only by the second constructor; it is written before the closing line.
	/// </summary>
	private readonly string _closingText = "";
	/// <summary>
	/// Set by DetectSwitchType. While it is empty, ConvertCaseLabel does nothing.
	/// </summary>
	private string _switchTypeName = "";

	public CodeBlock(BlockKind kind, string header)
	{
		Kind = kind;
		State = BlockState.HeaderState;
		Header = header;
	}

	public CodeBlock(BlockKind kind, string header, string closingText)
	{
		Kind = kind;
		State = BlockState.HeaderState;
		Header = header;
		_closingText = closingText;
	}

	public CodeBlock(BlockKind kind, BlockState state, string header)
	{
		Kind = kind;
		State = state;
		Header = header;
	}

	/// <summary>
	/// A shallow copy in which all fields are copied and the string values are shared.
	/// </summary>
	public CodeBlock Clone => (CodeBlock)this.MemberwiseClone();

	public void AwaitClosingBrace()
	{
		State = BlockState.WaitingForClosingBrace;
	}

	/// <summary>
	/// Only ElseIfBlock is downgraded; any other kind is left unchanged.
	/// </summary>
	public void ChangeElseIfToElse()
	{
		if (Kind == BlockKind.ElseIfBlock)
			Kind = BlockKind.ElseBlock;
	}

	/// <summary>
	/// Namespace blocks get no closing line. A pending trailing comment is appended and then
	/// cleared so it is written only once.
	/// </summary>
	public void AppendClosing(string closingLine, StringBuilder output, ref string trailingComment)
	{
		if (_closingText.Length > 0)
			output.Append(_closingText);
		if (Kind != BlockKind.NamespaceBlock)
			output.Append("\r\n" + closingLine);
		if (trailingComment.Length > 0)
		{
			output.Append(" " + CommentTokens.LineComment + trailingComment);
			trailingComment = "";
		}
	}

	/// <summary>
	/// Removes the switch type qualifier from the case label. It strips the full name and then each
	/// dotted tail of it, so "A.B.Color" removes "A.B.Color.", then "B.Color.", then "Color.". It
	/// then converts the label's name and appends any extra labels the known type supplies.
	/// </summary>
	public void ConvertCaseLabel(ref string line, StringBuilder output, out bool converted)
	{
		converted = false;
		if (_switchTypeName.Length > 0)
		{
			line = TextSearch.ReplaceIdentifier(line, _switchTypeName + ".", "", true, true);
			int dotIndex = -1;
			int caseIndex;
			string label, convertedLabel;
			KnownType? typeInfo;
			while ((dotIndex = _switchTypeName.IndexOf('.', dotIndex + 1)) > -1)
			{
				// On cancellation it returns early, leaving converted false.
				if (AppCore.IsCancelled)
					return;
				string partialName = _switchTypeName.Substring(dotIndex + 1);
				line = TextSearch.ReplaceIdentifier(line, partialName + ".", "", true, true);
			}
			caseIndex = StringComparisonService.IndexOfIgnoreCase(line, Keywords.Case);
			// The label is the text after the case keyword with trailing colons and spaces
			// trimmed, so "case Red:" gives "Red".
			label = line.Substring(caseIndex + Keywords.Case.Length).Trim().TrimEnd(new char[] { ':', ' ' });
			if (NameConverter.TryConvertName(label, out convertedLabel))
				line = TextSearch.ReplaceIdentifier(line, label, convertedLabel, true, true);
			typeInfo = TypeRegistry.Instance.FindType(_switchTypeName, 0);
			if (typeInfo != null)
			{
				// Extra labels are written as further case lines with the same indentation, each
				// name converted the same way as the main label.
				IReadOnlyList<string> additionalLabels = typeInfo.GetAdditionalCaseLabels(_switchTypeName, label);
				if (additionalLabels != null)
				{
					string indentation = TextSearch.GetIndentation(line);
					foreach (string additionalLabel in additionalLabels)
					{
						string caseLabel = additionalLabel;
						string convertedCaseLabel;
						if (NameConverter.TryConvertName(caseLabel, out convertedCaseLabel))
							caseLabel = convertedCaseLabel;
						output.Append("\r\n" + indentation + Keywords.Case + " " + caseLabel + ":");
					}
				}
			}
			converted = true;
		}
	}

	/// <summary>
	/// A keyword statement whose parenthesized body names an enum sets the switch type from that
	/// body. Otherwise the head itself is used when it is an enum type whose registry entry is
	/// missing or is not a plain class.
	/// </summary>
	public void DetectSwitchType(ref string line, string statement, List<string> lines, int lineIndex, ref int nextLineIndex, out bool handled)
	{
		handled = false;
		string head, body, tail;
		if (!StatementParser.IsComment(statement) && StatementParser.TrySplit(statement, out head, out body, out tail, false, false))
		{
			if (StatementParser.IsKeyword(head) && body.Length > 0)
			{
				string typeName = BracketHelper.GetParenthesizedContent(body, 0);
				if (SymbolTable.IsEnumType(typeName))
				{
					_switchTypeName = typeName;
					return;
				}
			}
			else
			{
				string qualifiedTypeName;
				if (SymbolTable.IsEnumType(head, out qualifiedTypeName))
				{
					KnownType? typeInfo = TypeRegistry.Instance.FindType(qualifiedTypeName, 0);
					if (typeInfo == null || !typeInfo.IsPlainClass)
						_switchTypeName = head;
				}
			}
		}
	}
}

internal sealed class AttributeFlags
{
	public bool IsObsolete { get; private set; }
	public bool IsSerializable { get; private set; }
	public bool IsNonSerialized { get; private set; }
	public bool IsWebService { get; private set; }
	public bool IsWebMethod { get; private set; }
	public bool IsFlags { get; private set; }

	/// <summary>
	/// The leading name must equal exactly one of the short, Attribute-suffixed or
	/// namespace-qualified spellings. The first match sets its flag and returns true. Anything else
	/// falls back to a case-insensitive DllImport search anywhere in the text.
	/// </summary>
	public bool TryRecognize(string attribute)
	{
		string attributeName = IdentifierHelper.GetLeadingName(attribute, 0);
		if (attributeName == "Flags" || attributeName == "FlagsAttribute" || attributeName == "System.Flags" || attributeName == "System.FlagsAttribute")
		{
			IsFlags = true;
			return true;
		}
		else if (attributeName == "Obsolete" || attributeName == "ObsoleteAttribute" || attributeName == "System.Obsolete" || attributeName == "System.ObsoleteAttribute")
		{
			IsObsolete = true;
			return true;
		}
		else if (attributeName == "Serializable" || attributeName == "SerializableAttribute" || attributeName == "System.Serializable" || attributeName == "System.SerializableAttribute")
		{
			IsSerializable = true;
			return true;
		}
		else if (attributeName == "NonSerialized" || attributeName == "NonSerializedAttribute" || attributeName == "System.NonSerialized" || attributeName == "System.NonSerializedAttribute")
		{
			IsNonSerialized = true;
			return true;
		}
		else if (attributeName == "WebService" || attributeName == "WebServiceAttribute" || attributeName == "System.Web.Services.WebService" || attributeName == "System.Web.Services.WebServiceAttribute")
		{
			IsWebService = true;
			return true;
		}
		else if (attributeName == "WebMethod" || attributeName == "WebMethodAttribute" || attributeName == "System.Web.Services.WebMethod" || attributeName == "System.Web.Services.WebMethodAttribute")
		{
			IsWebMethod = true;
			return true;
		}
		else
		{
			int dllImportPos = StringComparisonService.IndexOfIgnoreCase(attribute, "DllImport");
			if (dllImportPos == -1)
				dllImportPos = StringComparisonService.IndexOfIgnoreCase(attribute, "DllImportAttribute");
			if (dllImportPos > -1)
			{
				int openingBrace = attribute.IndexOf('(', dllImportPos);
				if (openingBrace > -1)
				{
					// The library is read only when the first non-space character after the
					// opening parenthesis is a double quote, that is, when the first argument is a
					// string literal.
					if (TextSearch.NextNonWhiteSpaceChar(attribute, openingBrace + 1).ToString() == "\"")
					{
						int quotePos = StringComparisonService.IndexOfIgnoreCase(attribute, "\"", openingBrace);
						DllImportLibrary = TextSearch.ReadStringLiteral(attribute.Substring(quotePos));
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Empty input is ignored, and others are bracketed and space-separated, so "Foo" followed by
	/// "Bar(1)" gives "[Foo] [Bar(1)]".
	/// </summary>
	public void AddUnconverted(string attribute)
	{
		if (attribute.Length > 0)
		{
			if (UnconvertedAttributes.Length > 0)
				UnconvertedAttributes += " ";
			UnconvertedAttributes += "[" + attribute + "]";
		}
	}

	/// <summary>
	/// Defaults to an empty string so that callers can test Length without a null check.
	/// </summary>
	public string DllImportLibrary { get; private set; } = "";
	public string UnconvertedAttributes { get; private set; } = "";
}
