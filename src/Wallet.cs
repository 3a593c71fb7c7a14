/// <summary>
/// Holds one public integer zeni amount, with no other members.
/// </summary>
public class Wallet
{
	public int zeni;
}
