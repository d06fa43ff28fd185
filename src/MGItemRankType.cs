/// <summary>
/// Direction of a mini-game item rank: none, down, horizontal or up.
/// </summary>
public enum MGItemRankType
{
    None,
    Down,
    Horizontal,
    Up
};
