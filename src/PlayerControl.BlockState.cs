/*
 * Keeps the player blocking while the block input is held. Entry plays a sound and the block
 * animation, a reload re-faces the enemy, and releasing the input returns to idle.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerBlockState2 : PlayerBaseState {

    PlayerControl _parent;

    public PlayerBlockState2(PlayerControl fighter) {
        _stateID = StateID.BlockStateID;
        _parent = fighter;
    }

    public override void ReloadState(ReloadStateParam reloadData = null) {
        _parent.ForceFacingEnemy();
    }

    public override void EnterState() {
        _parent.audioHandle.PlaySound(SoundIndex.JUMP);
        _parent.animator.Play(AnimationIndex.BLOCK);
    }

    public override void CheckNextState() {
        if (!_parent.inputCtr.blockHold) {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState() {
    }
}
