/// <summary>
/// Plain class holding a single integer diamond count.
/// </summary>
public class GemBalance
{
	public int diamond;
}
