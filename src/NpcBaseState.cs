/// <summary>
/// Abstract, and adds nothing to BasicState; only its type sets it apart from PlayerBaseState.
/// </summary>
public abstract class NpcBaseState : BasicState
{
}
