/*
 * Keeps one registry entry per Java helper class, plus one for interfaces, that converted code may
 * depend on, each with a used flag. Conversion code marks entries through SetWasUsed. The output
 * step then either appends the text of every used entry to one string with
 * AppendUsedHelperClasses, which also clears the flags, or lists them as separate files through
 * InterfacesAndHelperClasses, which leaves the flags set. The Interfaces entry has no text of its
 * own; its content comes from InterfaceManager at output time, one piece per interface.
 */
using System.Collections.Generic;

namespace CSharpToJavaLogic;

public static class HelperClassRegistry
{
	/// <summary>
	/// Filled only by the static constructor, so each key maps to one shared HelperClass whose flag
	/// and HelperCode are changed in place.
	/// </summary>
	private static readonly Dictionary<EnumHelperClass, HelperClass> _helperClasses;

	static HelperClassRegistry()
	{
		_helperClasses = [];
		PopulateHelperClasses();
	}

	/// <summary>
	/// Registers each helper with its class name, a file name made of that name plus the Java
	/// extension, and its source text. TryAdd keeps the first entry if a key repeated.
	/// EnumHelperClass.None gets no entry, so the lookups below treat it as unknown.
	/// </summary>
	private static void PopulateHelperClasses()
	{
		_helperClasses.Clear();
		_helperClasses.TryAdd(EnumHelperClass.BooleanLists, new HelperClass(DotNetToJavaHelperClasses.BooleanListsClassName, DotNetToJavaHelperClasses.BooleanListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.BooleanListsText));
		_helperClasses.TryAdd(EnumHelperClass.ByteLists, new HelperClass(DotNetToJavaHelperClasses.ByteListsClassName, DotNetToJavaHelperClasses.ByteListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.ByteListsText));
		_helperClasses.TryAdd(EnumHelperClass.CharacterLists, new HelperClass(DotNetToJavaHelperClasses.CharacterListsClassName, DotNetToJavaHelperClasses.CharacterListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.CharacterListsText));
		_helperClasses.TryAdd(EnumHelperClass.DateHelper, new HelperClass(DotNetToJavaHelperClasses.DateHelperClassName, DotNetToJavaHelperClasses.DateHelperClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.DateHelperText));
		_helperClasses.TryAdd(EnumHelperClass.DoubleLists, new HelperClass(DotNetToJavaHelperClasses.DoubleListsClassName, DotNetToJavaHelperClasses.DoubleListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.DoubleListsText));
		_helperClasses.TryAdd(EnumHelperClass.EnumHelper, new HelperClass(DotNetToJavaHelperClasses.EnumHelperClassName, DotNetToJavaHelperClasses.EnumHelperClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.EnumHelperText));
		_helperClasses.TryAdd(EnumHelperClass.EventSimulation, new HelperClass(HelperClasses.EventSimulationClassName, HelperClasses.EventSimulationClassName + FileNameHelper.JavaExtension, HelperClasses.EventSimulationText));
		_helperClasses.TryAdd(EnumHelperClass.FloatingPointToIntegerHelper, new HelperClass(DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassName, DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.FloatingPointToIntegerHelperClassText));
		_helperClasses.TryAdd(EnumHelperClass.FloatLists, new HelperClass(DotNetToJavaHelperClasses.FloatListsClassName, DotNetToJavaHelperClasses.FloatListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.FloatListsText));
		_helperClasses.TryAdd(EnumHelperClass.Interfaces, new HelperClass("", "", ""));
		_helperClasses.TryAdd(EnumHelperClass.IntegerLists, new HelperClass(DotNetToJavaHelperClasses.IntegerListsClassName, DotNetToJavaHelperClasses.IntegerListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.IntegerListsText));
		_helperClasses.TryAdd(EnumHelperClass.ListHelper, new HelperClass(DotNetToJavaHelperClasses.ListHelperClassName, DotNetToJavaHelperClasses.ListHelperClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.ListHelperText));
		_helperClasses.TryAdd(EnumHelperClass.LongLists, new HelperClass(DotNetToJavaHelperClasses.LongListsClassName, DotNetToJavaHelperClasses.LongListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.LongListsText));
		_helperClasses.TryAdd(EnumHelperClass.OutObject, new HelperClass(HelperClasses.OutObjectClassName, HelperClasses.OutObjectClassName + FileNameHelper.JavaExtension, HelperClasses.OutObjectText));
		_helperClasses.TryAdd(EnumHelperClass.RefObject, new HelperClass(DotNetToJavaHelperClasses.RefObjectClassName, DotNetToJavaHelperClasses.RefObjectClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.RefObjectText));
		_helperClasses.TryAdd(EnumHelperClass.ShortLists, new HelperClass(DotNetToJavaHelperClasses.ShortListsClassName, DotNetToJavaHelperClasses.ShortListsClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.ShortListsText));
		_helperClasses.TryAdd(EnumHelperClass.StringHelper, new HelperClass(DotNetToJavaHelperClasses.StringHelperClassName, DotNetToJavaHelperClasses.StringHelperClassName + FileNameHelper.JavaExtension, DotNetToJavaHelperClasses.StringHelperText));
		_helperClasses.TryAdd(EnumHelperClass.SystemEventArgs, new HelperClass(HelperClasses.EventArgsClassName, HelperClasses.EventArgsClassName + FileNameHelper.JavaExtension, HelperClasses.EventArgsText));
		_helperClasses.TryAdd(EnumHelperClass.SystemEventHandler, new HelperClass(HelperClasses.EventHandlerClassName, HelperClasses.EventHandlerClassName + FileNameHelper.JavaExtension, HelperClasses.EventHandlerText));
		_helperClasses.TryAdd(EnumHelperClass.TryParseHelper, new HelperClass(HelperClasses.TryParseHelperClassName, HelperClasses.TryParseHelperClassName + FileNameHelper.JavaExtension, HelperClasses.TryParseHelperText));
	}

