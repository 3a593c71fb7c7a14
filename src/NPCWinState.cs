/*
 * Holds an NPC in its victory pose. Entering clears the game manager's isWin flag and stops facing
 * the enemy. An NPC still in the air plays the falling animation, falls under a fixed gravity of
 * 500 each frame using the move handler's resulting velocity, and switches to the win animation on
 * the frame it lands.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NPCWinState : BasicState 
{
	private NpcControl _parent;
	readonly float gravity;
	Vector2 _velocity;

	public override void EnterState ()
	{
		SingletonMono<GameManager>.Instance.isWin = false;
		_parent.StopFacingEnemy ();

		if (_parent.moveHandler.isGrounded) 
		{
			_parent.animator.Play (AnimationIndex.WIN);
		} 
		else 
		{
			_parent.animator.Play (AnimationIndex.MOVE_DOWN);
		}
	}

	public override void ExcuseState()
	{
		if (!_parent.moveHandler.isGrounded) 
		{
			_velocity.y -= gravity * Time.deltaTime;
			_parent.moveHandler.move(_velocity * Time.deltaTime);
			_velocity = _parent.moveHandler.velocity;
		}

		if (_parent.moveHandler.becameGroundedThisFrame) 
		{
			_parent.animator.Play (AnimationIndex.WIN);
		}
	}

	public NPCWinState(NpcControl fighter)
	{
		gravity = 500.0f;
		_velocity = Vector2.zero;
		_stateID = StateID.NullStateID;
		_parent = fighter;
	}
}
