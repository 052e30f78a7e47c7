using System;
using System.Collections.Generic;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// The tree of the types declared in the file being converted (built by the declaration scan),
/// with the type being converted as Current. The main pass also keeps, per open #if, the type
/// node the #if stood in.
/// </summary>
internal sealed class ClassNode
{
	private static ClassNode _current;

	private ClassNode(string name, ClassNode parent)
	{
		Name = name;
		Parent = parent;
	}

	/// <summary>
	/// The root of the tree: the file (or top-level class) being converted.
	/// </summary>
	public static ClassNode Instance { get; } = new ClassNode("", null);

	/// <summary>
	/// The node of the type whose lines are being read (the root outside any type).
	/// </summary>
	public static ClassNode Current => _current ?? Instance;

	public string Name { get; }
	public ClassNode Parent { get; }
	public List<ClassNode> Children { get; } = new List<ClassNode>();

	/// <summary>
	/// The file or top-level class the tree is for ("" for a snippet).
	/// </summary>
	public string UnitName { get; private set; } = "";

	/// <summary>
	/// Starts the tree of a new unit: keepLoaded keeps the types already read (a nested
	/// conversion); otherwise the tree is emptied. Current goes back to the root.
	/// </summary>
	public void LoadClasses(bool keepLoaded, string unitName)
	{
		if (!keepLoaded)
		{
			Children.Clear();
		}
		UnitName = unitName ?? "";
		_current = this;
	}

	/// <summary>
	/// The type name enters: Current becomes its node (added under Current the first time).
	/// </summary>
	public static void Enter(string name)
	{
		ClassNode parent = Current;
		ClassNode child = parent.Children.Find(node => node.Name == name);
		if (child == null)
		{
			child = new ClassNode(name, parent);
			parent.Children.Add(child);
		}
		_current = child;
	}

	/// <summary>
	/// The current type ends: Current becomes the enclosing node.
	/// </summary>
	public static void Leave()
	{
		if (Current.Parent != null)
		{
			_current = Current.Parent;
		}
	}

	/// <summary>
	/// Current becomes node again (a branch of an #if starts where the #if stood).
	/// </summary>
	public static void MoveTo(ClassNode node)
	{
		_current = node;
	}

	/// <summary>
	/// Outside every type again (end of the scan).
	/// </summary>
	public static void Reset()
	{
		_current = Instance;
	}
}

/// <summary>
/// Per-file state of the conversion: whether the file is an AssemblyInfo file, and the resets the
/// main pass makes before a new file (ClearInstanceData: symbols, operator overloads, class context, usings, type
/// tree; ResetTokens: the lambda-body tokens; ResetNames: the method renamed for overload
/// forwarding).
/// </summary>
internal sealed class ConversionState
{
	/// <summary>
	/// The file being converted is an AssemblyInfo file: its [assembly: ...] attributes become
	/// fields of an AssemblyInfo class.
	/// </summary>
	public static bool IsAssemblyInfoFile { get; set; }

	public static void ClearInstanceData()
	{
		SymbolTable.Instance.Clear();
		ClassOverloadLookup.Clear();
		ClassContextTracker.Instance.SetClassName("");
		ClassNode.Reset();
		ImportedNamespaces.Clear();
	}

	public static void ResetTokens()
	{
		ExpressionBodiedMembers.ClearInstanceData();
	}

	public static void ResetNames()
	{
		FileContext.CurrentMethod = null;
	}
}

/// <summary>
/// Writes the documentation-comment lines that wait for their declaration.
/// </summary>
internal static class DocumentationCommentHelper
{
	/// <summary>
	/// Appends the waiting lines to output, each on its own line, and forgets them.
	/// </summary>
	public static void AppendPendingComments(List<string> comments, StringBuilder output)
	{
		foreach (string comment in comments)
		{
			output.Append("\r\n" + comment);
		}
		comments.Clear();
	}
}

