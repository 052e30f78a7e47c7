/// <summary>
/// Three application kinds; Browser, valued zero, is the default for any unset value.
/// </summary>
public enum ApplicationKind
{
	Browser,
	WindowsDesktop,
	WindowsConsole
}
