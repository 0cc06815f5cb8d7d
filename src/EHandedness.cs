/// <summary>
/// Batting side for Bat.SetHandedness; in the tests Left mirrors, Both does not.
/// </summary>
public enum EHandedness
{
    Left,
    Right,
    Both
}
