/// <summary>
/// Code languages; VBCode, valued zero, is the default for any unset value.
/// </summary>
public enum CodeLanguage
{
	VBCode, CPlusCode, JavaCode, CSharpCode, PythonCode, FooCode
}
