/// <summary>
/// Index into CharacterInfo.soundData, so every fighter's list holds its sounds in this order.
/// </summary>
public enum SoundIndex
{
    ATK_1,
    ATK_2,
    HIT_1,
    HIT_2,
    HIT_3,
    JUMP,
    TELEPORT,
    COUNTER,
    TRANSFORM,
    NORMAL_SKILL,
    SUPER_PUSH,
    FINAL_SKILL_CHARGE,
    FINAL_SKILL_LAUNCH,
    GROUND_SMASH,
    KI_CHARGE_LOOP,
    KAKAROT,
    response_kakarot
}
