/*
 * Runs an NPC counter in two phases. EnterState starts a preparing phase in which the NPC lunges
 * along its attack direction with speed shrinking each frame, and if endTime passes the AI task
 * simply ends. ReloadState switches to the active phase, restarting the timer and playing the
 * counter animation; then each projectile and particle effect spawns once its timeCreate passes,
 * and after counterTime the AI decides the follow-up. LoadData must run first, as it caches the
 * counter data and registers its prefabs with the spawner. canCounterAtk stays set from entry
 * until exit.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCCounterState : BasicState
{

    private NpcControl _parent;
    private float _runStateTime;
    private float _counterSpeed;
    private Vector2 _counterDirection = Vector2.zero;
    private bool counterActive;
    private CounterStateData stateData;
    private int spawnProjectileIndex;
    private int spawnFXIndex;

    /// <summary>
    /// Called when the counter triggers; resetting the timer makes the spawn times below count from
    /// this moment, not from entry.
    /// </summary>
    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        counterActive = true;
        _runStateTime = 0f;
        _parent.animator.Play(AnimationIndex.COUNTER);
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.StopGhostFx();
    }

    public NPCCounterState(NpcControl fighter)
    {
        _counterDirection = Vector2.zero;
        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.canCounterAtk = true;
        _parent.animator.Play(AnimationIndex.COUNTER_PREPARE);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(SoundIndex.COUNTER);
        counterActive = false;
        _runStateTime = 0f;
        spawnProjectileIndex = 0;
        spawnFXIndex = 0;
        _counterSpeed = stateData.spd;
        _counterDirection = _parent.GetAtkDirection();
    }

    /// <summary>
    /// The effect is placed at its data offset through CalculatorSpawnPosition and rotated so its
    /// right axis points along the attack direction.
    /// </summary>
    private void SpawnFX(int _index)
    {
        Transform fxAtk = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
        fxAtk.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
        fxAtk.right = _parent.GetAtkDirection();
    }

    private void SpawnProjectile(int _index)
    {
        Transform projectileItem = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
        projectileItem.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
        projectileItem.right = _parent.GetAtkDirection();
        // Projectile prefabs are expected to carry a BaseSkill, which is started with this NPC as
        // owner.
        BaseSkill projecTemp = projectileItem.GetComponent<BaseSkill>();
        projecTemp.StartSkill(_parent);
    }
    public override void ExcuseState()
    {
        if (counterActive)
        {
            int totalSkill = stateData.projectile.Length;
            for (int i = 0; i < totalSkill; i++)
            {
                // The counter lets each entry fire at most once and relies on entries in ascending
                // timeCreate order; e.g. times 0.1 and 0.3 at runtime 0.2 spawn entry 0, bump the
                // counter to 1, and entry 1 waits until past 0.3. Several entries can spawn in one
                // frame.
                if (stateData.projectile[i].timeCreate < _runStateTime && spawnProjectileIndex <= i)
                {
                    SpawnProjectile(i);
                    spawnProjectileIndex++;
                }
            }
            int totalFx = stateData.particleFx.Length;
            for (int i = 0; i < totalFx; i++)
            {
                if (stateData.particleFx[i].timeCreate < _runStateTime && spawnFXIndex <= i)
                {
                    SpawnFX(i);
                    spawnFXIndex++;
                }
            }
        }
        else
        {
            if (_runStateTime < stateData.moveTime)
            {
                Vector2 moveValue = _counterDirection * _counterSpeed * Time.deltaTime;
                _parent.moveHandler.moveATK(moveValue);
                // Friction here is a per-frame multiplier, not scaled by deltaTime; e.g. 0.9
                // leaves about 0.59 of the start speed after five frames.
                _counterSpeed *= stateData.friction;
            }
            else
            {
                //là effecthandle đi kèm 
                _parent.ghostEffect.StopGhostFx();
            }
        }

        _runStateTime += Time.deltaTime;
    }

    private void AddPrefabs()
    {
        int totalSkill = stateData.particleFx.Length;
        for (int i = 0; i < totalSkill; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);
        }

        totalSkill = stateData.projectile.Length;
        for (int i = 0; i < totalSkill; i++)
        {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);
        }
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.counterStateData;
        AddPrefabs();
    }

    public override void CheckNextState()
    {
        if (counterActive)
        {
            // Unlike the combo state, the AI is asked every frame once counterTime has passed.
            if (_runStateTime > stateData.counterTime)
            {
                _parent.aiControl.CounterThinging();
            }
        }
        else
        {
            if (_runStateTime > stateData.endTime)
            {
                _parent.aiControl.EndCurrentTask();
            }
        }

    }

    public override void ExitState()
    {
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }
}
