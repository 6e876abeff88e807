/// <summary>
/// Direction of an edge, as the dir field of a level file holds it: Forward allows start to end only,
/// Backward end to start only.
/// </summary>
public enum Direction
{
    Backward = -1,
    NoDir = 0,
    Forward = 1
}
