public enum NamingConvention
{
	/// <summary>
	/// Naming conventions; None comes last, so the default is LowerCamelCase.
	/// </summary>
	LowerCamelCase, UpperCamelCase, SnakeCase, AllCaps, None
}
