using UnityEngine;

/// <summary>
/// The saved sound settings, 1 for on and 0 for off, on by default.
/// </summary>
public static class MyAudioSettings
{
    public static int soundEffects = PlayerPrefs.GetInt("soundEffects", 1);
    public static int background = PlayerPrefs.GetInt("background", 1);

    /// <summary>
    /// Flips the setting, saves it and returns the new value.
    /// </summary>
    public static int ToggleSaveSoundEffectsSettings()
    {
        soundEffects = 1 - soundEffects;
        PlayerPrefs.SetInt("soundEffects", soundEffects);
        return soundEffects;
    }

    public static int ToggleSaveBackgroundSoundSettings()
    {
        background = 1 - background;
        PlayerPrefs.SetInt("background", background);
        return background;
    }
}
