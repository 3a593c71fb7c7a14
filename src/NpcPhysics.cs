/*
 * Holds private NPC motion state: owning NpcControl, gravity, friction and 2D velocity.
 */
using UnityEngine;

public class NpcPhysics
{
	private NpcControl _parent;

	private float gravity;

	private float friction;

	private Vector2 _velocity;
}
