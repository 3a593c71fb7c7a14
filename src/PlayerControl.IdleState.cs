/*
 * Keeps the player idle. Entry plays the idle animation, and each update turns the player toward
 * the enemy.
 */
using UnityEngine;

public class PlayerIdleState2 : PlayerBaseState {

    PlayerControl _parent;

    public PlayerIdleState2(PlayerControl fighter) {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        _parent.animator.Play(AnimationIndex.IDLE);
    }

    public override void LoadData() {
    }

    public override void ExcuseState() {
        _parent.UpdateFacingEnemy();
    }

    public override void ExitState() {
    }
}
