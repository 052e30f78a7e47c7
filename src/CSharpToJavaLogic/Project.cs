using System;
using System.Collections.Generic;
using System.Text;

namespace CSharpToJavaLogic;

/// <summary>
/// The settings and state of one main-pass conversion, and its per-line dispatcher. ProcessLine
/// recognises each line (namespace, using directive, type header, member header, field, event,
/// delegate, enum member, block brace, statement, comment, preprocessor line) and hands it to the
/// converters written for it, then appends the converted line to the output. Nested conversions
/// (lambda bodies) run on SharedSettings, which shares the imports and name mappings of this
/// project but has its own line state; a Stack of clones follows #if branches.
/// </summary>
internal sealed class Project
{
	/// <summary>
	/// The project whose ProcessLine is running; a nested conversion started from a line (a
	/// lambda body) runs on its SharedSettings.
	/// </summary>
	internal static Project Current { get; private set; }

	private Project _sharedSettings;
	private ConversionContext _context = new ConversionContext();
	private EnumConverter _enumConverter = new EnumConverter();
	private RefOutParameterNames _refOutNames = new RefOutParameterNames();
	private Stack<string> _namespaces = new Stack<string>();

	// The kind and header of the block the next "{" line opens, and a constructor initializer
	// ("base(x)") written as the first statement of the constructor body.
	private BlockKind _pendingBlockKind = BlockKind.UnknownBlock;
	private string _pendingBlockHeader = "";
	private string _pendingConstructorCall = "";

	// Attribute sections ("[Obsolete]") waiting for the declaration they belong to.
	private string _pendingAttributes = "";

	// The member whose body is being converted is static (for the symbol conversions).
	private bool _inStaticMember;

	private bool _inBlockComment;
	private bool _documentationWaitsForMethod;
	private bool _topLevelStatementReported;
	private bool _packageClosed;
	private int _skippedBlockDepth;
	private HashSet<string> _loadedLibraries = new HashSet<string>();
	// The struct being converted declares constructors, and one of them has no parameters.
	private bool _structHasConstructor;
	private bool _structHasParameterlessConstructor;

	public Project()
	{
		Initialize(false);
	}

	/// <summary>
	/// The imports the converted lines need (java.util, java.io, ...), shared with nested
	/// conversions.
	/// </summary>
	public NamespaceImportList ImportTracker { get; private set; } = new NamespaceImportList();

	/// <summary>
	/// The namespaces of the file, outermost first; popped and joined with '.' they give the
	/// Java package.
	/// </summary>
	public Stack<string> PackageNames { get; private set; } = new Stack<string>();

	/// <summary>
	/// Documentation-comment lines (with their markers) waiting for the declaration they
	/// document; written just before it.
	/// </summary>
	public List<string> DocumentationComments { get; private set; } = new List<string>();

	/// <summary>
	/// The user's type renames (source name to Java name).
	/// </summary>
	public IReadOnlyDictionary<string, string> TypeNameMappings => JavaNameRules.TypeRenames;

	/// <summary>
	/// The user's member renames (source name to Java name).
	/// </summary>
	public IReadOnlyDictionary<string, string> MemberNameMappings => JavaNameRules.MemberRenames;

	/// <summary>
	/// The fields made of the [assembly: ...] attributes of an AssemblyInfo file, written as the
	/// AssemblyInfo class after the main pass (cleared per file).
	/// </summary>
	public static List<string> AssemblyInfoFields { get; } = new List<string>();

	/// <summary>
	/// The "using static" directives of the file, given to each class context.
	/// </summary>
	public HashSet<Copyright_LorriVik_g376> StaticUsings { get; private set; } = new HashSet<Copyright_LorriVik_g376>();

	/// <summary>
	/// True when the text is a snippet: code outside a type is converted as members or
	/// statements.
	/// </summary>
	public bool TreatAsSnippet { get; private set; }

	/// <summary>
	/// The project nested conversions run on: it shares the imports, usings and name mappings of
	/// this project and has its own line state (Initialize resets it for each nested text).
	/// </summary>
	public Project SharedSettings
	{
		get
		{
			if (_sharedSettings == null)
			{
				_sharedSettings = new Project();
				_sharedSettings.ImportTracker = ImportTracker.Clone;
				_sharedSettings.StaticUsings = StaticUsings;
			}
			return _sharedSettings;
		}
	}

	/// <summary>
	/// Resets the line state for a new text; treatAsSnippet allows code outside any type.
	/// </summary>
	public void Initialize(bool treatAsSnippet)
	{
		TreatAsSnippet = treatAsSnippet;
		_context = new ConversionContext();
		_enumConverter = new EnumConverter();
		_refOutNames = new RefOutParameterNames();
		_namespaces = new Stack<string>();
		_pendingBlockKind = BlockKind.UnknownBlock;
		_pendingBlockHeader = "";
		_pendingConstructorCall = "";
		_pendingAttributes = "";
		_inStaticMember = false;
		_inBlockComment = false;
		_documentationWaitsForMethod = false;
		_topLevelStatementReported = false;
		_packageClosed = false;
		_skippedBlockDepth = 0;
		DocumentationComments.Clear();
	}

	/// <summary>
	/// A copy of the line state, taken at "#if" so that each branch starts from the same state.
	/// The imports, package names, pending documentation and shared settings stay shared.
	/// </summary>
	public Project Clone
	{
		get
		{
			Project clone = (Project)MemberwiseClone();
			clone._context = CopyContext(_context);
			clone._enumConverter = _enumConverter.Clone;
			clone._namespaces = new Stack<string>(new Stack<string>(_namespaces));
			return clone;
		}
	}

	private static ConversionContext CopyContext(ConversionContext context)
	{
		ConversionContext copy = new ConversionContext();
		CodeBlock[] blocks = context.LevelStarts.ToArray();
		for (int i = blocks.Length - 1; i >= 0; i--)
		{
			copy.LevelStarts.Push(blocks[i].Clone);
		}
		foreach (KeyValuePair<string, int> count in context.RefTempNameCounts)
		{
			copy.RefTempNameCounts.Add(count.Key, count.Value);
		}
		foreach (KeyValuePair<string, int> count in context.OutTempNameCounts)
		{
			copy.OutTempNameCounts.Add(count.Key, count.Value);
		}
		return copy;
	}

	/// <summary>
	/// Forgets how many ref and out temporaries ("tempRef_x2") the nested conversions of the
	/// current line's project have named, so the next nested text starts from the first name.
	/// </summary>
	internal static void ResetTemporaryNames()
	{
		if (Current != null)
		{
			ConversionContext nestedContext = Current.SharedSettings._context;
			nestedContext.RefTempNameCounts.Clear();
			nestedContext.OutTempNameCounts.Clear();
		}
	}

	/// <summary>
	/// True when the current line is inside an enum body.
	/// </summary>
	internal bool IsInsideEnum => _context.LevelStarts.Count > 0 && _context.LevelStarts.Peek().Kind == BlockKind.EnumBlock;

	/// <summary>
	/// Converts the line at idx and appends the result to output. The line list may grow or
	/// shrink (accessors inserted, lambda bodies taken out) and idx may move past lines this call
	/// consumed.
	/// </summary>
	public void ProcessLine(ref string line, List<string> lines, ref int idx, StringBuilder output, bool removeHelperClasses, bool usePackage, ref bool lambdaNeedsBraces, ref bool waitMethodBlockEnd, string topLevelClass)
	{
		Project previous = Current;
		Current = this;
		string original = line;
		try
		{
			_g387.CurrentLine = line;
			StringUtils.Indent = CodeTextSearch.GetIndentation(line);
			ProcessLineCore(ref line, lines, ref idx, output, usePackage && !removeHelperClasses, ref waitMethodBlockEnd);
		}
		catch (Exception) when (!AppCore.IsCancelled)
		{
			// As in the final pass, a line a converter fails on is written as it came, after the
			// "could not be converted" note.
			ConversionIssueCollector.RecordIssue(ConversionIssue.LineCouldNotBeConverted);
			Write(output, original);
		}
		finally
		{
			Current = previous;
		}
	}

