using UnityEngine;

/// <summary>
/// Plays an enemy's animations. locked is held while a reload runs.
/// </summary>
public class AnimationController : MonoBehaviour
{
    public bool locked;

    public void UpdateAnimation(AnimationType type)
    {
        GetComponent<Animator>().Play(type.ToString());
    }
}
