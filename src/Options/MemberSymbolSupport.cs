// The member symbols of the main pass (DefinedTypeDirectives = DefinedTypeDirectives = MethodSymbol, and
// MemberReference = VariableSymbol): the names their callers use for their members, and the
// helpers the symbol rewrites call.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using CSharpToJavaLogic;

/// <summary>
/// Other names MemberReference and DefinedTypeDirectives use for members of the method symbol
/// (DefinedTypeDirectives), of its declaration facts (MemberDeclaration) and of collections.
/// </summary>
internal static class MemberSymbolTwins
{
	/// <summary>
	/// The directive each declaration was last given (MemberDeclaration.SetDirective).
	/// </summary>
	private static readonly ConditionalWeakTable<MemberDeclaration, string> Directives = new ConditionalWeakTable<MemberDeclaration, string>();

	extension(DefinedTypeDirectives method)
	{
		public void ApplyDirectives(ref string code, string name, VariableScope scope, string qualifier, bool isStaticContext, bool allowPartial, StringBuilder output, List<string> lines, int lineIndex, ref int position, out bool handled, bool isDelegate, ConversionContext context) => method.ApplyDirectives(ref code, name, scope, qualifier, isStaticContext, allowPartial, output, lines, lineIndex, ref position, out handled, isDelegate, context);

		public bool Copyright_LorriVik_g2836(ref string code, string name, string qualifier, string typeArguments, VariableScope scope, StringBuilder output, List<string> lines, ref int position, ref int qualifierStart, ref int nameIndex, ref int endIndex, bool isDelegate, out bool handled, ConversionContext context) => method.ApplyToReference(ref code, name, qualifier, typeArguments, scope, output, lines, ref position, ref qualifierStart, ref nameIndex, ref endIndex, isDelegate, out handled, context);

		/// <summary>The declaration facts the reference matcher checks a use against.</summary>
		public MemberDeclaration Info => method.Info;

		public DefinedTypeDirectives Copy => method.Clone;
	}

	extension(MemberDeclaration info)
	{
		/// <summary>
		/// Records the directive that brings the member into the current code, e.g.
		/// "using static Utilities;" for a member of a statically imported class.
		/// </summary>
		public void SetDirective(string directiveLine, string directive)
		{
			Directives.AddOrUpdate(info, directive.Trim());
		}

		/// <summary>
		/// The member is brought in by a "using static" directive, so its uses stay unqualified.
		/// </summary>
		public bool IsStaticImport => Directives.TryGetValue(info, out string directive) && CodeTextSearch.MatchesAt(directive, 0, "using static", true, true);
	}

	extension<T>(IReadOnlyList<T> source)
	{
		/// <summary>A copy of the list, each item passed through copyItem; null stays null.</summary>
		public IReadOnlyList<T> Clone(System.Func<T, T> copyItem) => source.Copy(copyItem);
	}

	extension<T>(List<T> source)
	{
		public List<T> Clone() => CollectionCopier.Copy(source);
	}
}

/// <summary>
/// Settings of the member symbols (DefinedTypeDirectives).
/// </summary>
internal static class DirectiveSettings
{
	/// <summary>
	/// The prefix a symbol made without noPrefix records as its TypePrefix; "" unless set.
	/// </summary>
	public static string DefaultPrefix { get; set; } = "";
}

/// <summary>
/// The position of a member name in a line of code (DefinedTypeDirectives).
/// </summary>
internal static class MemberAccess
{
	/// <summary>
	/// True when the name starting at index is written after a '.' (blanks between allowed), as
	/// in "list.Count" or "a . Count".
	/// </summary>
	public static bool IsQualified(string code, int index) => index > 0 && CodeTextSearch.MatchesAt(code, index - 1, '.', true);
}

