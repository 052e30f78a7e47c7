/// <summary>
/// The folder and project commands: converts a C# file, every C# file below a folder, or the C#
/// files a project compiles into an output folder, one Java file per top-level type, and writes
/// the helper classes the converted code uses into the helper-class folder. A project's assembly
/// references are read so that member uses of their types convert.
/// </summary>
internal static class FolderConversion {
    private static readonly System.Text.Encoding OutputEncoding = new System.Text.UTF8Encoding(false);

    /// <summary>
    /// Converts the project (a path ending in ".csproj"), or else the file or every .cs file below
    /// the folder at source, into outputFolder. Exit code 0, or 1 when the input cannot be read
    /// or the conversion was cancelled.
    /// </summary>
    public static int Convert(string source, string outputFolder) {
        if (source.EndsWith(".csproj", System.StringComparison.OrdinalIgnoreCase)) {
            return ConvertProject(source, outputFolder);
        }
        string sourceFolder;
        System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
        if (System.IO.File.Exists(source)) {
            files.Add(System.IO.Path.GetFullPath(source));
            sourceFolder = System.IO.Path.GetDirectoryName(files[0]);
        } else if (System.IO.Directory.Exists(source)) {
            sourceFolder = System.IO.Path.GetFullPath(source);
            files.AddRange(System.IO.Directory.GetFiles(sourceFolder, "*.cs", System.IO.SearchOption.AllDirectories));
            files.Sort(System.StringComparer.Ordinal);
        } else {
            System.Console.Error.WriteLine("The file or folder " + source + " cannot be found.");
            return 1;
        }
        LastUsedSettings.LastSourceFolder = sourceFolder;
        return ConvertFiles(files, sourceFolder, outputFolder);
    }

