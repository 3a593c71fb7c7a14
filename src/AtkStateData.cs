using System;

/// <summary>
/// One hit of the attack chain: a lunge at spdMax slowed by friction per second.
/// </summary>
[Serializable]
public class AtkStateData
{
    public float spdMax;
    public float friction;
    public float moveTime;
    public float changeTime;
    public float endTime;
    public SoundIndex atkSound;
}
