/*
 * Victory state. On entry it records the win and this fighter's HP in GameManager and stops facing
 * the enemy. A grounded fighter plays the win animation at once. An airborne fighter falls under
 * its own gravity and plays the win animation on the frame it lands.
 */
using UnityEngine;

public class PlayerWinState : BasicState
{
	private PlayerControl _parent;

	private float gravity;

	private UnityEngine.Vector2 _velocity;

	public PlayerWinState(PlayerControl fighter)
	{
		this.gravity = 500f;
		this._velocity = UnityEngine.Vector2.zero;
		this._stateID = StateID.NullStateID;
		this._parent = fighter;
	}

	public override void EnterState()
	{
		SingletonMono<GameManager>.Instance.isWin = true;
		SingletonMono<GameManager>.Instance.currentHP = this._parent.HP;
		this._parent.StopFacingEnemy();
		if (this._parent.moveHandler.isGrounded)
		{
			this._parent.animator.Play(AnimationIndex.WIN);
		}
		else
		{
			this._parent.animator.Play(AnimationIndex.MOVE_DOWN);
		}
	}

	public override void ExcuseState()
	{
		if (!this._parent.moveHandler.isGrounded)
		{
			// Gravity is 500 per second squared, so at a deltaTime of 0.02 vertical speed drops by
			// 10 each frame; after the move, velocity is taken back from moveHandler.
			this._velocity.y = this._velocity.y - this.gravity * UnityEngine.Time.deltaTime;
			this._parent.moveHandler.move(this._velocity * UnityEngine.Time.deltaTime);
			this._velocity = this._parent.moveHandler.velocity;
		}
		if (this._parent.moveHandler.becameGroundedThisFrame)
		{
			this._parent.animator.Play(AnimationIndex.WIN);
		}
	}
}
