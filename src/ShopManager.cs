/// <summary>
/// The shop's in-app packs.
/// </summary>
public class ShopManager
{
    public static string[] AGamePack = { "starter_pack", "combo_pack_1", "combo_pack_2" };
}
