// Other names the code uses for the issue enum ConversionIssue and for CommentKind.
global using ErrorMessages = ConversionIssue;
global using ConversionErrorMessages = ConversionIssue;
global using WarningKind = ConversionIssue;
global using ConversionMessage = ConversionIssue;
global using ConversionErrorMessage = ConversionIssue;
global using WarningComments = ConversionIssue;
global using Concern = ConversionIssue;
global using MessageText = ConversionIssue;
global using WarningMessages = ConversionIssue;
global using Warning = ConversionIssue;

/// <summary>
/// The message registered for one ConversionIssue: the comment text, the kind of comment it is
/// written as, and the flag given with it. A "..." in the text stands for the detail passed when
/// the issue is recorded, e.g. the constraint name for GenericConstraint.
/// </summary>
public sealed class IssueMessage
{
	public IssueMessage(string text, CommentKind kind, bool flag)
	{
		Text = text;
		Kind = kind;
		Flag = flag;
	}

	public string Text { get; }

	public CommentKind Kind { get; }

	/// <summary>
	/// Third argument of every registration. It is kept with the message; no code reads it to
	/// decide anything.
	/// </summary>
	public bool Flag { get; }
}
