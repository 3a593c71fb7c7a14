/// <summary>
/// Holds three public fields: integer zeni and diamond amounts plus a fighter string.
/// </summary>
public class SaveData
{
	public int zeni;

	public int diamond;

	public string fighter;
}
