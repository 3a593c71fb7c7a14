/*
 * Drives an NPC's energy-charge state. On entry, if KI is already at the power's maximum and the
 * fighter is at its top power level, it only plays idle. Otherwise each update counts a wait timer
 * down; once the timer is negative, the charge starts one time with a camera shake, the charge
 * animation and the aura in the power's KI colour. Each check hands control to the AI, and leaving
 * hides both aura effects.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class NpcChargeState : NpcBaseState {

    NpcControl _parent;

    /// <summary>
    /// Set when the charge visuals start, so they are triggered a single time and not every frame.
    /// </summary>
    bool isActiveCharge;
    /// <summary>
    /// Counts down by frame time. On a new instance it starts at zero, so the check below first
    /// passes on the second update.
    /// </summary>
    float waitTime;
    bool isMaxKi;

    public NpcChargeState(NpcControl fighter) {
        _stateID = StateID.ChargeEnergyStateID;
        _parent = fighter;
    }

    public override void EnterState() {
        isMaxKi = false;
        // Full KI alone is not enough; the charge is skipped only when the fighter is also at its
        // top power level.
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

    public override void CheckNextState() {
        // The AI picks the next state, and isMaxKi lets it tell a full-KI entry from a real
        // charge.
        _parent.aiControl.ChargeEnergyStateThinking(isMaxKi);
    }

    public override void ExitState() {
        // Turns off both the transform aura and the KI aura, whichever of them was shown.
        _parent.effectSpam.ShowAuraTranform(false, Color.white);
        _parent.effectSpam.ShowAura(false, true, Color.white);
    }
}
