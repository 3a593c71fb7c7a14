/*
 * Charges KI, or transforms to the next power level when KI is already full. Entering with full KI
 * below the top level spends 50 KI, raises the level and plays the transform, which waits
 * tranformTime. Otherwise the charge animation plays for waitTime. When the wait ends, ExcuseState
 * starts the aura and a camera shake, then adds KI at recoverySpd per second until it reaches
 * maxKI. On any frame, counter, ultimate or super-move input leaves the state.
 */
using UnityEngine;

public class PlayerChargeEnergyState : BasicState 
{
	PlayerControl _parent;
	bool isActiveCharge;

	float waitTime;
    bool isMaxKi;
    public PlayerChargeEnergyState(PlayerControl fighter)
	{
		_stateID = StateID.ChargeEnergyStateID;
		_parent = fighter;
	}

	public override void EnterState ()
	{
        isMaxKi = false;
        // With full KI at the top power level, isMaxKi makes ExcuseState skip all charging, and
        // only the idle pose plays.
        if (_parent.KI >= _parent.currentPowerData.maxKI)
        {
            if (_parent.isMaxPowerLevel)
            {
                isMaxKi = true;
                _parent.animator.Play(AnimationIndex.IDLE);
                return;
            }
            _parent.KI -= 50;
            _parent.PowerUpLevel();
            _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
            _parent.animator.Play(AnimationIndex.TRANSFORM);
            _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);
            _parent.effectSpam.ActiveSuperAuraFX();
            // currentPowerData is read after PowerUpLevel, so the transform wait and the aura
            // color come from the new level.
            waitTime = _parent.currentPowerData.chargeEnergyData.tranformTime;
            isActiveCharge = false;
            return;
        }
        _parent.animator.Play (AnimationIndex.CHARGE);
		waitTime = _parent.currentPowerData.chargeEnergyData.waitTime;
		isActiveCharge = false;
	}
	public override void ExcuseState ()
	{
        if (!isMaxKi)
        {
            if (!isActiveCharge)
            {
                // waitTime counts down every frame, and the aura starts on the first frame after
                // it falls below zero. For example, a waitTime of 0.5 at 60 fps starts the aura
                // around frame 31.
                if (waitTime < 0)
                {
                    isActiveCharge = true;
                    SingletonMono<CameraFxHandle>.Instance.ShakeNormal();
                    _parent.animator.Play(AnimationIndex.CHARGE);
                    _parent.effectSpam.ShowAuraTranform(false, Color.white);
                    _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
                }
                waitTime -= Time.deltaTime;
            }
            else if (_parent.KI < _parent.currentPowerData.maxKI)
            {
                // KI grows by recoverySpd times the frame time. The check happens before the add,
                // so the last frame can take KI past maxKI by up to one frame's gain before the
                // next frame sets isMaxKi.
                _parent.KI += (Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd);
            }
            else
            {
                isMaxKi = true;
                _parent.effectSpam.ShowAura(false, true, Color.white);
                _parent.animator.Play(AnimationIndex.IDLE);

            }
        }
		_parent.UpdateFacingEnemy();
	}
	public override void ExitState ()
	{
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);

    }
    public override void CheckNextState()
    {

        if (_parent.inputCtr.blockPress)
        {
            _parent.ChangeState(_parent.counterState);
        }
        else if (_parent.inputCtr.ki)
        {
            if (_parent.ultimateMoveState.CanEnterState())
            {
                _parent.ChangeState(_parent.ultimateMoveState);
            }
        }
        else if (_parent.inputCtr.attack)
        {
            _parent.ChangeState(_parent.superMoveState);
        }
        else
        {
            // Releasing charge returns to idle only once waitTime has gone below zero, so the
            // transform or wind-up plays through first.
            if (!_parent.inputCtr.charge && waitTime < 0)
            {
                _parent.ChangeState(_parent.idleState);
            }
        }
        
    }
}
