/*
 * Swaps one known type, written either fully qualified or by its short name, for a replacement
 * name within a line of code. GetReplacement decides for a single type name whether the
 * replacement applies, with an empty string meaning leave it. ReplaceReferences rewrites every
 * qualifying occurrence in a line in place. Generic and non-generic types take separate paths, and
 * both paths handle the full name before the short name.
 */
using System;

/// <summary>
/// Replaces references to a type, given by its full or short name, with a replacement type name.
/// </summary>
internal sealed class TypeReplacement
{
    private readonly string _shortName;
    private readonly string _replacement;
    private readonly bool _isGeneric;
    private readonly bool _checkNonGenericCollections;
    private readonly string _fullName;

    public TypeReplacement(string fullName, string shortName, string replacement, bool isGeneric, bool checkNonGenericCollections = false)
    {
        _fullName = fullName;
        _replacement = replacement;
        _isGeneric = isGeneric;
        _checkNonGenericCollections = checkNonGenericCollections;
        _shortName = shortName;
    }
    /// <summary>
    /// Dotted names always get the replacement. Bare names get it only when RefersToType confirms
    /// them, or, with non-generic checking on, when they resolve under System.Collections; in that
    /// case "System.Collections.Generic" in the replacement becomes "System.Collections".
    /// </summary>
    public string GetReplacement(string typeName)
    {
        if (typeName.IndexOf('.') == -1)
        {
            if (SymbolTable.Current.Copyright_LorriVik_g1916(typeName))
                return ""; // return empty string to signal to caller not to replace
            else if (Copyright_LorriVik_g2286.RefersToType(typeName, typeName))
                return _replacement;
            else if (_checkNonGenericCollections && Copyright_LorriVik_g2286.RefersToType(typeName, "System.Collections." + typeName))
                return _replacement.Replace("System.Collections.Generic", "System.Collections");
            else
                return ""; // for other types, return empty string to signal to caller not to replace
        }

        return _replacement; // fully qualified
    }

    public void ReplaceReferences(ref string line)
    {
        // A line without the short name text skips all work.
        if (!line.Contains(_shortName))
            return;

        // An empty replacement leaves the line unchanged.
        string replacement = _replacement;
        if (replacement.Length == 0)
            return;

        if (_isGeneric)
        {
            // Collapses "Name <" to "Name<" so the whole-word search for "Name<" finds both
            // spellings.
            line = CodeTextSearch.ReplaceWholeWord(line, _fullName + " <", _fullName + "<", true, true);
            for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, _fullName + "<", index + 1, true)) > -1; )
            {
                if (AppCore.IsCancelled)
                    return;

                int indexOfGenericArg = line.IndexOf('<', index);
                // Occurrences with no matching '>' stay unchanged. Only the name before '<' is
                // replaced and the type arguments are kept, so "Name<int> x" becomes the
                // replacement followed by "<int> x".
                int indexOfEndGenericArg = BracketMatcher.IndexOfMatchingCloseAngle(line, indexOfGenericArg);
                if (indexOfEndGenericArg > -1)
                {
                    int nextI = indexOfEndGenericArg + 1;
                    if (nextI >= line.Length || CodeTextSearch.NextNonWhitespaceChar(line, nextI) != '.') // not a case where object created first then method called
                        line = OrdinalText.ReplaceRange(line, index, _fullName.Length, replacement);
                }
            }

            // The same collapse for the short name, so the search below finds "Name<" in both
            // spellings.
            line = CodeTextSearch.ReplaceWholeWord(line, _shortName + " <", _shortName + "<", true, true);
            for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, _shortName + "<", index + 1, true)) > -1; )
            {
                if (AppCore.IsCancelled)
                    return;

                int indexOfGenericArg = line.IndexOf('<', index);
                int indexOfEndGenericArg = BracketMatcher.IndexOfMatchingCloseAngle(line, indexOfGenericArg);
                if (indexOfEndGenericArg > -1)
                {
                    int nextI = indexOfEndGenericArg + 1;
                    if (nextI >= line.Length || CodeTextSearch.NextNonWhitespaceChar(line, nextI) != '.') // not a case where object created first then method called
                    {
                        // This returns from the whole method, so any later short-name matches on
                        // the line stay as written.
                        if (SymbolTable.Current.Copyright_LorriVik_g1916(_shortName))
                            return;

                        line = OrdinalText.ReplaceRange(line, index, _shortName.Length, replacement);
                    }
                }
            }
        }
        else
        {
            for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, _fullName, index + 1, true)) > -1; )
            {
                if (AppCore.IsCancelled)
                    return;

                int nextI = index + _fullName.Length;
                // Without generics, the only test on the full name is that no '.' follows it, so a
                // member access such as "Name.Member" keeps its prefix.
                if (nextI >= line.Length || CodeTextSearch.NextNonWhitespaceChar(line, nextI) != '.')
                    line = OrdinalText.ReplaceRange(line, index, _fullName.Length, replacement);
            }

            for (int index = -1; (index = CodeTextSearch.IndexOfWholeWord(line, _shortName, index + 1, true)) > -1; )
            {
                if (AppCore.IsCancelled)
                    return;

                int nextI = index + _shortName.Length;
                if (nextI >= line.Length || CodeTextSearch.NextNonWhitespaceChar(line, nextI) != '.')
                {
                    if (SymbolTable.Current.Copyright_LorriVik_g1916(_shortName))
                        return;

                    // Short-name matches must also pass IsNotTypeUsage, so spots it flags are left
                    // as written.
                    if (!Copyright_LorriVik_g2286.IsNotTypeUsage(line, index, _shortName, false))
                        line = OrdinalText.ReplaceRange(line, index, _shortName.Length, replacement);
                }
            }
        }
    }
}
