/// <summary>
/// Format for an animator controller path; string.Format with "Blaze" gives Animators/Blaze.
/// </summary>
public static class AssetPath
{
    public const string ANIMATOR_CONTROLLER_FORMAT = "Animators/{0}";
}
