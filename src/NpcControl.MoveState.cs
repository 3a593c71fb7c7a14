/*
 * Moves an NPC along moveDirection with smoothed velocity. Each update eases horizontal velocity
 * toward the direction times the power's move speed. Vertical velocity is eased only when both the
 * opponent direction and the move direction point downward; otherwise its last value is kept.
 * LoadData must run first to load moveSpeed.
 */
using UnityEngine;


public class NpcMoveState : NpcBaseState {

    NpcControl _parent;

    Vector2 _velocity;
    float smoothedMovementFactor = 20f;
    Vector2 moveSpeed;
    float timeSpamFX;

    public Vector2 moveDirection;

    public NpcMoveState(NpcControl fighter) {
        _stateID = StateID.MoveStateID;
        _parent = fighter;
    }

    public override void CheckNextState() {
        _parent.aiControl.MoveStateThinking();
    }

    public override void ExcuseState() {
        // Lerp with Time.deltaTime * smoothedMovementFactor. With a factor of 20 and a 0.016 s
        // frame, the velocity closes 32% of the gap to its target per frame.
        _velocity.x = Mathf.Lerp(_velocity.x, moveDirection.x * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
        Vector3 opDirection = _parent.GetOpDirection();
        if (opDirection.y < 0f && moveDirection.y < 0f) {
            // Example: moveSpeed.y 100 and moveDirection.y -1 give a target of -150. Mathf.Lerp
            // clamps its factor to 1, so frames of 0.05 s or longer snap velocity straight to its
            // target.
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50f), Time.deltaTime * smoothedMovementFactor);
        }
        _parent.moveHandler.move(_velocity * Time.deltaTime);
    }

    void UpdateAnimation() {
        // Forward animation and dust play only when horizontal motion dominates and the fighter
        // moves right while facing right.
        if (Mathf.Abs(moveDirection.x) >= Mathf.Abs(moveDirection.y) && moveDirection.x > 0f && _parent.isFacingRight) {
            _parent.animator.Play(AnimationIndex.MOVE_FORWARD);
            SpawmMoveForwardFX(false);
        }
    }

    public override void LoadData() {
        moveSpeed = _parent.currentPowerData.moveSpd;
    }

    void SpawmMoveBackFX() {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0f) {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }

    public override void EnterState() {
    }

    void SpawmMoveForwardFX(bool isFlip) {
        // Spawns only on the ground and while timeSpamFX is below zero, then sets it to 0.1 s; the
        // back smoke uses 0.2 s.
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0f) {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            timeSpamFX = 0.1f;
        }
    }

    public override void ExitState() {
    }
}
