/// <summary>
/// Indexes AudioManager.sounds: CLICK is 0 and BACK is 1, the two sounds MenuScene builds.
/// </summary>
public enum MenuSoundIndex
{
    CLICK,
    BACK
}
