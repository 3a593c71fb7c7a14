/// <summary>
/// Does nothing; a fighter holds it until its first real state.
/// </summary>
public class NullState : BasicState
{
    public NullState()
    {
        _stateID = StateID.NullStateID;
    }
}