/// <summary>
/// Converts statements outside the main loop (a lambda body taken out of its line), on the same
/// per-line path as the main pass.
/// </summary>
internal static class LineConverter
{
	/// <summary>
	/// Converts the statements of code as a nested text of the project whose line is being
	/// converted, and returns them; listSizeChange is the number of lines the conversion added
	/// (negative when it removed lines). The statements are converted as a method body
	/// (isMethodBody), outside a declaration, in no named type (typeName "") and nested.
	/// </summary>
	public static string ConvertLineOfCode(string code, out int listSizeChange, bool isMethodBody, bool isDeclaration, string typeName, bool isNested)
	{
		Project project = Project.Current ?? new Project();
		string converted = CSharpToJavaLogic.StringHelper.Old(code, project).TrimStart('\r', '\n');
		listSizeChange = CodeTextSearch.SplitLines(converted).Count - CodeTextSearch.SplitLines(code).Count;
		return converted;
	}
}

/// <summary>
/// The declaration scan before the main loop: it reads the namespaces, types and members of the
/// whole file (while Session.IsPreprocessing is set), so that the symbol table knows the declared
/// types, methods, constructors, properties, fields, delegates, events, enum constants and
/// operator overloads before any body is converted.
/// </summary>
internal static class LineScanner
{
	/// <summary>
	/// The explicit interface implementations of each class ("void IFoo.Run()"), by qualified
	/// class name and method name; a method implemented for two or more interfaces gets one Java
	/// method that dispatches to each.
	/// </summary>
	private static readonly Dictionary<string, List<InterfaceMethodDispatcher>> ExplicitImplementations = new Dictionary<string, List<InterfaceMethodDispatcher>>();

	/// <summary>
	/// The field-like events the scan reads, registered when it ends: the symbol table finds their
	/// delegate types only outside the scan, and a delegate may be declared after its event.
	/// </summary>
	private static readonly List<Action> PendingEvents = new List<Action>();

	/// <summary>
	/// The explicit implementations of methodName in the class qualifiedClassName, one per
	/// interface; null when there are none.
	/// </summary>
	public static List<InterfaceMethodDispatcher> FindExplicitImplementations(string qualifiedClassName, string methodName)
	{
		ExplicitImplementations.TryGetValue(qualifiedClassName + "|" + methodName, out List<InterfaceMethodDispatcher> implementations);
		return implementations;
	}

	/// <summary>
	/// For a method header whose name is qualified by an interface ("void IFoo&lt;T&gt;.Run(int a)"),
	/// the interface's simple name ("IFoo") and the method name ("Run"); "" otherwise.
	/// </summary>
	public static string ExplicitInterfaceName(string maskedHeader, out string methodName)
	{
		methodName = "";
		int open = CodeText.TopLevelIndexOf(maskedHeader, "(");
		if (open < 1)
		{
			return "";
		}
		int end = open - 1;
		while (end >= 0 && maskedHeader[end] == ' ')
		{
			end--;
		}
		if (end >= 0 && maskedHeader[end] == '>')
		{
			end = BracketMatcher.Copyright_LorriVik_g311(maskedHeader, end) - 1;
		}
		int start = end;
		while (start >= 0 && (char.IsLetterOrDigit(maskedHeader[start]) || maskedHeader[start] == '_' || maskedHeader[start] == '.' || maskedHeader[start] == '<' || maskedHeader[start] == '>' || maskedHeader[start] == ','))
		{
			start--;
		}
		string name = maskedHeader.Substring(start + 1, end - start).Replace(" ", "");
		int dot = name.LastIndexOf('.');
		if (dot < 1)
		{
			return "";
		}
		methodName = name.Substring(dot + 1);
		string interfaceName = name.Substring(0, dot);
		int angle = interfaceName.IndexOf('<');
		if (angle > -1)
		{
			interfaceName = interfaceName.Substring(0, angle);
		}
		return IdentifierReader.ReadWordEndingAt(interfaceName, interfaceName.Length - 1);
	}

	public static void Scan(List<string> lines)
	{
		ExplicitImplementations.Clear();
		PendingEvents.Clear();
		bool wasPreprocessing = Session.IsPreprocessing;
		Session.IsPreprocessing = true;
		try
		{
			ScanLines(lines);
		}
		finally
		{
			ClassContextTracker.Instance.SetClassName("");
			ClassNode.Reset();
			Session.IsPreprocessing = wasPreprocessing;
			// Issues found while scanning belong to no output line.
			ConversionIssueCollector.ClearPendingIssues();
		}
		PendingEvents.ForEach(register => register());
	}

