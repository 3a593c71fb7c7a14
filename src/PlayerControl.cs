/*
 * Runs the player's fighter as a state machine fed by input. InGameManager calls InitFighter,
 * which sets up the body parts, effects, sound and shadow and then creates every state and loads
 * the first power level into them; StartFight then enters idle. Each frame Update reads input and
 * lets the current state act and choose the next. Incoming hits are sorted by type into block,
 * counter, reeling or death, and every change of state is passed on to the opponent's AI. Death
 * locks the state machine, so later ChangeState calls are refused.
 */
using UnityEngine;

/// <summary>
/// This class controls the player's fighter
/// </summary>
public class PlayerControl : BaseCharacter
{
    /// <summary>
    /// Each state object is created once in InitState and reused; ChangeState switches between
    /// these instances.
    /// </summary>
    public PlayerIdleState idleState;
    public PlayerMoveState moveState;
    /// <summary>
    /// One state per combo hit, each built with its index; GameConfig.MAX_ATK_COMBO sets the count
    /// for both InitState and InitStateData.
    /// </summary>
    public PlayerAtkComboState[] atkComboState;
    public PlayerDashState dashState;
    public PlayerBlockState blockState;
    public PlayerCounterState counterState;
    public PlayerChargeEnergyState chargeEnergyState;
    public PlayerNormalMoveState normalMoveState;
    public PlayerUltimateMoveState ultimateMoveState;
    public PlayerSuperMoveState superMoveState;
    public PlayerHitNormalState hitNormalState;
    public PlayerHitHardState hitHardState;
    public PlayerDeadState deadState;
    public PlayerWinState winState;
    [HideInInspector]
    public InputManager inputCtr;

    /// <summary>
    /// create all instances that spawn by new
    /// </summary>
    void InitState()
    {
        idleState = new PlayerIdleState(this);
        moveState = new PlayerMoveState(this);
        atkComboState = new PlayerAtkComboState[GameConfig.MAX_ATK_COMBO];
        for (int i = 0; i < GameConfig.MAX_ATK_COMBO; i++)
        {
            atkComboState[i] = new PlayerAtkComboState(this, i);
        }

        dashState = new PlayerDashState(this);
        blockState = new PlayerBlockState(this);
        counterState = new PlayerCounterState(this);
        chargeEnergyState = new PlayerChargeEnergyState(this);
        normalMoveState = new PlayerNormalMoveState(this);
        ultimateMoveState = new PlayerUltimateMoveState(this);
        superMoveState = new PlayerSuperMoveState(this);
        hitNormalState = new PlayerHitNormalState(this);
        hitHardState = new PlayerHitHardState(this);
        deadState = new PlayerDeadState(this);
        winState = new PlayerWinState(this);

        // Must run after the states exist, since it ends in InitStateData, which calls LoadData on
        // them.
        LoadLevelPower();
        // Set after LoadLevelPower so the first ChangeState in StartFight has a state to exit;
        // NullState's ExitState does nothing.
        currentState = new NullState();
    }
    /// <summary>
    /// Init all state
    /// </summary>
    void InitStateData()
    { 
        // Runs at first load and again on every power-up, so these states reread their values from
        // currentPowerData.
        idleState.LoadData();
        moveState.LoadData();
        for (int i = 0; i < GameConfig.MAX_ATK_COMBO; i++)
        {
            atkComboState[i].LoadData();
        }

        dashState.LoadData();
        superMoveState.LoadData();
        counterState.LoadData();
        normalMoveState.LoadData();
        ultimateMoveState.LoadData();

        // Every hit of this level that has an effect gets a pool entry (preload 1, at most 10); a
        // prefab name already in the pool adds nothing.
        for (int i = 0, max = currentPowerData.hitDataList.Length; i < max; i++)
        {
            if (currentPowerData.hitDataList[i].hitFx == null)
            {
                continue;
            }
            effectSpam.AddNewPrefab(currentPowerData.hitDataList[i].hitFx, 1, 10);
        }
    }

    public override void StartFight()
    { 
        // Entering through ChangeState also alerts the opponent's AI. The spine sprite's size
        // places foot effects half its height below the fighter.
        ChangeState(idleState);
        effectSpam.SetBodySize(facingRoot.Find(ModelDefine.BIP_SPINE).GetComponent<SpriteRenderer>().bounds.size);
    }

