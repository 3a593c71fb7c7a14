/// <summary>
/// State identifiers in declaration order, with NullStateID at 0; Report prints a fighter's stateID
/// by name.
/// </summary>
public enum StateID
{
    NullStateID,
    IdleStateID,
    MoveStateID,
    AtkComboStateID,
    DashStateID,
    BlockStateID,
    CounterStateID,
    ChargeEnergyStateID,
    NormalMoveStateID,
    UltimateMoveStateID,
    SuperMoveStateID,
    HitNormalStateID,
    HitHardStateID
}
