/*
 * Runs one hit of an NPC attack combo, the hit being chosen by comboIndex at construction.
 * LoadData picks that hit's data from the current power data, so it has to run before EnterState,
 * which reads the hit's max speed and the attack direction and starts the matching animation,
 * ghost trail and sound. Each frame the fighter lunges along the attack direction while speed
 * decays, until ReloadState reports a hit or a block, or moveTime passes. Past changeTime the AI
 * is asked once what comes next; past endTime the state falls back to idle, and leaving after a
 * landed hit recovers KI.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class NPCAtkComboState : BasicState
{

    private int _comboIndex;
    NpcControl _parent;
    private float _runStateTime;
    private AtkStateData stateData;
    private float _atkSpeed;
    private bool _isHitOP = false;
    private bool _isHitBlock = false;
    private Vector2 _atkDirection = Vector2.zero;
    private bool isAiThinking;

    public NPCAtkComboState(NpcControl fighter, int comboIndex)
    {
        _stateID = StateID.AtkComboStateID;
        _parent = fighter;
        _comboIndex = comboIndex;
    }

    public override void EnterState()
    {
        isAiThinking = false;
        _runStateTime = 0f;
        _atkSpeed = stateData.spdMax;
        _atkDirection = _parent.GetAtkDirection();
        _isHitOP = false;
        _isHitBlock = false;
        if (_comboIndex == 0)
        {
            _parent.animator.Play(AnimationIndex.ATK_COMBO_0);
        }
        else if (_comboIndex == 1)
        {
            _parent.animator.Play(AnimationIndex.ATK_COMBO_1);
        }
        else if (_comboIndex == 2)
        {
            _parent.animator.Play(AnimationIndex.ATK_COMBO_2);
        }
        else if (_comboIndex == 3)
        {
            _parent.animator.Play(AnimationIndex.ATK_COMBO_3);
        }
        _parent.UpdateFacingEnemy();
        _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
        _parent.audioHandle.PlaySound(stateData.atkSound);
    }

    public override void ExcuseState()
    {
        // The lunge stops as soon as ReloadState reports a hit or a block, or once moveTime has
        // elapsed.
        if (!_isHitOP && !_isHitBlock && _runStateTime < stateData.moveTime)
        {
            Vector2 moveValue = _atkDirection * _atkSpeed * Time.deltaTime;
            _parent.moveHandler.moveATK(moveValue);

            if (_atkSpeed > 0f)
            {
                // Linear decay: with spdMax 600 and friction 2000, speed reaches zero after 0.3 s;
                // a negative leftover is clamped to zero on the following frame.
                _atkSpeed -= stateData.friction * Time.deltaTime;
            }
            else
            {
                _atkSpeed = 0f;
            }
        }
        else
        {
            //là effecthandle đi kèm 
            _parent.ghostEffect.StopGhostFx();
        }
        _runStateTime += Time.deltaTime;
    }

    public override void ReloadState(ReloadStateParam reloadData)
    {
        // Expects reloadData to be an AtkReloadParam; its hit and block flags end the lunge and
        // are passed on to the AI.
        AtkReloadParam data = reloadData as AtkReloadParam;
        _isHitOP = data.isHitOP;
        _isHitBlock = data.isHitBlock;
    }

    public override void LoadData()
    {
        stateData = _parent.currentPowerData.atkData[_comboIndex];
    }

    public override void CheckNextState()
    {
        //#nếu qua hết combo auto back về idle
        if (_runStateTime > stateData.endTime)
        {
            _parent.ChangeState(_parent.idleState);
        }
        else if (_runStateTime > stateData.changeTime && !isAiThinking)
        {
            // The flag keeps the AI consult to one call per entry, somewhere between changeTime
            // and endTime.
            isAiThinking = true;
            _parent.aiControl.AtkComboThinking(_comboIndex, _isHitOP, _isHitBlock);
        }
    }

    public override void ExitState()
    {
        // KI recovers only when this hit landed and KI is still under the current max.
        if (_isHitOP && _parent.KI < _parent.currentPowerData.maxKI)
        {
            //#khi danh trung se hoi nang luong
            _parent.RecoveryKI();
        }
        _parent.ghostEffect.StopGhostFx();
    }
}
