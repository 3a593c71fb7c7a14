/// <summary>
/// Invalid is set to minus one, so BlueHammerRain starts at zero.
/// </summary>
public enum MoveState
{
	Invalid = -1,
	BlueHammerRain,
	BlueGreenHammerRain
}
