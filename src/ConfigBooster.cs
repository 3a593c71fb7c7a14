/*
 * Defines Serializable data classes that Unity can store as fields. DashStateData holds dash
 * timings and a ki cost. AttackHitData holds per-hit damage, an effect and knockback.
 * NormalMoveData holds a move's projectile, particle effect, end time and ki cost. SoundData holds
 * audio clip playback settings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DashStateData
{
	public float waitTime;

	public float castTime;

	public float changeTime;

	public float endTime;

	public float kiCost;
}
[System.Serializable]
public class AttackHitData
{
	public int dame;

	public Transform hitFx;

	public float pushForce;

	public float friction;

	public float stunTime;

	public float moveTime;

	public bool canCounter;

	public bool canBreakBlock;
}
[System.Serializable]
public class NormalMoveData
{
	public Projectile projectile;

	public ParticleEffect particleFx;

	public float endTime;

	public float kiCost;
}
[System.Serializable]
public class SoundData
{

	public AudioClip clip;
	public float volume;
	public float pitch;
	public bool isLoop;
}
