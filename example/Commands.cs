/*
 * Maps each command word to one effect: a menu click, a DataManager call for ads, currency,
 * missions or settings, a scene change through Scenes or Host, or input on the battle's controls.
 * Program passes each non-blank line to Run and prints the screen report after it. Cases that end
 * in break fall through to one shared Host.Step, so their effect shows in that report. Cases that
 * return either step by themselves or need no frame. Missing or badly formed arguments throw, and
 * Program catches the format, index and argument exceptions as a wrong value.
 */
using System;
using StandIn;
using UnityEngine;

/// <summary>
/// Turns a line of input into what a player does: a click on the menu, a press on the battle's
/// controls, or waiting.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command; false when it is not known.
    /// </summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries turns "wait   3" into the two words wait and 3. Program never passes
        // a blank line, so words[0] always exists.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0].ToLowerInvariant();
        // Looked up before the switch for every verb. It is null outside the menu scene, and Click
        // then logs this instead of failing.
        MenuView menu = UnityEngine.Object.FindObjectOfType<MenuView>();
        DataManager data = SingletonMono<DataManager>.Instance;
        switch (verb)
        {
            case "wait":
                // "wait 30" calls Host.Step(30), and a bare "wait" steps a single frame.
                Host.Step(words.Length > 1 ? int.Parse(words[1]) : 1);
                return true;
            case "start": return Click(menu, m => m.OnStartGame());
            case "shop": return Click(menu, m => m.OnShop());
            case "howtoplay": return Click(menu, m => m.OnHowToPlay());
            case "setting": return Click(menu, m => m.OnSetting());
            case "casino": return Click(menu, m => m.OnCasino());
            case "starterpack": return Click(menu, m => m.OnStarterPack());
            case "dailymission": return Click(menu, m => m.OnDailyMission());
            case "dailylogin": return Click(menu, m => m.OnDailyLoginReward());
            case "offerwall": return Click(menu, m => m.ShowOfferWall());
            case "achievement": return Click(menu, m => m.OnAdsAchievement());
            case "back":
                // The other views' back button: to the menu through the loading view.
                if (UnityEngine.Object.FindObjectOfType<ViewManager>() == null)
                {
                    Debug.Log("the menu is not shown");
                    return true;
                }
                // The switch to the menu view runs in the loading view's callback. The break then
                // steps one frame so the loading view can start.
                SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() => ViewManager.SwitchView(ViewIndex.MenuView));
                break;
            // What the shop, the settings and the reward screens would call, which are not in the game.
            case "video":
                if (!AdsFyber.Instance.IsVideoAvaiable())
                {
                    Debug.Log("no video loaded");
                    return true;
                }
                AdsFyber.Instance.PlayRewardVideo(result =>
                {
                    Debug.Log("video ended: " + result);
                    // Only a video that ended with AdsVideoEndError.None grants the reward; a
                    // UserCancel result only logs.
                    if (result == AdsManager.AdsVideoEndError.None) data.ViewRewaredAds();
                });
                break;
            case "interstitial":
                Debug.Log(AdsFyber.Instance.ShowInterstitial() ? "interstitial shown" : "no interstitial loaded");
                break;
            case "unlock":
                // The arguments come in the order name, currency, price. The currency is parsed
                // case-insensitively into CurrencyType, and an unknown one throws
                // ArgumentException.
                data.UnlockNewCharacter((CurrencyType)Enum.Parse(typeof(CurrencyType), words[2], true), int.Parse(words[3]), words[1]);
                return true;
            case "zeni":
            case "diamond":
                int amount = int.Parse(words[1]);
                // The sign picks add or spend: "zeni 100" adds 100, "zeni -50" spends 50, and 0
                // goes to the add branch.
                if (verb == "zeni" && amount >= 0) data.AddZeni(amount);
                else if (verb == "zeni") data.SpendZeni(-amount);
                else if (amount >= 0) data.AddDiamond(amount);
                else data.SpendDiamond(-amount);
                return true;
            case "mission":
                data.UpdateDailyMission(int.Parse(words[1]), int.Parse(words[2]));
                return true;
            case "claim":
                data.ClaimedDailyMission(int.Parse(words[1]));
                return true;
            case "sound":
                data.isSoundOn = words[1] == "on";
                return true;
            case "music":
                data.isMusicOn = words[1] == "on";
                return true;
            case "newday":
                // As if the game was last played yesterday; the menu checks it when walked into.
                data.saveData.lastLogin = data.saveData.lastLogin.AddDays(-1);
                return true;
            case "background":
            case "foreground":
                Host.ApplicationPause(verb == "background");
                break;
            case "cheat":
                Host.ReportInjection();
                break;
            case "pools":
                Host.LoadScene(words.Length > 1 && words[1] == "recreate" ? PoolDemoScene.Recreate : PoolDemoScene.Creation);
                break;
            case "escape":
                Host.SetKey(KeyCode.Escape, true);
                // Holding the key for exactly one step and then releasing it gives a single-frame
                // press. The return skips the shared step.
                Host.Step();
                Host.SetKey(KeyCode.Escape, false);
                return true;
            case "battle":
                // The game spells its training mode TRANING.
                string mode = words.Length > 1 ? words[1].ToLowerInvariant().Replace("training", "traning") : "normal";
                // Enum.TryParse also accepts digits, so a number outside GameMode's values parses
                // successfully, and IsDefined rejects it. With no argument the mode is normal.
                if (!Enum.TryParse(mode, true, out GameMode gameMode) || !Enum.IsDefined(typeof(GameMode), gameMode))
                {
                    Debug.Log("unknown mode");
                    return true;
                }
                Scenes.EnterBattle(gameMode);
                return true;
            case "menu":
                // Shown again while it still fades out, the loading screen would hide before it loads.
                if (SingletonMono<GlobalGUI>.Instance.loadMainMenu.gameObject.activeSelf)
                {
                    Debug.Log("the loading screen still shows; wait");
                    return true;
                }
                Scenes.BackToMenu();
                return true;
            case "move":
                // "move 0.5" sets X to 0.5 and Y to 0. Both axes stay set until stop zeroes them.
                Host.SetAxis(Hidden.AxisX, float.Parse(words[1]));
                Host.SetAxis(Hidden.AxisY, words.Length > 2 ? float.Parse(words[2]) : 0f);
                break;
            case "stop":
                Host.SetAxis(Hidden.AxisX, 0f);
                Host.SetAxis(Hidden.AxisY, 0f);
                break;
            case "attack": Host.Tap(Hidden.Attack); break;
            case "ki": Host.Tap(Hidden.Ki); break;
            case "teleport": Host.Tap(Hidden.Teleport); break;
            case "tap": Host.Tap(Hidden.ScreenTap); break;
            case "block":
                // One block button: the rig reports its press and its hold.
                Host.SetButton(Hidden.BlockPress, true);
                Host.SetButton(Hidden.BlockHold, true);
                break;
            case "unblock":
                Host.SetButton(Hidden.BlockPress, false);
                Host.SetButton(Hidden.BlockHold, false);
                break;
            case "charge": Host.SetButton(Hidden.Charge, true); break;
            case "release": Host.SetButton(Hidden.Charge, false); break;
            case "pause":
            case "resume":
                // What a pause screen does: the game stops by its time scale, and the fighters hold their sounds.
                InGameManager battle = UnityEngine.Object.FindObjectOfType<InGameManager>();
                if (battle == null)
                {
                    Debug.Log("no battle is running");
                    return true;
                }
                // A time scale of 0 halts scaled time for the whole game, but the fighters' audio
                // is paused separately below.
                Time.timeScale = verb == "pause" ? 0f : 1f;
                foreach (BaseCharacter fighter in new BaseCharacter[] { battle.player, battle.enemy })
                {
                    if (verb == "pause") fighter.OnPause();
                    else fighter.OnResume();
                }
                return true;
            case "difficulty":
                // What the settings screen would set; the next battle's AI takes its level from it.
                data.saveData.SetGameDifficult((GameDifficult)Enum.Parse(typeof(GameDifficult), words[1], true));
                return true;
            case "status":
                // Does nothing itself: Program prints the report after every command, so this only
                // shows the screen again.
                return true;
            default:
                // False makes Program print "unknown command" for the line.
                return false;
        }
        // Reached only by cases that break. One frame passes so their change appears in the report
        // Program prints next.
        Host.Step();
        return true;
    }

    /// <summary>
    /// Returns true even when the menu is not shown, so the line is not reported as unknown. After
    /// a click it steps one frame so the menu can react.
    /// </summary>
    static bool Click(MenuView menu, Action<MenuView> click)
    {
        if (menu == null)
        {
            Debug.Log("the menu is not shown");
            return true;
        }
        click(menu);
        Host.Step();
        return true;
    }
}
