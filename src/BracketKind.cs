/// <summary>
/// Bracket kinds; None comes last, so default(BracketKind) is Round, not None.
/// </summary>
enum BracketKind
{
	Round, Square, Curly, Angle, None
}