/// <summary>
/// Whether a use of a member reads its value (DefinedTypeDirectives).
/// </summary>
internal static class AssignmentDetector
{
	/// <summary>
	/// True unless the name at index is only written: the target of a plain "=" assignment
	/// ("x.Count = 5"). A compound assignment ("x.Count += 5") and an increment read it too.
	/// </summary>
	public static bool IsRead(string code, string name, int index)
	{
		return !(Copyright_LorriVik_g1586.FindAssignment(code, name, index, out int nameStart, out string assignmentOperator, out _, out _) && nameStart == index && assignmentOperator == "=");
	}
}

/// <summary>
/// Property uses to accessor calls (DefinedTypeDirectives): the uses of a property become calls of
/// its getter and setter methods, which is how CodeBlocks declares a property in Java.
/// </summary>
internal static class PropertyRewriter
{
	/// <summary>
	/// Rewrites the use of the property name at nameIndex (qualified or not): an assignment
	/// "X = v" becomes setterName(v); a compound assignment "X += v" becomes
	/// setterName(getterName() + v) (the value in parentheses unless it is a plain name or
	/// number); "X++"/"++X" and "X--"/"--X" become setterName(getterName() + 1) and
	/// setterName(getterName() - 1); any other use is a read and becomes getterName(). A qualified
	/// use keeps its receiver ("p.X += 2" gives "p.setX(p.getX() + 2)"). A write without a setter
	/// name and a read without a getter name are left alone, as is a name followed by '(' (a
	/// method) and a "??=" assignment, which Java cannot write as one call.
	/// </summary>
	public static void Rewrite(ref string code, string name, string getterName, string setterName, int nameIndex)
	{
		if (nameIndex < 0 || nameIndex >= code.Length || !CodeTextSearch.MatchesAt(code, nameIndex, name, false, true))
			return;
		int afterName = nameIndex + name.Length;
		if (CodeTextSearch.MatchesAt(code, afterName, '(', true))
			return;
		Copyright_LorriVik_g1586.GetQualifier(code, nameIndex, out string receiver, out int operandStart);
		string oldValue = (receiver.Length > 0 ? receiver + "." : "") + getterName + "()";
		if (Copyright_LorriVik_g1586.FindAssignment(code, name, nameIndex, out int nameStart, out string assignmentOperator, out int valueStart, out int valueEnd) && nameStart == nameIndex)
		{
			if (setterName.Length == 0 || assignmentOperator == "??=")
				return;
			string value = code.Substring(valueStart, valueEnd - valueStart).Trim();
			if (assignmentOperator != "=")
			{
				if (getterName.Length == 0)
					return;
				if (!IdentifierReader.IsQualifiedName(value) && !NumericLiteralHelpers.TryGetLiteralType(value, out _))
					value = "(" + value + ")";
				value = oldValue + " " + assignmentOperator.Substring(0, assignmentOperator.Length - 1) + " " + value;
			}
			code = OrdinalText.ReplaceRange(code, nameIndex, valueEnd - nameIndex, setterName + "(" + value + ")");
			return;
		}
		int next = afterName;
		while (next < code.Length && char.IsWhiteSpace(code[next]))
			next++;
		bool isPostfix = CodeTextSearch.MatchesAt(code, next, "++", false, false) || CodeTextSearch.MatchesAt(code, next, "--", false, false);
		int before = operandStart - 1;
		while (before >= 0 && char.IsWhiteSpace(code[before]))
			before--;
		bool isPrefix = !isPostfix && before >= 1 && (CodeTextSearch.MatchesAt(code, before - 1, "++", false, false) || CodeTextSearch.MatchesAt(code, before - 1, "--", false, false));
		if (isPostfix || isPrefix)
		{
			if (setterName.Length == 0 || getterName.Length == 0)
				return;
			char sign = isPostfix ? code[next] : code[before];
			string call = setterName + "(" + oldValue + (sign == '+' ? " + 1" : " - 1") + ")";
			if (isPostfix)
				code = OrdinalText.ReplaceRange(code, nameIndex, next + 2 - nameIndex, call);
			else
				code = OrdinalText.ReplaceRange(code, before - 1, afterName - (before - 1), (receiver.Length > 0 ? receiver + "." : "") + call);
			return;
		}
		if (getterName.Length > 0)
			code = OrdinalText.ReplaceRange(code, nameIndex, name.Length, getterName + "()");
	}
}

