/// <summary>
/// Tells an ultimate move how its beam contest goes.
/// </summary>
public class SuperSkillReloadParam : ReloadStateParam
{
    public bool isLosehitFight;
    public bool isEndSkill;
    public bool isHitSuperSkill;
}
