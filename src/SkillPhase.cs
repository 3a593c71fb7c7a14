/// <summary>
/// Five phases with explicit values zero to four, from Idle through Cooldown.
/// </summary>
internal enum SkillPhase
{
	Idle = 0,
	Aggro = 1,
	Prepare = 2,
	Attack = 3,
	Cooldown = 4
}
