/*
 * Holds the player's save record in memory and stores it as JSON through ObscuredPrefs, while the
 * sound and music flags live separately in PlayerPrefs. Init must run first, because it loads or
 * creates saveData and every other member reads or writes that object. Most mutators change
 * saveData and then call SaveGameData, which writes the whole record. ViewRewaredAds and
 * ResetDailyTask do not save on their own. CheckResetNewDay compares the stored login date with
 * today, clears daily progress and pays out a limited daily diamond grant.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using DG.Tweening;
using System.Linq;

public class DataManager : SingletonMono<DataManager>
{
    /// <summary>
    /// Set only by LoadGameData when no usable stored record is found; nothing here clears it
    /// again.
    /// </summary>
    public bool firstLaunch = false;

    public GameSaveData saveData;
    public int zeni
    {
      get { return saveData.zeni; }
    }

    /// <summary>
    /// A missing key reads as 1, so sound is on by default; the flag is stored as 1 or 0 because
    /// PlayerPrefs has no bool type.
    /// </summary>
    public bool isSoundOn
    {
        get { return (PlayerPrefs.GetInt(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("30,110,97,31,157,192,33,240,160,189,158,151,16,97,62,37,80,84,210,141,126,213,208,162,81,59,135,59,223,89,20,69,103,12,160,210,243,255,82,202,199,28,62,184,18,14,251,1,69,50,202,253,235,12,164,19,39,77,146,118,193,84,203,45,90,215,46,141,151,143,240,161,32,47,13,0,105,244,244,190,188,252,162,216,63,92,214,158,209,137,11,50,253,162,130,62,39,50,128,139,54,241,173,44,248,144,150,138,90,185,223,22,23,61,120,111,230,59,102,93,104,38,113,228,177,64,87,152", true), 1) == 1) ? true : false; }
        set
        {
            int val = value ? 1 : 0;
            PlayerPrefs.SetInt(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("88,237,107,204,70,100,54,113,149,139,7,248,23,201,225,29,200,105,228,138,92,40,138,42,39,116,101,171,233,182,16,22,245,70,221,122,219,250,210,29,206,207,190,251,135,161,232,126,167,125,45,147,213,57,134,72,220,126,156,177,143,208,165,154,71,131,84,26,123,96,16,117,61,149,9,187,193,173,187,166,223,86,151,38,158,252,84,175,112,28,177,177,74,140,66,203,201,134,161,246,34,16,205,243,237,27,116,161,213,18,50,86,45,27,208,0,243,45,29,63,184,237,248,207,239,33,106,225", true), val);
        }
    }
    /// <summary>
    /// Uses the same 1/0 scheme as isSoundOn and defaults to on when nothing has been stored.
    /// </summary>
    public bool isMusicOn
    {
        get { return (PlayerPrefs.GetInt(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("133,72,225,216,38,222,56,121,225,114,79,44,204,195,154,215,194,202,102,65,24,25,202,128,174,208,126,49,246,206,107,196,227,177,206,194,25,4,97,54,253,65,104,126,2,65,206,210,76,38,209,148,20,197,38,243,27,69,68,212,255,24,234,68,30,41,48,235,186,112,163,76,22,235,93,21,208,242,204,168,113,239,221,249,197,53,230,251,237,30,151,177,86,34,248,188,44,235,169,128,115,215,140,2,250,43,73,9,31,57,162,170,111,20,233,184,205,3,113,185,100,34,185,69,129,151,207,218", true), 1) == 1) ? true : false; }
        set
        {
            int val = value ? 1 : 0;
            PlayerPrefs.SetInt(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("123,208,116,145,91,74,70,231,209,236,129,247,111,61,124,232,9,249,30,111,115,246,132,117,79,4,254,163,20,181,240,33,190,206,38,70,145,126,107,120,229,23,14,161,85,161,189,33,94,209,245,56,130,3,167,147,164,13,233,14,229,28,245,215,112,154,172,246,119,87,89,217,192,8,153,17,26,114,248,88,33,188,50,121,255,122,211,64,153,172,68,213,224,136,80,175,180,183,129,215,173,251,44,200,76,8,162,67,17,76,224,165,115,21,49,98,189,72,24,137,69,140,204,24,165,24,146,189", true), val);
        }
    }
    public int diamond
    {
        get { return saveData.diamond; }
    }

    /// <summary>
    /// True when no pack in ShopManager.AGamePack has a purchase count above zero, and a null
    /// iapPurchased map counts as no purchases; one purchased pack makes it false.
    /// </summary>
    public bool hasFirstPurchaseBonus {
        get {
            var dict = saveData.iapPurchased;
            if (dict == null) return true;
            for (int i = 0; i < ShopManager.AGamePack.Length; i++)
            {
                if (dict.ContainsKey(ShopManager.AGamePack[i]) && dict[ShopManager.AGamePack[i]] > 0) return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The callback runs synchronously after loading, so it can rely on saveData being set; a null
    /// callback is skipped.
    /// </summary>
    public void Init(Action _callback)
    {
        this.LoadGameData();

        if (_callback != null)
        {
            _callback();
        }
    }
    private void LoadGameData()
    {
        // The empty default lets a missing entry fall into the new-save branch below.
        var jsonDataStr = ObscuredPrefs.GetString(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("171,182,124,218,68,142,168,243,71,0,244,2,36,171,204,193,97,176,165,116,102,95,56,81,57,84,116,50,78,206,134,123,182,63,96,245,127,192,26,87,101,119,24,122,178,53,224,30,70,246,238,50,253,178,157,164,151,53,183,186,76,0,177,232,45,31,119,161,194,238,248,163,57,244,195,180,210,203,84,185,41,64,230,149,202,158,59,185,104,28,209,234,167,159,0,158,8,115,69,57,98,189,206,95,1,211,179,204,127,133,199,104,241,207,226,75,225,108,120,12,100,73,7,209,141,2,130,9", true), string.Empty);
        // Strings of ten characters or fewer are treated as no save, which also covers the empty
        // default.
        if (jsonDataStr != null && jsonDataStr.Length > 10)
        {
            // With TypeNameHandling.None, type names inside the JSON are not used to decide which
            // types get created.
            saveData = JsonConvert.DeserializeObject<GameSaveData>(jsonDataStr,new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.None
            });
            // A zero total is rebuilt from the two per-character counters; for example, 3 and 2
            // give 5.
            if (saveData.totalAdsWatched == 0) {
                saveData.totalAdsWatched = saveData.friezaAdsWatched + saveData.vegetaAdsWatched;
            }
        }
        else // No SaveGameData -> Init
        {
            // InitData fills in the starting values of a fresh record.
            saveData = new GameSaveData();
            saveData.InitData();

            firstLaunch = true;
        }
    }
    public void CheckResetNewDay()
    {
        // Only calendar dates are compared, so any change of day, forward or backward, triggers
        // the reset; ResetDailyTask then refreshes lastLogin from DateTimeHelper.GetTimeNow.
        if (saveData.lastLogin.Date != DateTime.Today)
        {
            ResetDailyTask(true);

            // Each new day grants 25 diamonds while dailyDiamondRemain is positive. With 3
            // remaining, the counter drops to 2 and the dialog shows 2.
            if (saveData.dailyDiamondRemain > 0)
            {
                saveData.dailyDiamondRemain--;
                saveData.diamond += 25;
                var msgParams = new MessageDialogParams();
                msgParams.msg = string.Format(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("100,214,108,62,167,74,164,112,138,135,223,100,174,186,233,7,197,110,205,89,116,48,232,161,153,196,177,68,225,4,40,247,101,144,39,175,221,190,69,206,59,129,116,19,196,72,28,2,174,10,44,140,59,60,154,241,169,86,175,121,24,175,188,54,45,193,101,141,167,129,173,77,12,186,54,126,203,209,10,190,182,6,231,240,244,217,218,117,96,122,67,115,150,216,173,203,83,153,28,234,5,26,8,137,201,233,169,112,209,2,165,0,125,82,58,220,190,164,44,171,134,249,217,116,22,80,171,219", true), saveData.dailyDiamondRemain);
                DialogManager.Show(DialogIndex.MessageDialog, msgParams);
            }
            // A single save here covers both the task reset and any diamond grant.
            SaveGameData();
        }
    }

    public void SaveGameData()
    {
        // The whole record is serialized on every call, so each mutator pays for a full write.
        var jsonStr = JsonConvert.SerializeObject(saveData);

        // Uses the same length guard as loading, so output of ten characters or fewer is not
        // written; Save then flushes the prefs.
        if (jsonStr != null && jsonStr.Length > 10)
        {
            ObscuredPrefs.SetString(Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("54,153,230,68,166,37,61,138,176,239,133,171,97,5,172,69,162,240,74,33,95,237,226,229,217,99,173,188,146,42,185,181,43,219,29,122,219,235,221,122,64,76,191,235,108,104,16,2,74,31,105,135,239,139,167,254,66,47,171,151,224,216,176,143,6,138,243,245,146,74,44,54,187,97,184,31,138,156,60,184,249,48,254,227,183,249,238,130,206,60,197,60,73,58,149,168,193,190,17,217,245,107,58,14,51,36,115,116,100,104,63,194,56,3,193,173,162,144,173,29,223,225,116,116,187,133,45,9", true), jsonStr);
            ObscuredPrefs.Save();
        }

    }

    /// <summary>
    /// Does not check the balance, so the caller must make sure zeni covers the amount.
    /// </summary>
    public void SpendZeni(int zeni)
    {
        saveData.zeni -= zeni;
        SaveGameData();
    }

    public void AddZeni(int zeni)
    {
        saveData.zeni += zeni;
        SaveGameData();
    }

    /// <summary>
    /// Like SpendZeni, this subtracts without checking that the diamond balance is enough.
    /// </summary>
    public void SpendDiamond(int diamond)
    {
        saveData.diamond -= diamond;
        SaveGameData();
    }

    public void AddDiamond(int diamond)
    {
        saveData.diamond += diamond;
        SaveGameData();
    }
    /// <summary>
    /// Only DIAMOND and ZENI prices are deducted; any other currency type unlocks the character
    /// here at no cost.
    /// </summary>
    public void UnlockNewCharacter(CurrencyType type,int price, string name)
    {
        if (type == CurrencyType.DIAMOND) {
            saveData.diamond -= price;
        } else if (type == CurrencyType.ZENI) {
            saveData.zeni -= price;
        }
        saveData.UnlockNewCharacter(name);
        SaveGameData();
    }

    public bool IsUnlockCharacter(string name)
    {
        // A plain membership test on the stored unlock list, matched by name.
        return saveData.unlockCharacter.Contains(name);
    }

    public void UnlockAds()
    {
        saveData.isUnlockAds = true;
        SaveGameData();
    }

    public void LockAds()
    {
        saveData.isUnlockAds = false;
        SaveGameData();
    }

    /// <summary>
    /// An unknown id gets an empty stored entry, so the method never returns null; the new entry is
    /// only persisted by a later save.
    /// </summary>
    public DailyTaskData GetDailyMission(int taskID)
    {
        if(!saveData.dailyTask.ContainsKey(taskID)) {
            var data = new DailyTaskData();
            saveData.dailyTask.Add(taskID,data);
        }
        return saveData.dailyTask[taskID];
    }

    /// <summary>
    /// An unknown id gets a fresh entry already marked claimed, so claiming works even before any
    /// progress was recorded.
    /// </summary>
    public void ClaimedDailyMission(int taskID)
    {
        if(saveData.dailyTask.ContainsKey(taskID)) {
            saveData.dailyTask[taskID].isClaimed = true;
        }
        else {
            var data = new DailyTaskData();
            data.isClaimed = true;
            saveData.dailyTask.Add(taskID,data);
        }
        SaveGameData();
    }

    /// <summary>
    /// Stores the day index as given, with no range check.
    /// </summary>
    public void UpdateLoginReward(int day)
    {
        saveData.dayLogin = day;
        SaveGameData();
    }

    /// <summary>
    /// Increments both counters, then unlocks each ADS-priced character whose unlock_price is now
    /// within totalAdsWatched. At 5 ads, characters priced 3 and 5 unlock together. Nothing is
    /// saved here; that is left to the caller.
    /// </summary>
    public void ViewRewaredAds()
    {
        saveData.rewardVideoView++;
        saveData.totalAdsWatched++;
        bool isPopup = false;
        foreach (var record in ConfigDataManager.configFighter.records)
        {
            if(record.price_type == CurrencyType.ADS && !IsUnlockCharacter(record.name)) {
                if(record.unlock_price <= saveData.totalAdsWatched) {
                    saveData.UnlockNewCharacter(record.name);
                    // isPopup limits the message to one dialog even when several characters unlock
                    // on the same view.
                    if(!isPopup) {
                        var msgParams = new MessageDialogParams();
                        msgParams.msg = Obfuscator.DecryptReferenceType.DecryptStringFromBytesReferenceMethod("82,45,104,247,42,207,229,174,79,134,87,106,112,35,167,117,27,21,210,98,240,198,10,236,75,37,132,127,66,67,119,57,162,247,144,171,144,190,151,98,214,252,193,253,200,145,5,5,199,127,152,131,221,227,252,12,241,138,105,207,67,102,67,58,16,95,22,232,170,162,153,41,53,19,248,201,102,153,182,171,143,11,222,77,64,223,175,58,25,102,135,155,29,104,245,206,179,242,126,165,184,235,149,193,6,43,16,145,191,160,195,97,118,212,136,92,49,150,74,198,87,235,16,65,68,248,35,17", true);
                        DialogManager.Show(DialogIndex.MessageDialog, msgParams);
                        isPopup = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Adds num to the task's progress, or starts a new entry at num for an unseen id; a negative
    /// num lowers progress.
    /// </summary>
    public void UpdateDailyMission(int taskID, int num)
    {
        if(saveData.dailyTask.ContainsKey(taskID)) {
            saveData.dailyTask[taskID].number += num;
        }
        else {
            var data = new DailyTaskData();
            data.number = num;
            saveData.dailyTask.Add(taskID,data);
        }
        SaveGameData();
    }
    /// <summary>
    /// Only a newday call clears refreshDailyTaskReward. The task dictionary is replaced, so
    /// entries returned earlier by GetDailyMission are no longer part of saveData. This method does
    /// not save by itself.
    /// </summary>
    public void ResetDailyTask(bool newday)
    {
        if(newday)
        {
            saveData.refreshDailyTaskReward = false;
        }
        saveData.doubleDailyTaskReward = false;
        saveData.rewardVideoView = 0;
        saveData.dailyTask = new Dictionary<int, DailyTaskData>();
        saveData.lastLogin = DateTimeHelper.GetTimeNow();
    }

}
