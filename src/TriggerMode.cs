/// <summary>
/// Seven trigger modes; Idle is zero and so the default value.
/// </summary>
public enum TriggerMode
{
	Idle,
	Chom,
	Metro,
	Rex,
	Global,
	Payao,
	Noob
}
