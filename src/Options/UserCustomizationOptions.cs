// The flags argument of the name mapping is spelled NameFlags in DefinedTypeDirectives.
global using NameFlags = NameMappingFlags;

using System.Collections.Generic;

/// <summary>
/// Flags of a name mapping request (Options.UserCustomizationOptions.GetMappedName). None: the plain mapping.
/// </summary>
public enum NameMappingFlags
{
	None
}

namespace Options
{
	/// <summary>
	/// The user's own additions to the Java output: the header text put at the top of every
	/// converted file, the Java names of renamed members and types, and text replacements applied
	/// to every output line.
	/// </summary>
	public static class UserCustomizationOptions
	{
		private const string FileHeaderKey = "file_header";

		/// <summary>
		/// The header text of a converted file (after its package line), from the setting
		/// "file_header"; "" when no header is set. A set header is returned with its trailing
		/// whitespace replaced by a line break and a blank line, so the code starts below it.
		/// </summary>
		public static string FileHeader
		{
			get
			{
				string header = OptionStore.GetString(FileHeaderKey, "");
				if (header.Trim().Length == 0)
				{
					return "";
				}
				return header.TrimEnd() + "\r\n\r\n";
			}
		}

		/// <summary>
		/// The Java name of a member or type name: the user's rename when there is one (member
		/// renames first, then type renames); otherwise, with convertCase, the name as a Java data
		/// name ("@native" gives "native_"); otherwise the name itself.
		/// </summary>
		public static string GetMappedName(string name, bool convertCase, NameMappingFlags flags)
		{
			if (JavaNameRules.TryRenameMember(name, true, out string memberName))
			{
				return memberName;
			}
			if (JavaNameRules.TryRenameType(name, out string typeName))
			{
				return typeName;
			}
			return convertCase ? JavaNameRules.ConvertDataName(name) : name;
		}

		/// <summary>
		/// The user's text replacements, applied in the final pass to every output line: each
		/// key is replaced by its value wherever it occurs.
		/// </summary>
		public static Dictionary<string, string> Replacements { get; } = new Dictionary<string, string>();

		/// <summary>
		/// Applies the user's text replacements to one output line of the final pass.
		/// </summary>
		public static void ApplyReplacements(ref string line, List<string> lines, int lineIndex)
		{
			foreach (KeyValuePair<string, string> replacement in Replacements)
			{
				if (replacement.Key.Length > 0)
				{
					line = line.Replace(replacement.Key, replacement.Value, System.StringComparison.Ordinal);
				}
			}
		}
	}

	/// <summary>
	/// The Java name of a type (DefinedTypeDirectives): forwards to UserCustomizationOptions.
	/// </summary>
	public static class TypeNames
	{
		public static string GetMappedName(string name, bool convertCase, NameMappingFlags flags) => UserCustomizationOptions.GetMappedName(name, convertCase, flags);
	}
}
