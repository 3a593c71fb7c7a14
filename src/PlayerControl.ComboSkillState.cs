/*
 * Holds one step of the player's attack combo, chosen by the index given at construction. LoadData
 * reads that step from atkData, so the index must be in range. ReloadState records whether the
 * attack hit the opponent or a block. On exit, a hit restores KI if it is below the maximum, and
 * the ghost trail stops.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerAttackState : PlayerBaseState {

    int _comboIndex;

    PlayerControl _parent;

    float _runStateTime;

    AtkStateData stateData;

    float _atkSpeed;

    bool _isHitOP;
    bool _isHitBlock;

    Vector2 _atkDirection;

    public PlayerAttackState(PlayerControl fighter, int comboIndex) {
        _stateID = StateID.AtkComboStateID;
        _parent = fighter;
        _comboIndex = comboIndex;
    }

    public override void LoadData() {
        stateData = _parent.currentPowerData.atkData[_comboIndex];
    }

    public override void ReloadState(ReloadStateParam reloadData) {
        // reloadData must be an AtkReloadParam; otherwise param is null and reading it throws.
        AtkReloadParam param = reloadData as AtkReloadParam;

        _isHitOP = param.isHitOP;
        _isHitBlock = param.isHitBlock;
    }

    public override void ExitState() {
        if (_isHitOP && _parent.KI < _parent.currentPowerData.maxKI) {
            _parent.RecoveryKI();
        }
        _parent.ghostEffect.StopGhostFx();
    }
}
