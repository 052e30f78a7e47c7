/// <summary>
/// State of the conversion in progress, read by the final pass, the file splitter and the
/// messages.
/// </summary>
public static class _g387
{
	/// <summary>The current line after its trailing comment is split off.</summary>
	public static string CurrentLine = "";
	/// <summary>The current raw line of the final pass.</summary>
	public static string CurrentRawLine = "";
	/// <summary>The file being converted, or null.</summary>
	public static string Copyright_LorriVik_g391;
	/// <summary>Free Edition: the line limit and the banner are in force. It is always on.</summary>
	public static bool _g392 { get { return true; } }
	/// <summary>A snippet is converted: no trailing line break and no banner.</summary>
	public static bool ElvaLin_g396;
}
