/*
 * Holds a player's saved progress as plain fields: integer counters such as zeni, diamond, boost
 * levels and ad-watch counts, plus daily-task states, purchase counts, unlocked character names
 * and several timestamps. Each field can be reached through a public property and through one or
 * more Get/Set methods that all read or write the same backing field, so a value written by any of
 * them is seen by all the others. None of the accessors validate, clamp or copy anything; they
 * store and return values exactly as given. DailyTaskData is the entry type kept in the daily-task
 * dictionary, pairing a count with a claimed flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameSaveData
{
    private int _codeVersion;
    /// <summary>
    /// Holds character names as strings; the methods that add names append without checking for an
    /// existing entry, so the same name can appear more than once.
    /// </summary>
    private List<string> _unlockCharacter;
    private bool _isUnlockAds;
    private int _zeni;
    private int _diamond;
    private bool _buffgold;
    private int _dayLogin;
    private int _rewardVideoView;
    private bool _doubleDailyTaskReward;
    private bool _refreshDailyTaskReward;
    private int _dailyDiamondRemain;
    private int _vegetaAdsWatched;
    private int _friezaAdsWatched;
    private int _totalAdsWatched;
    private int _boostPower;
    private int _boostHp;
    private int _boostKi;
    /// <summary>
    /// Maps an int key to a DailyTaskData; entries are mutable objects, so changing one through a
    /// reference obtained from a getter changes the saved state without any setter being called.
    /// </summary>
    private Dictionary<int, DailyTaskData> _dailyTask;
    /// <summary>
    /// Maps a string key to an int count; the getters hand out this same dictionary instance, so
    /// edits made by callers act on it directly.
    /// </summary>
    private Dictionary<string, int> _iapPurchased;
    private int _lastHeroChoose;
    /// <summary>
    /// The DateTime fields are plain values; one that is never assigned holds default(DateTime),
    /// which is DateTime.MinValue, so it compares as earlier than any real time.
    /// </summary>
    private DateTime _lastLogin;
    private DateTime _starterPackTime;
    private DateTime _lastFreeCasino;
    /// <summary>
    /// Setting this stores the list reference rather than copying its items, so the caller and this
    /// object share one list afterward.
    /// </summary>
    public List<string> unlockCharacter
    {
        get { return _unlockCharacter; }
        set { _unlockCharacter = value; }
    }

    public bool isUnlockAds
    {
        get { return _isUnlockAds; }
        set { _isUnlockAds = value; }
    }

    public int dayLogin
    {
        get { return _dayLogin; }
        set { _dayLogin = value; }
    }

    public int zeni
    {
        get { return _zeni; }
        set { _zeni = value; }
    }

    public int diamond
    {
        get { return _diamond; }
        set { _diamond = value; }
    }

    public int codeVersion
    {
        get { return _codeVersion; }
        set { _codeVersion = value; }
    }

    public int rewardVideoView
    {
        get { return _rewardVideoView; }
        set { _rewardVideoView = value; }
    }


    public bool doubleDailyTaskReward
    {
        get { return _doubleDailyTaskReward; }
        set { _doubleDailyTaskReward = value; }
    }

    public bool refreshDailyTaskReward
    {
        get { return _refreshDailyTaskReward; }
        set { _refreshDailyTaskReward = value; }
    }

    public int vegetaAdsWatched
    {
        get { return _vegetaAdsWatched; }
        set { _vegetaAdsWatched = value; }
    }

    public int totalAdsWatched
    {
        get { return _totalAdsWatched; }
        set { _totalAdsWatched = value; }
    }

    public int boostPower
    {
        get { return _boostPower; }
        set { _boostPower = value; }
    }

    public int boostHp
    {
        get { return _boostHp; }
        set { _boostHp = value; }
    }

    public int boostKi
    {
        get { return _boostKi; }
        set { _boostKi = value; }
    }


    public Dictionary<int, DailyTaskData> dailyTask
    {
        get { return _dailyTask; }
        set { _dailyTask = value; }
    }

    /// <summary>
    /// Unlike the other properties, this one reads and writes gameDifficultValue instead of an
    /// underscore-prefixed field; GetGameDifficult, SetGameDifficult and AssignGameDifficult use
    /// that same field.
    /// </summary>
    public GameDifficult gameDifficult
    {
        get { return gameDifficultValue; }
        set { gameDifficultValue = value; }
    }

    public int lastHeroChoose
    {
        get { return _lastHeroChoose; }
        set { _lastHeroChoose = value; }
    }

    public int dailyDiamondRemain
    {
        get { return _dailyDiamondRemain; }
        set { _dailyDiamondRemain = value; }
    }

    public DateTime lastLogin
    {
        get { return _lastLogin; }
        set { _lastLogin = value; }
    }

    /// <summary>
    /// Appends through the property to whatever list is stored; if no list has been assigned, Add
    /// throws NullReferenceException. Calling this twice with the same name leaves two equal
    /// entries.
    /// </summary>
    public void UnlockNewCharacter(string name)
    {
        unlockCharacter.Add(name);
    }

    public Dictionary<string,int> iapPurchased
    {
        get { return _iapPurchased; }
        set { _iapPurchased = value; }
    }

    public DateTime lastFreeCasino
    {
        get { return _lastFreeCasino; }
        set { _lastFreeCasino = value; }
    }

    public DateTime starterPackTime
    {
        get { return _starterPackTime; }
        set { _starterPackTime = value; }
    }

    public int friezaAdsWatched
    {
        get { return _friezaAdsWatched; }
        set { _friezaAdsWatched = value; }
    }

    public bool buffgold
    {
        get { return _buffgold; }
        set { _buffgold = value; }
    }

    /// <summary>
    /// Gives the same value as the buffgold property, since both read _buffgold.
    /// </summary>
    public bool GetBuffGoldFlag()
    {
        return _buffgold;
    }

    /// <summary>
    /// Returns the stored dictionary itself, not a copy, so adding or removing tasks through the
    /// result changes the saved data.
    /// </summary>
    public Dictionary<int, DailyTaskData> GetDailyTaskMap()
    {
        return _dailyTask;
    }

    public void SetCodeVersion(int value)
    {
        _codeVersion = value;
    }

    /// <summary>
    /// Returns _boostHp as stored, the same value the boostHp property gives.
    /// </summary>
    public int GetBoostHpRaw()
    {
        return _boostHp;
    }

    public void SetBuffGoldFlag(bool value)
    {
        _buffgold = value;
    }

    public int GetDayLogin()
    {
        return _dayLogin;
    }

    public int GetDiamondRaw()
    {
        return _diamond;
    }

    public void SetUnlockCharacterList(List<string> value)
    {
        _unlockCharacter = value;
    }

    public int GetBoostKi()
    {
        return _boostKi;
    }

    public int GetCodeVersion()
    {
        return _codeVersion;
    }

    public void SetLastLoginTime(DateTime value)
    {
        _lastLogin = value;
    }

    public List<string> GetUnlockCharacterList()
    {
        return _unlockCharacter;
    }

    public bool GetUnlockAdsFlag()
    {
        return _isUnlockAds;
    }

    public void SetUnlockAdsFlag(bool value)
    {
        _isUnlockAds = value;
    }

    /// <summary>
    /// Stores the value as given and nothing here clamps it: with zeni at 300, SetZeni(zeni - 500)
    /// stores -200.
    /// </summary>
    public void SetZeni(int value)
    {
        _zeni = value;
    }

    public int GetZeni()
    {
        return _zeni;
    }

    /// <summary>
    /// SetDiamond, SetDiamondCount and the diamond property all write _diamond, so whichever call
    /// runs last decides the value.
    /// </summary>
    public void SetDiamond(int value)
    {
        _diamond = value;
    }

    public void SetStarterPackTime(DateTime value)
    {
        _starterPackTime = value;
    }

    public void SetBoostPower(int value)
    {
        _boostPower = value;
    }

    public void SetDailyDiamondRemain(int value)
    {
        _dailyDiamondRemain = value;
    }

    public int GetRewardVideoView()
    {
        return _rewardVideoView;
    }

    public void SetRewardVideoView(int value)
    {
        _rewardVideoView = value;
    }

    public bool GetDoubleDailyTaskReward()
    {
        return _doubleDailyTaskReward;
    }

    public void SetDoubleDailyTaskReward(bool value)
    {
        _doubleDailyTaskReward = value;
    }

    public int GetBoostPower()
    {
        return _boostPower;
    }

    public int GetDailyDiamondRemain()
    {
        return _dailyDiamondRemain;
    }

    public void SetDayLogin(int value)
    {
        _dayLogin = value;
    }

    public int GetVegetaAdsWatched()
    {
        return _vegetaAdsWatched;
    }

    public void SetVegetaAdsWatched(int value)
    {
        _vegetaAdsWatched = value;
    }

    public int GetFriezaAdsWatched()
    {
        return _friezaAdsWatched;
    }

    public void SetFriezaAdsWatched(int value)
    {
        _friezaAdsWatched = value;
    }

    /// <summary>
    /// This counter is stored separately and is not computed from the vegeta and frieza counters:
    /// with those at 2 and 3, this still returns whatever was last stored, not 5.
    /// </summary>
    public int GetTotalAdsWatched()
    {
        return _totalAdsWatched;
    }

    public void SetLastHeroChoose(int value)
    {
        _lastHeroChoose = value;
    }

    public int GetBoostPowerRaw()
    {
        return _boostPower;
    }

    public void SetBoostHp(int value)
    {
        _boostHp = value;
    }

    public void SetBoostKi(int value)
    {
        _boostKi = value;
    }

    public void SetDailyTask(Dictionary<int, DailyTaskData> value)
    {
        _dailyTask = value;
    }

    public Dictionary<string, int> GetIapPurchased()
    {
        return _iapPurchased;
    }

    public void SetIapPurchased(Dictionary<string, int> value)
    {
        _iapPurchased = value;
    }

    public GameDifficult GetGameDifficult()
    {
        return gameDifficultValue;
    }

    public void SetGameDifficult(GameDifficult value)
    {
        gameDifficultValue = value;
    }

    public DateTime GetLastLogin()
    {
        return _lastLogin;
    }

    public void SetTotalAdsWatched(int value)
    {
        _totalAdsWatched = value;
    }

    public void SetRefreshDailyTaskReward(bool value)
    {
        _refreshDailyTaskReward = value;
    }

    public int GetLastHeroChoose()
    {
        return _lastHeroChoose;
    }

    public DateTime GetLastFreeCasino()
    {
        return _lastFreeCasino;
    }

    public void SetLastFreeCasino(DateTime value)
    {
        _lastFreeCasino = value;
    }

    public DateTime GetStarterPackTime()
    {
        return _starterPackTime;
    }

    public void SetUnlockCharacter(List<string> value)
    {
        _unlockCharacter = value;
    }

    /// <summary>
    /// Writes to _unlockCharacter directly rather than through the property, with the same null and
    /// repeated-name behaviour as UnlockNewCharacter.
    /// </summary>
    public void AddUnlockCharacter(string name)
    {
        _unlockCharacter.Add(name);
    }

    public List<string> GetUnlockCharacterItems()
    {
        return _unlockCharacter;
    }

    public bool IsUnlockAdsEnabled()
    {
        return _isUnlockAds;
    }

    /// <summary>
    /// Writes _dailyDiamondRemain, the same field as SetDailyDiamondRemain and the
    /// dailyDiamondRemain property.
    /// </summary>
    public void SetDailyDiamondCount(int value)
    {
        _dailyDiamondRemain = value;
    }

    public bool GetRefreshDailyTaskReward()
    {
        return _refreshDailyTaskReward;
    }

    public void SetBoostHpValue(int value)
    {
        _boostHp = value;
    }

    public void AssignGameDifficult(GameDifficult value)
    {
        gameDifficultValue = value;
    }

    public int GetCodeVersionValue()
    {
        return _codeVersion;
    }

    public void SetRefreshDailyTaskFlag(bool value)
    {
        _refreshDailyTaskReward = value;
    }

    public int GetDiamondAmount()
    {
        return _diamond;
    }

    public void SetDiamondCount(int value)
    {
        _diamond = value;
    }

    public void SetLastHeroChooseValue(int value)
    {
        _lastHeroChoose = value;
    }

    public void SetVegetaAdsCount(int value)
    {
        _vegetaAdsWatched = value;
    }

    public int GetBoostPowerValue()
    {
        return _boostPower;
    }

    public Dictionary<string, int> GetIapPurchasedMap()
    {
        return _iapPurchased;
    }

    public void SetBoostKiAmount(int value)
    {
        _boostKi = value;
    }

    public DateTime GetLastLoginTimeValue()
    {
        return _lastLogin;
    }
}

/// <summary>
/// Entry stored as a value in the daily-task dictionary; its count and its claimed flag are each
/// reachable through a property and through methods over the same field.
/// </summary>
public class DailyTaskData
{
    private int _number;
    private bool _isClaimed;

    public int number
    {
        get { return _number; }
        set { _number = value; }
    }

    /// <summary>
    /// Sets the same _number that the number property exposes; _isClaimed is not touched, so
    /// changing the count leaves the claimed flag as it was.
    /// </summary>
    public void SetClaimNumber(int value)
    {
        _number = value;
    }

    public void SetClaimed(bool value)
    {
        _isClaimed = value;
    }

    public int GetClaimNumber()
    {
        return _number;
    }

    public bool isClaimed
    {
        get { return _isClaimed; }
        set { _isClaimed = value; }
    }

    public bool IsClaimed()
    {
        return _isClaimed;
    }

    /// <summary>
    /// WriteClaimed, SetClaimed and the isClaimed setter all assign _isClaimed.
    /// </summary>
    public void WriteClaimed(bool value)
    {
        _isClaimed = value;
    }
}
