enum HelperClassKind
{
	/// <summary>
	/// Helper class kinds; None comes first, so zero and the default both mean no helper class.
	/// </summary>
	None, BooleanLists, ByteLists, CharacterLists, DateHelper, DoubleLists, EnumHelper, EventSimulation, FloatingPointToIntegerHelper, FloatLists, IntPtrHelper, IntegerLists, ListHelper, LongLists, OutObject, RefObject, ShortLists, StringHelper, SystemEventArgs, SystemEventHandler, TryParseHelper, Interfaces
}
