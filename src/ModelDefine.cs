/// <summary>
/// Names of the parts of a fighter model.
/// </summary>
public static class ModelDefine
{
    public const string BODY = "BODY";
    public const string AURA = "AURA";
    public const string BACKGROUND = "BACKGROUND";
    public const string BIP_SPINE = "BIP_SPINE";
    public const string ENEMY_POWER_ = "ENEMY_POWER_";
}
