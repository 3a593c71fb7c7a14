using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the menu scene and holds the settings of the next battle. Its object is kept across
/// scene loads.
/// </summary>
public class GameManager : SingletonMono<GameManager>
{
    public GameMode gameMode = GameMode.NORMAL;
    public bool BoostPower;
    public bool isWin;
    public int currentHP;
    public string mapName = "Arena";
    public string playerFighter = "Blaze";
    public string enemyFighter = "Frost";
    /// <summary>
    /// The enemies of a survival run, fought in order.
    /// </summary>
    public List<string> survivalList = new List<string> { "Frost", "Blaze" };
    public int survivalIndex;

    void Start()
    {
        DataManager dataManager = SingletonMono<DataManager>.Instance;
        // The save and the ads start once per run; coming back to the menu keeps them.
        if (dataManager.saveData == null)
        {
            dataManager.Init(null);
            SingletonMono<AdsManager>.Instance.Init();
        }
        SingletonMono<GlobalGUI>.Instance.loadMainMenu.HideBackground();
        ViewManager.SwitchView(ViewIndex.MenuView);
    }

    public int GetEnemyAILevel()
    {
        return (int)SingletonMono<DataManager>.Instance.saveData.gameDifficult;
    }

    public string GetEnemyFighter()
    {
        return gameMode == GameMode.SURVIVAL ? survivalList[survivalIndex] : enemyFighter;
    }

    /// <summary>
    /// True when the current enemy is the last of the survival run.
    /// </summary>
    public bool CheckEndSurvivalMode()
    {
        return survivalIndex >= survivalList.Count - 1;
    }
}
