using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the battle scene: the map and the two fighters, made from their levels of fighter data
/// and set against each other.
/// </summary>
public class InGameManager : SingletonMono<InGameManager>
{
    public MapInfo CurrentMapInfo;
    public PlayerControl player;
    public NpcControl enemy;
    /// <summary>
    /// How far from the map's middle each fighter starts.
    /// </summary>
    public float startDistance = 80f;

    void Start()
    {
        GameManager gameManager = SingletonMono<GameManager>.Instance;
        GameObject map = (GameObject)Instantiate(Resources.Load(string.Format(GameConfig.MAP_PATH, gameManager.mapName)));
        CurrentMapInfo = map.GetComponent<MapInfo>();
        player = SpawnFighter<PlayerControl>(GameConfig.PLAYER_PREFAB_PATH, -startDistance);
        player.InitFighter(LoadPowerInfos(gameManager.playerFighter));
        SingletonMono<InGameGUI>.Instance.p1Hub.SetAvatar(LoadAvatar(gameManager.playerFighter));
        StartEnemy();
        player.StartFight();
        SingletonMono<GlobalGUI>.Instance.loadBattle.HideLoadBattle();
    }

    /// <summary>
    /// Survival: the next enemy of the list takes the dead one's place.
    /// </summary>
    public void ShowNewEnemy()
    {
        SingletonMono<GameManager>.Instance.survivalIndex++;
        Destroy(enemy.gameObject);
        StartEnemy();
    }

    /// <summary>
    /// Shows the winner: P1 when the player won.
    /// </summary>
    public void BattleEnd(bool isWin)
    {
        if (isWin)
        {
            SingletonMono<CameraFxHandle>.Instance.ShowP1();
        }
        else
        {
            SingletonMono<CameraFxHandle>.Instance.ShowP2();
        }
    }

    private T SpawnFighter<T>(string path, float x) where T : BaseCharacter
    {
        GameObject fighter = (GameObject)Instantiate(Resources.Load(path));
        fighter.transform.position = new Vector3(x, CurrentMapInfo.ground, 0f);
        return fighter.GetComponent<T>();
    }

    /// <summary>
    /// Brings in the computer's fighter against the player, with the camera on both.
    /// </summary>
    private void StartEnemy()
    {
        string enemyFighter = SingletonMono<GameManager>.Instance.GetEnemyFighter();
        enemy = SpawnFighter<NpcControl>(GameConfig.NPC_PREFAB_PATH, startDistance);
        player._oppenent = enemy;
        enemy._oppenent = player;
        player.opMask = 1 << enemy.gameObject.layer;
        enemy.opMask = 1 << player.gameObject.layer;
        enemy.InitFighter(LoadPowerInfos(enemyFighter));
        SingletonMono<InGameGUI>.Instance.p2Hub.SetAvatar(LoadAvatar(enemyFighter));
        SingletonMono<CameraFxHandle>.Instance.SetP(player._trans, enemy._trans);
        enemy.StartFight();
    }

    /// <summary>
    /// A fighter's levels are the assets {name}_0, {name}_1 and so on.
    /// </summary>
    private CharacterInfo[] LoadPowerInfos(string fighterName)
    {
        List<CharacterInfo> levels = new List<CharacterInfo>();
        CharacterInfo level;
        while ((level = Resources.Load<CharacterInfo>(string.Format(GameConfig.FIGHETR_CONFIG_PATH, fighterName + "_" + levels.Count))) != null)
        {
            levels.Add(level);
        }
        return levels.ToArray();
    }

    private Sprite LoadAvatar(string fighterName)
    {
        return Resources.Load<Sprite>(string.Format(GameConfig.INGAME_AVATAR_PATH, fighterName));
    }
}
