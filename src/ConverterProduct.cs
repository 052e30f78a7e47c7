public enum ConverterProduct
{
	/// <summary>
	/// Converter products; InstantCSharp is the zero value and the default for any unset field.
	/// </summary>
	InstantCSharp, InstantVB, CPlusToCSharpConverter,
	CPlusToJavaConverter, CPlusToPythonConverter,
	JavaToCSharpConverter, JavaToCPlusConverter, JavaToPythonConverter,
	CSharpToJavaConverter, CSharpToCPlusConverter, CSharpToPythonConverter
}
