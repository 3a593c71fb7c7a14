/*
 * Holds one AI fighter's tuning as plain fields: float distances, integer rates for individual
 * behaviors, and a float action delay. It is marked Serializable so Unity can store it.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;

[Serializable]
public class AiBehaviorRates
{
	public float meleeRange;

	public float defendMoveRange;

	public float strongAtkRange;

	public int defendRate;

	public int dashCounterRate;

	public int counterAtkRate;

	public int counterStrongAtkRate;

	public int counterCounterRate;

	public int counterBlockRate;

	public int blockCounterRate;

	public int meleeRate;

	public int atkComboRate;

	public int atkStrongRate;

	public int counterRate;

	public int stopAtkRate;

	public int normalSkillRate;

	public int superSkillRate;

	public int chargeRate;

	public int transormRate;

	public float actionDelay;
}
