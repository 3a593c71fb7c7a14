using UnityEngine;

/// <summary>
/// Plays a fighter's sounds, one SoundPlayer and AudioSource for each entry of its sound data.
/// </summary>
public class AudioHandle : MonoBehaviour
{
    private SoundPlayer[] players;

    public void InitAudio(SoundData[] soundData)
    {
        players = new SoundPlayer[soundData.Length];
        for (int i = 0; i < soundData.Length; i++)
        {
            players[i] = new SoundPlayer();
            players[i].soundData = soundData[i];
            players[i].AttachSource(gameObject.AddComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Swaps in a new power level's sounds on the same sources.
    /// </summary>
    public void LoadAudio(SoundData[] soundData)
    {
        for (int i = 0; i < players.Length; i++)
        {
            players[i].ReplaceSoundData(soundData[i]);
        }
    }

    public void PlaySound(SoundIndex index)
    {
        players[(int)index].Play();
    }

    public void PauseSound(SoundIndex index)
    {
        players[(int)index].Pause();
    }

    public void ResumeSound(SoundIndex index)
    {
        players[(int)index].Resume();
    }

    public void StopSound(SoundIndex index)
    {
        players[(int)index].Stop();
    }
}
