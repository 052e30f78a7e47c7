/// <summary>
/// How a second scope relates to a first; SameScope is the zero default.
/// </summary>
enum ScopeRelation
{
	SameScope,

	SecondIsOutsideOfFirst,
	SecondIsNestedWithinFirst
}
