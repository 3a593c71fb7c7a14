/// <summary>
/// Indexes AudioManager.musics; MAIN is 0, the only entry MenuScene builds.
/// </summary>
public enum MusicIndex
{
    MAIN
}
