using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fighters the player can unlock, and their prices.
/// </summary>
public class ConfigFighter : ScriptableObject
{
    public List<ConfigFighterRecord> records;
}
