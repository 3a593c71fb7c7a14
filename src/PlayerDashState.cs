/*
 * Performs a teleport attack. After paying kiCost, the fighter waits waitTime and then jumps to a
 * point offset from the opponent, with the offset chosen by the move handler. It then faces the
 * opponent and plays a dash-attack animation picked by that offset. CanEnterState allows the dash
 * only while the opponent's canBeDashAtk is set and KI covers the cost. Between changeTime and
 * endTime, a new teleport input restarts the dash in place and pays the cost again.
 */
using UnityEngine;

public class PlayerDashState : BasicState
{
    PlayerControl _parent;
    DashStateData stateData;
    float _runStateTime;
    bool isAtk;
    public PlayerDashState(PlayerControl fighter)
    {
        _stateID = StateID.DashStateID;
        _parent = fighter;
    }
    public override void LoadData()
    {
        stateData = _parent.currentPowerData.dashStateData;
    }
    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = 0;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }
    public override bool CanEnterState()
    {
        if (_parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost) return true;
        return false;
    }
    public override void CheckNextState()
    {
        if (_runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
        else if (_runStateTime > stateData.changeTime)
        {
            // The restart repeats EnterState's steps directly instead of calling ChangeState.
            // Clearing isAtk makes a fresh jump follow once waitTime passes again.
            if (_parent.inputCtr.teleport && CanEnterState())
            {
                _parent.animator.Play(AnimationIndex.DASH);
                _runStateTime = 0;
                isAtk = false;
                _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
                _parent.KI -= stateData.kiCost;
            }
        }
    }
    public override void ExcuseState()
    {
        if (!isAtk)
        {
            if (_runStateTime > stateData.waitTime)
            {
                Vector3 opPos = _parent._oppenent._trans.position;
                Vector2 directionDash = _parent.moveHandler.CalDashPosition(opPos);
                // Only x and y of the offset are added, so the opponent's z position is kept.
                opPos.x += directionDash.x;
                opPos.y += directionDash.y;

                _parent._trans.position = opPos;
                _parent.UpdateFacingEnemy();
                // moveATK gets the opponent direction itself, not scaled by the frame time.
                _parent.moveHandler.moveATK(_parent.GetOpDirection());

                // The larger component of the offset decides the animation, and its sign picks the
                // variant. For example, an offset of (-40, 10) plays DASH_ATK_FORWARD.
                if (Mathf.Abs(directionDash.x) >Mathf.Abs(directionDash.y))
                {
                    if (directionDash.x > 0)
                    {
                        _parent.animator.Play(AnimationIndex.DASH_ATK_BACK);
                    }
                    else
                    {
                        _parent.animator.Play(AnimationIndex.DASH_ATK_FORWARD);
                    }
                }
                else
                {
                    if (directionDash.y > 0)
                    {
                        _parent.animator.Play(AnimationIndex.DASH_ATK_DOWN);
                    }
                    else
                    {
                        _parent.animator.Play(AnimationIndex.DASH_ATK_UP);
                    }
                }

                isAtk = true;
            }
        }
        _runStateTime += Time.deltaTime;
    }
}
