// A stand-in for the standard assets' MotionBlur camera image effect: there is no renderer, so it
// does nothing but be enabled or not.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
