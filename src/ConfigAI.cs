using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The computer fighter's behaviour at each difficulty.
/// </summary>
public class ConfigAI : ScriptableObject
{
    public List<ConfigAIRecord> records;

    public ConfigAIRecord GetRecord(int level)
    {
        return records.Find(record => record.diffcult == level);
    }
}
