/*
 * Fills a dictionary supplied by the caller that maps each ConversionIssue to its IssueMessage, in
 * three groups: syntax, declarations and library members. Each group is a static class whose
 * single method takes the dictionary, adds fixed entries and returns nothing; none of the classes
 * keeps state. The groups hold disjoint keys, so they can run in any order against one dictionary.
 * Each may run only once on it, because Dictionary.Add throws ArgumentException when a key is
 * already present. The using directive brings in Dictionary.
 */
using System.Collections.Generic;

/// <summary>
/// Shared registrations of messages for C# syntax: operators, expressions, patterns and newer
/// language features. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class SyntaxMessages
{
	/// <summary>
	/// Adds the syntax entries one by one. The dictionary must not already hold any of these keys:
	/// the Add for such a key throws, and the entries added before it stay in place.
	/// </summary>
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, IssueMessage> messages)
	{
		// Each IssueMessage takes its text, a CommentKind and a flag. The flag does not follow
		// from the kind, since Task, Note and Warning entries in this file each appear with both
		// values.
		messages.Add(ConversionIssue.ArithmeticOperationInvolvingNullableTypeInstances, new IssueMessage("Arithmetic operations involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		messages.Add(ConversionIssue.BitwiseOperationInvolvingNullableTypeInstances, new IssueMessage("Bitwise operations involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		// AppCore.CurrentProductName is read and joined into the text when this line runs. The
		// stored message keeps the name it had then, and a later change to the property leaves it
		// as it was.
		messages.Add(ConversionIssue.NewExpressionWithoutArguments, new IssueMessage("Target-typed 'new' expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// Each outcome of the right-shift case has its own key and so its own kind and flag: a
		// Note with the flag set when the shift was replaced, a Warning without it when it was
		// not.
		messages.Add(ConversionIssue.RightShiftReplaced, new IssueMessage("The right shift of an unsigned operand was replaced by Java's unsigned right shift operator '>>>':", CommentKind.Note, true));
		messages.Add(ConversionIssue.RightShiftNotReplaced, new IssueMessage("The right shift was not replaced by Java's unsigned right shift operator '>>>' - check whether the shifted operand is of an unsigned type:", CommentKind.Warning, false));
		messages.Add(ConversionIssue.InstantiationOfArrayOfGenericTypeParamConverted, new IssueMessage("Java does not allow creating arrays of a generic type parameter - an Object array is created and cast instead:", CommentKind.Warning, true));
		// The quoted '...' is literal text of the message; nothing in this method puts a name in
		// its place.
		messages.Add(ConversionIssue.KeywordSoChangeName, new IssueMessage("'...' is a keyword in Java and must be renamed:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CompoundAssignmentOperator, new IssueMessage("User-defined compound assignment operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NonStaticIncrementOrDecrementOperator, new IssueMessage("Instance increment or decrement operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// The range operator and the index-from-end operator get separate keys, so each can be
		// reported alone.
		messages.Add(ConversionIssue.RangeOperator, new IssueMessage("The C# range operator '..' is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.IndexOperator, new IssueMessage("The C# index-from-end operator '^' is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TopLevelStatements, new IssueMessage("Top-level statements are not converted by " + AppCore.CurrentProductName + " - Java requires them to be within a 'main' method:", CommentKind.Task, false));
		// CheckedOperator covers user-defined operators and is a different key from
		// NoEquivalentToChecked below; both must stay unique.
		messages.Add(ConversionIssue.CheckedOperator, new IssueMessage("User-defined 'checked' operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// This key and IsOperatorPatternVariable further down both cover 'is' expressions, but
		// they are separate entries with the same kind and flag.
		messages.Add(ConversionIssue.IsOperatorUnsupportedPattern, new IssueMessage("The pattern in the following 'is' expression is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ExpressionLambdaAttributes, new IssueMessage("Java does not allow attributes on lambdas:", CommentKind.Note, true));
		messages.Add(ConversionIssue.LambdaReturnType, new IssueMessage("Java does not allow an explicit lambda return type:", CommentKind.Note, true));
		messages.Add(ConversionIssue.WithExpressions, new IssueMessage("'with' expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NullForgivingOperator, new IssueMessage("Java has no equivalent to the C# null-forgiving operator '!':", CommentKind.Note, true));
		messages.Add(ConversionIssue.SwitchOnTuplePattern, new IssueMessage("Switches on tuple patterns are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NullableReferenceType, new IssueMessage("Java has no equivalent to C# nullable reference types:", CommentKind.Note, true));
		// Deconstruction declarations and assignments have separate keys with identical kind and
		// flag; only the key and the text differ.
		messages.Add(ConversionIssue.DeconstructionDeclarations, new IssueMessage("Deconstruction declarations are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.DeconstructionAssignments, new IssueMessage("Deconstruction assignments are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ThrowExpression, new IssueMessage("Throw expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// Like CSharpUnsafeCode, this 'no equivalent' text is a Task, while the ones for the
		// null-forgiving operator and nullable reference types are Notes. The kind is set per
		// entry, not taken from the wording.
		messages.Add(ConversionIssue.RefReturnLocalOrMethodCall, new IssueMessage("Java has no equivalent to C# 'ref' returns and 'ref' locals:", CommentKind.Task, false));
		messages.Add(ConversionIssue.LocalFunction, new IssueMessage("Local functions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.BuiltInMemberDefaultValueAssignment, new IssueMessage("The following 'default' value assignment to a member of a built-in type is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.CasePositionalPattern, new IssueMessage("Positional patterns in 'case' labels are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.IsOperatorPatternVariable, new IssueMessage("'is' patterns declaring a variable are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.CSharpUnsafeCode, new IssueMessage("Java has no equivalent to C# unsafe code:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CoalesceOperator, new IssueMessage("The null-coalescing operator in the following line is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// The order of these Add calls has no effect on lookup by key; what matters is that
		// 'checked' and 'unchecked' keep separate keys.
		messages.Add(ConversionIssue.NoEquivalentToChecked, new IssueMessage("There is no equivalent to 'checked' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToUnchecked, new IssueMessage("There is no equivalent to 'unchecked' in Java:", CommentKind.Task, false));
		// Last syntax entry. A new syntax issue needs its ConversionIssue member and one Add here,
		// with a key the other two groups do not add.
		messages.Add(ConversionIssue.NoPreprocessor, new IssueMessage("Java has no preprocessor - the following directive is not converted:", CommentKind.Task, false));
	}
}

/// <summary>
/// Shared registrations of messages for declarations: types, members, modifiers, attributes and
/// aliases. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class Copyright_LorriVik_g1541
{
	/// <summary>
	/// Follows the same rules as the syntax group. None of its keys appear in the other groups, so
	/// the three methods can fill one dictionary in any order.
	/// </summary>
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, IssueMessage> messages)
	{
		// One of three Task entries in this group with the flag set, alongside Attributes and
		// RefReadOnlyParameter; the other Tasks leave it false.
		messages.Add(ConversionIssue.MainMethodReturnsInteger, new IssueMessage("Java's 'main' method cannot return a value - pass the exit code of the C# 'Main' method to 'System.exit':", CommentKind.Task, true));
		messages.Add(ConversionIssue.FollowingPackageShouldBeSavedToSeparateFile, new IssueMessage("Java allows one package per file - the following package should be saved to a separate file:", CommentKind.Task, false));
		messages.Add(ConversionIssue.PartialConstructors, new IssueMessage("Partial constructors are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ExtensionBlock, new IssueMessage("Extension blocks are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.StaticAbstractInterfaceMethod, new IssueMessage("Java does not allow static abstract or static virtual interface members:", CommentKind.Task, false));
		messages.Add(ConversionIssue.AttributeOnTypeParameter, new IssueMessage("Java does not allow attributes on type parameters:", CommentKind.Note, true));
		messages.Add(ConversionIssue.PrimaryConstructors, new IssueMessage("Primary constructors are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.FileModifierOnType, new IssueMessage("Java has no equivalent to the C# 'file' modifier on types:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RequiredOperator, new IssueMessage("Java has no equivalent to the C# 'required' modifier:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RecordsNotConverted, new IssueMessage("Records are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ReadOnlyStruct, new IssueMessage("Java has no equivalent to C# readonly structs:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RefStruct, new IssueMessage("Java has no equivalent to C# ref structs:", CommentKind.Note, true));
		messages.Add(ConversionIssue.Attributes, new IssueMessage("The following C# attributes are not converted to Java annotations:", CommentKind.Task, true));
		// Here the product name opens the text instead of ending a clause; it is still read when
		// this line runs.
		messages.Add(ConversionIssue.CouldNotConfirmAliasAsNamespaceOrType, new IssueMessage(AppCore.CurrentProductName + " could not confirm whether the following alias is for a namespace or a type - Java has no aliases:", CommentKind.Task, false));
		messages.Add(ConversionIssue.OperatorOverloadNotConverted, new IssueMessage("The following operator overload has no Java equivalent and is not converted:", CommentKind.Task, false));
		messages.Add(ConversionIssue.InterfaceMethodsWillNeedAdjustment, new IssueMessage("The methods of the following interface will need adjustment:", CommentKind.Task, false));
		messages.Add(ConversionIssue.PartialMethods, new IssueMessage("Java has no equivalent to C# partial methods:", CommentKind.Task, false));
		// Unlike the other Note entries in this group, this one leaves the flag false.
		messages.Add(ConversionIssue.NoUserDefinedValueTypes, new IssueMessage("Java does not have user-defined value types:", CommentKind.Note, false));
		messages.Add(ConversionIssue.RefReadOnlyParameter, new IssueMessage("Java has no equivalent to C# 'ref readonly' parameters:", CommentKind.Task, true));
	}
}

/// <summary>
/// Shared registrations of messages for .NET library members that have no exact Java
/// counterpart. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class LibraryMemberMessages
{
	/// <summary>
	/// Fills the library entries under the same rules. Every message text ends with a colon, as in
	/// the other two groups.
	/// </summary>
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, IssueMessage> messages)
	{
		messages.Add(ConversionIssue.StringCompareNotConverted, new IssueMessage("The following string comparison is not converted - Java string comparisons are ordinal and not culture-sensitive:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToLINQQuerySyntax, new IssueMessage("There is no Java equivalent to LINQ query syntax:", CommentKind.Task, false));
		messages.Add(ConversionIssue.ListSortNotConverted, new IssueMessage("The following 'Sort' call is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		// StackIndexing is a Warning with the flag clear, while the SequenceEqual and reader and
		// writer Warnings below have it set.
		messages.Add(ConversionIssue.StackIndexing, new IssueMessage("Java's Stack is enumerated and indexed from the bottom, not from the top as the .NET Stack is:", CommentKind.Warning, false));
		messages.Add(ConversionIssue.IteratorsOnlyConvertedWithinLoopContexts, new IssueMessage("Enumerator members such as 'MoveNext' and 'Current' are only converted within loops:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoJavaConcurrentHashMapMethodEquivalent, new IssueMessage("There is no Java ConcurrentHashMap method equivalent to the following call:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoJavaTwoArgumentVersionOfRandomNextInt, new IssueMessage("There is no Java 'nextInt' taking both a lower and an upper bound:", CommentKind.Task, false));
		// Lists and arrays have separate SequenceEqual keys, and each text names a different Java
		// method.
		messages.Add(ConversionIssue.ListEqualsNotIdenticalToSequenceEqual, new IssueMessage("Java's 'equals' on lists is not identical to .NET's 'SequenceEqual':", CommentKind.Warning, true));
		messages.Add(ConversionIssue.ArrayEqualsNotIdenticalToSequenceEqual, new IssueMessage("Java's 'Arrays.equals' is not identical to .NET's 'SequenceEqual':", CommentKind.Warning, true));
		// Reader and writer constructors are separate keys with matching kind and flag; only their
		// texts differ.
		messages.Add(ConversionIssue.StreamReaderConstructorNotIdentical, new IssueMessage("The Java reader constructor is not identical to the following 'StreamReader' constructor - arguments without a Java equivalent are dropped:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.StreamWriterConstructorNotIdentical, new IssueMessage("The Java writer constructor is not identical to the following 'StreamWriter' constructor - arguments without a Java equivalent are dropped:", CommentKind.Warning, true));
		// Stream, FileStream and MemoryStream each get a Warning of their own, while
		// FileModeAmbiguous is a Task.
		messages.Add(ConversionIssue.StreamAmbiguous, new IssueMessage("The .NET 'Stream' type has no single Java equivalent - Java separates input streams ('InputStream') from output streams ('OutputStream'):", CommentKind.Warning, false));
		messages.Add(ConversionIssue.FileStreamAmbiguous, new IssueMessage("The .NET 'FileStream' type has no single Java equivalent - Java uses 'FileInputStream', 'FileOutputStream' or 'RandomAccessFile':", CommentKind.Warning, false));
		messages.Add(ConversionIssue.FileModeAmbiguous, new IssueMessage("The file mode of the following file stream could not be converted to Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.MemoryStreamAmbiguous, new IssueMessage("The .NET 'MemoryStream' type has no single Java equivalent - Java uses 'ByteArrayInputStream' or 'ByteArrayOutputStream':", CommentKind.Warning, false));
		messages.Add(ConversionIssue.NoEquivalentToGetLowerBound, new IssueMessage("Java arrays always start at index 0, so there is no equivalent to 'GetLowerBound':", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoIgnoreCaseParameterForEnumValueOf, new IssueMessage("Java's 'valueOf' for enums has no ignore-case parameter:", CommentKind.Warning, true));
		// Like FormatSpecifierIsNotConverted below, this text holds a literal '...' that this
		// method leaves as is.
		messages.Add(ConversionIssue.UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral, new IssueMessage("'...' can only be converted when its argument is an integer literal:", CommentKind.Task, false));
		// Last library entry. Adding one here needs a ConversionIssue member that none of the
		// three groups already adds.
		messages.Add(ConversionIssue.FormatSpecifierIsNotConverted, new IssueMessage("The format specifier in format item '...' is not converted:", CommentKind.Task, false));
	}
}
