/// <summary>
/// Horizontal and Parallel are the same side-on hit; the computer's states name one and the
/// player's states the other.
/// </summary>
public enum HitDirection
{
    None,
    Vertical,
    Horizontal,
    Parallel = Horizontal
}
