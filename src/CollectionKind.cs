/// <summary>
/// Collection kinds; ListType is the zero value, so it is the default.
/// </summary>
enum CollectionKind
{
	ListType, DictionaryType, ArrayType
}
