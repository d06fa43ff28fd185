/// <summary>
/// How a mini-game item moves: not at all, normally, or along a sine path.
/// </summary>
public enum MGItemMoveType
{
    None,
    Normal,
    Sine
};
