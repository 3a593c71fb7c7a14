using UnityEngine;

/// <summary>
/// The panel of daily missions.
/// </summary>
public class DailyTaskPanel : MonoBehaviour
{
    /// <summary>
    /// True when a mission has reached its target and its reward is not claimed yet.
    /// </summary>
    public bool CheckDailyTask()
    {
        foreach (TaskRewardRecord record in ConfigDataManager.configDailyTask.records)
        {
            DailyTaskData task = SingletonMono<DataManager>.Instance.GetDailyMission(record.id);
            if (task.number >= record.target && !task.isClaimed)
            {
                return true;
            }
        }
        return false;
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }
}
