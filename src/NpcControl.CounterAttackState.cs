/*
 * Runs an NPC's counter-attack in two phases. Entry opens a prepare phase: it sets canCounterAtk,
 * runs the ghost trail and plays the prepare animation. ReloadState switches to the active
 * counter: it plays the counter animation, faces the enemy and stops the trail. CheckNextState
 * hands control to the AI only in the active phase, once the timer passes counterTime. LoadData
 * must run first, because it fetches the counter data every other method reads and registers its
 * effect and projectile prefabs with the effect pool.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NpcCounterState : NpcBaseState {

    NpcControl _parent;

    float _runStateTime;

    float _counterSpeed;

    Vector2 _counterDirection;

    /// <summary>
    /// False during the prepare phase and true after ReloadState; it gates the hand-off to the AI.
    /// </summary>
    bool counterActive;

    CounterStateData stateData;

    int spawnProjectileIndex;
    int spawnFXIndex;

    public NpcCounterState(NpcControl fighter) {
        _stateID = StateID.CounterStateID;
        _parent = fighter;
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        counterActive = true;
        // Sets the timer to 480; the AI hand-off fires once this exceeds stateData.counterTime.
        _runStateTime = 480f;
        _parent.animator.Play(AnimationIndex.COUNTER);
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.StopGhostFx();
    }

    public override void LoadData() {
        stateData = _parent.currentPowerData.counterStateData;
        AddPrefabs();
    }

    public override void ExitState() {
        // Clears the flag set on entry on every exit, whether or not a counter happened.
        _parent.canCounterAtk = false;
        _parent.ghostEffect.StopGhostFx();
    }

    public override void CheckNextState() {
        if (counterActive && _runStateTime > stateData.counterTime) {
            _parent.aiControl.CounterThinging();
        }
    }

    public override void EnterState() {
        _parent.canCounterAtk = true;
        _parent.animator.Play(AnimationIndex.COUNTER_PREPARE);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);

        counterActive = false;
        _runStateTime = stateData.prepareTime;
        spawnProjectileIndex = 0;
        spawnFXIndex = 0;

        _counterSpeed = stateData.spd;
        // Captured once at entry. The spawn helpers call GetAtkDirection again, so they follow the
        // fighter if it has turned since.
        _counterDirection = _parent.GetAtkDirection();
    }

    /// <summary>
    /// _index must lie within stateData.projectile, or the array access throws. The spawned
    /// transform's right axis is aimed along the attack, and its BaseSkill is started with this
    /// fighter.
    /// </summary>
    void SpawnProjectile(int _index) {
        var item = _parent.effectSpam.SpawnPrefab(stateData.projectile[_index].prefab);
        item.position = _parent.CalculatorSpawnPosition(stateData.projectile[_index].offset);
        item.right = _parent.GetAtkDirection();
        item.GetComponent<BaseSkill>().StartSkill(_parent);
    }

    /// <summary>
    /// Places a particle effect the same way as SpawnProjectile but starts no skill on it.
    /// </summary>
    void SpawnFX(int _index) {
        var item = _parent.effectSpam.SpawnPrefab(stateData.particleFx[_index].prefab);
        item.position = _parent.CalculatorSpawnPosition(stateData.particleFx[_index].offset);
        item.right = _parent.GetAtkDirection();
    }

    /// <summary>
    /// Registers every particle and projectile prefab with the effect pool before any SpawnPrefab
    /// call needs it; an empty array registers nothing.
    /// </summary>
    void AddPrefabs() {
        int max = stateData.particleFx.Length;
        for (int i = 0; i < max; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.particleFx[i].prefab, 1, 5);
        }
        max = stateData.projectile.Length;
        for (int i = 0; i < max; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.projectile[i].prefab, 1, 5);
        }
    }
}
