using UnityEngine;

/// <summary>
/// Names the mission instruction that MissionCompletionHandler reports on completion.
/// </summary>
public class Instruction : MonoBehaviour
{
    public int instructionID;
}
