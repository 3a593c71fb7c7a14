/*
 * Holds compile-time constants for effect size, reskin scaling, ad and reward counts, combo and
 * unlock limits, the effect pool name, resource path templates and purchase time limits; because
 * they are const, each value is copied into the code that reads it when that code is compiled.
 */
using UnityEngine;

/// <summary>
/// CONSTANT SETTING
/// </summary>
public class GameConfig
{
    public const float BASE_EFFECT_SIZE = 35;
    public const float RESKIN_CONFIG_BODY_SCALE = 2f;
    public const float RESKIN_CONFIG_SPRITE_SCALE = 0.3f;
    public const int MAX_VIEW_ADS_REWARD = 20;
    public const int SHOW_ADS_MATCH = 1;
    public const int BOOST_BONUS_TIME = 3;
    public const int UNLOCK_NEW_CHAR_NUM = 3;
    public const int MAX_ATK_COMBO = 4;
    //Pool name
    public const string EFFECT_POOL_NAME = "InGameEffect";

    //Resource Path
    public const string MAP_PATH = "Map/{0}";
    public const string NPC_PREFAB_PATH = "Characters/AI";
    public const string PLAYER_PREFAB_PATH = "Characters/PLAYER";
    /// <summary>
    /// Templates containing {0} take one formatted argument, so string.Format(FIGHETR_CONFIG_PATH,
    /// "x") yields "CharacterInfo/x".
    /// </summary>
    public const string FIGHETR_CONFIG_PATH = "CharacterInfo/{0}";
    public const string INTRO_PATH = "UI/Intro/{0}";
    public const string MENU_AVATAR_PATH = "UI/InGameAvatar/{0}";
    /// <summary>
    /// Same template as MENU_AVATAR_PATH, so both resolve to the same folder.
    /// </summary>
    public const string INGAME_AVATAR_PATH = "UI/InGameAvatar/{0}";
    
    //IAP
    public const int CASINO_TIME_COOLDOWN = 10800;
    public const int STARTER_PACK_LIMIT_TIME = 359996400;
    public const int COMBO_PACK_1_LIMIT_TIME = 86400;
    public const int COMBO_PACK_2_LIMIT_TIME = 86400;
}
