/// <summary>
/// Kinds of code block; UnknownBlock comes first, so it is the zero value and the default for any
/// unset field.
/// </summary>
enum BlockKind
{
	UnknownBlock, CheckedBlock, UncheckedBlock, FixedBlock, LockBlock, UsingBlock, NamespaceBlock,
	ClassBlock, StructBlock, EnumBlock, InterfaceBlock, MethodBlock, ConstructorBlock, PropertyBlock, OperatorBlock,
	IfBlock, ElseIfBlock, ElseBlock, SwitchBlock, DoWhileBlock, WhileBlock, ForBlock, ForEachBlock, TryBlock, CatchBlock, FinallyBlock
}
