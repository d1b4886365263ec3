using UnityEngine;

/// <summary>
/// The headquarters' radio, paused with the game.
/// </summary>
public class GHQCommunication : MonoBehaviour
{
    public static GHQCommunication instance;
    public AudioSource radio;

    void Awake()
    {
        instance = this;
    }

    public void PauseGHQ(bool pause)
    {
        if (pause) radio.Pause(); else radio.UnPause();
    }
}