    /// <summary>
    /// Converts the .cs files the project compiles; its assembly references are resolved first
    /// and become the primary replacement sets, each one that cannot be resolved reported once.
    /// </summary>
    private static int ConvertProject(string projectPath, string outputFolder) {
        string projectFile = System.IO.Path.GetFullPath(projectPath);
        System.Xml.Linq.XDocument project;
        try {
            project = System.Xml.Linq.XDocument.Load(projectFile);
        } catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.Xml.XmlException) {
            System.Console.Error.WriteLine("The project " + projectPath + " cannot be read: " + e.Message);
            return 1;
        }
        string projectFolder = System.IO.Path.GetDirectoryName(projectFile);
        LastUsedSettings.LastSourceProjectFolder = projectFolder;
        System.Collections.Generic.List<CSharpToJavaLogic.DotNetTypeIndex> references = ReadReferences(project, projectFolder);
        if (AppCore.IsCancelled) {
            System.Console.Error.WriteLine(ConversionMessages.CancelledMessage);
            return 1;
        }
        ReplacementSetManagerBase.UseProjectReferences(references);
        // The manager's look-up cache was filled against the sets before.
        ReplacementSetManager.Instance.Reset();
        return ConvertFiles(ProjectFiles(project, projectFolder), projectFolder, outputFolder);
    }

    /// <summary>
    /// The .cs files the project compiles: an SDK-style project (a Project element with an Sdk
    /// attribute) every .cs file below its folder, less bin and obj and the Compile Remove
    /// patterns; an old-style project the files its Compile Include items name.
    /// </summary>
    private static System.Collections.Generic.List<string> ProjectFiles(System.Xml.Linq.XDocument project, string projectFolder) {
        bool sdkStyle = project.Root.Attribute("Sdk") != null;
        System.Collections.Generic.List<string> files = new System.Collections.Generic.List<string>();
        foreach (string file in System.IO.Directory.GetFiles(projectFolder, "*.cs", System.IO.SearchOption.AllDirectories)) {
            string relative = System.IO.Path.GetRelativePath(projectFolder, file).Replace('\\', '/');
            if (sdkStyle && !relative.StartsWith("bin/", System.StringComparison.Ordinal) && !relative.StartsWith("obj/", System.StringComparison.Ordinal) && !MatchesItem(project, "Remove", relative)) {
                files.Add(file);
            } else if (!sdkStyle && MatchesItem(project, "Include", relative)) {
                files.Add(file);
            }
        }
        if (!sdkStyle) {
            // Linked files outside the project folder are named by their path.
            foreach (string pattern in CompileItems(project, "Include")) {
                string file = System.IO.Path.GetFullPath(System.IO.Path.Combine(projectFolder, pattern));
                if (pattern.IndexOf('*') == -1 && System.IO.File.Exists(file) && !files.Contains(file)) {
                    files.Add(file);
                }
            }
        }
        files.Sort(System.StringComparer.Ordinal);
        return files;
    }

    private static System.Collections.Generic.IEnumerable<string> CompileItems(System.Xml.Linq.XDocument project, string attribute) {
        foreach (System.Xml.Linq.XElement item in project.Descendants()) {
            if (item.Name.LocalName == "Compile" && item.Attribute(attribute) != null) {
                foreach (string pattern in item.Attribute(attribute).Value.Split(';', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries)) {
                    yield return pattern.Replace('\\', '/');
                }
            }
        }
    }

    /// <summary>
    /// True when a Compile item's attribute (Include or Remove) names relativePath: a path, or a
    /// pattern where "**" stands for any folders and "*" or "?" for characters of one name.
    /// </summary>
    private static bool MatchesItem(System.Xml.Linq.XDocument project, string attribute, string relativePath) {
        foreach (string pattern in CompileItems(project, attribute)) {
            string regex = System.Text.RegularExpressions.Regex.Escape(pattern.StartsWith("./", System.StringComparison.Ordinal) ? pattern.Substring(2) : pattern)
                .Replace(@"\*\*/", "(.*/)?").Replace(@"\*\*", ".*").Replace(@"\*", "[^/]*").Replace(@"\?", "[^/]");
            if (System.Text.RegularExpressions.Regex.IsMatch(relativePath, "^" + regex + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the assemblies the project references (Reference items). Each is looked for at its
    /// HintPath, beside the project, then in the runtime's folder; when none has it, the user is
    /// asked for its path unless AssemblyResolutionOptions.BypassAssemblyResolutionDialogs is
    /// set. The references left unresolved are reported once each.
    /// </summary>
    private static System.Collections.Generic.List<CSharpToJavaLogic.DotNetTypeIndex> ReadReferences(System.Xml.Linq.XDocument project, string projectFolder) {
        System.Collections.Generic.List<CSharpToJavaLogic.DotNetTypeIndex> indexes = new System.Collections.Generic.List<CSharpToJavaLogic.DotNetTypeIndex>();
        System.Collections.Generic.List<UnresolvedAssemblyReference> unresolved = new System.Collections.Generic.List<UnresolvedAssemblyReference>();
        // The wait message is shown once, when the first referenced assembly is read.
        bool extracting = false;
        foreach (System.Xml.Linq.XElement reference in project.Descendants()) {
            if (reference.Name.LocalName != "Reference" || reference.Attribute("Include") == null) {
                continue;
            }
            // "Name, Version=..., PublicKeyToken=..." names the assembly Name.
            string name = reference.Attribute("Include").Value.Split(',')[0].Trim();
            string hintPath = "";
            foreach (System.Xml.Linq.XElement child in reference.Elements()) {
                if (child.Name.LocalName == "HintPath") {
                    hintPath = child.Value.Trim().Replace('\\', System.IO.Path.DirectorySeparatorChar);
                }
            }
            string path = FindAssembly(name, hintPath, projectFolder);
            if (path.Length == 0 && !Options.AssemblyResolutionOptions.BypassAssemblyResolutionDialogs) {
                System.Console.Error.WriteLine("The " + name + " assembly referenced by the project cannot be found. Enter its path, or an empty line to go on without it:");
                path = (System.Console.In.ReadLine() ?? "").Trim();
            }
            CSharpToJavaLogic.DotNetTypeIndex index = null;
            if (path.Length > 0 && System.IO.File.Exists(path)) {
                if (!extracting) {
                    System.Console.Error.WriteLine(ConversionMessages.WaitForTypeExtractionMessage);
                    extracting = true;
                }
                try {
                    index = new CSharpToJavaLogic.DotNetTypeIndex(path);
                } catch (System.Exception e) when (e is System.BadImageFormatException || e is System.IO.IOException) {
                    // Not a .NET assembly, or one that cannot be loaded: the reference stays unresolved.
                }
            }
            if (index != null) {
                indexes.Add(index);
            } else {
                UnresolvedAssemblyReference.AddIfMissing(unresolved, name, "", true);
            }
            if (AppCore.IsCancelled) {
                break;
            }
        }
        foreach (UnresolvedAssemblyReference reference in unresolved) {
            reference.WriteMessage();
        }
        return indexes;
    }

    /// <summary>
    /// The path of the assembly file: the hint path (relative to the project folder), else
    /// name.dll beside the project, else in the runtime's folder; "" when none exists.
    /// </summary>
    private static string FindAssembly(string name, string hintPath, string projectFolder) {
        string[] candidates = {
            hintPath.Length > 0 ? System.IO.Path.GetFullPath(System.IO.Path.Combine(projectFolder, hintPath)) : "",
            System.IO.Path.Combine(projectFolder, name + ".dll"),
            System.IO.Path.Combine(System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory(), name + ".dll")
        };
        foreach (string candidate in candidates) {
            if (candidate.Length > 0 && System.IO.File.Exists(candidate)) {
                return candidate;
            }
        }
        return "";
    }

    /// <summary>
    /// Converts each file as the single-file command does and writes its Java into outputFolder,
    /// one file per type (JavaFileSplitter) or, when SharedConversionOptions.FilePerType is off
    /// or the splitter writes nothing, one file named after the C# file. The helper classes any
    /// of them used go to the helper-class folder stored for inputFolder, else to
    /// JavaFileSplitter.HelperClassFolder under outputFolder.
    /// </summary>
    private static int ConvertFiles(System.Collections.Generic.List<string> files, string inputFolder, string outputFolder) {
        string target = System.IO.Path.GetFullPath(outputFolder);
        LastUsedSettings.LastTargetFolder = target;
        System.Console.Error.WriteLine(ConversionMessages.ConvertingMessage);
        int startTickCount = System.Environment.TickCount;
        int lineCount = 0;
        System.Collections.Generic.List<string> createdFiles = new System.Collections.Generic.List<string>();
        System.Collections.Generic.SortedDictionary<string, string> helperClasses = new System.Collections.Generic.SortedDictionary<string, string>(System.StringComparer.Ordinal);
        foreach (string file in files) {
            string csharp;
            try {
                csharp = System.IO.File.ReadAllText(file);
            } catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.Security.SecurityException) {
                System.Console.Error.WriteLine("The file " + file + " cannot be read: " + e.Message);
                return 1;
            }
            string java = CSharpToJavaConversion.ConvertFile(csharp, System.IO.Path.GetFileName(file), false);
            if (AppCore.IsCancelled) {
                System.Console.Error.WriteLine(ConversionMessages.CancelledMessage);
                return 1;
            }
            lineCount += CodeTextSearch.SplitLines(csharp).Count;
            foreach (CSharpToJavaLogic.HelperClassRegistry.HelperClass helperClass in CSharpToJavaLogic.HelperClassRegistry.InterfacesAndHelperClasses) {
                helperClasses[helperClass.ExternalFileName] = helperClass.HelperCode;
            }
            if (!Options.SharedConversionOptions.FilePerType || !JavaFileSplitter.SplitIntoFiles(java, target, target, createdFiles, OutputEncoding)) {
                if (AppCore.IsCancelled) {
                    System.Console.Error.WriteLine(ConversionMessages.CancelledMessage);
                    return 1;
                }
                WriteOneFile(java, System.IO.Path.GetFileNameWithoutExtension(file), target, createdFiles);
            }
        }
        string helperClassFolder = Options.CSharpToJavaOptions.GetHelperClassFolder(inputFolder);
        if (helperClassFolder.Length == 0) {
            helperClassFolder = System.IO.Path.Combine(target, JavaFileSplitter.HelperClassFolder);
        }
        foreach (System.Collections.Generic.KeyValuePair<string, string> helperClass in helperClasses) {
            OutputFileWriter.WriteFile(System.IO.Path.Combine(helperClassFolder, helperClass.Key), helperClass.Value, OutputEncoding);
        }
        System.Console.Error.WriteLine(ConversionMessages.GetCompletionMessage(startTickCount, lineCount));
        string interrupted = ConversionMessages.InterruptedStatementsMessage;
        if (interrupted.Length > 0) {
            System.Console.Error.WriteLine(interrupted);
        }
        return 0;
    }

    /// <summary>
    /// Writes the whole Java text of a C# file as name.java, in the folder of its package when
    /// SharedConversionOptions.BaseOutputFolderStructureOnPackageStructure is set; a name already
    /// written gets a numeric suffix, as with the splitter.
    /// </summary>
    private static void WriteOneFile(string java, string name, string outputFolder, System.Collections.Generic.List<string> createdFiles) {
        string folder = outputFolder;
        if (Options.SharedConversionOptions.BaseOutputFolderStructureOnPackageStructure) {
            foreach (string line in CodeTextSearch.SplitLines(java)) {
                string text = line.Trim();
                if (text.StartsWith("package ", System.StringComparison.Ordinal)) {
                    folder = System.IO.Path.Combine(outputFolder, text.Substring("package ".Length).TrimEnd(';').Trim().Replace('.', System.IO.Path.DirectorySeparatorChar));
                    break;
                }
            }
        }
        string path = System.IO.Path.Combine(folder, name + TargetLanguage.FileExtension);
        for (int suffix = 1; createdFiles.Contains(path); suffix++) {
            path = System.IO.Path.Combine(folder, name + suffix.ToString() + TargetLanguage.FileExtension);
        }
        createdFiles.Add(path);
        OutputFileWriter.WriteFile(path, java, OutputEncoding);
    }
}
