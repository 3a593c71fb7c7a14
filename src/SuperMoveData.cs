/*
 * Serializable speed, friction, four timings and two SoundIndex choices, stored by Unity with
 * their owner.
 */
using System;

[Serializable]
public class SuperMoveData
{
    public float spdMax;
    public float friction;
    public float moveTime;
    public float castTime;
    public float endMoveTime;
    public float endAtkTime;
    public SoundIndex pushSound;
    public SoundIndex atkSound;
}
