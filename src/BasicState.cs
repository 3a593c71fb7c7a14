/// <summary>
/// One state of a fighter's state machine. The fighter calls ExcuseState and then
/// CheckNextState every frame, and ExitState and EnterState when it changes state.
/// </summary>
public abstract class BasicState
{
    protected StateID _stateID;

    public StateID ID
    {
        get { return _stateID; }
    }

    /// <summary>
    /// Reads this state's data from the fighter's current power level.
    /// </summary>
    public virtual void LoadData()
    {
    }

    public virtual void EnterState()
    {
    }

    public virtual void ExcuseState()
    {
    }

    public virtual void CheckNextState()
    {
    }

    public virtual void ExitState()
    {
    }

    /// <summary>
    /// Restarts or redirects the running state, for example when a hit lands.
    /// </summary>
    public virtual void ReloadState(ReloadStateParam reloadData)
    {
    }

    public virtual bool CanEnterState()
    {
        return true;
    }
}
