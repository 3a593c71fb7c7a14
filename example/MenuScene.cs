/*
 * Builds the menu scene in code. It makes the run-long global object first, then GameManager,
 * audio, UI, the views and the dialogs. The views and dialogs arrays are filled in a fixed order,
 * and Report reads the dialogs by DialogIndex position. Only MenuView among the views is given the
 * notes and labels that Report reads. Every loading screen except the main menu's starts inactive
 * and fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scene (build index SceneIndex.Menu) as its scene file would hold it, with the objects
/// that live on across scene loads.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        // The global object is made before the GameManager object, so its GlobalData is the first
        // one created.
        BuildGlobal();

        GameObject gameManager = Make.Object("GameManager");
        gameManager.AddComponent<GlobalData>();
        gameManager.AddComponent<GameManager>();

        AudioManager audio = Make.Add<AudioManager>("AudioManager");
        AudioClip blank = StandIn.Host.BlankClip(0.5f);
        // There is one music entry, so MusicIndex.MAIN (0) is the only valid index, and two sounds
        // for MenuSoundIndex CLICK (0) and BACK (1); all of them share one blank clip.
        audio.musics = new[] { new LoopingSoundData { clip = blank, volume = 0.8f, pitch = 1f } };
        audio.sounds = new[] { new SoundClipData { clip = blank, volume = 1f, pitch = 1f }, new SoundClipData { clip = blank, volume = 1f, pitch = 1f } };

        UI2DManager ui = Make.Add<UI2DManager>("UI2DManager");
        ui.UIList = new[] { Make.Object("MenuUI", ui.transform, false) };

        ViewManager viewManager = Make.Add<ViewManager>("ViewManager");
        // Only the menu view is built with content; the other views are bare, and every view
        // starts inactive.
        viewManager.views = new View[]
        {
            BuildMenuView(viewManager.transform),
            Make.Add<View>("SelectModeView", viewManager.transform, false),
            Make.Add<ShopView>("ShopView", viewManager.transform, false),
            Make.Add<View>("TutorialView", viewManager.transform, false),
            Make.Add<View>("SettingView", viewManager.transform, false),
            Make.Add<View>("CasinoView", viewManager.transform, false)
        };

        DialogManager dialogs = Make.Add<DialogManager>("DialogManager");
        // The array holds five slots, and each DialogIndex value writes the slot at its integer
        // value, so the enum's values must lie from 0 to 4; a value of 5 or more would throw, and
        // a missing one would leave its slot null.
        dialogs.dialogs = new GameObject[5];
        foreach (DialogIndex index in System.Enum.GetValues(typeof(DialogIndex)))
        {
            dialogs.dialogs[(int)index] = Make.Object(index.ToString(), dialogs.transform, false);
        }
        // The message label sits under the MessageDialog object, and Report prints its text with
        // that dialog.
        dialogs.messageText = Make.Text("Message", dialogs.dialogs[(int)DialogIndex.MessageDialog].transform);
    }

    /// <summary>
    /// The managers and loading screens that stay for the whole run; GlobalData keeps the first.
    /// </summary>
    public static void BuildGlobal()
    {
        GameObject global = Make.Object(Hidden.KeptObjectName);
        global.AddComponent<GlobalData>();
        GlobalGUI gui = global.AddComponent<GlobalGUI>();
        global.AddComponent<DataManager>();
        global.AddComponent<AdsManager>();
        global.AddComponent<TrackingManager>();
        global.AddComponent<DetectCheat>();

        // LoadBattle starts inactive and, through Hide, at alpha 0.
        gui.loadBattle = Make.Add<LoadBattle>("LoadBattle", global.transform, false);
        gui.loadBattle.canv = Hide(gui.loadBattle.gameObject.AddComponent<CanvasGroup>());
        gui.loadBattle.progressTx = Make.Text("Progress", gui.loadBattle.transform);
        gui.loadBattle.LoadingImage = Make.Image("Loading", gui.loadBattle.transform);

        // The main menu's loading screen covers the menu at launch, until GameManager hides it.
        gui.loadMainMenu = Make.Add<LoadMainMenu>("LoadMainMenu", global.transform);
        // This screen is not passed through Hide, so it keeps CanvasGroup's default alpha of 1 and
        // covers the menu at once.
        gui.loadMainMenu.canv = gui.loadMainMenu.gameObject.AddComponent<CanvasGroup>();
        gui.loadMainMenu.progressTx = Make.Text("Progress", gui.loadMainMenu.transform);
        gui.loadMainMenu.LoadingImage = Make.Image("Loading", gui.loadMainMenu.transform);

        gui.loadUIView = Make.Add<LoadUIView>("LoadUIView", global.transform, false);
        gui.loadUIView.canv = Hide(gui.loadUIView.gameObject.AddComponent<CanvasGroup>());
        // The cheat mask starts inactive; Report notes it once it is shown.
        gui.cheatMask = Make.Object("CheatMask", global.transform, false);
    }

    /// <summary>
    /// A loading screen that starts hidden starts transparent, so that it fades in.
    /// </summary>
    static CanvasGroup Hide(CanvasGroup group)
    {
        group.alpha = 0f;
        return group;
    }

    /// <summary>
    /// The daily task panel starts inactive while the note objects start active.
    /// </summary>
    static MenuView BuildMenuView(Transform parent)
    {
        MenuView menu = Make.Add<MenuView>("MenuView", parent, false);
        Transform t = menu.transform;
        menu.OBJ_DAILY_TASK_PANEL = Make.Add<DailyTaskPanel>("DailyTaskPanel", t, false);
        menu.OBJ_DAILY_TASK_NOTE = Make.Object("DailyTaskNote", t);
        menu.LBL_DAILY_LOGIN_TIME = Make.Text("DailyLoginTime", t);
        menu.OBJ_DAILY_LOGIN_NOTE = Make.Object("DailyLoginNote", t);
        menu.LBL_CASINO_TIME = Make.Text("CasinoTime", t);
        menu.OBJ_CASINO_NOTE = Make.Object("CasinoNote", t);
        // The group is created with a RectTransform because the field is one, whereas Make.Object
        // would give a plain Transform.
        menu.STARTER_PACK_GROUP = new GameObject("StarterPackGroup", typeof(RectTransform)).GetComponent<RectTransform>();
        // Plain SetParent does not copy the parent's layer the way Make.Object does.
        menu.STARTER_PACK_GROUP.SetParent(t);
        menu.BTN_STARTER_PACK = Make.Add<Button>("StarterPackButton", menu.STARTER_PACK_GROUP);
        menu.LBL_STARTER_PACK_TIME = Make.Text("StarterPackTime", menu.STARTER_PACK_GROUP);
        Make.Object("StarterPackRibbon", menu.STARTER_PACK_GROUP);
        menu.OBJ_STARTER_PACK_NOTE = Make.Object("StarterPackNote", t);
        // Report prints this label's text along with the daily login and casino times.
        menu.LBL_VERSION = Make.Text("Version", t);
        menu.OBJ_OFFER_WALL_NOTE = Make.Object("OfferWallNote", t);
        return menu;
    }
}