    /// <summary>
    /// Init
    /// </summary>
    void InitBaseData()
    {
        _trans = transform;
        facingRoot = _trans.Find(ModelDefine.BODY);
        // An empty child of the body, so an offset set on it becomes a world position that follows
        // the body's flip and tilt.
        spawnPoint = new GameObject().transform;
        spawnPoint.SetParent(facingRoot);
        spawnPoint.localPosition = Vector3.zero;
        spawnPoint.localScale = Vector3.one;
        effectSpam = GetComponent<FighterEffectSpam>();
        // Must come before InitState, because InitStateData's AddNewPrefab uses the pool that Init
        // fetches.
        effectSpam.Init();

        audioHandle = GetComponent<AudioHandle>();
        // Sources are made from the first level's sounds; PowerUpLevel swaps data on these same
        // sources by index, so every later level needs at least as many sound entries.
        audioHandle.InitAudio(currentPowerData.soundData);

        ghostEffect = GetComponentInChildren<GhostEffect>();
        animator = GetComponent<Animator>();
        moveHandler = GetComponent<FighterMoveController2D>();
        facingRoot.Find(ModelDefine.AURA).transform.localScale = new Vector3(GameConfig.RESKIN_CONFIG_SPRITE_SCALE, GameConfig.RESKIN_CONFIG_SPRITE_SCALE, 1f);

        // flip x body
        Vector3 bodyScaleOld = facingRoot.localScale;
        // Dividing x by |x| keeps each axis's sign, so a flipped prefab stays flipped, while the
        // size becomes the reskin scale; an axis at zero gives NaN.
        facingRoot.localScale = new Vector3(bodyScaleOld.x / Mathf.Abs(bodyScaleOld.x) * GameConfig.RESKIN_CONFIG_BODY_SCALE, bodyScaleOld.y / Mathf.Abs(bodyScaleOld.y) * GameConfig.RESKIN_CONFIG_BODY_SCALE, bodyScaleOld.z);
    }
    /// <summary>
    /// Hit by normal
    /// </summary>
    /// <param name="hit"></param>
    /// <param name="position"></param>
    void OnGetHitNormal(HitData hit, Vector3 position)
    {
        // A block absorbs the hit: the block state reloads and no HP is lost.
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
            return;
        }

        // The opponent takes this level's COUNTER hit instead, and the effect sits one unit from
        // the hit point toward the opponent, since GetOpDirection is normalized.
        if (canCounterAtk && currentState.ID == StateID.CounterStateID && hit.canCounter)
        {
            // Counter atk
            HitData hitCouter = GetHitData(HitDataIndexName.COUNTER); 
            _oppenent.OnGetHit(hitCouter, Vector3.zero);
            currentState.ReloadState(null);
            if (hitCouter.hitFx != null)
            {
                Transform fx = effectSpam.SpawnPrefab(hitCouter.hitFx);
                fx.position = position + GetOpDirection();
            }
            return;
        }

