/*
 * Keeps an NPC idle, turning to face its opponent every frame and letting the AI choose the next
 * action every frame.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCIdleState : BasicState
{
    NpcControl _parent;

    public NPCIdleState(NpcControl fighter)
    {
        _stateID = StateID.IdleStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.IDLE);
    }

    public override void ExcuseState()
    {
        _parent.UpdateFacingEnemy();
    }

    public override void CheckNextState()
    {
        _parent.aiControl.IdleStateThinking();
    }

    public override void ExitState()
    {
    }
}
