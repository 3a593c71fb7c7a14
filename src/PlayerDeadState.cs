/*
 * Plays the fighter's death. If grounded on entry, the dead pose, ground-smash effect, sound and
 * the GUI death flag happen at once. If airborne, the fighter falls with a ghost trail under
 * gravity 900 and is pushed 500 units per second away from the side it faces. Horizontal friction
 * of 300 slows that push until the move handler reports a landing, and the landing triggers the
 * same grounded effects.
 */
using UnityEngine;

public class PlayerDeadState : BasicState
{
    PlayerControl _parent;
    float gravity = 900;
    float friction = 300;
    Vector2 _velocity;
    public PlayerDeadState(PlayerControl fighter)
    {
        _velocity = Vector2.zero;
        _stateID = StateID.NullStateID;
        _parent = fighter;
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
            if(_parent.isFacingRight)
            {
                // Facing right gives a leftward push of -500, so the body is thrown backwards.
                _velocity.x =-500;
            }
            else
            {
                _velocity.x = 500;
            }
        }
    }

    public override void ExcuseState()
    {
        if (!_parent.moveHandler.isGrounded)
        {
            _velocity.y -= gravity * Time.deltaTime;
            if(_velocity.x >0)
            {
                _velocity.x -= friction * Time.deltaTime;
            }
            else if (_velocity.x < -friction * Time.deltaTime)
            {
                _velocity.x += friction * Time.deltaTime;
            }
            else
            {
                _velocity.x = 0;
            }
            _parent.moveHandler.move(_velocity * Time.deltaTime);
            // Velocity is read back from the move handler, so collisions it resolved carry into
            // the next frame.
            _velocity = _parent.moveHandler.velocity;
        }
        
        // The landing effects depend on the move handler's becameGroundedThisFrame flag, so they
        // play on the frame it reports the landing.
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
}
