/// <summary>
/// Names each issue a conversion can raise, one member per problem, with no data attached. Members
/// take implicit values from zero in declaration order, so inserting a member shifts the number of
/// every member after it, while appending at the end keeps existing numbers stable. The list has no
/// None member. It covers syntax the target language cannot express, library calls with no exact
/// equivalent, and constructs that are converted only in part.
/// </summary>
public enum ConversionIssue
{
	/// <summary>
	/// LineCouldNotBeConverted is the zero value, so default(ConversionIssue) reads as a failed
	/// line rather than as no issue.
	/// </summary>
	LineCouldNotBeConverted, InvalidSyntax, MainMethodReturnsInteger,
	ArithmeticOperationInvolvingNullableTypeInstances, BitwiseOperationInvolvingNullableTypeInstances,
	InstantiationOfArrayOfGenericTypeParamConverted, NewExpressionWithoutArguments, RightShiftReplaced, RightShiftNotReplaced,
	KeywordSoChangeName, NoPreprocessor, FollowingPackageShouldBeSavedToSeparateFile, PartialConstructors,
	CompoundAssignmentOperator, NonStaticIncrementOrDecrementOperator, ExtensionBlock, StaticAbstractInterfaceMethod,
	AttributeOnTypeParameter, RangeOperator, IndexOperator, PrimaryConstructors, TopLevelStatements, FileModifierOnType,
	CheckedOperator, RequiredOperator, IsOperatorUnsupportedPattern, ExpressionLambdaAttributes, LambdaReturnType,
	RecordsNotConverted, WithExpressions, NullForgivingOperator, SwitchOnTuplePattern, NullableReferenceType,
	DeconstructionDeclarations, DeconstructionAssignments, ThrowExpression, RefReturnLocalOrMethodCall, LocalFunction,
	BuiltInMemberDefaultValueAssignment, CasePositionalPattern, IsOperatorPatternVariable, ReadOnlyStruct, RefStruct,
	/// <summary>
	/// NoEquivalentToChecked and NoEquivalentToUnchecked are distinct from NoCheckedBlocks and
	/// NoUncheckedBlocks at the end of the list, so a test for one of them never matches the other.
	/// </summary>
	CSharpUnsafeCode, CoalesceOperator, NoEquivalentToChecked,
	NoEquivalentToUnchecked, PartialEvents, UnresolvedRefKeyword, UnresolvedOutKeyword, GenericConstraint,
	UnresolvedKeywordInLambda, StringCompareNotConverted, Attributes, NoEquivalentToLINQQuerySyntax,
	CouldNotConfirmAliasAsNamespaceOrType, ListSortNotConverted, StackIndexing, OperatorOverloadNotConverted,
	InterfaceMethodsWillNeedAdjustment, PartialMethods, NoUserDefinedValueTypes, IteratorsOnlyConvertedWithinLoopContexts,
	NoJavaConcurrentHashMapMethodEquivalent,
	NoJavaTwoArgumentVersionOfRandomNextInt, ListEqualsNotIdenticalToSequenceEqual, ArrayEqualsNotIdenticalToSequenceEqual,
	/// <summary>
	/// Stream, FileStream, FileMode and MemoryStream each have their own ambiguity member, so each
	/// one is reported separately.
	/// </summary>
	StreamReaderConstructorNotIdentical, StreamWriterConstructorNotIdentical, StreamAmbiguous, FileStreamAmbiguous, FileModeAmbiguous, MemoryStreamAmbiguous,
	NoEquivalentToGetLowerBound, NoIgnoreCaseParameterForEnumValueOf, UpperBoundOrGetLengthMethodCanOnlyBeConvertedWhenArgumentIsIntegerLiteral,
	FormatSpecifierIsNotConverted, RefReadOnlyParameter, DelegateDefaultParameterValue, LambdaDefaultParameterValue, MethodNameConflictsWithOtherMethodName, NoGoto, NoEquivalentToShadows,
	CallsToPostIncrementAndPostIncrementInControlStatements, SwitchExpressionNotConverted, StaticLambda,
	ComparisonInvolvingNullableTypeInstances, NoEquivalentToReadOnlyStructMembers, PrivateProtectedAccess, TupleVariable, TupleField, TupleParameter, TupleReturningMethod,
	GenericCovarianceContravariance, NoEquivalentToAwait, NoEquivalentToAsync,
	MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements,
	CatchFilter, EventCannotBeConvertedToJava, ConstructorOutsideOfType, ArgListKeyword, DynamicKeyword,
	OverloadedMethodsCreated, NamespaceAliases, TypeAliases, CouldNotResolveNamedParameters, NoEquivalentToFixedBlocks, NoEquivalentToExternAlias,
	/// <summary>
	/// These block-level members come after all the others, so their numbers stay the same when
	/// members are appended later.
	/// </summary>
	FixedSizeBuffers, NoEquivalentToSizeOf, SwitchConvertedToIfElse, EventWireups, StackAlloc, YieldKeyword, NoCheckedBlocks, NoUncheckedBlocks,
	/// <summary>
	/// The code uses C# unsigned types, which Java does not have (CSharpToJavaOOP.WarnOnUnsignedTypes).
	/// </summary>
	Copyright_LorriVik_g1486
}
