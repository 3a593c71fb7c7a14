using System;
using UnityEngine;

/// <summary>
/// Serializable so the whole set of AI tuning values can be edited as one nested field in the
/// Inspector.
/// </summary>
[Serializable]
public class AIParam
{

    /// <summary>
    /// Every rate below is a percentage from 0 to 100. [Range] only clamps values edited in the
    /// Inspector, so values set from code are not limited.
    /// </summary>
    [Header("Defend / Counter Rate")]
    [Range(0, 100)]
    public int defendRate;
    [Range(0, 100)]
    public int dashCounterRate; //# tu dong phan van khi bi tan cong boi dash
    [Range(0, 100)]
    public int counterAtkRate;
    [Range(0, 100)]
    public int counterStrongAtkRate;
    [Range(0, 100)]
    public int counterCounterRate; //# tu dong phan cong khi doi phuong cung phan cong
    [Range(0, 100)]
    public int counterBlockRate; //# tu dong phan cong khi doi phuong block
    [Range(0, 100)]
    public int blockCounterRate; //# tu dong phan block khi doi phuong phan cong

    [Header("Melee Attack Rate")]
    [Range(0, 100)]
    public int meleeRate; //# gate % to try performing a melee attack
    [Range(0, 100)]
    public int atkComboRate;
    [Range(0, 100)]
    public int atkStrongRate;
    [Range(0, 100)]
    public int counterRate;
    [Range(0, 100)]
    public int stopAtkRate;

    [Header("Skill Rate")]
    [Range(0, 100)]
    public int normalSkillRate; //# gate % to try performing a ranged/special attack
    [Range(0, 100)]
    public int superSkillRate; //# gate % to try performing a ranged/special attack

    [Header("KI Rate")]
    [Range(0, 100)]
    public int chargeRate;
    [Range(0, 100)]
    public int transormRate;

    [Header("Range Data")]
    public float meleeRange = 70;
    public float defendMoveRange = 100; //# distance at which to maintain, after moving backwards
    public float strongAtkRange = 100;

    [Header("Delay Time Action")]
    public float actionDelay = 0.1f;//thời gian ngưng giữa các hành động
}