	private static void ScanLines(List<string> lines)
	{
		Stack<BlockKind> blocks = new Stack<BlockKind>();
		Stack<string> namespaces = new Stack<string>();
		Stack<int> typeArities = new Stack<int>();
		BlockKind pending = BlockKind.UnknownBlock;
		string enumName = "";
		bool inBlockComment = false;
		for (int idx = 0; idx < lines.Count; idx++)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}
			string line = lines[idx];
			if (line == "ignore")
			{
				continue;
			}
			bool startsInComment = inBlockComment;
			string masked = CodeText.Mask(line, ref inBlockComment, out int commentStart);
			string trimmed = masked.Trim();
			if (startsInComment || trimmed.Length == 0 || trimmed.StartsWith('#'))
			{
				continue;
			}
			string code = commentStart > -1 ? line.Substring(0, commentStart).TrimEnd() : line.TrimEnd();
			string maskedCode = masked.Substring(0, code.Length);

			if (trimmed == "{")
			{
				blocks.Push(pending);
				pending = BlockKind.UnknownBlock;
				continue;
			}
			if (trimmed.StartsWith('}'))
			{
				if (blocks.Count > 0)
				{
					CloseBlock(blocks.Pop(), namespaces, typeArities);
				}
				continue;
			}

			BlockKind top = blocks.Count > 0 ? blocks.Peek() : BlockKind.NamespaceBlock;
			if (top == BlockKind.EnumBlock)
			{
				AddEnumConstants(code, maskedCode, enumName);
				continue;
			}
			bool typeLevel = top == BlockKind.ClassBlock || top == BlockKind.StructBlock || top == BlockKind.InterfaceBlock;
			if (!typeLevel && top != BlockKind.NamespaceBlock)
			{
				// Braces left open by a statement (an initializer) are closed by later lines.
				int open = CodeText.Depth(maskedCode, '{', '}');
				for (int i = 0; i < open; i++)
				{
					blocks.Push(BlockKind.UnknownBlock);
				}
				continue;
			}

