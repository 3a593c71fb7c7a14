/*
 * Holds the standing pose, turns toward the enemy every frame, and sends input to other states.
 * The order of priority is block, charge, ki move, first combo step, movement, then teleport dash.
 */
using UnityEngine;

public class PlayerIdleState :BasicState
{
    PlayerControl _parent;
    
    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.IDLE);
    }

    public override void LoadData()
    {
    }

    public PlayerIdleState (PlayerControl fighter)
	{
		_stateID = StateID.IdleStateID;
		_parent = fighter;
	}
	public override void ExcuseState ()
	{
        _parent.UpdateFacingEnemy();
    }
	public override void CheckNextState ()
	{
		if (_parent.inputCtr.blockHold) {
			_parent.ChangeState(_parent.blockState);
		}
		else if (_parent.inputCtr.charge) {
			_parent.ChangeState(_parent.chargeEnergyState);
		}
		else if (_parent.inputCtr.ki) {
			// The ki move and the dash are gated by CanEnterState. If that refuses, the fighter
			// stays idle, and lower-priority inputs on the same frame are ignored because the
			// else-if chain has already matched.
			if(_parent.normalMoveState.CanEnterState())
			{
				_parent.ChangeState(_parent.normalMoveState);
			}
		}
		else if (_parent.inputCtr.attack) {
			_parent.ChangeState(_parent.atkComboState[0]);
		}
		else if (_parent.inputCtr.moveX!=0 || _parent.inputCtr.moveY!=0) {
			_parent.ChangeState(_parent.moveState);
		}
        else if (_parent.inputCtr.teleport)
        {
            if (_parent.dashState.CanEnterState()) _parent.ChangeState(_parent.dashState);
        }
		
	}
	public override void ExitState ()
	{
	}
}
