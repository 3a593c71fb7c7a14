/// <summary>
/// Runs the player's dash. It may be entered only while the opponent's canBeDashAtk flag is set and
/// KI covers kiCost. Entry plays the dash animation and sound, sets the timer to castTime and
/// spends the KI. The player returns to idle once the timer passes endTime. LoadData must run
/// first.
/// </summary>
public class PlayerDashState2 : PlayerBaseState {

    PlayerControl _parent;

    DashStateData stateData;

    float _runStateTime;

    bool isAtk;

    public PlayerDashState2(PlayerControl fighter) {
        _stateID = StateID.DashStateID;
        _parent = fighter;
    }


    public override void LoadData() {
        stateData = _parent.currentPowerData.dashStateData;
    }

    public override void CheckNextState() {
        if (_runStateTime > stateData.endTime) {
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override bool CanEnterState() {
        if (!_parent._oppenent.canBeDashAtk || _parent.KI < stateData.kiCost) {
            return false;
        }
        return true;
    }

    public override void EnterState() {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = stateData.castTime;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }
}
