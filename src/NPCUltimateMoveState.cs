/*
 * Runs an NPC's ultimate attack on one timeline measured from entry. Prepare effects, aura effects
 * and finally the projectile spawn as their creation times pass, and the NPC can be dash attacked
 * during the charge window. Effects that do not destroy themselves are kept in two lists so they
 * can be despawned. Launching clears the prepare effects, and exiting clears everything.
 * ReloadState handles the clash outcome, and while a clash hit lasts the end time is ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class NPCUltimateMoveState : BasicState 
{
	private NpcControl _parent;
	private float _runStateTime;
	private UltimateMoveData stateData;
	private List<Transform> prepareFxSpawn;
	private List<Transform> auraFxSpawn;
	private bool isSpawnProjectile;
	private int spawnPrepareFxIndex;
	private int spawnAuraFxIndex;
	private Vector3 atkDirection;
	private bool hitUltimateMove;
	private float _pushUltimateMoveSpd;
	private BaseSkill superSkill;

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.ultimateMoveData;
		AddPrefabs ();
	}

	void SpawnProjectile()
	{
		_parent.audioHandle.PlaySound (SoundIndex.FINAL_SKILL_LAUNCH);
		Transform effect = _parent.effectSpam.SpawnPrefab (stateData.projectile.prefab);
		effect.position = _parent.CalculatorSpawnPosition (stateData.projectile.offset);
		effect.right = atkDirection;
		superSkill = effect.GetComponent<BaseSkill>();
		superSkill.StartSkill (_parent);

		// A projectile that does not destroy itself joins the aura list, so ExitState despawns it
		// together with the aura effects.
		if (!stateData.projectile.isAutoDestroy)
		{
			auraFxSpawn.Add (effect);
		}

		// The charge effects are removed as soon as the projectile launches, so they do not linger
		// alongside it.
		if (prepareFxSpawn.Count > 0) 
		{
			_parent.effectSpam.DespawnPrefabs (prepareFxSpawn);
			prepareFxSpawn.Clear ();
		}
	}

	void AddPrefabs()
	{
		int max = stateData.prepareFx.Length;
		for (int i = 0; i < max; i++) 
		{
			_parent.effectSpam.AddNewPrefab (stateData.prepareFx[i].prefab, 1, 5);
		}
			
		max = stateData.auraFx.Length;
		for (int i = 0; i < max; i++) 
		{
			_parent.effectSpam.AddNewPrefab (stateData.auraFx[i].prefab, 1, 5);
		}

		_parent.effectSpam.AddNewPrefab (stateData.projectile.prefab, 1, 1);
	}

	public override void EnterState ()
	{
		_parent.KI -= stateData.kiCost;
		_parent.audioHandle.PlaySound (SoundIndex.FINAL_SKILL_CHARGE);
		_parent.ForceFacingEnemy ();
		_parent.animator.Play (AnimationIndex.ULTIMATE_SKILL);
		atkDirection = _parent.GetSkillDirection ();
		_runStateTime = 0.0f;
		spawnAuraFxIndex = 0;
		spawnPrepareFxIndex = 0;
		isSpawnProjectile = false;
		hitUltimateMove = false;
	}

	public override void ExcuseState()
	{
		if (_runStateTime < stateData.chargeEnergyTime) 
		{
			// Dash attacks can interrupt only during the charge window. ExitState also clears this
			// flag so it does not stay set after the state ends.
			_parent.canBeDashAtk = true;
		}
		else 
		{
			_parent.canBeDashAtk = false;
		}
			
		int max = stateData.prepareFx.Length;
		for (int i = 0; i < max; i++) 
		{
			// An entry spawns once its time has passed and the counter has not moved past its
			// index. With ascending times such as 0.1 and 0.3 s: at 0.2 s entry 0 spawns and the
			// counter becomes 1, and at 0.4 s entry 0 is skipped while entry 1 spawns.
			if (stateData.prepareFx[i].timeCreate < _runStateTime && spawnPrepareFxIndex <= i) 
			{
				SpawnPrepareEffect (i);
				spawnPrepareFxIndex++;
			}
		}

		max = stateData.auraFx.Length;
		for (int i = 0; i < max; i++) 
		{
			if (stateData.auraFx[i].timeCreate < _runStateTime && spawnAuraFxIndex <= i) 
			{
				SpawnAuraEffect (i);
				spawnAuraFxIndex++;
			}
		}

		if (stateData.projectile.timeCreate < _runStateTime && !isSpawnProjectile) 
		{
			SingletonMono<CameraFxHandle>.Instance.ShakeShort ();
			SpawnProjectile ();
			isSpawnProjectile = true;
		}

		if (hitUltimateMove) 
		{
			// This value counts down in seconds. Each time it drops below zero, the skill gets a
			// push and the countdown restarts at a random value from 0 to 0.4, so pushes repeat at
			// short irregular intervals.
			if (_pushUltimateMoveSpd < 0.0f) 
			{
				_pushUltimateMoveSpd = UnityEngine.Random.Range(0.0f, 0.4f);
				superSkill.OwnerPushSpeed (stateData.pushSpeed);
			}
			else 
			{
				_pushUltimateMoveSpd -= Time.deltaTime;
			}
		}

		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		// Once a clash hit has started, leaving depends on ReloadState, whose end-of-skill signal
		// returns the NPC to idle.
		if (!hitUltimateMove) 
		{
			if (_runStateTime > stateData.endTime)
			{
				_parent.ChangeState (_parent.idleState);
			}
		} 
	}

	public override void ExitState()
	{
		_parent.canBeDashAtk = false;
		_parent.aiControl.CompleteTask ();

		// The lists hold only effects that do not destroy themselves, and clearing them keeps
		// stale transforms out of the next use.
		if (auraFxSpawn.Count > 0) 
		{
			_parent.effectSpam.DespawnPrefabs (auraFxSpawn);
			auraFxSpawn.Clear ();
		}

		if (prepareFxSpawn.Count > 0) 
		{
			_parent.effectSpam.DespawnPrefabs (prepareFxSpawn);
			prepareFxSpawn.Clear ();
		}
	}

	public override bool CanEnterState()
	{
		if (_parent.KI >= stateData.kiCost)
		{
			return true;
		}

		return false;
	}

	public override void ReloadState (ReloadStateParam reloadData)
	{
		if (reloadData != null) 
		{
			// The flags are tested in order and only the first true one acts, so a lost clash
			// takes precedence over the skill ending or a hit.
			SuperSkillReloadParam param = reloadData as SuperSkillReloadParam;
			if (param.isLosehitFight) 
			{
				SingletonMono<InGameGUI>.Instance.pushBtn.SetActive (false);
				_parent.OnGetHit (_parent.GetHitData (HitDataIndexName.ULTIMATE_MOVE_LOSE), Vector3.zero);
			}
			else if (param.isEndSkill)
			{
				_parent.ChangeState (_parent.idleState);
			}
			else if (param.isHitSuperSkill)
			{
				hitUltimateMove = true;
			}
		}
	}

	public NPCUltimateMoveState(NpcControl fighter)
	{
		_stateID = StateID.UltimateMoveStateID;
		_parent = fighter;
		prepareFxSpawn = new List<Transform> ();
		auraFxSpawn = new List<Transform> ();
	}

	void SpawnAuraEffect(int _index)
	{
		Transform effect = _parent.effectSpam.SpawnPrefab (stateData.auraFx[_index].prefab);
		effect.position = _parent.CalculatorSpawnPosition (stateData.auraFx[_index].offset);
		effect.right = atkDirection;

		if (!stateData.auraFx [_index].isAutoDestroy)
		{
			auraFxSpawn.Add (effect);
		}
	}

	void SpawnPrepareEffect(int _index)
	{
		Transform effect = _parent.effectSpam.SpawnPrefab (stateData.prepareFx[_index].prefab);
		effect.position = _parent.CalculatorSpawnPosition (stateData.prepareFx[_index].offset);
		effect.right = atkDirection;

		if(!stateData.prepareFx [_index].isAutoDestroy) 
		{
			prepareFxSpawn.Add (effect);
		}
	}
}