	/// <summary>
	/// Keys without an entry, such as None from GetHelperClassNameForPrimitiveType, are ignored
	/// rather than throwing.
	/// </summary>
	internal static void SetWasUsed(EnumHelperClass helperClass)
	{
		if (_helperClasses.ContainsKey(helperClass))
		{
			_helperClasses[helperClass].SetWasUsed();
		}
	}

	/// <summary>
	/// Unregistered keys report false.
	/// </summary>
	internal static bool WasUsed(EnumHelperClass helperClass)
	{
		return _helperClasses.ContainsKey(helperClass) && _helperClasses[helperClass].WasUsed;
	}

	/// <summary>
	/// Clears every flag without touching HelperCode; InterfacesAndHelperClasses does not clear
	/// them itself.
	/// </summary>
	public static void ResetWasUsedFlags()
	{
		foreach (EnumHelperClass key in _helperClasses.Keys)
		{
			_helperClasses[key].WasUsed = false;
		}
	}

	/// <summary>
	/// For each used entry, HelperCode is rebuilt as a blank line, a "Helper class added by"
	/// comment, another blank line and the class text. It is appended to sb and the flag is
	/// cleared, so a second call with no new SetWasUsed appends nothing. The Interfaces entry
	/// repeats the header for each interface text and adds nothing if there are none.
	/// </summary>
	public static void AppendUsedHelperClasses(ref string sb)
	{
		foreach (EnumHelperClass key in _helperClasses.Keys)
		{
			if (_helperClasses[key].WasUsed)
			{
				// HelperCode is emptied first so text from an earlier call is not appended twice.
				_helperClasses[key].HelperCode = "";
				if (key == EnumHelperClass.Interfaces)
				{
					foreach (string interfaceContents in InterfaceManager.InterfaceContentsCollection)
					{
						_helperClasses[key].HelperCode += "\r\n\r\n" + Common.SingleLineCommentToken + " Helper class added by " + AppCore.CurrentProductName + ":";
						_helperClasses[key].HelperCode += "\r\n\r\n" + interfaceContents;
					}
				}
				else
				{
					_helperClasses[key].HelperCode += "\r\n\r\n" + Common.SingleLineCommentToken + " Helper class added by " + AppCore.CurrentProductName + ":";
					_helperClasses[key].HelperCode += "\r\n\r\n" + _helperClasses[key].HelpClassText;
				}

				sb += _helperClasses[key].HelperCode;
				_helperClasses[key].WasUsed = false;
			}
		}

	}