			// Attribute sections stand before the declaration.
			int declarationStart = AttributeSectionsEnd(maskedCode);
			string declaration = code.Substring(declarationStart).Trim();
			string maskedDeclaration = maskedCode.Substring(declarationStart).Trim();
			if (declaration.Length == 0)
			{
				continue;
			}
			try
			{
				pending = RegisterDeclaration(declaration, maskedDeclaration, lines, idx, top, namespaces, typeArities, ref enumName);
			}
			catch (Exception) when (!AppCore.IsCancelled)
			{
				// A declaration the symbol table cannot read is left unregistered; the main pass
				// notes the line when it cannot convert it either.
				pending = BlockKind.UnknownBlock;
			}
		}
	}

	/// <summary>
	/// Registers the declaration of one line at namespace or type level and returns the kind of
	/// the block its "{" opens (UnknownBlock when it opens none).
	/// </summary>
	private static BlockKind RegisterDeclaration(string declaration, string maskedDeclaration, List<string> lines, int idx, BlockKind top, Stack<string> namespaces, Stack<int> typeArities, ref string enumName)
	{
		BlockKind pending = BlockKind.UnknownBlock;
		string className = ClassContextTracker.Instance.GetClassName();
		LineKind kind = LineClassifier.Classify(maskedDeclaration, className);
		if (top == BlockKind.NamespaceBlock && LineClassifier.IsMemberKind(kind) && !LineClassifier.LooksLikeMemberDeclaration(maskedDeclaration, kind, lines, idx))
		{
			return pending;
		}
		bool hasBody = !maskedDeclaration.EndsWith(';') && CodeText.TopLevelBrace(maskedDeclaration) == -1;
		switch (kind)
		{
			case LineKind.NamespaceStatement:
			{
				string name = declaration.Substring("namespace".Length).Trim().TrimEnd(';').Trim().Replace(SourcePreprocessor.GlobalScope, "");
				namespaces.Push(namespaces.Count > 0 ? namespaces.Peek() + "." + name : name);
				if (!declaration.EndsWith(';'))
				{
					pending = BlockKind.NamespaceBlock;
				}
				break;
			}
			case LineKind.ClassHeader:
			case LineKind.StructureHeader:
			case LineKind.InterfaceHeader:
			case LineKind.RecordHeader:
			case LineKind.EnumHeader:
			{
				string name = EnterType(declaration, kind, namespaces, out int arity);
				typeArities.Push(arity);
				if (kind == LineKind.EnumHeader)
				{
					enumName = name;
				}
				if (declaration.EndsWith(';'))
				{
					CloseBlock(BlockKind.ClassBlock, namespaces, typeArities);
				}
				else
				{
					pending = kind == LineKind.EnumHeader ? BlockKind.EnumBlock : kind == LineKind.StructureHeader ? BlockKind.StructBlock : kind == LineKind.InterfaceHeader ? BlockKind.InterfaceBlock : BlockKind.ClassBlock;
				}
				break;
			}
			case LineKind.DelegateDeclaration:
			{
				string name = DeclarationHeaderParser.ElvaLin_g981(declaration);
				SymbolTable.Instance.AddDelegate(declaration, name, lines, idx);
				break;
			}
			case LineKind.EventDeclaration:
				AddEvent(declaration, maskedDeclaration);
				break;
			case LineKind.OperatorMethodHeader:
			{
				ClassOverloadLookup.AddOperator(className, typeArities.Count > 0 ? typeArities.Peek() : 0, declaration);
				pending = hasBody ? BlockKind.OperatorBlock : BlockKind.UnknownBlock;
				break;
			}
			case LineKind.ConstructorMethodHeader:
			case LineKind.PartialConstructorDefinition:
			{
				string header = declaration;
				int open = maskedDeclaration.IndexOf('(');
				int close = open > -1 ? BracketMatcher.IndexOfMatchingClose(maskedDeclaration, open) : -1;
				int colon = close > -1 ? maskedDeclaration.IndexOf(':', close + 1) : -1;
				if (colon > -1)
				{
					header = header.Substring(0, colon).TrimEnd();
				}
				if (!maskedDeclaration.TrimStart().StartsWith('~'))
				{
					SymbolTable.Instance.AddConstructor(header);
				}
				pending = hasBody ? BlockKind.ConstructorBlock : BlockKind.UnknownBlock;
				break;
			}
			case LineKind.StandardMethodHeader:
			case LineKind.APIDeclaration:
				if (!maskedDeclaration.StartsWith('~'))
				{
					SymbolTable.Instance.AddMethod(declaration, null, lines, idx, "", false, false);
					string interfaceName = ExplicitInterfaceName(maskedDeclaration, out string methodName);
					if (interfaceName.Length > 0)
					{
						string key = CurrentScope.Instance.QualifiedClassName + "|" + methodName;
						if (!ExplicitImplementations.TryGetValue(key, out List<InterfaceMethodDispatcher> implementations))
						{
							implementations = new List<InterfaceMethodDispatcher>();
							ExplicitImplementations.Add(key, implementations);
						}
						implementations.Add(new InterfaceMethodDispatcher(methodName, interfaceName));
					}
				}
				pending = hasBody ? BlockKind.MethodBlock : BlockKind.UnknownBlock;
				break;
			case LineKind.PropertyMethodHeader:
				if (Options.CSharpToJavaOptions.ConvertAutomaticPropertiesToFields && top != BlockKind.InterfaceBlock && CodeText.TopLevelBrace(maskedDeclaration) > -1 && CodeTextSearch.IndexOfWholeWord(maskedDeclaration, "abstract", 0, true) == -1 && Project.IsAutoAccessorList(maskedDeclaration, CodeText.TopLevelBrace(maskedDeclaration)))
				{
					// The automatic property is a field: the main pass converts the line as one,
					// and the property's uses stay field uses.
					lines[idx] = AutoPropertyAsField(lines[idx], CodeText.Mask(lines[idx]));
					declaration = AutoPropertyAsField(declaration, maskedDeclaration);
					goto case LineKind.FieldDeclaration;
				}
				SymbolTable.Instance.AddMethod(declaration, null, lines, idx, "", false, false);
				pending = hasBody ? BlockKind.PropertyBlock : BlockKind.UnknownBlock;
				break;
			case LineKind.FieldDeclaration:
			{
				string field = declaration;
				FieldStatementConversion.ConvertFieldLine(ref field, true, lines, idx, new AttributeFlags());
				break;
			}
			case LineKind.CustomEventHeader:
			case LineKind.ExtensionBlock:
				pending = BlockKind.UnknownBlock;
				break;
		}
		return pending;
	}

	/// <summary>
	/// An automatic property line as a field declaration: "public int Count { get; set; } = 5;"
	/// gives "public int Count = 5;" (a comment after it is kept).
	/// </summary>
	private static string AutoPropertyAsField(string text, string masked)
	{
		int brace = CodeText.TopLevelBrace(masked);
		string rest = text.Substring(BracketMatcher.IndexOfMatchingClose(masked, brace) + 1).TrimStart();
		return text.Substring(0, brace).TrimEnd() + (rest.StartsWith('=') ? " " + rest : ";" + (rest.Length > 0 ? " " + rest : ""));
	}

	private static void CloseBlock(BlockKind kind, Stack<string> namespaces, Stack<int> typeArities)
	{
		switch (kind)
		{
			case BlockKind.ClassBlock:
			case BlockKind.StructBlock:
			case BlockKind.InterfaceBlock:
			case BlockKind.EnumBlock:
				ClassContextTracker.Instance.PopClass();
				ClassNode.Leave();
				if (typeArities.Count > 0)
				{
					typeArities.Pop();
				}
				break;
			case BlockKind.NamespaceBlock:
				if (namespaces.Count > 0)
				{
					namespaces.Pop();
				}
				break;
		}
	}

	/// <summary>
	/// Enters the type declared by a type header: the class context and the type tree take it,
	/// and the symbol table records it. Returns its name; arity is its number of type parameters.
	/// </summary>
	private static string EnterType(string declaration, LineKind kind, Stack<string> namespaces, out int arity)
	{
		DeclarationHeaderParser.SplitTypeHeader(declaration, out string head, out string genericParameters, out string baseList, out string constraints);
		string name = IdentifierReader.ReadWordEndingAt(head, head.Length - 1);
		List<string> typeParameters = Project.TypeParameterNames(genericParameters);
		List<string> baseTypes = baseList.Length > 0 ? CodeTextSearch.SplitTopLevel(baseList, ',', true) : new List<string>();
		TypeKind typeKind = kind switch
		{
			LineKind.StructureHeader => TypeKind.DotNetStructType,
			LineKind.InterfaceHeader => TypeKind.InterfaceType,
			LineKind.EnumHeader => TypeKind.EnumType,
			LineKind.RecordHeader => TypeKind.RecordType,
			_ => TypeKind.ClassType,
		};
		bool isTopLevel = ClassContextTracker.Instance.GetClassName().Length == 0;
		ClassContextTracker.Instance.PushClass(name, typeParameters, Project.TypeParameterConstraints(typeParameters, constraints), typeKind, typeParameters.Count, false, false, false, baseTypes, new HashSet<Copyright_LorriVik_g376>());
		if (isTopLevel && namespaces.Count > 0)
		{
			ClassContextTracker.Instance.Copyright_LorriVik_g706(name, namespaces.Peek());
		}
		arity = typeParameters.Count;
		ClassNode.Enter(name);
		SymbolTable.Instance.AddTypeDeclaration(head, ClassContextTracker.Instance.QualifiedClassName, name, typeKind, baseList, typeParameters);
		if (typeKind == TypeKind.ClassType && SymbolTable.Instance.CurrentMemberTypes?.BaseType != null)
		{
			AddReferencedBaseMembers(SymbolTable.Instance.CurrentMemberTypes.BaseType);
		}
		return name;
	}

	/// <summary>
	/// A base class read from an assembly the project references: its members are recorded on
	/// the class entered as inherited ones, so its code uses them as its own (a property used
	/// by its bare name becomes getter and setter calls).
	/// </summary>
	private static void AddReferencedBaseMembers(TypeReference baseType)
	{
		foreach (DotNetTypeIndex set in ReplacementSetManagerBase.ProjectReferences)
		{
			foreach (TypeInfo type in set.FindTypes(baseType.Name, baseType.GenericArgCount))
			{
				if (type.TypeKind != TypeKind.ClassType)
				{
					continue;
				}
				foreach (RecipesIndex rule in set.FindMembers(type))
				{
					bool isMethod = rule.Kind == RecipeType.Methods;
					MemberDeclaration declaration = new MemberDeclaration(rule.JavaName, !isMethod || rule.IsExtension, false, rule.Kind == RecipeType.Properties, rule.ArgumentCount.ParameterCount, rule.ArgumentCount.Minimum, rule.ArgumentCount.HasParamsArray, rule.IsStatic, false);
					ExternalMember member = new ExternalMember(rule.JavaName, rule.MemberType, declaration, true);
					if (isMethod)
					{
						SymbolTable.Instance.AddExternalMethod(member, type.Name, true);
					}
					else if (rule.Kind == RecipeType.Properties)
					{
						// As for the uses of the assembly's properties elsewhere, only where they
						// are to become getter and setter calls.
						if (Options.Conversion.ConvertPropertiesToMethods)
						{
							SymbolTable.Instance.AddExternalProperty(member, type.Name, true);
						}
					}
					else
					{
						SymbolTable.Instance.AddExternalField(member, type.Name, true);
					}
				}
				return;
			}
		}
	}

	/// <summary>
	/// The enum members of one line ("A, B = 4, C"), attributes skipped.
	/// </summary>
	private static void AddEnumConstants(string code, string maskedCode, string enumName)
	{
		int start = AttributeSectionsEnd(maskedCode);
		string members = code.Substring(start).Trim();
		if (members.Length == 0)
		{
			return;
		}
		foreach (string item in CodeTextSearch.SplitTopLevel(members, ',', true))
		{
			string member = item.Substring(AttributeSectionsEnd(CodeText.Mask(item))).Trim();
			if (member.Length == 0)
			{
				continue;
			}
			int equals = member.IndexOf('=');
			string name = (equals > -1 ? member.Substring(0, equals) : member).Trim();
			string value = equals > -1 ? member.Substring(equals + 1).Trim() : null;
			if (IdentifierReader.IsIdentifier(name))
			{
				SymbolTable.Instance.AddEnumConstant(name, value, "", enumName);
			}
		}
	}

	/// <summary>
	/// A field-like event of the current class ("public event EventHandler Changed;").
	/// </summary>
	private static void AddEvent(string declaration, string maskedDeclaration)
	{
		string text = declaration.TrimEnd(';').TrimEnd();
		int keyword = CodeTextSearch.IndexOfWholeWord(text, "event", 0, true);
		if (keyword == -1)
		{
			return;
		}
		string modifiers = text.Substring(0, keyword);
		string rest = text.Substring(keyword + "event".Length).Trim();
		foreach (string part in CodeTextSearch.SplitTopLevel(rest, ',', true))
		{
			string item = part.Trim();
			int equals = item.IndexOf('=');
			if (equals > -1)
			{
				item = item.Substring(0, equals).TrimEnd();
			}
			string name = IdentifierReader.ReadWordEndingAt(item, item.Length - 1);
			string delegateType = item.Substring(0, item.Length - name.Length).Trim();
			if (delegateType.Length == 0)
			{
				continue;
			}
			bool isStatic = CodeTextSearch.IndexOfWholeWord(modifiers, "static", 0, true) > -1;
			bool isPrivate = CodeTextSearch.IndexOfWholeWord(modifiers, "public", 0, true) == -1 && CodeTextSearch.IndexOfWholeWord(modifiers, "protected", 0, true) == -1 && CodeTextSearch.IndexOfWholeWord(modifiers, "internal", 0, true) == -1;
			bool isAbstract = CodeTextSearch.IndexOfWholeWord(modifiers, "abstract", 0, true) > -1;
			string owner = CurrentScope.Instance.QualifiedClassName;
			PendingEvents.Add(() => SymbolTable.Instance.AddEvent(name, delegateType, owner, isStatic, isPrivate, isAbstract));
		}
	}

	/// <summary>
	/// Index just past the attribute sections ("[...]") at the start of masked code.
	/// </summary>
	private static int AttributeSectionsEnd(string masked)
	{
		int i = 0;
		while (true)
		{
			while (i < masked.Length && char.IsWhiteSpace(masked[i]))
			{
				i++;
			}
			if (i < masked.Length && masked[i] == '[')
			{
				int close = BracketMatcher.IndexOfMatchingClose(masked, i);
				if (close == -1)
				{
					return i;
				}
				i = close + 1;
				continue;
			}
			return i;
		}
	}
}

