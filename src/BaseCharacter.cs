using UnityEngine;

/// <summary>
/// What the player's fighter and the computer's share: parts, power levels, HP and KI.
/// </summary>
public abstract class BaseCharacter : MonoBehaviour
{
    public BaseCharacter _oppenent;
    public Transform _trans;
    public Transform facingRoot;
    public Transform spawnPoint;
    public Animator animator;
    public FighterEffectSpam effectSpam;
    public AudioHandle audioHandle;
    public GhostEffect ghostEffect;
    public FighterMoveController2D moveHandler;
    public Hub hub;
    public LayerMask opMask;
    public CharacterInfo[] powerInfos;
    public int powerLevelIndex;
    public float maxKi;
    public int maxHp;
    public int defense;
    public bool isFacingRight;
    public bool canCounterAtk;
    public bool canBeDashAtk;
    public bool isStateLocked;
    public BasicState currentState;
    public HitDataIndexName hitIndex;
    protected bool _isTraining;
    private float _ki;
    private int _hp;

    public CharacterInfo currentPowerData
    {
        get { return powerInfos[powerLevelIndex]; }
    }

    public CharacterInfo previousPowerData
    {
        get { return powerInfos[powerLevelIndex - 1]; }
    }

    public bool isMaxPowerLevel
    {
        get { return powerLevelIndex >= powerInfos.Length - 1; }
    }

    /// <summary>
    /// Kept within 0 and maxKi, and shown on the hub.
    /// </summary>
    public float KI
    {
        get { return _ki; }
        set
        {
            _ki = Mathf.Clamp(value, 0f, maxKi);
            hub.SetKi(_ki);
        }
    }

    /// <summary>
    /// Shown on the hub. Reaching 0 from above calls OnDead.
    /// </summary>
    public int HP
    {
        get { return _hp; }
        set
        {
            int hpOld = _hp;
            _hp = value;
            hub.SetHp((float)_hp / maxHp);
            if (hpOld > 0 && _hp <= 0)
            {
                OnDead();
            }
        }
    }

    public bool isTraining
    {
        get { return _isTraining; }
    }

    public bool isDead
    {
        get { return _hp <= 0; }
    }

    public StateID stateID
    {
        get { return currentState.ID; }
    }

    public HitData GetHitData(HitDataIndexName index)
    {
        return currentPowerData.hitDataList[(int)index];
    }

    public abstract void InitFighter(CharacterInfo[] _lvPowerInfo);

    public abstract void StartFight();

    public abstract void OnPause();

    public abstract void OnResume();

    public abstract void OnGetHit(HitData hit, Vector3 position);

    public abstract void hitOpponent(Vector3 position);

    public abstract void OnWin();

    /// <summary>
    /// Locks the state machine, so the dead state that the fighter has just entered stays.
    /// </summary>
    public virtual void OnDead()
    {
        isStateLocked = true;
    }

    public virtual void AlertAI(StateID stateID)
    {
    }

    public virtual void AlertUltimateMove()
    {
    }
}
