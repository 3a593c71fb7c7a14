/// <summary>
/// Hit strengths Normal, Hard and Broken, valued 0 to 2.
/// </summary>
public enum HitType
{
    Normal,
    Hard,
    Broken
}
