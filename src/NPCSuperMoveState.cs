/*
 * Drives an NPC's dash attack. Entering fixes the attack direction, starts the ghost trail and
 * shakes the camera. Each frame then pushes the NPC along that direction at a speed that decays by
 * friction. ReloadState marks a hit, restarts the timer and plays the strike animation, and the AI
 * follows up after the attack end time. A dash that never hits ends the AI task after its move end
 * time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class NPCSuperMoveState : BasicState 
{
	private NpcControl _parent;
	private float _runStateTime;
	private float _pushSpeed;
	private Vector2 _atkDirection;
	private bool _isHitOP;
	private SuperMoveData stateData;

	public override void EnterState ()
	{
		_runStateTime = 0.0f;
		_pushSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection ();
		_isHitOP = false;
		_parent.animator.Play (AnimationIndex.SUPER_ATK_DASH);
		_parent.ghostEffect.RunGhostFx (_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound (stateData.pushSound);
		SingletonMono<CameraFxHandle>.Instance.ShakeShort ();
	}

	public override void LoadData()
	{
		stateData = _parent.currentPowerData.superMoveData;
	}

	public NPCSuperMoveState(NpcControl fighter)
	{
		_atkDirection = Vector2.zero;
		_stateID = StateID.SuperMoveStateID;
		_parent = fighter;
	}

	public override void ReloadState (ReloadStateParam reloadData)
	{
		_isHitOP = true;
		_runStateTime = 0.0f;
		_parent.ghostEffect.StopGhostFx ();
		_parent.animator.Play (AnimationIndex.SUPER_ATK);
		_parent.audioHandle.PlaySound (stateData.atkSound);
	}

	public override void ExcuseState()
	{
		if (!_isHitOP && _runStateTime < stateData.moveTime)
		{		
			Vector2 _pushVelocity = _atkDirection * _pushSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(_pushVelocity);
			if (_pushSpeed > 0.0f) 
			{
				// Decay is proportional to the current speed: friction 2 at 60 frames per second
				// removes about 3.3% of the speed each frame, so the speed approaches zero without
				// reaching it.
				_pushSpeed -= stateData.friction * _pushSpeed * Time.deltaTime;
			}
			else 
			{
				_pushSpeed = 0.0f;
			}
		} 
		else 
		{
			_parent.ghostEffect.StopGhostFx ();
		}

		_runStateTime += Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (_isHitOP) 
		{
			if (_runStateTime > stateData.endAtkTime)
			{
				_parent.aiControl.StrongAtkThinging ();
			}
		} 
		else
		{
			if (_runStateTime > stateData.endMoveTime)
			{
				_parent.aiControl.EndCurrentTask ();
			}
		}
	}

	public override void ExitState()
	{
		_parent.ghostEffect.StopGhostFx ();
	}
}
