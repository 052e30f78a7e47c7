namespace Options
{
	/// <summary>
	/// The delegate options as the type mapping names them (CSharpToJavaOptions).
	/// </summary>
	public static class Delegates
	{
		public static bool UseMethodReferences => CSharpToJavaOptions.UseMethodReferences;
	}

	/// <summary>
	/// The delegate-creation choice as the Java conversion helpers name it: a method group gives a
	/// method reference rather than a lambda (CSharpToJavaOptions.UseMethodReferences).
	/// </summary>
	public static class Java
	{
		public static bool TargetsJava8 => CSharpToJavaOptions.UseMethodReferences;
	}

	/// <summary>
	/// The indexer options as the type mapping names them (CSharpToJavaOptions).
	/// </summary>
	public static class Indexers
	{
		public static bool ConvertFrameworkIndexers => CSharpToJavaOptions.ConvertFrameworkIndexers;
	}
}
