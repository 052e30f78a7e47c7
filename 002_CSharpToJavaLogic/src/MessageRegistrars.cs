using System.Collections.Generic;

/// <summary>
/// Shared registrations of messages for C# syntax: operators, expressions, patterns and newer
/// language features. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class SyntaxMessages
{
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, _g383> messages)
	{
		messages.Add(ConversionIssue.ArithmeticOperationInvolvingNullableTypeInstances, new _g383("Arithmetic operations involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		messages.Add(ConversionIssue.BitwiseOperationInvolvingNullableTypeInstances, new _g383("Bitwise operations involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NewExpressionWithoutArguments, new _g383("Target-typed 'new' expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.RightShiftReplaced, new _g383("The right shift of an unsigned operand was replaced by Java's unsigned right shift operator '>>>':", CommentKind.Note, true));
		messages.Add(ConversionIssue.RightShiftNotReplaced, new _g383("The right shift was not replaced by Java's unsigned right shift operator '>>>' - check whether the shifted operand is of an unsigned type:", CommentKind.Warning, false));
		messages.Add(ConversionIssue.InstantiationOfArrayOfGenericTypeParamConverted, new _g383("Java does not allow creating arrays of a generic type parameter - an Object array is created and cast instead:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.KeywordSoChangeName, new _g383("'...' is a keyword in Java and must be renamed:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CompoundAssignmentOperator, new _g383("User-defined compound assignment operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NonStaticIncrementOrDecrementOperator, new _g383("Instance increment or decrement operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.RangeOperator, new _g383("The C# range operator '..' is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.IndexOperator, new _g383("The C# index-from-end operator '^' is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TopLevelStatements, new _g383("Top-level statements are not converted by " + AppCore.CurrentProductName + " - Java requires them to be within a 'main' method:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CheckedOperator, new _g383("User-defined 'checked' operators are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.IsOperatorUnsupportedPattern, new _g383("The pattern in the following 'is' expression is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ExpressionLambdaAttributes, new _g383("Java does not allow attributes on lambdas:", CommentKind.Note, true));
		messages.Add(ConversionIssue.LambdaReturnType, new _g383("Java does not allow an explicit lambda return type:", CommentKind.Note, true));
		messages.Add(ConversionIssue.WithExpressions, new _g383("'with' expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NullForgivingOperator, new _g383("Java has no equivalent to the C# null-forgiving operator '!':", CommentKind.Note, true));
		messages.Add(ConversionIssue.SwitchOnTuplePattern, new _g383("Switches on tuple patterns are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NullableReferenceType, new _g383("Java has no equivalent to C# nullable reference types:", CommentKind.Note, true));
		messages.Add(ConversionIssue.DeconstructionDeclarations, new _g383("Deconstruction declarations are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.DeconstructionAssignments, new _g383("Deconstruction assignments are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ThrowExpression, new _g383("Throw expressions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.RefReturnLocalOrMethodCall, new _g383("Java has no equivalent to C# 'ref' returns and 'ref' locals:", CommentKind.Task, false));
		messages.Add(ConversionIssue.LocalFunction, new _g383("Local functions are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.BuiltInMemberDefaultValueAssignment, new _g383("The following 'default' value assignment to a member of a built-in type is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.CasePositionalPattern, new _g383("Positional patterns in 'case' labels are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.IsOperatorPatternVariable, new _g383("'is' patterns declaring a variable are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.CSharpUnsafeCode, new _g383("Java has no equivalent to C# unsafe code:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CoalesceOperator, new _g383("The null-coalescing operator in the following line is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToChecked, new _g383("There is no equivalent to 'checked' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToUnchecked, new _g383("There is no equivalent to 'unchecked' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoPreprocessor, new _g383("Java has no preprocessor - the following directive is not converted:", CommentKind.Task, false));
	}
}

/// <summary>
/// Shared registrations of messages for declarations: types, members, modifiers, attributes and
/// aliases. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class Copyright_LorriVik_g1541
{
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, _g383> messages)
	{
		messages.Add(ConversionIssue.MainMethodReturnsInteger, new _g383("Java's 'main' method cannot return a value - pass the exit code of the C# 'Main' method to 'System.exit':", CommentKind.Task, true));
		messages.Add(ConversionIssue.FollowingPackageShouldBeSavedToSeparateFile, new _g383("Java allows one package per file - the following package should be saved to a separate file:", CommentKind.Task, false));
		messages.Add(ConversionIssue.PartialConstructors, new _g383("Partial constructors are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ExtensionBlock, new _g383("Extension blocks are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.StaticAbstractInterfaceMethod, new _g383("Java does not allow static abstract or static virtual interface members:", CommentKind.Task, false));
		messages.Add(ConversionIssue.AttributeOnTypeParameter, new _g383("Java does not allow attributes on type parameters:", CommentKind.Note, true));
		messages.Add(ConversionIssue.PrimaryConstructors, new _g383("Primary constructors are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.FileModifierOnType, new _g383("Java has no equivalent to the C# 'file' modifier on types:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RequiredOperator, new _g383("Java has no equivalent to the C# 'required' modifier:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RecordsNotConverted, new _g383("Records are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.ReadOnlyStruct, new _g383("Java has no equivalent to C# readonly structs:", CommentKind.Note, true));
		messages.Add(ConversionIssue.RefStruct, new _g383("Java has no equivalent to C# ref structs:", CommentKind.Note, true));
		messages.Add(ConversionIssue.Attributes, new _g383("The following C# attributes are not converted to Java annotations:", CommentKind.Task, true));
		messages.Add(ConversionIssue.CouldNotConfirmAliasAsNamespaceOrType, new _g383(AppCore.CurrentProductName + " could not confirm whether the following alias is for a namespace or a type - Java has no aliases:", CommentKind.Task, false));
		messages.Add(ConversionIssue.OperatorOverloadNotConverted, new _g383("The following operator overload has no Java equivalent and is not converted:", CommentKind.Task, false));
		messages.Add(ConversionIssue.InterfaceMethodsWillNeedAdjustment, new _g383("The methods of the following interface will need adjustment:", CommentKind.Task, false));
		messages.Add(ConversionIssue.PartialMethods, new _g383("Java has no equivalent to C# partial methods:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoUserDefinedValueTypes, new _g383("Java does not have user-defined value types:", CommentKind.Note, false));
		messages.Add(ConversionIssue.RefReadOnlyParameter, new _g383("Java has no equivalent to C# 'ref readonly' parameters:", CommentKind.Task, true));
	}
}

/// <summary>
/// Shared registrations of messages for .NET library members that have no exact Java
/// counterpart. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class LibraryMemberMessages
{
	public static void Copyright_LorriVik_g1016(Dictionary<ConversionIssue, _g383> messages)
	{
		messages.Add(ConversionIssue.StringCompareNotConverted, new _g383("The following string comparison is not converted - Java string comparisons are ordinal and not culture-sensitive:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToLINQQuerySyntax, new _g383("There is no Java equivalent to LINQ query syntax:", CommentKind.Task, false));
		messages.Add(ConversionIssue.ListSortNotConverted, new _g383("The following 'Sort' call is not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.StackIndexing, new _g383("Java's Stack is enumerated and indexed from the bottom, not from the top as the .NET Stack is:", CommentKind.Warning, false));
		messages.Add(ConversionIssue.IteratorsOnlyConvertedWithinLoopContexts, new _g383("Enumerator members such as 'MoveNext' and 'Current' are only converted within loops:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoJavaConcurrentHashMapMethodEquivalent, new _g383("There is no Java ConcurrentHashMap method equivalent to the following call:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoJavaTwoArgumentVersionOfRandomNextInt, new _g383("There is no Java 'nextInt' taking both a lower and an upper bound:", CommentKind.Task, false));
		messages.Add(ConversionIssue.ListEqualsNotIdenticalToSequenceEqual, new _g383("Java's 'equals' on lists is not identical to .NET's 'SequenceEqual':", CommentKind.Warning, true));
		messages.Add(ConversionIssue.ArrayEqualsNotIdenticalToSequenceEqual, new _g383("Java's 'Arrays.equals' is not identical to .NET's 'SequenceEqual':", CommentKind.Warning, true));
		messages.Add(ConversionIssue.StreamReaderConstructorNotIdentical, new _g383("The Java reader constructor is not identical to the following 'StreamReader' constructor - arguments without a Java equivalent are dropped:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.StreamWriterConstructorNotIdentical, new _g383("The Java writer constructor is not identical to the following 'StreamWriter' constructor - arguments without a Java equivalent are dropped:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.StreamAmbiguous, new _g383("The .NET 'Stream' type has no single Java equivalent - Java separates input streams ('InputStream') from output streams ('OutputStream'):", CommentKind.Warning, false));
		messages.Add(ConversionIssue.FileStreamAmbiguous, new _g383("The .NET 'FileStream' type has no single Java equivalent - Java uses 'FileInputStream', 'FileOutputStream' or 'RandomAccessFile':", CommentKind.Warning, false));
		messages.Add(ConversionIssue.FileModeAmbiguous, new _g383("The file mode of the following file stream could not be converted to Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.MemoryStreamAmbiguous, new _g383("The .NET 'MemoryStream' type has no single Java equivalent - Java uses 'ByteArrayInputStream' or 'ByteArrayOutputStream':", CommentKind.Warning, false));
		messages.Add(ConversionIssue.NoEquivalentToGetLowerBound, new _g383("Java arrays always start at index 0, so there is no equivalent to 'GetLowerBound':", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoIgnoreCaseParameterForEnumValueOf, new _g383("Java's 'valueOf' for enums has no ignore-case parameter:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral, new _g383("'...' can only be converted when its argument is an integer literal:", CommentKind.Task, false));
		messages.Add(ConversionIssue.FormatSpecifierIsNotConverted, new _g383("The format specifier in format item '...' is not converted:", CommentKind.Task, false));
	}
}
