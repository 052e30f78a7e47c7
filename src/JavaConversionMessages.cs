/*
 * Builds the lookup table from each ConversionIssue to the IssueMessage that a Java conversion
 * reports for it. The table is filled in two stages: four calls first add the entries owned by
 * other groups, and the method then adds its own entries one by one. Each IssueMessage takes the
 * message text, a CommentKind of Task, Note or Warning, and a boolean whose meaning lies in
 * IssueMessage, not here.
 */
using System.Collections.Generic;

internal static class JavaConversionMessages
{
	/// <summary>
	/// Fills the message table with every warning, note and task the Java conversion can report.
	/// Dictionary.Add throws on a duplicate key, so each ConversionIssue value must be registered exactly
	/// once across this method and the four registration calls that run before it.
	/// </summary>
	public static void AddJavaMessages(Dictionary<ConversionIssue, IssueMessage> messages)
	{
		// The collector's entries go in first and the three calls after it follow. Because Add
		// throws on a repeated key, the second registration of any value fails, so moving an entry
		// from one group to another means removing it from the old group in the same change.
		ConversionIssueCollector.AddCollectorMessages(messages);
		SyntaxMessages.Copyright_LorriVik_g1016(messages);
		Copyright_LorriVik_g1541.Copyright_LorriVik_g1016(messages);
		LibraryMemberMessages.Copyright_LorriVik_g1016(messages);

		// Texts that mention AppCore.CurrentProductName are concatenated here, so they hold the
		// name as it was when this method ran. Changing the name afterwards leaves the built
		// messages unchanged unless the table is filled again.
		messages.Add(ConversionIssue.PartialEvents, new IssueMessage("Partial events are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, true));
		// Entries do not share one boolean value: partial events above pass true while this one
		// passes false, so check how IssueMessage uses the flag before copying an entry as a
		// template.
		messages.Add(ConversionIssue.UnresolvedKeywordInLambda, new IssueMessage("The following lambda contained an unresolved '...' keyword - these are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.GenericConstraint, new IssueMessage("The C# '...' constraint has no equivalent in Java:", CommentKind.Task, true));
		// The 'out' and 'ref' entries are worded in parallel and name the 'OutObject' and
		// 'RefObject' helper classes in their text, so a rename of either helper must be repeated
		// in these strings.
		messages.Add(ConversionIssue.UnresolvedOutKeyword, new IssueMessage("The following method call contained an unresolved 'out' keyword - these cannot be converted using the 'OutObject' helper class unless the method is within the code being modified:", CommentKind.Task, false));
		messages.Add(ConversionIssue.UnresolvedRefKeyword, new IssueMessage("The following method call contained an unresolved 'ref' keyword - these cannot be converted using the 'RefObject' helper class unless the method is within the code being modified:", CommentKind.Task, false));
		messages.Add(ConversionIssue.DelegateDefaultParameterValue, new IssueMessage("Java does not allow delegate parameter default values:", CommentKind.Task, true));
		messages.Add(ConversionIssue.LambdaDefaultParameterValue, new IssueMessage("Java does not allow lambda parameter default values:", CommentKind.Task, true));
		messages.Add(ConversionIssue.MethodNameConflictsWithOtherMethodName, new IssueMessage("Method name conflicts with another method's changed name:", CommentKind.Note, false));
		// This is the only text in this method that ends in a period; every other one ends in a
		// colon.
		messages.Add(ConversionIssue.CallsToPostIncrementAndPostIncrementInControlStatements, new IssueMessage("Calls to post-increment and post-decrement operators in control statements must be converted manually.", CommentKind.Task, false));
		messages.Add(ConversionIssue.EventCannotBeConvertedToJava, new IssueMessage("This event cannot be converted to Java:", CommentKind.Task, false));
		// Warning is used for only four entries here: shadowing via 'new', 'private protected',
		// constructors outside their type, and unsigned types. Every other entry here is a Task or
		// a Note.
		messages.Add(ConversionIssue.NoEquivalentToShadows, new IssueMessage("There is no Java equivalent to C#'s shadowing via the 'new' keyword:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.NoGoto, new IssueMessage("There is no 'goto' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.SwitchExpressionNotConverted, new IssueMessage("The following 'switch expression' cannot be converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.StaticLambda, new IssueMessage("Java does not have static lambdas:", CommentKind.Note, true));
		messages.Add(ConversionIssue.PrivateProtectedAccess, new IssueMessage("Java has no equivalent to C# 'private protected' access:", CommentKind.Warning, true));
		// The four tuple entries cover variables, fields, parameters and tuple-returning methods
		// separately, and only the parameter entry passes true as its boolean.
		messages.Add(ConversionIssue.TupleVariable, new IssueMessage("Tuple variables are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TupleField, new IssueMessage("Tuple fields are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.TupleParameter, new IssueMessage("Tuple parameters are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, true));
		messages.Add(ConversionIssue.TupleReturningMethod, new IssueMessage("Methods returning tuples are not converted by " + AppCore.CurrentProductName + ":", CommentKind.Task, false));
		messages.Add(ConversionIssue.GenericCovarianceContravariance, new IssueMessage("Java does not allow specifying covariance or contravariance in a generic type list:", CommentKind.Task, true));
		messages.Add(ConversionIssue.NoEquivalentToAwait, new IssueMessage("There is no equivalent to 'await' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToAsync, new IssueMessage("There is no equivalent in Java to the 'async' keyword:", CommentKind.Task, true));
		messages.Add(ConversionIssue.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new IssueMessage("Multiple uses of increment or decrement operators on properties must be converted manually:", CommentKind.Task, false));
		messages.Add(ConversionIssue.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new IssueMessage("Increment or decrement operators on properties within some control statements must be converted manually:", CommentKind.Task, false));
		messages.Add(ConversionIssue.CatchFilter, new IssueMessage("Catch filters are not available in Java:", CommentKind.Task, false));
		// Here the product name begins the text rather than following 'by', as it also does for
		// unresolved named parameters further down.
		messages.Add(ConversionIssue.NoEquivalentToReadOnlyStructMembers, new IssueMessage(AppCore.CurrentProductName + " has no equivalent to readonly struct members:", CommentKind.Task, true));
		messages.Add(ConversionIssue.ComparisonInvolvingNullableTypeInstances, new IssueMessage("Comparisons involving nullable type instances are not converted to null-value logic:", CommentKind.Task, false));
		messages.Add(ConversionIssue.ConstructorOutsideOfType, new IssueMessage("The following constructor is declared outside of its associated class:", CommentKind.Warning, true));
		messages.Add(ConversionIssue.ArgListKeyword, new IssueMessage("There is no equivalent to the undocumented C# '__arglist' keyword in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.DynamicKeyword, new IssueMessage("There is no Java equivalent to the C# 'dynamic' keyword:", CommentKind.Task, false));
		// This Note says the overloads were created above, so its wording places the generated
		// methods before the comment that carries it.
		messages.Add(ConversionIssue.OverloadedMethodsCreated, new IssueMessage("Java does not support optional parameters. Overloaded method(s) are created above:", CommentKind.Note, true));
		messages.Add(ConversionIssue.NamespaceAliases, new IssueMessage("There is no Java equivalent to C# namespace aliases:", CommentKind.Note, false));
		messages.Add(ConversionIssue.TypeAliases, new IssueMessage("There is no Java equivalent to C# type aliases:", CommentKind.Note, false));
		messages.Add(ConversionIssue.CouldNotResolveNamedParameters, new IssueMessage(AppCore.CurrentProductName + " could not resolve the named parameters in the following line:", CommentKind.Task, true));
		messages.Add(ConversionIssue.NoEquivalentToFixedBlocks, new IssueMessage("There is no direct Java equivalent to 'fixed' blocks:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToExternAlias, new IssueMessage("There is no equivalent to 'extern alias' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.FixedSizeBuffers, new IssueMessage("Fixed-size buffers aren't available in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoEquivalentToSizeOf, new IssueMessage("There is no Java equivalent to 'sizeof':", CommentKind.Task, false));
		// This is a Note rather than a Task, because the text reports that a string 'switch' was
		// already converted to 'if-else' logic instead of asking for manual work.
		messages.Add(ConversionIssue.SwitchConvertedToIfElse, new IssueMessage("The following 'switch' operated on a string member and was converted to Java 'if-else' logic:", CommentKind.Note, false));
		messages.Add(ConversionIssue.EventWireups, new IssueMessage("This event wireup was not converted to Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.StackAlloc, new IssueMessage("There is no equivalent to 'stackalloc' in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.YieldKeyword, new IssueMessage("Java does not have an equivalent to the C# 'yield' keyword:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoCheckedBlocks, new IssueMessage("There is no equivalent to an 'checked' block in Java:", CommentKind.Task, false));
		messages.Add(ConversionIssue.NoUncheckedBlocks, new IssueMessage("There is no equivalent to an 'unchecked' block in Java:", CommentKind.Task, false));
		// This is the last entry, and its text lists byte, ushort, uint and ulong as the unsigned
		// C# types that become signed Java types.
		messages.Add(ConversionIssue.Copyright_LorriVik_g1486, new IssueMessage("Java has no unsigned types - the C# unsigned types (byte, ushort, uint, ulong) in this code are converted to signed Java types:", CommentKind.Warning, false));
	}
}