	private void ProcessLineCore(ref string line, List<string> lines, ref int idx, StringBuilder output, bool usePackage, ref bool waitMethodBlockEnd)
	{
		string indent = CodeTextSearch.GetIndentation(line);
		string trimmed = line.Trim();

		if (_inBlockComment)
		{
			bool open = true;
			CodeText.Mask(line, ref open, out _);
			_inBlockComment = open;
			WriteComment(output, line);
			return;
		}
		if (trimmed.Length == 0)
		{
			WriteComment(output, "");
			return;
		}
		if (trimmed[0] == '#')
		{
			ConvertPreprocessorLine(trimmed, indent, output);
			return;
		}
		if (trimmed.StartsWith(LineComments.LineCommentToken, StringComparison.Ordinal))
		{
			bool startsDocumentation = trimmed.StartsWith(LineComments.LineCommentToken + JavaConversionRules.DocCommentStartTag, StringComparison.Ordinal);
			if (startsDocumentation && DocumentationComments.Count == 0)
			{
				_documentationWaitsForMethod = false;
			}
			if (DocumentationComments.Count > 0 || startsDocumentation)
			{
				DocumentationComments.Add(line);
			}
			else
			{
				WriteComment(output, line);
			}
			return;
		}
		if (trimmed.StartsWith("/*", StringComparison.Ordinal))
		{
			bool open = false;
			CodeText.Mask(line, ref open, out _);
			_inBlockComment = open;
			WriteComment(output, line);
			return;
		}
		if (waitMethodBlockEnd)
		{
			SkipBlockLine(line, output, ref waitMethodBlockEnd);
			return;
		}

		string code = CodeText.SplitComment(line, out string comment);
		bool codeOpensComment = false;
		string masked = CodeText.Mask(code, ref codeOpensComment, out _);
		_inBlockComment = codeOpensComment;
		string trimmedCode = code.Trim();

		if (IsInsideEnum)
		{
			ConvertEnumLine(code, masked, comment, lines, idx, output);
			return;
		}
		if (trimmedCode == "{")
		{
			OpenBlock(indent, comment, lines, idx, output);
			return;
		}
		if (trimmedCode.StartsWith('}'))
		{
			CloseBlock(code, comment, lines, ref idx, output);
			return;
		}

		// Attribute sections wait for the declaration they belong to.
		if (masked.TrimStart().StartsWith('['))
		{
			if (TakeAttributeSections(ref code, indent, comment, output))
			{
				return;
			}
			masked = CodeText.Mask(code);
			trimmedCode = code.Trim();
		}

		LineKind kind = Classify(masked, lines, idx);
		switch (kind)
		{
			case LineKind.NamespaceStatement:
				ConvertNamespace(trimmedCode, indent, comment, usePackage, output);
				break;
			case LineKind.UsingDirective:
				ConvertUsingDirective(code, comment, output);
				break;
			case LineKind.ClassHeader:
			case LineKind.StructureHeader:
			case LineKind.InterfaceHeader:
			case LineKind.RecordHeader:
				ConvertTypeHeader(kind, code, indent, comment, output);
				break;
			case LineKind.EnumHeader:
				ConvertEnumHeader(code, indent, comment, output);
				break;
			case LineKind.DelegateDeclaration:
				ConvertDelegate(code, masked, indent, comment, lines, idx, output);
				break;
			case LineKind.EventDeclaration:
				ConvertEvent(code, masked, indent, comment, output);
				break;
			case LineKind.CustomEventHeader:
				StartSkippedBlock(ConversionIssue.EventCannotBeConvertedToJava, line, output, ref waitMethodBlockEnd);
				break;
			case LineKind.ExtensionBlock:
				StartSkippedBlock(ConversionIssue.ExtensionBlock, line, output, ref waitMethodBlockEnd);
				break;
			case LineKind.StandardMethodHeader:
			case LineKind.ConstructorMethodHeader:
			case LineKind.PartialConstructorDefinition:
			case LineKind.OperatorMethodHeader:
			case LineKind.PropertyMethodHeader:
			case LineKind.APIDeclaration:
				ConvertMemberHeader(kind, code, masked, indent, comment, lines, ref idx, output, ref waitMethodBlockEnd);
				break;
			case LineKind.FieldDeclaration:
				ConvertField(code, indent, comment, lines, ref idx, output);
				break;
			default:
				ConvertStatement(code, masked, indent, comment, lines, ref idx, output);
				break;
		}
	}

	/// <summary>
	/// The kind of a code line at the current block level: declarations at namespace and type
	/// level, statements inside member bodies (and at namespace level of a file, as top-level
	/// statements, unless they declare something).
	/// </summary>
	private LineKind Classify(string masked, List<string> lines, int idx)
	{
		BlockKind top = _context.LevelStarts.Count > 0 ? _context.LevelStarts.Peek().Kind : BlockKind.NamespaceBlock;
		bool typeLevel = top == BlockKind.ClassBlock || top == BlockKind.StructBlock || top == BlockKind.InterfaceBlock;
		bool namespaceLevel = top == BlockKind.NamespaceBlock;
		if (!typeLevel && !namespaceLevel)
		{
			return LineKind.MethodLogic;
		}
		LineKind kind = LineClassifier.Classify(masked, ClassContextTracker.Instance.GetClassName());
		if (namespaceLevel && LineClassifier.IsMemberKind(kind))
		{
			// Outside a type only a snippet holds members, and only when written as a
			// declaration (with a modifier, or as a method header followed by its body).
			if (!TreatAsSnippet || !LineClassifier.LooksLikeMemberDeclaration(masked, kind, lines, idx))
			{
				return LineKind.MethodLogic;
			}
		}
		return kind;
	}

	private BlockKind TopKind => _context.LevelStarts.Count > 0 ? _context.LevelStarts.Peek().Kind : BlockKind.UnknownBlock;

	#region writing

	/// <summary>
	/// Appends a converted line: the pending documentation comment first (unless it waits for an
	/// accessor), then the comments of the issues recorded for the line, then the line.
	/// </summary>
	private void Write(StringBuilder output, string text)
	{
		if (!_documentationWaitsForMethod)
		{
			FlushDocumentation(output);
		}
		ConversionIssueCollector.WritePendingIssues(output);
		output.Append("\r\n" + text);
	}

	/// <summary>
	/// Writes the documentation comment waiting for its declaration.
	/// </summary>
	private void FlushDocumentation(StringBuilder output)
	{
		DocumentationCommentHelper.AppendPendingComments(DocumentationComments, output);
		_documentationWaitsForMethod = false;
	}

	private void WriteComment(StringBuilder output, string line)
	{
		if (DocumentationComments.Count > 0)
		{
			DocumentationComments.Add(line);
			return;
		}
		output.Append("\r\n" + line);
	}

	private static string WithComment(string code, string comment)
	{
		return comment.Length > 0 ? code + " " + LineComments.LineCommentToken + comment : code;
	}

	/// <summary>
	/// A line of a block that has no Java equivalent (custom event accessors, extension blocks):
	/// written as a comment until the block closes.
	/// </summary>
	private void StartSkippedBlock(ConversionIssue issue, string line, StringBuilder output, ref bool waitMethodBlockEnd)
	{
		ConversionIssueCollector.RecordIssue(issue);
		_skippedBlockDepth = 0;
		waitMethodBlockEnd = true;
		Write(output, LineComments.CommentOut(line));
	}

	private void SkipBlockLine(string line, StringBuilder output, ref bool waitMethodBlockEnd)
	{
		string masked = CodeText.Mask(line);
		int opened = CodeText.Depth(masked, '{', '}');
		bool hadOpened = _skippedBlockDepth > 0 || masked.IndexOf('{') > -1;
		_skippedBlockDepth += opened;
		output.Append("\r\n" + LineComments.CommentOut(line));
		if (hadOpened && _skippedBlockDepth <= 0)
		{
			_skippedBlockDepth = 0;
			waitMethodBlockEnd = false;
		}
	}

	#endregion

	#region preprocessor lines and attributes

