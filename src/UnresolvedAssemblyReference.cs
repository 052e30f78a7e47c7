/// <summary>
/// Records one assembly or project reference that could not be resolved, keeps a list of them free
/// of repeats, and prints a console message for each. New entries can only be created through
/// AddIfMissing, which compares both names across entries, while WriteMessage and GetValues read an
/// entry back.
/// </summary>
internal sealed class UnresolvedAssemblyReference {
    private readonly string _assemblyName;
    private readonly string _projectName;
    private readonly bool _referenceFlag;
    private UnresolvedAssemblyReference(string assemblyName, string projectName, bool referenceFlag) {
        _assemblyName = assemblyName;
        _projectName = projectName;
        _referenceFlag = referenceFlag;
    }
    public void WriteMessage() {
        // A non-empty assembly name wins over the project name; when both are empty nothing is
        // printed.
        if (_assemblyName.Length > 0) {
            System.Console.WriteLine("The " + _assemblyName + " assembly could not be resolved.");
            return;
        }
        if (_projectName.Length > 0) {
            System.Console.WriteLine("The " + _projectName + " project assembly could not be resolved.");
        }
    }
    public void GetValues(out string assemblyName, out string projectName, out bool referenceFlag) {
        assemblyName = _assemblyName;
        projectName = _projectName;
        referenceFlag = _referenceFlag;
    }
    /// <summary>
    /// An existing entry blocks the new one when its non-empty assembly name, or else its non-empty
    /// project name, equals either new name, so an assembly "Lib" also blocks a project "Lib". The
    /// flag is never compared, so the first entry's flag is kept.
    /// </summary>
    public static void AddIfMissing(System.Collections.Generic.List<UnresolvedAssemblyReference> references, string assemblyName, string projectName, bool referenceFlag) {
        foreach (UnresolvedAssemblyReference reference in references) {
            if (reference._assemblyName.Length > 0) {
                if (!(reference._assemblyName == assemblyName) && !(reference._assemblyName == projectName)) {
                    continue;
                }
                return;
            }
            if (reference._projectName.Length > 0) {
                if (reference._projectName == projectName || reference._projectName == assemblyName) {
                    return;
                }
            }
        }
        references.Add(new UnresolvedAssemblyReference(assemblyName, projectName, referenceFlag));
    }
}
