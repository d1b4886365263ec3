using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level's kills and writes them on the result dialogs.
/// </summary>
public class GameScores : MonoBehaviour
{
    public static GameScores instance;
    public int kills;
    public Text clearKills;
    public Text failedKills;

    void Awake()
    {
        instance = this;
    }

    public void UpdateComplete()
    {
        clearKills.text = kills.ToString();
    }

    public void UpdateFailed()
    {
        failedKills.text = kills.ToString();
    }
}
