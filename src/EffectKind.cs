/// <summary>
/// Names effect kinds; None is zero, so unset fields default to it.
/// </summary>
public enum EffectKind
{
	None,
	Burn,
	Freeze,
	Stun,
	Poison
}
