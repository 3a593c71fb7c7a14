/*
 * Turns the current scene into text. It writes new host log lines first, then a battle, menu or
 * pool summary chosen by which objects exist, then any loading screens that are showing. logShown
 * carries over between calls, so each log entry is printed once. The menu summary hides each open
 * dialog after printing it, so calling Current changes the scene and reports each opening once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PathologicalGames;
using StandIn;
using UnityEngine;

/// <summary>
/// What the screen shows and plays, as text: the battle's fighters, hubs, effects and sounds, or
/// the menu's view, notes, labels, money and the dialogs that opened (which the player then
/// closes).
/// </summary>
public static class Report
{
    /// <summary>
    /// This counts the Host.Log entries already printed; with 3 shown and a log of 5, entries 4 and
    /// 5 print and this becomes 5.
    /// </summary>
    static int logShown;

    public static string Current()
    {
        StringBuilder text = new StringBuilder();
        foreach (string entry in Host.Log.Skip(logShown))
        {
            text.AppendLine("log: " + entry);
        }
        logShown = Host.Log.Count;
        InGameManager battle = Object.FindObjectOfType<InGameManager>();
        // The battle summary is chosen only once InGameManager has a player; before that, the menu
        // check runs, and with no ViewManager either, the pool list.
        if (battle != null && battle.player != null)
        {
            Battle(battle, text);
        }
        else if (Object.FindObjectOfType<ViewManager>() != null)
        {
            Menu(text);
        }
        else
        {
            foreach (SpawnPool pool in PoolManager.Pools.pools.Values)
            {
                // The object's hash tells apart pools that share a name.
                text.AppendLine(string.Format("pool {0} (object {1}): {2} spawned", pool.poolName, pool.gameObject.GetHashCode(), pool.Count));
            }
        }
        Loading(text);
        // TrimEnd drops the final line break left by AppendLine.
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// The loading screens that show, with their opacity and progress text.
    /// </summary>
    static void Loading(StringBuilder text)
    {
        GlobalGUI gui = Object.FindObjectOfType<GlobalGUI>();
        // With no GlobalGUI there are no loading lines; activeSelf checks each screen's own flag,
        // not its parents'.
        if (gui == null) return;
        if (gui.loadUIView.gameObject.activeSelf) text.AppendLine(string.Format("loading view {0:F2}", gui.loadUIView.canv.alpha));
        if (gui.loadBattle.gameObject.activeSelf) text.AppendLine(string.Format("battle loading screen {0:F2} {1}", gui.loadBattle.canv.alpha, gui.loadBattle.progressTx.text));
        if (gui.loadMainMenu.gameObject.activeSelf) text.AppendLine(string.Format("menu loading screen {0:F2} {1}", gui.loadMainMenu.canv.alpha, gui.loadMainMenu.progressTx.text));
    }

    static void Battle(InGameManager battle, StringBuilder text)
    {
        InGameGUI gui = SingletonMono<InGameGUI>.Instance;
        Fighter("P1", battle.player, gui.p1Hub, text);
        Fighter("P2", battle.enemy, gui.p2Hub, text);
        text.AppendLine(string.Format("camera {0} size {1:F0}", Camera.main.transform.position, Camera.main.orthographicSize));
        SpawnPool effects = PoolManager.Pools[GameConfig.EFFECT_POOL_NAME];
        // Spawned effects are grouped by name with trailing digits cut off, so HitFx0 and HitFx1
        // print as HitFx x2, while a name seen once prints bare.
        text.AppendLine(string.Format("effects: {0} | ghost trails {1}", string.Join(", ", Enumerable.Range(0, effects.Count)
            .GroupBy(i => effects[i].name.TrimEnd("0123456789".ToCharArray())).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)),
            PoolManager.Pools[Hidden.GhostPool].Count));
        // These use activeInHierarchy, so a panel under an inactive parent is not reported.
        if (gui.pushBtn.activeInHierarchy) text.AppendLine("push button shown");
        if (gui.winPanel.activeInHierarchy) text.AppendLine("YOU WIN");
        if (gui.losePanel.activeInHierarchy) text.AppendLine("YOU LOSE");
    }

    static void Fighter(string side, BaseCharacter fighter, Hub hub, StringBuilder text)
    {
        // Hub fills print with two decimals and the fighter's KI with one.
        text.AppendLine(string.Format("{0} {1} lv{2} {3} ({4}) HP {5}/{6} KI {7:F1}/{8} at {9} | hub HP {10:F2} trail {11:F2} KI {12}",
            side, fighter.currentPowerData.fighterName, fighter.powerLevelIndex, fighter.stateID, fighter.animator.state,
            fighter.HP, fighter.maxHp, fighter.KI, fighter.maxKi, fighter.transform.position,
            hub.IMG_HP.fillAmount, hub.IMG_DELAYHP.fillAmount, hub.TXT_KI.text));
        // The fighter's sources stand in SoundIndex order.
        text.AppendLine(side + " sounds: " + string.Join(", ", fighter.gameObject.components.OfType<AudioSource>()
            .Select((s, i) => s.playing ? (SoundIndex)i + (s.loop ? " (looping)" : "") : s.paused ? (SoundIndex)i + " (paused)" : null).Where(s => s != null)));
    }

    static void Menu(StringBuilder text)
    {
        ViewManager views = SingletonMono<ViewManager>.Instance;
        DataManager data = SingletonMono<DataManager>.Instance;
        // The view prints as none when no current view is set.
        text.AppendLine(string.Format("view {0} | zeni {1} diamonds {2}", views.currentView != null ? views.currentView.name : "none", data.zeni, data.diamond));
        MenuView menu = views.views.OfType<MenuView>().First();
        // The notes and labels are read only while MenuView is active in the hierarchy.
        if (menu.gameObject.activeInHierarchy)
        {
            List<string> notes = new List<string>();
            if (menu.OBJ_DAILY_TASK_NOTE.activeSelf) notes.Add("daily task");
            if (menu.OBJ_DAILY_LOGIN_NOTE.activeSelf) notes.Add("daily login");
            if (menu.OBJ_CASINO_NOTE.activeSelf) notes.Add("casino");
            // The starter pack note counts only when its button is active too.
            if (menu.OBJ_STARTER_PACK_NOTE.activeSelf && menu.BTN_STARTER_PACK.gameObject.activeSelf) notes.Add("starter pack");
            if (menu.OBJ_OFFER_WALL_NOTE.activeSelf) notes.Add("offer wall");
            text.AppendLine("notes: " + string.Join(", ", notes));
            text.AppendLine(string.Format("version {0} | daily login {1} | casino {2}", menu.LBL_VERSION.text, menu.LBL_DAILY_LOGIN_TIME.text, menu.LBL_CASINO_TIME.text));
            if (menu.OBJ_DAILY_TASK_PANEL.gameObject.activeSelf) text.AppendLine("daily mission panel open");
        }
        // Each daily task record prints its saved count against the record's target, or id: - when
        // nothing is saved; a count of 2, a target of 5 and a claimed flag print as 2/5 claimed.
        text.AppendLine(string.Format("fighters {0} | ads watched {1} | missions {2}", string.Join(", ", data.saveData.unlockCharacter), data.saveData.totalAdsWatched,
            string.Join(", ", ConfigDataManager.configDailyTask.records.Select(r => data.saveData.dailyTask.TryGetValue(r.id, out DailyTaskData task)
                ? string.Format("{0}: {1}/{2}{3}", r.id, task.number, r.target, task.isClaimed ? " claimed" : "") : r.id + ": -"))));
        // This is the first AudioSource on the manager, which AudioManager.Awake adds for
        // musics[0].
        AudioSource music = SingletonMono<AudioManager>.Instance.GetComponent<AudioSource>();
        text.AppendLine(string.Format("sound {0}, music {1}{2} | analytics: {3} activations, {4} events", data.isSoundOn ? "on" : "off", data.isMusicOn ? "on" : "off",
            music.playing ? " | music playing" : "", Facebook.Unity.FB.activations, Facebook.Unity.FB.events.Count));
        DialogManager dialogs = SingletonMono<DialogManager>.Instance;
        for (int i = 0; i < dialogs.dialogs.Length; i++)
        {
            // Inactive dialogs are skipped, and the loop index maps to DialogIndex in the order
            // MenuScene fills the array.
            if (!dialogs.dialogs[i].activeSelf) continue;
            text.AppendLine("dialog " + (DialogIndex)i + (i == (int)DialogIndex.MessageDialog ? ": " + dialogs.messageText.text : ""));
            // Each reported dialog is hidden, so the next call shows only dialogs opened since.
            dialogs.dialogs[i].SetActive(false);
        }
        if (SingletonMono<GlobalGUI>.Instance.cheatMask.activeSelf) text.AppendLine("cheat mask shown");
    }
}
