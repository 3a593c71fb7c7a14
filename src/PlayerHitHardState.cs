/*
 * Handles a heavy hit. The fighter is knocked away from the opponent at pushForce, the speed
 * decays with it, and the direction flips off walls and the ceiling until moveTime. While in this
 * state the fighter is open to the opponent's dash attack. hitData must be set before EnterState
 * or ReloadState, since both restart the push from it. Landing plays the dead pose and closes the
 * dash window. A dead fighter moves to the dead state; otherwise the fighter goes idle after
 * stunTime.
 */
using UnityEngine;

public class PlayerHitHardState : BasicState
{
    PlayerControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;
    float _runStateTime;
    float _hitSpeed;
    public override void EnterState()
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.HIT_HARD);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        // Sorting order 0 is used for the ghost trail's sprites while hit, and ExitState puts it
        // back to 2.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;
        // The opponent direction is negated, so the knockback points away from the attacker.
        hitDirection = _parent.GetOpDirection() * -1;
    }
    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        // A new knockback opens the dash-attack window again, even after a landing closed it.
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.animator.Play(AnimationIndex.HIT_HARD);
        _parent.UpdateFacingEnemy();
        hitDirection = _parent.GetOpDirection() * -1;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0;
    }
    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            if (_parent.moveHandler.hitWall)
            {
                // Touching a wall mirrors the horizontal push and touching the ceiling mirrors the
                // vertical one, so the fighter bounces instead of sliding along.
                hitDirection.x = -hitDirection.x;
            }
            if (_parent.moveHandler.hitSky)
            {
                hitDirection.y = -hitDirection.y;
            }


            if (_parent.moveHandler.becameGroundedThisFrame)
            {
                // On landing the horizontal push is cleared, so only vertical motion remains for
                // the rest of moveTime.
                hitDirection.x = 0;
                _parent.animator.Play(AnimationIndex.DEAD);
                _parent.effectSpam.SpawnGroundSmashFX();
                _parent.UpdateFacingEnemy();
                _parent.canBeDashAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            }
           

            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);

            if (_hitSpeed > 0)
            {
                // The speed decays in proportion to itself. Friction 5 at 60 fps removes about 8%
                // per frame, taking 1000 to about 917.
                _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0;
            }
        }
        else
        {
            _parent.ghostEffect.StopGhostFx();
        }
        _runStateTime += Time.deltaTime;
    }
    public PlayerHitHardState(PlayerControl fighter)
    {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }
    public override void ExitState()
    {
        // Closing canBeDashAtk on exit limits the dash-attack window to this state.
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder(2);
    }
    public override void CheckNextState()
    {
        if (_parent.isDead)
        {
            _parent.ChangeState(_parent.deadState);
            return;
        }
        if (_runStateTime > hitData.stunTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
    }
}
