/*
 * Keeps the symbols of the C# code being converted to Java and uses them to rewrite source lines.
 * The Add methods fill dictionaries of lists keyed by class name: the inherited method, field and
 * constructor tables, and this class's own event, interface and delegate tables. The Convert
 * methods read the current class from CurrentScope.Instance, pick the matching list and offer each
 * symbol the line in list order, usually stopping at the first symbol that rewrites it. Symbols
 * must therefore be registered before the lines that use them are converted, and Clear resets
 * every table together. All access goes through the single Instance.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Has a private constructor, so the static Instance is the only table and every caller shares its
/// state.
/// </summary>
internal sealed class SymbolTable : SymbolTableBase
{
	/// <summary>
	/// Event lists keyed by owner class name: AddEvent uses the ownerName it is given, while
	/// AddEventDeclaration and InheritEvents use the current qualified class name.
	/// </summary>
	private readonly Dictionary<string, List<EventSymbol>> _eventsByClass = new Dictionary<string, List<EventSymbol>>();
	/// <summary>
	/// Interface symbols keyed by qualified name. IsInterface reads this table through
	/// DeclarationParser.IsInterfaceName.
	/// </summary>
	private readonly Dictionary<string, List<InterfaceSymbol>> _interfacesByQualifiedName = new Dictionary<string, List<InterfaceSymbol>>();
	/// <summary>
	/// Delegates keyed by their simple, unqualified name. The list lets delegates with the same
	/// name but different arity coexist, and FindDelegate chooses among them by arity.
	/// </summary>
	private readonly Dictionary<string, List<DelegateSymbol>> _delegatesByName = new Dictionary<string, List<DelegateSymbol>>();

	private SymbolTable()
	{
	}

	/// <summary>
	/// Removes every global variable whose Rank is -1.
	/// </summary>
	public void RemoveOutOfScopeGlobals()
	{
		// The i-- after RemoveAt re-examines the slot that the next element has shifted into. With
		// ranks [-1, -1, 2], both leading entries are removed and 2 is kept; without the step
		// back, the second -1 would be skipped.
		for (int i = 0; i < GlobalVariables.Count; i++)
		{
			if (GlobalVariables[i].Rank == -1)
			{
				GlobalVariables.RemoveAt(i);
				i--;
			}
		}
	}

	public void ExitScope(int depth)
	{
		// Scope depth handling is delegated to VariableScopes, which also receives the global
		// variable list.
		VariableScopes.ExitScope(depth, GlobalVariables);
	}

	public override void Clear()
	{
		// The three local tables are emptied before base.Clear, so no event, interface or delegate
		// survives a reset of the inherited tables.
		_delegatesByName.Clear();
		_eventsByClass.Clear();
		_interfacesByQualifiedName.Clear();
		base.Clear();
	}

	/// <summary>
	/// Copies each non-private event of baseClassName into the current class's event list,
	/// rewritten for the derived class by EventSymbol.ForDerivedClass. Nothing happens if the base
	/// class has no recorded events.
	/// </summary>
	public void InheritEvents(string baseClassName, string namespaceName, string outerClassName, string className)
	{
		List<EventSymbol> baseEvents;
		if (_eventsByClass.TryGetValue(baseClassName, out baseEvents))
		{
			string currentClass = CurrentScope.Instance.QualifiedClassName;
			foreach (EventSymbol baseEvent in baseEvents)
			{
				if (!baseEvent.IsPrivate)
				{
					// Joins the non-empty parts with dots. Namespace "App", outer class "" and
					// class "Child" give "App.Child"; with outer class "Outer" the result is
					// "App.Outer.Child".
					string derivedClassName = (namespaceName.Length > 0 ? namespaceName + "." : "") + (outerClassName.Length > 0 ? outerClassName + "." : "") + className;
					EventSymbol inherited = EventSymbol.ForDerivedClass(baseEvent, derivedClassName, baseClassName);
					// TryAdd creates the current class's list only on the first inherited event.
					_eventsByClass.TryAdd(currentClass, new List<EventSymbol>());
					// The Contains check keeps an event from being added twice when the same base
					// is inherited again, as far as EventSymbol equality detects duplicates.
					if (!_eventsByClass[currentClass].Contains(inherited))
					{
						_eventsByClass[currentClass].Add(inherited);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets at most one of the three flags. Primitive and value types return at once with the other
	/// flags false. A name that passes the identifier check can be an alias: it must pass
	/// IsAliasCandidate, and its last word must be a global variable flagged as a type alias. A
	/// name that fails the identifier check and ends in ']' is reported as an array.
	/// </summary>
	public void ClassifyType(string typeName, out bool isValueType, out bool isAlias, out bool isArray)
	{
		isAlias = false;
		isArray = false;
		isValueType = TypeNames.IsPrimitive(typeName) || TypeNames.IsValueType(typeName);
		if (isValueType)
		{
			return;
		}
		if (Identifiers.IsIdentifier(typeName))
		{
			if (IsAliasCandidate(typeName))
			{
				string lastWord = Identifiers.GetLastWord(typeName, -1);
				if (IsTypeAlias(lastWord))
				{
					isAlias = true;
					return;
				}
			}
		}
		else if (typeName.EndsWith(']'))
		{
			isArray = true;
		}
	}

	/// <summary>
	/// Tries each non-abstract method and each property (an abstract one too, whose uses are
	/// getter and setter calls) of the current class in turn and stops at the first one that
	/// rewrites the line. List order therefore decides which overload wins when more than one could
	/// match.
	/// </summary>
	public void ConvertMethodCalls(ref string line, StringBuilder output, string currentMethod, bool inStaticContext, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		// Returns early with converted false when no class has any methods yet.
		if (MethodsByClass.Count == 0)
		{
			return;
		}
		List<MethodSymbol> methods;
		// Only the current class's own list is searched. Outer classes and qualified calls are
		// handled by ConvertOuterClassMethodCalls and ConvertQualifiedMethodCalls.
		if (MethodsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out methods))
		{
			foreach (MethodSymbol method in methods)
			{
				// An overridden method is skipped unless it is a property.
				if (!method.IsOverridden || method.Info.IsProperty)
				{
					// ApplyToClassLevel sets converted. When it stays false, the loop moves on to
					// the next symbol with the line as that call left it.
					method.ApplyToClassLevel(ref line, output, currentMethod, inStaticContext, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
					if (converted)
					{
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Offers the line to the methods of the directly enclosing class when the current class is
	/// nested, stopping at the first method that converts it.
	/// </summary>
	public void ConvertOuterClassMethodCalls(ref string line, StringBuilder output, string currentMethod, bool inStaticContext, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		if (MethodsByClass.Count == 0)
		{
			return;
		}
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		// Both the qualified name and ClassNesting must contain a dot; when either lacks one,
		// nothing is tried.
		if (currentClass.IndexOf('.') > -1 && CurrentScope.Instance.ClassNesting.IndexOf('.') > -1)
		{
			// The outer class is everything before the last dot, so "App.Outer.Inner" gives
			// "App.Outer".
			int lastDot = currentClass.LastIndexOf('.');
			string outerClass = currentClass.Substring(0, lastDot);
			List<MethodSymbol> methods;
			if (MethodsByClass.TryGetValue(outerClass, out methods))
			{
				foreach (MethodSymbol method in methods)
				{
					// Unlike the class-level pass, every method of the outer class is offered,
					// overridden ones included, and the outer class name is passed along for the
					// rewrite.
					method.ApplyToNestedOrGlobal(ref line, output, outerClass, currentMethod, inStaticContext, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
					if (converted)
					{
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Works in three phases: a "this(" call is matched against the current class's constructors, a
	/// "super(" call against the base class's constructors, and then every "new" expression on the
	/// line against all registered constructors. A handled "this(" call ends the method, while a
	/// handled "super(" call only ends its own loop and the "new" scan still runs.
	/// </summary>
	public void ConvertConstructorCalls(ref string line, StringBuilder output, List<string> lines, ref int lineIndex, bool isDeclaration, ConversionContext context)
	{
		if (ConstructorsByClass.Count > 0)
		{
			// The word search starts at index 0, so only the first "this(" on the line is
			// considered.
			int thisCall = TextSearch.IndexOfWord(line, "this(", 0, true);
			List<ConstructorSymbol> constructors;
			if (thisCall > -1 && ConstructorsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out constructors))
			{
				foreach (ConstructorSymbol constructor in constructors)
				{
					if (constructor.ProcessBaseCall(ref line, thisCall, output, lines, ref lineIndex, isDeclaration, context))
					{
						return;
					}
				}
			}
		}

		List<ConstructorSymbol> baseConstructors;
		// Requires a '(' somewhere on the line and recorded constructors for the current base
		// class name.
		if (line.IndexOf('(') > -1 && ConstructorsByClass.TryGetValue(CurrentScope.Instance.BaseClassName, out baseConstructors))
		{
			int superCall = TextSearch.IndexOfWord(line, "super(", 0, true);
			if (superCall > -1)
			{
				foreach (ConstructorSymbol baseConstructor in baseConstructors)
				{
					if (baseConstructor.ProcessThisCall(ref line, ref superCall, output, CurrentScope.Instance.BaseClassName, lines, ref lineIndex, isDeclaration, context))
					{
						break;
					}
				}
			}
		}

		// Position starts at -1 so the first search begins at 0. Each later search resumes one
		// past the previous "new", on the line as ProcessCall may have rewritten it.
		int position = -1;
		while ((position = TextSearch.IndexOfWord(line, CSharpKeywords.New, position + 1, true)) > -1)
		{
			// Cancellation stops the scan and leaves the line as far as it was rewritten.
			if (AppCore.IsCancelled)
			{
				return;
			}
			int typeStart = position + CSharpKeywords.New.Length;
			// The type name is read from where the keyword ends. An empty result, such as "new"
			// followed by nothing readable, skips this occurrence.
			string typeName = Identifiers.ReadQualifiedNameAt(line, typeStart);
			if (typeName.Length > 0)
			{
				string constructorName = null;
				// Candidate classes are the keys whose text contains the type name;
				// Overloads.MatchesType then confirms each candidate.
				foreach (string className in ConstructorsByClass.Keys)
				{
					if (StringTools.ContainsText(className, typeName))
					{
						bool? typeMatches = null;
						bool found = false;
						foreach (ConstructorSymbol constructor in ConstructorsByClass[className])
						{
							// A constructor marked IsSpecial is considered only inside its own
							// class.
							if (!constructor.IsSpecial || className == CurrentScope.Instance.QualifiedClassName)
							{
								if (constructorName == null)
								{
									// Computed once per "new" expression with
									// TypeNames.StripTypeArguments and compared with each
									// constructor's method name.
									constructorName = TypeNames.StripTypeArguments(typeName);
								}
								if (constructorName == constructor.Method.Name)
								{
									// The type match is cached for the current class key. A
									// mismatch abandons all of that class's constructors, not just
									// the current one.
									if (!typeMatches.HasValue)
									{
										typeMatches = Overloads.MatchesType(typeName, className);
									}
									if (!typeMatches.Value)
									{
										break;
									}
									// A successful ProcessCall also ends the scan over class keys
									// through found, and the outer loop moves on to the next
									// "new".
									if (constructor.ProcessCall(ref line, constructorName, typeStart, output, lines, ref lineIndex, isDeclaration, context))
									{
										found = true;
										break;
									}
								}
							}
						}
						if (found)
						{
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Scans each '.' found by TextSearch.IndexOfCode. For every identifier after a dot, it
	/// resolves the expression before the dot to a type and tries that type's methods with the same
	/// name, then tries extension methods in their instance form.
	/// </summary>
	public void ConvertQualifiedMethodCalls(ref string line, StringBuilder output, string currentMethod, List<string> lines, ref int lineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		int dot = -1;
		while ((dot = TextSearch.IndexOfCode(line, '.', dot + 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}
			int nameStart = dot + 1;
			string memberName = Identifiers.ReadIdentifierAt(line, nameStart);
			if (memberName.Length != 0)
			{
				string qualifier = TypeNames.GetExpressionBefore(line, dot, ExpressionOptions.None);
				if (qualifier.Length != 0)
				{
					bool isStaticAccess;
					ResolvedType qualifierType = References.ResolveType(qualifier, out isStaticAccess, true);
					List<MethodSymbol> methods;
					// The current class is excluded because its own members are handled by
					// ConvertMethodCalls.
					if (qualifierType != null && qualifierType.TypeName != CurrentScope.Instance.QualifiedClassName && MethodsByClass.TryGetValue(qualifierType.TypeName, out methods))
					{
						foreach (MethodSymbol method in methods)
						{
							// Access through a type name must meet a method that applies globally,
							// and access through an instance must meet one that does not; other
							// pairings are skipped.
							if (method.AppliesGlobally != isStaticAccess)
							{
								continue;
							}
							if (method.Info.Name == memberName && method.ApplyToGlobalReference(ref line, ref nameStart, output, currentMethod, lines, ref lineIndex, isDeclaration, out converted, context))
							{
								// ApplyToGlobalReference moves nameStart past its rewrite, so the
								// scan resumes after the converted call instead of rescanning it.
								dot = nameStart;
								break;
							}
						}
					}
					// The instance form of an extension method (s.Ext(n)) is a call of the static
					// method on its owner class (Owner.Ext(s, n)) when the qualifier has the extended
					// type and its own type has no method of that name.
					List<MethodSymbol> extensions;
					if (qualifierType != null && !isStaticAccess && _extensionMethodsByName.TryGetValue(memberName, out extensions) && !(MethodsByClass.TryGetValue(qualifierType.TypeName, out methods) && methods.Exists(method => method.Info.Name == memberName)))
					{
						foreach (MethodSymbol extension in extensions)
						{
							// Finds the '(' that opens this member's argument list. When there is
							// none, this extension is skipped.
							int open = CodeNavigator.FindArgumentListStart(line, nameStart, memberName);
							// Both sides are compared as simple names, and the qualifier's type is
							// first passed through JavaTypes.Convert. This matches the instance
							// form built in AddMethod, which takes its type from a Java-converted
							// parameter type.
							if (open > -1 && GenericTypes.GetSimpleName(extension.TargetName) == GenericTypes.GetSimpleName(JavaTypes.Convert(qualifierType.TypeName)))
							{
								int start = dot - qualifier.Length;
								string call = GenericTypes.GetSimpleName(extension.DirectiveLine) + "." + memberName + "(" + qualifier.Trim();
								// Replaces everything from the qualifier's start up to and
								// including '('. With owner "Owner", "s.Ext(n)" becomes
								// "Owner.Ext(s, n)", and "s.Ext()" becomes "Owner.Ext(s)", because
								// the ", " is added only when the original arguments are not
								// empty.
								line = TextUtil.Replace(line, start, open + 1 - start, Brackets.GetInner(line, open, Brackets.FindClosing(line, open)).Length > 0 ? call + ", " : call);
								// The next search starts just after the inserted text, so the dot
								// inside "Owner." is not examined again.
								dot = start + call.Length - 1;
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Fills the counts and the parameter list from the text inside the first '(' or, for an
	/// indexer, inside the brackets after "this". With no parameters, every count is 0 and
	/// parameters stays null rather than an empty list.
	/// </summary>
	public void ParseParameters(string declaration, bool isIndexer, out int parameterCount, out int requiredParameterCount, out bool hasParamsArray, out List<ParameterSymbol> parameters)
	{
		parameterCount = 0;
		requiredParameterCount = 0;
		hasParamsArray = false;
		parameters = null;
		string parameterList = "";
		if (isIndexer)
		{
			int indexer = StringTools.IndexOfText(declaration, SpecialNames.This + "[");
			if (indexer > -1)
			{
				// Points at the '[' that follows "this", whose contents are the indexer's
				// parameters.
				int bracket = indexer + SpecialNames.This.Length;
				if (bracket > -1)
				{
					parameterList = Brackets.GetContents(declaration, bracket);
				}
			}
		}
		else
		{
			int parenthesis = declaration.IndexOf('(');
			if (parenthesis > -1)
			{
				parameterList = Brackets.GetContents(declaration, parenthesis);
			}
		}

		if (parameterList.Length > 0)
		{
			// A bare "__arglist" counts as one required parameter and gets a single placeholder
			// symbol with empty type parts.
			if (parameterList == "__arglist")
			{
				parameterCount = 1;
				requiredParameterCount = 1;
				parameters = new List<ParameterSymbol>();
				parameters.Add(new ParameterSymbol("__arglist", "__arglist", "", "", "", false, false, new TypeReference(), false));
				return;
			}
			// Splits only at top-level commas, so a comma inside "Dictionary<int, string>" does
			// not start a new parameter.
			List<string> items = TextSearch.SplitTopLevel(parameterList, ',', false);
			parameterCount = items.Count;
			parameters = new List<ParameterSymbol>();
			for (int i = 0; i < items.Count; i++)
			{
				string modifier, name, typeName, arraySuffix;
				bool isParams;
				string typeArguments;
				bool hasDefault;
				string defaultValue;
				bool isRef, isOut;
				TypeReference type;
				// Strips a leading attribute such as "[In]" before parsing, and stores the
				// stripped text back into items.
				if (TextSearch.IsAt(items[i], 0, '[', true))
				{
					string item = items[i];
					Attributes.Remove(ref item);
					items[i] = item;
				}
				// The item still holds its default value here; ParseParameter cuts the text at '='
				// itself.
				ParseParameter(items[i], out modifier, out name, out typeName, out arraySuffix, out isParams, out typeArguments, out hasDefault);
				if (isParams)
				{
					hasParamsArray = true;
				}
				defaultValue = "";
				if (hasDefault)
				{
					int equals = items[i].IndexOf('=');
					// The default value is the trimmed text after the first '=', so "string b =
					// \"x\"" gives "\"x\"".
					defaultValue = items[i].Substring(equals + 1).Trim();
				}
				// Only parameters that are neither params nor defaulted are required. "(int a,
				// string b = \"x\", params int[] c)" gives 3 parameters, 1 required and
				// hasParamsArray true.
				if (!isParams && !hasDefault)
				{
					requiredParameterCount = requiredParameterCount + 1;
				}
				isRef = false;
				isOut = false;
				if (modifier == CSharpKeywords.Ref)
				{
					isRef = true;
				}
				else if (modifier == CSharpKeywords.Out)
				{
					isOut = true;
				}
				type = new TypeReference(typeName, typeArguments);
				// The symbol gets the Java-converted type name, while the TypeReference keeps the
				// type name as ParseParameter returned it.
				parameters.Add(new ParameterSymbol(name, JavaTypes.Convert(typeName), arraySuffix, typeArguments, defaultValue, isRef, isOut, type, isParams));
			}
		}
	}

	/// <summary>
	/// Registers a delegate declaration. The text after "delegate" has its type parameter list
	/// removed, is converted to a signature, and has the delegate's name replaced by "invoke". The
	/// result is stored under the simple name together with its arity, parameter list and argument
	/// list.
	/// </summary>
	public void AddDelegate(string declaration, string name, List<string> lines, int lineIndex)
	{
		int keyword = TextSearch.IndexOfWord(declaration, "delegate", 0, true);
		string afterKeyword = declaration.Substring(keyword + "delegate".Length).Trim();
		string signature;
		string typeParameters = DeclarationParser.GetTypeParameters(declaration);
		if (typeParameters.Length > 0)
		{
			// Replace removes every occurrence of the type parameter text, not only the first.
			signature = afterKeyword.Replace(typeParameters, "");
		}
		else
		{
			signature = afterKeyword;
		}

		string javaTypeParameters;
		if (typeParameters.Length > 0)
		{
			javaTypeParameters = typeParameters;
			// Removes the C# variance keywords "in" and "out" in the four spacings listed, so "<in
			// A, out T>" becomes "<A, T>". Other spacings are left unchanged.
			javaTypeParameters = javaTypeParameters.Replace("<in ", "<");
			javaTypeParameters = javaTypeParameters.Replace("< in ", "<");
			javaTypeParameters = javaTypeParameters.Replace(", in ", ", ");
			javaTypeParameters = javaTypeParameters.Replace(",in ", ", ");
			javaTypeParameters = javaTypeParameters.Replace("<out ", "<");
			javaTypeParameters = javaTypeParameters.Replace("< out ", "<");
			javaTypeParameters = javaTypeParameters.Replace(", out ", ", ");
			javaTypeParameters = javaTypeParameters.Replace(",out ", ", ");
		}
		else
		{
			javaTypeParameters = "";
		}

		DeclarationResult result;
		ResolvedType resolvedType;
		StatementConverter.Convert(ref signature, name, "", false, true, false, false, false, true, out result, null, lines, lineIndex, false, new ConversionState(), false, out resolvedType, false, null, false);
		// Only whole-word matches of the delegate name are replaced, so "Handler" in "void
		// Handler(int x)" becomes "invoke".
		signature = TextSearch.ReplaceWord(signature, name, "invoke", false, true);
		int arity = typeParameters.Length > 0 ? GenericArity.Count(typeParameters) : 0;
		string arguments = "";
		int parenthesis = signature.IndexOf('(');
		string parameterList = Brackets.GetContents(signature, parenthesis);
		string currentClass, qualifiedName;
		int parameterCount, requiredParameterCount;
		bool hasParamsArray;
		List<ParameterSymbol> parameters;
		DelegateSymbol symbol;
		if (parameterList.Length > 0)
		{
			List<string> items = TextSearch.SplitTopLevel(parameterList, ',', false);
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
				{
					arguments += ", ";
				}
				// The argument list takes the last word of each converted parameter, so "(int x,
				// String y)" gives "x, y" and then "(x, y)".
				arguments += Identifiers.GetLastWord(items[i].Trim(), -1);
			}
		}
		currentClass = CurrentScope.Instance.QualifiedClassName;
		if (currentClass.Length > 0)
		{
			// Nested delegates are qualified with the current class, for example
			// "App.Widget.Handler"; the table key stays the simple name.
			qualifiedName = currentClass + "." + name;
		}
		else
		{
			qualifiedName = name;
		}
		// Counts are parsed from the original declaration, while the parameter and argument lists
		// come from the converted signature.
		ParseParameters(declaration, false, out parameterCount, out requiredParameterCount, out hasParamsArray, out parameters);
		// The delegate returns a value when the word "void" is absent from the converted
		// signature.
		symbol = new DelegateSymbol(qualifiedName, arity, TextSearch.IndexOfWord(signature, "void", 0, true) == -1, javaTypeParameters, "(" + parameterList + ")", "(" + arguments + ")", signature.TrimEnd(';'), parameterCount, requiredParameterCount, parameters);
		_delegatesByName.TryAdd(name, new List<DelegateSymbol>());
		// No duplicate check is made: declaring the same delegate twice adds two entries to the
		// list.
		_delegatesByName[name].Add(symbol);
	}

	/// <summary>
	/// Registers an event under its owner class. The delegate type is looked up in the local
	/// delegate table first and then among external types; if neither knows it, the event is not
	/// recorded at all.
	/// </summary>
	public void AddEvent(string name, string delegateType, string ownerName, bool isStatic, bool isPrivate, bool isAbstract)
	{
		string delegateName, typeArguments;
		// "EventHandler<MyArgs>" splits into "EventHandler" and "<MyArgs>", which gives arity 1. A
		// non-generic type gives arity 0.
		TypeNames.SplitTypeArguments(delegateType, out delegateName, out typeArguments);
		int arity = typeArguments.Length > 0 ? GenericArity.Count(typeArguments) : 0;
		MemberDeclaration declaration;
		string typeParameters, parameterList, signature;
		bool returnsValue;
		DelegateSymbol delegateSymbol = GetDelegate(delegateName, arity);
		EventSymbol symbol;
		string currentClass;
		if (delegateSymbol != null)
		{
			typeParameters = delegateSymbol.TypeParameters;
			parameterList = delegateSymbol.ParameterList;
			signature = delegateSymbol.Signature;
			returnsValue = delegateSymbol.ReturnsValue;
			// The event's member declaration copies the delegate's return flag and parameter
			// counts.
			declaration = new MemberDeclaration(name, delegateSymbol.ReturnsValue, false, false, delegateSymbol.ParameterCount, delegateSymbol.RequiredParameterCount, false, isStatic, false);
		}
		else
		{
			DelegateSymbol externalDelegate = ExternalTypes.Instance.FindDelegate(delegateName, arity);
			if (externalDelegate != null)
			{
				typeParameters = externalDelegate.TypeParameters;
				parameterList = externalDelegate.ParameterList;
				signature = externalDelegate.Signature;
				returnsValue = externalDelegate.ReturnsValue;
				declaration = new MemberDeclaration(name, externalDelegate.ReturnsValue, false, false, externalDelegate.ParameterCount, externalDelegate.RequiredParameterCount, false, isStatic, false);
			}
			else
			{
				return;
			}
		}
		symbol = new EventSymbol(name, delegateType, ownerName, isStatic, isPrivate, isAbstract, typeParameters, parameterList, signature, returnsValue, declaration);
		// The list is keyed by the ownerName passed in, not by the class currently in scope.
		currentClass = ownerName;
		_eventsByClass.TryAdd(currentClass, new List<EventSymbol>());
		_eventsByClass[currentClass].Add(symbol);
	}

	/// <summary>
	/// Does nothing unless event conversion is enabled. Otherwise every recorded event of every
	/// class is applied to the line: events of the current class at class level, and all others as
	/// global references.
	/// </summary>
	public void ConvertEventUsage(ref string line, StringBuilder output)
	{
		if (!Options.Events.ConvertEvents)
		{
			return;
		}
		foreach (string className in _eventsByClass.Keys)
		{
			foreach (EventSymbol eventSymbol in _eventsByClass[className])
			{
				if (eventSymbol.ClassName == CurrentScope.Instance.QualifiedClassName)
				{
					// Each call may rewrite the line, and later events are applied to the
					// rewritten text.
					ConvertEventUsage(ref line, eventSymbol, ReferenceScope.ClassLevel, output);
				}
				else
				{
					ConvertEventUsage(ref line, eventSymbol, ReferenceScope.Global, output);
				}
			}
		}
	}

	/// <summary>
	/// Runs two passes. In the class-level scope, a raise of the event becomes a Java loop over its
	/// listeners. Any remaining references followed by "+=" or "-=" become addListener or
	/// removeListener calls.
	/// </summary>
	private void ConvertEventUsage(ref string line, EventSymbol eventSymbol, ReferenceScope scope, StringBuilder output)
	{
		int position = -1;
		if (scope == ReferenceScope.ClassLevel)
		{
			// Only the class-level scope looks for raises; the global scope goes straight to the
			// subscription pass.
			while ((position = TextSearch.IndexOfCode(line, eventSymbol.Name, position + 1, true)) > -1)
			{
				int nameEnd = position + eventSymbol.Name.Length;
				if (TextSearch.IsAt(line, nameEnd, ".Invoke(", false, true))
				{
					// Removing ".Invoke" keeps the '(' after it, so "Changed.Invoke(this, e)" is
					// handled like "Changed(this, e)".
					line = line.Remove(nameEnd, ".Invoke".Length);
				}
				string qualifier;
				int start, end;
				string member;
				if (References.FindInvocation(line, eventSymbol.Name, position, scope, eventSymbol.ClassName, 0, null, out qualifier, out start, out end, out member, false, CurrentScope.Instance.GetClassName(), eventSymbol.MemberInfo, false, CodeOrigin.UserCode, null, false, false, false, false) && line[end - 1] == ')')
				{
					int closing = end - 1;
					int opening = Brackets.FindOpeningParenthesis(line, closing);
					if (opening > -1)
					{
						string arguments = Brackets.GetContents(line, opening, closing);
						string indentation = TextSearch.GetIndentation(line);
						string listenerType;
						// A plain EventHandler needs an explicit type argument in Java, so it is
						// emitted as EventHandler<EventArgs> of the helper package.
						if (eventSymbol.DelegateType == "EventHandler" || eventSymbol.DelegateType == "System.EventHandler")
						{
							listenerType = AppCore.HelperClassPackageName + ".EventHandler<" + AppCore.HelperClassPackageName + ".EventArgs>";
						}
						else
						{
							listenerType = eventSymbol.DelegateType;
						}
						// For "Changed(this, e);" four lines are appended to output: "for (T
						// listener : Changed.listeners())", "{", one indentation unit plus
						// "listener.invoke(this, e);", and "}", each at the line's indentation.
						output.Append("\r\n" + indentation + "for (" + listenerType + " listener : " + eventSymbol.Name + ".listeners())");
						output.Append("\r\n" + indentation + "{");
						output.Append("\r\n" + indentation + Indentation.Unit + "listener.invoke(" + arguments + ");");
						output.Append("\r\n" + indentation + "}");
						// The line is replaced by the text "ignore" and the method returns, so the
						// subscription pass does not run on it.
						line = "ignore";
						return;
					}
				}
			}
		}

		position = -1;
		while ((position = TextSearch.IndexOfCode(line, eventSymbol.Name, position + 1, true)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}
			string qualifier;
			int start, end;
			// Each occurrence that resolves to a reference of this event is checked for a "+=" or
			// "-=" right after it.
			if (References.FindReference(line, eventSymbol.Name, position, scope, eventSymbol.IsStatic, eventSymbol.ClassName, 0, null, out qualifier, out start, out end, false, CurrentScope.Instance.GetClassName(), false, CodeOrigin.UserCode, false))
			{
				if (TextSearch.IsAt(line, end, "+=", true, true))
				{
					string lambdaParameters = eventSymbol.LambdaParameters;
					int valueStart;
					string handler;
					if (eventSymbol.TypeParameters.Length > 0 && eventSymbol.DelegateType.EndsWith('>'))
					{
						// Takes the text inside the outer angle brackets of the event's type
						// parameters, so "<T>" gives "T".
						string typeParameterList = Brackets.GetContents(eventSymbol.TypeParameters, 0, eventSymbol.TypeParameters.Length - 1);
						int closingAngle = eventSymbol.DelegateType.Length - 1;
						int openingAngle = Brackets.FindOpeningAngle(eventSymbol.DelegateType, closingAngle);
						if (openingAngle > -1)
						{
							List<string> typeArguments = TextSearch.SplitTopLevel(Brackets.GetContents(eventSymbol.DelegateType, openingAngle, closingAngle), ',', false);
							List<string> typeParameterNames = TextSearch.SplitTopLevel(typeParameterList, ',', false);
							// Type parameters are substituted only when the counts match. With
							// "<T>", delegate type "Handler<string>" and lambda parameters "(T
							// value)", the result is "(string value)".
							if (typeArguments.Count == typeParameterNames.Count)
							{
								for (int i = 0; i < typeParameterNames.Count; i++)
								{
									lambdaParameters = TextSearch.ReplaceWord(lambdaParameters, typeParameterNames[i], typeArguments[i], false, true);
								}
							}
						}
					}
					// A plain EventHandler's listener takes the EventArgs of the helper package, as when the event is raised.
					if (eventSymbol.DelegateType == "EventHandler" || eventSymbol.DelegateType == "System.EventHandler")
					{
						lambdaParameters = lambdaParameters.Replace("System.EventArgs", AppCore.HelperClassPackageName + ".EventArgs");
					}
					// The handler is the trimmed text after the '=' of the operator, without its
					// trailing ';'.
					valueStart = line.IndexOf('=', end) + 1;
					handler = line.Substring(valueStart).Trim().TrimEnd(';');
					if (IdentifierHelper.IsQualifiedIdentifier(handler))
					{
						// "Changed += OnChanged;" becomes "Changed.addListener(\"OnChanged\",
						// params -> OnChanged(args));", prefixed with the qualifier when there is
						// one and with "return " before the call when the delegate returns a
						// value.
						line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".addListener(\"" + handler + "\", " + lambdaParameters + " -> " + (eventSymbol.ReturnsValue ? "return " : "") + handler + eventSymbol.ArgumentList + ");";
					}
					else if (TextSearch.IsAt(handler, 0, CSharpKeywords.New, false, true))
					{
						// For "new Handler(OnChanged);" the line must end in ");". The method name
						// is taken from the contents of the final parentheses, with closing placed
						// just before the ';'.
						if (StringTools.ContainsText(line, ");"))
						{
							int closing = line.Length - 2;
							int opening = Brackets.FindOpeningParenthesis(line, closing);
							if (opening > -1)
							{
								string method = Brackets.GetContents(line, opening, closing);
								line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".addListener(\"" + method + "\", " + lambdaParameters + " -> " + (eventSymbol.ReturnsValue ? "return " : "") + method + eventSymbol.ArgumentList + ");";
							}
						}
					}
					else if (handler.StartsWith('('))
					{
						int closing = Brackets.FindClosingBracket(handler, 0);
						if (closing > -1 && closing < handler.Length - 1)
						{
							string rest = handler.Substring(closing + 1);
							// A parenthesized handler followed by "=>" is a lambda and is passed
							// to addListener as written. A cast such as "(Handler)OnChanged",
							// where the rest is an identifier, is handled like a method name.
							if (TextSearch.IsAt(rest, 0, "=>", true, true))
							{
								int lambdaStart = line.IndexOf('(', valueStart);
								line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".addListener(" + line.Substring(lambdaStart).TrimEnd(';') + ");";
							}
							else if (Identifiers.IsIdentifier(rest))
							{
								line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".addListener(\"" + rest + "\", " + lambdaParameters + " -> " + (eventSymbol.ReturnsValue ? "return " : "") + rest + eventSymbol.ArgumentList + ");";
							}
						}
					}
				}
				else if (TextSearch.IsAt(line, end, "-=", true, true))
				{
					int valueStart = line.IndexOf('=', end) + 1;
					string handler = line.Substring(valueStart).Trim().TrimEnd(';');
					if (IdentifierHelper.IsQualifiedIdentifier(handler))
					{
						// Removal uses the handler text as its key, the same text that addListener
						// received as its name.
						line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".removeListener(\"" + handler + "\");";
					}
					else if (TextSearch.IsAt(handler, 0, CSharpKeywords.New, false, true))
					{
						if (StringTools.ContainsText(line, ");"))
						{
							int closing = line.Length - 2;
							int opening = Brackets.FindOpeningParenthesis(line, closing);
							if (opening > -1)
							{
								string method = Brackets.GetContents(line, opening, closing);
								line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".removeListener(\"" + method + "\");";
							}
						}
					}
					else if (handler.StartsWith('(') && !StringTools.ContainsText(line, "=>"))
					{
						int closing = Brackets.FindClosingBracket(handler, 0);
						if (closing > -1 && closing < handler.Length - 1)
						{
							string rest = handler.Substring(closing + 1);
							if (Identifiers.IsIdentifier(rest))
							{
								line = TextSearch.GetIndentation(line) + (qualifier.Length > 0 ? qualifier + "." : "") + eventSymbol.Name + ".removeListener(\"" + rest + "\");";
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Records a new interface: an InterfaceSymbol under the qualified name, a TypeSymbol of the
	/// interface kind, and its source file entry. If LookupType already knows a type with this name
	/// and arity, only its base types are added.
	/// </summary>
	public void AddInterface(string qualifiedName, string name, int arity, string baseTypes, List<string> typeParameters)
	{
		TypeSymbol type = LookupType(name, arity);
		if (type == null)
		{
			InterfaceSymbol symbol = new InterfaceSymbol(name, typeParameters != null ? typeParameters.Count : 0);
			_interfacesByQualifiedName.TryAdd(qualifiedName, new List<InterfaceSymbol>());
			_interfacesByQualifiedName[qualifiedName].Add(symbol);
			type = new TypeSymbol(qualifiedName, name, TypeKind.InterfaceType, baseTypes, typeParameters);
			AddType(qualifiedName, type);
			TypeDirectory.Register(CurrentScope.Instance.SourceFile, qualifiedName);
			return;
		}
		type.AddBaseTypes(baseTypes);
	}

	public VariableSymbol AddGlobalVariable(string name, string typeName, string arraySuffix, bool isParameter, string initialValue, bool isStatic, int scopeDepth, PropertyAccessors accessors)
	{
		// An empty name registers nothing and returns null.
		if (name.Length == 0)
		{
			return null;
		}
		string convertedName = NameConverter.ConvertVariableName(name, isStatic);
		NameChange nameChange;
		bool conflicts;
		NameConflicts.CheckVariable(name, convertedName, out nameChange, out conflicts);
		// On a name conflict the converted name is cleared, and Options.Naming decides the Java
		// name from the original name and the change flag.
		if (conflicts)
		{
			convertedName = "";
		}
		string javaName = Options.Naming.GetVariableName(name, convertedName, nameChange != NameChange.None);
		if (nameChange != NameChange.None)
		{
			// Only one kind of name change produces a warning; see ReportNameChange.
			ReportNameChange(name, nameChange);
		}
		VariableSymbol variable = new VariableSymbol(name, false, "", "", false, initialValue, typeName, arraySuffix, false, isParameter, false, isStatic, scopeDepth, false, javaName, nameChange, accessors);
		// An existing global with the same name is passed to HideOuterVariable before the new
		// variable is appended, so the newest declaration sits last in the list.
		if (IsGlobalVariable(name))
		{
			Declarations.HideOuterVariable(name, GlobalVariables);
		}
		GlobalVariables.Add(variable);
		return variable;
	}

	public VariableSymbol AddField(string name, string modifiers, string accessModifier, string typeName, bool isReadOnly, bool isVolatile, string arraySuffix, bool isConstant, string initialValue, bool isStatic, PropertyAccessors accessors)
	{
		if (name.Length == 0)
		{
			return null;
		}
		// A field is private only when its access modifier is exactly the "private" keyword.
		bool isPrivate = accessModifier == CSharpKeywords.Private;
		string convertedName = NameConverter.ConvertFieldName(name, isStatic, isPrivate);
		NameChange nameChange;
		bool conflicts;
		NameConflicts.CheckField(name, convertedName, isPrivate, out nameChange, out conflicts);
		if (conflicts)
		{
			convertedName = "";
		}
		string javaName = Options.Naming.GetFieldName(name, convertedName, isPrivate, nameChange != NameChange.None);
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		VariableSymbol field = new VariableSymbol(name, true, modifiers, currentClass, isPrivate, initialValue, typeName, arraySuffix, isReadOnly, false, isConstant, isStatic, 0, false, javaName, nameChange, accessors);
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(currentClass, out fields))
		{
			fields.Add(field);
		}
		else
		{
			// The first field of a class creates that class's list.
			FieldsByClass.TryAdd(currentClass, new List<VariableSymbol> { field });
		}
		return field;
	}

	public void AddEnumConstant(string name, string value, string modifiers, string enumName)
	{
		if (name.Length == 0)
		{
			return;
		}
		string javaName;
		// The Java name comes only from NameConverter; unlike fields and variables, enum constants
		// get no conflict check or naming option.
		NameConverter.ConvertEnumConstantName(name, out javaName);
		TypeSymbol enumType = LookupType(enumName, 0);
		if (enumType != null)
		{
			// The constant is also added as a field of the enum's type when that type is known
			// with arity 0.
			enumType.AddField(name, false, CodeOrigin.UserCode, false);
		}
		VariableSymbol constant = new VariableSymbol(name, true, modifiers, enumName, false, enumName, "", "", true, false, false, true, 0, false, javaName, NameChange.None, PropertyAccessors.None);
		// Constants are stored under enumName as static read-only fields, not under the current
		// class name.
		FieldsByClass.TryAdd(enumName, new List<VariableSymbol>());
		FieldsByClass[enumName].Add(constant);
		if (value != null && enumType != null)
		{
			// An explicit value is recorded only when one is given and the enum type was found.
			enumType.AddEnumConstant(name, value);
		}
	}

	/// <summary>
	/// Registers a method, property or indexer declared in code, or one of an external class. The
	/// method is stored in the current class's list after OverloadMarker has compared it with the
	/// methods already there. An extension method is also registered in an instance form that has
	/// its first parameter removed.
	/// </summary>
	public void AddMethod(string declaration, SourceBlock block, List<string> lines, int lineIndex, string externalClassName, bool isExternal, bool isLocalFunction)
	{
		string name;
		bool isGeneric;
		string typeParameters;
		name = DeclarationParser.GetMethodName(declaration, out isGeneric, out typeParameters);
		if (name.Length == 0)
		{
			return;
		}
		bool isIndexer = DeclarationParser.IsIndexer(declaration);
		// A declared operator is also recorded for the operator pass, so "a + b" on operands of
		// this class becomes a call of the method the header is converted to.
		if (!isExternal && TextSearch.IndexOfWord(name, "operator", 0, true) == 0)
		{
			// The operator pass records the operator with the current class and its type parameter
			// count.
			ClassOverloadLookup.AddOperator(CurrentScope.Instance.QualifiedClassName, CurrentScope.Instance.ClassTypeParameterCount, declaration);
		}
		string className;
		if (isExternal)
		{
			className = externalClassName;
		}
		else
		{
			className = CurrentScope.Instance.GetClassName();
		}
		// External members are never treated as static or protected, whatever their declaration
		// says.
		bool isStatic = !isExternal && DeclarationParser.IsStatic(declaration);
		// A member declared "protected internal" is not marked protected.
		bool isProtected = !isStatic && !isExternal && TextSearch.IndexOfWord(declaration, CSharpKeywords.Protected, 0, true) > -1 && TextSearch.IndexOfWord(declaration, CSharpKeywords.Internal, 0, true) == -1;
		bool isExtension = DeclarationParser.IsExtensionMethod(declaration);
		bool returnsValue = false;
		bool isProperty = false;
		// Without the word "void", a declaration with a parameter list returns a value ("int
		// Count()") and one without is a property ("int Count { get; }"). A void method leaves
		// both flags false.
		if (TextSearch.IndexOfWord(declaration, CSharpKeywords.Void, 0, true) == -1)
		{
			if (DeclarationParser.IndexOfParameterList(declaration) > -1)
			{
				returnsValue = true;
				isProperty = false;
			}
			else
			{
				returnsValue = false;
				isProperty = true;
			}
		}

		string returnType, returnTypeArguments, returnArraySuffix;
		if (returnsValue | isProperty)
		{
			TypeNames.SplitTypeName(DeclarationParser.GetReturnType(declaration), out returnType, out returnArraySuffix, out returnTypeArguments);
		}
		else
		{
			returnType = "";
			returnTypeArguments = "";
			returnArraySuffix = "";
		}

		bool hasGetter = false;
		bool hasSetter = false;
		int parameterCount, requiredParameterCount;
		bool hasParamsArray;
		List<ParameterSymbol> parameters;
		bool isOverride, isVirtual, isAbstract, hidesInherited, mustRename;
		NameChange nameChange;
		string convertedName, javaName, currentClass, ownerClass;
		MethodSymbol method;
		if (isProperty)
		{
			int brace = declaration.IndexOf('{');
			if (brace > -1)
			{
				int closingBrace = Brackets.FindClosingBracket(declaration, brace);
				// Accessors come from the braces on the declaration line when present; otherwise
				// FindAccessors scans the following lines.
				DeclarationParser.GetAccessors(declaration.Substring(brace, 1 + closingBrace - brace), out hasGetter, out hasSetter);
			}
			else
			{
				int firstLine, lastLine;
				DeclarationParser.FindAccessors(lines, lineIndex, out hasGetter, out hasSetter, out firstLine, out lastLine);
			}
		}
		// An indexer is also recorded on the current type, for element access on its instances.
		if (isIndexer && !isExternal && CurrentType != null)
		{
			CurrentType.AddIndexer(DeclarationParser.GetReturnType(declaration), hasGetter, hasSetter);
		}
		parameterCount = 0;
		requiredParameterCount = 0;
		hasParamsArray = false;
		parameters = null;
		// Parameters are parsed for methods and indexers but not for plain properties. For "int
		// this[int i] { get; }", isProperty and isIndexer are both true and the parameters are
		// read from the brackets.
		if (declaration.Length > 0 && (!isProperty || isIndexer))
		{
			ParseParameters(declaration, isIndexer, out parameterCount, out requiredParameterCount, out hasParamsArray, out parameters);
		}
		// The modifiers are exclusive in the order override, virtual, abstract. Static and
		// extension methods get none of these three, and "new" counts only when none of them
		// applies.
		isOverride = !isStatic && !isExtension && TextSearch.IndexOfWord(declaration, CSharpKeywords.Override, 0, true) > -1;
		isVirtual = !isStatic && !isExtension && !isOverride && TextSearch.IndexOfWord(declaration, CSharpKeywords.Virtual, 0, true) > -1;
		isAbstract = !isStatic && !isExtension && !isOverride && !isVirtual && TextSearch.IndexOfWord(declaration, CSharpKeywords.Abstract, 0, true) > -1;
		hidesInherited = !isOverride && !isVirtual && !isAbstract && TextSearch.IndexOfWord(declaration, CSharpKeywords.New, 0, true) > -1;
		mustRename = !isStatic && !isVirtual && NameConflicts.MustRename(name, parameters, typeParameters.Length > 0, isOverride, hidesInherited);
		// Properties and reserved names keep no converted name and report no name change.
		if (isProperty || SpecialMethods.IsReserved(name))
		{
			convertedName = "";
			nameChange = NameChange.None;
		}
		else
		{
			convertedName = NameConverter.ConvertMethodName(name, isStatic);
			bool conflicts;
			NameConflicts.CheckMethod(name, convertedName, isStatic, mustRename, isVirtual, isAbstract, isExternal, parameters, out nameChange, out conflicts);
			if (conflicts)
			{
				convertedName = "";
			}
		}
		javaName = Options.Naming.GetMethodName(name, convertedName, isStatic, nameChange != NameChange.None);
		currentClass = CurrentScope.Instance.QualifiedClassName;
		// A generic method is recorded on the current type only when its name is unchanged and it
		// is neither an indexer nor a property.
		if (typeParameters.Length > 0 && nameChange == NameChange.None && !isIndexer && !isProperty)
		{
			if (CurrentType != null)
			{
				CurrentType.AddGenericMethod(name, parameters, typeParameters);
			}
		}
		// The owner is the qualified current class unless no class name was found.
		if (className.Length > 0)
		{
			ownerClass = CurrentScope.Instance.QualifiedClassName;
		}
		else
		{
			ownerClass = "";
		}
		method = new MethodSymbol(name, className, ownerClass, returnType, returnTypeArguments, returnArraySuffix, isIndexer, isStatic, isProtected, isProperty, returnsValue, isExtension, hasGetter, hasSetter, parameterCount, requiredParameterCount, parameters, hasParamsArray, javaName, nameChange, mustRename, isVirtual, isAbstract, false, false, isLocalFunction);
		// Marking happens before the method is added, so it is compared only with earlier
		// registrations.
		OverloadMarker.MarkMethod(method, MethodsByClass, "");
		if (isExtension && TextSearch.IndexOfWord(declaration, "(" + CSharpKeywords.This + " ", 0, true) > -1)
		{
			List<ParameterSymbol> instanceParameters = new List<ParameterSymbol>();
			instanceParameters.AddRange(parameters);
			instanceParameters.RemoveAt(0);
			// The instance form's class is the first parameter's type, and both counts drop by
			// one. For "static int Ext(this string s, int n)" the instance form has 1 parameter
			// and 1 required parameter.
			MethodSymbol instanceForm = new MethodSymbol(name, parameters[0].TypeName, CurrentScope.Instance.QualifiedClassName, returnType, returnTypeArguments, returnArraySuffix, isIndexer, isStatic, isProtected, isProperty, returnsValue, false, hasGetter, hasSetter, parameterCount - 1, requiredParameterCount - 1, instanceParameters, false, javaName, nameChange, false, false, false, false, false, isLocalFunction);
			instanceForm.SetExtendedType(parameters[0].TypeName, parameters[0].ArraySuffix, parameters[0].TypeArguments);
			// Stored by method name through AddExtensionMethod; the static form is still added to
			// the current class below.
			AddExtensionMethod(name, instanceForm);
		}
		MethodsByClass.TryAdd(currentClass, new List<MethodSymbol>());
		MethodsByClass[currentClass].Add(method);
	}

	/// <summary>
	/// Registers a constructor of the current class under its qualified name; nothing is recorded
	/// outside a class.
	/// </summary>
	public void AddConstructor(string declaration)
	{
		string className = CurrentScope.Instance.GetClassName();
		if (className.Length == 0)
		{
			return;
		}
		bool isStatic = DeclarationParser.IsStatic(declaration);
		int parameterCount, requiredParameterCount;
		bool hasParamsArray;
		List<ParameterSymbol> parameters;
		ParseParameters(declaration, false, out parameterCount, out requiredParameterCount, out hasParamsArray, out parameters);
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		ConstructorSymbol constructor = new ConstructorSymbol(className, currentClass, isStatic, parameterCount, requiredParameterCount, parameters, hasParamsArray);
		// As with methods, overload marking sees only the constructors registered earlier.
		OverloadMarker.MarkConstructor(constructor, ConstructorsByClass);
		List<ConstructorSymbol> constructors;
		if (ConstructorsByClass.TryGetValue(currentClass, out constructors))
		{
			constructors.Add(constructor);
			return;
		}
		ConstructorsByClass.TryAdd(currentClass, new List<ConstructorSymbol> { constructor });
	}

	/// <summary>
	/// Offers every field of a nested class of the current class to the line, with no output, lines
	/// or context passed. All fields are applied; this loop does not stop at the first conversion.
	/// </summary>
	public void ConvertNestedClassFieldReferences(ref string line, string nestedClassName)
	{
		if (FieldsByClass.Count == 0)
		{
			return;
		}
		// With naming mode None the method returns without touching the line.
		if (NameConverter.Mode == NamingMode.None)
		{
			return;
		}
		string qualifiedName;
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		if (currentClass.Length == 0)
		{
			qualifiedName = nestedClassName;
		}
		else
		{
			// "App.Outer" and nested class "Inner" give the key "App.Outer.Inner"; at top level
			// the nested name is used alone.
			qualifiedName = currentClass + "." + nestedClassName;
		}
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(qualifiedName, out fields))
		{
			foreach (VariableSymbol field in fields)
			{
				int nextLineIndex = -1;
				bool converted;
				field.ConvertClassLevel(ref line, false, "", null, null, -1, ref nextLineIndex, false, out converted, null);
			}
		}
	}

	public void ConvertFieldReferences(ref string line, bool isLeftHandSide, string currentMethod, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		if (FieldsByClass.Count == 0)
		{
			return;
		}
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out fields))
		{
			foreach (VariableSymbol field in fields)
			{
				// The first field whose conversion succeeds ends the search.
				field.ConvertClassLevel(ref line, isLeftHandSide, currentMethod, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
				if (converted)
				{
					return;
				}
			}
		}
	}

	/// <summary>
	/// Converts an indexer access at position by temporarily treating it as a member of "this". The
	/// field named like "this" is the entry that receives the access.
	/// </summary>
	public void ConvertIndexerReference(ref string line, int position, string currentMethod, bool isLeftHandSide, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, ConversionContext context)
	{
		if (FieldsByClass.Count == 0)
		{
			return;
		}
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(CurrentScope.Instance.QualifiedClassName, out fields))
		{
			foreach (VariableSymbol field in fields)
			{
				if (field._name == SpecialNames.This)
				{
					// Inserts "this." at position so that ConvertClassLevel can match it as a
					// member reference.
					line = line.Insert(position, SpecialNames.This + ".");
					bool converted;
					field.ConvertClassLevel(ref line, isLeftHandSide, currentMethod, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
					// If the text at position no longer starts with "this.", the conversion
					// rewrote it and the loop stops with the rewritten line.
					if (position >= line.Length || !TextSearch.IsAt(line, position, SpecialNames.This + ".", false, true))
					{
						break;
					}
					// Otherwise the inserted prefix is removed again before returning.
					line = line.Remove(position, (SpecialNames.This + ".").Length);
					return;
				}
			}
		}
	}

	public void ConvertOuterClassFieldReferences(ref string line, bool isLeftHandSide, string currentMethod, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		if (FieldsByClass.Count == 0)
		{
			return;
		}
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		// The outer class is derived as in ConvertOuterClassMethodCalls: everything before the
		// last dot of a nested class's qualified name.
		if (currentClass.IndexOf('.') > -1 && CurrentScope.Instance.ClassNesting.IndexOf('.') > -1)
		{
			int lastDot = currentClass.LastIndexOf('.');
			string outerClass = currentClass.Substring(0, lastDot);
			List<VariableSymbol> fields;
			if (FieldsByClass.TryGetValue(outerClass, out fields))
			{
				foreach (VariableSymbol field in fields)
				{
					// ConvertExternal receives the outer class name; the first converted field
					// ends the search.
					field.ConvertExternal(ref line, isLeftHandSide, outerClass, currentMethod, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
					if (converted)
					{
						return;
					}
				}
			}
		}
	}

	public void ConvertGlobalVariableReferences(ref string line, bool isLeftHandSide, string currentMethod, StringBuilder output, List<string> lines, int lineIndex, ref int nextLineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		// Globals are tried in list order. Because AddGlobalVariable appends, an inner declaration
		// comes after the outer one it hides.
		foreach (VariableSymbol variable in GlobalVariables)
		{
			variable.ConvertLocal(ref line, isLeftHandSide, currentMethod, output, lines, lineIndex, ref nextLineIndex, isDeclaration, out converted, context);
			if (converted)
			{
				return;
			}
		}
	}

	/// <summary>
	/// Handles "qualifier.field" references to other classes the same way
	/// ConvertQualifiedMethodCalls handles methods, including the rule that static access must meet
	/// a static field.
	/// </summary>
	public void ConvertQualifiedFieldReferences(ref string line, bool isLeftHandSide, string currentMethod, StringBuilder output, List<string> lines, ref int lineIndex, bool isDeclaration, out bool converted, ConversionContext context)
	{
		converted = false;
		int dot = -1;
		while ((dot = TextSearch.IndexOfCode(line, '.', dot + 1)) > -1)
		{
			if (AppCore.IsCancelled)
			{
				return;
			}
			int nameStart = dot + 1;
			string memberName = Identifiers.ReadIdentifierAt(line, nameStart);
			if (memberName.Length != 0)
			{
				// On a left-hand side, a member named like the "value" keyword is not converted.
				if (!isLeftHandSide || memberName != CSharpKeywords.Value)
				{
					string qualifier = TypeNames.GetExpressionBefore(line, dot, ExpressionOptions.None);
					if (qualifier.Length != 0)
					{
						bool isStaticAccess;
						ResolvedType qualifierType = References.ResolveType(qualifier, out isStaticAccess, true);
						List<VariableSymbol> fields;
						if (qualifierType != null && qualifierType.TypeName != CurrentScope.Instance.QualifiedClassName && FieldsByClass.TryGetValue(qualifierType.TypeName, out fields))
						{
							foreach (VariableSymbol field in fields)
							{
								if (field.IsStatic != isStaticAccess)
								{
									continue;
								}
								if (field._name == memberName && field.TryConvertAt(ref line, ref nameStart, currentMethod, output, lines, ref lineIndex, isDeclaration, out converted, context))
								{
									// The scan resumes after the rewritten field reference,
									// because TryConvertAt moved nameStart past it.
									dot = nameStart;
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	public bool IsInterface(string name, int arity)
	{
		// During preprocessing no name counts as an interface.
		if (Session.IsPreprocessing)
		{
			return false;
		}
		return DeclarationParser.IsInterfaceName(name, arity, _interfacesByQualifiedName);
	}

	public IReadOnlyList<TypeParameter> GetTypeParameters(string name, int arity)
	{
		// Returns null when no type with this name and arity is known.
		TypeSymbol type = FindType(name, arity);
		if (type != null)
		{
			return type.TypeParameters;
		}
		return null;
	}

	/// <summary>
	/// The method symbol is built with className but stored in the list of the class currently in
	/// scope.
	/// </summary>
	public void AddExternalMethod(ExternalMember member, string className, bool isInherited)
	{
		MethodSymbol method = MethodSymbol.FromExternalMethod(member, className, isInherited);
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		MethodsByClass.TryAdd(currentClass, new List<MethodSymbol>());
		MethodsByClass[currentClass].Add(method);
		if (member.AddToCurrentType)
		{
			TypeSymbol type = CurrentType;
			if (type != null)
			{
				// The array-return flag is set only for a member that returns a value and has a
				// non-empty array suffix.
				type.AddMethod(member.Name, member.Declaration.ReturnsValue, member.Declaration.ParameterCount, member.Declaration.RequiredParameterCount, member.Declaration.ReturnsValue && member.ReturnType.ArraySuffix.Length > 0, CodeOrigin.CustomAssemblyCode, false, member.Declaration.IsVirtual);
			}
		}
	}

	public void AddExternalProperty(ExternalMember member, string className, bool isInherited)
	{
		// Same storage rule as external methods; the current type gets a property entry only when
		// the member asks for it.
		MethodSymbol property = MethodSymbol.FromExternalProperty(member, className, isInherited);
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		MethodsByClass.TryAdd(currentClass, new List<MethodSymbol>());
		MethodsByClass[currentClass].Add(property);
		if (member.AddToCurrentType)
		{
			TypeSymbol type = CurrentType;
			if (type != null)
			{
				type.AddProperty(member.Name, member.ReturnType.ArraySuffix.Length > 0, CodeOrigin.CustomAssemblyCode, false);
			}
		}
	}

	public void AddExternalField(ExternalMember member, string className, bool isInherited)
	{
		// Fields are stored under the current class, creating its list on first use.
		VariableSymbol field = VariableSymbol.FromExternalField(member, className, isInherited);
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		List<VariableSymbol> fields;
		if (FieldsByClass.TryGetValue(currentClass, out fields))
		{
			fields.Add(field);
		}
		else
		{
			FieldsByClass.TryAdd(currentClass, new List<VariableSymbol> { field });
		}
		if (member.AddToCurrentType)
		{
			TypeSymbol type = CurrentType;
			if (type != null)
			{
				type.AddField(member.Name, member.ReturnType.ArraySuffix.Length > 0, CodeOrigin.CustomAssemblyCode, false);
			}
		}
	}

	public void AddEventDeclaration(EventDeclaration declaration)
	{
		// A declaration that yields no symbol is ignored.
		EventSymbol symbol = EventSymbol.FromDeclaration(declaration);
		if (symbol == null)
		{
			return;
		}
		string currentClass = CurrentScope.Instance.QualifiedClassName;
		List<EventSymbol> events;
		if (_eventsByClass.TryGetValue(currentClass, out events))
		{
			events.Add(symbol);
			return;
		}
		_eventsByClass.TryAdd(currentClass, new List<EventSymbol> { symbol });
	}

	/// <summary>
	/// Returns the live field list of the current class, or null when that class has none.
	/// </summary>
	public IReadOnlyList<VariableSymbol> CurrentClassVariables
	{
		get
		{
			if (FieldsByClass.Count > 0)
			{
				string currentClass = CurrentScope.Instance.QualifiedClassName;
				if (FieldsByClass.ContainsKey(currentClass))
				{
					return FieldsByClass[currentClass];
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Tells whether the current class has a property with this name whose return type equals
	/// typeName after TypeNames.StripTypeArguments is applied to both sides.
	/// </summary>
	public bool IsPropertyOfType(string name, string typeName)
	{
		if (Identifiers.IsIdentifier(name) && MethodsByClass.Count > 0)
		{
			string currentClass = CurrentScope.Instance.QualifiedClassName;
			if (MethodsByClass.ContainsKey(currentClass))
			{
				string baseTypeName = TypeNames.StripTypeArguments(typeName);
				List<MethodSymbol> methods = MethodsByClass[currentClass];
				for (int i = 0; i < methods.Count; i++)
				{
					if (methods[i].Info.IsProperty && methods[i].Info.Name == name && baseTypeName == TypeNames.StripTypeArguments(methods[i].ReturnType))
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True only for a global variable with exactly this name that is flagged as a type alias.
	/// </summary>
	public bool IsTypeAlias(string name)
	{
		if (GlobalVariables.Count > 0 && Identifiers.IsIdentifier(name))
		{
			for (int i = 0; i < GlobalVariables.Count; i++)
			{
				if (GlobalVariables[i]._name == name && GlobalVariables[i].IsTypeAlias)
				{
					return true;
				}
			}
		}
		return false;
	}

	public IReadOnlyList<MethodSymbol> GetInterfaceMethods(string name, int arity)
	{
		TypeSymbol type;
		// Returns the method list only for a type of the interface kind with methods recorded
		// under its qualified name; otherwise null.
		if (TryGetType(name, arity, out type) && type.Kind == TypeKind.InterfaceType && MethodsByClass.ContainsKey(type.QualifiedName))
		{
			return MethodsByClass[type.QualifiedName];
		}
		return null;
	}

	/// <summary>
	/// The name argument is not used; only one kind of change adds a warning.
	/// </summary>
	public void ReportNameChange(string name, NameChange change)
	{
		if (change == NameChange.MethodSameNameAsChangedMethodName)
		{
			Warnings.Add(Warning.MethodNameConflictsWithOtherMethodName);
		}
	}

	/// <summary>
	/// Splits one parameter declaration into modifier, name, type, array suffix, type arguments,
	/// and params and default flags. The name is the last identifier, and everything before it is
	/// the type part.
	/// </summary>
	private void ParseParameter(string parameter, out string modifier, out string name, out string typeName, out string arraySuffix, out bool isParams, out string typeArguments, out bool hasDefault)
	{
		int equals = parameter.IndexOf('=');
		if (equals > -1)
		{
			hasDefault = true;
			// Everything from the first '=' on is dropped, so "int x = 5" parses as "int x".
			parameter = parameter.Substring(0, equals).TrimEnd();
		}
		else
		{
			hasDefault = false;
		}
		name = Identifiers.GetLastIdentifier(parameter, -1);
		string typePart = parameter.Substring(0, parameter.Length - name.Length).Trim();
		int angle = TextSearch.IndexOfCode(typePart, '<', 0);
		string modifiers;
		int arity;
		TypeSymbol type;
		if (angle > -1)
		{
			int closingAngle = Brackets.FindClosingAngle(typePart, angle);
			// Type arguments are kept unless the closing '>' is followed by '.'. "List<int> xs"
			// gives type arguments "<int>", while "Outer<T>.Inner x" keeps only "Outer" as its
			// type part.
			if (closingAngle > -1 && (closingAngle + 1 >= typePart.Length || TextSearch.NextNonSpaceChar(typePart, closingAngle + 1) != '.'))
			{
				typeArguments = typePart.Substring(angle, 1 + closingAngle - angle);
				typePart = typePart.Substring(0, angle) + typePart.Substring(closingAngle + 1);
			}
			else
			{
				typeArguments = "";
				typePart = typePart.Substring(0, angle);
			}
		}
		else
		{
			typeArguments = "";
		}

		// A void pointer parameter becomes "object" with no array suffix.
		if (StringTools.RemoveWhitespace(typePart) == CSharpKeywords.Void + "*")
		{
			typeName = "object";
			typePart = "object";
			arraySuffix = "";
		}
		else
		{
			string declaredType = Declarations.GetTypePart(typePart);
			int bracket = declaredType.IndexOf('[');
			// The array suffix starts at the first '[', so "int[] a" gives "int" and "[]".
			if (bracket > -1)
			{
				typeName = declaredType.Substring(0, bracket).Trim();
				arraySuffix = declaredType.Substring(bracket).Trim();
			}
			else
			{
				typeName = declaredType;
				arraySuffix = "";
			}
		}
		// The modifiers are what precedes the type name, so "ref int x" gives "ref" and the ref
		// modifier. "ref" is checked before "out".
		modifiers = typePart.Substring(0, typePart.Length - typeName.Length).Trim();
		if (TextSearch.IndexOfWord(modifiers, CSharpKeywords.Ref, 0, true) > -1)
		{
			modifier = CSharpKeywords.Ref;
		}
		else if (TextSearch.IndexOfWord(modifiers, CSharpKeywords.Out, 0, true) > -1)
		{
			modifier = CSharpKeywords.Out;
		}
		else
		{
			modifier = "";
		}
		isParams = TextSearch.IndexOfWord(modifiers, "params", 0, true) > -1;
		arity = typeArguments.Length > 0 ? GenericArity.Count(typeArguments) : 0;
		// A type name registered with this name and arity is replaced by its qualified name.
		if (TryGetType(typeName, arity, out type))
		{
			typeName = type.QualifiedName;
		}
	}

	public DelegateSymbol FindDelegate(string name, int arity)
	{
		// No delegate is found during preprocessing.
		if (Session.IsPreprocessing)
		{
			return null;
		}
		string baseName = TypeNames.StripTypeArguments(name);
		if (_delegatesByName.ContainsKey(baseName))
		{
			// The lookup key is the name with its type arguments stripped; Overloads.FindByArity
			// then chooses among same-named delegates by arity.
			DelegateSymbol symbol = Overloads.FindByArity<DelegateSymbol>(name, arity, _delegatesByName[baseName]);
			if (symbol != null)
			{
				return symbol;
			}
		}
		return null;
	}

	public bool IsDelegate(string name, int arity)
	{
		string qualifiedName;
		return IsDelegate(name, arity, out qualifiedName);
	}

	/// <summary>
	/// When no delegate is found, qualifiedName is an empty string.
	/// </summary>
	public bool IsDelegate(string name, int arity, out string qualifiedName)
	{
		DelegateSymbol symbol = FindDelegate(name, arity);
		if (symbol != null)
		{
			qualifiedName = symbol.QualifiedName;
			return true;
		}
		qualifiedName = "";
		return false;
	}

	public DelegateSymbol GetDelegate(string name, int arity)
	{
		return FindDelegate(name, arity);
	}

	/// <summary>
	/// When the delegate is unknown, every string output is empty and returnsValue is false.
	/// </summary>
	public bool TryGetDelegateInfo(string name, int arity, out string typeParameters, out bool returnsValue, out string parameterList, out string argumentList, out string signature)
	{
		DelegateSymbol symbol = FindDelegate(name, arity);
		if (symbol != null)
		{
			typeParameters = symbol.TypeParameters;
			returnsValue = symbol.ReturnsValue;
			parameterList = symbol.ParameterList;
			argumentList = symbol.ArgumentList;
			signature = symbol.Signature;
			return true;
		}
		typeParameters = "";
		returnsValue = false;
		parameterList = "";
		argumentList = "";
		signature = "";
		return false;
	}

	/// <summary>
	/// For a reference from an outer scope, only writes outside count; otherwise any write does. An
	/// unknown name counts as not modified.
	/// </summary>
	public bool IsModified(string name)
	{
		VariableSymbol variable;
		bool isOuterReference, isLocal;
		variable = FindVariable(name, out isOuterReference, out isLocal);
		if (variable != null)
		{
			if (isOuterReference)
			{
				return variable.Usage.IsWrittenOutside;
			}
			return variable.Usage.IsWritten;
		}
		return false;
	}

	/// <summary>
	/// Created once at type initialization and shared by every caller.
	/// </summary>
	public static SymbolTable Instance
	{
		get;
	} = new SymbolTable();
}
