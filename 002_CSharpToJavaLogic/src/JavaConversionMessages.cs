using System.Collections.Generic;

internal static class JavaConversionMessages
{
	/// <summary>
	/// Fills the message table with every warning, note and task the Java conversion can report.
	/// Dictionary.Add throws on a duplicate key, so each _g382 value must be registered exactly
	/// once across this method and the four registration calls that run before it.
	/// </summary>
	public static void AddJavaMessages(Dictionary<_g382, _g383> messages)
	{
		// These shared registrations run first, so a key they already add cannot be added again
		// below without an exception.
		_g1661._g1669(messages);
		_g1015.Copyright_LorriVik_g1016(messages);
		Copyright_LorriVik_g1541.Copyright_LorriVik_g1016(messages);
		_g1134.Copyright_LorriVik_g1016(messages);

		// Texts built from AppCore.CurrentProductName take the name as it is when this runs, so a
		// later change of product name does not reach messages already registered.
		messages.Add(_g382.PartialEvents, new _g383("Partial events are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, true));
		// The trailing colon in most texts suggests the offending line follows the message. The
		// true/false argument differs between otherwise similar entries, so choose it per message
		// rather than by category.
		messages.Add(_g382.UnresolvedKeywordInLambda, new _g383("The following lambda contained an unresolved '...' keyword - these are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.GenericConstraint, new _g383("The C# '...' constraint has no equivalent in Java:", _g1660.Task, true));
		// The out and ref messages share wording apart from the keyword and helper class name, so
		// edit both together to keep them matching.
		messages.Add(_g382.UnresolvedOutKeyword, new _g383("The following method call contained an unresolved 'out' keyword - these cannot be converted using the 'OutObject' helper class unless the method is within the code being modified:", _g1660.Task, false));
		messages.Add(_g382.UnresolvedRefKeyword, new _g383("The following method call contained an unresolved 'ref' keyword - these cannot be converted using the 'RefObject' helper class unless the method is within the code being modified:", _g1660.Task, false));
		messages.Add(_g382.DelegateDefaultParameterValue, new _g383("Java does not allow delegate parameter default values:", _g1660.Task, true));
		messages.Add(_g382.LambdaDefaultParameterValue, new _g383("Java does not allow lambda parameter default values:", _g1660.Task, true));
		messages.Add(_g382.MethodNameConflictsWithOtherMethodName, new _g383("Method name conflicts with another method's changed name:", _g1660.Note, false));
		// The text ends with a full stop, not a colon, unlike nearly all the others.
		messages.Add(_g382.CallsToPostIncrementAndPostIncrementInControlStatements, new _g383("Calls to post-increment and post-decrement operators in control statements must be converted manually.", _g1660.Task, false));
		messages.Add(_g382.EventCannotBeConvertedToJava, new _g383("This event cannot be converted to Java:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToShadows, new _g383("There is no Java equivalent to C#'s shadowing via the 'new' keyword:", _g1660.Warning, true));
		messages.Add(_g382.NoGoto, new _g383("There is no 'goto' in Java:", _g1660.Task, false));
		messages.Add(_g382.SwitchExpressionNotConverted, new _g383("The following 'switch expression' cannot be converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.StaticLambda, new _g383("Java does not have static lambdas:", _g1660.Note, true));
		messages.Add(_g382.PrivateProtectedAccess, new _g383("Java has no equivalent to C# 'private protected' access:", _g1660.Warning, true));
		messages.Add(_g382.TupleVariable, new _g383("Tuple variables are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.TupleField, new _g383("Tuple fields are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.TupleParameter, new _g383("Tuple parameters are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, true));
		messages.Add(_g382.TupleReturningMethod, new _g383("Methods returning tuples are not converted by " + AppCore.CurrentProductName + ":", _g1660.Task, false));
		messages.Add(_g382.GenericCovarianceContravariance, new _g383("Java does not allow specifying covariance or contravariance in a generic type list:", _g1660.Task, true));
		messages.Add(_g382.NoEquivalentToAwait, new _g383("There is no equivalent to 'await' in Java:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToAsync, new _g383("There is no equivalent in Java to the 'async' keyword:", _g1660.Task, true));
		messages.Add(_g382.MultipleUsesOfIncrementOrDecrementOperatorsOnProperties, new _g383("Multiple uses of increment or decrement operators on properties must be converted manually:", _g1660.Task, false));
		messages.Add(_g382.IncrementOrDecrementOperatorsOnPropertiesWithinControlStatements, new _g383("Increment or decrement operators on properties within some control statements must be converted manually:", _g1660.Task, false));
		messages.Add(_g382.CatchFilter, new _g383("Catch filters are not available in Java:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToReadOnlyStructMembers, new _g383(AppCore.CurrentProductName + " has no equivalent to readonly struct members:", _g1660.Task, true));
		messages.Add(_g382.ComparisonInvolvingNullableTypeInstances, new _g383("Comparisons involving nullable type instances are not converted to null-value logic:", _g1660.Task, false));
		messages.Add(_g382.ConstructorOutsideOfType, new _g383("The following constructor is declared outside of its associated class:", _g1660.Warning, true));
		messages.Add(_g382.ArgListKeyword, new _g383("There is no equivalent to the undocumented C# '__arglist' keyword in Java:", _g1660.Task, false));
		messages.Add(_g382.DynamicKeyword, new _g383("There is no Java equivalent to the C# 'dynamic' keyword:", _g1660.Task, false));
		// This is reported as a Note, since overloads are generated, whereas most unsupported
		// features below are Tasks.
		messages.Add(_g382.OverloadedMethodsCreated, new _g383("Java does not support optional parameters. Overloaded method(s) are created above:", _g1660.Note, true));
		messages.Add(_g382.NamespaceAliases, new _g383("There is no Java equivalent to C# namespace aliases:", _g1660.Note, false));
		messages.Add(_g382.TypeAliases, new _g383("There is no Java equivalent to C# type aliases:", _g1660.Note, false));
		messages.Add(_g382.CouldNotResolveNamedParameters, new _g383(AppCore.CurrentProductName + " could not resolve the named parameters in the following line:", _g1660.Task, true));
		messages.Add(_g382.NoEquivalentToFixedBlocks, new _g383("There is no direct Java equivalent to 'fixed' blocks:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToExternAlias, new _g383("There is no equivalent to 'extern alias' in Java:", _g1660.Task, false));
		messages.Add(_g382.FixedSizeBuffers, new _g383("Fixed-size buffers aren't available in Java:", _g1660.Task, false));
		messages.Add(_g382.NoEquivalentToSizeOf, new _g383("There is no Java equivalent to 'sizeof':", _g1660.Task, false));
		messages.Add(_g382.SwitchConvertedToIfElse, new _g383("The following 'switch' operated on a string member and was converted to Java 'if-else' logic:", _g1660.Note, false));
		messages.Add(_g382.EventWireups, new _g383("This event wireup was not converted to Java:", _g1660.Task, false));
		messages.Add(_g382.StackAlloc, new _g383("There is no equivalent to 'stackalloc' in Java:", _g1660.Task, false));
		messages.Add(_g382.YieldKeyword, new _g383("Java does not have an equivalent to the C# 'yield' keyword:", _g1660.Task, false));
		// The checked and unchecked entries are separate keys with parallel wording.
		messages.Add(_g382.NoCheckedBlocks, new _g383("There is no equivalent to an 'checked' block in Java:", _g1660.Task, false));
		messages.Add(_g382.NoUncheckedBlocks, new _g383("There is no equivalent to an 'unchecked' block in Java:", _g1660.Task, false));
		messages.Add(_g382.Copyright_LorriVik_g1486, new _g383("Java has no unsigned types - the C# unsigned types (byte, ushort, uint, ulong) in this code are converted to signed Java types:", _g1660.Warning, false));
	}
}
