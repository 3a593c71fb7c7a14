/*
 * Moves an NPC in the direction the AI writes into moveDirection. Each frame velocity eases toward
 * direction times moveSpeed, is applied through the move handler and read back from it, and the
 * NPC turns to face its opponent. The animation follows the dominant axis of moveDirection, and
 * grounded movement spawns dust or smoke at a throttled rate. LoadData replaces the default speed
 * with the current power data's move speed, and the AI is consulted every frame.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCMoveState : BasicState
{
    private NpcControl _parent;
    private Vector2 _velocity = Vector2.zero;
    private float smoothedMovementFactor = 20f;
    private Vector2 moveSpeed = new Vector2(150f, 100f);
    private float timeSpamFX;
    public Vector2 moveDirection = Vector2.zero;

    public override void ExitState()
    {
    }

    public override void LoadData()
    {
        moveSpeed = _parent.currentPowerData.moveSpd;
    }


    public override void EnterState()
    {

    }

    public override void ExcuseState()
    {
        // The lerp factor is deltaTime times 20: at 60 fps velocity closes a third of the gap per
        // frame, so from 0 toward 150 it reaches 50 on the first frame.
        _velocity.x = Mathf.Lerp(_velocity.x, moveDirection.x * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
        Vector3 opDirection = _parent.GetOpDirection();
        // Moving vertically toward the opponent's side adds 50 to vertical speed; moving away or
        // level uses the base speed.
        if (opDirection.y < 0f && moveDirection.y < 0f)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50f), Time.deltaTime * smoothedMovementFactor);
        }
        else if (opDirection.y > 0f && moveDirection.y > 0f)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50f), Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * moveSpeed.y, Time.deltaTime * smoothedMovementFactor);
        }

        _parent.moveHandler.move(_velocity * Time.deltaTime);
        // Read back from the move handler, so any collision it resolves carries into the next
        // frame's lerp.
        _velocity = _parent.moveHandler.velocity;
        _parent.UpdateFacingEnemy();
        UpdateAnimation();
    }

    private void UpdateAnimation()
    {
        // Ties go to the horizontal branch; moving toward the facing side counts as forward,
        // otherwise back. A zero direction changes no animation, and moving down while grounded
        // shows idle.
        if (Mathf.Abs(moveDirection.x) >= Mathf.Abs(moveDirection.y))
        {
            //#điều khiển animation 
            if (moveDirection.x > 0f)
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
            else if (moveDirection.x < 0f)
            {
                if (_parent.isFacingRight == false)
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
            if (moveDirection.y >= 0f)
            {
                _parent.animator.Play(AnimationIndex.MOVE_UP);
            }
            else
            {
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

        // timeSpamFX is a shared cooldown: forward dust at most every 0.1 s and back smoke every
        // 0.2 s, both only while grounded.
        if (timeSpamFX >= 0)
        {
            timeSpamFX -= Time.deltaTime;
        }
    }

    private void SpawmMoveForwardFX(bool isFlip)
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            timeSpamFX = 0.1f;
        }
    }

    private void SpawmMoveBackFX()
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }

    public override void CheckNextState()
    {
        //#kiem tra va tinh toan nuoc di
        _parent.aiControl.MoveStateThinking();
    }

    public NPCMoveState(NpcControl fighter)
    {
        _stateID = StateID.MoveStateID;
        _parent = fighter;
    }
}