/// <summary>
/// The conversion facts DefinedTypeDirectives reads from the type mapping of a member's type
/// (its ExtensionConverter, a VariableMapping), and the other name of the declared-type index.
/// </summary>
internal static class MemberTypeFacts
{
	extension(VariableMapping mapping)
	{
		/// <summary>
		/// A decimal value (java.math.BigDecimal): comparisons of a getter call of this type are
		/// rewritten as compareTo calls (CallConverter.ConvertCall).
		/// </summary>
		public bool ConvertsCall => mapping.IsDecimal;

		/// <summary>
		/// A string value: == and != on a getter call of this type are rewritten as
		/// java.util.Objects.equals (CallConverter.ConvertAlternateCall).
		/// </summary>
		public bool ConvertsAlternateCall => mapping.PrimitiveKind == PrimitiveKind.String;

		/// <summary>
		/// A read-only collection (IReadOnlyList, IReadOnlyDictionary), which Java writes as an
		/// unmodifiable view.
		/// </summary>
		public bool IsReadOnly => mapping.JavaType == Copyright_LorriVik_g1136.ReadOnlyListJavaType || mapping.JavaType == Copyright_LorriVik_g1136.ReadOnlyMapJavaType;

		/// <summary>The Java type name ("java.util.ArrayList").</summary>
		public string Modifier => mapping.JavaType;

		/// <summary>The Java type arguments ("&lt;Integer&gt;").</summary>
		public string TypeName => mapping.JavaGenericArguments;

		/// <summary>An element of a value of this type can be read through an indexer.</summary>
		public bool HasGetter => mapping.Indexers != null && HasAccessor(mapping.Indexers, true);

		/// <summary>An element of a value of this type can be set through an indexer.</summary>
		public bool HasSetter => mapping.Indexers != null && HasAccessor(mapping.Indexers, false);

		/// <summary>
		/// The type was resolved as a library type (the mapping was made with the framework-type
		/// flag): the accessors of a member of this type are not rewritten unless the option
		/// Options.Properties.AllowSetterEscalation is on.
		/// </summary>
		public bool SuppressSetter => mapping.IsFrameworkType;

		/// <summary>
		/// The C# type name, which decides whether a value assigned from a getter call needs its
		/// own copy (a user struct).
		/// </summary>
		public string AssignmentTarget => mapping.CSharpType;
	}

	extension(DeclaredTypeRecord declaration)
	{
		public int SignaturelessIndex => declaration.DeclaredTypeIndex;
	}

	private static bool HasAccessor(IReadOnlyList<IndexerInfo> indexers, bool getter)
	{
		foreach (IndexerInfo indexer in indexers)
		{
			if (getter ? indexer.HasGetter : indexer.HasSetter)
				return true;
		}
		return false;
	}
}

/// <summary>
/// Comparisons of a property's getter call (DefinedTypeDirectives), by the type of the property.
/// </summary>
internal static class CallConverter
{
	/// <summary>
	/// A decimal getter call compared with ==, !=, &lt;, &lt;=, &gt; or &gt;=, the call spanning
	/// [start, end) in code: "p.getPrice() == x" gives "p.getPrice().compareTo(x) == 0". The
	/// getter name and the call flag are carried by the caller's shape.
	/// </summary>
	public static void ConvertCall(ref string code, string getterName, bool isCall, ref int start, ref int end)
	{
		string expression = code.Substring(start, end - start);
		if (!Copyright_LorriVik_g1136.ConvertEqualityComparison(ref code, expression, PrimitiveKind.Decimal, false, ref start, ref end))
			Copyright_LorriVik_g1136.ConvertRelationalComparison(ref code, expression, PrimitiveKind.Decimal, start, end);
	}

