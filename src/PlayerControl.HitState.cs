/*
 * Handles the player being hit. The hard-hit state opens the player to dash attacks, faces the
 * enemy, runs the ghost trail, drops the sprite sorting order to 0, and loads push speed and
 * direction. Its exit restores sorting order 2 and closes the dash window. The normal-hit state
 * plays a vertical-hit animation for vertical hits. On each update it slides the player along
 * hitDirection, with friction-decayed speed, until moveTime passes. Both states switch to the dead
 * state when the player is dead.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerHitHardState2 : PlayerBaseState {

    PlayerControl _parent;

    /// <summary>
    /// Read on entry but never set in this class, so the caller must assign it before entering.
    /// </summary>
    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;

    float _hitSpeed;

    public PlayerHitHardState2(PlayerControl fighter) {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();

        _parent.animator.Play(AnimationIndex.HIT_HARD);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.ghostEffect.SetSprSortingOrder(0);

        _hitSpeed = hitData.pushForce;
        // Entry sets the timer to -146 and scales the opponent direction by 386; ReloadState uses
        // -1472 and 1380.
        _runStateTime = -146f;
        hitDirection = _parent.GetOpDirection() * 386f;
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.animator.Play(AnimationIndex.HIT_HARD);

        _parent.UpdateFacingEnemy();

        hitDirection = _parent.GetOpDirection() * 1380f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = -1472f;
    }

    public override void ExitState() {
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder(2);
    }

    public override void CheckNextState() {
        if (_parent.isDead) {
            _parent.ChangeState(_parent.deadState);
        }
    }
}

public class PlayerHitNormalState2 : PlayerBaseState {

    PlayerControl _parent;

    public HitData hitData;
    public Vector2 hitDirection;

    float _runStateTime;

    float _hitSpeed;

    public PlayerHitNormalState2(PlayerControl fighter) {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical) {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical) {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
    }

    public override void ExitState() {
        _parent.ghostEffect.SetSprSortingOrder(2);
    }

    public override void CheckNextState() {
        if (_parent.isDead) {
            _parent.ChangeState(_parent.deadState);
        }
    }

    public override void ExcuseState() {
        if (_runStateTime < hitData.moveTime) {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0f) {
                // Example: friction 4, speed 20 and a 0.025 s frame remove 2, leaving 18; the loss
                // is proportional to the current speed.
                _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
            }
        }
        // The timer keeps running past moveTime, and since it only grows, the slide does not
        // resume.
        _runStateTime += Time.deltaTime;
    }
}
