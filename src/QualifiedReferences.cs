using System;
using System.Collections.Generic;

/// <summary>
/// Tracks qualified references, keyed by each of their dotted prefixes.
/// </summary>
internal static class QualifiedReferences
{
    private static readonly Dictionary<string, List<string>> _referencesByPrefix = new Dictionary<string, List<string>>();

    public static void Reset()
    {
        _referencesByPrefix.Clear();
    }

    /// <summary>
    /// Returns null, not an empty list, for a prefix never added; the list returned is the live
    /// stored list.
    /// </summary>
    public static IReadOnlyList<string> GetReferences(string prefix)
    {
        if (_referencesByPrefix.ContainsKey(prefix))
            return _referencesByPrefix[prefix];
        else
            return null;
    }

    /// <summary>
    /// Each dot gives one entry: "a.b.c" maps "a" to "b.c" and "a.b" to "c". A reference with no
    /// dot adds nothing.
    /// </summary>
    public static void Add(string qualifiedReference)
    {
        if (qualifiedReference.Length > 0)
        {
            // Track a single instance regardless of the number of times the qualified reference is detected.
            for (int index = -1; (index = qualifiedReference.IndexOf('.', index + 1)) > -1; )
            {
                string keyWord = qualifiedReference.Substring(0, index);
                _referencesByPrefix.TryAdd(keyWord, new List<string>());

                string valueQualifiedReference = qualifiedReference.Substring(index + 1);
                if (!_referencesByPrefix[keyWord].Contains(valueQualifiedReference))
                    _referencesByPrefix[keyWord].Add(valueQualifiedReference);
            }
        }
    }
}
