using System.Collections.Generic;

/// <summary>
/// Shared registrations of messages for C# syntax: operators, expressions, patterns and newer
/// language features. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class _g1015
{
	public static void Copyright_LorriVik_g1016(Dictionary<_g382, _g383> messages)
	{
		messages.Add(_g382.ArithmeticOperationInvolvingNullableTypeInstances, new _g383("Arithmetic operations involving nullable type instances are not converted to null-value logic:", _g1660.Task, false));
		messages.Add(_g382.BitwiseOperationInvolvingNullableTypeInstances, new _g383("Bitwise operations involving nullable type instances are not converted to null-value logic:", _g1660.Task, false));
		messages.Add(_g382.NewExpressionWithoutArguments, new _g383("Target-typed 'new' expressions are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.RightShiftReplaced, new _g383("The right shift of an unsigned operand was replaced by Java's unsigned right shift operator '>>>':", _g1660.Note, true));
		messages.Add(_g382.RightShiftNotReplaced, new _g383("The right shift was not replaced by Java's unsigned right shift operator '>>>' - check whether the shifted operand is of an unsigned type:", _g1660.Warning, false));
		messages.Add(_g382.InstantiationOfArrayOfGenericTypeParamConverted, new _g383("Java does not allow creating arrays of a generic type parameter - an Object array is created and cast instead:", _g1660.Warning, true));
		messages.Add(_g382.KeywordSoChangeName, new _g383("'...' is a keyword in Java and must be renamed:", _g1660.Task, false));
		messages.Add(_g382.CompoundAssignmentOperator, new _g383("User-defined compound assignment operators are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.NonStaticIncrementOrDecrementOperator, new _g383("Instance increment or decrement operators are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.RangeOperator, new _g383("The C# range operator '..' is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.IndexOperator, new _g383("The C# index-from-end operator '^' is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.TopLevelStatements, new _g383("Top-level statements are not converted by " + AppCore.CurrentProductName + " - Java requires them to be within a 'main' method:", _g1660.Task, false));
		messages.Add(_g382.CheckedOperator, new _g383("User-defined 'checked' operators are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.IsOperatorUnsupportedPattern, new _g383("The pattern in the following 'is' expression is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.ExpressionLambdaAttributes, new _g383("Java does not allow attributes on lambdas:", _g1660.Note, true));
		messages.Add(_g382.LambdaReturnType, new _g383("Java does not allow an explicit lambda return type:", _g1660.Note, true));
		messages.Add(_g382.WithExpressions, new _g383("'with' expressions are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.NullForgivingOperator, new _g383("Java has no equivalent to the C# null-forgiving operator '!':", _g1660.Note, true));
		messages.Add(_g382.SwitchOnTuplePattern, new _g383("Switches on tuple patterns are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.NullableReferenceType, new _g383("Java has no equivalent to C# nullable reference types:", _g1660.Note, true));
		messages.Add(_g382.DeconstructionDeclarations, new _g383("Deconstruction declarations are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.DeconstructionAssignments, new _g383("Deconstruction assignments are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.ThrowExpression, new _g383("Throw expressions are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.RefReturnLocalOrMethodCall, new _g383("Java has no equivalent to C# 'ref' returns and 'ref' locals:", _g1660.Task, false));
		messages.Add(_g382.LocalFunction, new _g383("Local functions are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.BuiltInMemberDefaultValueAssignment, new _g383("The following 'default' value assignment to a member of a built-in type is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.CasePositionalPattern, new _g383("Positional patterns in 'case' labels are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.IsOperatorPatternVariable, new _g383("'is' patterns declaring a variable are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.CSharpUnsafeCode, new _g383("Java has no equivalent to C# unsafe code:", _g1660.Task, false));
		messages.Add(_g382.CoalesceOperator, new _g383("The null-coalescing operator in the following line is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToChecked, new _g383("There is no equivalent to 'checked' in Java:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToUnchecked, new _g383("There is no equivalent to 'unchecked' in Java:", _g1660.Task, false));
		messages.Add(_g382.NoPreprocessor, new _g383("Java has no preprocessor - the following directive is not converted:", _g1660.Task, false));
	}
}

/// <summary>
/// Shared registrations of messages for declarations: types, members, modifiers, attributes and
/// aliases. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class Copyright_LorriVik_g1541
{
	public static void Copyright_LorriVik_g1016(Dictionary<_g382, _g383> messages)
	{
		messages.Add(_g382.MainMethodReturnsInteger, new _g383("Java's 'main' method cannot return a value - pass the exit code of the C# 'Main' method to 'System.exit':", _g1660.Task, true));
		messages.Add(_g382.FollowingPackageShouldBeSavedToSeparateFile, new _g383("Java allows one package per file - the following package should be saved to a separate file:", _g1660.Task, false));
		messages.Add(_g382.PartialConstructors, new _g383("Partial constructors are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.ExtensionBlock, new _g383("Extension blocks are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.StaticAbstractInterfaceMethod, new _g383("Java does not allow static abstract or static virtual interface members:", _g1660.Task, false));
		messages.Add(_g382.AttributeOnTypeParameter, new _g383("Java does not allow attributes on type parameters:", _g1660.Note, true));
		messages.Add(_g382.PrimaryConstructors, new _g383("Primary constructors are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.FileModifierOnType, new _g383("Java has no equivalent to the C# 'file' modifier on types:", _g1660.Note, true));
		messages.Add(_g382.RequiredOperator, new _g383("Java has no equivalent to the C# 'required' modifier:", _g1660.Note, true));
		messages.Add(_g382.RecordsNotConverted, new _g383("Records are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.ReadOnlyStruct, new _g383("Java has no equivalent to C# readonly structs:", _g1660.Note, true));
		messages.Add(_g382.RefStruct, new _g383("Java has no equivalent to C# ref structs:", _g1660.Note, true));
		messages.Add(_g382.Attributes, new _g383("The following C# attributes are not converted to Java annotations:", _g1660.Task, true));
		messages.Add(_g382.CouldNotConfirmAliasAsNamespaceOrType, new _g383(AppCore.CurrentProductName + " could not confirm whether the following alias is for a namespace or a type - Java has no aliases:", _g1660.Task, false));
		messages.Add(_g382.OperatorOverloadNotConverted, new _g383("The following operator overload has no Java equivalent and is not converted:", _g1660.Task, false));
		messages.Add(_g382.InterfaceMethodsWillNeedAdjustment, new _g383("The methods of the following interface will need adjustment:", _g1660.Task, false));
		messages.Add(_g382.PartialMethods, new _g383("Java has no equivalent to C# partial methods:", _g1660.Task, false));
		messages.Add(_g382.NoUserDefinedValueTypes, new _g383("Java does not have user-defined value types:", _g1660.Note, false));
		messages.Add(_g382.RefReadOnlyParameter, new _g383("Java has no equivalent to C# 'ref readonly' parameters:", _g1660.Task, true));
	}
}

/// <summary>
/// Shared registrations of messages for .NET library members that have no exact Java
/// counterpart. Run by JavaConversionMessages.AddJavaMessages before its own entries.
/// </summary>
internal static class _g1134
{
	public static void Copyright_LorriVik_g1016(Dictionary<_g382, _g383> messages)
	{
		messages.Add(_g382.StringCompareNotConverted, new _g383("The following string comparison is not converted - Java string comparisons are ordinal and not culture-sensitive:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToLINQQuerySyntax, new _g383("There is no Java equivalent to LINQ query syntax:", _g1660.Task, false));
		messages.Add(_g382.ListSortNotConverted, new _g383("The following 'Sort' call is not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.StackIndexing, new _g383("Java's Stack is enumerated and indexed from the bottom, not from the top as the .NET Stack is:", _g1660.Warning, false));
		messages.Add(_g382.IteratorsOnlyConvertedWithinLoopContexts, new _g383("Enumerator members such as 'MoveNext' and 'Current' are only converted within loops:", _g1660.Task, false));
		messages.Add(_g382.NoJavaConcurrentHashMapMethodEquivalent, new _g383("There is no Java ConcurrentHashMap method equivalent to the following call:", _g1660.Task, false));
		messages.Add(_g382.NoJavaTwoArgumentVersionOfRandomNextInt, new _g383("There is no Java 'nextInt' taking both a lower and an upper bound:", _g1660.Task, false));
		messages.Add(_g382.ListEqualsNotIdenticalToSequenceEqual, new _g383("Java's 'equals' on lists is not identical to .NET's 'SequenceEqual':", _g1660.Warning, true));
		messages.Add(_g382.ArrayEqualsNotIdenticalToSequenceEqual, new _g383("Java's 'Arrays.equals' is not identical to .NET's 'SequenceEqual':", _g1660.Warning, true));
		messages.Add(_g382.StreamReaderConstructorNotIdentical, new _g383("The Java reader constructor is not identical to the following 'StreamReader' constructor - arguments without a Java equivalent are dropped:", _g1660.Warning, true));
		messages.Add(_g382.StreamWriterConstructorNotIdentical, new _g383("The Java writer constructor is not identical to the following 'StreamWriter' constructor - arguments without a Java equivalent are dropped:", _g1660.Warning, true));
		messages.Add(_g382.StreamAmbiguous, new _g383("The .NET 'Stream' type has no single Java equivalent - Java separates input streams ('InputStream') from output streams ('OutputStream'):", _g1660.Warning, false));
		messages.Add(_g382.FileStreamAmbiguous, new _g383("The .NET 'FileStream' type has no single Java equivalent - Java uses 'FileInputStream', 'FileOutputStream' or 'RandomAccessFile':", _g1660.Warning, false));
		messages.Add(_g382.FileModeAmbiguous, new _g383("The file mode of the following file stream could not be converted to Java:", _g1660.Task, false));
		messages.Add(_g382.MemoryStreamAmbiguous, new _g383("The .NET 'MemoryStream' type has no single Java equivalent - Java uses 'ByteArrayInputStream' or 'ByteArrayOutputStream':", _g1660.Warning, false));
		messages.Add(_g382.NoEquivalentToGetLowerBound, new _g383("Java arrays always start at index 0, so there is no equivalent to 'GetLowerBound':", _g1660.Task, false));
		messages.Add(_g382.NoIgnoreCaseParameterForEnumValueOf, new _g383("Java's 'valueOf' for enums has no ignore-case parameter:", _g1660.Warning, true));
		messages.Add(_g382.UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral, new _g383("'...' can only be converted when its argument is an integer literal:", _g1660.Task, false));
		messages.Add(_g382.FormatSpecifierIsNotConverted, new _g383("The format specifier in format item '...' is not converted:", _g1660.Task, false));
	}
}
