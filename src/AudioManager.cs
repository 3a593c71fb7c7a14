/*
 * Gives each music and sound entry its own AudioSource in Awake, then plays entries by enum index.
 * Every call first checks DataManager's music or sound setting. The last music played is
 * remembered, so StopMusic stops that one alone.
 */
using UnityEngine;

/// <summary>
/// The menu's music and sounds, each on its own source; the player's settings can mute them.
/// </summary>
public class AudioManager : SingletonMono<AudioManager>
{
    public LoopingSoundData[] musics;
    public SoundClipData[] sounds;
    private LoopingSoundData currentMusic;

    void Awake()
    {
        foreach (LoopingSoundData music in musics)
        {
            music.SetSource(gameObject.AddComponent<AudioSource>());
        }
        foreach (SoundClipData sound in sounds)
        {
            sound.SetSource(gameObject.AddComponent<AudioSource>());
        }
    }

    public void PlayMusic(MusicIndex index)
    {
        // With music off, currentMusic keeps its earlier value, so StopMusic still stops an older
        // track.
        if (!SingletonMono<DataManager>.Instance.isMusicOn)
        {
            return;
        }
        currentMusic = musics[(int)index];
        currentMusic.Play();
    }

    public void StopMusic()
    {
        if (currentMusic != null)
        {
            currentMusic.Stop();
        }
    }

    public void PlaySound(MenuSoundIndex index)
    {
        if (SingletonMono<DataManager>.Instance.isSoundOn)
        {
            sounds[(int)index].Play();
        }
    }
}
