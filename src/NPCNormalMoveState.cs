/*
 * Runs an NPC's basic attack as a timed state. Entering pays the KI cost, faces the enemy and
 * plays one of two attack animations. Each frame then advances a timer that spawns a particle
 * effect and a projectile once each at their configured times. After the end time, control goes
 * back to the AI controller. Settings come from the current power data, so LoadData must run
 * before entry.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NPCNormalMoveState : BasicState
{
    private NpcControl _parent;
    /// <summary>
    /// True selects NORMAL_SKILL_0 and false NORMAL_SKILL_1. EnterState reads it without changing
    /// it, while ExitState and ResetMove flip it, so consecutive attacks alternate.
    /// </summary>
    private bool isLeftHand;
    private float _runStateTime;
	private NormalMoveData stateData;
	private bool isSpawnParticle;
	private bool isSpawnProjectile;

	public NPCNormalMoveState (NpcControl fighter)
	{
		_stateID = StateID.NormalMoveStateID;
		_parent = fighter;
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.normalMoveData;
		_parent.effectSpam.AddNewPrefab (stateData.projectile.prefab, 5, 10);
		_parent.effectSpam.AddNewPrefab (stateData.particleFx.prefab, 3, 10);
	}

	void SpawnProjectile()
	{
		Transform effect = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);
		effect.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);
		effect.right = _parent.GetSkillDirection ();
		effect.GetComponent<BaseSkill>().StartSkill (_parent);
	}

	/// <summary>
	/// Restarts the attack without leaving the state: it flips the hand, charges KI again and
	/// rewinds the timer and spawn flags, so a chained attack plays the other animation.
	/// </summary>
	public void ResetMove()
	{
		isLeftHand = !isLeftHand;
		_parent.KI -= stateData.kiCost;
		_parent.ForceFacingEnemy ();

		_parent.audioHandle.PlaySound (SoundIndex.NORMAL_SKILL);
		if (isLeftHand) 
		{
			_parent.animator.Play (AnimationIndex.NORMAL_SKILL_0);
		}
		else 
		{
			_parent.animator.Play (AnimationIndex.NORMAL_SKILL_1);
		}

		isSpawnParticle = false;
		isSpawnProjectile = false;
		_runStateTime = 0.0f;
	}

	public override void CheckNextState()
	{
		if (_runStateTime > stateData.endTime)
		{
			_parent.aiControl.NormalMoveThinging ();
		}
	}

	public override void ExitState()
	{
		isLeftHand = !isLeftHand;	
	}

	public override void ExcuseState()
	{
		_runStateTime += Time.deltaTime;

		// The flags make each effect spawn only once per run, because the time test stays true on
		// every later frame.
		if (_runStateTime > stateData.particleFx.timeCreate && !isSpawnParticle) 
		{
			SpawnParticleFX ();
			isSpawnParticle = true;
		}

		if (_runStateTime > stateData.projectile.timeCreate && !isSpawnProjectile) 
		{
			SpawnProjectile ();
			isSpawnProjectile = true;
		}
	}

	public override void EnterState ()
	{
		_parent.KI -= stateData.kiCost;
		_parent.ForceFacingEnemy ();

		_parent.audioHandle.PlaySound (SoundIndex.NORMAL_SKILL);
		if (isLeftHand) 
		{
			_parent.animator.Play (AnimationIndex.NORMAL_SKILL_0);
		}
		else 
		{
			_parent.animator.Play (AnimationIndex.NORMAL_SKILL_1);
		}

		isSpawnParticle = false;
		isSpawnProjectile = false;
		_runStateTime = 0.0f;
	}

	void SpawnParticleFX()
	{
		Transform effect = _parent.effectSpam.SpawnPrefab (stateData.particleFx.prefab);
		effect.position = _parent.CalculatorSpawnPosition (stateData.particleFx.offset);
		effect.right = _parent.GetSkillDirection();
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost) 
		{
			return true;
		}

		return false;
	}
}
