/// <summary>
/// A View with nothing added; MenuScene makes one inactive.
/// </summary>
public class ShopView : View
{
}