/// <summary>
/// The main pass's handling of preprocessor lines (the line itself is written by
/// Project.ProcessLine): the branches of an #if each start from the state the conversion had at
/// the #if (Project, class context and type node are saved there and restored at #elif and
/// #else; the last branch's state goes on after #endif), and a statement interrupted by a
/// preprocessor line is recorded for the end-of-run message.
/// </summary>
static partial class CommentAndRegionTrackers
{
	// The class context at each open #if, restored at its #elif and #else.
	private static readonly Stack<ClassContextTracker> ClassContexts = new Stack<ClassContextTracker>();

	// The statements already recorded as interrupted (file and line number), so one statement
	// with several directives inside is recorded once.
	private static readonly HashSet<(string File, int Line)> RecordedInterruptions = new HashSet<(string File, int Line)>();

	public static void ProcessPreprocessorDirective(string directive, List<string> lines, int lineIndex, Stack<Project> projectStack, ref Project project, Stack<ClassNode> nodeStack)
	{
		RecordInterruptedStatement(lines, lineIndex, project);
		string keyword = DirectiveKeyword(directive);
		switch (keyword)
		{
			case "#if":
				projectStack.Push(project.Clone);
				nodeStack.Push(ClassNode.Current);
				ClassContexts.Push(ClassContextTracker.Instance.Copy);
				break;
			case "#elif":
			case "#else":
				if (projectStack.Count > 0)
				{
					project = projectStack.Peek().Clone;
					ClassNode.MoveTo(nodeStack.Peek());
					if (ClassContexts.Count > 0)
					{
						ClassContextTracker.Restore(ClassContexts);
					}
				}
				break;
			case "#endif":
				if (projectStack.Count > 0)
				{
					projectStack.Pop();
					nodeStack.Pop();
					if (ClassContexts.Count > 0)
					{
						ClassContexts.Pop();
					}
				}
				break;
		}
	}

