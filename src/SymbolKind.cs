/// <summary>
/// Symbol kinds; None comes last, so the zero default is Field.
/// </summary>
enum SymbolKind
{
	Field, Method, Local, None
}
