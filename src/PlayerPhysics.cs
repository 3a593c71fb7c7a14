/*
 * Holds private player motion state: owning PlayerControl, gravity, friction and 2D velocity.
 */
using UnityEngine;

public class PlayerPhysics
{
	private PlayerControl _parent;

	private float gravity;

	private float friction;

	private Vector2 _velocity;
}
