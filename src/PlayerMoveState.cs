/*
 * Moves the fighter freely on both axes. Each frame the velocity eases toward input times
 * moveSpeed, with 50 extra vertical speed when the vertical input shares the sign of the opponent
 * direction's y. The move is applied through the move handler and the velocity is read back from
 * it. Animation and dust or smoke effects follow the input direction relative to facing. Input
 * leaves to block, charge, ki move, attack or dash in that order, and to idle when no direction is
 * held. LoadData must set moveSpeed first.
 */
using UnityEngine;

public class PlayerMoveState :BasicState
{
    PlayerControl _parent;
    Vector2 _velocity = Vector2.zero;
    float smoothedMovementFactor = 20f; //How fast the controller adjusts. Higher is faster.
    Vector2 moveSpeed;
    float timeSpamFX = 0;
    
    public PlayerMoveState (PlayerControl fighter)
	{
        _stateID = StateID.MoveStateID;
		_parent = fighter;
	}
	
    public override void ExitState ()
	{
	}
	public override void EnterState ()
	{
		// Starting from the handler's current velocity lets motion carry over from the previous
		// state instead of restarting from zero.
		_velocity =_parent.moveHandler.velocity;
	}

    void SpawmMoveForwardFX(bool isFlip)
    {
        // timeSpamFX limits the effects to the ground: forward dust at most every 0.1 s and
        // back-step smoke every 0.2 s.
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            timeSpamFX = 0.1f;
        }
    }
    void SpawmMoveBackFX()
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }

    void UpdateAnimation()
    {
        // Ties go to the horizontal axis, so a diagonal with equal components plays the forward or
        // back animation.
        if (Mathf.Abs(_parent.inputCtr.moveX) >= Mathf.Abs(_parent.inputCtr.moveY))
        {
            if (_parent.inputCtr.moveX > 0)
            {
                if (_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.MOVE_FORWARD);
                    SpawmMoveForwardFX(false);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
            }
            else if (_parent.inputCtr.moveX < 0)
            {
                if (!_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.MOVE_FORWARD);
                    SpawmMoveForwardFX(true);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
           
            }
        }
        else
        {
            if (_parent.inputCtr.moveY > 0)
            {
                _parent.animator.Play(AnimationIndex.MOVE_UP);
            }
            else if (_parent.inputCtr.moveY < 0)
            {
                // Holding down on the ground shows the idle pose rather than the downward move.
                if (_parent.moveHandler.isGrounded)
                {
                    _parent.animator.Play(AnimationIndex.IDLE);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.MOVE_DOWN);
                }
                    
            }
        }

        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.effectSpam.SpawnJumpFX();
        }

        // The countdown runs every frame, and the effect methods only fire once it has gone below
        // zero.
        if (timeSpamFX >= 0)
        {
            timeSpamFX -= Time.deltaTime;
        }
    }

    public override void ExcuseState ()
	{
        // The lerp factor is the frame time times 20, about a third per frame at 60 fps. For
        // example, 0 easing toward 300 becomes 100 on the first frame.
        _velocity.x = Mathf.Lerp(_velocity.x, _parent.inputCtr.moveX * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
        Vector3 opDirection = _parent.GetOpDirection();
        // The extra 50 of vertical speed applies only when the vertical input has the same sign as
        // the y of GetOpDirection.
        if(opDirection.y < 0 && _parent.inputCtr.moveY < 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * (moveSpeed.y+50), Time.deltaTime * smoothedMovementFactor);
        }
        else if (opDirection.y > 0 && _parent.inputCtr.moveY > 0)
        {

            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * (moveSpeed.y+50), Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
            _velocity.y = Mathf.Lerp(_velocity.y, _parent.inputCtr.moveY * moveSpeed.y, Time.deltaTime * smoothedMovementFactor);
        }



        _parent.moveHandler.move(_velocity * Time.deltaTime);
        // The velocity is read back so the handler's collision results feed the next frame's lerp.
        _velocity = _parent.moveHandler.velocity;
        _parent.UpdateFacingEnemy();
        UpdateAnimation();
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
			if(_parent.normalMoveState.CanEnterState()) _parent.ChangeState(_parent.normalMoveState);
		}
		else if (_parent.inputCtr.attack) {
			_parent.ChangeState(_parent.atkComboState[0]);
		}
		else if (_parent.inputCtr.teleport ){
         
            if (_parent.dashState.CanEnterState())
            {
                _parent.ChangeState(_parent.dashState);
            }
		 }
		else if (_parent.inputCtr.moveX == 0 && _parent.inputCtr.moveY == 0 ) {
			_parent.ChangeState(_parent.idleState);
		}
	}
	public override void LoadData ()
	{
		moveSpeed = _parent.currentPowerData.moveSpd;
	}
}
