// The attributes of a declaration are the existing AttributeFlags (CSharpToJavaLogic.cs), spelled
// AttributeSet (Functions) and by number (Finalize).
global using AttributeSet = CSharpToJavaLogic.AttributeFlags;

/// <summary>
/// Other names the callers use for members of AttributeFlags (Functions, Finalize, CodeBlocks):
/// each forwards to the AttributeFlags member of the same meaning.
/// </summary>
internal static class AttributeFlagsTwins
{
	extension(CSharpToJavaLogic.AttributeFlags attributes)
	{
		public bool TryConvert(string attribute) => attributes.TryRecognize(attribute);
		public void AddSection(string attribute) => attributes.AddUnconverted(attribute);
		public bool IsDeprecated => attributes.IsObsolete;
		public string ElvaLin_g2546 => attributes.UnconvertedAttributes;
		public bool HasFlagsAttribute => attributes.IsFlags;
	}
}