	/// <summary>
	/// A string getter call compared with == or !=: "p.getName() == s" gives
	/// "java.util.Objects.equals(p.getName(), s)".
	/// </summary>
	public static void ConvertAlternateCall(ref string code, string getterName, bool isCall, ref int start, ref int end)
	{
		string expression = code.Substring(start, end - start);
		Copyright_LorriVik_g1136.ConvertEqualityComparison(ref code, expression, PrimitiveKind.String, false, ref start, ref end);
	}
}

/// <summary>
/// Rewrites of a member reference (DefinedTypeDirectives).
/// </summary>
internal static class MemberRewriter
{
	/// <summary>
	/// An unqualified use of a member of an enclosing class (isNested) is qualified with that
	/// class's simple name, taken from its qualified name ownerClass ("Outer" from "NS.Outer"):
	/// "Helper()" gives "Outer.Helper()". qualifier becomes that name, qualifierStart its start,
	/// and nameIndex and endIndex move past the inserted text. A qualified use, a member of the
	/// class itself and an empty owner are left alone.
	/// </summary>
	public static void QualifyReference(ref string code, string name, bool isNested, string ownerClass, ref string qualifier, ref int qualifierStart, ref int nameIndex, ref int endIndex)
	{
		if (!isNested || qualifier.Length > 0 || ownerClass.Length == 0 || nameIndex < 0 || nameIndex > code.Length)
			return;
		string owner = ownerClass.Substring(ownerClass.LastIndexOf('.') + 1);
		code = code.Insert(nameIndex, owner + ".");
		qualifier = owner;
		qualifierStart = nameIndex;
		nameIndex += owner.Length + 1;
		endIndex += owner.Length + 1;
	}

	/// <summary>
	/// The first call of the getter of a read-only collection property (javaType is the
	/// read-only list or map marker) is given as an unmodifiable view:
	/// "r.getItems()" gives "java.util.Collections.unmodifiableList(r.getItems())". Other types
	/// are left alone, as is a call already wrapped.
	/// </summary>
	public static void ConvertReadOnly(ref string code, string getterName, string javaType)
	{
		string wrapper;
		if (javaType == Copyright_LorriVik_g1136.ReadOnlyListJavaType)
			wrapper = "java.util.Collections.unmodifiableList";
		else if (javaType == Copyright_LorriVik_g1136.ReadOnlyMapJavaType)
			wrapper = "java.util.Collections.unmodifiableMap";
		else
			return;
		int nameIndex = CodeTextSearch.IndexOfCode(code, getterName + "(", 0, true);
		if (nameIndex == -1)
			return;
		int close = BracketMatcher.IndexOfMatchingClose(code, nameIndex + getterName.Length);
		if (close == -1)
			return;
		Copyright_LorriVik_g1586.GetQualifier(code, nameIndex, out _, out int start);
		if (start >= wrapper.Length + 1 && CodeTextSearch.MatchesAt(code, start - wrapper.Length - 1, wrapper + "(", false, false))
			return;
		code = code.Insert(close + 1, ")").Insert(start, wrapper + "(");
	}
}

/// <summary>
/// A getter call whose value is assigned (DefinedTypeDirectives).
/// </summary>
internal static class AssignmentRewriter
{
	/// <summary>
	/// When the getter call at nameIndex ("getPos()", with its receiver) is the whole value of an
	/// assignment or initializer and typeName is a user struct, the assigned value gets its own
	/// copy, as C# copies a struct: "Point p = s.getPos();" gives "... = s.getPos().clone();"
	/// (JavaConversionHelper.InsertCloneCall). endIndex moves by the inserted length.
	/// </summary>
	public static void Rewrite(ref string code, string typeName, int nameIndex, ref int endIndex)
	{
		if (!SymbolTable.IsStructType(typeName) || nameIndex < 0 || nameIndex >= code.Length)
			return;
		int open = code.IndexOf('(', nameIndex);
		if (open == -1)
			return;
		int close = BracketMatcher.IndexOfMatchingClose(code, open);
		if (close == -1)
			return;
		Copyright_LorriVik_g1586.GetQualifier(code, nameIndex, out _, out int start);
		int before = start - 1;
		while (before >= 0 && char.IsWhiteSpace(code[before]))
			before--;
		int after = close + 1;
		while (after < code.Length && char.IsWhiteSpace(code[after]))
			after++;
		bool isAssignedValue = before >= 0 && code[before] == '=' && (before == 0 || "=!<>".IndexOf(code[before - 1]) == -1);
		bool endsValue = after >= code.Length || code[after] == ';' || code[after] == ',';
		if (!isAssignedValue || !endsValue)
			return;
		int length = code.Length;
		JavaConversionHelper.InsertCloneCall(ref code, false, start, close + 1);
		endIndex += code.Length - length;
	}
}

