interface IIndexedColumn
{
	/// <summary>
	/// Read-only contract: a column index and a name, each exposed by a getter only.
	/// </summary>
	int IndexColumn {get;}
	string Name {get;}
}