	private static string DirectiveKeyword(string directive)
	{
		int end = 1;
		while (end < directive.Length && char.IsLetter(directive[end]))
		{
			end++;
		}
		return directive.Substring(0, end);
	}

	/// <summary>
	/// When the code line before the directive leaves its statement unfinished (an open
	/// parenthesis or bracket, or an operator or separator at its end), the statement is recorded
	/// with the line number where it starts and the file name ("" for a snippet).
	/// </summary>
	private static void RecordInterruptedStatement(List<string> lines, int lineIndex, Project project)
	{
		if (project.IsInsideEnum)
		{
			return;
		}
		int previous = PreviousCodeLine(lines, lineIndex - 1);
		if (previous == -1)
		{
			return;
		}
		string code = CodeText.SplitComment(lines[previous], out _).Trim();
		string masked = CodeText.Mask(code);
		if (!IsUnfinished(masked))
		{
			return;
		}
		// The statement starts after the last line that ends one.
		int start = previous;
		int before = PreviousCodeLine(lines, start - 1);
		while (before > -1 && IsUnfinished(CodeText.Mask(CodeText.SplitComment(lines[before], out _).Trim())))
		{
			start = before;
			before = PreviousCodeLine(lines, start - 1);
		}
		string file = _g387.Copyright_LorriVik_g391 ?? "";
		int lineNumber = OriginalLineNumber(lines, lineIndex, start);
		if (RecordedInterruptions.Add((file, lineNumber)))
		{
			AppCore.InterruptedStatements.Add(lines[start].Trim());
			AppCore.Copyright_LorriVik_g36.Add(file);
			AppCore.InterruptedStatementLineNumbers.Add(lineNumber);
		}
	}

