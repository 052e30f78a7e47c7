using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Keeps the settings in a plain text file, one "key=value" line each. The file is
/// CSharpToJava/settings.txt in the user's configuration folder, unless the environment
/// variable CSHARPTOJAVA_SETTINGS names another file.
/// </summary>
public static class OptionStore
{
	public const string SettingsFileVariable = "CSHARPTOJAVA_SETTINGS";

	private static string _loadedPath;
	private static readonly Dictionary<string, string> _values = new Dictionary<string, string>();

	public static string SettingsFilePath
	{
		get
		{
			string path = Environment.GetEnvironmentVariable(SettingsFileVariable);
			if (string.IsNullOrEmpty(path))
			{
				path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CSharpToJava", "settings.txt");
			}
			return path;
		}
	}

	private static Dictionary<string, string> Values
	{
		get
		{
			string path = SettingsFilePath;
			if (path != _loadedPath)
			{
				_values.Clear();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int equals = line.IndexOf('=');
						if (equals > 0)
						{
							_values[line.Substring(0, equals)] = line.Substring(equals + 1);
						}
					}
				}
				_loadedPath = path;
			}
			return _values;
		}
	}

	private static void Save()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> entry in Values)
		{
			lines.Add(entry.Key + "=" + entry.Value);
		}
		string folder = Path.GetDirectoryName(Path.GetFullPath(_loadedPath));
		Directory.CreateDirectory(folder);
		File.WriteAllLines(_loadedPath, lines);
	}

	public static string GetString(string key, string defaultValue)
	{
		return Values.TryGetValue(key, out string value) ? value : defaultValue;
	}

	public static void SetString(string key, string value)
	{
		Values[key] = value ?? "";
		Save();
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return bool.TryParse(GetString(key, ""), out bool value) ? value : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key, int defaultValue)
	{
		return int.TryParse(GetString(key, ""), out int value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	/// <summary>
	/// Reads the stored text and maps it through the table; text the table does not hold gives
	/// the value of the default text.
	/// </summary>
	public static T GetEnum<T>(string key, string defaultText, IReadOnlyDictionary<string, T> values)
	{
		return values.TryGetValue(GetString(key, defaultText), out T value) ? value : values[defaultText];
	}

	public static void SetEnum<T>(string key, T value) where T : Enum
	{
		SetString(key, value.ToString());
	}

	public static void Remove(string key)
	{
		if (Values.Remove(key))
		{
			Save();
		}
	}
}
