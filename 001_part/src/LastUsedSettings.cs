/// <summary>
/// Persists last-used folders and history sort preferences under fixed keys. Renaming a key loses
/// the value already stored.
/// </summary>
internal static class LastUsedSettings {
    private const string SaveSnippetDirKey = "last_save_snippet_dir";
    private const string InsertFileDirKey = "last_insert_file_dir";
    private const string OptionsFolderKey = "last_options_folder";
    private const string SourceFolderKey = "last_source_folder";
    private const string TargetFolderKey = "last_target_folder";
    private const string SourceProjectFolderKey = "last_source_project_folder";
    private const string HistorySortColumnKey = "preferred_history_sort_column";
    private const string HistorySortDescendingKey = "prefer_history_sort_descending";
    /// <summary>
    /// Folder settings read as an empty string when nothing is stored.
    /// </summary>
    public static string LastSaveSnippetDir {
        get {
            return _g3059._g2100(SaveSnippetDirKey, "");
        }
        set {
            _g3059._g2104(SaveSnippetDirKey, value);
        }
    }
    public static string LastInsertFileDir {
        get {
            return _g3059._g2100(InsertFileDirKey, "");
        }
        set {
            _g3059._g2104(InsertFileDirKey, value);
        }
    }
    public static string LastOptionsFolder {
        get {
            return _g3059._g2100(OptionsFolderKey, "");
        }
        set {
            _g3059._g2104(OptionsFolderKey, value);
        }
    }
    public static string LastSourceFolder {
        get {
            return _g3059._g2100(SourceFolderKey, "");
        }
        set {
            _g3059._g2104(SourceFolderKey, value);
        }
    }
    public static string LastTargetFolder {
        get {
            return _g3059._g2100(TargetFolderKey, "");
        }
        set {
            _g3059._g2104(TargetFolderKey, value);
        }
    }
    public static string LastSourceProjectFolder {
        get {
            return _g3059._g2100(SourceProjectFolderKey, "");
        }
        set {
            _g3059._g2104(SourceProjectFolderKey, value);
        }
    }
    /// <summary>
    /// Defaults to column 0 and ascending order when nothing is stored.
    /// </summary>
    public static int PreferredHistorySortColumn {
        get {
            return _g3059._g2102(HistorySortColumnKey, 0);
        }
        set {
            _g3059.Copyright_LorriVik_g2106(HistorySortColumnKey, value);
        }
    }
    public static bool PreferHistorySortDescending {
        get {
            return _g3059.Copyright_LorriVik_g2101(HistorySortDescendingKey, false);
        }
        set {
            _g3059._g2105(HistorySortDescendingKey, value);
        }
    }
}
