/*
 * Handles a light hit. The fighter is pushed away from the opponent at pushForce, with speed
 * decaying in proportion until moveTime, then holds until stunTime before going idle. A dead
 * fighter goes to the dead state instead. A repeated hit through ReloadState restarts the push and
 * the timer but leaves the sorting order set on entry.
 */
using UnityEngine;

public class PlayerHitNormalState : BasicState 
{
	PlayerControl _parent;
	public HitData hitData;
	public Vector2 hitDirection;
	float _runStateTime;
	float _hitSpeed;
	
	public PlayerHitNormalState (PlayerControl fighter)
	{
		_stateID = StateID.HitNormalStateID;
		_parent = fighter;
	}

	public override void EnterState ()
	{
        _parent.ghostEffect.SetSprSortingOrder(0);
        _parent.ForceFacingEnemy();
		// hitData must be set before entry. Only Vertical and Parallel hit directions choose an
		// animation; any other value leaves the current one playing.
		if (hitData.hitDirection == HitDirection.Vertical)
		{
			_parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
		}
		else if (hitData.hitDirection == HitDirection.Parallel)
		{
			_parent.animator.Play(AnimationIndex.HIT_NORMAL_1);
		}
		hitDirection =_parent.GetOpDirection() * -1;
		_hitSpeed = hitData.pushForce;
		_runStateTime = 0;
	}
	public override void ReloadState (ReloadStateParam reloadData = null)
	{
		_parent.ForceFacingEnemy();
		if (hitData.hitDirection == HitDirection.Vertical)
		{
			_parent.animator.Play(AnimationIndex.HIT_NORMAL_0);
		}
		else if (hitData.hitDirection == HitDirection.Parallel)
		{
			_parent.animator.Play(AnimationIndex.HIT_NORMAL_1);
		}
		hitDirection =_parent.GetOpDirection() * -1;
		_hitSpeed = hitData.pushForce;
		_runStateTime = 0;
	}
	public override void ExcuseState ()
	{
		if (_runStateTime < hitData.moveTime) {
			_parent.moveHandler.move(hitDirection * _hitSpeed * Time.deltaTime);
			if(_hitSpeed>0)
			{
				// The decay is the same proportional rule as the heavy hit. Friction 6 at 60 fps
				// removes 10% of the speed each frame.
				_hitSpeed -= hitData.friction*_hitSpeed*Time.deltaTime;
			}
			else{_hitSpeed = 0;}
		}
		_runStateTime += Time.deltaTime;	
	}
	public override void ExitState ()
	{
        // Puts the ghost sprites' sorting order back to 2 after the 0 set on entry.
        _parent.ghostEffect.SetSprSortingOrder(2);
    }
	public override void CheckNextState ()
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
