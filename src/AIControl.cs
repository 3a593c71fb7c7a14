/*
 * Drives an NPC fighter's decisions. Each thinking method is called from the NPC's current state
 * and reads the distance to the opponent, the alert flags and chance rolls, then either switches
 * state through NpcControl or records a task in currentTask. IdleStateThinking is the hub: with no
 * task it picks one via ComputerChooseTask, and otherwise it routes the task to a move, attack,
 * charge or skill state. Flags raised through Alert and AlertUltimateMove are checked first by the
 * move and charge handlers, and they stay set until ResetAlertData clears them. InitData must run
 * before the other methods, because they all read the fields it fills.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class AIControl : MonoBehaviour
{
    private NpcControl npcControl;
    private Transform trans;
    /// <summary>
    /// Tuning record for the enemy AI level; its *_rate fields are percentages passed to
    /// WillActive, and its *_range fields are compared against GetCurrentDistance.
    /// </summary>
    private ConfigAIRecord configAI;
    private MapInfo mapInfo;
    /// <summary>
    /// True while a DelayChangeState coroutine is waiting; most thinking methods return at once
    /// while it is set, so a second transition cannot be queued on top of it.
    /// </summary>
    private bool isBlockAction = false;
    /// <summary>
    /// Last delayed-transition coroutine started, kept so ForceStopTask can stop it.
    /// </summary>
    private IEnumerator delayCoroutine;
    /// <summary>
    /// Alert flags are set by Alert or AlertUltimateMove and stay set until ResetAlertData runs.
    /// </summary>
    private bool isAlertMove = false;
    private bool isAlertSkill = false;
    private bool isAlertAtk = false;
    private bool isAlertSuperMove = false;
    private bool isAlertCounter = false;

    /// <summary>
    /// Follow-up after a counter: in melee range it queues a combo attack and returns to idle;
    /// otherwise it dashes with dash_atk_counter_rate chance if the dash state allows it, and in
    /// every other case it drops the task.
    /// </summary>
    public void CounterThinging()
    {
        var distance = GetCurrentDistance();
        if (distance < configAI.melee_range)
        {
            ChangeTaskIndex(TaskIndex.WantToAtk);
        }
        else if (npcControl.dashState.CanEnterState())
        {
            if (WillActive(configAI.dash_atk_counter_rate))
                ChangeState(npcControl.dashState);
            else
                EndCurrentTask();
        }
        else
        {
            EndCurrentTask();
        }
    }

    public void BlockStateThinking()
    {
        // While the attack alert is set, the block is cut short to 0.4 seconds.
        if (isAlertAtk)
        {
            npcControl.blockState.SetBlockTime(0.4f);
        }
        float distance = GetCurrentDistance();
        if (distance < configAI.melee_range)
        {
            // Each call rolls again, so a block that spans several thinking calls gets several
            // chances to counter.
            if (WillActive(configAI.block_counter_rate))
            {
                ChangeTaskIndex(ChooseMeleeTask());
            }
        }
    }

    /// <summary>
    /// Sets the task and drops to idle, so IdleStateThinking carries the task out on its next call.
    /// </summary>
    private void ChangeTaskIndex(TaskIndex taskindex)
    {
        currentTask = taskindex;
        npcControl.ChangeState(npcControl.idleState);
    }

    /// <summary>
    /// Clears the task without changing state; a pending delayed transition is stopped and the
    /// block flag is cleared, so thinking can resume.
    /// </summary>
    public void ForceStopTask()
    {
        currentTask = TaskIndex.None;
        if (isBlockAction)
        {
            StopCoroutine(delayCoroutine);
            isBlockAction = false;
        }
    }

    public void EndCurrentTask()
    {
        currentTask = TaskIndex.None;
        ChangeState(npcControl.idleState);
    }

    /// <summary>
    /// Sets the task without a state change; used while choosing from idle, where the next
    /// IdleStateThinking call acts on it.
    /// </summary>
    private void ChangeTaskIndexAfterTakeHit(TaskIndex taskindex)
    {
        currentTask = taskindex;
    }

    private void ChangeState(BasicState _nextState)
    {
        npcControl.ChangeState(_nextState);
    }

    /// <summary>
    /// Rolls options in a fixed order and takes the first that passes. Transform comes first when
    /// Ki is full, and is forced if the opponent is at max power level. Beyond melee range it then
    /// tries charging (always under 30 Ki, by charge_rate under 100) or transforming, then melee,
    /// then at range a normal or ultimate move. Every roll is fresh, so later odds compound: with
    /// normal_skill_rate 50 and super_skill_rate 20, an ultimate is picked in 0.5 × 0.2 = 10% of
    /// ranged cases that fail the melee roll. If nothing passes, the task stays None and the next
    /// idle call tries again.
    /// </summary>
    private void ComputerChooseTask()
    {
        float distance = GetCurrentDistance();
        if (npcControl.IsMaxKi() && !npcControl.isMaxPowerLevel)
        {
            if (WillActive((configAI.transorm_rate)) || npcControl._oppenent.isMaxPowerLevel)
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToTransform);
                return;
            }
        }
        if (distance > configAI.melee_range)
        {
            if (npcControl.KI < 30f)
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToChargeEnergy);
                return;
            }
            else if (npcControl.KI < 100f && WillActive(configAI.charge_rate))
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToChargeEnergy);
                return;
            }
            else if (!npcControl.isMaxPowerLevel && WillActive(configAI.transorm_rate))
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToTransform);
                return;
            }
        }

        if (WillActive(configAI.melee_rate))
        {
            ChangeTaskIndexAfterTakeHit(ChooseMeleeTask());
            return;
        }
        else if (distance > configAI.melee_range)
        {

            if (WillActive(configAI.normal_skill_rate))
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToNormalMove);
                return;
            }
            else if (WillActive(configAI.super_skill_rate))
            {
                ChangeTaskIndexAfterTakeHit(TaskIndex.WantToUltimateMove);
                return;
            }
        }
    }

    /// <summary>
    /// One roll in 0 to 99 is split into consecutive bands. With atk_combo_rate 40 and
    /// atk_strong_rate 30, 0–39 gives WantToAtk, 40–69 gives WantToStrongAtk and 70–99 gives
    /// WantToCounter. If the two rates sum to 100 or more, a counter is never picked.
    /// </summary>
    public TaskIndex ChooseMeleeTask()
    {
        int random = UnityEngine.Random.Range(0, 10000) % 100;
        if (random < configAI.atk_combo_rate)
        {
            return TaskIndex.WantToAtk;
        }
        else if (random < configAI.atk_combo_rate + configAI.atk_strong_rate)
        {
            return TaskIndex.WantToStrongAtk;
        }
        else
        {
            return TaskIndex.WantToCounter;
        }
    }

    /// <summary>
    /// Clears the task before choosing, so if neither branch applies the NPC carries on with no
    /// task; otherwise it queues an ultimate move or restarts the dash via ResetDash.
    /// </summary>
    public void DashAtkThinging()
    {
        if (isBlockAction) return;
        CompleteTask();
        if (npcControl.ultimateMoveState.CanEnterState() && WillActive(configAI.super_skill_rate))
        {
            ChangeTaskIndex(TaskIndex.WantToUltimateMove);
        }
        else if (npcControl.dashState.CanEnterState())
        {
            npcControl.dashState.ResetDash();
        }
    }

    /// <summary>
    /// Checks run in priority order, and the first that acts returns. A move or skill alert is met
    /// with a block, a dash or an ultimate. Within defend_move_range, an attack alert is met with a
    /// block, a strong attack alert with a combo task, and a counter alert with a strong attack
    /// task. Only after these does the current task play out by distance.
    /// </summary>
    public void MoveStateThinking()
    {
        if (isBlockAction) return;
        // Block lengths differ by threat: 1.5 s for a move alert, 3.5 s for a skill alert and 1 s
        // for an attack alert.
        if (isAlertMove && WillActive(configAI.defend_rate))
        {
            npcControl.blockState.SetBlockTime(1.5f);
            ChangeState(npcControl.blockState);
            return;
        }

        if (isAlertSkill)
        {
            if (npcControl.dashState.CanEnterState() && WillActive(configAI.dash_counter_rate))
            {
                ChangeState(npcControl.dashState);
                return;
            }

            if (WillActive(configAI.defend_rate))
            {
                npcControl.blockState.SetBlockTime(3.5f);
                ChangeState(npcControl.blockState);
                return;
            }

            if (npcControl.ultimateMoveState.CanEnterState() && WillActive(configAI.super_skill_rate))
            {
                ChangeTaskIndex(TaskIndex.WantToUltimateMove);
                return;
            }
        }

        var distance = GetCurrentDistance();
        if (isAlertAtk && distance < configAI.defend_move_range && WillActive(configAI.counter_atk_rate))
        {
            npcControl.blockState.SetBlockTime(1f);
            ChangeState(npcControl.blockState);
            return;
        }

        if (isAlertSuperMove && distance < configAI.defend_move_range && WillActive(configAI.counter_strong_atk_rate))
        {
            ChangeTaskIndex(TaskIndex.WantToAtk);
            return;
        }

        if (isAlertCounter && distance < configAI.defend_move_range && WillActive(configAI.counter_counter_rate))
        {
            ChangeTaskIndex(TaskIndex.WantToStrongAtk);
            return;
        }

        if (distance < configAI.melee_range)
        {
            // In melee reach the approach stops. Only combo and counter tasks start from here; any
            // other task, WantToStrongAtk included, ends and returns to idle.
            npcControl.moveState.moveDirection = Vector2.zero;
            if (currentTask == TaskIndex.WantToAtk)
            {
                ChangeState(npcControl.atkComboState[0]);
            }
            else if (currentTask == TaskIndex.WantToCounter)
            {
                ChangeState(npcControl.counterState);
            }
            else
            {
                EndCurrentTask();
            }
        }
        else if (distance < configAI.strong_atk_range)
        {
            if (currentTask == TaskIndex.WantToStrongAtk)
            {
                npcControl.moveState.moveDirection = Vector2.zero;
                ChangeState(npcControl.superMoveState);
            }
            else
            {
                npcControl.moveState.moveDirection = (Vector2)npcControl.GetOpDirection();
            }
        }
        else
        {
            npcControl.moveState.moveDirection = (Vector2)npcControl.GetOpDirection();
        }
    }

    /// <summary>
    /// Ends the task once Ki is full, and otherwise repeats the alert reactions of
    /// MoveStateThinking while charging. Within defend_move_range it may break off into a melee
    /// task chosen by ChooseMeleeTask.
    /// </summary>
    public void ChargeEnergyStateThinking(bool isMaxKi)
    {
        if (isBlockAction) return;
        if (isMaxKi)
        {
            EndCurrentTask();
            return;
        }

        if (isAlertMove && WillActive(configAI.defend_rate))
        {
            npcControl.blockState.SetBlockTime(1.5f);
            ChangeState(npcControl.blockState);
            return;
        }

        if (isAlertSkill)
        {
            if (npcControl.dashState.CanEnterState() && WillActive(configAI.dash_counter_rate))
            {
                ChangeState(npcControl.dashState);
                return;
            }

            if (WillActive(configAI.defend_rate))
            {
                npcControl.blockState.SetBlockTime(3.5f);
                ChangeState(npcControl.blockState);
                return;
            }

            if (npcControl.ultimateMoveState.CanEnterState() && WillActive(configAI.super_skill_rate))
            {
                ChangeTaskIndex(TaskIndex.WantToUltimateMove);
                return;
            }
        }

        float distance = GetCurrentDistance();
        if (isAlertAtk && distance < configAI.defend_move_range && WillActive(configAI.counter_atk_rate))
        {
            npcControl.blockState.SetBlockTime(1f);
            ChangeState(npcControl.blockState);
            return;
        }

        if (isAlertSuperMove && distance < configAI.defend_move_range && WillActive(configAI.counter_strong_atk_rate))
        {
            ChangeTaskIndex(TaskIndex.WantToAtk);
            return;
        }

        if (isAlertCounter && distance < configAI.defend_move_range && WillActive(configAI.counter_counter_rate))
        {
            ChangeTaskIndex(TaskIndex.WantToStrongAtk);
            return;
        }

        if (distance < configAI.defend_move_range)
        {
            if (WillActive(configAI.melee_rate))
            {
                ChangeTaskIndex(ChooseMeleeTask());
                return;
            }
        }
    }


    private float GetCurrentDistance()
    {
        return Vector3.Distance(trans.position, npcControl._oppenent._trans.position);
    }

    /// <summary>
    /// Clears the task without changing state, unlike EndCurrentTask, which also returns to idle.
    /// </summary>
    public void CompleteTask()
    {
        currentTask = TaskIndex.None;
    }
    public void NormalMoveThinging()
    {
        // Uses a fixed 60% chance to fire the normal move again, not a configured rate.
        if (npcControl.normalMoveState.CanEnterState() && WillActive(60))
        {
            npcControl.normalMoveState.ResetMove();
        }
        else
        {
            EndCurrentTask();
        }
    }

    /// <summary>
    /// Caches references, looks up MapInfo on a tagged scene object, and picks the AI record for
    /// the enemy level held by GameManager. currentTask starts at None, so the first idle call
    /// chooses a task.
    /// </summary>
    public void InitData()
    {
        trans = transform;
        mapInfo = GameObject.FindGameObjectWithTag(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("51,77,125,88,37,152,213,22,148,16,1,108,232,72,233,237,109,41,191,215,148,74,123,100,190,220,3,83,127,125,223,36,21,143,67,152,204,206,5,32,60,125,111,17,93,26,33,97,13,154,155,190,17,231,27,168,232,227,171,0,203,191,250,88,25,209,20,96,48,83,27,139,65,159,127,109,254,10,173,22,193,228,32,39,209,232,164,65,36,89,160,183,235,90,254,105,147,163,18,136,105,83,166,28,140,138,151,154,156,65,13,14,131,61,149,145,24,224,62,74,188,164,159,71,181,105,16,164", true)).GetComponent<MapInfo>();
        npcControl = GetComponentInParent<NpcControl>();
        currentTask = TaskIndex.None;
        var configLevel = SingletonMono<GameManager>.Instance.GetEnemyAILevel();
        configAI = ConfigDataManager.configAI.GetRecord(configLevel);
    }

    /// <summary>
    /// Sets isBlockAction during the wait so thinking calls pause, then clears it and switches
    /// state; if ForceStopTask stops the coroutine, the switch never happens.
    /// </summary>
    private IEnumerator DelayChangeState(BasicState _nextState, float delay)
    {
        isBlockAction = true;
        yield return new WaitForSeconds(delay);
        isBlockAction = false;
        npcControl.ChangeState(_nextState);
    }

    /// <summary>
    /// Clears all five alert flags at once; no other method in this class clears them.
    /// </summary>
    public void ResetAlertData()
    {
        isAlertMove = isAlertSkill = isAlertAtk = isAlertSuperMove = isAlertCounter = false;
    }

    /// <summary>
    /// Thinking is skipped in training mode and while a delayed transition is pending, and a dead
    /// opponent sends the NPC to the win state. With no task, one is chosen and acted on at the
    /// next call. Melee tasks in range start after action_delay, and out of range they switch to
    /// moving. Skill tasks fall back to charging when their state cannot be entered.
    /// </summary>
    public void IdleStateThinking()
    {
        if (npcControl.isTraining) return;
        if (isBlockAction) return;
        if (npcControl._oppenent.isDead)
        {
            npcControl.ChangeState(npcControl.winState);
            return;
        }

        if (currentTask == TaskIndex.None)
        {
            ComputerChooseTask();
            return;
        }

        float distance = GetCurrentDistance();
        // Transform and charge tasks share the charge energy state.
        if (currentTask == TaskIndex.WantToTransform || currentTask == TaskIndex.WantToChargeEnergy)
        {
            ChangeState(npcControl.chargeEnergyState);
        }
        else if (currentTask == TaskIndex.WantToAtk)
        {
            if (distance < configAI.melee_range)
            {
                delayCoroutine = DelayChangeState(npcControl.atkComboState[0], configAI.action_delay);
                StartCoroutine(delayCoroutine);
            }
            else
            {
                ChangeState(npcControl.moveState);
            }
        }
        else if (currentTask == TaskIndex.WantToStrongAtk)
        {
            if (distance < configAI.strong_atk_range)
            {
                delayCoroutine = DelayChangeState(npcControl.superMoveState, configAI.action_delay);
                StartCoroutine(delayCoroutine);
            }
            else
            {
                ChangeState(npcControl.moveState);
            }
        }
        else if (currentTask == TaskIndex.WantToCounter)
        {
            if (distance < configAI.melee_range)
            {
                delayCoroutine = DelayChangeState(npcControl.counterState, configAI.action_delay);
                StartCoroutine(delayCoroutine);
            }
            else
            {
                ChangeState(npcControl.moveState);
            }
        }
        else if (currentTask == TaskIndex.WantToUltimateMove)
        {
            if (npcControl.ultimateMoveState.CanEnterState())
            {
                ChangeState(npcControl.ultimateMoveState);
            }
            else
            {
                ChangeState(npcControl.chargeEnergyState);
            }
        }
        else if (currentTask == TaskIndex.WantToNormalMove)
        {
            if (npcControl.normalMoveState.CanEnterState())
            {
                ChangeState(npcControl.normalMoveState);
            }
            else
            {
                ChangeState(npcControl.chargeEnergyState);
            }
        }
    }

    /// <summary>
    /// comboIndex counts from 0 and the chain continues while it is below 3, so atkComboState needs
    /// entries 0 to 3. A hit chains at once. A guarded hit may switch to a strong attack by
    /// counter_block_rate, or else chains after 0.05 s. A miss may end the task by stop_atk_rate,
    /// or else chains after 0.1 s. After the last hit, a landed hit may follow with a dash after
    /// 0.2 s.
    /// </summary>
    public void AtkComboThinking(int comboIndex, bool isHitOp, bool isHitGuard)
    {
        if (isBlockAction) return;

        if (comboIndex < 3)
        {
            if (isHitOp)
            {
                ChangeState(npcControl.atkComboState[comboIndex + 1]);
            }
            else
            {
                if (isHitGuard)
                {
                    if (WillActive(configAI.counter_block_rate))
                    {
                        ChangeTaskIndex(TaskIndex.WantToStrongAtk);
                        return;
                    }
                    delayCoroutine = DelayChangeState(npcControl.atkComboState[comboIndex + 1], 0.05f);
                    StartCoroutine(delayCoroutine);
                }
                else
                {
                    if (WillActive(configAI.stop_atk_rate))
                    {
                        EndCurrentTask();
                        return;
                    }
                    delayCoroutine = DelayChangeState(npcControl.atkComboState[comboIndex + 1], 0.1f);
                    StartCoroutine(delayCoroutine);
                }
            }
        }
        else
        {
            if (isHitOp)
            {
                if (npcControl.dashState.CanEnterState() &&
                    WillActive(configAI.dash_atk_combo_rate))
                {
                    delayCoroutine = DelayChangeState(npcControl.dashState, 0.2f);
                    StartCoroutine(delayCoroutine);
                    return;
                }
            }
            // The task is cleared without a state change.
            CompleteTask();
        }
    }

    /// <summary>
    /// After a strong attack, chases with a dash by dash_atk_strong_rate if the dash state allows
    /// it, and otherwise ends the task and returns to idle.
    /// </summary>
    public void StrongAtkThinging()
    {
        if (npcControl.dashState.CanEnterState() && WillActive(configAI.dash_atk_strong_rate))
        {
            ChangeState(npcControl.dashState);
        }
        else
        {
            EndCurrentTask();
        }
    }

    /// <summary>
    /// An ultimate move raises the skill alert through this separate entry point instead of Alert.
    /// </summary>
    public void AlertUltimateMove()
    {
        isAlertSkill = true;
    }

    /// <summary>
    /// Range(0, 10000) yields 0 to 9999, and 10000 is a multiple of 100, so the remainder is
    /// uniform over 0 to 99 and rate works as a percentage. A rate of 60 passes on 60 of 100
    /// values, 0 or less never passes, and 100 or more always passes.
    /// </summary>
    public bool WillActive(int rate)
    {
        int random = UnityEngine.Random.Range(0, 10000) % 100;
        if (random < rate)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Raises the flag for the given state and ignores any other StateID; repeated alerts of one
    /// kind have no extra effect.
    /// </summary>
    public void Alert(StateID stateID)
    {
        if (stateID == StateID.AtkComboStateID)
        {
            isAlertAtk = true;
        }
        else if (stateID == StateID.SuperMoveStateID)
        {
            isAlertSuperMove = true;
        }
        else if (stateID == StateID.CounterStateID)
        {
            isAlertCounter = true;
        }
        else if (stateID == StateID.NormalMoveStateID)
        {
            isAlertMove = true;
        }
    }

}
