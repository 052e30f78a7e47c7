/// <summary>
/// Region handling choices; CommentRegion is zero, which matches the option's CommentRegion
/// default.
/// </summary>
public enum RegionConversionOption
{
	CommentRegion, RemoveRegion
}
