enum HandlerStatementKind
{
	/// <summary>
	/// Handler statement kinds; AddHandlerStatement is zero, the default value.
	/// </summary>
	AddHandlerStatement, RemoveHandlerStatement
}
