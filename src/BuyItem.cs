/*
 * Runs a shop purchase from a UI button. Buy checks the price against the player's balance for
 * in-game currencies, then either starts a store payment for cash items or sends the request to
 * the server through the waiting UI. Both routes end in BuyItemResult, which grants skill time or
 * lives, deducts the price locally, adds any diamond prize and stores the account back. The static
 * tables hold per-item display data indexed in parallel.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour {

    public readonly static string[] IOS_IAP_ID = new string[]{
    "com.braralix.onehalf.item101",
    "com.braralix.onehalf.item100",
    "com.braralix.onehalf.item102",
	};

   	/// <summary>
   	/// The nine-entry tables share one index, in three groups of three, so ItemName[i],
   	/// ItemDesc[i], ItemPrize[i] and ItemRatio[i] describe the same item.
   	/// </summary>
   	public readonly static int[] ItemPrize = new int[]{
       30, 328, 648,      //道具，
       1, 3, 10,          //钻石
		
      30, 298, 650};     //新道具

    public readonly static int[] ItemRatio = new int[]{
        1, 1, 1,
        1, 1, 1,
        
        1, 1, 1};

    public readonly static string[] ItemName = new string[]{
        "保护道具", "优惠保护道具", "超值收益道具",
        "购买10钻石", "购买30钻石", "购买110钻石", 
        "保护道具", "优惠保护道具", "超值收益道具"};

    public readonly static string[] ItemDesc = new string[]{
        "购买保护道具赠送340钻石", "购买优惠保护道具赠送3850钻石", "购买超值收益道具赠送7800钻石",
        "购买10钻石", "购买30钻石", "购买110钻石", 
        "购买保护道具赠送340钻石", "购买优惠保护道具赠送3500钻石", "购买超值收益道具赠送7800钻石"};

    
    public GameObject NoMoneyConfirm;
    public GameObject ClosedUI;
    /// <summary>
    /// Selects the shop entry to buy and stays -1 until set. Buy and BuyItemResult both look the
    /// entry up from this field.
    /// </summary>
    public int ShopItemID = -1;

    /// <summary>
    /// Static copy of the id last passed to Buy. The Android store call receives this value.
    /// </summary>
    static int BuyItemID = -1;

    public void Buy()
    {
        BuyItemID = ShopItemID;

        ShopItem shop = DataManager.Instance.GetShopItem(ShopItemID);
        PlayerGameData account = DataManager.Instance.GetMyGameData();

        // Set only for cash items. Point and stone items take the server route below.
        bool b_real = false;

        if(shop.moneyType == ShopMoneyType.Cash)
        {
            b_real = true;
        }
        else if( shop.moneyType == ShopMoneyType.Point)
        {
            // The comparison is strict, so a balance equal to the price passes. For example, with
            // a price of 30, a balance of 20 points shows the confirm panel and stops, while 30
            // points goes on.
            if(shop.money > account.points)
            {
                NoMoneyConfirm.SetActive(true);
                // The panel to hide is optional, so a missing reference only skips hiding it.
                if(ClosedUI!=null)                {                    ClosedUI.SetActive(false);                }
                return ;
            }
        }
        else if(shop.moneyType == ShopMoneyType.Stone)
        {
            if (shop.money > account.money)
            {
                NoMoneyConfirm.SetActive(true);
                if(ClosedUI!=null)                {                    ClosedUI.SetActive(false);                }
                return;
            }
        }

        if(b_real)
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
            }
			else if(Application.platform == RuntimePlatform.Android)
			{
                PurchaseManager.Instance.StartIAP(BuyItemID, BuyItemResult);
			}
            else if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            {
                // In the editor no store runs, so the result handler is called straight away as a
                // success and the item is granted without payment.
                BuyItemResult(true, null);
            }
        }
        else
        {
            // Non-cash purchases go this way, including any money type not matched above. The
            // waiting UI receives both the send step and the result handler.
            NetWaitingUI.Instance.StartWait(SendBuyItem, BuyItemResult);
        }
    }

    public void SendBuyItem()
    {
        // The reply is handled by the buy handler passed here, not by this component.
        UNetPkg.IShop.Buy(ShopItemID, IShopHandler.BuyHandler);
    }

    public void BuyItemResult(bool b, System.Object param)
    {
        // A failed purchase changes nothing locally.
        if(b)
        {
            ShopItem shop = DataManager.Instance.GetShopItem(ShopItemID);
            PlayerGameData account = DataManager.Instance.GetMyGameData();

            // Item ids above 10000 are not skills, and only 10003 is acted on. It adds five lives
            // and deducts the price from account.money whatever the money type.
            if(shop.itemid > 10000)
            {
                if (shop.itemid == 10003)
                {
                    MiniGameSkillManager.Instance.AddLife(5);
                    account.money -= shop.money;
                    TalkingDataManager.OnEvent("购买体力");
                }
            }
            else
            {
                
                SKill skill = DataManager.Instance.GetSkillData(shop.itemid);
                // The server skill type is mapped to a local type. In the add calls the first
                // argument is ordinary time and the second is paid time, so each branch fills one
                // of them with skill.addTime.
                int ftype = MiniGameSkillManager.GetServer2LocalSkillType(skill.type);

                if (ftype == MiniGameSkillManager.Skill_Protect)
                {
                    MiniGameSkillManager.Instance.AddProtectTime(skill.addTime, 0);
                    TalkingDataManager.OnEvent("购买保护"+shop.money);
                }
                else if (ftype == MiniGameSkillManager.Skill_Protect_pay)
                {
                    MiniGameSkillManager.Instance.AddProtectTime(0, skill.addTime);
                    TalkingDataManager.OnEvent("购买额外保护"+shop.money);
                }
                else if (ftype == MiniGameSkillManager.Skill_ScoreBuff)
                {
                    MiniGameSkillManager.Instance.AddScoreBuffTime(skill.addTime, 0);
                    TalkingDataManager.OnEvent("购买收益"+shop.money);
                }
                else if (ftype == MiniGameSkillManager.Skill_ScoreBuff_Pay)
                {
                    MiniGameSkillManager.Instance.AddScoreBuffTime(0, skill.addTime);
                    TalkingDataManager.OnEvent("购买额外收益"+shop.money);
                }
            
                // Cash items deduct nothing here, since the payment went through the store.
                if (shop.moneyType == ShopMoneyType.Point)
                {
                    account.points -= shop.money;
                }
                else if (shop.moneyType == ShopMoneyType.Stone)
                {
                    account.money -= shop.money;
                }
            }

            // Prize id 1 adds diamonds. For example, a stone item priced 30 with a prize of 340
            // leaves money 310 higher than before. The balance is then requested from the server
            // to bring the local value in line.
            if(shop.PrizeID == 1)//钻石
            {
                account.money += shop.PrizeAmount;
                UNetPkg.IAccount.GetPlayerMoney(IAccountHandler.GetPlayerMoneyHandler);
            }

            // Writes the changed account back so later reads see the new balances.
            DataManager.Instance.SetMyGameData(account);
        }
    }
}
