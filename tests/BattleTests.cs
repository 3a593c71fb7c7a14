/*
 * Plays whole battles and checks what each battle job does. Each test calls Start for a fresh
 * battle and uses Place to stand the fighters. It then drives the player by setting the rig's
 * buttons and axes through Host and stepping frames. Last, it checks state IDs, animator states,
 * HP, KI, pooled effects, sounds, the camera and the GUI. Until steps up to a frame limit and
 * reports whether its condition came true, so most timing checks are asserted on it. Host.Seed is
 * called just before the frame on which the AI decides, so its rolls come out as the comments give
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// A battle entered through the example's scenes, and the shorthands its tests play it with.
/// </summary>
public abstract class BattleTestBase
{
    /// <summary>
    /// Set by Start, so every test must call Start before using these; a second Start in one test
    /// replaces all three.
    /// </summary>
    protected InGameManager battle;
    protected PlayerControl player;
    protected NpcControl npc;

    protected void Start(GameMode mode)
    {
        battle = TestGame.Battle(mode);
        player = battle.player;
        npc = battle.enemy;
    }

    /// <summary>
    /// Stands both fighters on the ground at these x, and puts the AI, its task dropped, in this
    /// state: by default one that does nothing until a hit or the test moves it.
    /// </summary>
    protected void Place(float playerX, float npcX, BasicState npcState = null)
    {
        player.transform.position = new Vector3(playerX, battle.CurrentMapInfo.ground, 0f);
        npc.transform.position = new Vector3(npcX, battle.CurrentMapInfo.ground, 0f);
        // The AI's task is dropped before its state is set, so the state chosen here is the one
        // the foe is left in.
        npc.aiControl.ForceStopTask();
        npc.ChangeState(npcState ?? new NullState());
    }

    /// <summary>
    /// One frame by default, so the state the tap starts can be asserted right after the call.
    /// </summary>
    protected static void Tap(string button, int frames = 1)
    {
        Host.Tap(button);
        Host.Step(frames);
    }

    /// <summary>
    /// Taps the button with charge held, as the super push, the ultimate and the counter are made.
    /// </summary>
    protected static void ChargedTap(string button)
    {
        // Charge is held for a frame before the tap, so it is already down when the button
        // arrives; it is released only after the tap's frame.
        Host.SetButton(Hidden.Charge, true);
        Host.Step();
        Tap(button);
        Host.SetButton(Hidden.Charge, false);
    }

    /// <summary>
    /// True if the condition held within limit frames, false once the limit is reached.
    /// </summary>
    protected static bool Until(Func<bool> condition, int limit = 200)
    {
        return Scenes.StepUntil(condition, limit);
    }

    protected static int Spawned(string prefab)
    {
        // Matches by name prefix, so a prefab name also counts every instance whose name begins
        // with it, such as clones.
        SpawnPool spawnPool = PoolManager.Pools[GameConfig.EFFECT_POOL_NAME];
        return Enumerable.Range(0, spawnPool.Count).Count(i => spawnPool[i].name.StartsWith(prefab));
    }

    protected static Transform Instance(string prefab)
    {
        SpawnPool spawnPool = PoolManager.Pools[GameConfig.EFFECT_POOL_NAME];
        // First throws when no instance with this prefix is in the pool, so callers first wait
        // until one is spawned.
        return Enumerable.Range(0, spawnPool.Count).Select(i => spawnPool[i]).First(t => t.name.StartsWith(prefab));
    }

    protected static AudioSource Sound(BaseCharacter fighter, SoundIndex index)
    {
        // The AudioSource is picked by its position among the fighter's audio sources, so
        // SoundIndex order must follow the order those components were added in.
        return fighter.gameObject.components.OfType<AudioSource>().ElementAt((int)index);
    }
}

/// <summary>
/// One test per battle job, played through the example's scenes with the rig's input.
/// </summary>
public class BattleTests : BattleTestBase
{
    [Fact]
    public void BattleStart()
    {
        Start(GameMode.NORMAL);
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        Assert.Equal("Arena(Clone)", battle.CurrentMapInfo.name);
        Assert.Equal(new[] { "Blaze_0", "Blaze_1" }, player.powerInfos.Select(p => p.name));
        Assert.Equal(new[] { "Frost_0", "Frost_1" }, npc.powerInfos.Select(p => p.name));
        Assert.Equal((1000, 50f), (player.HP, player.KI));
        Assert.Equal((1100, 50f), (npc.HP, npc.KI));
        Assert.True(player.transform.position.x < npc.transform.position.x);
        Assert.True(player.isFacingRight && player.facingRoot.localScale.x > 0f);
        Assert.True(!npc.isFacingRight && npc.facingRoot.localScale.x < 0f);
        foreach (Hub hub in new[] { gui.p1Hub, gui.p2Hub })
        {
            Assert.Equal(1f, hub.IMG_HP.fillAmount);
            Assert.NotEqual("", hub.TXT_KI.text);
            Assert.NotNull(hub.IMG_AVATAR.sprite);
        }
        Assert.Equal((StateID.IdleStateID, AnimationIndex.IDLE), (player.stateID, player.animator.state));
        Assert.Equal((StateID.IdleStateID, AnimationIndex.IDLE), (npc.stateID, npc.animator.state));
        Place(-60f, 40f);
        Host.Step(10);
        // The camera settles midway between the fighters: (-60 + 40) / 2 = -10.
        Assert.Equal(-10f, Camera.main.transform.position.x, 1f);
        Assert.Equal(130f, Camera.main.orthographicSize, 1f);
    }

    [Fact]
    public void PlayerMovement()
    {
        Start(GameMode.TRANING);
        float x = player.transform.position.x;
        Host.SetAxis(Hidden.AxisX, 1f);
        Host.Step(2);
        // This is the distance moved in the first two frames, measured before the speed can build
        // up.
        float firstStep = player.transform.position.x - x;
        Host.Step(20);
        Assert.Equal(StateID.MoveStateID, player.stateID);
        // The start is slow: two frames cover less than half of what one frame at full speed
        // would, yet still move at least 0.1.
        Assert.InRange(firstStep, 0.1f, 0.5f * player.moveHandler.velocity.x * Time.deltaTime);
        Assert.Equal(player.currentPowerData.moveSpd.x, player.moveHandler.velocity.x, 1f);
        Assert.Equal(AnimationIndex.MOVE_FORWARD, player.animator.state);
        Assert.True(Spawned("MoveFx") > 0);

        // Past the foe the fighter turns round, so the same stick now steps back with smoke.
        player.transform.position = npc.transform.position + new Vector3(50f, 0f, 0f);
        Host.Step(10);
        Assert.False(player.isFacingRight);
        Assert.Equal(AnimationIndex.MOVE_BACK, player.animator.state);
        Assert.True(Spawned("SmokeFx") > 0);
        Host.SetAxis(Hidden.AxisX, 0f);
        Host.Step();
        Assert.Equal(StateID.IdleStateID, player.stateID);
    }

    [Fact]
    public void AttackCombo()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        // This is the damage of one combo hit; every hit of the four-hit combo below is checked
        // against it.
        int damage = player.GetHitData(HitDataIndexName.ATK_COMBO).dame;
        Tap(Hidden.Attack);
        Assert.True(Until(() => npc.stateID == StateID.HitNormalStateID, 20));
        Assert.Equal(npc.maxHp - damage, npc.HP);
        List<string> played = new List<string> { player.animator.state };
        for (int i = 1; i < 4; i++)
        {
            // Eleven frames are stepped before each further tap, so each tap lands as the next
            // combo step and appears in played.
            Host.Step(11);
            Tap(Hidden.Attack);
            played.Add(player.animator.state);
        }
        Assert.Equal(new[] { AnimationIndex.ATK_COMBO_0, AnimationIndex.ATK_COMBO_1, AnimationIndex.ATK_COMBO_2, AnimationIndex.ATK_COMBO_3 }, played);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 40));
        Assert.Equal(npc.maxHp - 4 * damage, npc.HP);
        // Each of the four hits adds 5 KI to the starting 50, so the player ends with 70.
        Assert.Equal(50f + 4 * 5f, player.KI);
    }

    [Fact]
    public void Block()
    {
        Start(GameMode.NORMAL);
        // The AI, on the move, blocks the player's attack when its roll (10 for seed 2) is under
        // its counter_atk_rate.
        Place(0f, 60f, npc.moveState);
        // The seed is set after Place and before the tap, so the AI's block roll is made on the
        // tap's frame.
        Host.Seed(2);
        Tap(Hidden.Attack);
        Assert.Equal(StateID.BlockStateID, npc.stateID);
        Assert.True(Until(() => Spawned("BlockFx") > 0, 20));
        Assert.Equal(npc.maxHp, npc.HP);

        Until(() => player.stateID == StateID.IdleStateID);
        Place(0f, 60f);
        // Block is held for a frame before the foe's combo starts, so the player is already
        // guarding when it arrives.
        Host.SetButton(Hidden.BlockHold, true);
        Host.Step();
        npc.ChangeState(npc.atkComboState[0]);
        Host.Step(15);
        // The foe's hit sound plays while the player's HP stays full, which shows the attack
        // connected but was blocked.
        Assert.True(Sound(npc, SoundIndex.HIT_3).playing);
        Assert.Equal((StateID.BlockStateID, player.maxHp), (player.stateID, player.HP));
    }

    [Fact]
    public void ChargeAndTransform()
    {
        Start(GameMode.TRANING);
        Host.SetButton(Hidden.Charge, true);
        Host.Step(20);
        Assert.Equal((StateID.ChargeEnergyStateID, AnimationIndex.CHARGE), (player.stateID, player.animator.state));
        Assert.True(player.effectSpam.aura.gameObject.activeSelf);
        // KI rises to maxKi while the charge is held; holding charge again at full KI triggers the
        // transform below.
        Assert.True(Until(() => player.KI == player.maxKi, 100));
        Host.SetButton(Hidden.Charge, false);
        Host.Step();
        Assert.Equal(StateID.IdleStateID, player.stateID);

        Host.SetButton(Hidden.Charge, true);
        Host.Step();
        Assert.Same(player.powerInfos[1], player.currentPowerData);
        // The transform switches to the second power level: maxKi 150, KI set back to 50, and HP
        // 1500.
        Assert.Equal((150f, 50f, 1500), (player.maxKi, player.KI, player.HP));
        Assert.Equal(AnimationIndex.TRANSFORM, player.animator.state);
        Assert.True(player.effectSpam.auraTransform.gameObject.activeSelf);
        Host.SetButton(Hidden.Charge, false);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 100));

        // At the top level a full charge only idles.
        player.KI = player.maxKi;
        Host.SetButton(Hidden.Charge, true);
        Host.Step(5);
        Assert.Equal((1, 150f, AnimationIndex.IDLE), (player.powerLevelIndex, player.KI, player.animator.state));
    }

    [Fact]
    public void KiBlast()
    {
        Start(GameMode.NORMAL);
        Place(0f, 160f);
        Tap(Hidden.Ki);
        Assert.Equal(StateID.NormalMoveStateID, player.stateID);
        // Firing costs the level's normalMoveData.kiCost, taken from the starting 50.
        Assert.Equal(50f - player.currentPowerData.normalMoveData.kiCost, player.KI);
        Assert.True(Until(() => Spawned("KiBlast") == 1, 10));
        Assert.Equal(1, Spawned("KiParticle"));
        float x = Instance("KiBlast").position.x;
        Host.Step();
        Assert.True(Instance("KiBlast").position.x > x);
        Assert.True(Until(() => npc.HP < npc.maxHp, 30));
        // The blast deals the COUNTER_ATK hit data's damage.
        Assert.Equal(npc.maxHp - player.GetHitData(HitDataIndexName.COUNTER_ATK).dame, npc.HP);
        Assert.Equal((StateID.HitNormalStateID, AnimationIndex.HIT_NORMAL_0), (npc.stateID, npc.animator.state));
        // The blast is removed from the pool once it hits.
        Assert.Equal(0, Spawned("KiBlast"));
    }

    [Fact]
    public void SuperDashAttack()
    {
        Start(GameMode.NORMAL);
        Place(0f, 100f);
        ChargedTap(Hidden.Attack);
        Assert.Equal((StateID.SuperMoveStateID, AnimationIndex.SUPER_ATK_DASH), (player.stateID, player.animator.state));
        float x = player.transform.position.x;
        Host.Step();
        Assert.True(player.transform.position.x > x);
        Assert.True(Until(() => player.animator.state == AnimationIndex.SUPER_ATK, 30));
        Assert.Equal(npc.maxHp - player.GetHitData(HitDataIndexName.SUPER_ATK_PUSH).dame, npc.HP);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 30));
    }

    [Fact]
    public void Ultimate()
    {
        Start(GameMode.NORMAL);
        // The foe is set to block for 5 seconds at 300 units, so the beam has to grow to reach it
        // and break the guard.
        npc.blockState.SetBlockTime(5f);
        Place(0f, 300f, npc.blockState);
        player.KI = 80f;
        ChargedTap(Hidden.Ki);
        // The ultimate costs 60 KI: 80 before, 20 after.
        Assert.Equal((StateID.UltimateMoveStateID, 20f), (player.stateID, player.KI));
        Assert.True(Until(() => Spawned("UltimatePrepareFx") == 2 && Spawned("UltimateAuraFx") == 1, 30));
        Assert.True(Until(() => Spawned("FingerBeam") == 1, 30));
        Assert.Equal(0, Spawned("UltimatePrepareFx"));
        // The beam grows to the foe and breaks its block, once.
        int hp = npc.maxHp - player.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE_HARD).dame;
        Assert.True(Until(() => npc.HP == hp, 100));
        Assert.Equal(StateID.HitNormalStateID, npc.stateID);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 100));
        // The HP is unchanged after the ultimate ends, so the beam hit only once.
        Assert.Equal(hp, npc.HP);
        Assert.Equal(0, Spawned("FingerBeam") + Spawned("UltimateAuraFx"));
    }

    [Fact]
    public void TeleportDash()
    {
        Start(GameMode.NORMAL);
        Place(0f, 100f);
        Tap(Hidden.Teleport);
        // The foe is not open, so the teleport does nothing and the player stays idle.
        Assert.Equal(StateID.IdleStateID, player.stateID);

        // A hard hit, here the super push, leaves the foe open.
        ChargedTap(Hidden.Attack);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 40));
        Assert.Equal(StateID.HitHardStateID, npc.stateID);
        int hp = npc.HP;
        Tap(Hidden.Teleport);
        // Each teleport dash costs 20 KI: 50 falls to 30 here and 10 after the chained dash.
        Assert.Equal((StateID.DashStateID, 30f), (player.stateID, player.KI));
        Assert.True(Until(() => player.animator.state == AnimationIndex.DASH_ATK_BACK, 10));
        // The strike lands once, a hard hit that keeps the foe open to the chained dash.
        int strike = player.GetHitData(HitDataIndexName.SUPER_ATK_PUSH).dame;
        Assert.Equal((StateID.HitHardStateID, hp - strike), (npc.stateID, npc.HP));
        Host.Step(15);
        // The HP is unchanged 15 frames later, so the strike did not land twice.
        Assert.Equal(hp - strike, npc.HP);
        Tap(Hidden.Teleport);
        Assert.True(Until(() => npc.HP == hp - 2 * strike, 10));
        Assert.Equal(10f, player.KI);

        // An ultimate's charge leaves its fighter open too: the AI's strike cuts the player's short
        // (its roll, 10 for seed 2, is under its dash_counter_rate).
        Assert.True(Until(() => player.stateID == StateID.IdleStateID && npc.stateID != StateID.HitHardStateID, 100));
        Place(0f, 300f, npc.chargeEnergyState);
        player.KI = 80f;
        ChargedTap(Hidden.Ki);
        // The seed is set after the player's ultimate begins, so the AI's dash roll is made on the
        // next frame.
        Host.Seed(2);
        Host.Step();
        Assert.Equal(StateID.DashStateID, npc.stateID);
        Assert.True(Until(() => player.stateID == StateID.HitHardStateID, 20));
        Assert.Equal(player.maxHp - npc.GetHitData(HitDataIndexName.SUPER_ATK_PUSH).dame, player.HP);
        Assert.Equal(0, Spawned("UltimateAuraFx"));
    }

    [Fact]
    public void Counter()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        // Charge with a block press starts the counter stance instead of a plain block.
        ChargedTap(Hidden.BlockPress);
        Assert.Equal((StateID.CounterStateID, AnimationIndex.COUNTER_PREPARE), (player.stateID, player.animator.state));
        npc.ChangeState(npc.atkComboState[0]);
        Assert.True(Until(() => npc.stateID == StateID.HitHardStateID, 20));
        Assert.Equal(npc.maxHp - player.GetHitData(HitDataIndexName.COUNTER).dame, npc.HP);
        Assert.Equal((player.maxHp, AnimationIndex.COUNTER), (player.HP, player.animator.state));
        Assert.Equal(1, Spawned("CounterHitFx"));
        Assert.True(Until(() => Spawned("CounterStrikeFx") == 1 && Spawned("KiBlast") == 1, 10));
    }

    [Fact]
    public void AiOpponent()
    {
        Start(GameMode.TRANING);
        Place(0f, 60f, npc.idleState);
        Tap(Hidden.Attack);
        Host.Step(100);
        // In training mode the same attack that hurts the foe in AttackCombo leaves it idle at
        // full HP.
        Assert.Equal((StateID.IdleStateID, npc.maxHp), (npc.stateID, npc.HP));

        // A second Start replaces the training battle with a normal one and rebinds battle, player
        // and npc.
        Start(GameMode.NORMAL);
        ConfigAIRecord record = ConfigDataManager.configAI.GetRecord((int)GameDifficult.NORMAL);
        // Rolls 44, 93, 37, 7 for seed 24: no charge, no transform, melee, a combo.
        Place(0f, 200f, npc.idleState);
        Host.Seed(24);
        Assert.True(Until(() => npc.stateID == StateID.AtkComboStateID, 100));
        // The AI walks in to between melee_range - 5 and melee_range of the player before starting
        // its combo.
        Assert.InRange(npc.transform.position.x - player.transform.position.x, record.melee_range - 5f, record.melee_range);
        Assert.True(Until(() => player.HP < player.maxHp, 20));

        // At the top level and out of melee, rolls 86, 7 for seed 1: no melee, a ki blast.
        Place(0f, 200f, npc.idleState);
        // With the foe raised to its top level and given 100 KI, a ki blast is affordable.
        npc.PowerUpLevel();
        npc.KI = 100f;
        Host.Seed(1);
        Assert.True(Until(() => npc.stateID == StateID.NormalMoveStateID, 5));
        Assert.True(Until(() => Spawned("KiBlast") == 1, 20));
    }

    [Fact]
    public void DamageKoAndResult()
    {
        Start(GameMode.NORMAL);
        GameManager game = SingletonMono<GameManager>.Instance;
        game.BoostPower = true;
        Place(0f, 60f);
        Tap(Hidden.Attack);
        Assert.True(Until(() => npc.HP < npc.maxHp, 20));
        // With BoostPower set, the first combo hit takes 26 HP.
        Assert.Equal(npc.maxHp - 26, npc.HP);

        // The combo's next hit, landing while the foe still reels, knocks it out.
        npc.HP = 10;
        Host.Step(11);
        Tap(Hidden.Attack);
        Assert.True(Until(() => npc.isDead, 20));
        Assert.Equal((StateID.NullStateID, AnimationIndex.DEAD), (npc.stateID, npc.animator.state));
        Assert.True(npc.isStateLocked);
        Assert.Equal((StateID.NullStateID, AnimationIndex.WIN), (player.stateID, player.animator.state));
        // GameManager records the win and the player's HP at the knockout.
        Assert.Equal((true, player.HP), (game.isWin, game.currentHP));
        Host.Step(20);
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        Assert.True(gui.winPanel.activeSelf && !gui.losePanel.activeSelf);
        // After the result, the camera centres on the winner.
        Assert.Equal(player.transform.position.x, Camera.main.transform.position.x, 1f);
    }

    [Fact]
    public void CameraAndEffects()
    {
        Start(GameMode.TRANING);
        Transform camera = Camera.main.transform;
        MapInfo map = battle.CurrentMapInfo;
        Place(-50f, 50f);
        Host.Step(10);
        // For fighters 100 apart the camera centres at 0 with size 130, as in BattleStart; at 600
        // apart it widens to 175.
        Assert.Equal((0f, 130f), (camera.position.x, Camera.main.orthographicSize));
        Place(-300f, 300f);
        Host.Step(30);
        Assert.Equal(175f, Camera.main.orthographicSize, 1f);
        Place(-400f, -200f);
        Host.Step(30);
        // The half width is the orthographic size times the screen's 1920 / 1080 aspect. The
        // camera is held so its left edge sits at map.left - 20 rather than following the fighters
        // further left.
        float halfWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
        Assert.Equal(map.left - 20f + halfWidth, camera.position.x, 1f);

        Place(0f, 60f);
        Tap(Hidden.Attack);
        // A hit shakes the camera by moving its local position; by 40 frames later the shake has
        // ended and it is back at zero.
        Assert.True(Until(() => !camera.localPosition.Equals(Vector3.zero), 20));
        Assert.True(PoolManager.Pools[Hidden.GhostPool].Count > 0);
        Host.Step(40);
        Assert.Equal(Vector3.zero, camera.localPosition);
        // The hit effects leave after their short life.
        Assert.True(Spawned("HitFx") > 0);
        Assert.True(Until(() => Spawned("HitFx") == 0, 60));

        // The shadow's single shader vector depends on where the fighter stands, so moving the
        // player 200 units must change it.
        Material shadow = player.facingRoot.Find(ModelDefine.BACKGROUND).GetComponent<SpriteRenderer>().material;
        Vector4 cast = shadow.vectors.Values.Single();
        Place(-200f, 60f);
        Host.Step();
        Assert.NotEqual(cast, shadow.vectors.Values.Single());

        Material sky = map.transform.Find("Sky").GetComponent<SpriteRenderer>().material;
        Material clouds = map.transform.Find("Clouds").GetComponent<SpriteRenderer>().material;
        // The sky scrolls through mainTextureOffset and the clouds through SetTextureOffset, so
        // each is read from its own field.
        float skyOffset = sky.mainTextureOffset.x;
        float cloudOffset = clouds.offsets.Values.Single().x;
        Host.Step(10);
        Assert.True(sky.mainTextureOffset.x > skyOffset);
        Assert.True(clouds.offsets.Values.Single().x > cloudOffset);
    }

    [Fact]
    public void Hubs()
    {
        Start(GameMode.NORMAL);
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        // Resources.Load caches each asset by path, so the hub must hold the very instance a later
        // load returns.
        Assert.Same(Resources.Load<Sprite>(string.Format(GameConfig.INGAME_AVATAR_PATH, "Blaze")), gui.p1Hub.IMG_AVATAR.sprite);
        Assert.Same(Resources.Load<Sprite>(string.Format(GameConfig.INGAME_AVATAR_PATH, "Frost")), gui.p2Hub.IMG_AVATAR.sprite);
        Place(0f, 100f);
        // The KI text is written whenever KI changes (a token here, as its format is hidden).
        string text = gui.p1Hub.TXT_KI.text;
        // The text is cleared so that its return shows it was rewritten when KI changed.
        gui.p1Hub.TXT_KI.text = "";
        Tap(Hidden.Ki);
        Assert.Equal(text, gui.p1Hub.TXT_KI.text);

        // The blast's hit drops the HP bar at once; the trail holds, then drains after it.
        Assert.True(Until(() => npc.HP < npc.maxHp, 20));
        Hub hub = gui.p2Hub;
        Assert.Equal((float)npc.HP / npc.maxHp, hub.IMG_HP.fillAmount);
        Host.Step(30);
        // The trailing bar is still full 30 frames after the hit and only then drains to the HP
        // bar.
        Assert.Equal(1f, hub.IMG_DELAYHP.fillAmount);
        Assert.True(Until(() => hub.IMG_DELAYHP.fillAmount == hub.IMG_HP.fillAmount, 60));
    }

    [Fact]
    public void FighterSounds()
    {
        Start(GameMode.TRANING);
        Place(0f, 60f);
        Tap(Hidden.Attack);
        Assert.True(Sound(player, SoundIndex.ATK_1).playing);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 40));
        // A one-shot ends with its clip.
        Assert.True(Until(() => !Sound(player, SoundIndex.ATK_1).playing, 30));
        Tap(Hidden.Ki);
        Assert.True(Sound(player, SoundIndex.NORMAL_SKILL).playing);
        Assert.True(Until(() => player.stateID == StateID.IdleStateID, 40));
        Host.SetButton(Hidden.BlockHold, true);
        Host.Step();
        Assert.True(Sound(player, SoundIndex.JUMP).playing);
        Host.SetButton(Hidden.BlockHold, false);
        Host.SetButton(Hidden.Charge, true);
        Host.Step(20);
        AudioSource loop = Sound(player, SoundIndex.KI_CHARGE_LOOP);
        Assert.True(loop.playing && loop.loop);
        Commands.Run("pause");
        // The pause command sets timeScale to 0 and pauses the charge loop, which stops reporting
        // as playing until resumed.
        Assert.True(loop.paused && !loop.playing && Time.timeScale == 0f);
        Commands.Run("resume");
        Assert.True(loop.playing);
        Host.SetButton(Hidden.Charge, false);
        Host.Step(2);
        // Releasing charge stops the loop within two frames.
        Assert.False(loop.playing);
    }
}
