using UnityEngine;

/// <summary>
/// The climbing camera; climbNow is raised by the climb button.
/// </summary>
public class CameraClimber : MonoBehaviour
{
    public static bool climbNow;
}
