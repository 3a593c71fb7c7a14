/*
 * Launches the game through the example's scene builders, steps frames with Host and calls the
 * menu's handlers, checking loading screens, the main menu, saving, ads, analytics, the cheat
 * mask, objects kept across scenes, pool demos and menu audio. Tests reach the game through its
 * singletons via the static Menu, Data and Gui properties. Shown reads a dialog and closes it, so
 * each call sees only what was shown since the last one. Load writes a save under MenuKeys.Save
 * and re-runs DataManager.Init. MenuRuleTests reuses these helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using FyberPlugin;
using Obfuscator;
using PathologicalGames;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's jobs as a player meets them: the game is launched through the example's scene
/// builders, frames pass, and the menu's buttons are clicked.
/// </summary>
public class MenuTests
{
    [Fact]
    public void LoadingScreens()
    {
        TestGame.Launch();
        GlobalGUI gui = SingletonMono<GlobalGUI>.Instance;
        // The launch hides the main menu's loading screen.
        Assert.True(Scenes.StepUntil(() => !gui.loadMainMenu.gameObject.activeSelf, 20));
        Assert.Equal(0f, gui.loadMainMenu.canv.alpha);

        int calls = 0;
        LoadUIView view = gui.loadUIView;
        view.StartoadView(() => calls++);
        Host.Step(5);
        // Five frames into the fade the canvas is part way in and the callback has not run; it
        // runs once, when alpha reaches 1.
        Assert.True(view.gameObject.activeSelf && view.canv.alpha > 0.1f && view.canv.alpha < 0.9f && calls == 0);
        Assert.True(Scenes.StepUntil(() => calls == 1, 20));
        Assert.Equal(1f, view.canv.alpha);
        view.EndLoadView(() => calls++);
        Assert.True(Scenes.StepUntil(() => !view.gameObject.activeSelf, 20));
        // EndLoadView fades out, calls back and then deactivates the view, leaving alpha 0 and two
        // calls in all.
        Assert.Equal((0f, 2), (view.canv.alpha, calls));

        LoadBattle battle = gui.loadBattle;
        bool called = false;
        battle.EnterBattle(() => called = true);
        Assert.True(Scenes.StepUntil(() => called, 20));
        // Opaque when it calls back; the battle scene then loads behind it.
        Assert.Equal(1f, battle.canv.alpha);
        Assert.Null(UnityEngine.Object.FindObjectOfType<InGameManager>());
        Assert.NotEqual("", battle.progressTx.text);
        Assert.True(Scenes.StepUntil(() => UnityEngine.Object.FindObjectOfType<InGameManager>() != null, 10));
        // The battle hides it.
        Assert.True(Scenes.StepUntil(() => !battle.gameObject.activeSelf, 20));
        Assert.Equal((0f, 0f), (battle.canv.alpha, battle.LoadingImage.color.a));

        gui.loadMainMenu.ShowBackground(SceneIndex.Menu);
        Host.Step(5);
        // Five frames into the menu's fade-in the battle scene is still loaded; the menu scene,
        // found by its ViewManager, replaces it within 30 more frames.
        Assert.True(gui.loadMainMenu.canv.alpha > 0.1f && UnityEngine.Object.FindObjectOfType<InGameManager>() != null);
        Assert.True(Scenes.StepUntil(() => UnityEngine.Object.FindObjectOfType<ViewManager>() != null, 30));
        Assert.Null(UnityEngine.Object.FindObjectOfType<InGameManager>());
        Assert.True(Scenes.StepUntil(() => !gui.loadMainMenu.gameObject.activeSelf, 20));
    }

    [Fact]
    public void MainMenu()
    {
        TestGame.Launch();
        // The menu scene loaded again, as after a battle: the kept managers serve the new menu.
        Host.LoadScene(SceneIndex.Menu);
        Host.Step();
        MenuView menu = Menu;
        ViewManager views = SingletonMono<ViewManager>.Instance;
        // Reloading the menu stamps today as the last login.
        Assert.Equal(DateTime.Today, Data.saveData.lastLogin.Date);
        Assert.EndsWith(Application.version, menu.LBL_VERSION.text);
        Assert.True(menu.OBJ_DAILY_LOGIN_NOTE.activeSelf && menu.OBJ_CASINO_NOTE.activeSelf && menu.BTN_STARTER_PACK.gameObject.activeSelf);
        Assert.False(menu.OBJ_DAILY_TASK_NOTE.activeSelf || menu.OBJ_OFFER_WALL_NOTE.activeSelf);
        Assert.NotEqual("", menu.LBL_DAILY_LOGIN_TIME.text);
        Assert.NotEqual("", menu.LBL_CASINO_TIME.text);
        Assert.True(SingletonMono<UI2DManager>.Instance.UIList[(int)UI2DManager.UI2D.MENU].activeSelf);

        var clicks = new (Action, ViewIndex)[]
        {
            (menu.OnStartGame, ViewIndex.SelectModeView), (menu.OnShop, ViewIndex.ShopView), (menu.OnHowToPlay, ViewIndex.TutorialView),
            (menu.OnSetting, ViewIndex.SettingView), (menu.OnCasino, ViewIndex.CasinoView)
        };
        // Each handler first shows the loading view while the menu is still current; the target
        // view becomes current within 20 frames and the loading view then hides.
        foreach ((Action click, ViewIndex index) in clicks)
        {
            BackToMenuView();
            click();
            Host.Step();
            Assert.True(Gui.loadUIView.gameObject.activeSelf && views.currentView == menu);
            Assert.True(Scenes.StepUntil(() => views.currentView == views.views[(int)index], 20));
            Assert.True(Scenes.StepUntil(() => !Gui.loadUIView.gameObject.activeSelf, 20));
        }
        BackToMenuView();
        // Clears any message left by the launch or the switches, so later checks see only their
        // own.
        Shown(DialogIndex.MessageDialog);

        menu.OnStarterPack();
        Assert.True(Shown(DialogIndex.BuyStarterPackDialog));
        Assert.False(menu.OBJ_STARTER_PACK_NOTE.activeSelf);

        menu.OnDailyMission();
        Assert.True(menu.OBJ_DAILY_TASK_PANEL.gameObject.activeSelf);
        // A second click closes the panel, so the handler toggles it.
        menu.OnDailyMission();
        Assert.False(menu.OBJ_DAILY_TASK_PANEL.gameObject.activeSelf);

        menu.OnDailyLoginReward();
        Assert.True(Shown(DialogIndex.DailyLoginDialog));
        Assert.Equal(DateTime.Now.Day, Data.saveData.dayLogin);
        // Once today's day is stored in dayLogin, a second click shows no dialog.
        menu.OnDailyLoginReward();
        Assert.False(Shown(DialogIndex.DailyLoginDialog));

        Host.SetKey(KeyCode.Escape, true);
        Host.Step();
        // The Escape key, held for one frame, opens the exit dialog.
        Assert.True(Shown(DialogIndex.ExitGameDialog));
        Host.SetKey(KeyCode.Escape, false);

        // No wall yet: its message. Once one is loaded, the note shows and the wall is shown.
        menu.ShowOfferWall();
        Assert.True(Shown(DialogIndex.MessageDialog));
        Assert.True(Scenes.StepUntil(() => menu.OBJ_OFFER_WALL_NOTE.activeSelf, 2000));
        menu.ShowOfferWall();
        // Showing the wall uses it up, so none is available afterwards.
        Assert.False(Shown(DialogIndex.MessageDialog) || SingletonMono<AdsManager>.Instance.IsOfferWallAvaiable());
    }

    [Fact]
    public void SaveData()
    {
        TestGame.Launch();
        DataManager data = Data;
        Assert.True(data.firstLaunch);
        Assert.Equal((1000, 75, 6), (data.zeni, data.diamond, data.saveData.dailyDiamondRemain));
        Assert.Equal(new[] { "Blaze" }, data.saveData.unlockCharacter);
        // A fresh install: the default balances, one unlocked fighter and the first-launch
        // message.
        Assert.True(Shown(DialogIndex.MessageDialog));

        // A stored save, whose total of watched ads is rebuilt from the fighters' counts.
        Load(data, "{\"zeni\":500,\"diamond\":40,\"unlockCharacter\":[],\"dailyTask\":{},\"iapPurchased\":{},\"friezaAdsWatched\":1,"
            + "\"dailyDiamondRemain\":3,\"lastLogin\":\"" + DateTime.Now.ToString("s") + "\"}");
        Assert.Equal((500, 40, 1), (data.zeni, data.diamond, data.saveData.totalAdsWatched));

        data.SpendZeni(100);
        data.AddZeni(30);
        data.SpendDiamond(10);
        data.AddDiamond(5);
        // 500 - 100 + 30 = 430 zeni and 40 - 10 + 5 = 35 diamonds; the JSON stored in PlayerPrefs
        // already holds the new zeni total.
        Assert.Equal((430, 35), (data.zeni, data.diamond));
        Assert.Contains(PlayerPrefs.values.Values, v => v is string json && json.Contains("\"zeni\":430"));
        // Buying a fighter that is already unlocked still charges: 35 - 20 = 15 diamonds.
        data.UnlockNewCharacter(CurrencyType.DIAMOND, 20, "Blaze");
        Assert.Equal(15, data.diamond);
        Assert.True(data.IsUnlockCharacter("Blaze"));

        // Frost's price is three ads: the third unlocks it with a message, the fourth says nothing.
        data.ViewRewaredAds();
        Assert.False(data.IsUnlockCharacter("Frost") || Shown(DialogIndex.MessageDialog));
        data.ViewRewaredAds();
        Assert.True(data.IsUnlockCharacter("Frost") && Shown(DialogIndex.MessageDialog));
        data.ViewRewaredAds();
        Assert.False(Shown(DialogIndex.MessageDialog));

        DailyTaskPanel panel = Menu.OBJ_DAILY_TASK_PANEL;
        data.UpdateDailyMission(0, 2);
        // Mission 0's progress adds up: 2 is not yet claimable, 2 + 1 = 3 is, and claiming clears
        // it.
        Assert.False(panel.CheckDailyTask());
        data.UpdateDailyMission(0, 1);
        Assert.True(panel.CheckDailyTask());
        data.ClaimedDailyMission(0);
        Assert.False(panel.CheckDailyTask());

        data.saveData.lastLogin = DateTime.Now.AddDays(-1);
        data.CheckResetNewDay();
        Assert.Empty(data.saveData.dailyTask);
        // A new day pays 25 diamonds, 15 to 40, takes one from the three payouts left and
        // announces it; the missions start over.
        Assert.Equal((40, 2), (data.diamond, data.saveData.dailyDiamondRemain));
        Assert.True(Shown(DialogIndex.MessageDialog));

        Assert.True(data.isSoundOn && data.isMusicOn);
        data.isMusicOn = false;
        // Turning music off writes the flag straight to PlayerPrefs as 0.
        Assert.Contains(PlayerPrefs.values.Values, v => 0.Equals(v));

        Assert.True(data.hasFirstPurchaseBonus);
        data.saveData.iapPurchased["starter_pack"] = 1;
        // Any recorded purchase ends the first-purchase bonus.
        Assert.False(data.hasFirstPurchaseBonus);
    }

    [Fact]
    public void Ads()
    {
        TestGame.Launch();
        AdsFyber ads = AdsFyber.Instance;
        Assert.True(Fyber.started);
        Host.Step(480);
        Assert.False(ads.IsVideoAvaiable());
        // No video is ready within the first 480 frames after launch; one is ready within 30 more.
        Assert.True(Scenes.StepUntil(ads.IsVideoAvaiable, 30));

        var results = new List<AdsManager.AdsVideoEndError>();
        Assert.True(ads.PlayRewardVideo(results.Add));
        Host.Step(3);
        // The callback comes three frames later with None, and the next video is already cached.
        Assert.Equal(new[] { AdsManager.AdsVideoEndError.None }, results);
        Assert.True(ads.IsVideoAvaiable());
        // A video that ends in an error reports back all the same, and the next one loads.
        Host.SetAdFinishedMessage(Hidden.VideoFinished, AdStatus.Error);
        Assert.True(ads.PlayRewardVideo(results.Add));
        Host.Step(3);
        // The error is reported as UserCancel.
        Assert.Equal(AdsManager.AdsVideoEndError.UserCancel, results[1]);
        Assert.True(ads.IsVideoAvaiable());
        Host.SetAdFinishedMessage(Hidden.VideoFinished);

        Assert.True(Scenes.StepUntil(ads.IsInterstitialAvaiable, 3000));
        Assert.True(ads.ShowInterstitial());
        // Showing the interstitial uses it up.
        Assert.False(ads.IsInterstitialAvaiable());

        Shown(DialogIndex.MessageDialog);
        // The first wall is queued to pay 40 coins and the next pays 5; each payout is added to
        // the diamonds and announced with a message.
        Host.QueueCurrencyResponse(40, "first");
        foreach (int coins in new[] { 40, 5 })
        {
            Assert.True(Scenes.StepUntil(ads.IsOfferWallAvaiable, 3000));
            int diamonds = Data.diamond;
            Menu.ShowOfferWall();
            Host.Step(3);
            Assert.Equal(diamonds + coins, Data.diamond);
            Assert.True(Shown(DialogIndex.MessageDialog));
        }
    }

    [Fact]
    public void Analytics()
    {
        TestGame.Launch();
        Assert.True(FB.IsInitialized);
        Assert.Equal(1, FB.activations);
        Menu.ShowOfferWall();
        // Showing the wall logs exactly one event holding a single value.
        Assert.Single(Assert.Single(FB.events).Value);
        Host.ApplicationPause(true);
        Assert.Equal(1, FB.activations);
        Host.ApplicationPause(false);
        // Pausing does not activate again; resuming counts a second activation.
        Assert.Equal(2, FB.activations);
    }

    [Fact]
    public void AntiCheat()
    {
        TestGame.Launch();
        Assert.False(Gui.cheatMask.activeSelf);
        Host.ReportInjection();
        // A reported injection shows the cheat mask.
        Assert.True(Gui.cheatMask.activeSelf);
    }

    [Fact]
    public void PersistentObjects()
    {
        TestGame.Launch();
        GameObject root = Named(Hidden.KeptObjectName).Single(), manager = Named("GameManager").Single();
        Scenes.EnterBattle(GameMode.NORMAL);
        // Both survive the battle scene as the very same objects.
        Assert.Equal(new[] { root, manager }, Named(Hidden.KeptObjectName).Concat(Named("GameManager")));
        // The menu brings both again: the first of the kept name stays, the other is replaced.
        Scenes.BackToMenu();
        Assert.Equal(new[] { root }, Named(Hidden.KeptObjectName));
        // The old manager compares equal to null, as a destroyed Unity object does, and exactly
        // one new one takes its place.
        Assert.True(manager == null);
        Assert.Single(Named("GameManager"));
    }

    [Fact]
    public void PoolDemos()
    {
        TestGame.Launch();
        Host.LoadScene(PoolDemoScene.Creation);
        Host.Step();
        // Its test instance, spawned from the other pool, and no exception.
        Assert.Equal(1, PoolManager.Pools[Hidden.DemoSpawnPool].Count);
        Assert.DoesNotContain(Host.Log, entry => entry.StartsWith("Exception"));
        SpawnPool pool = PoolManager.Pools[Hidden.DemoPool];
        var counts = new List<int> { pool.Count };
        Assert.True(Scenes.StepUntil(() => { counts.Add(pool.Count); return pool.Count == 0; }, 800));
        // One at a time, never more than five; then all are despawned.
        Assert.Equal(1, counts.Zip(counts.Skip(1), (a, b) => Math.Abs(b - a)).Max());
        Assert.Equal(5, counts.Max());
        // Despawned instances stay as the group's five children, all inactive.
        Assert.Equal(5, pool.group.childCount);
        Assert.All(pool.group.children, t => Assert.False(t.gameObject.activeSelf));

        Host.LoadScene(PoolDemoScene.Recreate);
        Host.Step();
        SpawnPool first = PoolManager.Pools["Demo"];
        // The Recreate scene replaces the Demo pool, each time within 110 frames.
        Assert.True(Scenes.StepUntil(() => PoolManager.Pools["Demo"] != first, 110));
        SpawnPool second = PoolManager.Pools["Demo"];
        Assert.True(Scenes.StepUntil(() => PoolManager.Pools["Demo"] != second, 110));
        Host.Step();
        // Both replaced pools are destroyed, and a single pool stays registered.
        Assert.True(first == null && second == null);
        Assert.Single(PoolManager.Pools.pools);
    }

    [Fact]
    public void MenuAudio()
    {
        TestGame.Launch();
        List<AudioSource> sources = SingletonMono<AudioManager>.Instance.gameObject.components.OfType<AudioSource>().ToList();
        // The audio manager's sources in component order: the looping music, the click and the
        // back sound.
        AudioSource music = sources[0], click = sources[1], back = sources[2];
        Assert.True(music.playing && music.loop);
        Menu.OnShop();
        Assert.True(click.playing && music.playing);
        // The music plays on through the click and stops within 20 frames of the shop switch;
        // returning to the menu view starts it again.
        Assert.True(Scenes.StepUntil(() => !music.playing, 20));
        ViewManager.SwitchView(ViewIndex.MenuView);
        Assert.True(music.playing);
        Menu.OnDailyMission();
        Menu.OnDailyMission();
        // Closing the daily mission panel with the second click plays the back sound.
        Assert.True(back.playing);
    }

    internal static MenuView Menu
    {
        // The views list is indexed by ViewIndex, so the menu's view is cast from its slot.
        get { return (MenuView)SingletonMono<ViewManager>.Instance.views[(int)ViewIndex.MenuView]; }
    }

    internal static DataManager Data
    {
        get { return SingletonMono<DataManager>.Instance; }
    }

    static GlobalGUI Gui
    {
        get { return SingletonMono<GlobalGUI>.Instance; }
    }

    /// <summary>
    /// Whether the dialog shows; the player then closes it.
    /// </summary>
    internal static bool Shown(DialogIndex index)
    {
        GameObject dialog = SingletonMono<DialogManager>.Instance.dialogs[(int)index];
        bool shown = dialog.activeSelf;
        // Closing it means the next call sees only a dialog shown since this one.
        dialog.SetActive(false);
        return shown;
    }

    /// <summary>
    /// The game starts again with this save stored.
    /// </summary>
    internal static void Load(DataManager data, string json)
    {
        PlayerPrefs.values[MenuKeys.Save] = json;
        // Re-running Init makes DataManager read this JSON as it would at startup.
        data.Init(null);
    }

    /// <summary>
    /// The menu walked into again, once the loading view of the last switch is gone.
    /// </summary>
    internal static void BackToMenuView()
    {
        ViewManager.SwitchView(ViewIndex.MenuView);
        // Twenty frames cover the switch, the same limit the tests give the loading view to hide.
        Host.Step(20);
    }

    static List<GameObject> Named(string name)
    {
        // Matches by exact name over every object the engine tracks.
        return Engine.objects.Where(o => o.name == name).ToList();
    }
}

/// <summary>
/// The hidden key the game reads its save under.
/// </summary>
static class MenuKeys
{
    /// <summary>
    /// Decrypted once, when the class is first used; Load writes the save JSON under this key so
    /// that DataManager finds it.
    /// </summary>
    public static readonly string Save = DecryptReferenceType.DecryptStringFromBytesReferenceMethod("171,182,124,218,68,142,168,243,71,0,244,2,36,171,204,193,97,176,165,116,102,95,56,81,57,84,116,50,78,206,134,123,182,63,96,245,127,192,26,87,101,119,24,122,178,53,224,30,70,246,238,50,253,178,157,164,151,53,183,186,76,0,177,232,45,31,119,161,194,238,248,163,57,244,195,180,210,203,84,185,41,64,230,149,202,158,59,185,104,28,209,234,167,159,0,158,8,115,69,57,98,189,206,95,1,211,179,204,127,133,199,104,241,207,226,75,225,108,120,12,100,73,7,209,141,2,130,9", true);
}
