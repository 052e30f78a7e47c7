enum NameConflictKind
{
	/// <summary>
	/// Name conflict kinds; None, valued zero, is the default no-conflict case.
	/// </summary>
	None, MethodSameNameAsChangedMethodName
}
