/*
 * Runs a two-phase counter. On entry the fighter lunges along the attack direction, the speed is
 * multiplied by friction every frame, and canCounterAtk is set on the fighter. A call to
 * ReloadState marks the counter as triggered and restarts the timer. From then on the configured
 * projectiles and particle effects spawn as their creation times pass. Without a trigger the state
 * ends at endTime into block or idle; once triggered, it ends at counterTime into idle. LoadData
 * must run before EnterState, and it registers every effect and projectile prefab with the effect
 * pool.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerCounterState : BasicState 
{
	PlayerControl _parent;
	
	float _runStateTime;
	float _counterSpeed;
	Vector2 _counterDirection;
	bool counterActive;
	CounterStateData stateData;
    int spawnProjectileIndex;
    int spawnFXIndex;
    public PlayerCounterState(PlayerControl fighter)
	{
		_counterDirection = Vector2.zero;
		_stateID = StateID.CounterStateID;
		_parent = fighter;
	}

	public override void EnterState ()
	{
        _parent.canCounterAtk = true;
		_parent.animator.Play (AnimationIndex.COUNTER_PREPARE);
        _parent.ghostEffect.RunGhostFx (_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(SoundIndex.COUNTER);
        counterActive = false;
		_runStateTime = 0;
        spawnProjectileIndex = 0;
        spawnFXIndex = 0;
        // stateData.spd comes from LoadData, so the power level's counter data must already be
        // loaded here.
        _counterSpeed = stateData.spd;
		_counterDirection = _parent.GetAtkDirection();
	}

	public override void LoadData ()
	{
		stateData =	_parent.currentPowerData.counterStateData;
		AddPrefabs ();
	}
	public override void ReloadState (ReloadStateParam reloadData = null)
	{
		// Setting counterActive switches ExcuseState from the lunge to the spawning phase.
		// Resetting _runStateTime makes the timeCreate values and counterTime count from the
		// trigger.
		counterActive = true;
		_runStateTime = 0;
		_parent.animator.Play(AnimationIndex.COUNTER);
        _parent.ghostEffect.StopGhostFx();

        _parent.ForceFacingEnemy();
	}
	public override void ExcuseState ()
	{
		if (counterActive) {
            int max = stateData.projectile.Length;

            for (int i = 0; i < max; i++)
            {
                // The spawn counter counts spawns so far and is compared with each entry's index.
                // Each entry therefore fires once only if the timeCreate values rise in array
                // order. For example, with times 0.1 and 0.3, entry 0 fires at 0.15 s (counter 0
                // to 1) and entry 1 fires at 0.35 s (counter 1 to 2).
                if(stateData.projectile[i].timeCreate < _runStateTime && spawnProjectileIndex <= i)
                {
                    SpawnProjectile(i);
                    spawnProjectileIndex++;
                }
            }
            max = stateData.particleFx.Length;

            for (int i = 0; i < max; i++)
            {
                if (stateData.particleFx[i].timeCreate < _runStateTime && spawnFXIndex <= i)
                {
                    SpawnFX(i);
                    spawnFXIndex++;
                }
            }

        }
        else if(_runStateTime < stateData.moveTime)
        {
            Vector2 moveValue = _counterDirection * _counterSpeed * Time.deltaTime;
            _parent.moveHandler.moveATK(moveValue);
            // Friction here is a per-frame multiplier, not a per-second rate. For example, speed
            // 800 with friction 0.9 becomes 720, then 648, on the next two frames.
            _counterSpeed *= stateData.friction;
        }
		else {
            _parent.ghostEffect.StopGhostFx();
        }

		_runStateTime += Time.deltaTime;
	}
	public override void CheckNextState ()
	{
        if (counterActive)
        {
            if(_runStateTime > stateData.counterTime)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        else
        {
            if (_runStateTime > stateData.endTime)
            {
                
                if (_parent.inputCtr.blockHold)
                {
                    _parent.ChangeState(_parent.blockState);
                }
                else
                {
                    _parent.ChangeState(_parent.idleState);
                }
            }
        }
		
	}
	public override void ExitState ()
	{
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
	}
	void AddPrefabs()
	{
		// Every particle and projectile prefab is registered with the pool up front, so
		// SpawnPrefab can hand out instances during the counter.
		int max = stateData.particleFx.Length;
		for (int i =0;i<max;i++)
		{
			_parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab,1,5);
		}
		max = stateData.projectile.Length;
		for (int i =0;i<max;i++)
		{
			_parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab,1,5);
		}
	}
	void SpawnProjectile(int _index)
	{
		Transform spawnSkill = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
		spawnSkill.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
		// Assigning right turns the spawned object so that its local x axis points along the
		// attack direction.
		spawnSkill.right = _parent.GetAtkDirection();
		// Only projectiles get StartSkill with the fighter passed in. Particle effects are just
		// placed and aimed.
		spawnSkill.GetComponent<BaseSkill>().StartSkill(_parent);
	}
	void SpawnFX(int _index)
	{
		Transform spawnSkill = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
		spawnSkill.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
		spawnSkill.right = _parent.GetAtkDirection();

	
	}
}
