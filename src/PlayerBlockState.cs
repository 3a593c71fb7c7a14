/*
 * Holds a guard pose while the block input is held and turns to face the enemy again on each
 * reload. It returns to idle on the first check after the input is released.
 */
using UnityEngine;

public class PlayerBlockState : BasicState 
{
	PlayerControl _parent;
    public PlayerBlockState(PlayerControl fighter)
	{
		_stateID = StateID.BlockStateID;
		_parent = fighter;
	}

    public override void ReloadState(ReloadStateParam reloadData = null)
    {
        _parent.ForceFacingEnemy();
    }
	public override void EnterState ()
	{
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
		_parent.animator.Play (AnimationIndex.BLOCK);
	}
	public override void CheckNextState ()
	{
		if (!_parent.inputCtr.blockHold) {
			_parent.ChangeState(_parent.idleState);
		}
	}
	public override void ExitState ()
	{
	}
}
