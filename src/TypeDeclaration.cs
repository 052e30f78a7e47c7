/*
 * Rewrites one line of code so that references to a type's nested types and members either gain or
 * lose the enclosing type's qualification. QualifyReferences prefixes nested type names with the
 * optional qualifier, the type name and the suffix, then hands the line to each member.
 * UnqualifyReferences searches for that full dotted form and cuts it back to the bare nested name,
 * then does the same for members. Both edit the line in place through ref, stop early when
 * AppCore.IsCancelled is set, and do nothing for an excluded declaration.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Qualifies and unqualifies references to the nested types and members of a type declaration.
/// </summary>
internal sealed class TypeDeclaration
{
    private readonly string _typeName;
    private readonly string _typeSuffix;
    private readonly string _qualifier;
    private readonly bool _isExcluded;
    /// <summary>
    /// The constructor argument replaces this initializer and may be null. HasMembers and
    /// HasNestedTypes report exactly that null test.
    /// </summary>
    private readonly List<ElvaLin_g1871> _members = new List<ElvaLin_g1871>();
    private readonly List<string> _nestedTypeNames = new List<string>();

    public TypeDeclaration(string typeName, string typeSuffix, List<ElvaLin_g1871> members, List<string> nestedTypeNames, string qualifier, bool isExcluded)
    {
        _typeName = typeName;
        _typeSuffix = typeSuffix;
        _members = members;
        _qualifier = qualifier;
        _nestedTypeNames = nestedTypeNames;
        _isExcluded = isExcluded;
    }

    public bool HasMembers { get { return _members != null; } }
    public bool HasNestedTypes { get { return _nestedTypeNames != null; } }

    public void QualifyReferences(ref string line, bool isDeclaringType)
    {
        if (_isExcluded)
            return;

        if (_nestedTypeNames != null)
        {
            for (int index = 0; index < _nestedTypeNames.Count; index++)
            {
                for (int nextIndex = -1; (nextIndex = CodeTextSearch.IndexOfWholeWord(line, _nestedTypeNames[index], nextIndex + 1, true)) > -1; )
                {
                    if (AppCore.IsCancelled)
                        return;

                    // With TargetLanguage.ElvaLin_g51 set, the parts are joined with "::",
                    // otherwise with ".". For example, qualifier "N", type "Outer", empty suffix
                    // and nested "Inner" turn "Inner x" into "N::Outer::Inner x" or "N.Outer.Inner
                    // x".
                    if (TargetLanguage.ElvaLin_g51)
                    {
                        string nestedClassName = (_qualifier.Length > 0 ? _qualifier + "::" : "") 
                                + _typeName + _typeSuffix + "::" + _nestedTypeNames[index];
                        if (!Copyright_LorriVik_g2286.IsNotTypeUsage(line, nextIndex, _nestedTypeNames[index], false))
                            line = OrdinalText.ReplaceRange(line, nextIndex, _nestedTypeNames[index].Length, nestedClassName);
                    }
                    else
                    {
                        string nestedClassName = (_qualifier.Length > 0 ? _qualifier + "." : "") 
                                + _typeName + _typeSuffix + "." + _nestedTypeNames[index];
                        if (!Copyright_LorriVik_g2286.IsNotTypeUsage(line, nextIndex, _nestedTypeNames[index], false))
                        {
                            int nextI = nextIndex + _nestedTypeNames[index].Length;
                            // A name ending in '?' loses the '?' when a '.' directly follows the
                            // match, so the member access follows the qualified form without the
                            // marker.
                            if (nestedClassName.EndsWith('?') && nextI < line.Length && line[nextI] == '.')
                                line = OrdinalText.ReplaceRange(line, nextIndex, _nestedTypeNames[index].Length, nestedClassName.TrimEnd('?'));
                            else
                                line = OrdinalText.ReplaceRange(line, nextIndex, _nestedTypeNames[index].Length, nestedClassName);
                        }
                    }

                    // Moves the search start forward by the type name, the suffix and one
                    // separator character, so the next search begins inside the text just inserted
                    // rather than at the original match.
                    nextIndex += _typeName.Length + _typeSuffix.Length + 1;
                }
            }
        }

        if (_members != null)
        {
            for (int index = 0; index < _members.Count; index++)
                _members[index].QualifyReferences(ref line, _typeName, _typeSuffix, isDeclaringType);
        }
    }
    public void UnqualifyReferences(ref string line)
    {
        // A line with no '.' cannot hold any dotted qualification, so the whole method, member
        // handling included, is skipped.
        if (line.IndexOf('.') == -1)
            return;

        if (_isExcluded)
            return;

        // Nested names are stripped only when the TargetLanguage.ShortenNestedTypeNames flag is set; member references are
        // always processed.
        if (TargetLanguage.ShortenNestedTypeNames && _nestedTypeNames != null)
        {
            for (int otherClassIndex = 0; otherClassIndex < _nestedTypeNames.Count; otherClassIndex++)
            {
                // The search target is the dotted full form. With qualifier "N" and type "Outer",
                // "N.Outer.Inner y" becomes "Inner y".
                string nestedClassName = (_qualifier.Length > 0 ? _qualifier + "." : "")
                        + _typeName + _typeSuffix + "." + _nestedTypeNames[otherClassIndex];
                for (int nextIndex = -1; (nextIndex = CodeTextSearch.IndexOfWholeWord(line, nestedClassName, nextIndex + 1, true)) > -1; )
                {
                    if (AppCore.IsCancelled)
                        return;

                    if (!Copyright_LorriVik_g2286.IsNotTypeUsage(line, nextIndex, nestedClassName, false))
                    {
                        int nextI = nextIndex + nestedClassName.Length;
                        // Here the '?' test is on the bare nested name: when a '.' follows, the
                        // replacement drops the '?'.
                        if (_nestedTypeNames[otherClassIndex].EndsWith('?') && nextI < line.Length && line[nextI] == '.')
                            line = OrdinalText.ReplaceRange(line, nextIndex, nestedClassName.Length, _nestedTypeNames[otherClassIndex].TrimEnd('?'));
                        else
                            line = OrdinalText.ReplaceRange(line, nextIndex, nestedClassName.Length, _nestedTypeNames[otherClassIndex]);
                    }
                }
            }
        }

        if (_members != null)
        {
            for (int index = 0; index < _members.Count; index++)
                _members[index].UnqualifyReferences(ref line, _typeName, _typeSuffix);
        }
    }
}
