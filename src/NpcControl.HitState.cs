/*
 * Handles an NPC being hit. The normal-hit state faces the enemy and plays a vertical-hit
 * animation only for vertical hits. On each update it slides the fighter along hitDirection, with
 * speed decaying by friction until moveTime passes. The hard-hit state opens the fighter to dash
 * attacks, lowers its sprite sorting order, runs the ghost trail, loads push speed and direction,
 * and stops the AI's task; exit undoes these. Both states go to the dead state when the fighter is
 * dead.
 */
using UnityEngine;

public class NpcHitNormalState : NpcBaseState {

    NpcControl _parent;

    /// <summary>
    /// Read on entry but never set in this class, so the caller must assign it before entering.
    /// </summary>
    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;
    float _hitSpeed;

    public NpcHitNormalState(NpcControl fighter) {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical) {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
    }

    public override void ExcuseState() {
        if (_runStateTime < hitData.moveTime) {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0f) {
                // Example: friction 5, speed 10 and a 0.02 s frame drop the speed by 1 to 9. Each
                // frame removes a fraction of the current speed, not a fixed amount.
                _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
            }
        }
        _runStateTime += Time.deltaTime;
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical) {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
    }

    public override void CheckNextState() {
        if (_parent.isDead) {
            _parent.ChangeState(_parent.deadState);
        }
    }

    public override void ExitState() {
        _parent.ghostEffect.SetSprSortingOrder(1);
    }
}

public class NpcHitHardState : NpcBaseState {

    NpcControl _parent;

    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;
    float _hitSpeed;

    public NpcHitHardState(NpcControl fighter) {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        // Lets the opponent's dash state be entered; ExitState clears it again.
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();

        _parent.animator.Play(AnimationIndex.HIT_HARD);
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);

        _hitSpeed = hitData.pushForce;
        _runStateTime = 1407f;
        // Entry scales the opponent direction by -230, which reverses it, while ReloadState scales
        // it by 910.
        hitDirection = _parent.GetOpDirection() * -230f;
        // Stops the AI's running task when the hard hit lands.
        _parent.aiControl.ForceStopTask();
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.animator.Play(AnimationIndex.HIT_HARD);

        _parent.UpdateFacingEnemy();

        hitDirection = _parent.GetOpDirection() * 910f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 464f;
    }

    public override void CheckNextState() {
        if (_parent.isDead) {
            _parent.ChangeState(_parent.deadState);
        }
    }

    public override void ExitState() {
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder(1);
    }
}
