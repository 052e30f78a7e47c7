/// <summary>
/// Writes converted code out as separate files, one per class, interface or enum block, and gives
/// the folder used for helper classes. SplitIntoFiles walks the lines once: package and import
/// lines build a header, and a type declaration that opens a block is written together with that
/// header, any text gathered since the previous block, and every line up to the block's close. Each
/// file lands in a folder built from the package name or directly in the output folder, with the
/// shared createdFiles list deciding numeric suffixes. Text left over after the last block is
/// appended to the last file written.
/// </summary>
internal static class JavaFileSplitter {
    public static string HelperClassFolder {
        get {
            // With package-based folders, each dotted part becomes a nested folder with a trailing
            // separator, so "a.b" gives "a", separator, "b", separator; otherwise the dotted name
            // is returned unchanged.
            if (Options.SharedConversionOptions.BaseOutputFolderStructureOnPackageStructure) {
                string folder = "";
                string[] parts = AppCore.HelperClassPackageName.Split('.', System.StringSplitOptions.None);
                for (int i = 0; i < parts.Length; i++) {
                    folder = folder + parts[i] + System.IO.Path.DirectorySeparatorChar;
                }
                return folder;
            }
            return AppCore.HelperClassPackageName;
        }
    }
    /// <summary>
    /// Returns false on cancellation, an unmatched block or a failed write, and otherwise whether any type
    /// declaration was seen. Each file path written is appended to createdFiles, which is also used
    /// to avoid name clashes.
    /// </summary>
    public static bool SplitIntoFiles(string code, string outputFolder, string packageRootFolder, System.Collections.Generic.List<string> createdFiles, System.Text.Encoding encoding) {
        // Collects every line that is not a header line or part of a written block; it is emitted
        // just before the next block, or appended to the last file at the end.
        System.Text.StringBuilder pendingText = new System.Text.StringBuilder();
        string trailingComment = "";
        string line = "";
        // Starts at -1 because the loop advances the index before reading a line.
        int lineIndex = -1;
        System.Collections.Generic.List<string> lines = CodeTextSearch.SplitLines(code);
        // Once a block has been written, later import lines are no longer taken as header lines
        // and fall into pendingText, until a new package line resets this flag.
        bool typeWritten = false;
        bool hasPackage = false;
        string packageName = "";
        bool hasImports = false;
        System.Collections.Generic.List<string> headerLines = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> javaImports = new System.Collections.Generic.List<string>();
        bool foundType = false;
        string lastFileName = "";
        while (lineIndex < lines.Count - 1) {
            if (AppCore.IsCancelled) {
                return false;
            }
            lineIndex++;
            line = lines[lineIndex];
            try {
                trailingComment = "";
                // Lines with at most one non-blank character, line comments and lines starting
                // with '#' skip all matching and go straight to pendingText.
                if (line.Trim().Length > 1 && !CodeTextSearch.MatchesAt(line, 0, LineComments.LineCommentToken, true, true) && !CodeTextSearch.MatchesAt(line, 0, '#', true)) {
                    // The trailing comment is split off so that keyword matching sees only code;
                    // it is put back only for lines that end up in pendingText, so header lines
                    // lose it.
                    LineComments.SplitTrailingComment(ref line, ref trailingComment);
                    // Recorded so the catch block below can re-emit the line being handled.
                    _g387.CurrentLine = line;
                    if (CodeTextSearch.MatchesAt(line, 0, "package ", true, true)) {
                        typeWritten = false;
                        headerLines.Clear();
                        hasImports = false;
                        headerLines.Add(line);
                        hasPackage = true;
                        // For "package com.x.y;" the keyword is cut off and the line trimmed, then
                        // the semicolon is removed, giving "com.x.y".
                        packageName = line.TrimStart().Substring("package ".Length).Trim().TrimEnd(';');
                        // Whitespace-only pending text is dropped, so blank lines before a package
                        // or import line are not carried into the next file.
                        if (pendingText.Length > 0 && string.IsNullOrWhiteSpace(pendingText.ToString())) {
                            pendingText = new System.Text.StringBuilder();
                        }
                        continue;
                    }
                    if (!typeWritten && CodeTextSearch.MatchesAt(line, 0, "import ", true, true)) {
                        // Puts one blank line between the package line and the first import.
                        if (hasPackage && !hasImports) {
                            headerLines.Add("");
                        }
                        // Imports from java. are kept in their own list and written after all
                        // other header lines.
                        if (CodeTextSearch.MatchesAt(line, 0, "import java.", true, true)) {
                            javaImports.Add(line);
                        } else {
                            headerLines.Add(line);
                        }
                        hasImports = true;
                        if (pendingText.Length > 0 && string.IsNullOrWhiteSpace(pendingText.ToString())) {
                            pendingText = new System.Text.StringBuilder();
                        }
                        continue;
                    }
                    // A quick substring test; the declaration checks below then need a whole word,
                    // and foundType is set even when no type name is found.
                    if (line.Contains("class ") || line.Contains("interface ") || line.Contains("enum ")) {
                        foundType = true;
                        string typeName;
                        // Class is checked before interface and enum; when none matches, typeName
                        // stays empty and the line falls through to pendingText.
                        if (IsClassDeclaration(line)) {
                            typeName = GetClassName(line);
                        } else if (IsInterfaceDeclaration(line)) {
                            typeName = GetInterfaceName(line);
                        } else if (IsEnumDeclaration(line)) {
                            typeName = GetEnumName(line);
                        } else {
                            typeName = "";
                        }
                        if (typeName.Length > 0) {
                            bool opensBlock = BlockSearch.LineOpensBlock(line, lines, lineIndex);
                            if (!opensBlock && Options.ElvaLin_g1056.OpeningBraceOnSameLine) {
                                // When the block test fails and braces are set to go on the same
                                // line, a '{' as the line's last character also counts.
                                opensBlock = CodeTextSearch.EndsWithAt(line, line.Length - 1, '{', true);
                            }
                            if (opensBlock) {
                                int blockEnd = BlockSearch.IndexOfBlockEnd(lines, lineIndex);
                                // An unmatched block ends the whole split; files written earlier
                                // stay on disk and in createdFiles.
                                if (blockEnd == -1) {
                                    return false;
                                }
                                System.Text.StringBuilder fileText = new System.Text.StringBuilder();
                                foreach (string headerLine in headerLines) {
                                    if (fileText.Length == 0) {
                                        fileText.Append(headerLine);
                                    } else {
                                        fileText.Append("\r\n" + headerLine);
                                    }
                                }
                                foreach (string javaImport in javaImports) {
                                    if (fileText.Length == 0) {
                                        fileText.Append(javaImport);
                                    } else {
                                        fileText.Append("\r\n" + javaImport);
                                    }
                                }
                                // A line break separates the header from the pending text or
                                // block, and is added only when there was a header.
                                if (headerLines.Count > 0 || javaImports.Count > 0) {
                                    fileText.Append("\r\n");
                                }
                                typeWritten = true;
                                if (pendingText.Length > 0) {
                                    if (fileText.Length == 0) {
                                        fileText.Append(pendingText.ToString());
                                    } else {
                                        fileText.Append("\r\n" + pendingText.ToString());
                                    }
                                    pendingText = new System.Text.StringBuilder();
                                }
                                // Block lines are copied from the original list, so their trailing
                                // comments are kept.
                                for (int blockLine = lineIndex; blockLine <= blockEnd; blockLine++) {
                                    string blockText = lines[blockLine];
                                    if (fileText.Length == 0) {
                                        fileText.Append(blockText);
                                    } else {
                                        fileText.Append("\r\n" + blockText);
                                    }
                                }
                                if (!OrdinalText.EndsWithOrdinal(fileText.ToString(), "\r\n")) {
                                    fileText.Append("\r\n");
                                }
                                string basePath;
                                // For package "a.b" and type "Foo" this gives packageRootFolder,
                                // separator, "a", separator, "b", separator, "Foo"; without a
                                // package or the option it is outputFolder, separator, "Foo".
                                if (packageName.Length > 0 && Options.SharedConversionOptions.BaseOutputFolderStructureOnPackageStructure) {
                                    string packageFolder = "";
                                    string[] packageParts = packageName.Split('.', System.StringSplitOptions.None);
                                    for (int i = 0; i < packageParts.Length; i++) {
                                        packageFolder = packageFolder + packageParts[i] + System.IO.Path.DirectorySeparatorChar;
                                    }
                                    basePath = packageRootFolder + System.IO.Path.DirectorySeparatorChar + packageFolder + typeName;
                                } else {
                                    basePath = outputFolder + System.IO.Path.DirectorySeparatorChar + typeName;
                                }
                                string fileName;
                                int suffix = 0;
                                // If "Foo" plus the extension is already listed, "Foo1", then
                                // "Foo2" and so on are tried until a name is free; names are
                                // compared as exact strings.
                                while (true) {
                                    if (AppCore.IsCancelled) {
                                        return false;
                                    }
                                    if (suffix == 0) {
                                        fileName = basePath + TargetLanguage.FileExtension;
                                    } else {
                                        fileName = basePath + suffix.ToString() + TargetLanguage.FileExtension;
                                    }
                                    if (!createdFiles.Contains(fileName)) {
                                        break;
                                    }
                                    suffix++;
                                }
                                lastFileName = fileName;
                                // The name is claimed before writing, so a failed write removes it
                                // again and the method returns false.
                                createdFiles.Add(fileName);
                                try {
                                    OutputFileWriter.WriteFile(lastFileName, fileText.ToString(), encoding);
                                } catch (System.Exception) {
                                    createdFiles.Remove(lastFileName);
                                    return false;
                                }
                                // Resumes after the block's last line, so types nested inside a
                                // written block are never split out on their own.
                                lineIndex = blockEnd;
                                continue;
                            }
                        }
                    }
                }
                if (pendingText.Length == 0) {
                    pendingText.Append(line);
                } else {
                    pendingText.Append("\r\n" + line);
                }
                if (trailingComment.Length > 0) {
                    // The removed comment is put back after one space and the comment token.
                    pendingText.Append(" " + LineComments.LineCommentToken + trailingComment);
                    trailingComment = "";
                }
            } catch {
                // Any exception while handling a line adds an issue comment and the last value
                // recorded in _g387.CurrentLine; an exception thrown before that assignment
                // re-emits the previous line's value.
                ConversionIssueCollector.AppendIssueComment(pendingText, default(ConversionIssue));
                pendingText.Append("\r\n" + _g387.CurrentLine);
            }
        }
        // Leftover text goes to the last written file between line breaks; if no file was written,
        // it is dropped.
        if (pendingText.Length > 0 && lastFileName.Length > 0) {
            string remainder = "\r\n" + pendingText.ToString();
            remainder += "\r\n";
            OutputFileWriter.AppendFile(lastFileName, remainder, encoding);
        }
        return foundType;
    }
    private static bool IsClassDeclaration(string line) {
        int position = CodeTextSearch.IndexOfWholeWord(line, "class ", 0, true);
        if (position > -1) {
            // A "class" keyword whose nearest non-blank character before it is ':' is not taken as
            // a declaration; only its first whole-word match is checked.
            if (position == 0 || CodeTextSearch.PreviousNonWhitespaceChar(line, position - 1) != ':') {
                return true;
            }
        }
        return false;
    }
    private static bool IsInterfaceDeclaration(string line) {
        if (CodeTextSearch.IndexOfWholeWord(line, "interface ", 0, true) > -1) {
            return true;
        }
        return false;
    }
    private static bool IsEnumDeclaration(string line) {
        if (CodeTextSearch.IndexOfWholeWord(line, "enum ", 0, true) > -1) {
            return true;
        }
        return false;
    }
    private static string GetClassName(string line) {
        if (CodeTextSearch.IndexOfWholeWord(line, "class ", 0, true) > -1) {
            // Skips the keyword and one space, so the name is read from the first character after
            // "class ".
            int start = CodeTextSearch.IndexOfWholeWord(line, "class ", 0, true) + "class".Length + 1;
            return IdentifierReader.Copyright_LorriVik_g1396(line, start);
        }
        return "";
    }
    private static string GetInterfaceName(string line) {
        if (CodeTextSearch.IndexOfWholeWord(line, "interface ", 0, true) > -1) {
            int start = CodeTextSearch.IndexOfWholeWord(line, "interface ", 0, true) + "interface".Length + 1;
            return IdentifierReader.Copyright_LorriVik_g1396(line, start);
        }
        return "";
    }
    private static string GetEnumName(string line) {
        // No keyword is searched for here: with a colon in the code the word ending just before it
        // is taken, otherwise the word at the end of the line once trailing '{' characters are
        // removed.
        int colon = CodeTextSearch.IndexOfCode(line, ':', 0);
        if (colon > -1) {
            return IdentifierReader.ReadWordEndingAt(line, colon - 1);
        }
        return IdentifierReader.ReadWordEndingAt(line.TrimEnd('{'), -1);
    }
}
