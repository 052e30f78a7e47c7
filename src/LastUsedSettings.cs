/// <summary>
/// Persists last-used folders and history sort preferences under fixed keys. Renaming a key loses
/// the value already stored.
/// </summary>
internal static class LastUsedSettings {
    /// <summary>
    /// Each key is the text OptionStore keeps the value under. All eight differ, so no two
    /// properties share a stored value.
    /// </summary>
    private const string SaveSnippetDirKey = "last_save_snippet_dir";
    private const string InsertFileDirKey = "last_insert_file_dir";
    private const string OptionsFolderKey = "last_options_folder";
    private const string SourceFolderKey = "last_source_folder";
    private const string TargetFolderKey = "last_target_folder";
    /// <summary>
    /// Kept apart from SourceFolderKey, so the source project folder and the plain source folder
    /// are remembered separately.
    /// </summary>
    private const string SourceProjectFolderKey = "last_source_project_folder";
    private const string HistorySortColumnKey = "preferred_history_sort_column";
    private const string HistorySortDescendingKey = "prefer_history_sort_descending";
    /// <summary>
    /// Folder settings read as an empty string when nothing is stored.
    /// </summary>
    public static string LastSaveSnippetDir {
        get {
            return OptionStore.GetString(SaveSnippetDirKey, "");
        }
        set {
            // The value is handed to OptionStore as given; nothing here checks, trims or
            // normalises it.
            OptionStore.SetString(SaveSnippetDirKey, value);
        }
    }
    /// <summary>
    /// Same pattern as LastSaveSnippetDir with its own key; the remaining folder properties follow
    /// it too.
    /// </summary>
    public static string LastInsertFileDir {
        get {
            return OptionStore.GetString(InsertFileDirKey, "");
        }
        set {
            OptionStore.SetString(InsertFileDirKey, value);
        }
    }
    public static string LastOptionsFolder {
        get {
            return OptionStore.GetString(OptionsFolderKey, "");
        }
        set {
            OptionStore.SetString(OptionsFolderKey, value);
        }
    }
    public static string LastSourceFolder {
        get {
            return OptionStore.GetString(SourceFolderKey, "");
        }
        set {
            OptionStore.SetString(SourceFolderKey, value);
        }
    }
    public static string LastTargetFolder {
        get {
            return OptionStore.GetString(TargetFolderKey, "");
        }
        set {
            OptionStore.SetString(TargetFolderKey, value);
        }
    }
    public static string LastSourceProjectFolder {
        get {
            return OptionStore.GetString(SourceProjectFolderKey, "");
        }
        set {
            OptionStore.SetString(SourceProjectFolderKey, value);
        }
    }
    /// <summary>
    /// Defaults to column 0 and ascending order when nothing is stored.
    /// </summary>
    public static int PreferredHistorySortColumn {
        get {
            // Any stored int is returned as is; nothing here checks it against the number of
            // columns.
            return OptionStore.GetInt(HistorySortColumnKey, 0);
        }
        set {
            // Any int is accepted and stored without a range check.
            OptionStore.SetInt(HistorySortColumnKey, value);
        }
    }
    public static bool PreferHistorySortDescending {
        get {
            // Read and written through OptionStore's bool accessors, just as the sort column uses
            // the int ones and the folders the string ones.
            return OptionStore.GetBool(HistorySortDescendingKey, false);
        }
        set {
            OptionStore.SetBool(HistorySortDescendingKey, value);
        }
    }
}