	/// <summary>
	/// The line number in the file as written of the line at index, which stands before the
	/// preprocessor line at directiveIndex: the directive's own line number is known from the
	/// pass before the main pass (the lines between them keep their distance).
	/// </summary>
	private static int OriginalLineNumber(List<string> lines, int directiveIndex, int index)
	{
		int directivesBefore = 0;
		for (int i = 0; i < directiveIndex; i++)
		{
			if (lines[i].TrimStart().StartsWith('#'))
			{
				directivesBefore++;
			}
		}
		if (directivesBefore < SourcePreprocessor.DirectiveLineNumbers.Count)
		{
			return SourcePreprocessor.DirectiveLineNumbers[directivesBefore] - (directiveIndex - index);
		}
		return index + 1;
	}

	private static bool IsUnfinished(string masked)
	{
		if (masked.Length == 0)
		{
			return false;
		}
		if (CodeText.Depth(masked, '(', ')') > 0 || CodeText.Depth(masked, '[', ']') > 0)
		{
			return true;
		}
		char last = masked[masked.Length - 1];
		return ",(+-*/%&|^=?.!".IndexOf(last) > -1;
	}

	/// <summary>
	/// Index of the nearest line at or before index that holds code (not blank, a comment, a
	/// preprocessor line or "ignore"); -1 when there is none.
	/// </summary>
	private static int PreviousCodeLine(List<string> lines, int index)
	{
		for (int i = index; i >= 0; i--)
		{
			string text = lines[i].Trim();
			if (text.Length == 0 || text == "ignore" || text.StartsWith('#') || text.StartsWith("//", StringComparison.Ordinal) || text.StartsWith("/*", StringComparison.Ordinal) || text.StartsWith('*'))
			{
				continue;
			}
			return i;
		}
		return -1;
	}
}

