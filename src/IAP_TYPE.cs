/// <summary>
/// In-app purchase kinds; Count, last, equals the number of values before it.
/// </summary>
public enum IAP_TYPE
{
    Protectx6,
    ScoreBuffx6,
    Protectx54,
    ScoreBUffx54,
    Back,
    Count
};
