/*
 * Teleports an NPC next to its opponent for a dash attack. CanEnterState requires the opponent to
 * be open to dash attacks and enough KI for the cost, which both entry and ResetDash, for a
 * chained dash, deduct. After waitTime the NPC is placed at the opponent's position plus an offset
 * from the move handler, turned to face them, and plays a dash-attack animation picked from that
 * offset. After changeTime the AI is asked each frame about a follow-up, and after endTime the
 * task ends.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCDashState : BasicState
{

    NpcControl _parent;
    private DashStateData stateData;
    private float _runStateTime;
    private bool isAtk;
    public NPCDashState(NpcControl fighter)
    {
        _stateID = StateID.DashStateID;
        _parent = fighter;
    }

    public void ResetDash()
    {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = 0f;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }

    public override void EnterState()
    {
        _parent.animator.Play(AnimationIndex.DASH);
        _runStateTime = 0f;
        isAtk = false;
        _parent.audioHandle.PlaySound(SoundIndex.TELEPORT);
        _parent.KI -= stateData.kiCost;
    }

    public override void ExcuseState()
    {
        if (!isAtk && _runStateTime > stateData.waitTime)
        {
            // Only x and y get the offset, so the NPC takes the opponent's z as well.
            Vector3 opPosition = _parent._oppenent._trans.position;
            Vector2 dashPosition = _parent.moveHandler.CalDashPosition(opPosition);
            opPosition.x = opPosition.x + dashPosition.x;
            opPosition.y = opPosition.y + dashPosition.y;
            _parent._trans.position = opPosition;
            _parent.UpdateFacingEnemy();
            _parent.moveHandler.moveATK(_parent.GetOpDirection());
            // The dominant axis picks the animation: offset (40, -10) is mostly x and positive, so
            // DASH_ATK_BACK plays; (5, -30) is mostly y and negative, so DASH_ATK_UP. Equal
            // magnitudes fall to the y branch.
            if (Mathf.Abs(dashPosition.x) > Mathf.Abs(dashPosition.y))
            {//theo phuong x
                if (dashPosition.x > 0f)
                {
                    _parent.animator.Play(AnimationIndex.DASH_ATK_BACK);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.DASH_ATK_FORWARD);
                }
            }
            else
            {//theo phuong y
                if (dashPosition.y > 0f)
                {
                    _parent.animator.Play(AnimationIndex.DASH_ATK_DOWN);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.DASH_ATK_UP);
                }
            }
            // Set once per dash so the teleport happens a single time; ResetDash clears it to
            // allow another.
            isAtk = true;
        }
        _runStateTime += Time.deltaTime;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.dashStateData;
    }

    public override bool CanEnterState()
    {
        if (_parent._oppenent.canBeDashAtk && _parent.KI >= stateData.kiCost)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public override void CheckNextState()
    {
        if (_runStateTime > stateData.endTime)
        {
            _parent.aiControl.EndCurrentTask();
        }
        else if (_runStateTime > stateData.changeTime)
        {
            _parent.aiControl.DashAtkThinging();
        }

    }
}
