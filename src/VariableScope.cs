/// <summary>
/// Variable scopes; Local, valued zero, is the default for any unset value.
/// </summary>
enum VariableScope
{
	Local, ClassLevel, Global
}
