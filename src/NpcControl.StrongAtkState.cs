/*
 * Runs an NPC's super move in two phases. Entry starts the dash phase: the timer goes to zero,
 * push speed to spdMax, the attack direction is captured, and the ghost trail, push sound and a
 * short camera shake play. ReloadState switches to the strike phase: it marks the opponent as hit,
 * sets the timer to castTime, stops the trail and plays the attack animation and sound. The AI is
 * consulted only after the strike, once the timer passes endAtkTime.
 */
using UnityEngine;

public class NpcSuperMoveState : NpcBaseState {

    NpcControl _parent;

    float _runStateTime;

    float _pushSpeed;

    Vector2 _atkDirection;

    bool _isHitOP;

    SuperMoveData stateData;

    public NpcSuperMoveState(NpcControl fighter) {
        _stateID = StateID.SuperMoveStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        _runStateTime = 0;
        _pushSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;

        _parent.animator.Play(AnimationIndex.SUPER_ATK_DASH);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(stateData.pushSound);
        SingletonMono<CameraFxHandle>.Instance.ShakeShort();
    }

    public override void LoadData() {
        stateData = _parent.currentPowerData.superMoveData;
    }

    public override void ReloadState(ReloadStateParam reloadData) {
        _isHitOP = true;
        _runStateTime = stateData.castTime;
        _parent.ghostEffect.StopGhostFx();
        _parent.animator.Play(AnimationIndex.SUPER_ATK);
        _parent.audioHandle.PlaySound(stateData.atkSound);
    }

    public override void CheckNextState() {
        if (_isHitOP && _runStateTime > stateData.endAtkTime) {
            _parent.aiControl.StrongAtkThinging();
        }
    }

    public override void ExitState() {
        _parent.ghostEffect.StopGhostFx();
    }
}
