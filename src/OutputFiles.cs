/// <summary>
/// Writes the converted files, creating their folders as needed.
/// </summary>
internal static class OutputFileWriter {
    /// <summary>
    /// GetFullPath runs first so that a bare name such as "A.java" still yields a directory.
    /// Otherwise GetDirectoryName would return an empty string, and CreateDirectory rejects an
    /// empty string. CreateDirectory does nothing when the folder already exists.
    /// </summary>
    public static void WriteFile(string path, string text, System.Text.Encoding encoding) {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
        System.IO.File.WriteAllText(path, text, encoding);
    }
    /// <summary>
    /// AppendAllText creates the file when it is missing, so this also serves as a first write. The
    /// folder step matches WriteFile.
    /// </summary>
    public static void AppendFile(string path, string text, System.Text.Encoding encoding) {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
        System.IO.File.AppendAllText(path, text, encoding);
    }
}
