/// <summary>
/// Animator state names of the fighters.
/// </summary>
public static class AnimationIndex
{
    /// <summary>
    /// These strings are compared as written, case included, so a change here must be matched by
    /// the same state name in the animator.
    /// </summary>
    public const string IDLE = "Idle";
    public const string MOVE_FORWARD = "MoveForward";
    public const string MOVE_BACK = "MoveBack";
    public const string MOVE_UP = "MoveUp";
    public const string MOVE_DOWN = "MoveDown";
    public const string FALL = "Fall";
    public const string DEAD = "Dead";
    public const string WIN = "Win";
    /// <summary>
    /// The four combo steps are numbered 0 to 3.
    /// </summary>
    public const string ATK_COMBO_0 = "AtkCombo0";
    public const string ATK_COMBO_1 = "AtkCombo1";
    public const string ATK_COMBO_2 = "AtkCombo2";
    public const string ATK_COMBO_3 = "AtkCombo3";
    public const string BLOCK = "Block";
    public const string CHARGE = "Charge";
    public const string TRANSFORM = "Transform";
    public const string COUNTER_PREPARE = "CounterPrepare";
    public const string COUNTER = "Counter";
    public const string DASH = "Dash";
    /// <summary>
    /// Dash attacks come in four directions: back, forward, up and down.
    /// </summary>
    public const string DASH_ATK_BACK = "DashAtkBack";
    public const string DASH_ATK_FORWARD = "DashAtkForward";
    public const string DASH_ATK_UP = "DashAtkUp";
    public const string DASH_ATK_DOWN = "DashAtkDown";
    /// <summary>
    /// There are two normal hit states and one hard one; StateID likewise has HitNormalStateID and
    /// HitHardStateID.
    /// </summary>
    public const string HIT_NORMAL_0 = "HitNormal0";
    public const string HIT_NORMAL_1 = "HitNormal1";
    public const string HIT_HARD = "HitHard";
    public const string NORMAL_SKILL_0 = "NormalSkill0";
    public const string NORMAL_SKILL_1 = "NormalSkill1";
    /// <summary>
    /// The super attack has a dash state and a separate attack state.
    /// </summary>
    public const string SUPER_ATK_DASH = "SuperAtkDash";
    public const string SUPER_ATK = "SuperAtk";
    public const string ULTIMATE_SKILL = "UltimateSkill";
}
