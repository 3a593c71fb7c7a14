using StandIn;
using UnityEngine;

/// <summary>
/// Registers the build's scenes and assets with the engine and starts the first scene, as the
/// player does when the game launches.
/// </summary>
public static class Scenes
{
    public static void Launch()
    {
        Host.RegisterScene(SceneIndex.Menu, MenuScene.Build);
        Host.RegisterScene(SceneIndex.Battle, BattleScene.Build);
        PoolDemoScene.Register();
        BattleScene.RegisterAssets();
        Host.SetAdFinishedMessage(Hidden.VideoFinished);
        Host.LoadScene(SceneIndex.Menu);
        Host.Step();
    }

    /// <summary>
    /// Steps frames until the condition holds, at most limit frames; true when it held.
    /// </summary>
    public static bool StepUntil(System.Func<bool> condition, int limit = 200)
    {
        for (int i = 0; i < limit && !condition(); i++)
        {
            Host.Step();
        }
        return condition();
    }

    /// <summary>
    /// The battle as a player enters it from the menu: the mode is chosen, then the loading screen
    /// runs until both fighters stand.
    /// </summary>
    public static InGameManager EnterBattle(GameMode mode)
    {
        GameManager gameManager = SingletonMono<GameManager>.Instance;
        gameManager.gameMode = mode;
        gameManager.survivalIndex = 0;
        SingletonMono<GlobalGUI>.Instance.loadBattle.EnterBattle(() => { });
        StepUntil(() => Object.FindObjectOfType<InGameManager>() != null && Object.FindObjectOfType<InGameManager>().player != null);
        Host.Step();
        return Object.FindObjectOfType<InGameManager>();
    }

    /// <summary>
    /// Back to the menu through the main menu's loading screen.
    /// </summary>
    public static void BackToMenu()
    {
        SingletonMono<GlobalGUI>.Instance.loadMainMenu.ShowBackground(SceneIndex.Menu);
        StepUntil(() => Object.FindObjectOfType<ViewManager>() != null && Object.FindObjectOfType<ViewManager>().currentView != null);
    }
}
