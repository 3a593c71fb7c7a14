using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily missions.
/// </summary>
public class ConfigDailyTask : ScriptableObject
{
    public List<TaskRewardRecord> records;
}
