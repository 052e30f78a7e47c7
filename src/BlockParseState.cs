/// <summary>
/// Two parse states; HeaderState, the first member, is the default value.
/// </summary>
enum BlockParseState
{
	HeaderState, WaitingForClosingBrace
}
