using UnityEngine;

/// <summary>
/// Map indicators; isShowingMap is raised while the map is open.
/// </summary>
public class IndicatorDistance : MonoBehaviour
{
    public static bool isShowingMap;
}
