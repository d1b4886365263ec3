/// <summary>
/// The in-level states that LevelControl switches between.
/// </summary>
public enum GameStatus
{
    defaultStatus,
    Playing,
    Pause,
    Resume,
    Restart,
    Clear,
    Failed
}
