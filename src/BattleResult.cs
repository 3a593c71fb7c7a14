/*
 * Declares the BattleResult enumeration, which has no named members.
 */
using UnityEngine;

public enum BattleResult
{
}
