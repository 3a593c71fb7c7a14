/// <summary>
/// Payment kinds: ZENI is 0, DIAMOND 1 and ADS 2, in declaration order.
/// </summary>
public enum CurrencyType
{
    ZENI,
    DIAMOND,
    ADS
}
