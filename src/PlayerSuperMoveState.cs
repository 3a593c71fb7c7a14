/// <summary>
/// Dash-then-strike special move. On entry it sets the push speed to spdMax, fixes the attack
/// direction, and starts the dash animation, ghost trail, sound and a short camera shake.
/// ExcuseState moves the fighter along that direction with decaying speed until moveTime passes or
/// ReloadState reports a hit. A hit resets the timer and switches to the strike animation and
/// sound. CheckNextState returns to idle after endAtkTime if it hit, otherwise after endMoveTime.
/// </summary>
public class PlayerSuperMoveState : BasicState
{
	private PlayerControl _parent;

	private float _runStateTime;

	private float _pushSpeed;

	private UnityEngine.Vector2 _atkDirection = UnityEngine.Vector2.zero;

	private bool _isHitOP;

	private SuperMoveData stateData;

	public PlayerSuperMoveState(PlayerControl fighter)
	{
		this._stateID = StateID.SuperMoveStateID;
		this._parent = fighter;
	}

	public override void LoadData()
	{
		this.stateData = this._parent.currentPowerData.superMoveData;
	}

	public override void EnterState()
	{
		this._runStateTime = 0f;
		this._pushSpeed = this.stateData.spdMax;
		this._atkDirection = this._parent.GetAtkDirection();
		this._isHitOP = false;
		this._parent.animator.Play(AnimationIndex.SUPER_ATK_DASH);
		this._parent.ghostEffect.RunGhostFx(this._parent.currentPowerData.ghostColor);
		this._parent.audioHandle.PlaySound(this.stateData.pushSound);
		SingletonMono<CameraFxHandle>.Instance.ShakeShort();
	}

	public override void ReloadState(ReloadStateParam reloadData)
	{
		this._isHitOP = true;
		this._runStateTime = 0f;
		this._parent.ghostEffect.StopGhostFx();
		this._parent.animator.Play(AnimationIndex.SUPER_ATK);
		this._parent.audioHandle.PlaySound(this.stateData.atkSound);
	}

	public override void ExcuseState()
	{
		if (!this._isHitOP && this._runStateTime < this.stateData.moveTime)
		{
			UnityEngine.Vector2 moveDis = this._atkDirection * this._pushSpeed * UnityEngine.Time.deltaTime;
			this._parent.moveHandler.moveATK(moveDis);
			if (this._pushSpeed > 0f)
			{
				// While positive, speed loses a friction * deltaTime share of itself each frame:
				// spdMax 100, friction 5 and deltaTime 0.02 give 100, 90, 81.
				this._pushSpeed -= this.stateData.friction * this._pushSpeed * UnityEngine.Time.deltaTime;
			}
			else
			{
				this._pushSpeed = 0f;
			}
		}
		else
		{
			// Once movement has ended, the ghost trail is stopped on every frame.
			this._parent.ghostEffect.StopGhostFx();
		}
		this._runStateTime += UnityEngine.Time.deltaTime;
	}

	public override void CheckNextState()
	{
		if (this._isHitOP)
		{
			if (this._runStateTime > this.stateData.endAtkTime)
			{
				this._parent.ChangeState(this._parent.idleState);
			}
		}
		else if (this._runStateTime > this.stateData.endMoveTime)
		{
			this._parent.ChangeState(this._parent.idleState);
		}
	}

	public override void ExitState()
	{
		this._parent.ghostEffect.StopGhostFx();
	}
}
