/// <summary>
/// Abstract and empty; it adds nothing to BasicState.
/// </summary>
public abstract class PlayerBaseState : BasicState
{
}
