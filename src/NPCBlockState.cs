/*
 * Holds the NPC in a block pose for a countdown. SetBlockTime only ever raises the remaining time,
 * so overlapping requests keep the longest; each frame subtracts elapsed time, and once it goes
 * negative the AI's current task is ended. ReloadState, called while already blocking, turns to
 * the opponent and lets the AI decide again.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCBlockState : BasicState
{

    private NpcControl _parent;
    private float blockTime;
    public NPCBlockState(NpcControl fighter)
    {
        _stateID = StateID.BlockStateID;
        _parent = fighter;
    }

    public void SetBlockTime(float time)
    {
        if (blockTime < time)
        {//set time bat dau
            blockTime = time;
        }
    }

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
        _parent.aiControl.BlockStateThinking();
    }

    public override void EnterState()
    {
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
        _parent.animator.Play(AnimationIndex.BLOCK);
    }

    public override void ExcuseState()
    {
        blockTime -= Time.deltaTime;
    }

    public override void ExitState()
    {

    }

    public override void CheckNextState()
    {
        if (blockTime < 0f)
        {//ngung block quay lai ai data
            _parent.aiControl.EndCurrentTask();
        }
    }
}
