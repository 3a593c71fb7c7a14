using UnityEngine;

/// <summary>
/// The game's config tables, loaded from Resources/Config.
/// </summary>
public static class ConfigDataManager
{
    public static ConfigAI configAI = Resources.Load<ConfigAI>("Config/ConfigAI");
    public static ConfigFighter configFighter = Resources.Load<ConfigFighter>("Config/ConfigFighter");
    public static ConfigDailyTask configDailyTask = Resources.Load<ConfigDailyTask>("Config/ConfigDailyTask");
}
