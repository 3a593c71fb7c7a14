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
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0].ToLowerInvariant();
        MenuView menu = UnityEngine.Object.FindObjectOfType<MenuView>();
        switch (verb)
        {
            case "wait":
                Host.Step(words.Length > 1 ? int.Parse(words[1]) : 1);
                return true;
            case "start": return Click(menu, menu.OnStartGame);
            case "shop": return Click(menu, menu.OnShop);
            case "howtoplay": return Click(menu, menu.OnHowToPlay);
            case "setting": return Click(menu, menu.OnSetting);
            case "casino": return Click(menu, menu.OnCasino);
            case "starterpack": return Click(menu, menu.OnStarterPack);
            case "dailymission": return Click(menu, menu.OnDailyMission);
            case "dailylogin": return Click(menu, menu.OnDailyLoginReward);
            case "offerwall": return Click(menu, menu.ShowOfferWall);
            case "achievement": return Click(menu, menu.OnAdsAchievement);
            case "escape":
                Host.SetKey(KeyCode.Escape, true);
                Host.Step();
                Host.SetKey(KeyCode.Escape, false);
                return true;
            case "battle":
                // The game spells its training mode TRANING.
                string mode = words.Length > 1 ? words[1].ToLowerInvariant().Replace("training", "traning") : "normal";
                Scenes.EnterBattle((GameMode)Enum.Parse(typeof(GameMode), mode, true));
                return true;
            case "menu":
                Scenes.BackToMenu();
                return true;
            case "move":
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
                InGameManager battle = UnityEngine.Object.FindObjectOfType<InGameManager>();
                foreach (BaseCharacter fighter in new BaseCharacter[] { battle.player, battle.enemy })
                {
                    if (verb == "pause") fighter.OnPause();
                    else fighter.OnResume();
                }
                return true;
            case "status":
                return true;
            default:
                return false;
        }
        Host.Step();
        return true;
    }

    static bool Click(MenuView menu, Action click)
    {
        click();
        Host.Step();
        return true;
    }
}
