/// <summary>
/// Index into CharacterInfo.hitDataList, so every fighter's list holds its hits in this order.
/// </summary>
public enum HitDataIndexName
{
    ATK_COMBO,
    SUPER_ATK_PUSH,
    COUNTER,
    COUNTER_ATK,
    ULTIMATE_MOVE_LOSE,
    ULTIMATE_MOVE_LOSE_HARD
}
