// The conversion context is spelled by number in some callers and ConversionScope in the main
// pass (CSharpToJavaLogic.cs); all are this one class. Its block stack holds the existing
// CodeBlock, which Finalize.cs creates as CodeBlock.
global using Copyright_LorriVik_g2601 = ConversionContext;
global using ElvaLin_g2601 = ConversionContext;
global using ConversionScope = ConversionContext;

using System.Collections.Generic;

/// <summary>
/// State of one conversion that the line converters share: the stack of blocks open at the
/// current line (its count is the nesting level at which a new local variable is registered),
/// and how many ref/out temporaries were made per base name, so that a second temporary for
/// "x" is named "tempRef_x2".
/// </summary>
internal sealed class ConversionContext
{
	/// <summary>
	/// The blocks open at the current line, innermost on top.
	/// </summary>
	public Stack<CSharpToJavaLogic.CodeBlock> LevelStarts { get; } = new Stack<CSharpToJavaLogic.CodeBlock>();

	public Stack<CSharpToJavaLogic.CodeBlock> OpenBlocks => LevelStarts;

	/// <summary>
	/// Number of "tempRef_" temporaries made so far, per base name.
	/// </summary>
	public Dictionary<string, int> RefTempNameCounts { get; } = new Dictionary<string, int>();

	/// <summary>
	/// Number of "tempOut_" temporaries made so far, per base name.
	/// </summary>
	public Dictionary<string, int> OutTempNameCounts { get; } = new Dictionary<string, int>();
}
