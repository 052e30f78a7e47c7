/// <summary>
/// Control block kinds; NoBlock is zero, so an unset value reads as no block.
/// </summary>
enum ControlBlockKind
{
	NoBlock, IfBlock, ElseIfBlock, ForBlock, WhileBlock, DoWhileBlock, SwitchBlock, OtherBlock
}