/// <summary>
/// Element access on a property value (DefinedTypeDirectives).
/// </summary>
internal static class PropertyElementAccess
{
	extension(ArgumentConverter)
	{
		/// <summary>
		/// An element access on the value of the property at nameIndex ("X[i]", qualified or not)
		/// goes through the property's getter and the element accessors of its type (typeText,
		/// the Java type): a read "X[i]" gives "getX().get(i)" ("getX().charAt(i)" for a String),
		/// a plain assignment "X[i] = v" gives "getX().set(i, v)" ("getX().put(k, v)" for a map).
		/// noGet/noSet tell that the type's indexer has no getter/setter; then that access is left
		/// alone, as is a use without an element access and an array. endIndex moves by the
		/// change in length. The other arguments are carried by the caller's shape.
		/// </summary>
		public static void ConvertPropertyAccess(ref string code, string name, ref int qualifierStart, ref int nameIndex, ref int endIndex, string qualifier, bool noGet, bool noSet, List<string> lines, ref int position, StringBuilder output, string typeText, ConversionContext context)
		{
			if (nameIndex < 0 || nameIndex >= code.Length || !CodeTextSearch.MatchesAt(code, nameIndex, name, false, true) || typeText.EndsWith(']'))
				return;
			int open = nameIndex + name.Length;
			while (open < code.Length && char.IsWhiteSpace(code[open]))
				open++;
			if (open >= code.Length || code[open] != '[')
				return;
			int close = BracketMatcher.Copyright_LorriVik_g326(code, open);
			if (close == -1)
				return;
			string index = code.Substring(open + 1, close - open - 1).Trim();
			string getterCall = JavaNameRules.GetGetterName(name) + "()";
			bool isMap = typeText.Contains("Map") || typeText.Contains("Hashtable") || typeText.Contains("Dictionary");
			int after = close + 1;
			while (after < code.Length && char.IsWhiteSpace(code[after]))
				after++;
			bool isAssigned = after < code.Length && code[after] == '=' && (after + 1 >= code.Length || code[after + 1] != '=');
			int length = code.Length;
			if (isAssigned)
			{
				if (noSet)
					return;
				string rest = code.Substring(after + 1);
				string value = CodeTextSearch.SplitTopLevel(rest, ';', false)[0];
				int valueEnd = after + 1 + value.Length;
				code = OrdinalText.ReplaceRange(code, nameIndex, valueEnd - nameIndex, getterCall + (isMap ? ".put(" : ".set(") + index + ", " + value.Trim() + ")");
			}
			else
			{
				if (noGet)
					return;
				string accessor = typeText == "String" || typeText == "java.lang.String" ? ".charAt(" : ".get(";
				code = OrdinalText.ReplaceRange(code, nameIndex, close + 1 - nameIndex, getterCall + accessor + index + ")");
			}
			endIndex += code.Length - length;
		}
	}
}

namespace Options
{
	/// <summary>
	/// Options of the property conversion (DefinedTypeDirectives).
	/// </summary>
	internal static class Properties
	{
		private const string AllowSetterEscalationKey = "allow_setter_escalation";

