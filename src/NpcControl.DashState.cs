/// <summary>
/// Runs an NPC's dash. It may be entered only while the opponent's canBeDashAtk flag is set and KI
/// covers kiCost. Entry, or ResetDash with the same steps, plays the dash animation and sound, sets
/// the timer to castTime and spends the KI. Once the timer passes endTime, the AI ends the current
/// task.
/// </summary>
public class NpcDashState : NpcBaseState {

    NpcControl _parent;

    DashStateData stateData;
    float _runStateTime;
    bool isAtk;

    public NpcDashState(NpcControl fighter) {
        _stateID = StateID.DashStateID;
        _parent = fighter;
    }

    public void ResetDash() {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = stateData.castTime;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }

    public override bool CanEnterState() {
        // Example: KI 30 with kiCost 20 passes and leaves 10 after entry.
        if (!_parent._oppenent.canBeDashAtk || _parent.KI < stateData.kiCost) {
            return false;
        }
        return true;
    }

    public override void LoadData() {
        stateData = _parent.currentPowerData.dashStateData;
    }

    public override void CheckNextState() {
        if (_runStateTime > stateData.endTime) {
            _parent.aiControl.EndCurrentTask();
        }
    }

    public override void EnterState() {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = stateData.castTime;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }
}
