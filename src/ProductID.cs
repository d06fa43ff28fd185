/// <summary>
/// Real-money products, in the order of the BuyItem.ItemName, ItemPrize and ItemRatio tables. The
/// number is the product id sent to the server and the id of the product's row in shop.xml.
/// </summary>
public enum ProductID
{
    DecidePayment = 1,
    ConsumablePayment,
    SubscribePayment,
    SubscribePayment2,
    SubscribePayment3,
    SubscribePayment4,
    SubscribePayment5,
    SubscribePayment6,
    SubscribePayment7
}
