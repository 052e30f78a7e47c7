using System.Collections.Generic;

internal static class JavaConversionMessages
{
	/// <summary>
	/// Fills the message table with every warning, note and task the Java conversion can report.
	/// Dictionary.Add throws on a duplicate key, so each ConversionIssue value must be registered exactly
	/// once across this method and the four registration calls that run before it.
	/// </summary>
	public static void AddJavaMessages(Dictionary<ConversionIssue, _g383> messages)
	{
		// These shared registrations run first, so a key they already add cannot be added again
		// below without an exception.
		ConversionIssueCollector.AddCollectorMessages(messages);
		SyntaxMessages.Copyright_LorriVik_g1016(messages);
		Copyright_LorriVik_g1541.Copyright_LorriVik_g1016(messages);
		LibraryMemberMessages.Copyright_LorriVik_g1016(messages);

		// Texts built from AppCore.CurrentProductName take the name as it is when this runs, so a
		// later change of product name does not reach messages already registered.
		messages.Add(ConversionIssue.PartialEvents, new _g383("Partial events are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, true));
		// The trailing colon in most texts suggests the offending line follows the message. The
		// true/false argument differs between otherwise similar entries, so choose it per message
		// rather than by category.
		messages.Add(ConversionIssue.UnresolvedKeywordInLambda, new _g383("The following lambda contained an unresolved '...' keyword - these are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.GenericConstraint, new _g383("The C# '...' constraint has no equivalent in Java:", CommentKind.Task, true));
		// The out and ref messages share wording apart from the keyword and helper class name, so
		// edit both together to keep them matching.
		messages.Add(ConversionIssue.UnresolvedOutKeyword, new _g383("The following method call contained an unresolved 'out' keyword - these cannot be converted using the 'OutObject' helper class unless the method is within the code being modified:", CommentKind.Task, false));
		messages.Add(ConversionIssue.UnresolvedRefKeyword, new _g383("The following method call contained an unresolved 'ref' keyword - these cannot be converted using the 'RefObject' helper class unless the method is within the code being modified:", CommentKind.Task, false));
		messages.Add(ConversionIssue.DelegateDefaultParameterValue, new _g383("Java does not allow delegate parameter default values:", CommentKind.Task, true));
		messages.Add(ConversionIssue.LambdaDefaultParameterValue, new _g383("Java does not allow lambda parameter default values:", CommentKind.Task, true));
		messages.Add(ConversionIssue.MethodNameConflictsWithOtherMethodName, new _g383("Method name conflicts with another method's changed name:", CommentKind.Note, false));
		// The text ends with a full stop, not a colon, unlike nearly all the others.
		messages.Add(ConversionIssue.CallsToPostIncrementAndPostIncrementInControlStatements, new _g383("Calls to post-increment and post-decrement operators in control statements must be converted manually.", CommentKind.Task, false));
		messages.Add(ConversionIssue.EventCannotBeConvertedToJava, new _g383("This event cannot be converted to Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToShadows, new _g383("There is no Java equivalent to C#'s shadowing via the 'new' keyword:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.NoGoto, new _g383("There is no 'goto' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.SwitchExpressionNotConverted, new _g383("The following 'switch expression' cannot be converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.StaticLambda, new _g383("Java does not have static lambdas:", CommentKind.Note, true));
		messages.Add(ConversionIssue.PrivateProtectedAccess, new _g383("Java has no equivalent to C# 'private protected' access:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.TupleVariable, new _g383("Tuple variables are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TupleField, new _g383("Tuple fields are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TupleParameter, new _g383("Tuple parameters are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, true));
		messages.Add(ConversionIssue.TupleReturningMethod, new _g383("Methods returning tuples are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.GenericCovarianceContravariance, new _g383("Java does not allow specifying covariance or contravariance in a generic type list:", CommentKind.Task, true));
		messages.Add(ConversionIssue.NoEquivalentToAwait, new _g383("There is no equivalent to 'await' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToAsync, new _g383("There is no equivalent in Java to the 'async' keyword:", CommentKind.Task, true));
		messages.Add(ConversionIssue.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new _g383("Multiple uses of increment or decrement operators on properties must be converted manually:", CommentKind.Task, false));
		messages.Add(ConversionIssue.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new _g383("Increment or decrement operators on properties within some control statements must be converted manually:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CatchFilter, new _g383("Catch filters are not available in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToReadOnlyStructMembers, new _g383(AppCore.CurrentProductName + " has no equivalent to readonly struct members:", CommentKind.Task, true));
		messages.Add(ConversionIssue.ComparisonInvolvingNullableTypeInstances, new _g383("Comparisons involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		messages.Add(ConversionIssue.ConstructorOutsideOfType, new _g383("The following constructor is declared outside of its associated class:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.ArgListKeyword, new _g383("There is no equivalent to the undocumented C# '__arglist' keyword in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.DynamicKeyword, new _g383("There is no Java equivalent to the C# 'dynamic' keyword:", CommentKind.Task, false));
		// This is reported as a Note, since overloads are generated, whereas most unsupported
		// features below are Tasks.
		messages.Add(ConversionIssue.OverloadedMethodsCreated, new _g383("Java does not support optional parameters. Overloaded method(s) are created above:", CommentKind.Note, true));
		messages.Add(ConversionIssue.NamespaceAliases, new _g383("There is no Java equivalent to C# namespace aliases:", CommentKind.Note, false));
		messages.Add(ConversionIssue.TypeAliases, new _g383("There is no Java equivalent to C# type aliases:", CommentKind.Note, false));
		messages.Add(ConversionIssue.CouldNotResolveNamedParameters, new _g383(AppCore.CurrentProductName + " could not resolve the named parameters in the following line:", CommentKind.Task, true));
		messages.Add(ConversionIssue.NoEquivalentToFixedBlocks, new _g383("There is no direct Java equivalent to 'fixed' blocks:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToExternAlias, new _g383("There is no equivalent to 'extern alias' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.FixedSizeBuffers, new _g383("Fixed-size buffers aren't available in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToSizeOf, new _g383("There is no Java equivalent to 'sizeof':", CommentKind.Task, false));
		messages.Add(ConversionIssue.SwitchConvertedToIfElse, new _g383("The following 'switch' operated on a string member and was converted to Java 'if-else' logic:", CommentKind.Note, false));
		messages.Add(ConversionIssue.EventWireups, new _g383("This event wireup was not converted to Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.StackAlloc, new _g383("There is no equivalent to 'stackalloc' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.YieldKeyword, new _g383("Java does not have an equivalent to the C# 'yield' keyword:", CommentKind.Task, false));
		// The checked and unchecked entries are separate keys with parallel wording.
		messages.Add(ConversionIssue.NoCheckedBlocks, new _g383("There is no equivalent to an 'checked' block in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoUncheckedBlocks, new _g383("There is no equivalent to an 'unchecked' block in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.Copyright_LorriVik_g1486, new _g383("Java has no unsigned types - the C# unsigned types (byte, ushort, uint, ulong) in this code are converted to signed Java types:", CommentKind.Warning, false));
	}
}
