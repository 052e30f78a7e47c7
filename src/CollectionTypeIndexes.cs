/// <summary>
/// Holds the positions of the type arguments of a collection type.
/// </summary>
internal sealed class CollectionTypeIndexes
{
    /// <summary>
    /// All four positions start at -1, meaning absent. The Has properties below treat any value
    /// above -1 as present.
    /// </summary>
    public int ElementTypeIndex { get; private set; } = -1;
    public int ElementTypeEndIndex { get; private set; } = -1;
    public int KeyTypeIndex { get; private set; } = -1;
    public int ValueTypeIndex { get; private set; } = -1;

    public CollectionTypeIndexes()
    {
    }
    /// <summary>
    /// Key/value arguments are tried first. Element-type arguments are searched only when that
    /// fails, so an instance built here carries one pair or the other, never both. When neither
    /// search succeeds, all four positions stay -1.
    /// </summary>
    public CollectionTypeIndexes(string code, string collectionType)
    {
        if (ActiveClassContext.Current.FindKeyValueTypeArguments(code, collectionType, out int keyTypeOpenBracketIndex, out int valTypeOpenRightBracketIndex))
        {
            KeyTypeIndex = keyTypeOpenBracketIndex;
            ValueTypeIndex = valTypeOpenRightBracketIndex;
        }
        else if (ActiveClassContext.Current.ElvaLin_g1836(code, collectionType, out int elementTypeOpenBracketIndex, out int elementTypeOpenRightBracketIndex))
        {
            ElementTypeIndex = elementTypeOpenBracketIndex;
            ElementTypeEndIndex = elementTypeOpenRightBracketIndex;
        }
    }

    public CollectionTypeIndexes(int keyTypeIndex, int valueTypeIndex)
    {
        KeyTypeIndex = keyTypeIndex;
        ValueTypeIndex = valueTypeIndex;
    }
    public CollectionTypeIndexes(int elementTypeIndex, int elementTypeEndIndex, int keyTypeIndex, int valueTypeIndex)
    {
        ElementTypeIndex = elementTypeIndex;
        ElementTypeEndIndex = elementTypeEndIndex;
        KeyTypeIndex = keyTypeIndex;
        ValueTypeIndex = valueTypeIndex;
    }

    /// <summary>
    /// MemberwiseClone copies the four ints, so changing the clone leaves the original untouched.
    /// </summary>
    public CollectionTypeIndexes Clone { get { return (CollectionTypeIndexes)MemberwiseClone(); } }

    public void ClearKeyTypeIndex()
    {
        KeyTypeIndex = -1;
    }

    /// <summary>
    /// One set index in a pair is enough, so a pair with only one found position still reports
    /// true.
    /// </summary>
    public bool HasElementType { get { return ElementTypeIndex > -1 || ElementTypeEndIndex > -1; } }
    public bool HasKeyValueTypes { get { return KeyTypeIndex > -1 || ValueTypeIndex > -1; } }
}
