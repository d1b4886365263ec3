using UnityEngine;

/// <summary>
/// The player's controls; lockControls is raised while they must not move the player.
/// </summary>
public class InputControl : MonoBehaviour
{
    public static bool lockControls;
}
