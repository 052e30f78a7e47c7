namespace Options
{
	/// <summary>
	/// Layout options of the Java output.
	/// </summary>
	public static class ElvaLin_g1056
	{
		private const string OpeningBraceOnSameLineKey = "opening_brace_on_same_line";
		/// <summary>
		/// If true, an opening brace stands at the end of the line that opens the block.
		/// <para>Default value is false.</para>
		/// </summary>
		public static bool _g1062
		{
			get
			{
				return OptionStore.GetBool(OpeningBraceOnSameLineKey, false);
			}
			set
			{
				OptionStore.SetBool(OpeningBraceOnSameLineKey, value);
			}
		}
	}
}
