using UnityEngine;

/// <summary>
/// The battle's screen: both fighters' hubs, the push button of a beam contest and the end of the
/// fight.
/// </summary>
public class InGameGUI : SingletonMono<InGameGUI>
{
    public Hub p1Hub;
    public Hub p2Hub;
    public GameObject pushBtn;
    public GameObject winPanel;
    public GameObject losePanel;
    /// <summary>
    /// Set once the loser's body is on the ground.
    /// </summary>
    public bool startShowDeadOne;
    private bool isEndFight;
    private bool isWin;
    private bool isNewEnemy;

    public void ActEndFight(bool isWin)
    {
        isEndFight = true;
        this.isWin = isWin;
    }

    public void ActShowNewEnemy()
    {
        isNewEnemy = true;
    }

    void Update()
    {
        if (!startShowDeadOne)
        {
            return;
        }
        startShowDeadOne = false;
        if (isNewEnemy)
        {
            isNewEnemy = false;
            SingletonMono<InGameManager>.Instance.ShowNewEnemy();
        }
        else if (isEndFight)
        {
            winPanel.SetActive(isWin);
            losePanel.SetActive(!isWin);
        }
    }
}
