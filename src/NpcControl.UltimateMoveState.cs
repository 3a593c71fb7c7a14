/*
 * Runs an NPC's ultimate move. LoadData fetches the move data and registers its prepare, aura and
 * projectile prefabs with the effect pool. CanEnterState requires KI to cover the cost. EnterState
 * spends the KI, faces the enemy, plays the animation, captures the skill direction and resets the
 * timer, spawn indices and flags. Prepare and aura effects that do not destroy themselves are kept
 * in two lists, and ExitState despawns them after clearing canBeDashAtk and completing the AI
 * task. The state returns to idle once the timer passes endTime, unless the move has hit.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NpcUltimateState : NpcBaseState {

    NpcControl _parent;

    float _runStateTime;

    UltimateMoveData stateData;
    /// <summary>
    /// Created once in the constructor and cleared on exit, so each use starts empty and no effect
    /// is despawned twice.
    /// </summary>
    List<Transform> prepareFxSpawn;
    List<Transform> auraFxSpawn;


    bool isSpawnProjectile;
    int spawnPrepareFxIndex, spawnAuraFxIndex;
    Vector3 atkDirection;

    bool hitUltimateMove;
    float _pushUltimateMoveSpd;

    BaseSkill superSkill;

    public NpcUltimateState(NpcControl fighter) {
        _stateID = StateID.UltimateMoveStateID;
        _parent = fighter;
        prepareFxSpawn = new List<Transform>();
        auraFxSpawn = new List<Transform>();
    }

    void AddPrefabs() {
        int max = stateData.prepareFx.Length;
        for (int i = 0; i < max; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.prepareFx[i].prefab, 1, 5);
        }
        max = stateData.auraFx.Length;
        for (int i = 0; i < max; i++) {
            _parent.effectSpam.AddNewPrefab(stateData.auraFx[i].prefab, 1, 5);
        }
        _parent.effectSpam.AddNewPrefab(stateData.projectile.prefab, 1, 1);
    }

    public override void LoadData() {
        stateData = _parent.currentPowerData.ultimateMoveData;
        AddPrefabs();
    }

    public override void EnterState() {
        _parent.KI -= stateData.kiCost;
        _parent.audioHandle.PlaySound(SoundIndex.KAKAROT);
        _parent.ForceFacingEnemy();

        _parent.animator.Play(AnimationIndex.ULTIMATE_SKILL);
        atkDirection = _parent.GetSkillDirection();

        _runStateTime = stateData.castTime;

        spawnAuraFxIndex = 0;
        spawnPrepareFxIndex = 0;

        isSpawnProjectile = false;
        hitUltimateMove = false;
    }

    public override void CheckNextState() {
        if (!hitUltimateMove && _runStateTime > stateData.endTime) {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState() {
        _parent.canBeDashAtk = false;
        _parent.aiControl.CompleteTask();
        if (auraFxSpawn.Count > 0) {
            _parent.effectSpam.DespawnPrefabs(auraFxSpawn);
            auraFxSpawn.Clear();
        }

        if (prepareFxSpawn.Count > 0) {
            _parent.effectSpam.DespawnPrefabs(prepareFxSpawn);
            prepareFxSpawn.Clear();
        }
    }

    public override bool CanEnterState() {
        // Example: KI 50 against kiCost 50 passes, and EnterState then leaves KI at 0.
        if (_parent.KI < stateData.kiCost) {
            return false;
        }
        return true;
    }

    void SpawnAuraEffect(int _index) {
        Transform item = _parent.effectSpam.SpawnPrefab(stateData.auraFx[_index].prefab);
        item.position = _parent.CalculatorSpawnPosition(stateData.auraFx[_index].offset);
        item.right = atkDirection;
        // Only effects not flagged isAutoDestroy are tracked, so ExitState despawns only those.
        if (!stateData.auraFx[_index].isAutoDestroy) {
            auraFxSpawn.Add(item);
        }
    }

    public override void ReloadState(ReloadStateParam reloadData) {
        if (reloadData == null) {
            return;
        }

        // reloadData must be a SuperSkillReloadParam; any other type makes the as-cast yield null,
        // and the next line throws. A null argument has already returned above.
        SuperSkillReloadParam param = reloadData as SuperSkillReloadParam;
        if (!param.isLosehitFight) {
            return;
        }

        SingletonMono<InGameGUI>.Instance.pushBtn.SetActive(false);
        // When isLosehitFight is set, the push button is hidden and the fighter takes the
        // ULTIMATE_MOVE_LOSE_HARD hit with a zero vector.
        _parent.OnGetHit(_parent.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE_HARD), Vector3.zero);
    }

    void SpawnPrepareEffect(int _index) {
        Transform item = _parent.effectSpam.SpawnPrefab(stateData.prepareFx[_index].prefab);
        item.position = _parent.CalculatorSpawnPosition(stateData.prepareFx[_index].offset);
        item.right = atkDirection;
        if (!stateData.prepareFx[_index].isAutoDestroy) {
            prepareFxSpawn.Add(item);
        }
    }

}
