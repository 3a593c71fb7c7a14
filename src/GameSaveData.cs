using System.Collections.Generic;

public partial class GameSaveData
{
    private GameDifficult gameDifficultValue;

    /// <summary>
    /// A new player's save: some zeni and diamonds, the free fighters, a week of daily diamonds and
    /// the starter pack's offer starting now.
    /// </summary>
    public void InitData()
    {
        zeni = 1000;
        diamond = 50;
        unlockCharacter = new List<string>();
        foreach (ConfigFighterRecord record in ConfigDataManager.configFighter.records)
        {
            if (record.unlock_price == 0)
            {
                unlockCharacter.Add(record.name);
            }
        }
        dailyTask = new Dictionary<int, DailyTaskData>();
        iapPurchased = new Dictionary<string, int>();
        dailyDiamondRemain = 7;
        starterPackTime = DateTimeHelper.GetTimeNow();
        gameDifficult = GameDifficult.NORMAL;
    }
}
