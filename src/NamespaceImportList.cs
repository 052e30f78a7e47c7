/*
 * Strips fixed Java package prefixes from converted lines and remembers which packages were
 * stripped, then emits wildcard import lines for those packages. RemoveNamespaceQualifiers is
 * called per line and sets each package's active flag. GetImportStatements, called afterwards,
 * reads those flags and skips imports the code already contains.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds the relevant Java import statements.
/// </summary>
internal sealed class NamespaceImportList
{
    private readonly IReadOnlyList<NamespaceImportList.NamespaceShort> _namespaces = new List<NamespaceImportList.NamespaceShort>()
    {
        new NamespaceImportList.NamespaceShort("java.util"),
        new NamespaceImportList.NamespaceShort("java.util.stream"),
        new NamespaceImportList.NamespaceShort("java.io"),
        new NamespaceImportList.NamespaceShort("java.nio.file"),
        new NamespaceImportList.NamespaceShort("java.time"),
        new NamespaceImportList.NamespaceShort("java.math")
    };

    /// <summary>
    /// MemberwiseClone copies only the list reference, so a clone shares the same NamespaceShort
    /// objects and active flags with the original.
    /// </summary>
    public NamespaceImportList Clone { get { return (NamespaceImportList)MemberwiseClone(); } }

    public void RemoveNamespaceQualifiers(ref string line)
    {
        // Import lines are left alone so their package names survive.
        if (!CodeTextSearch.MatchesAt(line, 0, "import ", true, true))
        {
            foreach (NamespaceImportList.NamespaceShort namespaceShort in _namespaces)
            {
                if (RemoveNamespaceQualifier(ref line, namespaceShort._name))
                    namespaceShort._active = true;
            }
        }
    }

    private bool RemoveNamespaceQualifier(ref string line, string namespaceName)
    {
        bool found = false;

        // For "java.util.stream.Collectors", the "java.util." match is skipped because 's' is
        // lowercase, and the later "java.util.stream." pass removes that longer prefix instead.
        for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, namespaceName + ".", index + 1, true)) > -1; )
        {
            if (AppCore.IsCancelled)
                return false;

            int nextI = index + namespaceName.Length + 1;
            if (nextI < line.Length && char.IsUpper(line[nextI])) // any class name begins with an uppercase letter
            {
                int startIndex = index + (namespaceName + ".").Length;
                string refNamespaceMember = IdentifierReader.Copyright_LorriVik_g1396(line, startIndex);
                // The prefix stays when the following name matches a user type, a current-class
                // property or field, a user delegate, or either of the other symbol-table checks,
                // since the bare name would then point at that symbol.
                if (!SymbolTable.Current.IsUserType(refNamespaceMember, 0) &&
                    !SymbolTable.Current.Copyright_LorriVik_g1916(refNamespaceMember) && 
                    !SymbolTable.Current.IsCurrentClassProperty(refNamespaceMember) && 
                    !SymbolTable.Current.IsCurrentClassField(refNamespaceMember) && 
                    !SymbolTable.Current.IsUserDelegate(refNamespaceMember) && 
                    !SymbolTable.Current.ElvaLin_g1926(refNamespaceMember))
                {
                    line = line.Remove(index, namespaceName.Length + 1);
                    found = true;
                }
            }
        }

        return found;
    }

    public string GetImportStatements(StringBuilder code)
    {
        string importStatements = "";
        foreach (NamespaceImportList.NamespaceShort namespaceShort in _namespaces)
        {
            if (namespaceShort._active)
            {
                string importStatement = "import " + namespaceShort._name + ".*;";
                // Example: with java.util active and no "import java.util.*;" already in the code,
                // the result is that one line. Several active packages are joined with CRLF, and
                // an empty string means none apply.
                if (CodeTextSearch.IndexOfCode(code.ToString(), importStatement, 0, true) == -1) // no existing import statement
                {
                    if (importStatements.Length > 0)
                        importStatements += "\r\n";
                    importStatements += importStatement;
                }
            }
        }
        return importStatements;
    }

    private sealed class NamespaceShort
    {
        public bool _active;

        public string _name { get; }

        public NamespaceShort(string name)
        {
            _name = name;
        }
    }
}
