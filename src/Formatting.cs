// The indentation of the generated Java lines. No option sets it: one step is four spaces, the
// step the main pass itself assumes when it moves property comments left (CodeBlocks).

/// <summary>
/// Holds the one indentation step put in front of generated lines, after the leading whitespace
/// of the line they belong to.
/// </summary>
static class Formatting
{
	public static readonly string Indent = "    ";

	public static string IndentUnit => Indent;
}

/// <summary>
/// Indentation step of the final pass (interface dispatch methods).
/// </summary>
static class FinalPassIndentation
{
	public static string Step => Formatting.Indent;
}

/// <summary>
/// Main-pass helper; IndentUnit is the indentation step (EnumeratorHelpers, ExpressionBodiedMembers).
/// </summary>
static partial class CommentAndRegionTrackers
{
	public static string IndentUnit => Formatting.Indent;
}

/// <summary>
/// Indentation step of the default-parameter overloads and property accessors (CodeBlocks).
/// </summary>
static partial class CodeFormatter
{
	public static string Indent => Formatting.Indent;
}

/// <summary>
/// Indentation step of the event-raising lines (SymbolTable).
/// </summary>
static class Indentation
{
	public static string Unit => Formatting.Indent;
}

/// <summary>
/// Main-pass string helper; Indent is the base indentation of the line being converted.
/// </summary>
static partial class StringUtils
{
	/// <summary>
	/// The leading whitespace of the main-pass line being converted: the main-pass line loop sets
	/// it before converting a line. Lines inserted into the body of that line's block are written
	/// as Indent + one indentation step (EnumeratorHelpers: "current = e.next();").
	/// </summary>
	public static string Indent { get; set; } = "";
}
