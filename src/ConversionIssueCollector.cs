using System.Collections.Generic;
using System.Text;

/// <summary>
/// Collects the conversion issues found on the line being converted and writes each one into
/// the output as a comment line ("// TODO:", "// NOTE:" or "// WARNING:" followed by the text
/// registered for it) just before the line itself is written.
/// </summary>
public static class ConversionIssueCollector
{
	// Filled on first use by JavaConversionMessages.AddJavaMessages.
	private static Dictionary<ConversionIssue, IssueMessage> _messages;

	// Issues recorded for the current line and not yet written, each with its detail text.
	private static readonly List<(ConversionIssue Issue, string Detail)> _pending = new List<(ConversionIssue Issue, string Detail)>();

	private static Dictionary<ConversionIssue, IssueMessage> Messages
	{
		get
		{
			if(_messages == null)
			{
				Dictionary<ConversionIssue, IssueMessage> messages = new Dictionary<ConversionIssue, IssueMessage>();
				JavaConversionMessages.AddJavaMessages(messages);
				_messages = messages;
			}
			return _messages;
		}
	}

	/// <summary>
	/// Registers the messages the collector writes itself: the note for a line that failed to
	/// convert, and the one for invalid syntax.
	/// </summary>
	public static void AddCollectorMessages(Dictionary<ConversionIssue, IssueMessage> messages)
	{
		messages.Add(ConversionIssue.LineCouldNotBeConverted, new IssueMessage("The following line could not be converted:", CommentKind.Task, false));
		messages.Add(ConversionIssue.InvalidSyntax, new IssueMessage("The following line has invalid syntax:", CommentKind.Task, false));
	}

	/// <summary>
	/// Records an issue for the current line. The same issue with the same detail is recorded
	/// only once until the line's comments are written.
	/// </summary>
	public static void RecordIssue(ConversionIssue issue, string detail = "")
	{
		if(_pending.Contains((issue, detail)) == false)
		{
			_pending.Add((issue, detail));
		}
	}

	/// <summary>
	/// Writes the comments of all issues recorded since the last write, in the order recorded,
	/// and forgets them.
	/// </summary>
	public static void WritePendingIssues(StringBuilder output)
	{
		foreach((ConversionIssue Issue, string Detail) pending in _pending)
		{
			AppendIssueComment(output, pending.Issue, pending.Detail);
		}
		_pending.Clear();
	}

	/// <summary>
	/// Forgets the issues recorded but not written; called at the start of each line.
	/// </summary>
	public static void ClearPendingIssues()
	{
		_pending.Clear();
	}

	/// <summary>
	/// Appends the comment registered for the issue as a new line, indented like the current line
	/// (_g387.CurrentLine). The prefix follows the message kind; a "..." in the text is replaced by the
	/// detail when one is given.
	/// </summary>
	public static void AppendIssueComment(StringBuilder text, ConversionIssue issue, string detail = "")
	{
		IssueMessage message = Messages[issue];

		string prefix;
		switch(message.Kind)
		{
			case CommentKind.Task:
				prefix = "// TODO: ";
				break;
			case CommentKind.Warning:
				prefix = "// WARNING: ";
				break;
			default:
				prefix = "// NOTE: ";
				break;
		}

		string messageText = message.Text;
		if(detail.Length > 0)
		{
			messageText = messageText.Replace("...", detail);
		}

		string currentLine = _g387.CurrentLine;
		int indentLength = 0;
		while((indentLength < currentLine.Length) && char.IsWhiteSpace(currentLine[indentLength]))
		{
			indentLength++;
		}

		if(text.Length > 0)
		{
			text.Append("\r\n");
		}
		text.Append(currentLine.Substring(0, indentLength) + prefix + messageText);
	}

	/// <summary>
	/// Used when converting the current final-pass line threw: writes the "could not be
	/// converted" comment followed by the line as it came into the final pass (_g387.CurrentRawLine).
	/// </summary>
	public static void WriteUnconvertedLine(StringBuilder output)
	{
		AppendIssueComment(output, ConversionIssue.LineCouldNotBeConverted);
		output.Append("\r\n" + _g387.CurrentRawLine);
	}
}
