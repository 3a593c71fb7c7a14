/*
 * Charges an NPC's KI, or transforms it when KI is already full. On entry with full KI the NPC
 * either just idles at max power level, or pays 50 KI, powers up a level and plays the transform
 * for the transform time; otherwise it takes the charge pose for the charge wait time. When the
 * wait runs out the aura starts and KI rises by recoverySpd per second until it reaches the max.
 * The AI is consulted every frame with whether KI is full, and leaving hides both auras.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCChargeEnergyState : BasicState
{

    NpcControl _parent;
    private bool isActiveCharge;
    private float waitTime;
    private bool isMaxKi;
    public NPCChargeEnergyState(NpcControl fighter)
    {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        isMaxKi = false;
        if (_parent.KI >= _parent.currentPowerData.maxKI)
        {
            if (_parent.isMaxPowerLevel)
            {
                isMaxKi = true;
                _parent.animator.Play(AnimationIndex.IDLE);
            }
            else
            {
                _parent.KI -= 50;
                _parent.PowerUpLevel();
                _parent.effectSpam.ShowAuraTranform(true, _parent.currentPowerData.kiColor);
                _parent.animator.Play(AnimationIndex.TRANSFORM);
                _parent.audioHandle.PlaySound(SoundIndex.TRANSFORM);
                _parent.effectSpam.ActiveSuperAuraFX();
                waitTime = _parent.currentPowerData.chargeEnergyData.tranformTime;
                isActiveCharge = false;
            }
        }
        else
        {
            _parent.animator.Play(AnimationIndex.CHARGE);
            waitTime = _parent.currentPowerData.chargeEnergyData.waitTime;
            isActiveCharge = false;
        }
    }

    public override void ExcuseState()
    {
        if (!isMaxKi)
        {
            if (!isActiveCharge)
            {
                // After a transform the same countdown leads straight into charging, so a
                // transform is followed by KI regeneration until the max is reached.
                if (waitTime < 0f)
                {
                    isActiveCharge = true;
                    SingletonMono<CameraFxHandle>.Instance.ShakeNormal();
                    _parent.animator.Play(AnimationIndex.CHARGE);
                    _parent.effectSpam.ShowAuraTranform(false, Color.white);
                    _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
                }
                waitTime -= Time.deltaTime;
            }
            else
            {
                if (_parent.KI < _parent.currentPowerData.maxKI)
                {
                    // With recoverySpd 40, KI goes from 20 to a max of 100 in about 2 s.
                    _parent.KI += Time.deltaTime * _parent.currentPowerData.chargeEnergyData.recoverySpd;
                }
                else
                {
                    isMaxKi = true;
                    _parent.effectSpam.ShowAura(false, true, Color.white);
                    _parent.animator.Play(AnimationIndex.IDLE);
                }
            }
        }
        _parent.UpdateFacingEnemy();
    }

    public override void CheckNextState()
    {
        _parent.aiControl.ChargeEnergyStateThinking(isMaxKi);
    }

    public override void ExitState()
    {
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