        // A second hit while already reeling restarts that state with the new hit's data instead
        // of changing state.
        if (currentState.ID == StateID.HitNormalStateID)
        {
            hitNormalState.hitData = hit;
            hitNormalState.ReloadState(null);
            // After the reload, so a fatal hit leaves the dead state's pose.
            ReduceHp(hit.dame);
        }
        else
        {
            // If HP reaches 0 here, the HP setter calls OnDead, which enters and locks the dead
            // state, so the ChangeState below is refused.
            ReduceHp(hit.dame);
            hitNormalState.hitData = hit;
            ChangeState(hitNormalState);
        }
    }
    /// <summary>
    /// Update facing to enemy
    /// </summary>
    public void UpdateFacingEnemy()
    {
        Vector3 dir;
        // On the ground the body only flips by its x scale and points right. In the air it also
        // tilts along the line to the opponent, reversed when facing left because the negative
        // scale mirrors it. For example, an offset of (3,4) gives right = (0.6,0.8).
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            isFacingRight = true;
            facingRoot.localScale = new Vector3(2, 2, 1);
            if (moveHandler.isGrounded)
            {
                dir = Vector3.right;
            }
            else
            {
                dir = _oppenent._trans.position - _trans.position;
                dir.Normalize();
            }
        }
        else
        {
            isFacingRight = false;
            facingRoot.localScale = new Vector3(-2, 2, 1);
            if (moveHandler.isGrounded)
            {
                dir = Vector3.right;
            }
            else
            {
                dir = _trans.position - _oppenent._trans.position;
                dir.Normalize();
            }
        }

        facingRoot.right = dir;
    }

    /// <summary>
    /// set animator
    /// </summary>
    void SetAnimator(string controllerName)
    {
        // The name comes from CharacterInfo.animatorController and is formatted into a Resources
        // path.
        string path = string.Format(AssetPath.ANIMATOR_CONTROLLER_FORMAT, controllerName);
        animator.runtimeAnimatorController = (RuntimeAnimatorController)Resources.Load(path);
    }

    public override void OnResume()
    {
        // Only the charge loop is paused and resumed; other sounds keep playing.
        audioHandle.ResumeSound(SoundIndex.KI_CHARGE_LOOP);
    }

    /// <summary>
    /// Update every frame
    /// </summary>
    private void Update()
    {
        // Input is read once per frame, before the state acts on it.
        inputCtr.UpdateInput();
        // The state acts first; a switch made by CheckNextState only acts from the next frame's
        // ExcuseState.
        currentState.ExcuseState();
        currentState.CheckNextState();
    }

    public override void OnPause()
    {
        audioHandle.PauseSound(SoundIndex.KI_CHARGE_LOOP);
    }

    public override void InitFighter(CharacterInfo[] _lvPowerInfo)
    {
        // Order matters: powerInfos and hub must be set before InitBaseData reads the first
        // level's sounds and InitState writes KI and HP to the hub.
        _isTraining = SingletonMono<GameManager>.Instance.gameMode == GameMode.TRANING;
        powerInfos = _lvPowerInfo;
        // Position GUI
        hub = SingletonMono<InGameGUI>.Instance.p1Hub;
        inputCtr = new InputManager();
        InitBaseData();
        // change shadow
        facingRoot.Find(ModelDefine.BACKGROUND).GetComponent<ShadowFX>().Init();
        InitState();
    }

    /// <summary>
    /// Recovery ki
    /// </summary>
    public void RecoveryKI()
    {
        // The KI setter clamps, so at maxKi the extra 5 is dropped.
        KI = KI + 5f;
    }

    /// <summary>
    /// Hit by hard
    /// </summary>
    /// <param name="hit"></param>
    /// <param name="position"></param>
    void OnGetHitHard(HitData hit, Vector3 position)
    {
        if (currentState.ID == StateID.BlockStateID)
        {
            currentState.ReloadState(null);
            return;
        }
        // Counter attack
        if (canCounterAtk && currentState.ID == StateID.CounterStateID && hit.canCounter)
        {
            // Counter atk
            HitData hitCouter = GetHitData(HitDataIndexName.COUNTER); 
            // Unlike a countered normal hit, no counter effect is spawned here.
            _oppenent.OnGetHit(hitCouter, Vector3.zero);
            currentState.ReloadState(null);
            return;
        }

        if (currentState.ID == StateID.HitHardStateID)
        {
            hitHardState.hitData = hit;
            hitHardState.ReloadState(null);
            // After the reload, so a fatal hit leaves the dead state's pose.
            ReduceHp(hit.dame);
        }
        else
        {
            ReduceHp(hit.dame);
            hitHardState.hitData = hit;
            ChangeState(hitHardState);
        }
    }

    /// <summary>
    /// Calculator spawn position
    /// </summary>
    /// <param name="offset"></param>
    public Vector3 CalculatorSpawnPosition(Vector3 offset)
    {
        // For example, with the body at scale (-2,2,1) and untilted, an offset of (10,0,0) ends 20
        // units left of the body's position.
        spawnPoint.localPosition = offset;
        return spawnPoint.position;
    }

    /// <summary>
    /// Get atk direction
    /// </summary>
    /// <returns></returns>
    public Vector3 GetAtkDirection()
    {
        // On the ground the direction follows the root's right, which is never tilted by facing;
        // in the air it is the straight line to the opponent.
        if (moveHandler.isGrounded)
        {
            if (isFacingRight)
            {
                return _trans.right;
            }
            else
            {
                return -_trans.right;
            }
        }
        else
        {
            return (_oppenent._trans.position - _trans.position).normalized;
        }
    }

    /// <summary>
    /// Get opponent direction
    /// </summary>
    /// <returns></returns>
    public Vector3 GetOpDirection()
    {
        return (_oppenent._trans.position - _trans.position).normalized;
    }

    /// <summary>
    /// Hit to opponent
    /// </summary>
    /// <param name="position"></param>
    public override void hitOpponent(Vector3 position)
    {
        // A super move's push has no effect on an opponent in the middle of a combo attack.
        if (stateID == StateID.SuperMoveStateID && _oppenent.stateID == StateID.AtkComboStateID)
        {
            return;
        }
        // The caller picks hitIndex beforehand; moveATK, for example, sets ATK_COMBO or
        // SUPER_ATK_PUSH just before calling.
        HitData hit = GetHitData(hitIndex);

        // Counter attack
        if (_oppenent.canCounterAtk && _oppenent.stateID == StateID.CounterStateID && hit.canCounter)
        {
            // the opponent counters in OnGetHit
        }
        // Block
        else if (_oppenent.stateID == StateID.BlockStateID && !hit.canBreakBlock)
        {
            // The attack state learns it struck a block; the block effect and sound play only for
            // combo hits.
            AtkReloadParam parameter = new AtkReloadParam(false, true);
            currentState.ReloadState(parameter);
            if (stateID == StateID.AtkComboStateID)
            {
                effectSpam.SpawnBlockFX(position);
                audioHandle.PlaySound(SoundIndex.HIT_3);
            }
        }
        else
        {
            // On a landed hit the effect sits 10 units past the hit point toward the opponent, and
            // only a combo state is told that it hit.
            if (hit.hitFx != null)
            {
                Transform fx = effectSpam.SpawnPrefab(hit.hitFx);
                fx.position = position + GetOpDirection() * 10;
            }
            audioHandle.PlaySound(hit.hitSound);
            if (stateID == StateID.AtkComboStateID)
            {
                AtkReloadParam parameter = new AtkReloadParam(true, false);
                currentState.ReloadState(parameter);
            }
        }

        // The push reloads its state whatever the outcome, whether it was countered, blocked or
        // landed.
        if (hitIndex == HitDataIndexName.SUPER_ATK_PUSH)
        {
            currentState.ReloadState(null);
        }

        // The opponent gets the hit last, so its own block, counter or HP check runs after this
        // side's effects; in the counter case this is what sends the COUNTER hit back.
        _oppenent.OnGetHit(hit, position);
    }

    /// <summary>
    /// Reduce Hp
    /// </summary>
    /// <param name="hitPoint"></param>
    void ReduceHp(int hitPoint)
    {
        // invincible for training mode
        if (_isTraining)
        {
            return;
        }
        // For example, dame 15 with BoostPower gives 15 × 1.3 = 19.5, which RoundToInt rounds to
        // 20.
        int hpOld = HP;
        float point = hitPoint;
        float boost;
        if (SingletonMono<GameManager>.Instance.BoostPower)
        {
            boost = 1.3f;
        }
        else
        {
            boost = 1f;
        }
        // The HP setter calls OnDead when this drop crosses from above 0 to 0 or below.
        HP = hpOld - Mathf.RoundToInt(point * boost);
    }

    /// <summary>
    /// On win
    /// </summary>
    public override void OnWin()
    {
        ChangeState(winState);
    }

    /// <summary>
    /// OnDead: the battle is lost
    /// </summary>
    public override void OnDead()
    {
        // The lock comes last, in base.OnDead, which is what lets ChangeState(deadState) through;
        // the camera shows P2 and the GUI records a loss.
        _oppenent.OnWin();
        SingletonMono<InGameManager>.Instance.BattleEnd(false);
        SingletonMono<InGameGUI>.Instance.ActEndFight(false);
        ChangeState(deadState);
        base.OnDead();
    }
    public override void OnGetHit(HitData hit, Vector3 position)
    {
        // A hit type other than Normal, Hard or Broken changes nothing here, but can still shake
        // the camera.
        if (hit.hitType == HitType.Normal)
        {
            OnGetHitNormal(hit, position);
        }
        else if (hit.hitType == HitType.Hard)
        {
            OnGetHitHard(hit, position);
        }
        else if (hit.hitType == HitType.Broken)
        {
            OnGetHitBroken(hit, position);
        }
        if (hit.hitDirection != HitDirection.None)
        {
            // The shake happens for any hit that has a direction, including blocked and countered
            // ones.
            SingletonMono<CameraFxHandle>.Instance.ShakeShort();
        }
    }

    /// <summary>
    /// Force direction facing to op
    /// </summary>
    public void ForceFacingEnemy()
    {
        // Unlike UpdateFacingEnemy, this tilts toward the opponent even on the ground and leaves
        // isFacingRight unchanged.
        Vector3 dir;
        if (_oppenent._trans.position.x > _trans.position.x)
        {
            facingRoot.localScale = new Vector3(2, 2, 1);
            dir = _oppenent._trans.position - _trans.position;
        }
        else
        {
            facingRoot.localScale = new Vector3(-2, 2, 1);
            dir = _trans.position - _oppenent._trans.position;
        }

        dir.Normalize();
        facingRoot.right = dir;
    }

    /// <summary>
    /// Force direction not facing to op
    /// </summary>
    public void StopFacingEnemy()
    {
        // Only the tilt is reset; the scale flip stays.
        facingRoot.right = Vector3.right;
    }
    /// <summary>
    /// Level Up power
    /// </summary>
    public void LoadLevelPower()
    {
        SetAnimator(currentPowerData.animatorController);
        maxKi = currentPowerData.maxKI;
        KI = maxKi / 2;
        maxHp = currentPowerData.maxHP;
        // On the first load the old HP is 0, so this cannot trigger OnDead.
        HP = maxHp;
        defense = currentPowerData.def;
        InitStateData();
    }

    /// <summary>
    /// Level up newpower
    /// </summary>
    public void PowerUpLevel()
    {
        // Past the last level the index is put back and nothing else changes.
        powerLevelIndex++;
        if (powerLevelIndex < powerInfos.Length)
        {
            // The controller is reloaded only when its name differs from the previous level's;
            // otherwise the animator is left untouched.
            if (!previousPowerData.animatorController.Equals(currentPowerData.animatorController))
            {
                SetAnimator(currentPowerData.animatorController);
            }
            maxKi = currentPowerData.maxKI;
            // Reassigning KI re-clamps it to the new maxKi and refreshes the hub.
            KI = KI;
            maxHp = currentPowerData.maxHP;
            // HP rises by the gain in max HP and keeps the damage taken; for example, 60 of 100
            // going to a max of 150 gives 110.
            HP += (maxHp - previousPowerData.maxHP);
            defense = currentPowerData.def;
            InitStateData();
            audioHandle.LoadAudio(currentPowerData.soundData);
        }
        else
        {
            powerLevelIndex = powerInfos.Length - 1;
        }
    }

    /// <summary>
    /// Hit by broken
    /// </summary>
    /// <param name="hit"></param>
    /// <param name="position"></param>
    void OnGetHitBroken(HitData hit, Vector3 position)
    {
        // A broken hit skips the block and counter checks and uses the normal-hit state.
        if (currentState.ID == StateID.HitNormalStateID)
        {
            hitNormalState.hitData = hit;
            hitNormalState.ReloadState(null);
            // After the reload, so a fatal hit leaves the dead state's pose.
            ReduceHp(hit.dame);
        }
        else
        {
            ReduceHp(hit.dame);
            hitNormalState.hitData = hit;
            ChangeState(hitNormalState);
        }
    }

    /// <summary>
    /// Change to the next state unless the state is locked
    /// </summary>
    /// <param name="nextState"></param>
    public void ChangeState(BasicState nextState)
    {
        if (isStateLocked)
        {
            return;
        }
        // The old state exits before the new one enters, and currentState already points at the
        // new state during its EnterState.
        currentState.ExitState();
        currentState = nextState;
        currentState.EnterState();
        // The computer's AI reacts to what the player starts.
        _oppenent.AlertAI(currentState.ID);
    }
}