	/// <summary>
	/// A preprocessor line: #region and #endregion become folding comments or go (option
	/// RegionConversion); the conditional directives stay as they are with a note, since Java has
	/// no preprocessor; other directives (#pragma, #nullable, #warning, ...) are commented out.
	/// </summary>
	private void ConvertPreprocessorLine(string directive, string indent, StringBuilder output)
	{
		string text = directive;
		bool isRegion = text.StartsWith("#region", StringComparison.Ordinal);
		if (isRegion || text.StartsWith("#endregion", StringComparison.Ordinal))
		{
			if (Options.CSharpToJavaOptions.RegionConversion == RegionConversionOption.CommentRegion)
			{
				string rest = isRegion ? text.Substring("#region".Length) : text.Substring("#endregion".Length);
				WriteComment(output, indent + LineComments.LineCommentToken + (isRegion ? "region" : "endregion") + rest.TrimEnd());
			}
			return;
		}
		Functions.ConvertUndefine(ref text);
		if (JavaConversionRules.IsPreprocessorDirective(text))
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.NoPreprocessor);
			Write(output, indent + text);
		}
		else
		{
			WriteComment(output, indent + LineComments.CommentOut(text));
		}
	}

	/// <summary>
	/// Takes the attribute sections at the start of code into the pending attributes; an
	/// [assembly: ...] attribute of an AssemblyInfo file becomes a field of the AssemblyInfo
	/// class. True when nothing else is left on the line.
	/// </summary>
	private bool TakeAttributeSections(ref string code, string indent, string comment, StringBuilder output)
	{
		string trimmed = code.TrimStart();
		if (trimmed.StartsWith("[assembly:", StringComparison.Ordinal) || trimmed.StartsWith("[module:", StringComparison.Ordinal))
		{
			if (!JavaConversionHelper.ConvertAssemblyAttribute(code, _g387.Copyright_LorriVik_g391 ?? "", AssemblyInfoFields))
			{
				ConversionIssueCollector.RecordIssue(ConversionIssue.Attributes);
				Write(output, indent + LineComments.CommentOut(WithComment(trimmed, comment)));
			}
			return true;
		}
		string rest = code;
		Functions.ConvertAttributes(ref rest, out AttributeSet attributes, out string sections);
		_pendingAttributes += sections;
		code = indent + rest.TrimStart();
		if (rest.Trim().Length == 0)
		{
			if (comment.Length > 0)
			{
				WriteComment(output, indent + LineComments.LineCommentToken + comment);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// The attributes waiting for the declaration on this line, read again as one set; none are
	/// waiting afterwards.
	/// </summary>
	private AttributeFlags TakeAttributes(out string unconverted)
	{
		string sections = _pendingAttributes;
		_pendingAttributes = "";
		if (sections.Length == 0)
		{
			unconverted = "";
			return new AttributeFlags();
		}
		Functions.ConvertAttributes(ref sections, out AttributeSet attributes, out _);
		unconverted = attributes.UnconvertedAttributes;
		return attributes;
	}

	/// <summary>
	/// The Java annotations of a declaration's attributes: @Deprecated for Obsolete, @WebService
	/// and @WebMethod; attributes without a Java form are written as a comment with a note.
	/// </summary>
	private void WriteAnnotations(AttributeFlags attributes, string unconverted, string indent, StringBuilder output)
	{
		if (attributes.IsObsolete)
		{
			Write(output, indent + "@Deprecated");
		}
		if (attributes.IsWebService)
		{
			Write(output, indent + "@WebService");
		}
		if (attributes.IsWebMethod)
		{
			Write(output, indent + "@WebMethod");
		}
		if (unconverted.Length > 0)
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.Attributes);
			Write(output, indent + LineComments.CommentOut(unconverted));
		}
	}

	#endregion

	#region blocks

	/// <summary>
	/// A "{" line opens the block announced by the header before it. Namespace braces have no
	/// Java counterpart and are not written.
	/// </summary>
	private void OpenBlock(string indent, string comment, List<string> lines, int idx, StringBuilder output)
	{
		BlockKind kind = _pendingBlockKind;
		string closingText = "";
		if (kind == BlockKind.StructBlock)
		{
			// A struct is copied by value: its copies (".clone()") call the clone method written
			// before its closing brace (the declaration scan has registered its fields).
			StringBuilder cloneMethod = new StringBuilder();
			JavaConversionHelper.AppendCloneMethod(ClassContextTracker.Instance.GetClassName(), cloneMethod, indent);
			closingText = cloneMethod.ToString();
		}
		_context.LevelStarts.Push(new CodeBlock(kind, _pendingBlockHeader, closingText));
		if (kind == BlockKind.SwitchBlock)
		{
			// The block of a switch over an enum records that type (from the type of the switch
			// expression); its case labels lose the type qualifier (ConvertCaseLabel).
			string header = _pendingBlockHeader;
			int open = header.IndexOf('(');
			string switchType = "";
			if (open > -1 && !Copyright_LorriVik_g2286.TryGetExpressionType(BracketMatcher.GetInnerText(header, open), out switchType, out _, out _))
			{
				// A property of the class is no variable: the type is the qualifier of the first
				// case label ("case Status.Open:") when the property is declared with that type.
				int labelIndex = lines.FindIndex(idx + 1, line => CodeTextSearch.MatchesAt(line, 0, "case", true, true));
				string label = labelIndex > -1 ? lines[labelIndex].Trim().Substring(4).Split(':')[0].Trim() : "";
				string qualifier = label.Substring(0, Math.Max(0, label.LastIndexOf('.')));
				switchType = SymbolTable.Instance.IsPropertyOfType(BracketMatcher.GetInnerText(header, open), qualifier) ? qualifier : "";
			}
			if (switchType.Length > 0)
			{
				int nextIndex = idx;
				_context.LevelStarts.Peek().DetectSwitchType(ref header, switchType, lines, idx, ref nextIndex, out _);
			}
		}
		_pendingBlockKind = BlockKind.UnknownBlock;
		_pendingBlockHeader = "";
		if (kind != BlockKind.NamespaceBlock)
		{
			Write(output, WithComment(indent + "{", comment));
		}
		else if (comment.Length > 0)
		{
			WriteComment(output, indent + LineComments.LineCommentToken + comment);
		}
		if (_pendingConstructorCall.Length > 0)
		{
			// The constructor initializer becomes the first statement of the body and is
			// converted with it.
			lines.Insert(idx + 1, indent + Formatting.Indent + _pendingConstructorCall + ";");
			_pendingConstructorCall = "";
		}
	}

	/// <summary>
	/// A line starting with "}" closes the innermost block: an enum gets its Java tail, a type
	/// leaves the class context, a member body forgets its locals; the locals of the block go out
	/// of scope. Text after the brace ("} while (x);") is converted as a statement.
	/// </summary>
	private void CloseBlock(string code, string comment, List<string> lines, ref int idx, StringBuilder output)
	{
		string indent = CodeTextSearch.GetIndentation(code);
		string rest = code.Trim().Substring(1).Trim();
		if (rest.Length > 0 && rest != ";" && !rest.StartsWith(')') && !rest.StartsWith(';') && !rest.StartsWith(','))
		{
			ConvertExpressions(ref rest, lines, ref idx, output, false);
			code = indent + "} " + rest;
		}
		if (_context.LevelStarts.Count == 0)
		{
			Write(output, WithComment(code, comment));
			return;
		}
		int depth = _context.LevelStarts.Count;
		CodeBlock block = _context.LevelStarts.Pop();
		if (block.Kind == BlockKind.StructBlock && _structHasConstructor && !_structHasParameterlessConstructor)
		{
			// A C# struct always has its parameterless constructor; a Java class declaring
			// others has not.
			JavaConversionRules.AppendDefaultConstructor(output, indent + Formatting.Indent);
		}
		switch (block.Kind)
		{
			case BlockKind.ClassBlock:
			case BlockKind.StructBlock:
			case BlockKind.InterfaceBlock:
				ClassContextTracker.Instance.PopClass();
				ClassNode.Leave();
				break;
			case BlockKind.NamespaceBlock:
				if (_namespaces.Count > 0)
				{
					_namespaces.Pop();
				}
				if (_namespaces.Count == 0 && PackageNames.Count > 0)
				{
					_packageClosed = true;
				}
				break;
			case BlockKind.MethodBlock:
			case BlockKind.ConstructorBlock:
			case BlockKind.OperatorBlock:
			case BlockKind.PropertyBlock:
				// Parameters are registered at depth 0, so a member body forgets every local.
				SymbolTable.Instance.ExitScope(0);
				_inStaticMember = false;
				_refOutNames.RefNames.Clear();
				_refOutNames.OutNames.Clear();
				break;
		}
		SymbolTable.Instance.ExitScope(depth);
		SymbolTable.Instance.RemoveOutOfScopeGlobals();
		if (block.Kind != BlockKind.NamespaceBlock)
		{
			FlushDocumentation(output);
			ConversionIssueCollector.WritePendingIssues(output);
		}
		block.AppendClosing(code, output, ref comment);
	}

	private static BlockKind BlockKindOfControlHeader(string keyword, string masked)
	{
		switch (keyword)
		{
			case "if": return BlockKind.IfBlock;
			case "else": return StartsWithWord(masked.Trim().Substring(keyword.Length).TrimStart(), "if") ? BlockKind.ElseIfBlock : BlockKind.ElseBlock;
			case "for": return BlockKind.ForBlock;
			case "foreach": return BlockKind.ForEachBlock;
			case "while": return BlockKind.WhileBlock;
			case "do": return BlockKind.DoWhileBlock;
			case "switch": return BlockKind.SwitchBlock;
			case "try": return BlockKind.TryBlock;
			case "catch": return BlockKind.CatchBlock;
			case "finally": return BlockKind.FinallyBlock;
			case "using": return BlockKind.UsingBlock;
			case "lock": return BlockKind.LockBlock;
			case "fixed": return BlockKind.FixedBlock;
			case "checked": return BlockKind.CheckedBlock;
			case "unchecked": return BlockKind.UncheckedBlock;
			default: return BlockKind.UnknownBlock;
		}
	}

	#endregion

	#region declarations

	/// <summary>
	/// "namespace A.B" (or "namespace A.B;") gives the package; a second namespace after the
	/// first has closed cannot share the file in Java and is only noted.
	/// </summary>
	private void ConvertNamespace(string code, string indent, string comment, bool usePackage, StringBuilder output)
	{
		bool fileScoped = code.EndsWith(';');
		string name = code.Substring("namespace".Length).Trim().TrimEnd(';').Trim();
		name = name.Replace(SourcePreprocessor.GlobalScope, "");
		string package = Options.SharedConversionOptions.LowercasePackageNames ? name.ToLowerInvariant() : name;
		if (_packageClosed)
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.FollowingPackageShouldBeSavedToSeparateFile);
			Write(output, indent + LineComments.CommentOut("package " + package + ";"));
		}
		else if (usePackage)
		{
			PackageNames.Push(package);
		}
		_namespaces.Push(_namespaces.Count > 0 ? _namespaces.Peek() + "." + name : name);
		if (!fileScoped)
		{
			_pendingBlockKind = BlockKind.NamespaceBlock;
			_pendingBlockHeader = code;
		}
		if (comment.Length > 0)
		{
			WriteComment(output, indent + LineComments.LineCommentToken + comment);
		}
	}

	/// <summary>
	/// A using directive becomes an import (a .NET namespace has none and is dropped); the
	/// namespace is remembered for the library rewrites, and a "using static" is given to the
	/// class contexts.
	/// </summary>
	private void ConvertUsingDirective(string code, string comment, StringBuilder output)
	{
		string indent = CodeTextSearch.GetIndentation(code);
		string statement = code.Trim();
		if (statement.StartsWith("global ", StringComparison.Ordinal))
		{
			statement = statement.Substring("global ".Length).TrimStart();
		}
		bool isStatic = statement.StartsWith("using static ", StringComparison.Ordinal);
		statement = indent + statement;
		Functions.ConvertUsingDirective(ref statement, out bool noConversion, out string target, out string alias, out bool importedDirectly);
		if (alias.Length == 0 && target.Length > 0)
		{
			ImportedNamespaces.Add(target);
			if (isStatic)
			{
				string name = target;
				int arity = 0;
				int angle = name.IndexOf('<');
				if (angle > -1)
				{
					arity = GenericArgumentText.CountTypeArguments(name.Substring(angle));
					name = name.Substring(0, angle).Trim();
				}
				StaticUsings.Add(new Copyright_LorriVik_g376(name, name, arity));
			}
		}
		if (noConversion)
		{
			return;
		}
		ImportTracker.RemoveNamespaceQualifiers(ref statement);
		Write(output, WithComment(statement, comment));
	}

	/// <summary>
	/// A class, struct, interface or record header: converted by TypeDeclarationConverter, then
	/// the class context enters the type.
	/// </summary>
	private void ConvertTypeHeader(LineKind kind, string code, string indent, string comment, StringBuilder output)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string declaration = code.TrimEnd();
		DeclarationHeaderParser.SplitTypeHeader(declaration.Trim(), out string head, out string genericParameters, out string baseList, out string constraints);
		string name = IdentifierReader.ReadWordEndingAt(head, head.Length - 1);
		List<string> typeParameters = TypeParameterNames(genericParameters);
		int genericCount = typeParameters.Count;
		List<string> baseTypes = baseList.Length > 0 ? CodeTextSearch.SplitTopLevel(baseList, ',', true) : new List<string>();

		TypeKind typeKind;
		BlockKind blockKind;
		switch (kind)
		{
			case LineKind.StructureHeader:
				TypeDeclarationConverter.ConvertStructDeclaration(name, genericCount, ref declaration, out _, out _);
				_structHasConstructor = false;
				_structHasParameterlessConstructor = false;
				typeKind = TypeKind.DotNetStructType;
				blockKind = BlockKind.StructBlock;
				break;
			case LineKind.InterfaceHeader:
				TypeDeclarationConverter.ConvertInterfaceDeclaration(name, genericCount, ref declaration, out _);
				typeKind = TypeKind.InterfaceType;
				blockKind = BlockKind.InterfaceBlock;
				break;
			case LineKind.RecordHeader:
				ConversionIssueCollector.RecordIssue(ConversionIssue.RecordsNotConverted);
				typeKind = TypeKind.RecordType;
				blockKind = BlockKind.ClassBlock;
				break;
			default:
				TypeDeclarationConverter.ConvertClassDeclaration(name, genericCount, ref declaration, out _, out _, out _, out _, out _);
				typeKind = TypeKind.ClassType;
				blockKind = BlockKind.ClassBlock;
				break;
		}
		// The .NET base types get their Java names (IComparable<T> gives java.lang.Comparable<T>)
		// after the converter has told interfaces by their C# names, and so do type arguments (IRepo<string>).
		Copyright_LorriVik_g1136.ReplaceTypeNames(ref declaration);
		StatementConversion.ConvertKeywords(ref declaration);

		if (attributes.IsSerializable && kind != LineKind.InterfaceHeader)
		{
			// [Serializable] is the marker interface java.io.Serializable.
			int implementsWord = CodeTextSearch.IndexOfWholeWord(declaration, "implements", 0, true);
			declaration = implementsWord > -1 ? declaration.Insert(implementsWord + "implements".Length, " java.io.Serializable,") : declaration.TrimEnd() + " implements java.io.Serializable";
		}
		bool isTopLevel = ClassContextTracker.Instance.GetClassName().Length == 0;
		WriteAnnotations(attributes, unconverted, indent, output);
		ImportTracker.RemoveNamespaceQualifiers(ref declaration);
		Write(output, WithComment(indent + declaration.TrimStart(), comment));

		EnterType(name, typeParameters, TypeParameterConstraints(typeParameters, constraints), typeKind, baseTypes, isTopLevel);
		if (declaration.TrimEnd().EndsWith(';'))
		{
			LeaveType();
			return;
		}
		_pendingBlockKind = blockKind;
		_pendingBlockHeader = declaration;
	}

	private void EnterType(string name, List<string> typeParameters, Dictionary<string, List<string>> constraints, TypeKind typeKind, List<string> baseTypes, bool isTopLevel)
	{
		ClassContextTracker.Instance.PushClass(name, typeParameters, constraints, typeKind, typeParameters.Count, false, false, false, baseTypes, StaticUsings);
		_loadedLibraries.Clear();
		if (isTopLevel && _namespaces.Count > 0)
		{
			ClassContextTracker.Instance.Copyright_LorriVik_g706(name, _namespaces.Peek());
		}
		ClassNode.Enter(name);
	}

	private static void LeaveType()
	{
		ClassContextTracker.Instance.PopClass();
		ClassNode.Leave();
	}

	/// <summary>
	/// The names of the type parameters in "&lt;in T, U&gt;" ("T", "U").
	/// </summary>
	internal static List<string> TypeParameterNames(string genericParameters)
	{
		List<string> names = new List<string>();
		string text = genericParameters.Trim();
		if (text.StartsWith('<') && text.EndsWith('>'))
		{
			foreach (string parameter in CodeTextSearch.SplitTopLevel(text.Substring(1, text.Length - 2), ',', true))
			{
				List<(string Word, int Index)> words = CodeText.Words(parameter);
				if (words.Count > 0)
				{
					names.Add(words[words.Count - 1].Word);
				}
			}
		}
		return names;
	}

	/// <summary>
	/// The constraints of each type parameter in "where T : A, B where U : C" ("T" gives "A", "B").
	/// </summary>
	internal static Dictionary<string, List<string>> TypeParameterConstraints(List<string> typeParameters, string constraints)
	{
		Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
		foreach (string typeParameter in typeParameters)
		{
			List<string> bounds = Functions.GetGenericConstraints(constraints, typeParameter);
			if (bounds != null)
			{
				result[typeParameter] = bounds;
			}
		}
		return result;
	}

	/// <summary>
	/// An enum header: EnumConverter opens the enum (its block is on the block stack from here)
	/// and rewrites the header.
	/// </summary>
	private void ConvertEnumHeader(string code, string indent, string comment, StringBuilder output)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string header = code.TrimEnd();
		_enumConverter.BeginEnum(ref header, _context, attributes);
		WriteAnnotations(attributes, unconverted, indent, output);
		Write(output, WithComment(indent + header.Trim(), comment));
	}

	/// <summary>
	/// A line inside an enum: its braces, attributes and members (EnumConverter); the closing
	/// brace writes the Java enum tail.
	/// </summary>
	private void ConvertEnumLine(string code, string masked, string comment, List<string> lines, int idx, StringBuilder output)
	{
		string indent = CodeTextSearch.GetIndentation(code);
		string trimmed = code.Trim();
		if (trimmed == "{")
		{
			Write(output, WithComment(code, comment));
			return;
		}
		if (trimmed.StartsWith('}'))
		{
			FlushDocumentation(output);
			ConversionIssueCollector.WritePendingIssues(output);
			_enumConverter.EndEnum(code, output);
			_context.LevelStarts.Pop();
			output.Append("\r\n" + WithComment(code.TrimEnd(), comment));
			return;
		}
		if (masked.TrimStart().StartsWith('[') && masked.TrimEnd().EndsWith(']') && BracketMatcher.IndexOfMatchingClose(masked, masked.IndexOf('[')) == masked.TrimEnd().Length - 1)
		{
			string sections = code;
			Functions.ConvertAttributes(ref sections, out _, out string raw);
			_pendingAttributes += raw;
			return;
		}
		FlushDocumentation(output);
		AttributeFlags attributes = TakeAttributes(out _);
		string member = code.TrimEnd();
		string trailingComment = comment;
		_enumConverter.ConvertMemberLine(ref member, output, lines, idx, attributes, ref trailingComment, out bool handled);
		if (!handled)
		{
			Write(output, WithComment(member, trailingComment));
		}
	}

	/// <summary>
	/// A delegate declaration becomes a Java functional interface with the signature the symbol
	/// table recorded for it.
	/// </summary>
	private void ConvertDelegate(string code, string masked, string indent, string comment, List<string> lines, int idx, StringBuilder output)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string declaration = code.Trim();
		string name = DeclarationHeaderParser.ElvaLin_g981(declaration);
		string typeParameters = DeclarationHeaderParser.GetTypeParameters(declaration);
		int arity = TypeParameterNames(typeParameters).Count;
		DelegateSymbol symbol = SymbolTable.Instance.GetDelegate(name, arity);
		if (symbol == null)
		{
			SymbolTable.Instance.AddDelegate(declaration, name, lines, idx);
			symbol = SymbolTable.Instance.GetDelegate(name, arity);
		}
		int keyword = CodeTextSearch.IndexOfWholeWord(declaration, "delegate", 0, true);
		string modifiers = keyword > 0 ? declaration.Substring(0, keyword).Trim() : "";
		Functions.ConvertAccessModifiers(ref modifiers, false, false);
		modifiers = CodeTextSearch.ReplaceWholeWord(modifiers, "new", "", false, true).Trim();
		if (modifiers.Length == 0)
		{
			modifiers = "public";
		}
		WriteAnnotations(attributes, unconverted, indent, output);
		FlushDocumentation(output);
		ConversionIssueCollector.WritePendingIssues(output);
		if (symbol == null)
		{
			Write(output, WithComment(indent + declaration, comment));
			return;
		}
		JavaConversionHelper.AppendFunctionalInterface(name, output, indent, modifiers, symbol.Signature, symbol.TypeParameters);
		if (comment.Length > 0)
		{
			output.Append(" " + LineComments.LineCommentToken + comment);
		}
	}

	/// <summary>
	/// A field-like event becomes a field of the Event helper class holding its listeners (the
	/// symbol table converts raising and wiring it).
	/// </summary>
	private void ConvertEvent(string code, string masked, string indent, string comment, StringBuilder output)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string declaration = code.Trim().TrimEnd(';').TrimEnd();
		int keyword = CodeTextSearch.IndexOfWholeWord(declaration, "event", 0, true);
		string modifiers = declaration.Substring(0, keyword).Trim();
		string rest = declaration.Substring(keyword + "event".Length).Trim();
		string name = IdentifierReader.ReadWordEndingAt(rest, rest.Length - 1);
		string delegateType = rest.Substring(0, rest.Length - name.Length).Trim();
		string package = AppCore.HelperClassPackageName;
		string listenerType;
		if (delegateType == "EventHandler" || delegateType == "System.EventHandler")
		{
			listenerType = package + "." + HelperClasses.EventHandlerClassName + "<" + package + "." + HelperClasses.EventArgsClassName + ">";
			HelperClassRegistry.SetWasUsed(HelperClassKind.SystemEventHandler);
			HelperClassRegistry.SetWasUsed(HelperClassKind.SystemEventArgs);
		}
		else if (delegateType.StartsWith("EventHandler<", StringComparison.Ordinal) || delegateType.StartsWith("System.EventHandler<", StringComparison.Ordinal))
		{
			listenerType = package + "." + HelperClasses.EventHandlerClassName + delegateType.Substring(delegateType.IndexOf('<'));
			HelperClassRegistry.SetWasUsed(HelperClassKind.SystemEventHandler);
			HelperClassRegistry.SetWasUsed(HelperClassKind.SystemEventArgs);
		}
		else
		{
			listenerType = delegateType;
		}
		HelperClassRegistry.SetWasUsed(HelperClassKind.EventSimulation);
		Functions.ConvertAccessModifiers(ref modifiers, TypeContext.Current.IsInterface, true);
		string eventType = package + "." + HelperClasses.EventSimulationClassName + "<" + listenerType + ">";
		string field = indent + (modifiers.Length > 0 ? modifiers + " " : "") + eventType + " " + name + " = new " + eventType + "();";
		List<string> fieldLines = new List<string> { field };
		int fieldIndex = 0;
		ConvertExpressions(ref field, fieldLines, ref fieldIndex, output, true);
		WriteAnnotations(attributes, unconverted, indent, output);
		Write(output, WithComment(field, comment));
	}

	/// <summary>
	/// A member header (method, constructor, operator, property, indexer, extern method):
	/// CodeBlocks rewrites it; a property's header goes (its accessors, inserted or rewritten
	/// below it, are converted as methods), the others open their body block.
	/// </summary>
	private void ConvertMemberHeader(LineKind kind, string code, string masked, string indent, string comment, List<string> lines, ref int idx, StringBuilder output, ref bool waitMethodBlockEnd)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string header = code.TrimEnd();
		string className = ClassContextTracker.Instance.GetClassName();
		string first = CodeText.FirstNonModifier(masked, out int firstIndex);
		bool hasBody = !masked.TrimEnd().EndsWith(';');
		bool isInterfaceMember = TypeContext.Current.IsInterface;
		// The catch clauses of the body get their variables and "throw;" rethrows them.
		JavaConversionRules.ConvertCatchClauses(ref header, lines, idx, BlockSearch.LineOpensBlock(lines[idx], lines, idx) ? BlockSearch.IndexOfBlockEnd(lines, idx) : -1);

		// A finalizer has one Java form.
		if (first.StartsWith('~'))
		{
			FlushDocumentation(output);
			WriteAnnotations(attributes, unconverted, indent, output);
			Write(output, WithComment(indent + "protected void finalize() throws Throwable", comment));
			OpenMember(BlockKind.MethodBlock, header, false, hasBody);
			return;
		}

		bool isConstructor = kind == LineKind.ConstructorMethodHeader || kind == LineKind.PartialConstructorDefinition;
		bool isOperator = kind == LineKind.OperatorMethodHeader;
		if (kind == LineKind.PartialConstructorDefinition)
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.PartialConstructors);
		}

		// A constructor initializer ": base(x)" or ": this(x)" becomes the first statement.
		string constructorCall = "";
		if (isConstructor)
		{
			int open = masked.IndexOf('(');
			int close = open > -1 ? BracketMatcher.IndexOfMatchingClose(masked, open) : -1;
			if (close > -1)
			{
				int colon = masked.IndexOf(':', close + 1);
				if (colon > -1)
				{
					constructorCall = header.Substring(colon + 1).Trim();
					header = header.Substring(0, colon).TrimEnd();
					masked = masked.Substring(0, colon).TrimEnd();
				}
			}
		}

		if (kind == LineKind.StandardMethodHeader)
		{
			Copyright_LorriVik_g1136.Copyright_LorriVik_g1231(ref header, true);
		}
		string basicName;
		if (isConstructor)
		{
			basicName = first;
		}
		else if (isOperator)
		{
			int operatorWord = CodeTextSearch.IndexOfWholeWord(masked, "operator", 0, true);
			int open = masked.IndexOf('(', operatorWord);
			basicName = open > -1 ? header.Substring(operatorWord + "operator".Length, open - operatorWord - "operator".Length).Trim() : "";
		}
		else if (kind == LineKind.PropertyMethodHeader)
		{
			basicName = PropertyName(masked);
		}
		else
		{
			basicName = DeclarationHeaderParser.ElvaLin_g981(header);
		}

		// A method implemented explicitly for two or more interfaces ("void IFoo.Run()", "void
		// IBar.Run()") becomes one method per interface (IFoo_Run, IBar_Run) and one Run that
		// dispatches by the runtime type.
		List<InterfaceMethodDispatcher> implementations = null;
		string dispatchedName = "";
		if (kind == LineKind.StandardMethodHeader)
		{
			string interfaceName = LineScanner.ExplicitInterfaceName(masked, out string methodName);
			List<InterfaceMethodDispatcher> group = interfaceName.Length > 0 ? LineScanner.FindExplicitImplementations(CurrentScope.Instance.QualifiedClassName, methodName) : null;
			if (group != null && group.Count > 1)
			{
				implementations = group;
				dispatchedName = methodName;
				basicName = interfaceName + "_" + methodName;
			}
		}
		if (!isConstructor)
		{
			Functions.RemoveNewModifier(ref header);
		}

		int brace = CodeText.TopLevelBrace(masked);
		bool isAbstractMember = CodeTextSearch.IndexOfWholeWord(masked, "abstract", 0, true) > -1;
		bool isAutoProperty = kind == LineKind.PropertyMethodHeader && brace > -1 && !isInterfaceMember && !isAbstractMember && IsAutoAccessorList(masked, brace);
		bool isAbstract = isAbstractMember && !hasBody;
		bool isDeclarationOnly = !hasBody && !isAbstract && !isInterfaceMember && !isAutoProperty && kind != LineKind.PropertyMethodHeader;
		if (isDeclarationOnly && CodeTextSearch.IndexOfWholeWord(masked, "partial", 0, true) > -1)
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.PartialMethods);
		}
		bool isStatic = DeclarationHeaderParser.IsStatic(header);

		if (isConstructor && !isStatic && TopKind == BlockKind.StructBlock)
		{
			int open = masked.IndexOf('(');
			int close = open > -1 ? BracketMatcher.IndexOfMatchingClose(masked, open) : -1;
			_structHasConstructor = true;
			_structHasParameterlessConstructor |= close > -1 && masked.Substring(open + 1, close - open - 1).Trim().Length == 0;
		}
		// The library of a [DllImport] method is loaded by a static block of its class.
		if (attributes.DllImportLibrary.Length > 0)
		{
			JavaConversionRules.AppendStaticLibraryLoader(indent, "\"" + attributes.DllImportLibrary + "\"", _loadedLibraries, output);
		}
		if (kind != LineKind.PropertyMethodHeader)
		{
			FlushDocumentation(output);
		}
		CodeBlocks.ConvertMethodBlock(ref header, basicName, className, isOperator, isInterfaceMember, isAbstract, isAutoProperty, isDeclarationOnly, false, out CodeBlockType blockType, output, lines, idx, true, attributes, false, out JavaDataType returnType, false, _refOutNames, isConstructor);
		// The T? types of the return type and parameters, as in a field or local declaration.
		Copyright_LorriVik_g1136.ConvertCSharpNullableTypes(ref header);

		// The ref and out parameters are RefObject and OutObject wrappers in Java; the body
		// reads and writes their value field.
		if (_refOutNames.RefNames.Count > 0)
		{
			HelperClassRegistry.SetWasUsed(HelperClassKind.RefObject);
		}
		if (_refOutNames.OutNames.Count > 0)
		{
			HelperClassRegistry.SetWasUsed(HelperClassKind.OutObject);
		}

		if (blockType == BlockKind.PropertyBlock)
		{
			// The accessors written below the header carry the documentation and the attributes.
			_documentationWaitsForMethod = DocumentationComments.Count > 0;
			if (unconverted.Length > 0)
			{
				ConversionIssueCollector.RecordIssue(ConversionIssue.Attributes);
				Write(output, indent + LineComments.CommentOut(unconverted));
			}
			return;
		}

		if (isConstructor && isStatic)
		{
			// A static constructor is the static initializer block of the Java class.
			header = indent + "static";
		}
		else if (isOperator && CodeTextSearch.IndexOfWholeWord(header, "operator", 0, true) > -1)
		{
			// An operator without a Java form (true, false) stays as a comment with its note, and
			// so does its body.
			Write(output, WithComment(indent + LineComments.CommentOut(header.Trim()), comment));
			if (hasBody)
			{
				_skippedBlockDepth = 0;
				waitMethodBlockEnd = true;
			}
			return;
		}

		// The parameter and return types keep their C# rank ("int[,]"): one bracket pair each.
		JavaConversionHelper.ConvertMultiDimensionalIndexers(ref header);
		ImportTracker.RemoveNamespaceQualifiers(ref header);
		if (implementations != null)
		{
			SymbolTable.Instance.ParseParameters(code.Trim(), false, out _, out _, out _, out List<ParameterSymbol> parameters);
			string dispatcher = CodeTextSearch.ReplaceWholeWord(header.Trim().TrimEnd(';'), basicName, dispatchedName, false, true);
			ConversionIssueCollector.WritePendingIssues(output);
			InterfaceMethodDispatcher.WriteDispatchMethod(indent + dispatcher, parameters, output, implementations);
		}
		WriteAnnotations(attributes, unconverted, indent, output);
		Write(output, WithComment(indent + header.Trim(), comment));
		OpenMember(isConstructor ? BlockKind.ConstructorBlock : isOperator ? BlockKind.OperatorBlock : BlockKind.MethodBlock, header, isStatic, hasBody && !header.TrimEnd().EndsWith(';'));
		if (constructorCall.Length > 0)
		{
			_pendingConstructorCall = constructorCall;
		}
	}

	private void OpenMember(BlockKind kind, string header, bool isStatic, bool hasBody)
	{
		_inStaticMember = isStatic;
		if (hasBody)
		{
			_pendingBlockKind = kind;
			_pendingBlockHeader = header;
		}
	}

	/// <summary>
	/// The name of a property or indexer header ("this" for an indexer).
	/// </summary>
	private static string PropertyName(string masked)
	{
		string text = masked;
		int brace = CodeText.TopLevelBrace(text);
		if (brace > -1)
		{
			text = text.Substring(0, brace);
		}
		int square = text.IndexOf('[');
		if (square > -1 && CodeTextSearch.IndexOfWholeWord(text, "this", 0, true) > -1)
		{
			return "this";
		}
		text = text.TrimEnd();
		return IdentifierReader.ReadWordEndingAt(text, text.Length - 1);
	}

	/// <summary>
	/// True when the braces at brace hold only accessors without bodies ("{ get; private set; }").
	/// </summary>
	internal static bool IsAutoAccessorList(string masked, int brace)
	{
		int close = BracketMatcher.IndexOfMatchingClose(masked, brace);
		if (close == -1)
		{
			return false;
		}
		string inside = masked.Substring(brace + 1, close - brace - 1);
		return inside.IndexOf('{') == -1 && inside.IndexOf("=>", StringComparison.Ordinal) == -1 && inside.IndexOf(';') > -1;
	}

	/// <summary>
	/// A field declaration: FieldStatementConversion converts it (the declaration scan has
	/// registered it), then its initializer is converted like a statement.
	/// </summary>
	private void ConvertField(string code, string indent, string comment, List<string> lines, ref int idx, StringBuilder output)
	{
		AttributeFlags attributes = TakeAttributes(out string unconverted);
		string field = code.TrimEnd();
		FieldStatementConversion.ConvertFieldLine(ref field, false, lines, idx, attributes);
		field = indent + field.TrimStart();
		ConvertExpressions(ref field, lines, ref idx, output, true);
		if (field == "ignore")
		{
			return;
		}
		if (ExpressionBodiedMembers.ConvertBackToExpressionBodyMembersIfTemporaryMethodsRemain(ref field, output, this))
		{
			return;
		}
		ImportTracker.RemoveNamespaceQualifiers(ref field);
		WriteAnnotations(attributes, unconverted, indent, output);
		Write(output, WithComment(field, comment));
		PushOpenBraces(field, "");
	}

	#endregion

	#region statements

	/// <summary>
	/// A statement (or a line of one): lambda bodies are taken out first, control headers are
	/// rewritten (foreach, enumerator loops, lock, using, switch expressions), a local
	/// declaration is converted and registered, then the expressions are converted and the lambda
	/// bodies put back.
	/// </summary>
	private void ConvertStatement(string code, string masked, string indent, string comment, List<string> lines, ref int idx, StringBuilder output)
	{
		bool namespaceLevel = _context.LevelStarts.Count == 0 || TopKind == BlockKind.NamespaceBlock;
		if (namespaceLevel && !TreatAsSnippet && !_topLevelStatementReported)
		{
			ConversionIssueCollector.RecordIssue(ConversionIssue.TopLevelStatements);
			_topLevelStatementReported = true;
		}
		_pendingAttributes = "";

		string statement = code.TrimEnd();
		int sizeChange = 0;
		ExpressionBodiedMembers.ConvertExpressionBodiedMembersAndMethodBodyExpressions(ref statement, lines, idx, ref sizeChange, this, output);
		masked = CodeText.Mask(statement);

		string keyword = CodeText.Words(masked).Count > 0 ? CodeText.Words(masked)[0].Word : "";
		BlockKind controlKind = BlockKindOfControlHeader(keyword, masked);
		bool isControlHeader = controlKind != BlockKind.UnknownBlock && !masked.TrimEnd().EndsWith(';') && !(keyword == "using" && masked.IndexOf('(') == -1);
		if (isControlHeader)
		{
			if (!ConvertControlHeader(keyword, ref statement, lines, idx, output))
			{
				return;
			}
			_pendingBlockKind = controlKind;
			_pendingBlockHeader = statement;
		}
		else if (statement.TrimEnd().EndsWith("switch", StringComparison.Ordinal))
		{
			Functions.ConvertSwitchExpression(ref statement, lines, idx, out _);
		}
		else if (LineClassifier.IsLocalDeclaration(masked))
		{
			FieldStatementConversion.ConvertLocalVariableStatement(ref statement, lines, idx, _context.LevelStarts.Count);
			statement = indent + statement.TrimStart();
		}

		ConvertExpressions(ref statement, lines, ref idx, output, false);
		if (statement == "ignore")
		{
			return;
		}
		if (keyword == "case" && TopKind == BlockKind.SwitchBlock)
		{
			// After the expressions: a label left without its enum type is no type name to map.
			_context.LevelStarts.Peek().ConvertCaseLabel(ref statement, output, out _);
		}
		if (ExpressionBodiedMembers.ConvertBackToExpressionBodyMembersIfTemporaryMethodsRemain(ref statement, output, this))
		{
			return;
		}
		ImportTracker.RemoveNamespaceQualifiers(ref statement);
		Write(output, WithComment(statement, comment));
		PushOpenBraces(statement, statement);
	}

	/// <summary>
	/// A statement line that leaves braces open (an initializer or a lambda over several lines)
	/// opens blocks that its closing lines close.
	/// </summary>
	private void PushOpenBraces(string statement, string header)
	{
		int open = CodeText.Depth(CodeText.Mask(statement), '{', '}');
		for (int i = 0; i < open; i++)
		{
			_context.LevelStarts.Push(new CodeBlock(BlockKind.UnknownBlock, header));
		}
	}

	/// <summary>
	/// Rewrites a control-statement header into its Java form: foreach (T x in e) gives
	/// for (T x : e), lock gives synchronized, using (...) gives try (...), the variables of
	/// foreach and catch are registered; loops over an
	/// enumerator get hasNext/next; checked, unchecked, unsafe and fixed have no Java keyword and
	/// only their block is kept. False when the header line is not written.
	/// </summary>
	private bool ConvertControlHeader(string keyword, ref string statement, List<string> lines, int idx, StringBuilder output)
	{
		string indent = CodeTextSearch.GetIndentation(statement);
		switch (keyword)
		{
			case "foreach":
				ConvertForEachHeader(ref statement, lines, idx);
				break;
			case "catch":
				ConvertCatchHeader(ref statement, lines, idx);
				break;
			case "while":
				EnumeratorHelpers.ApplyChangesForForEachLoops(ref statement, lines, idx);
				break;
			case "for":
				EnumeratorHelpers.ApplyChangesForForLoops(ref statement, lines, idx);
				break;
			case "lock":
				statement = indent + "synchronized" + statement.TrimStart().Substring("lock".Length);
				break;
			case "using":
				statement = indent + "try" + statement.TrimStart().Substring("using".Length);
				string resource = CodeText.Mask(statement);
				if (LineClassifier.IsLocalDeclaration(resource.Substring(resource.IndexOf('(') + 1)))
				{
					ConvertCatchHeader(ref statement, lines, idx);
				}
				break;
			case "checked":
				ConversionIssueCollector.RecordIssue(ConversionIssue.NoCheckedBlocks);
				return false;
			case "unchecked":
				ConversionIssueCollector.RecordIssue(ConversionIssue.NoUncheckedBlocks);
				return false;
			case "unsafe":
				ConversionIssueCollector.RecordIssue(ConversionIssue.CSharpUnsafeCode);
				return false;
			case "fixed":
				ConversionIssueCollector.RecordIssue(ConversionIssue.NoEquivalentToFixedBlocks);
				break;
		}
		return true;
	}

	/// <summary>
	/// "foreach (T x in e)" becomes "for (T x : e)"; the loop variable is converted and
	/// registered like a local of the loop body.
	/// </summary>
	private void ConvertForEachHeader(ref string statement, List<string> lines, int idx)
	{
		string indent = CodeTextSearch.GetIndentation(statement);
		string masked = CodeText.Mask(statement);
		int open = masked.IndexOf('(');
		int close = open > -1 ? BracketMatcher.IndexOfMatchingClose(masked, open) : -1;
		int inWord = open > -1 ? CodeTextSearch.IndexOfWholeWord(masked, "in", open, true) : -1;
		if (open == -1 || close == -1 || inWord == -1 || inWord > close)
		{
			return;
		}
		string variable = statement.Substring(open + 1, inWord - open - 1).Trim();
		string collection = statement.Substring(inWord + 2, close - inWord - 2).Trim();
		string after = statement.Substring(close + 1);
		List<(string Word, int Index)> words = CodeText.Words(CodeText.Mask(variable));
		if (words.Count >= 2 && words[0].Word != "var")
		{
			string declaration = variable + ";";
			FieldStatementConversion.ConvertLocalVariableStatement(ref declaration, lines, idx, _context.LevelStarts.Count + 1);
			variable = declaration.Trim().TrimEnd(';').TrimEnd();
		}
		else if (words.Count == 2)
		{
			// "var x" stays; x is registered as "var x = e[0];" would register it, with the type
			// of the collection's element.
			string declaration = variable + " = " + collection + "[0];";
			FieldStatementConversion.ConvertLocalVariableStatement(ref declaration, lines, idx, _context.LevelStarts.Count + 1);
		}
		statement = indent + "for (" + variable + " : " + collection + ")" + after;
	}

	/// <summary>
	/// The exception variable of "catch (T e)", and the resource declared in "using (T x = e)",
	/// is converted and registered like a local of the block.
	/// </summary>
	private void ConvertCatchHeader(ref string statement, List<string> lines, int idx)
	{
		string masked = CodeText.Mask(statement);
		int open = masked.IndexOf('(');
		int close = open > -1 ? BracketMatcher.IndexOfMatchingClose(masked, open) : -1;
		if (close == -1)
		{
			return;
		}
		string variable = statement.Substring(open + 1, close - open - 1).Trim();
		if (CodeText.Words(CodeText.Mask(variable)).Count < 2)
		{
			return;
		}
		string declaration = variable + ";";
		FieldStatementConversion.ConvertLocalVariableStatement(ref declaration, lines, idx, _context.LevelStarts.Count + 1);
		statement = statement.Substring(0, open + 1) + declaration.Trim().TrimEnd(';').TrimEnd() + statement.Substring(close);
	}

	/// <summary>
	/// The conversions of the expressions of a line, in the order the converters need: .NET
	/// type names first (the library rewrites look for the Java names), then the library
	/// rewrites of class g1136, the replacement tables, the user members known to the symbol
	/// table (an event raise writes its own lines and leaves "ignore"), the operator overloads and
	/// the type keywords.
	/// </summary>
	internal void ConvertExpressions(ref string code, List<string> lines, ref int idx, StringBuilder output, bool isDeclaration)
	{
		string qualifier = CurrentScope.Instance.QualifiedClassName;

		JavaConversionRules.AppendRefArgValueAccess(ref code, _refOutNames.RefNames);
		JavaConversionRules.ConvertCastsOfRefArgValues(ref code);
		foreach (string name in _refOutNames.OutNames)
		{
			UseWrappedValue(ref code, name, HelperClasses.OutArgValueFieldName);
		}
		Functions.ReplaceBaseReferences(ref code);
		// The stream constructors are converted while the .NET stream type names are still
		// written; the declarations before them have given the stream variables their types.
		JavaStreamConversion.ConvertStreamConstructors(ref code);
		Copyright_LorriVik_g1136.ReplaceTypeNames(ref code);
		Copyright_LorriVik_g1136.ConvertMarshalSizeOf(ref code);
		ConvertSizeOfOperators(ref code);
		int initializerStart = 0;
		Copyright_LorriVik_g1136.FixObjectInitializers(ref code, new List<string>(), ref initializerStart);
		JavaConversionRules.BoxArraysAsListArguments(ref code);

		Copyright_LorriVik_g1136.ConvertMiscellaneous(ref code);
		Copyright_LorriVik_g1136.ConvertGuidCreation(ref code);
		Copyright_LorriVik_g1136.ConvertThreadStart(ref code, lines, idx);
		Copyright_LorriVik_g1136.ConvertLinqQuery(ref code);
		Copyright_LorriVik_g1136.ConvertReflectionCalls(ref code, _context);
		// A statement that is only a Debug.Assert or a unit-test Assert call becomes an assert.
		Copyright_LorriVik_g1136.ConvertDebugAssert(ref code);
		Copyright_LorriVik_g1136.Copyright_LorriVik_g1216(ref code);
		Copyright_LorriVik_g1136.ConvertStringSearchCalls(ref code);
		Copyright_LorriVik_g1136.ConvertEnumMethods(ref code);
		JavaConversionRules.ConvertSubstringCalls(ref code);
		// A cast from an enum reads the enum casts inside it, "(int)((E)x)", before they convert.
		JavaConversionRules.ConvertCastsFromEnum(ref code);
		JavaConversionRules.ConvertCastsToEnum(ref code);
		JavaConversionRules.ConvertGenericArrayCreation(ref code);
		Copyright_LorriVik_g1136.ConvertPropertiesToMethods(ref code);
		Copyright_LorriVik_g1136.ConvertCSharpNullableTypes(ref code);
		Copyright_LorriVik_g1136.UpdateObjectMemberNames(ref code);
		Copyright_LorriVik_g1136.ConvertArray(ref code);
		Copyright_LorriVik_g1136.ConvertParenthesizedLambdas(ref code);

		ReplacementSetManager.Instance.ConvertObjectCreations(ref code, output, lines, ref idx, _context);
		ReplacementSetManager.Instance.ConvertMethodCalls(ref code, output, lines, ref idx, !isDeclaration, qualifier, _context);
		ReplacementSetManager.Instance.ConvertMemberAccesses(ref code, !isDeclaration, qualifier, output, lines, ref idx, _context);
		Copyright_LorriVik_g1136.ConvertTryParseCalls(ref code);

		SymbolTable symbols = SymbolTable.Instance;
		symbols.ConvertEventUsage(ref code, output);
		if (code == "ignore")
		{
			return;
		}
		// After the event wire-ups, which take "+= new D(m)" whole: the other creations of user
		// delegates become method references or lambdas.
		JavaConversionHelper.ConvertDelegateCreations(ref code, lines, idx);
		int position = idx;
		symbols.ConvertConstructorCalls(ref code, output, lines, ref idx, isDeclaration, _context);
		symbols.ConvertMethodCalls(ref code, output, qualifier, _inStaticMember, lines, idx, ref position, isDeclaration, out _, _context);
		position = idx;
		symbols.ConvertOuterClassMethodCalls(ref code, output, qualifier, _inStaticMember, lines, idx, ref position, isDeclaration, out _, _context);
		symbols.ConvertQualifiedMethodCalls(ref code, output, qualifier, lines, ref idx, isDeclaration, out _, _context);
		position = -1;
		symbols.ConvertFieldReferences(ref code, false, qualifier, output, lines, idx, ref position, isDeclaration, out _, _context);
		position = -1;
		symbols.ConvertOuterClassFieldReferences(ref code, false, qualifier, output, lines, idx, ref position, isDeclaration, out _, _context);
		position = -1;
		symbols.ConvertGlobalVariableReferences(ref code, false, qualifier, output, lines, idx, ref position, isDeclaration, out _, _context);
		symbols.ConvertQualifiedFieldReferences(ref code, false, qualifier, output, lines, ref idx, isDeclaration, out _, _context);

		// After the user members, whose indexers with two parameters ("g[1, 2]") become get and
		// set calls: the indexes left are those of multi-dimensional arrays ("a[i][j]").
		JavaConversionHelper.ConvertMultiDimensionalIndexers(ref code);
		int literalCount = 0;
		CSharpToJavaConverter.ConvertOperators(ref code, new List<string>(), ref literalCount);
		// While the unsigned C# type keywords are still written.
		JavaConversionRules.ConvertUnsignedRightShifts(ref code);
		JavaConversionRules.ConvertUnsignedCasts(ref code);
		// After the user members: their rule for a primitive's ToString() reads the C# name.
		Copyright_LorriVik_g1136.Copyright_LorriVik_g1231(ref code, false);
		StatementConversion.ConvertKeywords(ref code);
		// After the type keywords: the rule looks for the Java "new String(", which a statement
		// other than a declaration has only from here on.
		Copyright_LorriVik_g1136.ConvertCreateStringCalls(ref code);
		JavaConversionRules.ConvertPrimitiveTypeMembers(ref code);
	}

	/// <summary>
	/// Each "sizeof(T)" of the line goes to the sizeof rule with its type.
	/// </summary>
	private static void ConvertSizeOfOperators(ref string code)
	{
		int index = -1;
		while ((index = CodeTextSearch.IndexOfWholeWord(code, "sizeof", index + 1, true)) > -1)
		{
			int open = code.IndexOf('(', index);
			int close = open > -1 && code.Substring(index + "sizeof".Length, open - index - "sizeof".Length).Trim().Length == 0 ? BracketMatcher.IndexOfMatchingClose(code, open) : -1;
			if (close > -1)
			{
				string typeName = code.Substring(open + 1, close - open - 1).Trim();
				JavaConversionRules.ConvertSizeOf(ref code, typeName, TypeModel.GetTypeFromName(typeName), index, close);
			}
		}
	}

	/// <summary>
	/// An out parameter is a wrapper object in Java: each use of name in the body reads or
	/// writes its value field (name.valueField), also as a ref or out argument (the argument
	/// conversion then passes the wrapper on); a member access of that name is left alone. A ref
	/// parameter gets the same from JavaConversionRules.AppendRefArgValueAccess.
	/// </summary>
	private static void UseWrappedValue(ref string code, string name, string valueField)
	{
		int index = -1;
		while ((index = CodeTextSearch.IndexOfWholeWord(code, name, index + 1, true)) > -1)
		{
			int end = index + name.Length;
			if (CodeTextSearch.PreviousNonWhitespaceChar(code, index - 1) == '.' || CodeTextSearch.MatchesAt(code, end, "." + valueField, true, true))
			{
				continue;
			}
			code = code.Insert(end, "." + valueField);
			index = end;
		}
	}

	/// <summary>
	/// Converts a member signature written as a declaration without a body ("int Handler(string
	/// s);", a delegate's) into its Java form, the way an interface member header is converted:
	/// types, parameters and modifiers; the ';' stays.
	/// </summary>
	internal static void ConvertSignature(ref string signature, string name, List<string> lines, int lineIndex)
	{
		string header = signature.Trim();
		if (lines == null)
		{
			lines = new List<string> { header };
			lineIndex = 0;
		}
		CodeBlocks.ConvertMethodBlock(ref header, name, "", false, true, false, false, false, true, out _, new StringBuilder(), lines, lineIndex, false, new AttributeFlags(), false, out _, false, null, false);
		signature = header.Trim();
	}

	private static bool StartsWithWord(string text, string word)
	{
		return text.StartsWith(word, StringComparison.Ordinal) && (text.Length == word.Length || !(char.IsLetterOrDigit(text[word.Length]) || text[word.Length] == '_'));
	}

	#endregion
}

