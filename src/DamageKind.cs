/// <summary>
/// Names eleven damage kinds; Rand and None take the last values, nine and ten.
/// </summary>
public enum DamageKind
{
	Front,
	FrontUp,
	FrontDown,
	Backward,
	BackwardUp,
	BackwardDown,
	UpOrDown,
	Up,
	Down,
	Rand,
	None
}
