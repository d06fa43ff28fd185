/// <summary>
/// Kinds of login prize, numbered from 10001 to 10006 rather than from zero.
/// </summary>
public enum LoginPrizeType
{
    Fever = 10001,
    Point = 10002,
    Life = 10003,
    GameProtector = 10004,
    Money = 10005,
    GameScoreBuff = 10006
}
