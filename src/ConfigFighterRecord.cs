/// <summary>
/// unlock_price is in price_type: zeni, diamonds, or a count of watched ads.
/// </summary>
[System.Serializable]
public class ConfigFighterRecord
{
    public string name;
    public CurrencyType price_type;
    public int unlock_price;
}
