enum IndexerSource
{
	/// <summary>
	/// Indexer sources; None comes last, so the default is ArrayObjectType.
	/// </summary>
	ArrayObjectType, GetTypeWithIndexerForIndexerDeclaration, NonGenericTypeWithIndexer, None
}
