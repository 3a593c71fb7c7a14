/*
 * Keeps an NPC idle. Entry plays the idle animation, each update turns it toward the enemy, and
 * each check lets the AI pick the next state.
 */
using UnityEngine;

public class NpcIdleState : NpcBaseState {

    NpcControl _parent;

    public NpcIdleState(NpcControl fighter) {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
    }

    public override void ExitState() {
        
    }

    public override void EnterState() {
        _parent.animator.Play(AnimationIndex.IDLE);
    }

    public override void ExcuseState() {
        _parent.UpdateFacingEnemy();
    }

    public override void CheckNextState() {
        _parent.aiControl.IdleStateThinking();
    }
}
