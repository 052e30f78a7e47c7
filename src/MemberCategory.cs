enum MemberCategory
{
	/// <summary>
	/// Member categories; None is zero, so an unset value means no category.
	/// </summary>
	None, Fields, Methods, Properties
}
