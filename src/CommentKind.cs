/// <summary>
/// Comment kinds; Note, valued zero, is the default for any unset value.
/// </summary>
public enum CommentKind
{
	Note, Warning, Task
}
