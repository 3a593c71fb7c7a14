/*
 * Drives the main menu screen: Setup refreshes day-based save data, shows the version, and sets
 * the notice badges and countdown labels for daily login, the casino free reward, the starter pack
 * and daily tasks. Each badge is chosen by comparing DateTimeHelper.GetTimeNow() with a day number
 * or timestamp in DataManager's saveData. While a reward is not ready, a coroutine started by name
 * updates the label once a second until it turns the badge back on. Button handlers play a click
 * sound and then either open a dialog or start the loading view, with the view switch inside its
 * callback. The offer-wall badge follows an AdsManager event that Setup subscribes to and
 * OnDestroy removes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// Overrides the View hooks Setup, Refresh, PreWalkIn, WalkedIn and WalkedOut; the public UI fields
/// below are meant to be assigned in the Unity Inspector.
/// </summary>
public class MenuView : View
{
    /// <summary>
    /// Setup asks this panel through CheckDailyTask whether the task badge should show, and
    /// OnDailyMission opens and closes it.
    /// </summary>
    public DailyTaskPanel OBJ_DAILY_TASK_PANEL;
    
    public GameObject OBJ_DAILY_TASK_NOTE;
    public Text LBL_DAILY_LOGIN_TIME;
    public GameObject OBJ_DAILY_LOGIN_NOTE;
    public Text LBL_CASINO_TIME;
    public GameObject OBJ_CASINO_NOTE;
    public Button BTN_STARTER_PACK;
    public Text LBL_STARTER_PACK_TIME;
    public GameObject OBJ_STARTER_PACK_NOTE;
    /// <summary>
    /// Once the starter pack window has run out, this group is scaled to 1.3 and its child at index
    /// 2 is hidden, so it must have at least three children or GetChild throws.
    /// </summary>
    public RectTransform STARTER_PACK_GROUP;

    public Text LBL_VERSION;

    public void OnAdsAchievement()
    {
        DialogManager.Show(DialogIndex.AchievementDialog);
    }

    public GameObject OBJ_OFFER_WALL_NOTE;
    /// <summary>
    /// Mirrors whether the daily task panel is open; OnDailyMission flips it and Setup resets it to
    /// closed.
    /// </summary>
    bool isOpenDailyTaskView = false;
    /// <summary>
    /// Static, so its value is shared by every MenuView instance and outlives a single menu screen.
    /// </summary>
    static bool isOpenDailySpinView = true;

	public override void Setup(ViewParams viewParams)
	{
        // Runs before the badge updates so that they read save data that has already been checked
        // for a new day.
        SingletonMono<DataManager>.Instance.CheckResetNewDay();

        // The label shows a fixed prefix string followed by the build's Application.version.
        LBL_VERSION.text = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("135,229,104,164,89,215,245,159,138,101,95,248,0,140,61,193,232,249,155,9,162,198,103,236,140,106,66,205,25,255,35,0,136,240,196,155,249,56,205,29,105,246,165,155,186,84,109,5,191,122,141,187,70,197,113,142,164,79,36,70,13,31,55,13,4,155,155,205,249,243,196,248,80,133,203,99,18,38,67,3,82,158,250,99,175,98,9,68,124,248,68,171,255,161,255,201,60,216,202,137,177,85,99,137,191,218,247,33,180,252,2,247,185,85,176,161,146,114,179,251,81,236,199,26,6,168,216,190", true) + Application.version;

        // Update Login to get reward
        UpdateDailyLogin();
        UpdateCasinoDailyReward();
        UpdateStarterPack();

        // The badge is turned on only when the panel reports pending tasks; the panel itself
        // starts out treated as closed.
        bool isOpenDailyTask = OBJ_DAILY_TASK_PANEL.CheckDailyTask();
        OBJ_DAILY_TASK_NOTE.SetActive(isOpenDailyTask);
        isOpenDailyTaskView = false;

        /* Offerwall */
        OBJ_OFFER_WALL_NOTE.SetActive(false);
        // Removing the handler before adding it keeps at most one subscription from this view,
        // even when Setup runs more than once.
        SingletonMono<AdsManager>.Instance.OnOfferRewardAvaiable -= ShowOfferWallNote;
        SingletonMono<AdsManager>.Instance.OnOfferRewardAvaiable += ShowOfferWallNote;
        isOpenDailySpinView = false;

        // Refresh runs last so that its starter-pack check is applied after the badge updates
        // above.
        Refresh();
        
    }

    public override void Refresh()
    {
        base.Refresh();

        // The purchase table is checked with ContainsKey before the indexer is read, so a missing
        // key only counts as not bought. The button is hidden if the count is above zero, or if
        // the seconds since saveData.starterPackTime have reached the same limit that
        // UpdateStarterPack uses.
        if (SingletonMono<DataManager>.Instance.saveData.iapPurchased.ContainsKey(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("24,193,60,194,105,241,124,120,37,115,255,239,76,11,88,70,90,177,199,102,227,206,218,211,44,133,2,119,156,46,15,214,82,68,132,230,242,14,148,92,74,118,48,149,49,252,183,175,198,16,2,36,228,127,211,164,15,16,171,195,60,55,94,204,204,247,248,53,136,9,224,124,43,191,241,154,176,46,8,23,186,171,84,114,62,216,136,189,202,41,199,41,229,3,237,253,128,163,149,55,22,42,55,248,89,221,152,249,255,38,177,195,57,78,15,124,104,144,169,133,35,158,12,145,99,4,69,183", true)) && SingletonMono<DataManager>.Instance.saveData.iapPurchased[Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("109,246,27,35,176,133,9,175,130,158,133,79,54,185,77,86,90,173,31,18,125,170,61,157,107,132,154,30,98,95,66,49,112,54,134,5,59,98,130,99,220,60,154,17,162,255,46,135,139,66,28,36,192,51,130,15,254,22,0,60,89,119,30,39,94,246,137,180,43,128,147,100,32,80,173,238,243,210,50,53,249,240,120,197,154,251,216,136,253,188,96,224,116,186,27,9,33,218,199,105,170,188,205,121,194,33,242,201,219,23,209,210,218,76,211,154,55,13,103,137,3,100,19,49,21,42,68,146", true)] > 0
            || (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.Instance.saveData.starterPackTime).TotalSeconds >= 3.599964e+08)
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
        }
    }

    // Coroutine process ====================================================================
    IEnumerator StarterPackPopupRoutine()
    {
        // WaitForSeconds uses scaled game time, so this delay stretches if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(1f);
        BuyStarterPackDialogParams param = new BuyStarterPackDialogParams();
        DialogManager.Show(DialogIndex.BuyStarterPackDialog, param);
    }

    /// <summary>
    /// This routine and the three after it only wait one second and then end.
    /// </summary>
    IEnumerator FirstDelayRoutine()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator SecondDelayRoutine()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator ThirdDelayRoutine()
    {
        yield return new WaitForSeconds(1f);
    }

    IEnumerator FourthDelayRoutine()
    {
        yield return new WaitForSeconds(1f);
    }

    // Game View ============================================================================

    public override bool PreWalkIn()
	{
        // Brings up the menu's 2D UI layer before the base class decides whether the walk-in goes
        // ahead.
        SingletonMono<UI2DManager>.Instance.ShowUI(UI2DManager.UI2D.MENU);

        return base.PreWalkIn();
	}

	public override void WalkedIn()
	{
		SingletonMono<AudioManager>.Instance.PlayMusic(MusicIndex.MAIN);

		// The loading overlay is closed with an empty callback, because nothing has to wait for it
		// to finish.
		SingletonMono<GlobalGUI>.Instance.loadUIView.EndLoadView(() =>
			{
            });
	}

	public override void WalkedOut()
	{
		SingletonMono<AudioManager>.Instance.StopMusic();

		// StopCoroutine with a string stops only coroutines that were started with StartCoroutine
		// and the same method name.
		StopCoroutine(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("52,124,230,64,30,209,194,216,175,245,184,60,104,113,137,198,196,136,240,248,162,162,65,68,169,26,5,63,13,135,75,140,184,226,191,53,254,31,62,13,159,221,170,117,141,235,179,235,114,209,67,245,8,221,217,101,78,81,67,75,132,237,208,73,235,78,48,75,192,156,46,237,238,75,39,57,78,53,202,176,140,57,180,142,16,130,248,180,16,94,55,194,120,213,35,91,33,68,225,109,158,156,152,175,26,96,248,85,219,240,204,99,234,233,235,203,154,132,189,117,52,83,133,97,23,20,146,122", true));
	}

    public void OnStartGame()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        // The view switch runs in the loading view's callback, so the menu stays in place until
        // the loading view calls it back.
        SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.SelectModeView);
        });
    }

    public void OnShop()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.ShopView);
        });
    }

    public void OnHowToPlay()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.TutorialView);
        });
    }

    public void OnSetting()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.SettingView);
        });
    }

    public void OnCasino()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        SingletonMono<GlobalGUI>.Instance.loadUIView.StartoadView(() =>
        {
            ViewManager.SwitchView(ViewIndex.CasinoView);
        });
    }

    public void OnStarterPack()
    {
        // The starter-pack badge is cleared as soon as the offer is opened, whether or not
        // anything is bought.
        OBJ_STARTER_PACK_NOTE.SetActive(false);

        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        // The same buy dialog is opened by StarterPackPopupRoutine, each time with new default
        // parameters.
        BuyStarterPackDialogParams param = new BuyStarterPackDialogParams();
        DialogManager.Show(DialogIndex.BuyStarterPackDialog, param);
    }

    public void OnDailyMission()
    {

        // Toggles the panel; the first press after Setup opens it with a click sound, and the next
        // one closes it with the back sound.
        isOpenDailyTaskView = !isOpenDailyTaskView;
        if (isOpenDailyTaskView)
        {
            SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);
            OBJ_DAILY_TASK_PANEL.Open();
        }
        else
        {
            SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.BACK);
            OBJ_DAILY_TASK_PANEL.Close();
        }

        // The task badge is hidden whether the panel was opened or closed.
        OBJ_DAILY_TASK_NOTE.SetActive(false);
    }

    public void OnDailyLoginReward()
    {
        SingletonMono<AudioManager>.Instance.PlaySound(MenuSoundIndex.CLICK);

        DateTime now = DateTimeHelper.GetTimeNow();
        // Only the day-of-month number is compared with saveData.dayLogin, so the month and year
        // are not taken into account.
        int currentDay = now.Day;
        if (currentDay != SingletonMono<DataManager>.Instance.saveData.dayLogin)
        {
            // Update login reward
            SingletonMono<DataManager>.Instance.UpdateLoginReward(currentDay);

            // Show login dialog
            DialogManager.Show(DialogIndex.DailyLoginDialog);
        }

        // Re-reads saveData.dayLogin, so the badge and label follow whatever UpdateLoginReward
        // stored.
        UpdateDailyLogin();
    }

    private void UpdateDailyLogin()
    {
        // A different day number means the login reward can be claimed: the badge is shown and the
        // label is set to a fixed string.
        if (DateTimeHelper.GetTimeNow().Day != SingletonMono<DataManager>.Instance.saveData.dayLogin)
        {
            OBJ_DAILY_LOGIN_NOTE.SetActive(true);
            LBL_DAILY_LOGIN_TIME.text = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("160,143,222,200,65,180,250,8,237,245,147,137,49,108,89,41,234,193,207,248,18,101,199,181,3,76,156,229,118,179,148,89,35,23,166,179,95,205,222,251,116,146,211,80,103,54,37,161,175,234,28,132,4,212,10,50,78,89,151,87,75,111,122,59,198,13,82,246,220,1,149,112,90,9,127,204,60,91,9,78,132,64,37,194,70,130,216,51,149,57,27,173,231,137,41,198,123,243,233,139,123,148,167,23,124,182,109,140,116,172,91,4,164,103,22,7,40,115,218,53,178,21,107,234,150,152,249,109", true);
        }
        else
        {
            // StartCoroutine with a string starts the IEnumerator method of that name on this
            // component.
            StartCoroutine(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("34,228,89,199,209,251,98,30,112,191,146,23,111,235,181,248,5,43,157,220,131,227,174,9,143,17,36,23,179,22,71,47,15,249,194,181,25,31,45,107,240,31,222,253,4,143,63,172,13,111,179,219,243,137,141,18,89,110,96,230,53,5,185,110,51,3,50,236,60,71,159,175,183,200,8,203,111,13,149,216,206,105,186,230,122,240,248,249,136,23,119,148,150,58,137,12,15,132,177,159,251,188,93,10,63,231,58,154,223,137,192,96,60,199,127,90,16,87,118,117,184,33,110,36,6,161,236,223", true));
        }
    }

    IEnumerator DailyLoginCountdown()
    {
        // The badge is hidden while the countdown runs and shown again only after the day changes.
        OBJ_DAILY_LOGIN_NOTE.SetActive(false);

        // A do-while loop writes the label at least once before checking the day again, about once
        // per second.
        do
        {
            LBL_DAILY_LOGIN_TIME.text = TimeDisplay(GetTimeCurrent());
            yield return new WaitForSeconds(1f);
        }
        while (DateTimeHelper.GetTimeNow().Day == SingletonMono<DataManager>.Instance.saveData.dayLogin);

        // Waits one extra frame after the day changes before the badge and label are switched
        // back.
        yield return null;

        OBJ_DAILY_LOGIN_NOTE.SetActive(true);
        LBL_DAILY_LOGIN_TIME.text = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("132,76,17,248,207,13,231,191,92,5,239,53,2,63,232,209,187,50,16,65,181,61,56,214,96,26,44,250,243,113,35,210,83,209,180,227,247,86,228,69,199,41,117,15,233,142,31,41,137,89,111,70,221,125,98,66,134,129,22,23,50,205,255,22,131,101,213,158,205,87,78,51,126,124,55,170,40,186,253,13,42,172,62,87,101,219,193,8,21,6,121,142,87,240,115,74,157,117,148,206,172,176,57,198,234,55,241,163,209,206,52,17,252,214,182,87,137,52,117,123,249,83,204,165,47,99,109,69", true);
    }

    private void UpdateCasinoDailyReward()
    {
        // The free casino reward is ready when the seconds since saveData.lastFreeCasino reach
        // GameConfig.CASINO_TIME_COOLDOWN.
        if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.Instance.saveData.lastFreeCasino).TotalSeconds >= GameConfig.CASINO_TIME_COOLDOWN)
        {
            OBJ_CASINO_NOTE.SetActive(true);
            LBL_CASINO_TIME.text = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("165,63,1,169,243,242,2,97,254,178,113,35,87,78,195,244,192,127,110,17,78,191,19,184,65,0,227,164,71,249,17,144,113,82,140,187,1,180,244,60,242,61,246,95,220,156,159,39,147,184,172,117,155,242,95,7,63,4,124,175,76,231,232,215,37,64,247,244,100,86,20,179,109,185,142,43,124,32,37,235,50,64,187,46,49,28,88,28,144,99,185,133,129,132,22,84,126,209,174,46,101,100,198,114,20,111,11,30,21,9,239,141,126,59,202,195,41,137,41,98,164,158,64,107,154,115,46,51", true);
        }
        else
        {
            StartCoroutine(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("60,170,132,197,125,131,102,242,21,120,140,38,252,205,41,111,87,14,188,140,102,1,91,79,60,80,79,162,78,244,192,165,78,174,98,67,88,215,156,99,224,71,147,242,72,170,130,127,14,140,143,152,227,118,11,230,171,99,55,241,133,158,182,139,210,148,128,53,109,37,213,26,174,212,241,127,164,132,170,114,137,171,84,110,194,161,125,201,101,207,216,90,59,74,102,180,14,238,220,16,150,225,180,7,21,47,7,0,199,70,197,217,135,117,69,166,32,169,195,91,248,216,42,13,27,10,38,226", true));
        }
    }

    IEnumerator CasinoCountdown()
    {
        OBJ_CASINO_NOTE.SetActive(false);

        // Starting at 0 makes the loop run at least once; it ends only after timeLeft goes
        // negative.
        double timeLeft = 0;
        while (timeLeft >= 0)
        {
            // Example: with a cooldown of 3600 and 3000 seconds gone, timeLeft is 600 and the
            // label shows 0:10:00.
            timeLeft = GameConfig.CASINO_TIME_COOLDOWN - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.Instance.saveData.lastFreeCasino).TotalSeconds;

            // The cast truncates toward zero, so a final value such as -0.4 is shown as 0 on the
            // last pass before the loop ends.
            LBL_CASINO_TIME.text = TimeDisplay((int)timeLeft);
            yield return new WaitForSeconds(1f);
        }

        yield return null;

        // When the countdown ends, the badge comes back and the label gets a fixed ready string.
        OBJ_CASINO_NOTE.SetActive(true);
        LBL_CASINO_TIME.text = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("115,239,219,91,53,93,69,21,5,56,79,24,36,97,182,189,138,227,205,30,250,129,104,26,213,72,32,128,105,116,2,222,119,55,55,60,135,177,134,24,210,105,89,234,179,121,175,37,11,6,176,188,7,18,11,242,26,184,109,220,204,3,44,245,229,3,246,75,176,219,159,66,96,178,231,161,253,42,137,133,79,42,142,166,221,2,248,216,141,29,178,19,51,208,51,154,126,99,112,160,40,48,156,166,187,59,214,229,94,25,88,164,57,170,57,132,246,211,92,61,253,40,146,141,252,229,159,34", true);
    }

    private void UpdateStarterPack()
    {
        // If the pack has been bought, only the button is hidden and the expiry layout changes
        // below are skipped.
        if (SingletonMono<DataManager>.Instance.saveData.iapPurchased.ContainsKey(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("23,9,50,4,90,25,144,77,128,130,19,185,8,64,136,11,62,43,177,241,195,211,68,13,251,68,179,142,190,208,251,161,186,83,210,245,207,20,63,228,146,28,214,34,216,6,23,220,111,51,186,25,150,209,125,125,97,72,59,51,57,115,180,153,170,228,106,182,35,76,180,79,71,71,118,201,244,82,106,226,67,244,183,40,119,65,17,199,138,102,75,74,0,30,36,252,208,217,173,149,176,82,217,129,97,32,128,153,172,251,111,99,47,220,104,175,9,149,66,129,41,62,84,237,175,91,27,59", true)) && SingletonMono<DataManager>.Instance.saveData.iapPurchased[Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("107,135,38,7,20,215,150,208,49,216,52,146,68,116,108,35,54,166,121,0,60,168,234,201,13,70,186,191,0,184,66,213,204,71,110,14,40,110,8,133,88,21,247,220,41,110,117,32,52,145,165,105,41,168,92,239,251,17,239,116,138,159,93,111,250,11,251,137,202,173,79,32,101,96,116,80,106,115,185,226,151,225,116,86,202,154,64,139,23,107,153,128,214,105,224,219,233,185,138,180,31,78,105,234,153,150,183,59,42,227,105,109,200,147,212,166,98,9,45,189,137,132,55,229,97,160,101,38", true)] > 0)
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
            return;
        }

        // After the time since saveData.starterPackTime passes the limit, the button and the timer
        // label are hidden and the group switches to its expired layout.
        if ((DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.Instance.saveData.starterPackTime).TotalSeconds >= 3.599964e+08)
        {
            BTN_STARTER_PACK.gameObject.SetActive(false);
            LBL_STARTER_PACK_TIME.gameObject.SetActive(false);
            STARTER_PACK_GROUP.localScale = new Vector3(1.3f, 1.3f, 1f);
            STARTER_PACK_GROUP.GetChild(2).gameObject.SetActive(false);
        }
    }

    IEnumerator StarterPackCountdown()
    {
        // This loop uses the same limit as UpdateStarterPack; it does not change the label while
        // running and applies the expired layout only once timeLeft drops below zero.
        double timeLeft = 0;
        while (timeLeft >= 0)
        {
            timeLeft = 3.599964e+08 - (DateTimeHelper.GetTimeNow() - SingletonMono<DataManager>.Instance.saveData.starterPackTime).TotalSeconds;

            yield return new WaitForSeconds(1f);
        }

        yield return null;

        LBL_STARTER_PACK_TIME.gameObject.SetActive(false);
        STARTER_PACK_GROUP.localScale = new Vector3(1.3f, 1.3f, 1f);
        STARTER_PACK_GROUP.GetChild(2).gameObject.SetActive(false);
    }

    private int GetTimeCurrent()
    {
        DateTime now = DateTimeHelper.GetTimeNow();
        // 23:59:59.999 of the current day is used as the end point, not the next midnight.
        DateTime midnight = new DateTime(
            now.Year,
            now.Month,
            now.Day,
            23,
            59,
            59,
            999);

        // Example: at 22:00:00.000 the gap is 7199.999 seconds, which the int cast truncates to
        // 7199.
        return (int)(midnight - now).TotalSeconds;
    }

    /// <summary>
    /// Splits a count of seconds for the format string; hours do not wrap at 24. Example: 3725
    /// gives 1 hour, 2 minutes and 5 seconds.
    /// </summary>
    private string TimeDisplay(int time)
    {
        int seconds = time % 60;
        int minutes = time / 60 % 60;
        int hours = time / 3600;
        return String.Format(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("29,36,57,221,127,202,59,114,78,67,181,87,100,119,49,241,254,142,248,214,56,90,133,216,219,206,104,226,64,7,93,88,29,175,140,229,79,220,11,198,254,77,254,42,99,251,69,13,195,212,132,146,102,169,77,173,200,29,117,198,183,13,140,231,107,80,254,217,137,223,96,119,144,175,87,90,124,66,65,119,1,175,29,238,131,157,63,80,134,188,63,77,118,19,216,209,183,87,168,135,187,74,102,34,191,159,10,116,173,119,119,180,89,248,71,187,191,7,64,21,62,2,231,111,25,124,104,108", true), hours, minutes, seconds);
    }
    
    /// <summary>
    /// Handler for AdsManager.OnOfferRewardAvaiable; the badge shows exactly when the event reports
    /// a reward as available.
    /// </summary>
    void ShowOfferWallNote(bool avaiable)
    {
        OBJ_OFFER_WALL_NOTE.SetActive(avaiable);
    }

    void OnDestroy()
    {
        // Checks that the manager instance is still valid before unsubscribing, so the handler is
        // removed only while it exists.
        if (SingletonMono<AdsManager>.IsInstanceValid())
        {
            SingletonMono<AdsManager>.Instance.OnOfferRewardAvaiable -= ShowOfferWallNote;
        }
    }

    void Update()
    {
        // Only the frame Escape goes down shows the dialog, not every frame it is held.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            DialogManager.Show(DialogIndex.ExitGameDialog);
        }
    }

    /// <summary>
    /// If the offer wall is available, the press is tracked and the wall is opened with a reward
    /// callback; otherwise a different event is tracked and a message dialog is shown.
    /// </summary>
    public void ShowOfferWall()
    {
        if (SingletonMono<AdsManager>.Instance.IsOfferWallAvaiable())
        {
            SingletonMono<TrackingManager>.Instance.TrackEvent(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("7,169,98,110,108,54,100,186,31,17,157,128,199,62,251,117,112,131,142,27,156,205,143,158,130,192,22,145,28,70,93,251,74,21,240,65,41,141,72,198,61,22,89,3,223,244,213,15,202,129,185,21,92,201,215,171,48,10,166,26,24,26,239,194,133,237,53,132,221,71,2,253,188,74,76,4,148,13,12,72,5,238,35,123,223,109,222,44,12,36,245,52,250,209,135,4,154,85,233,240,255,238,239,211,247,139,32,224,114,36,163,255,98,5,215,164,7,140,21,230,108,50,9,240,167,98,169,69", true), Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("64,179,152,237,179,93,155,117,236,199,52,150,166,186,177,93,121,58,143,42,149,125,6,94,210,133,46,117,30,45,146,188,205,164,79,251,15,116,32,143,202,182,250,3,104,22,196,226,221,55,255,255,53,200,218,2,216,3,37,120,208,68,185,69,140,59,207,12,254,39,140,26,140,13,199,22,126,184,64,149,244,26,19,141,63,137,122,141,217,65,157,152,1,231,142,123,91,32,126,255,116,153,70,191,22,243,162,176,115,209,116,65,33,30,64,203,72,192,105,52,198,73,110,207,92,101,56,18", true), Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("161,240,192,171,217,109,209,161,76,1,245,113,115,71,183,144,195,243,72,173,80,181,245,13,78,31,6,48,181,46,174,56,210,211,128,16,118,178,230,41,237,219,65,159,73,181,244,248,138,120,131,81,177,211,73,189,37,179,18,190,178,7,114,229,253,50,166,100,131,161,73,58,29,89,177,24,23,227,111,154,7,24,195,244,132,227,188,28,23,109,167,45,220,214,176,7,72,250,124,137,35,126,132,96,83,114,229,219,57,65,175,8,227,5,8,107,182,99,215,76,254,81,207,29,192,232,71,18", true));
            // The lambda receives the diamond amount granted by the offer wall; the call's bool
            // result is tested, but the block after it is empty.
            if (SingletonMono<AdsManager>.Instance.ShowOfferWall((int diamond) =>
            {
                // Pop-up, show reward diamond
                MessageDialogParams param = new MessageDialogParams();
                // The amount is put into the message through String.Format before the dialog is
                // shown.
                param.msg = String.Format(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("115,122,65,4,81,251,64,112,198,143,34,72,21,102,53,213,92,130,60,134,227,166,117,115,139,45,169,7,255,189,77,159,106,57,249,255,56,219,196,230,251,197,119,210,192,85,14,24,252,187,100,176,56,160,221,105,92,37,11,53,119,141,165,179,29,127,84,1,103,109,191,170,241,219,84,106,172,219,246,81,42,56,158,162,24,248,7,160,118,1,70,197,246,87,7,169,69,2,128,66,194,201,225,47,197,4,159,1,100,37,47,156,26,109,231,76,45,52,246,89,10,130,6,140,94,99,228,154", true), diamond);
                DialogManager.Show(DialogIndex.MessageDialog, param);

                // Add diamond
                SingletonMono<DataManager>.Instance.AddDiamond(diamond);
                // Saving right after AddDiamond writes the reward to storage before any tracking
                // call.
                SingletonMono<DataManager>.Instance.SaveGameData();

                // The reward event sends the diamond amount as text.
                SingletonMono<TrackingManager>.Instance.TrackEvent(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("125,138,34,126,149,80,208,5,166,169,233,35,116,161,80,105,198,55,182,9,242,238,165,20,192,79,187,122,54,14,60,96,121,81,254,92,226,250,190,121,239,248,152,113,112,190,208,253,153,94,81,228,39,176,137,85,40,203,158,22,208,51,201,196,23,54,203,105,8,129,140,133,30,102,160,149,22,157,238,201,153,200,93,142,61,45,102,97,251,30,65,105,184,42,124,107,60,35,26,129,251,28,92,10,6,142,95,120,82,74,229,31,112,73,29,14,126,82,77,120,231,71,57,236,166,17,231,145", true), Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("74,131,158,165,211,216,168,200,231,174,236,101,217,140,44,141,99,232,90,40,89,89,184,62,161,184,244,132,32,208,222,142,245,25,3,138,249,223,241,32,30,104,172,99,112,32,36,204,29,59,63,204,180,150,234,118,144,144,160,53,130,119,46,35,45,202,176,61,116,186,160,178,218,83,236,72,103,110,109,241,24,95,103,212,63,96,113,157,55,240,241,72,147,233,34,116,54,165,200,218,138,39,14,54,19,110,131,70,208,231,46,176,4,242,133,160,177,105,248,78,164,131,107,83,126,18,200,84", true), diamond.ToString());
            }))
            {
            }
        }
        else
        {
            // The unavailable case is tracked before the message dialog opens, so the event is
            // recorded even if the dialog is dismissed.
            SingletonMono<TrackingManager>.Instance.TrackEvent(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("100,66,116,19,189,231,80,166,10,87,224,139,122,88,71,83,205,197,202,145,82,183,193,39,90,77,15,204,230,167,149,51,206,212,137,230,53,238,181,178,153,212,182,49,118,8,130,245,246,150,147,104,140,124,52,106,27,118,190,45,204,171,173,28,198,169,53,4,41,189,125,255,190,109,219,107,189,221,245,187,124,137,72,22,222,122,127,145,95,85,148,66,78,46,32,17,114,67,137,183,170,245,83,112,193,210,175,168,145,220,14,151,171,121,213,139,220,48,41,92,141,37,105,64,236,220,154,241", true), Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("79,29,46,17,115,25,250,223,144,218,210,66,28,229,97,253,86,63,95,177,124,135,254,47,67,30,206,214,137,188,149,102,53,167,152,24,178,20,247,187,50,185,3,147,11,177,248,79,14,219,248,56,246,194,160,65,58,70,35,12,28,189,2,252,205,244,120,154,52,209,61,20,243,197,68,224,76,49,209,188,87,60,83,57,98,144,222,189,170,48,244,244,225,53,68,7,10,66,158,165,42,18,73,152,237,158,242,2,236,192,71,229,197,235,37,248,204,30,100,143,168,183,124,168,146,135,208,7", true), Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("112,60,67,48,80,205,86,198,75,1,49,46,120,128,223,127,78,106,220,95,77,125,229,123,0,24,207,14,137,2,182,49,216,206,136,194,67,16,31,120,210,100,148,21,167,70,68,175,172,192,203,165,121,141,252,126,101,17,213,209,201,176,13,118,33,94,251,17,78,180,1,166,136,1,227,58,216,31,234,161,57,147,205,151,54,174,113,95,182,91,19,82,136,199,62,70,59,33,5,198,195,105,254,129,115,104,152,161,70,23,84,51,173,166,173,109,49,57,78,82,115,12,249,170,3,159,124,88", true));

            MessageDialogParams param = new MessageDialogParams();
            param.msg = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("155,113,15,234,251,20,29,23,75,65,156,180,236,166,224,26,210,41,186,65,169,211,42,110,39,134,121,213,59,10,18,192,242,185,65,97,169,195,212,252,189,104,208,64,0,28,131,16,111,246,44,37,32,4,206,209,241,182,130,93,212,97,98,222,158,197,68,170,134,217,247,207,85,190,91,70,156,84,211,164,72,155,116,156,247,252,228,180,212,80,177,249,54,184,170,120,243,185,30,192,155,109,220,183,108,106,234,23,18,247,229,57,212,237,162,141,170,236,21,185,101,162,121,159,179,8,138,171", true);
            DialogManager.Show(DialogIndex.MessageDialog, param);
        }
    }
}
