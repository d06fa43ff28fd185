/// <summary>
/// Pairs a login prize kind with its amount.
/// </summary>
public struct SLoginPrize
{
    public LoginPrizeType prizeType;
    public int prizeValue;
}
