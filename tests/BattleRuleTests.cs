using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the battle jobs rest on, related cases together.
/// </summary>
public class BattleRuleTests : BattleTestBase
{
    [Fact]
    public void TrainingTakesNoDamage()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        HitData counter = npc.GetHitData(HitDataIndexName.COUNTER);
        player.OnGetHit(counter, player.transform.position);
        Assert.Equal(player.maxHp - 36, player.HP);

        Start(GameMode.TRANING);
        player.OnGetHit(npc.GetHitData(HitDataIndexName.COUNTER), player.transform.position);
        npc.OnGetHit(player.GetHitData(HitDataIndexName.COUNTER), npc.transform.position);
        Assert.Equal((player.maxHp, npc.maxHp), (player.HP, npc.HP));
        Assert.Equal((StateID.HitHardStateID, StateID.HitHardStateID), (player.stateID, npc.stateID));
    }

    [Fact]
    public void BlockStopsAllButBlockBreakingHits()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        Host.SetButton(Hidden.BlockHold, true);
        Host.Step();
        player.OnGetHit(npc.GetHitData(HitDataIndexName.ATK_COMBO), player.transform.position);
        player.OnGetHit(npc.GetHitData(HitDataIndexName.COUNTER_ATK), player.transform.position);
        Assert.Equal((StateID.BlockStateID, player.maxHp), (player.stateID, player.HP));
        player.OnGetHit(npc.GetHitData(HitDataIndexName.SUPER_ATK_PUSH), player.transform.position);
        Assert.Equal((StateID.BlockStateID, player.maxHp), (player.stateID, player.HP));
        // A broken hit is the one that breaks the block.
        HitData broken = npc.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE_HARD);
        player.OnGetHit(broken, player.transform.position);
        Assert.Equal((StateID.HitNormalStateID, player.maxHp - broken.dame), (player.stateID, player.HP));
    }

    [Fact]
    public void CounterAnswersOnlyCounterableHitsInTheStance()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        HitData blast = npc.GetHitData(HitDataIndexName.COUNTER_ATK);
        player.ChangeState(player.counterState);
        player.OnGetHit(blast, player.transform.position);
        Assert.Equal((player.maxHp, AnimationIndex.COUNTER), (player.HP, player.animator.state));
        Assert.Equal((StateID.HitHardStateID, npc.maxHp - player.GetHitData(HitDataIndexName.COUNTER).dame), (npc.stateID, npc.HP));
        Assert.True(npc.canBeDashAtk);

        // Hits that cannot be countered land in the stance.
        player.ChangeState(player.counterState);
        HitData counter = npc.GetHitData(HitDataIndexName.COUNTER);
        player.OnGetHit(counter, player.transform.position);
        Assert.Equal((StateID.HitHardStateID, player.maxHp - counter.dame), (player.stateID, player.HP));
        // Out of the stance a counterable hit lands too.
        player.ChangeState(player.idleState);
        player.OnGetHit(blast, player.transform.position);
        Assert.Equal(player.maxHp - counter.dame - blast.dame, player.HP);

        // The AI's stance answers the same way.
        npc.ChangeState(npc.counterState);
        npc.OnGetHit(player.GetHitData(HitDataIndexName.ATK_COMBO), npc.transform.position);
        Assert.Equal(player.maxHp - 2 * counter.dame - blast.dame, player.HP);
    }

    [Fact]
    public void SuperMoveMissesAFoeInItsCombo()
    {
        Start(GameMode.NORMAL);
        Place(0f, 60f);
        player.ChangeState(player.superMoveState);
        npc.ChangeState(npc.atkComboState[0]);
        Assert.False(Until(() => player.animator.state == AnimationIndex.SUPER_ATK, 15));
        Assert.Equal(npc.maxHp, npc.HP);
        Assert.True(player.HP < player.maxHp);
    }

    [Fact]
    public void PowerUpCarriesDamageAndStopsAtTheLastLevel()
    {
        Start(GameMode.TRANING);
        player.HP = 400;
        player.KI = player.maxKi;
        Host.SetButton(Hidden.Charge, true);
        Host.Step();
        Assert.Equal((1, 900, 1500, 50f), (player.powerLevelIndex, player.HP, player.maxHp, player.KI));
        player.PowerUpLevel();
        Assert.Equal((1, 900, 1500, 150f), (player.powerLevelIndex, player.HP, player.maxHp, player.maxKi));
    }

    [Fact]
    public void AiRollsFireUnderTheirRate()
    {
        Start(GameMode.TRANING);
        AIControl ai = npc.aiControl;
        Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(i => ai.WillActive(0)));
        Assert.DoesNotContain(false, Enumerable.Range(0, 200).Select(i => ai.WillActive(100)));
        // Seed 2 rolls 10 first.
        Host.Seed(2);
        Assert.False(ai.WillActive(10));
        Host.Seed(2);
        Assert.True(ai.WillActive(11));
    }

    [Fact]
    public void AiMeleeBandsAndComboChain()
    {
        Start(GameMode.NORMAL);
        AIControl ai = npc.aiControl;
        // One roll split at atk_combo_rate 40 and 40 + atk_strong_rate 35; seeds 2, 4, 1 roll 10,
        // 59, 86.
        Assert.Equal(new[] { TaskIndex.WantToAtk, TaskIndex.WantToStrongAtk, TaskIndex.WantToCounter },
            new[] { 2, 4, 1 }.Select(seed => { Host.Seed(seed); return ai.ChooseMeleeTask(); }));

        Place(0f, 60f, npc.atkComboState[0]);
        ai.AtkComboThinking(0, true, false);
        Assert.Same(npc.atkComboState[1], npc.currentState);
        // A miss goes on after 0.1 s, unless the roll is under stop_atk_rate 20 (seed 2: 10).
        Host.Seed(2);
        ai.AtkComboThinking(1, false, false);
        Assert.Equal(StateID.IdleStateID, npc.stateID);
        Host.Seed(0);
        ai.AtkComboThinking(1, false, false);
        Assert.True(Until(() => npc.currentState == npc.atkComboState[2], 6));
        // The last link only ends the task while the foe cannot be dash-attacked.
        npc.ChangeState(npc.atkComboState[3]);
        ai.AtkComboThinking(3, true, false);
        Assert.Same(npc.atkComboState[3], npc.currentState);
        // A blocked link turns to a strong attack when the roll is under counter_block_rate 30.
        Host.Seed(2);
        ai.AtkComboThinking(1, false, true);
        Assert.True(Until(() => npc.stateID == StateID.SuperMoveStateID, 30));
    }

    [Fact]
    public void AiChargesTransformsAndUsesItsUltimateByItsRolls()
    {
        Start(GameMode.NORMAL);
        // Out of melee with KI under 100: the charge roll (seed 2: 10) is under charge_rate 40.
        Place(0f, 200f, npc.idleState);
        Host.Seed(2);
        Host.Step(2);
        Assert.Equal(StateID.ChargeEnergyStateID, npc.stateID);
        // Full KI below the top level: the transform roll (10) is under transorm_rate 30.
        Place(0f, 200f, npc.idleState);
        npc.KI = npc.maxKi;
        Host.Seed(2);
        Host.Step(2);
        Assert.Equal((1, AnimationIndex.TRANSFORM), (npc.powerLevelIndex, npc.animator.state));
        // At the top level seed 5 rolls 83, 44, 29: no melee, no ki blast, the ultimate.
        Place(0f, 200f, npc.idleState);
        npc.KI = 100f;
        Host.Seed(5);
        Host.Step(2);
        Assert.Equal((StateID.UltimateMoveStateID, 40f), (npc.stateID, npc.KI));
    }

    [Fact]
    public void AiAnswersACounterWithAStrongAttack()
    {
        Start(GameMode.NORMAL);
        Place(0f, 100f, npc.moveState);
        Host.SetButton(Hidden.Charge, true);
        Host.Step();
        // Seed 2 rolls 10, under counter_counter_rate 30.
        Host.Seed(2);
        Tap(Hidden.BlockPress);
        Host.SetButton(Hidden.Charge, false);
        Assert.True(Until(() => npc.stateID == StateID.SuperMoveStateID, 30));
        // The push cannot be countered: it lands.
        Assert.True(Until(() => player.HP < player.maxHp, 30));
        Assert.Equal(npc.maxHp, npc.HP);
    }

    [Fact]
    public void MeetingBeamsContestUntilOneIsPushedBack()
    {
        Start(GameMode.NORMAL);
        Place(-200f, 200f);
        player.KI = 80f;
        npc.KI = 80f;
        ChargedTap(Hidden.Ki);
        npc.ChangeState(npc.ultimateMoveState);
        GameObject pushButton = SingletonMono<InGameGUI>.Instance.pushBtn;
        Assert.True(Until(() => pushButton.activeSelf, 100));
        // Neither beam grows by itself in the contest: the pushes move both tips alike.
        Transform[] tips = { Instance("FingerBeam").GetComponent<FingerBeam>().endPoint, Instance("FingerBeamFrost").GetComponent<FingerBeam>().endPoint };
        float overlap = tips[0].position.x - tips[1].position.x;
        Host.Step(3);
        Assert.Equal(overlap, tips[0].position.x - tips[1].position.x, 3);
        // Without taps the AI's pushes win; the player's taps push back faster.
        for (int i = 0; i < 40 && pushButton.activeSelf; i++)
        {
            Tap(Hidden.ScreenTap);
        }
        Assert.False(pushButton.activeSelf);
        Assert.Equal((StateID.HitHardStateID, npc.maxHp - npc.GetHitData(HitDataIndexName.ULTIMATE_MOVE_LOSE).dame), (npc.stateID, npc.HP));
        Assert.Equal((StateID.IdleStateID, player.maxHp), (player.stateID, player.HP));
        Assert.Equal(0, Spawned("FingerBeam"));
    }

    [Fact]
    public void HardHitsBounceAndAnAirborneLoserFallsBeforeTheEnd()
    {
        Start(GameMode.NORMAL);
        MapInfo map = battle.CurrentMapInfo;
        HitData hard = player.GetHitData(HitDataIndexName.COUNTER);
        Place(330f, 390f);
        npc.OnGetHit(hard, npc.transform.position);
        Assert.True(Until(() => npc.moveHandler.hitWall, 10));
        Host.Step(2);
        Assert.True(npc.transform.position.x < map.right);
        Place(0f, 0f);
        npc.transform.position = new Vector3(0f, map.sky - 20f, 0f);
        npc.OnGetHit(hard, npc.transform.position);
        Assert.True(Until(() => npc.moveHandler.hitSky, 10));
        Host.Step(2);
        Assert.True(npc.transform.position.y < map.sky);
        // Knocked down from above, it lands in the fallen pose and is no longer open to a dash.
        Place(0f, 0f);
        player.transform.position = new Vector3(0f, 0f, 0f);
        npc.transform.position = new Vector3(0f, map.ground + 10f, 0f);
        npc.OnGetHit(hard, npc.transform.position);
        Assert.True(npc.canBeDashAtk);
        Assert.True(Until(() => npc.animator.state == AnimationIndex.DEAD, 10));
        Assert.False(npc.canBeDashAtk);
        Assert.True(Sound(npc, SoundIndex.GROUND_SMASH).playing);
        // The player knocked down, then hit hard again, is open to a dash once more.
        Place(0f, 0f);
        npc.transform.position = new Vector3(0f, 0f, 0f);
        player.transform.position = new Vector3(0f, map.ground + 10f, 0f);
        player.OnGetHit(hard, player.transform.position);
        Assert.True(Until(() => player.animator.state == AnimationIndex.DEAD, 10));
        player.OnGetHit(hard, player.transform.position);
        Assert.True(player.canBeDashAtk);

        // Killed in the air facing right, it is knocked back to the left as it falls.
        Place(60f, 0f);
        npc.transform.position = new Vector3(0f, 0f, 0f);
        npc.UpdateFacingEnemy();
        npc.HP = 0;
        Assert.Equal(AnimationIndex.FALL, npc.animator.state);
        Host.Step(5);
        Assert.True(npc.transform.position.x < 0f);
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        Assert.False(gui.winPanel.activeSelf);
        Assert.True(Until(() => npc.moveHandler.isGrounded, 60));
        Assert.Equal(AnimationIndex.DEAD, npc.animator.state);
        Host.Step();
        Assert.True(gui.winPanel.activeSelf);
    }

    [Fact]
    public void SurvivalBringsEnemiesUntilTheListEnds()
    {
        Start(GameMode.SURVIVAL);
        GameManager game = SingletonMono<GameManager>.Instance;
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        Assert.Equal("Frost", npc.currentPowerData.fighterName);
        npc.HP = 0;
        Assert.True(Until(() => battle.enemy != npc, 10));
        npc = battle.enemy;
        Assert.Equal(("Blaze", 1, npc.maxHp), (npc.currentPowerData.fighterName, game.survivalIndex, npc.HP));
        Assert.Equal(StateID.IdleStateID, player.stateID);
        Assert.False(gui.winPanel.activeSelf);
        npc.HP = 0;
        Host.Step();
        Assert.True(gui.winPanel.activeSelf && game.isWin);

        // Losing ends the run at once.
        Start(GameMode.SURVIVAL);
        gui = SingletonMono<InGameGUI>.Instance;
        player.HP = 0;
        Host.Step(20);
        Assert.True(gui.losePanel.activeSelf && !gui.winPanel.activeSelf);
        Assert.Equal((false, AnimationIndex.WIN), (SingletonMono<GameManager>.Instance.isWin, npc.animator.state));
        Assert.Equal(npc.transform.position.x, Camera.main.transform.position.x, 1f);
    }
}
