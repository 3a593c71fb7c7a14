/*
 * Pushes an NPC back from a normal hit. hitData must be set before entering; entry and
 * ReloadState, for a further hit while stunned, pick the animation from the hit's direction, aim
 * the push away from the opponent and restart the timer at pushForce. The push slides for moveTime
 * with speed decaying in proportion to itself, then the NPC waits out stunTime before the AI task
 * ends, unless it died, in which case the dead state takes over.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCHitNormalState : BasicState
{
    private NpcControl _parent;
    public HitData hitData;
    public Vector2 hitDirection;
    private float _runStateTime;
    private float _hitSpeed;

    public NPCHitNormalState(NpcControl fighter)
    {
        _stateID = StateID.HitNormalStateID;
        _parent = fighter;
    }

    public override void ExcuseState()
    {
        if (_runStateTime < hitData.moveTime)
        {
            _parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
            if (_hitSpeed > 0f)
            {
                _hitSpeed -= hitData.friction * _hitSpeed * Time.deltaTime;
            }
            else
            {
                _hitSpeed = 0f;
            }
        }
        _runStateTime += Time.deltaTime;
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        // A hit direction other than Vertical or Horizontal leaves the current animation playing.
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
        else if (hitData.hitDirection == HitDirection.Horizontal)
        {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_1);
        }
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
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
        _parent.ghostEffect.SetSprSortingOrder(1);
    }

    public override void EnterState()
    {
        _parent.ForceFacingEnemy();
        if (hitData.hitDirection == HitDirection.Vertical)
        {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
        }
        else if (hitData.hitDirection == HitDirection.Horizontal)
        {
            _parent.animator.Play(AnimationIndex.HIT_NORMAL_1);
        }
        hitDirection = _parent.GetOpDirection() * -1f;
        _hitSpeed = hitData.pushForce;
        _runStateTime = 0f;
        // Only entry lowers the sort order; ReloadState leaves it as is, and ExitState resets it
        // to 1.
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.aiControl.ForceStopTask();
    }
}
