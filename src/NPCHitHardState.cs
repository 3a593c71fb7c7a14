/*
 * Knocks an NPC back from a heavy hit. hitData must be set before entry; entry and ReloadState,
 * for a repeated hit, face the opponent, play the hit animation and restart the push away from the
 * opponent at pushForce. While moveTime lasts the NPC slides, bouncing off walls and the ceiling,
 * and touching ground flattens it into the dead pose with a ground smash. It stays open to dash
 * attacks until it lands or leaves. After stunTime the AI task ends, or the dead state takes over
 * if the NPC died.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCHitHardState : BasicState
{
    private NpcControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;
    private float _runStateTime;
    private float _hitSpeed;

    public NPCHitHardState(NpcControl fighter)
    {
        _stateID = StateID.HitHardStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.animator.Play(AnimationIndex.HIT_HARD);
        // Sort order is lowered for the duration of the hit; ExitState restores it to 1.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
        hitDirection = _parent.GetOpDirection() * -1f;
        // Entering cancels whatever task the AI was running.
        _parent.aiControl.ForceStopTask();
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.canBeDashAtk = true;
        _parent.ForceFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.animator.Play(AnimationIndex.HIT_HARD);
        _parent.UpdateFacingEnemy();
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            if (_parent.moveHandler.hitWall)
            {
                hitDirection.x = -hitDirection.x;
            }
            if (_parent.moveHandler.hitSky)
            {
                hitDirection.y = -hitDirection.y;
            }
            if (_parent.moveHandler.becameGroundedThisFrame)
            {
                hitDirection.x = 0f;
                _parent.animator.Play(AnimationIndex.DEAD);
                _parent.effectSpam.SpawnGroundSmashFX();
                _parent.UpdateFacingEnemy();
                _parent.canBeDashAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            }
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0f)
            {
                // Decay is proportional to current speed, so it is roughly exponential: with
                // friction 5 at 60 fps speed drops about 8% a frame.
                _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else { _hitSpeed = 0f; }
        }
        else
        {
            //là effecthandle đi kèm 
            _parent.ghostEffect.StopGhostFx();
        }

        _runStateTime += Time.deltaTime;

    }

    public override void CheckNextState()
    {
        if (_parent.isDead)
        {
            _parent.ChangeState(_parent.deadState);
        }
        else if (_runStateTime > hitData.stunTime)
        {
            _parent.aiControl.EndCurrentTask();
        }
    }

    public override void ExitState()
    {
        _parent.canBeDashAtk = false;
        _parent.ghostEffect.StopGhostFx();
        _parent.ghostEffect.SetSprSortingOrder(1);
    }
}
