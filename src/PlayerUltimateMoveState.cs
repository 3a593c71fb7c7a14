/*
 * Ultimate-skill state driven by one timer. During the first chargeEnergyTime seconds the fighter
 * is marked canBeDashAtk and the opponent is alerted once; after that the flag is cleared. Prepare
 * and aura effects spawn as their timeCreate values pass, then the projectile launches once,
 * clears the prepare effects and shakes the camera. ReloadState reports how the projectile clash
 * goes: a hit shows the push button so screen taps add push speed, a lost clash applies a hit to
 * this fighter, and an end returns to idle. ExitState despawns every tracked effect that does not
 * destroy itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerUltimateMoveState : BasicState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private UltimateMoveData stateData;

	/// <summary>
	/// Prepare effects spawned without isAutoDestroy; they are despawned when the projectile
	/// launches or on exit.
	/// </summary>
	private List<UnityEngine.Transform> prepareFxSpawn;

	/// <summary>
	/// Aura effects spawned without isAutoDestroy, plus the projectile if it does not destroy
	/// itself; all are despawned on exit.
	/// </summary>
	private List<UnityEngine.Transform> auraFxSpawn;

	private bool isSpawnProjectile;

	/// <summary>
	/// Number of prepare effects spawned since EnterState, used so that each entry spawns only
	/// once.
	/// </summary>
	private int spawnPrepareFxIndex;

	private int spawnAuraFxIndex;

	private UnityEngine.Vector3 atkDirection;

	private bool hitUltimateMove;

	/// <summary>
	/// BaseSkill of the most recently launched projectile; it receives push speed while the clash
	/// is reported as a hit.
	/// </summary>
	private BaseSkill superSkill;

	public PlayerUltimateMoveState(PlayerControl fighter)
	{
		this._stateID = StateID.UltimateMoveStateID;
		this._parent = fighter;
		this.prepareFxSpawn = new List<UnityEngine.Transform>();
		this.auraFxSpawn = new List<UnityEngine.Transform>();
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.ultimateMoveData;
		this.AddPrefabs();
	}

	public override bool CanEnterState()
	{
		return this._parent.KI >= this.stateData.kiCost;
	}

	private void SpawnProjectile()
	{
		this._parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_LAUNCH);
		UnityEngine.Transform effect = this._parent.effectSpam.SpawnPrefab(this.stateData.projectile.prefab);
		effect.position = this._parent.CalculatorSpawnPosition(this.stateData.projectile.offset);
		effect.right = this.atkDirection;
		this.superSkill = effect.GetComponent<BaseSkill>();
		this.superSkill.StartSkill(this._parent);
		if (!this.stateData.projectile.isAutoDestroy)
		{
			this.auraFxSpawn.Add(effect);
		}
		if (this.prepareFxSpawn.Count > 0)
		{
			this._parent.effectSpam.DespawnPrefabs(this.prepareFxSpawn);
			this.prepareFxSpawn.Clear();
		}
	}

	public override void ExcuseState()
	{
		if (this._runStateTime < this.stateData.chargeEnergyTime)
		{
			// The alert fires only on the frame the flag turns from false to true, because the
			// flag is set right after; ExitState clears it, so the next use alerts again.
			if (!this._parent.canBeDashAtk)
			{
				this._parent._oppenent.AlertUltimateMove();
			}
			this._parent.canBeDashAtk = true;
		}
		else
		{
			this._parent.canBeDashAtk = false;
		}
		int max = this.stateData.prepareFx.Length;
		for (int i = 0; i < max; i++)
		{
			// With timeCreate in ascending order, the counter equals the number already spawned,
			// so each entry spawns once. Several can spawn in one frame: with times 0.1 and 0.2
			// and the timer at 0.25, entries 0 and 1 spawn as the counter goes 0, 1, 2.
			if (this.stateData.prepareFx[i].timeCreate < this._runStateTime && this.spawnPrepareFxIndex <= i)
			{
				this.SpawnPrepareEffect(i);
				this.spawnPrepareFxIndex++;
			}
		}
		max = this.stateData.auraFx.Length;
		for (int i = 0; i < max; i++)
		{
			if (this.stateData.auraFx[i].timeCreate < this._runStateTime && this.spawnAuraFxIndex <= i)
			{
				this.SpawnAuraEffect(i);
				this.spawnAuraFxIndex++;
			}
		}
		if (this.stateData.projectile.timeCreate < this._runStateTime && !this.isSpawnProjectile)
		{
			this.SpawnProjectile();
			this.isSpawnProjectile = true;
			SingletonMono<CameraFxHandle>.Instance.ShakeShort();
		}
		// A screen tap adds push speed only after ReloadState has reported the clash as a hit.
		if (this.hitUltimateMove && this._parent.inputCtr.screenTab)
		{
			this.superSkill.OwnerPushSpeed(this.stateData.pushSpeed);
		}
		this._runStateTime += UnityEngine.Time.deltaTime;
	}

	public override void CheckNextState()
	{
		// Once the clash is reported as a hit, the timer no longer ends the state, and leaving
		// depends on ReloadState.
		if (!this.hitUltimateMove && this._runStateTime > this.stateData.endTime)
		{
			this._parent.ChangeState(this._parent.idleState);
		}
	}

	public override void ExitState()
	{
		this._parent.canBeDashAtk = false;
		if (this.auraFxSpawn.Count > 0)
		{
			this._parent.effectSpam.DespawnPrefabs(this.auraFxSpawn);
			this.auraFxSpawn.Clear();
		}
		if (this.prepareFxSpawn.Count > 0)
		{
			this._parent.effectSpam.DespawnPrefabs(this.prepareFxSpawn);
			this.prepareFxSpawn.Clear();
		}
	}

	public override void EnterState()
	{
		this._parent.ForceFacingEnemy();
		this._parent.KI -= this.stateData.kiCost;
		this._parent.audioHandle.PlaySound(SoundIndex.FINAL_SKILL_CHARGE);
		this._parent.animator.Play(AnimationIndex.ULTIMATE_SKILL);
		this.atkDirection = this._parent.GetOpDirection();
		this._runStateTime = 0f;
		this.spawnAuraFxIndex = 0;
		this.spawnPrepareFxIndex = 0;
		this.isSpawnProjectile = false;
		this.hitUltimateMove = false;
	}

	private void AddPrefabs()
	{
		int max = this.stateData.prepareFx.Length;
		for (int i = 0; i < max; i++)
		{
			this._parent.effectSpam.AddNewPrefab(this.stateData.prepareFx[i].prefab, 1, 5);
		}
		max = this.stateData.auraFx.Length;
		for (int i = 0; i < max; i++)
		{
			this._parent.effectSpam.AddNewPrefab(this.stateData.auraFx[i].prefab, 1, 5);
		}
		this._parent.effectSpam.AddNewPrefab(this.stateData.projectile.prefab, 1, 1);
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		if (reloadData != null)
		{
			// The parameter is read as a SuperSkillReloadParam and its flags are checked in
			// priority order: a lost clash comes before an end, and an end before a hit.
			SuperSkillReloadParam superSkillReloadParam = reloadData as SuperSkillReloadParam;
			if (superSkillReloadParam.isLosehitFight)
			{
				// Hides the push button, then applies the ULTIMATE_MOVE_LOSE hit to this fighter
				// with a zero vector.
				SingletonMono<InGameGUI>.Instance.pushBtn.SetActive(false);
				this._parent.OnGetHit(this._parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE), UnityEngine.Vector3.zero);
			}
			else if (superSkillReloadParam.isEndSkill)
			{
				this._parent.ChangeState(this._parent.idleState);
			}
			else if (superSkillReloadParam.isHitSuperSkill)
			{
				this.hitUltimateMove = true;
				SingletonMono<InGameGUI>.Instance.pushBtn.SetActive(true);
			}
		}
	}

	private void SpawnAuraEffect(int _index)
	{
		UnityEngine.Transform effect = this._parent.effectSpam.SpawnPrefab(this.stateData.auraFx[_index].prefab);
		effect.position = this._parent.CalculatorSpawnPosition(this.stateData.auraFx[_index].offset);
		effect.right = this.atkDirection;
		if (!this.stateData.auraFx[_index].isAutoDestroy)
		{
			this.auraFxSpawn.Add(effect);
		}
	}

	private void SpawnPrepareEffect(int _index)
	{
		UnityEngine.Transform effect = this._parent.effectSpam.SpawnPrefab(this.stateData.prepareFx[_index].prefab);
		effect.position = this._parent.CalculatorSpawnPosition(this.stateData.prepareFx[_index].offset);
		effect.right = this.atkDirection;
		if (!this.stateData.prepareFx[_index].isAutoDestroy)
		{
			this.prepareFxSpawn.Add(effect);
		}
	}
}
