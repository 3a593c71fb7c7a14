/*
 * Drives one step of a four-step melee combo. The combo index picks the attack data, the animation
 * and the next step. On entry the fighter lunges along the attack direction at spdMax, and the
 * speed falls by friction each second. A hit on the opponent or on a block, reported through
 * ReloadState, ends the lunge early. After changeTime an attack input moves on to the next combo
 * instance, and after endTime the fighter goes to move or idle. LoadData must run before
 * EnterState, because EnterState reads the loaded attack data.
 */
using UnityEngine;

public class PlayerAtkComboState :BasicState
{
	int _comboIndex;
	PlayerControl _parent;
	float _runStateTime;
	AtkStateData stateData;

	float _atkSpeed;

	bool _isHitOP,_isHitBlock;
	Vector2 _atkDirection;

	public PlayerAtkComboState (PlayerControl fighter,int comboIndex)
	{
		_stateID = StateID.AtkComboStateID;
		_parent =fighter;
		_comboIndex = comboIndex;
		_atkDirection = Vector2.zero;
	}
	public override void LoadData ()
	{
		// The combo index, 0 to 3 for the steps with animations, selects this step's entry, so the
		// power level's atkData array needs an entry at that index.
		stateData = _parent.currentPowerData.atkData[_comboIndex];
	}
	public override void EnterState ()
	{
		_runStateTime = 0;
		_atkSpeed = stateData.spdMax;
		_atkDirection = _parent.GetAtkDirection();
		_isHitOP = false;
		_isHitBlock = false;
		switch(_comboIndex)
		{
		case 0:
			_parent.animator.Play(AnimationIndex.ATK_COMBO_0);
			break;
		case 1:
			_parent.animator.Play(AnimationIndex.ATK_COMBO_1);
			break;
		case 2:
			_parent.animator.Play(AnimationIndex.ATK_COMBO_2);
			break;
		case 3:
			_parent.animator.Play(AnimationIndex.ATK_COMBO_3);
			break;
		default:
			break;
		}
		_parent.UpdateFacingEnemy();
		_parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
		_parent.audioHandle.PlaySound(stateData.atkSound);
	}
	public override void ReloadState (ReloadStateParam reloadData)
	{
		// The cast expects an AtkReloadParam. The two flags it copies freeze the lunge in
		// ExcuseState and decide the KI recovery in ExitState.
		AtkReloadParam reloadParam = reloadData as AtkReloadParam;
		_isHitOP = reloadParam.isHitOP;
		_isHitBlock = reloadParam.isHitBlock;
	}
	public override void ExcuseState ()
	{
		// The lunge only runs while nothing has been hit and moveTime has not passed. On every
		// later frame the else branch stops the ghost trail.
		if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime) {
			Vector2 moveValue = _atkDirection *_atkSpeed * Time.deltaTime;
			_parent.moveHandler.moveATK(moveValue);
			if(_atkSpeed>0)
			{
				// Speed drops linearly at friction units per second. For example, spdMax 600 with
				// friction 2000 loses about 33 per frame at 60 fps and reaches zero after about
				// 0.3 s.
				_atkSpeed -= stateData.friction*Time.deltaTime;
			}
			else {_atkSpeed = 0;}
		}
		else {
			_parent.ghostEffect.StopGhostFx();
		}
		_runStateTime += Time.deltaTime;
	}
	public override void CheckNextState ()
	{
		if (_runStateTime > stateData.endTime) {
			if(_parent.inputCtr.moveX != 0 || _parent.inputCtr.moveY != 0)
			{
				_parent.ChangeState(_parent.moveState);
			}
			else _parent.ChangeState(_parent.idleState);
		}
		else if (_runStateTime > stateData.changeTime) {
			// Steps 0 to 2 chain into the next combo instance on attack input. The last step, 3,
			// instead lets the player go to block, charge or the ki move.
			if(_comboIndex <3)
			{
				if(_parent.inputCtr.attack)
				{
					_parent.ChangeState(_parent.atkComboState[_comboIndex+1]);
				}
			}
			else {
				if(_parent.inputCtr.blockHold)
				{
					_parent.ChangeState(_parent.blockState);
				}
				else if(_parent.inputCtr.charge)
				{
					_parent.ChangeState(_parent.chargeEnergyState);
				}
				else if(_parent.inputCtr.ki)
				{
					if(_parent.normalMoveState.CanEnterState()) _parent.ChangeState(_parent.normalMoveState);
				}
			}
		}
	}
	public override void ExitState ()
	{
		// KI is recovered on exit only if this step hit the opponent and KI is still below the
		// power level's maximum.
		if (_isHitOP && _parent.KI<_parent.currentPowerData.maxKI) {
			_parent.RecoveryKI();
		}
		_parent.ghostEffect.StopGhostFx();
	}
}
