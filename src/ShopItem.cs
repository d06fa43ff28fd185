/// <summary>
/// Describes a shop entry: item, currency kind, price, and a prize id with its amount.
/// </summary>
public struct ShopItem
{
    public int id;
    public int itemid;
    public ShopMoneyType moneyType;
    public int money;
    public int PrizeID;
    public int PrizeAmount;
}
