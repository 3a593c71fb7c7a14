/*
 * Plays an NPC's death. Dying on the ground plays the dead pose, ground-smash effect and sound at
 * once; dying in the air starts a fall with a ghost trail, thrown 500 units per second away from
 * the side it faces, and runs the same landing sequence on the frame it touches down. Both paths
 * flag the in-game GUI to start its dead display.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCDeadState : BasicState
{
    private NpcControl _parent;
    private float gravity = 900f;
    private float friction = 300f;
    private Vector2 _velocity = Vector2.zero;

    public override void ExcuseState()
    {
        //#nếu chưa chạm đất thì rơi
        if (!_parent.moveHandler.isGrounded)
        {
            //xử lý rơi
            _velocity.y -= gravity * Time.deltaTime;
            // Gravity adds 900 per second of downward speed. Horizontal speed decays by 300 per
            // second toward 0, whichever way the knock-back goes.
            if (_velocity.x > 0f)
            {
                _velocity.x = _velocity.x - friction * Time.deltaTime;
            }
            else if (_velocity.x < -friction * Time.deltaTime)
            {
                _velocity.x = _velocity.x + friction * Time.deltaTime;
            }
            else
            {
                _velocity.x = 0f;
            }
            _parent.moveHandler.move(_velocity * Time.deltaTime);
            // Velocity is read back from the move handler, so whatever collision it resolves
            // carries into the next frame.
            _velocity = _parent.moveHandler.velocity;
        }

        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.ghostEffect.StopGhostFx();
            _parent.animator.Play(AnimationIndex.DEAD);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            SingletonMono<InGameGUI>.Instance.startShowDeadOne = true;
        }
    }

    public override void EnterState()
    {
        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.DEAD);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            SingletonMono<InGameGUI>.Instance.startShowDeadOne = true;
        }
        else
        {
            _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
            _parent.animator.Play(AnimationIndex.FALL);
            if (_parent.isFacingRight)
            {
                _velocity.x = -500f;
            }
            else
            {
                _velocity.x = 500f;
            }
        }
    }

    public NPCDeadState(NpcControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }
}
