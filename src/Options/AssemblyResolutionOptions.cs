/*
 * Exposes one persisted flag whose getter and setter go straight to OptionStore under a fixed key.
 */
namespace Options
{
	public static class AssemblyResolutionOptions
	{
		private const string BypassAssemblyResolutionDialogsKey = "bypass_assembly_resolution_dialogs";
		/// <summary>
		/// Default value: false
		/// </summary>
		public static bool BypassAssemblyResolutionDialogs
		{
			get
			{
				// Returns false when the store holds no value for this key.
				return OptionStore.GetBool(BypassAssemblyResolutionDialogsKey, false);
			}
			set
			{
				OptionStore.SetBool(BypassAssemblyResolutionDialogsKey, value);
			}
		}
	}
}
