/*
 * Drives the player's energy-charge state in the same way as the NPC one. If KI is already full at
 * the top power level, it only plays idle. Otherwise, once the wait timer is negative, it shakes
 * the camera, plays the charge animation and shows the KI-coloured aura a single time. Leaving
 * hides both aura effects.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerChargeState : PlayerBaseState {

    PlayerControl _parent;

    bool isActiveCharge;
    /// <summary>
    /// Only ever decremented. Starting at zero, it first passes the check on the second update.
    /// </summary>
    float waitTime;
    bool isMaxKi;

    public PlayerChargeState(PlayerControl fighter) {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        isMaxKi = false;
        if (_parent.KI >= _parent.currentPowerData.maxKI && _parent.isMaxPowerLevel) {
            isMaxKi = true;
            _parent.animator.Play(AnimationIndex.IDLE);
        }
    }

    public override void ExcuseState() {
        if (!isMaxKi && !isActiveCharge) {
            // The charge starts once the wait has run out.
            if (waitTime < 0f) {
                isActiveCharge = true;

                SingletonMono<CameraFxHandle>.Instance.ShakeNormal();
                _parent.animator.Play(AnimationIndex.CHARGE);
                _parent.effectSpam.ShowAuraTranform(false, Color.white);
                _parent.effectSpam.ShowAura(true, _parent.moveHandler.isGrounded, _parent.currentPowerData.kiColor);
            }
            waitTime -= Time.deltaTime;
        }
    }

    public override void ExitState() {
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
