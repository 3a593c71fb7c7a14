/*
 * Each test launches the game afresh and pushes DataManager, the menu's daily task panel and the
 * ad wrapper into edge cases: a repeated or unpaid day reset, short and partial saves, unlocks,
 * claims before progress, an expired starter pack and ads asked for with nothing cached. The
 * helpers in MenuTests reach the singletons, read and close dialogs, and reload saves.
 */
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the menu's jobs rest on, a few related cases to a test.
/// </summary>
public class MenuRuleTests
{
    [Fact]
    public void NewDayComesOnceAndPaysOnlyWhileDailyDiamondsRemain()
    {
        TestGame.Launch();
        DataManager data = MenuTests.Data;
        MenuTests.Shown(DialogIndex.MessageDialog);
        data.UpdateDailyMission(0, 1);
        data.CheckResetNewDay();
        // The launch already began today, so a second check changes nothing: 75 diamonds, 6
        // payouts left, mission 0 still at 1.
        Assert.Equal((75, 6, 1), (data.diamond, data.saveData.dailyDiamondRemain, data.saveData.dailyTask[0].number));
        Assert.False(MenuTests.Shown(DialogIndex.MessageDialog));

        data.saveData.dailyDiamondRemain = 0;
        data.saveData.refreshDailyTaskReward = true;
        data.saveData.lastLogin = DateTime.Now.AddDays(-1);
        // Yesterday's login starts a new day, but with no payouts left no diamonds come (75 stays
        // 75, against 15 to 40 in MenuTests.SaveData); missions and the refresh flag still reset.
        data.CheckResetNewDay();
        Assert.Equal((75, 0), (data.diamond, data.saveData.dailyDiamondRemain));
        Assert.Empty(data.saveData.dailyTask);
        Assert.False(data.saveData.refreshDailyTaskReward || MenuTests.Shown(DialogIndex.MessageDialog));
    }

    [Fact]
    public void SaveLoadsPastTenCharactersAndKeepsItsTotals()
    {
        TestGame.Launch();
        DataManager data = MenuTests.Data;
        data.firstLaunch = false;
        // This save is exactly ten characters, which the loader treats as no save: a first launch
        // with the default 1000 zeni.
        MenuTests.Load(data, "{\"zeni\":5}");
        Assert.True(data.firstLaunch);
        Assert.Equal(1000, data.zeni);
        MenuTests.Load(data, "{\"zeni\":55,\"friezaAdsWatched\":1,\"totalAdsWatched\":7}");
        // A stored total of 7 is kept as it is, and a missing purchase map stays null yet counts
        // as no purchase.
        Assert.Equal((55, 7), (data.zeni, data.saveData.totalAdsWatched));
        Assert.Null(data.saveData.iapPurchased);
        Assert.True(data.hasFirstPurchaseBonus);
    }

    [Fact]
    public void UnlockChargesOnlyDiamondsOrZeniAndAClaimMayComeFirst()
    {
        TestGame.Launch();
        DataManager data = MenuTests.Data;
        data.UnlockNewCharacter(CurrencyType.ZENI, 100, "Frost");
        Assert.Equal((900, 75), (data.zeni, data.diamond));
        // Ads as the currency charge nothing, yet the name is appended again, so the list keeps
        // duplicates.
        data.UnlockNewCharacter(CurrencyType.ADS, 3, "Frost");
        Assert.Equal((900, 75), (data.zeni, data.diamond));
        Assert.Equal(new[] { "Blaze", "Frost", "Frost" }, data.saveData.unlockCharacter);

        // A claim on a mission with no progress yet; the progress that follows is not claimable.
        data.ClaimedDailyMission(1);
        data.UpdateDailyMission(1, 2);
        Assert.True(data.saveData.dailyTask[1].isClaimed);
        Assert.False(MenuTests.Menu.OBJ_DAILY_TASK_PANEL.CheckDailyTask());
    }

    [Fact]
    public void StarterPackGoesOnceItsOfferHasPassed()
    {
        TestGame.Launch();
        MenuView menu = MenuTests.Menu;
        MenuTests.Data.saveData.starterPackTime = DateTime.MinValue;
        MenuTests.BackToMenuView();
        Assert.False(menu.BTN_STARTER_PACK.gameObject.activeSelf || menu.LBL_STARTER_PACK_TIME.gameObject.activeSelf);
        Assert.False(menu.STARTER_PACK_GROUP.GetChild(2).gameObject.activeSelf);
        Assert.Equal(1.3f, menu.STARTER_PACK_GROUP.localScale.x);
    }

    [Fact]
    public void AdsWithNothingCachedAnswerAtOnceAndRequestOne()
    {
        TestGame.Launch();
        AdsFyber ads = AdsFyber.Instance;
        var results = new List<AdsManager.AdsVideoEndError>();
        int coins = 0;
        Assert.False(ads.ShowInterstitial());
        Assert.False(ads.PlayRewardVideo(results.Add));
        // With nothing cached the callback runs at once with UserCancel, and the call starts a
        // request that is ready a frame later.
        Assert.Equal(new[] { AdsManager.AdsVideoEndError.UserCancel }, results);
        Host.Step();
        Assert.True(ads.IsVideoAvaiable());
        Assert.False(ads.ShowOfferWall(c => coins += c));
        Host.Step();
        Assert.True(ads.IsOfferWallAvaiable());
        Assert.Equal(0, coins);
    }
}
