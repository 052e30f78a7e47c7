/// <summary>
/// Line comments: the "//" token, the "///" documentation-comment token, splitting a trailing
/// "//" comment off a code line (string, char and block-comment aware), and commenting a line out.
/// The twin names (Common, CommentHelper, CommentUtility, Comments, CommentTokens) forward
/// here.
/// </summary>
public static class LineComments
{
	/// <summary>
	/// The line-comment token.
	/// </summary>
	public const string LineCommentToken = "//";

	/// <summary>
	/// The token that starts a documentation-comment line.
	/// </summary>
	public const string ClassDocumentationCommentToken = "///";

	/// <summary>
	/// Splits a trailing line comment off a code line. The first "//" that is not inside a
	/// string literal (regular or verbatim), a char literal or a block comment closed on the same
	/// line starts the comment. line keeps the code before it with trailing blanks removed, and
	/// comment gets the text after the "//" unchanged, so that line + " " + "//" + comment
	/// rebuilds the line. Without a comment, line is unchanged and comment is "", e.g.
	/// "int x = 1; // one" gives "int x = 1;" and " one", and "s = \"a//b\";" has no comment.
	/// </summary>
	public static void SplitTrailingComment(ref string line, ref string comment)
	{
		comment = "";
		int i = 0;
		while (i < line.Length)
		{
			char c = line[i];
			if (c == '"' || c == '\'')
			{
				i = CodeText.LiteralEnd(line, i);
			}
			else if (c == '/' && i + 1 < line.Length && line[i + 1] == '/')
			{
				comment = line.Substring(i + 2);
				line = line.Substring(0, i).TrimEnd();
				return;
			}
			else if (c == '/' && i + 1 < line.Length && line[i + 1] == '*')
			{
				int close = line.IndexOf("*/", i + 2, System.StringComparison.Ordinal);
				// A block comment left open runs past the line, so nothing after it is a line
				// comment.
				if (close == -1)
					return;
				i = close + 2;
			}
			else
			{
				i++;
			}
		}
	}

	/// <summary>
	/// Comments text out by putting the line-comment token in front of it, before any
	/// indentation, e.g. "    x = 1;" gives "//    x = 1;".
	/// </summary>
	public static string CommentOut(string text)
	{
		return LineCommentToken + text;
	}
}

/// <summary>
/// Line-comment helpers (EnumeratorHelpers, ExpressionBodiedMembers, HelperClassRegistry):
/// forwards to LineComments.
/// </summary>
public static class Common
{
	public const string SingleLineCommentToken = LineComments.LineCommentToken;
	public const string ClassDocumentationCommentToken = LineComments.ClassDocumentationCommentToken;

	public static void PossiblyRemoveComment(ref string line, out string comment)
	{
		comment = "";
		LineComments.SplitTrailingComment(ref line, ref comment);
	}
}

/// <summary>
/// Line-comment helpers (Functions): forwards to LineComments.
/// </summary>
public static class CommentHelper
{
	public const string LineCommentPrefix = LineComments.LineCommentToken;

	public static string CommentOut(string text) => LineComments.CommentOut(text);
	public static string CommentOutLine(string line) => LineComments.CommentOut(line);

	public static void ExtractTrailingComment(ref string line, out string comment)
	{
		comment = "";
		LineComments.SplitTrailingComment(ref line, ref comment);
	}
}

/// <summary>
/// Line-comment helpers (JavaConversionRules): forwards to LineComments.
/// </summary>
public static class CommentUtility
{
	public const string LineCommentPrefix = LineComments.LineCommentToken;
	public const string LineCommentStart = LineComments.LineCommentToken;

	public static void SplitTrailingComment(ref string line, out string comment)
	{
		comment = "";
		LineComments.SplitTrailingComment(ref line, ref comment);
	}
}

/// <summary>
/// Line-comment helpers (CodeBlocks): forwards to LineComments.
/// </summary>
public static class Comments
{
	public const string LineCommentStart = LineComments.LineCommentToken;

	public static void SplitTrailingComment(ref string line, out string comment)
	{
		comment = "";
		LineComments.SplitTrailingComment(ref line, ref comment);
	}
}

/// <summary>
/// The line-comment token (main pass): forwards to LineComments.
/// </summary>
public static class CommentTokens
{
	public const string LineComment = LineComments.LineCommentToken;
}
