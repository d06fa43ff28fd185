// Issue 16, the money jobs: the shop (J21), the real-money purchase on Android, the offer wall (J22) and the
// Android start through the Duoku sign-in.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class MoneyTests
{
    // The offer-wall stand-in's own call for a test (stubs/OfferWall/offerwall.c).
    [DllImport("__Internal")]
    static extern void _testFinishOffers(int pointsValue);

    [Fact]
    public void ShopSellsLivesForMoneyAndBuffTimeForPoints()
    {
        GameServer.Account a = TestGame.Returning(null, x => x.Points = 100);

        new Shop(11).Buy.Buy(); // 5 lives for 20 money (24001)
        Assert.True(TestGame.RunUntil(() => MiniGameSkillManager.Instance.Life == 10), "lives");
        new Shop(21).Buy.Buy(); // 5 minutes of protection for 100 points
        Assert.True(TestGame.RunUntil(() => Me().points == 0), "points");

        Assert.Equal(80, Me().money);
        Assert.InRange(Minutes(MiniGameSkillManager.SkillType.Protect), 4.9, 5);
        Assert.Equal(80, a.Money);
        Assert.Equal(0, a.Points);
        Assert.Equal(10, a.Lives);
        Assert.True(a.BuffEnd[4] > Now() + 4 * 60000L);
    }

    [Fact]
    public void TooLittleMoneyOrPointsOpensTheNoMoneyPanelAndRealMoneyIsNotSoldOffAndroid()
    {
        GameServer.Account a = TestGame.Returning(null, x => { x.Money = 10; x.Points = 50; });
        foreach (int id in new int[] { 11, 21 }) // 20 money; 100 points
        {
            Shop s = new Shop(id);
            s.Buy.Buy();
            Assert.True(s.NoMoney.activeSelf);
            Assert.False(s.Panel.activeSelf);
        }
        Shop cash = new Shop(7); // real money: only Android sells it
        cash.Buy.Buy();
        TestGame.Settle();

        Assert.False(cash.NoMoney.activeSelf);
        Assert.Equal(10, Me().money);
        Assert.Equal(50, Me().points);
        Assert.Equal(5, MiniGameSkillManager.Instance.Life);
        Assert.Equal(0, Minutes(MiniGameSkillManager.SkillType.ProtectPay));
        Assert.Equal(10, a.Money);
        Assert.Equal(50, a.Points);
        Assert.Equal(5, a.Lives);
        Assert.Equal(0, a.BuffEnd[4] + a.BuffEnd[7]);
    }

    [Fact]
    public void AndroidPurchaseIsRefusedUnpaidAndGrantedWhenTheBillingAnswersPaid()
    {
        AndroidUser();
        TestGame.Login(null, RuntimePlatform.Android);
        GameServer.Account a = TestGame.Server.FindAccount(NetThread.Instance.UID);
        GameObject wait = NetWaitingUI.Instance.WaitGO;

        // Row 7: 340 money and a day of paid protection. The billing stand-in answers unpaid: no 15001.
        int order = IPaymentHandler.orderID;
        new Shop(7).Buy.Buy();
        Assert.True(TestGame.RunUntil(() => IPaymentHandler.orderID != order && !wait.activeSelf), "15000");
        TestGame.Settle();
        Assert.Equal(100, Me().money);
        Assert.Equal(100, a.Money);
        Assert.Equal(0, a.BuffEnd[7]);

        DKSDKManager.Instance.NextPaymentPaid = true;
        new Shop(7).Buy.Buy();
        Assert.True(TestGame.RunUntil(() => Me().money == 440), "granted");
        TestGame.Settle(); // 10018 reads the money back
        Assert.Equal(440, Me().money);
        Assert.InRange(Minutes(MiniGameSkillManager.SkillType.ProtectPay), 1439, 1440);
        Assert.Equal(440, a.Money);
        Assert.True(a.BuffEnd[7] > Now() + 1439 * 60000L);
        Assert.False(wait.activeSelf);
    }

    [Fact]
    public void OfferWallPointsAreSpentForMoneyUntilTooFewAreLeft()
    {
        TestGame.Login();
        GameServer.Account a = TestGame.Server.FindAccount(NetThread.Instance.UID);
        GameObject wait = NetWaitingUI.Instance.WaitGO;
        GameObject menu = new GameObject("OfferWallEntry");
        menu.SetActive(false);
        GameObject entry = Levels.Child(menu, "EntryButton");
        menu.AddComponent<OfferWallEntry>().EntryGO = entry;
        menu.SetActive(true);
        Assert.False(entry.activeSelf); // the entry shows only in the editor

        // The JiFenQiang screen as the FreeOfferWall state shows it; its Start tells the walls its name.
        GameObject screen = Levels.Child(new GameObject("JiFenQiang"), "OfferWallScreen");
        screen.AddComponent<OfferWallManager>();
        OfferWallItem wanpu = Levels.Child(screen, "Wanpu").AddComponent<OfferWallItem>();
        wanpu.channel = FreeOfferWallChannel.Wanpu;
        EngineHost.Step(1f / 30f);

        // A fresh app has no spend callback until a wall is shown: the code only alerts.
        OfferWallManager.spendPointsDelegate = null;
        wanpu.Charge();
        TestGame.Settle();
        Assert.False(wait.activeSelf);

        wanpu.ShowFreeOfferWall();
        _testFinishOffers(100); // the test's own: an offer done on the wall, 100 wall points
        wanpu.Charge(); // 100 points for 10 money (25001)
        Assert.True(TestGame.RunUntil(() => Me().money == 110), "charged");
        Assert.Equal(110, a.Money);

        wanpu.Charge(); // no points left: refused
        Assert.True(TestGame.RunUntil(() => NetWaitingUI.Instance.WaitGO.activeSelf), "sent");
        TestGame.Settle();
        Assert.False(wait.activeSelf);
        Assert.Equal(110, Me().money);
        Assert.Equal(110, a.Money);
    }

    [Fact]
    public void AndroidStartSignsInThroughDuokuAndMakesTheAccountForThatUser()
    {
        string user = AndroidUser();
        TestGame.Login(null, RuntimePlatform.Android);
        GameServer.Account a = TestGame.Server.FindAccount(NetThread.Instance.UID);
        Assert.Equal(GameDefine.CHANNEL_ID + ":" + user, a.Login);
        Assert.Equal(a.Key, NetThread.Instance.Key);
    }

    [Fact]
    public void DuokuNeedLoginRestartsTheGame()
    {
        AndroidUser();
        List<int> built = new List<int>();
        DKSDKManager.Instance.NextLoginState = DKSDKManager.LOGIN_STATE_NEEDLOGIN;
        // RestartGame: the loading level, the splash level again, and a new sign-in, which succeeds.
        TestGame.Login(level => built.Add(level), RuntimePlatform.Android);
        Assert.Equal(new int[] { 0, (int)LEVEL.LOADING, 0 }, built);
    }

    // A Duoku user of its own for each test, so that the sign-in makes a new account.
    static string AndroidUser()
    {
        string user = "duoku-" + Guid.NewGuid().ToString("N");
        Environment.SetEnvironmentVariable("DUOKU_USER_ID", user);
        return user;
    }

    static PlayerGameData Me()
    {
        return DataManager.Instance.GetMyGameData();
    }

    static double Minutes(MiniGameSkillManager.SkillType type)
    {
        return (MiniGameSkillManager.Instance.GetSkillTimeRemain(type) - GameDefine.DT_ZERO).TotalMinutes;
    }

    static long Now()
    {
        return (long)(DateTime.UtcNow - GameDefine.DT_1970).TotalMilliseconds;
    }

    // A shop row's button on the shop screen (ClosedUI), with the no-money panel it opens.
    class Shop
    {
        public BuyItem Buy;
        public GameObject Panel, NoMoney;

        public Shop(int id)
        {
            Panel = new GameObject("Iap" + id);
            Buy = Levels.Child(Panel, "BuyItem").AddComponent<BuyItem>();
            Buy.ShopItemID = id;
            Buy.ClosedUI = Panel;
            Buy.NoMoneyConfirm = NoMoney = Levels.Child(new GameObject("NoMoney" + id), "NoMoneyConfirm", false);
        }
    }
}