	/// <summary>
	/// Builds one HelperClass per output file. An interface text gets a new entry named by the name
	/// after " interface ", e.g. public interface IFoo { gives IFoo with file IFoo plus the Java
	/// extension. A text containing class EventArgs gets the name EventArgs, and any other text is
	/// dropped. Other used entries are returned as the registry's own instances, with HelperCode
	/// set to their text ending in CRLF.
	/// </summary>
	public static List<HelperClass> InterfacesAndHelperClasses
	{
		get
		{
			List<HelperClass> helperClasses = [];
			foreach (EnumHelperClass key in _helperClasses.Keys)
			{
				if (_helperClasses[key].WasUsed)
				{
					if (key == EnumHelperClass.Interfaces)
					{
						foreach (string interfaceContents in InterfaceManager.InterfaceContentsCollection)
						{
							int interfaceIdx = TextHelper.IndexOf(interfaceContents, " interface ");
							if (interfaceIdx > -1)
							{
								string foundInterfaceFullName = NameHelper.ExtractQualifiedName(interfaceContents, interfaceIdx + " interface ".Length);
								if (foundInterfaceFullName.Length > 0)
								{
									HelperClass helperClass = new(foundInterfaceFullName, foundInterfaceFullName + FileNameHelper.JavaExtension, "");
									helperClass.HelperCode = interfaceContents;
									helperClasses.Add(helperClass);
								}
							}
							else if (TextHelper.IndexOf(interfaceContents, "class EventArgs") > -1)
							{
								HelperClass helperClass = new("EventArgs", "EventArgs" + FileNameHelper.JavaExtension, "");
								helperClass.HelperCode = interfaceContents;
								helperClasses.Add(helperClass);
							}
						}
					}
					else
					{
						_helperClasses[key].HelperCode = _helperClasses[key].HelpClassText;
						if (!TextHelper.EndsWith(_helperClasses[key].HelperCode, "\r\n"))
						{
							_helperClasses[key].HelperCode += "\r\n";
						}

						helperClasses.Add(_helperClasses[key]);
					}
				}
			}

			return helperClasses;
		}
	}

	internal static bool HelperClassWasUsed
	{
		get
		{
			foreach (EnumHelperClass key in _helperClasses.Keys)
			{
				if (_helperClasses[key].WasUsed)
				{
					return true;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Maps a C# element type name to the package-qualified list helper name and its key, with
	/// signed and unsigned pairs sharing one helper. The match is exact and case-sensitive; any
	/// unlisted name returns an empty string with EnumHelperClass.None, which SetWasUsed ignores.
	/// </summary>
	internal static string GetHelperClassNameForPrimitiveType(string csharpPrimitiveType, out EnumHelperClass helperClass)
	{
		switch (csharpPrimitiveType)
		{
			case "int":
			case "uint":
				helperClass = EnumHelperClass.IntegerLists;
				return DotNetToJavaHelperClasses.IntegerListsClassNamePackageQualified;
			case "short":
			case "ushort":
				helperClass = EnumHelperClass.ShortLists;
				return DotNetToJavaHelperClasses.ShortListsClassNamePackageQualified;
			case "long":
			case "ulong":
				helperClass = EnumHelperClass.LongLists;
				return DotNetToJavaHelperClasses.LongListsClassNamePackageQualified;
			case "byte":
			case "sbyte":
				helperClass = EnumHelperClass.ByteLists;
				return DotNetToJavaHelperClasses.ByteListsClassNamePackageQualified;
			case "float":
				helperClass = EnumHelperClass.FloatLists;
				return DotNetToJavaHelperClasses.FloatListsClassNamePackageQualified;
			case "double":
				helperClass = EnumHelperClass.DoubleLists;
				return DotNetToJavaHelperClasses.DoubleListsClassNamePackageQualified;
			case "boolean":
				helperClass = EnumHelperClass.BooleanLists;
				return DotNetToJavaHelperClasses.BooleanListsClassNamePackageQualified;
			case "char":
				helperClass = EnumHelperClass.CharacterLists;
				return DotNetToJavaHelperClasses.CharacterListsClassNamePackageQualified;
			default:
				helperClass = EnumHelperClass.None;
				return "";
		}
	}

	/// <summary>
	/// One helper's file name and source text plus mutable output state: WasUsed, set through
	/// SetWasUsed or by the registry, and HelperCode, which the registry rebuilds each time output
	/// is produced.
	/// </summary>
	public sealed class HelperClass
	{
		private readonly string _className;
		public bool WasUsed;

		public HelperClass(string className, string helperClassExternalFilename, string javaHelperClassText)
		{
			_className = className;
			ExternalFileName = helperClassExternalFilename;
			HelpClassText = javaHelperClassText;
		}

		public string ExternalFileName { get; }
		public string HelpClassText { get; }
		public string HelperCode = "";

		public void SetWasUsed()
		{
			WasUsed = true;
		}
	}
}
