/// <summary>
/// State for the normal skill. On entry it spends kiCost KI, turns the fighter toward the enemy and
/// plays one of two attack animations, alternating between them on each use. While running, it
/// advances a timer and spawns a particle effect and a projectile, each once, when their timeCreate
/// thresholds pass. It returns to idle after endTime. LoadData must run before the state is used,
/// because it sets stateData and registers the prefabs that the spawn methods take from effectSpam.
/// </summary>
public class PlayerNormalMoveState : BasicState
{
	private PlayerControl _parent;

	/// <summary>
	/// Flipped in ExitState and starting false, so the first use plays NORMAL_SKILL_1, the next
	/// NORMAL_SKILL_0, and so on.
	/// </summary>
	private bool isLeftHand;

	private float _runStateTime;

	private NormalMoveData stateData;

	private bool isSpawnParticle;

	private bool isSpawnProjectile;

	public PlayerNormalMoveState(PlayerControl fighter)
	{
		this._stateID = StateID.NormalMoveStateID;
		this._parent = fighter;
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.normalMoveData;
		this._parent.effectSpam.AddNewPrefab(this.stateData.projectile.prefab, 5, 10);
		this._parent.effectSpam.AddNewPrefab(this.stateData.particleFx.prefab, 3, 10);
	}

	private void SpawnProjectile()
	{
		UnityEngine.Transform effect = this._parent.effectSpam.SpawnPrefab(this.stateData.projectile.prefab);
		effect.position = this._parent.CalculatorSpawnPosition(this.stateData.projectile.offset);
		effect.right = this._parent.GetOpDirection();
		// Only the projectile gets a BaseSkill started with this fighter; the particle effect is
		// placed and aimed but not started.
		effect.GetComponent<BaseSkill>().StartSkill(this._parent);
	}

	private void SpawnParticleFX()
	{
		UnityEngine.Transform effect = this._parent.effectSpam.SpawnPrefab(this.stateData.particleFx.prefab);
		effect.position = this._parent.CalculatorSpawnPosition(this.stateData.particleFx.offset);
		effect.right = this._parent.GetOpDirection();
	}

	public override void ExcuseState()
	{
		this._runStateTime += UnityEngine.Time.deltaTime;
		// The flags make each spawn happen once per entry: with a timeCreate of 0.2 the effect
		// spawns on the first frame the timer passes 0.2 and never again until EnterState resets
		// the flags.
		if (this._runStateTime > this.stateData.particleFx.timeCreate && !this.isSpawnParticle)
		{
			this.SpawnParticleFX();
			this.isSpawnParticle = true;
		}
		if (this._runStateTime > this.stateData.projectile.timeCreate && !this.isSpawnProjectile)
		{
			this.SpawnProjectile();
			this.isSpawnProjectile = true;
		}
	}

	public override void CheckNextState()
	{
		if (this._runStateTime > this.stateData.endTime)
		{
			this._parent.ChangeState(this._parent.idleState);
		}
	}

	public override void ExitState()
	{
		this.isLeftHand = !this.isLeftHand;
	}

	public override void EnterState()
	{
		this._parent.KI -= this.stateData.kiCost;
		this._parent.ForceFacingEnemy();
		this._parent.audioHandle.PlaySound(SoundIndex.NORMAL_SKILL);
		if (this.isLeftHand)
		{
			this._parent.animator.Play(AnimationIndex.NORMAL_SKILL_0);
		}
		else
		{
			this._parent.animator.Play(AnimationIndex.NORMAL_SKILL_1);
		}
		this.isSpawnParticle = false;
		this.isSpawnProjectile = false;
		this._runStateTime = 0f;
	}

	public override bool CanEnterState()
	{
		return this._parent.KI >= this.stateData.kiCost;
	}
}
