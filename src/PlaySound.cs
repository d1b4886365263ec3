using UnityEngine;

/// <summary>
/// The scene's button sound and background music, following MyAudioSettings.
/// </summary>
public class PlaySound : MonoBehaviour
{
    public static PlaySound Click;
    public AudioSource music;
    public AudioClip buttonSound;

    void Awake()
    {
        Click = this;
    }

    void Start()
    {
        BgMusicCheck();
    }

    public void PlayButtonSound()
    {
        PlayClipAtPoint(buttonSound, transform.position, 1);
    }

    /// <summary>
    /// Plays only while sound effects are on.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
    {
        if (MyAudioSettings.soundEffects == 1)
        {
            AudioSource.PlayClipAtPoint(clip, position, volume);
        }
    }

    /// <summary>
    /// Plays the music while music is on and stops it otherwise.
    /// </summary>
    public static void BgMusicCheck()
    {
        if (MyAudioSettings.background == 1)
        {
            if (!Click.music.isPlaying) Click.music.Play();
        }
        else
        {
            Click.music.Stop();
        }
    }

    public static void PauseBgMusic()
    {
        Click.music.Pause();
    }
}
