/// <summary>
/// Side where a mini-game item rank is placed: none, left or right.
/// </summary>
public enum MGItemRankPos
{
    None,
    Left,
    Right
};
