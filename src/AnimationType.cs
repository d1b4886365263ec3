/// <summary>
/// The animator states an enemy plays; each name is also its state's name.
/// </summary>
public enum AnimationType
{
    fire,
    reload
}