/// <summary>
/// Recognises what a code line declares (LineKind) from its words: the keyword after the
/// modifiers (namespace, using, class, struct, interface, enum, record, delegate, event), an
/// operator, a parameter list, braces of a property, or a field's ';'.
/// </summary>
internal static class LineClassifier
{
	public static LineKind Classify(string masked, string className)
	{
		string first = CodeText.FirstNonModifier(masked, out int firstIndex);
		if (first.Length == 0)
		{
			return LineKind.None;
		}
		List<(string Word, int Index)> words = CodeText.Words(masked);
		string afterFirst = masked.Substring(firstIndex + first.Length);
		switch (first)
		{
			case "namespace":
				return LineKind.NamespaceStatement;
			case "using":
				return afterFirst.TrimStart().StartsWith('(') ? LineKind.MethodLogic : LineKind.UsingDirective;
			case "global":
				return afterFirst.TrimStart().StartsWith("using ", StringComparison.Ordinal) ? LineKind.UsingDirective : LineKind.MethodLogic;
			case "class":
				return LineKind.ClassHeader;
			case "struct":
				return LineKind.StructureHeader;
			case "interface":
				return LineKind.InterfaceHeader;
			case "enum":
				return LineKind.EnumHeader;
			case "record":
				return LineKind.RecordHeader;
			case "delegate":
				return afterFirst.TrimStart().StartsWith('(') || afterFirst.TrimStart().StartsWith('{') ? LineKind.MethodLogic : LineKind.DelegateDeclaration;
			case "event":
				return masked.TrimEnd().EndsWith(';') ? LineKind.EventDeclaration : LineKind.CustomEventHeader;
			case "extension":
				return afterFirst.TrimStart().StartsWith('(') ? LineKind.ExtensionBlock : LineKind.MethodLogic;
		}
		foreach ((string word, int index) in words)
		{
			if (word == "operator" && index > firstIndex)
			{
				return LineKind.OperatorMethodHeader;
			}
		}
		if (first.StartsWith('~'))
		{
			return LineKind.StandardMethodHeader;
		}

		int paren = CodeText.TopLevelIndexOf(masked, "(");
		int assignment = CodeText.TopLevelIndexOf(masked, "=");
		int brace = CodeText.TopLevelBrace(masked);
		if (paren > -1 && (assignment == -1 || paren < assignment) && (brace == -1 || paren < brace) && !IsIndexer(words, masked))
		{
			bool isExtern = false, isPartial = false;
			foreach ((string word, int index) in words)
			{
				if (index >= firstIndex)
					break;
				if (word == "extern")
					isExtern = true;
				else if (word == "partial")
					isPartial = true;
			}
			if (afterFirst.TrimStart().StartsWith('('))
			{
				return isPartial ? LineKind.PartialConstructorDefinition : LineKind.ConstructorMethodHeader;
			}
			return isExtern ? LineKind.APIDeclaration : LineKind.StandardMethodHeader;
		}
		if (IsIndexer(words, masked) || (brace > -1 && (assignment == -1 || brace < assignment)))
		{
			return LineKind.PropertyMethodHeader;
		}
		if (masked.TrimEnd().EndsWith(';'))
		{
			return LineKind.FieldDeclaration;
		}
		// A type and a name with neither ';' nor '(': a property whose accessors follow.
		foreach ((string word, int index) in words)
		{
			if (index > firstIndex && assignment == -1)
			{
				return LineKind.PropertyMethodHeader;
			}
		}
		return LineKind.MethodLogic;
	}

