/// <summary>
/// Three game modes, numbered 0 to 2 in declaration order.
/// </summary>
public enum GameMode
{
    NORMAL,
    TRANING,
    SURVIVAL
}
