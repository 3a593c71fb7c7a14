/// <summary>
/// What the computer fighter is trying to do next; None lets the next idle tick choose.
/// </summary>
public enum TaskIndex
{
    None,
    WantToAtk,
    WantToStrongAtk,
    WantToCounter,
    WantToChargeEnergy,
    WantToTransform,
    WantToNormalMove,
    WantToUltimateMove
}