	private static bool IsIndexer(List<(string Word, int Index)> words, string masked)
	{
		foreach ((string word, int index) in words)
		{
			if (word == "this" && masked.Substring(index + word.Length).TrimStart().StartsWith('['))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True for the kinds that declare a member of a type.
	/// </summary>
	public static bool IsMemberKind(LineKind kind)
	{
		switch (kind)
		{
			case LineKind.StandardMethodHeader:
			case LineKind.ConstructorMethodHeader:
			case LineKind.PartialConstructorDefinition:
			case LineKind.OperatorMethodHeader:
			case LineKind.PropertyMethodHeader:
			case LineKind.APIDeclaration:
			case LineKind.FieldDeclaration:
			case LineKind.EventDeclaration:
			case LineKind.CustomEventHeader:
			case LineKind.ExtensionBlock:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Outside a type (a snippet): a member is taken as declared when it has a modifier, or
	/// when it is a method or property header whose body follows on the next line.
	/// </summary>
	public static bool LooksLikeMemberDeclaration(string masked, LineKind kind, List<string> lines, int idx)
	{
		CodeText.FirstNonModifier(masked, out int firstIndex);
		foreach ((string word, int index) in CodeText.Words(masked))
		{
			if (index >= firstIndex)
				break;
			if (CodeText.IsModifier(word))
				return true;
		}
		if (kind != LineKind.StandardMethodHeader && kind != LineKind.PropertyMethodHeader)
		{
			return false;
		}
		for (int i = idx + 1; i < lines.Count; i++)
		{
			string next = lines[i].Trim();
			if (next.Length > 0 && next != "ignore")
			{
				return next.StartsWith('{') && !masked.TrimEnd().EndsWith(';');
			}
		}
		return false;
	}

	/// <summary>
	/// True for a statement that declares locals: a type (a name, possibly qualified, with type
	/// arguments, '?' and array brackets) followed by a name and then '=', ';' or ','.
	/// </summary>
	public static bool IsLocalDeclaration(string masked)
	{
		string text = masked.Trim();
		foreach (string prefix in new[] { "const ", "readonly ", "ref readonly ", "ref ", "scoped " })
		{
			if (text.StartsWith(prefix, StringComparison.Ordinal))
			{
				text = text.Substring(prefix.Length).TrimStart();
			}
		}
		int i = 0;
		if (!ReadName(text, ref i, out string firstWord) || IsStatementWord(firstWord))
		{
			return false;
		}
		while (i < text.Length && text[i] == '.')
		{
			i++;
			if (!ReadName(text, ref i, out _))
				return false;
		}
		if (i < text.Length && text[i] == '<')
		{
			int close = BracketMatcher.IndexOfMatchingCloseAngle(text, i);
			if (close == -1)
				return false;
			i = close + 1;
		}
		while (i < text.Length && (text[i] == '?' || text[i] == '[' || text[i] == ']' || text[i] == ',' && InsideSquare(text, i) || text[i] == '*'))
		{
			i++;
		}
		int typeEnd = i;
		while (i < text.Length && text[i] == ' ')
			i++;
		if (i == typeEnd || !ReadName(text, ref i, out string name) || IsStatementWord(name))
		{
			return false;
		}
		while (i < text.Length && text[i] == ' ')
			i++;
		return i == text.Length || text[i] == '=' && (i + 1 >= text.Length || text[i + 1] != '=') || text[i] == ';' || text[i] == ',';
	}

	private static bool InsideSquare(string text, int index)
	{
		int open = text.LastIndexOf('[', index);
		return open > -1 && text.IndexOf(']', open) > index;
	}

	private static bool ReadName(string text, ref int i, out string name)
	{
		int start = i;
		if (i < text.Length && text[i] == '@')
			i++;
		if (i >= text.Length || !(char.IsLetter(text[i]) || text[i] == '_'))
		{
			i = start;
			name = "";
			return false;
		}
		while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_'))
			i++;
		name = text.Substring(start, i - start);
		return true;
	}

	private static bool IsStatementWord(string word)
	{
		switch (word)
		{
			case "return": case "throw": case "yield": case "await": case "goto": case "new": case "else":
			case "case": case "default": case "break": case "continue": case "using": case "lock": case "if":
			case "while": case "for": case "foreach": case "switch": case "do": case "try": case "catch":
			case "finally": case "checked": case "unchecked": case "fixed": case "unsafe": case "delete":
			case "is": case "as": case "in": case "out": case "when": case "typeof": case "sizeof": case "nameof":
			case "this": case "base": case "null": case "true": case "false":
				return true;
			default:
				return false;
		}
	}
}
