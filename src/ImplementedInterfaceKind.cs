enum ImplementedInterfaceKind
{
	/// <summary>
	/// Implemented interface kinds; several interfaces have separate generic and non-generic
	/// members, and Comparable is the zero default.
	/// </summary>
	Comparable, Disposable, GenericEnumerable, NonGenericEnumerable, GenericComparer, NonGenericComparer, KeyValuePair, NonGenericDictionary, GenericList, NonGenericList, GenericCollection, NonGenericCollection
}
