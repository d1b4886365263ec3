using UnityEngine;

/// <summary>
/// The player's hit points. When they first reach 0 the death camera runs and the level fails.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
    public static FPSPlayer instance;
    public float hitPoints = 100f;

    void Awake()
    {
        instance = this;
    }

    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
        if (hitPoints <= 0 && hitPoints + damage > 0)
        {
            LevelControl.Instance.SendMessage("PlayerIsDead");
            LevelControl.Instance.GameStatusChange(GameStatus.Failed);
        }
    }
}