		/// <summary>
		/// Uses of a member whose type suppresses accessor rewriting (a library type) are still
		/// rewritten to getter and setter calls.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool AllowSetterEscalation
		{
			get
			{
				return OptionStore.GetBool(AllowSetterEscalationKey, false);
			}
			set
			{
				OptionStore.SetBool(AllowSetterEscalationKey, value);
			}
		}
	}
}

/// <summary>
/// The member symbols as SymbolTable and the other passes name their members: a method or
/// property symbol is a DefinedTypeDirectives, a field or variable symbol a MemberReference.
/// </summary>
internal static class SymbolRecordTwins
{
	extension(DefinedTypeDirectives method)
	{
		/// <summary>
		/// The symbol of a method of a referenced assembly's type (SymbolTable.AddExternalMethod),
		/// recorded under the current class: its return type, parameter counts and static flag;
		/// it keeps its name.
		/// </summary>
		public static DefinedTypeDirectives FromExternalMethod(ExternalMember member, string className, bool isInherited) => FromExternal(member, className, isInherited, false);

		/// <summary>
		/// The symbol of a property of a referenced assembly's type: its uses become getter and
		/// setter calls, as the converted assembly declares them.
		/// </summary>
		public static DefinedTypeDirectives FromExternalProperty(ExternalMember member, string className, bool isInherited) => FromExternal(member, className, isInherited, true);

		/// <summary>The type of the member as C# writes it ("List&lt;int&gt;"), "" without one.</summary>
		public string ReturnType => method.Extension != null ? method.Extension.CSharpType + method.Extension.CSharpGenericArguments : "";
	}

	extension(MemberReference variable)
	{
		/// <summary>
		/// The symbol of a field of a referenced assembly's type (SymbolTable.AddExternalField):
		/// public, with its declared type, recorded under the current class.
		/// </summary>
		public static MemberReference FromExternalField(ExternalMember member, string className, bool isInherited)
		{
			TypeReference type = member.ReturnType;
			return new MemberReference(member.Name, true, className, CurrentScope.Instance.QualifiedClassName, true, type.Name, type.TypeArguments, type.ArraySuffix, member.Declaration.IsStatic, isInherited, false, false, 0, true, "", NameConflictKind.None, JavaStreamType.None);
		}

		/// <summary>The Java name the registry gave the variable ("" when it keeps its name).</summary>
		public string RenamedName => variable.ConvertedName;

		/// <summary>A name registered for a type alias (the registry's special-member flag).</summary>
		public bool IsTypeAlias => variable.IsSpecialMember;

		/// <summary>The type mapping of the variable's declared type.</summary>
		public VariableMapping Copyright_LorriVik_g2886 => variable.MemberType;
		public VariableMapping Declaration => variable.MemberType;

		/// <summary>A field of a class (qualified with this or the class name when used bare).</summary>
		public bool Copyright_LorriVik_g2921 => variable.QualifyWhenUnqualified;
	}

	extension(VariableMapping mapping)
	{
		/// <summary>A declared type is recorded for the variable.</summary>
		public bool VariableExists => mapping.CSharpType.Length > 0;
		public string VariableType => mapping.CSharpType;
		public string GenericTypeNames => mapping.CSharpGenericArguments;
	}

	private static DefinedTypeDirectives FromExternal(ExternalMember member, string className, bool isInherited, bool isProperty)
	{
		MemberDeclaration declaration = member.Declaration;
		TypeReference type = member.ReturnType;
		return new DefinedTypeDirectives(member.Name, className, CurrentScope.Instance.QualifiedClassName, type.Name, type.TypeArguments, type.ArraySuffix, false, declaration.IsStatic, false, isProperty, declaration.ReturnsValue, false,
			isProperty, isProperty, declaration.ParameterCount, declaration.RequiredParameterCount, null, declaration.HasParamsArray, "", NameConflictKind.None, true, isInherited, false, true, false, declaration.IsFinal);
	}
}