/// <summary>
/// Converts one C# file to Java: the per-file resets, the pass before the main pass, the main
/// pass, the final pass and the helper classes the result uses.
/// </summary>
internal static class CSharpToJavaConversion
{
	/// <summary>
	/// The Java text of csharpText, the content of the file fileName ("" for a snippet); ""
	/// when the conversion was cancelled. With appendHelperClasses the helper classes the text
	/// uses are appended to it (their used flags cleared); otherwise they stay marked, for
	/// HelperClassRegistry.InterfacesAndHelperClasses.
	/// </summary>
	public static string ConvertFile(string csharpText, string fileName, bool appendHelperClasses = true)
	{
		_g387.Copyright_LorriVik_g391 = fileName.Length > 0 ? fileName : null;
		_g387.ElvaLin_g396 = fileName.Length == 0;
		ConversionState.IsAssemblyInfoFile = string.Equals(System.IO.Path.GetFileName(fileName), "AssemblyInfo.cs", StringComparison.OrdinalIgnoreCase);

		HelperClassRegistry.ResetWasUsedFlags();
		FunctionalInterfaces.Reset();
		ExpressionBodiedMembers.ClearInstanceData();
		QualifiedReferences.Reset();
		Project.AssemblyInfoFields.Clear();

		string code = SourcePreprocessor.Process(csharpText);
		string mainPassText = CSharpToJavaLogic.StringHelper.ConvertAndOrReplaceMethods(code, false, true, _g387.ElvaLin_g396, "");
		if (AppCore.IsCancelled)
		{
			return "";
		}
		if (Project.AssemblyInfoFields.Count > 0)
		{
			StringBuilder assemblyInfo = new StringBuilder(mainPassText);
			JavaConversionHelper.AppendAssemblyInfoClass(Project.AssemblyInfoFields, assemblyInfo);
			mainPassText = assemblyInfo.ToString();
		}
		string java = FinalPass.Execute(mainPassText, fileName);
		if (AppCore.IsCancelled)
		{
			return "";
		}
		if (FunctionalInterfaces.InterfaceSources.Count > 0)
		{
			HelperClassRegistry.SetWasUsed(HelperClassKind.Interfaces);
		}
		if (appendHelperClasses)
		{
			HelperClassRegistry.AppendUsedHelperClasses(ref java);
		}
		return java;
	}
}

/// <summary>
/// The outcome of StatementConverter.Convert; its callers read no member of it.
/// </summary>
internal enum DeclarationResult
{
}

/// <summary>
/// The statement conversion as the symbol table calls it to convert a delegate's signature:
/// forwards to Project.ConvertSignature (the member-header conversion of the main pass).
/// </summary>
internal static class StatementConverter
{
	public static void Convert(ref string statement, string memberName, string qualifier, bool isStatement, bool isDeclaration, bool isLambda, bool isProperty, bool isLocal, bool isSignature, out DeclarationResult result, StringBuilder output, List<string> lines, int lineIndex, bool isNested, ConversionState state, bool inStaticContext, out ResolvedType resolvedType, bool isConstant, string initializer, bool recordParameters)
	{
		result = default;
		resolvedType = null;
		Project.ConvertSignature(ref statement, memberName, lines, lineIndex);
	}
}

/// <summary>
/// The counters of the temporary names made for ref and out arguments ("tempRef_x2"): a lambda
/// body converted on its own (ExpressionBodiedMembers) starts them again. Forwards to
/// Project.ResetTemporaryNames.
/// </summary>
internal static class TemporaryNameCounter
{
	public static void Reset() => Project.ResetTemporaryNames();
}
