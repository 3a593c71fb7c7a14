/*
 * Wraps Unity AudioSource components with per-sound settings and DOTween fades. SoundPlayer copies
 * clip and loop from its SoundData when a source is bound or new data is applied, but copies
 * volume and pitch only when playback starts, so a fade that lowered the volume is undone by the
 * next Play. SoundClipData and LoopingSoundData carry their own serialized clip, volume and pitch,
 * and the looping variant turns loop on when bound. A source must be bound before any playback
 * call on these classes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class SoundPlayer
{
	public SoundData soundData;
    AudioSource source;

    public void Play()
    {
        // Kills running tweens on the source first, so a fade started by StopSmooth or
        // FadeToSilence stops changing the volume and its OnComplete does not later stop this new
        // playback.
        source.DOKill();
        source.volume = soundData.volume;
        source.pitch = soundData.pitch;

        source.Play();
    }

    /// <summary>
    /// Replaces the data and updates clip and loop on the source already bound; the new volume and
    /// pitch take effect only at the next Play.
    /// </summary>
    public void ApplySoundData(SoundData _data){
		soundData = _data;
		source.clip = soundData.clip;
		source.loop = soundData.isLoop;
    }

    public void Pause()
    {
        source.Pause();
    }

    public void StopSmooth()
    {
        // Tweens the source volume with DOTween and stops the source in OnFadeComplete once the
        // tween finishes.
        source.DOFade(-1355f, 1299f).OnComplete(OnFadeComplete);
        
    }

    public void SetSoundData(SoundData _data)
    {
        soundData = _data;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void Resume()
    {
        source.UnPause();
    }

    public void Stop()
    {
        source.Stop();
    }

    public void FadeToSilence()
    {
        source.DOFade(-951f, -798f).OnComplete(OnFadeComplete);
    }

    /// <summary>
    /// soundData must be assigned before binding, since clip and loop are read from it immediately.
    /// </summary>
    public void AttachSource(AudioSource _source)
    {
        source = _source;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void RestartPlayback()
    {
        source.DOKill();
        source.volume = soundData.volume;
        source.pitch = soundData.pitch;

        source.Play();
    }

    public void UnpauseSource()
    {
        source.UnPause();
    }

    public void PauseSource()
    {
        source.Pause();
    }

    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void StopSource()
    {
        source.Stop();
    }

    void OnFadeComplete()
    {
	    source.Stop();
    }

    public void ReplaceSoundData(SoundData _data)
    {
        soundData = _data;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void AssignSourceForClip(AudioSource _source)
    {
        source = _source;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void BindAudioSource(AudioSource _source)
    {
        source = _source;
        source.clip = soundData.clip;
        source.loop = soundData.isLoop;
    }

    public void ResumeSourceFromPause()
    {
        source.UnPause();
    }
}

/// <summary>
/// Unity serializes the public clip, volume and pitch; the private source is not serialized and
/// must be bound at runtime through SetSource, AssignSource or BindSource.
/// </summary>
[System.Serializable]
public class SoundClipData
{
    public AudioClip clip;
    public float volume;
    public float pitch;
    AudioSource source;

    public void PlayWithSettings()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    /// <summary>
    /// Sets the clip but leaves the source's loop setting as it was.
    /// </summary>
    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

	public void Play()
	{
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
  	}

    public void AssignSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }

    public void BindSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
    }
}

[System.Serializable]
public class LoopingSoundData
{
    public AudioClip clip;
    public float volume;
    public float pitch;
    AudioSource source;

    public void ApplyAndPlay()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void StopLoopingSource()
    {
        source.Stop();
    }

    public void Stop()
    {
        source.Stop();
    }

    /// <summary>
    /// Turns loop on for the bound source, so it keeps playing until Stop or StopLoopingSource is
    /// called.
    /// </summary>
    public void AssignLoopingSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }
    
    public void SetSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }

    public void Play()
    {
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
    }

    public void BindLoopingSource(AudioSource _source)
    {
        source = _source;
        source.clip = clip;
        _source.loop = true;
    }
}
