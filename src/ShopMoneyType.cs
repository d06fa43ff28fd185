public enum ShopMoneyType
{
    /// <summary>
    /// The original comments name three currencies: in-game cash, stone bought with real money, and
    /// points.
    /// </summary>
    Cash,   // ATM的现金
    Stone,  //RMB充值
    Point  // 狐币
}
