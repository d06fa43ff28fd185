// Jobs J1, J5-J12: the lobby from the splash click: the daily prize, the screens, the own room and its items,
// litter, the room owner's profile, leaving a friend's room, and the lottery.
using System;
using System.Collections.Generic;
using UnityEngine;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class LobbyTests
{
    // ---- J1: the splash click into the lobby ----

    // (A new player's splash click into the tutorial: AccountTests.ANewPlayerIsGuidedThroughTheRoomAndTheLotteryToTheMiniGame.)
    [Fact]
    public void SplashClickShowsTheMainMenuWithoutAPrize()
    {
        Enter(null);
        Assert.Equal(GAME_STATE.MainMenu, State);
        Assert.False(Screen("LoginPrize").activeSelf);
        Assert.True(MenuIn.enabled && MenuIn.direction == AnimationOrTween.Direction.Forward);
    }

    // ---- J5: the daily prize ----

    // The splash click shows a returning player the daily prize, not the menu.
    [Fact]
    public void ClaimingTheDailyPrizeAddsTheDaysRewardAndGoesToTheMenu()
    {
        GameServer.Account a = Enter(x => x.PrizeTaken = false); // day 1 of login_reward.xml: 2000 fever
        Assert.Equal(GAME_STATE.LOGIN_PRIZE, State);
        Assert.False(MenuIn.enabled);
        GameObject day1 = GameObject.Find("Day1");
        Assert.Equal("b_010_2", day1.GetComponent<UISprite>().spriteName);
        Assert.True(day1.GetComponent<TweenRotation>().enabled);
        Assert.Equal("2000", day1.transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("i_009_1", day1.transform.GetChild(1).GetComponent<UISprite>().spriteName);
        Assert.Equal("b_010_1", GameObject.Find("Day2").GetComponent<UISprite>().spriteName);
        Assert.Equal("1", GameObject.Find("LoginCount").GetComponent<UILabel>().text);
        int fever = Me.fever;

        Click("GetPrizeButton");
        Assert.Equal("恭喜您，获得了2000Fever点", GameObject.Find("PrizeText").GetComponent<UILabel>().text);
        Assert.True(TestGame.RunUntil(() => a.PrizeTaken), "10013");
        GameObject.Find("PrizeConfirm").GetComponent<UpdateLoginPrizeConfirm>().GoNext();
        Assert.Equal(GAME_STATE.MainMenu, State);
        Assert.False(Screen("LoginPrize").activeSelf);
        Assert.False(GameRunTimeEnv.Instance.HasLoginPrize);
        Assert.Equal(fever + 2000, Me.fever);
        Assert.Equal(a.Fever, Me.fever);
        Assert.Equal(a.FeverRemain, Me.feverRemain);
    }

    [Fact]
    public void ALifePrizeGoesOnToTheGame()
    {
        GameServer.Account a = Enter(x => { x.PrizeTaken = false; x.LoginPrizeIndex = 3; }); // day 3: one life
        Click("GetPrizeButton");
        Assert.True(TestGame.RunUntil(() => a.PrizeTaken), "10013");
        GameObject.Find("PrizeConfirm").GetComponent<UpdateLoginPrizeConfirm>().GoNext();
        Assert.Equal(GAME_STATE.GAME_LOAD, State);
        Assert.Equal(6, MiniGameSkillManager.Instance.Life);
        Assert.Equal(6, a.Lives);
    }

    // ---- J6: the screens ----

    [Fact]
    public void MenuButtonsSwitchTheScreensAndTheMenuSlides()
    {
        Enter(null);
        Click("FriendsButton");
        Assert.Equal(GAME_STATE.FRIENDS, State);
        Assert.True(Screen("Friends").activeSelf);
        Click("BackButton");
        Assert.Equal(GAME_STATE.MainMenu, State);
        Assert.False(Screen("Friends").activeSelf);

        GameObject menu = GameObject.Find("Menu");
        BoxCollider button = GameObject.Find("FriendsButton").GetComponent<BoxCollider>();
        Click("MenuButton");
        Assert.False(button.enabled);
        Assert.True(TestGame.RunUntil(() => !menu.GetComponent<TweenPosition>().enabled), "slid in");
        Assert.Equal(Vector3.zero, menu.transform.localPosition);
        Assert.True(button.enabled);
        Click("MenuButton");
        Assert.True(TestGame.RunUntil(() => !menu.GetComponent<TweenPosition>().enabled), "slid out");
        Assert.Equal(new Vector3(0, 1500, 0), menu.transform.localPosition);
    }

    [Fact]
    public void SettingAndTheShopReturnWhereTheyWereOpened()
    {
        Enter(null);
        Click("FriendsButton");
        Click("OptionButton");
        Assert.Equal(GAME_STATE.SETTING, State);
        Assert.True(Screen("Option").activeSelf);
        Assert.False(Screen("Friends").activeSelf);
        Click("CloseButton");
        Assert.Equal(GAME_STATE.FRIENDS, State);
        Assert.True(Screen("Friends").activeSelf);
        Assert.False(Screen("Option").activeSelf);

        Click("LotteryButton");
        Click("IapButton");
        Assert.Equal(GAME_STATE.IAP, State);
        Assert.True(Screen("Iap").activeSelf);
        Assert.False(Screen("Lottery").activeSelf);
        Click("CloseButton");
        Assert.Equal(GAME_STATE.LOTTERY, State);
        Assert.True(Screen("Lottery").activeSelf);
        Assert.False(Screen("Iap").activeSelf);
    }

    [Fact]
    public void TheCurrentScreensButtonOrAnEventButtonClickedChangeNothing()
    {
        Enter(null);
        Assert.True(TestGame.RunUntil(() => !MenuIn.enabled), "menu in");
        Click("HomeButton");
        Click("RoomEventButton");
        Assert.Equal(GAME_STATE.MainMenu, State);
        Assert.False(MenuIn.enabled);
        GameObject.Find("RoomEventButton").GetComponent<ChangeGameState>().EventCallBack();
        Assert.Equal(GAME_STATE.ROOM, State);
    }

    // ---- J7, J8: the own room and an item's detail ----

    [Fact]
    public void TheOwnRoomShowsTheOwnedItemsAndStarsANewOne()
    {
        GameServer.Account a = Enter(x => { x.Name = "Tester"; x.Items[11] = 1; });
        Click("LotteryButton");
        Draw();
        string drawn = Sprite(Drawn(a, 11));
        Click("RoomButton");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("new_item_room(Clone)") != null), "star");
        Assert.Equal(GAME_STATE.ROOM, State);
        Assert.Same(GameObject.Find(drawn + "_Button").transform.parent.gameObject, GameObject.Find("new_item_room(Clone)").transform.parent.gameObject);
        Assert.NotNull(GameObject.Find("Room00_Bear_Button"));
        Assert.Single(GameObject.FindGameObjectsWithTag("RoomNewFlag"));
        Assert.Null(GameObject.Find("Room00_Plant_Button"));
        Assert.True(GameObject.Find("Room00_Plant").transform.GetChild(2).gameObject.activeSelf); // its Disable look
        Assert.Equal("Tester", GameObject.Find("OwnerName").GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find("RoomLotteryButton"));

        // Two fingers spread from 100 to 200 apart: the room zooms to twice its size.
        RoomScale scale = GameObject.Find("Room00").GetComponent<RoomScale>();
        Assert.True(TestGame.RunUntil(() => !scale.GetComponent<TweenRoomScale>().enabled), "room in");
        Pinch();
        Assert.Equal(2f, scale.ScaleFactor);
    }

    [Fact]
    public void ClickingAnItemShowsItsDetailUntilClosed()
    {
        Enter(x => x.Items[13] = 2); // the clock: both its skills unlocked
        Click("RoomButton");
        Click("Room00_Clock_Button");
        Assert.NotNull(GameObject.Find("ItemInfo"));
        Assert.Equal("Display(Clone)", GameObject.Find("ItemIcon").transform.GetChild(0).name);
        Assert.Equal("挂钟", TestGame.Text("ItemName"));
        Assert.Equal("在墙上安静地走着。", TestGame.Text("ItemDesc"));
        Assert.Equal("660", TestGame.Text("ItemFever")); // 20 * ((2 * 10 + 2) + (1 * 10 + 1))
        Assert.Equal("获得数: 2/2", TestGame.Text("ItemAmount"));
        Assert.Equal("稀有", GameObject.Find("ItemRare").transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.NotNull(GameObject.Find("Skill0"));
        Assert.Null(GameObject.Find("Skill1"));
        Assert.Equal("Middle", GameObject.Find("Skill2").transform.GetChild(2).GetComponent<UISprite>().spriteName);

        Click("ItemDetailClose");
        Assert.Null(GameObject.Find("ItemInfo"));
        Assert.False(GameRunTimeEnv.Instance.RoomItemClickLock);
        Assert.False(GameRunTimeEnv.Instance.ShowItemDetail);
    }

    [Fact]
    public void ADragOrAnOpenDetailKeepsItemsAndZoomStill()
    {
        Enter(x => { x.Items[13] = 1; x.Items[14] = 1; });
        Click("RoomButton");
        RoomScale scale = GameObject.Find("Room00").GetComponent<RoomScale>();
        Assert.True(TestGame.RunUntil(() => !scale.GetComponent<TweenRoomScale>().enabled), "room in");

        // The tap that ends a drag opens nothing.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30, 0) });
        EngineHost.Step(1f / 30f);
        Input.SetTouches();
        Click("Room00_Clock_Button");
        Assert.Null(GameObject.Find("ItemInfo"));

        EngineHost.Step(1f / 30f);
        Click("Room00_Clock_Button");
        Click("Room00_Plant_Button");
        Assert.Equal("挂钟", TestGame.Text("ItemName"));
        Pinch();
        Assert.Equal(1f, scale.ScaleFactor);
    }

    // ---- J9: litter ----

    [Fact]
    public void CleaningOwnLitterGivesItsPrize()
    {
        GameServer.Account a = Enter(x => x.Litter = 5);
        EngineHost.Step(300f); // five minutes: the room is full
        Click("RoomButton");
        Assert.Equal(5, Litter().Count);
        int[] before = { Me.fever, Me.points, Me.money };

        Click("ClearItem(Clone)");
        Assert.True(TestGame.RunUntil(() => Litter().Count == 4), "cleaned");
        Assert.Equal(4, a.Litter);
        Assert.Equal(4, UpdateCleanRoomItem.MyRoomLitter);
        Assert.Equal(new[] { a.Fever, a.Points, a.Money }, new[] { Me.fever, Me.points, Me.money });
        int gain = Me.fever + Me.points + Me.money - before[0] - before[1] - before[2];
        Assert.True(gain > 0);
        Assert.Equal(gain.ToString(), GameObject.Find("CleanRoomPrize(Clone)").GetComponent<CleanRoomPrize>().ValueLabel.text);
    }

    [Fact]
    public void CleaningAFriendsLitterGivesThePrizeAndTellsTheOwner()
    {
        GameServer.Account b = Other("Owner");
        b.Litter = 2;
        GameServer.Account a = Enter(null);
        Visit(b.Id);
        Assert.Equal(2, Litter().Count);
        Click("ClearItem(Clone)");
        Assert.True(TestGame.RunUntil(() => Litter().Count == 1), "cleaned");
        Assert.Equal(1, b.Litter);
        Assert.Contains(b.News, n => n.UserId == a.Id && n.Type == MessageType.ClinanedHisRoom);
        Assert.Equal(new[] { a.Fever, a.Points, a.Money }, new[] { Me.fever, Me.points, Me.money });
        Assert.NotNull(GameObject.Find("CleanRoomPrize(Clone)"));
    }

    [Fact]
    public void ARefusedCleaningPutsTheLitterBack()
    {
        GameServer.Account a = Enter(x => x.Litter = 5);
        EngineHost.Step(300f);
        Click("RoomButton");
        a.Key++; // another login took the account
        Click("ClearItem(Clone)");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("ReStartGameUI").transform.GetChild(0).gameObject.activeSelf), "restart prompt");
        TestGame.Settle();
        Assert.Equal(5, Litter().Count);
        Assert.Equal(5, UpdateCleanRoomItem.MyRoomLitter);
        Assert.Equal(5, a.Litter);
    }

    // ---- J10, J11: the room owner's profile, leaving a friend's room ----

    // (A stranger's room offers the request: SocialTests.AddFriendFromARoomOwnersProfileIsSentOnce.)
    [Fact]
    public void OwnOrAFriendsRoomOffersNoAddFriend()
    {
        GameServer.Account b = Other("Friend");
        b.Fever = 345;
        b.Points = 7;
        GameServer.Account a = Enter(x => { x.Name = "Me"; x.Friends.Add(b.Id); });
        b.Friends.Add(a.Id);
        Visit(b.Id);
        Click("PlayerButton");
        Assert.Null(GameObject.Find("RoomCamera"));
        Assert.Equal(new[] { "Friend", "345", "7", "100" }, new[] { TestGame.Text("DetailName"), TestGame.Text("DetailFever"), TestGame.Text("DetailPoints"), TestGame.Text("DetailMoney") });
        Assert.Null(GameObject.Find("AddFriendButton"));

        Click("CloseDetailButton");
        Assert.NotNull(GameObject.Find("RoomCamera"));
        Click("RoomBackButton");
        Click("RoomButton");
        Click("PlayerButton");
        Assert.Equal("Me", TestGame.Text("DetailName"));
        Assert.Null(GameObject.Find("AddFriendButton"));
    }

    [Fact]
    public void LeavingAFriendsRoomTellsTheServerAndClearsTheLitter()
    {
        GameServer.Account b = Other("Owner");
        b.Litter = 3;
        GameServer.Account a = Enter(null);
        Visit(b.Id);
        Assert.Equal(b.Id, a.Visiting);
        Assert.Equal(3, Litter().Count);
        Assert.Null(GameObject.Find("RoomLotteryButton"));

        Click("ExitHouseButton");
        Assert.Equal(GAME_STATE.FRIENDS, State);
        TestGame.Settle();
        Assert.Equal(0, a.Visiting);
        Assert.Empty(Litter());
    }

    // ---- J12: the lottery ----

    [Fact]
    public void DrawingACapsulePaysAndAddsTheItem()
    {
        GameServer.Account a = Enter(null); // 100 money
        Click("LotteryButton");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryText1") != null), "box 1 centred");
        Assert.Equal(1, DataManager.Instance.SelectedBoxIndex);
        Click("ConfirmButton");
        Assert.NotNull(GameObject.Find("GemText"));
        Assert.Null(GameObject.Find("PointText"));
        int fever = Me.fever;
        Dictionary<int, int> counts = new Dictionary<int, int>();
        foreach (SAItem s in Me.itemsState)
            counts[s.id] = s.num;

        Draw();
        int id = Drawn(a, 0);
        Assert.Null(GameObject.Find("LotteryReady"));
        Assert.NotNull(GameObject.Find("ID1Box"));
        Assert.Null(GameObject.Find("ID2Box"));
        Assert.Equal(Sprite(id) + "_Show", GameObject.Find("LotteryItem").transform.GetChild(0).GetChild(0).name);
        Assert.Equal(50, Me.money);
        Assert.Equal(50, a.Money);
        SAItem got = Array.Find(Me.itemsState, s => s.id == id);
        Assert.Equal(counts[id] + 1, got.num);
        Assert.True(got.exist && got.isNew);
        Assert.Equal(1, a.Items[id]);
        Assert.Equal(1, got.skilllv[0]); // the first skill opens with the first copy
        Assert.True(Me.fever > fever);
        Assert.Equal(a.Fever, Me.fever);
        Assert.Equal(a.FeverRemain, Me.feverRemain);
        Assert.Equal(LotteryItemSkill.NewCollection, DisplayLotteryItemSkill.type);

        // Leaving the screen puts the boxes back for the next visit.
        Click("BackButton");
        Click("LotteryButton");
        Assert.NotNull(GameObject.Find("LotteryReady"));
        Assert.Null(GameObject.Find("LotteryResult"));
    }

    [Fact]
    public void ShortOfMoneyOrPointsTheNoMoneyPanelLeadsToTheShopOrTheGame()
    {
        Enter(x => x.Money = 10);
        Click("LotteryButton");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        Assert.NotNull(GameObject.Find("NoGemText"));
        Assert.Null(GameObject.Find("NoPointText"));
        GameObject.Find("NoMoneyOKButton").GetComponent<LotteryNoMoneyOKButton>().Callback();
        EngineHost.Step(1f / 30f);
        Assert.Equal(GAME_STATE.IAP, State);
        Assert.True(Screen("Iap").activeSelf);
        Assert.Null(GameObject.Find("NoMoneyOKButton"));

        Click("CloseButton");
        Click("NextButton");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryText2") != null), "box 2 centred");
        LotteryFunc().StartLottery();
        Assert.NotNull(GameObject.Find("NoPointText"));
        GameObject.Find("NoMoneyOKButton").GetComponent<LotteryNoMoneyOKButton>().Callback();
        Assert.Equal(GAME_STATE.GAME_LOAD, State);
    }

    [Fact]
    public void ADrawTheServerRefusesShowsNoPrize()
    {
        GameServer.Account a = Enter(null);
        a.Money = 0; // spent meanwhile
        Click("LotteryButton");
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        Assert.True(TestGame.RunUntil(() => NetWaitingUI.Instance.WaitGO.activeSelf), "sent");
        TestGame.Settle();
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf); // the refusal ended the wait
        Assert.NotNull(GameObject.Find("LotteryReady"));
        Assert.Null(GameObject.Find("LotteryResult"));
        Assert.Equal(100, Me.money);
        Assert.Empty(a.Items);
    }

    // The drawn fever rolls up to its new number; a number below the shown one ends the roll on it in the next frame.
    [Fact]
    public void ARollToALowerNumberEndsOnIt()
    {
        EngineHost.Quit();
        GameObject fever = new GameObject("Fever");
        RotationNum num = Levels.Child(fever, "Num", false).AddComponent<RotationNum>();
        num.MaxLength = 8;
        num.gameObject.SetActive(true);
        num.SetNumDirectly(50);
        int finished = 0;
        num.onFinished = () => finished++;

        num.SetNumRotationEff(20);
        TestGame.Run(0.2f);
        Assert.Equal(20, SocialTests.Shown(fever.transform, "Num"));
        Assert.Equal(1, finished);
    }

    // ---- the way in ----

    static GAME_STATE State
    {
        get { return GameRunTimeEnv.Instance.GameStateNow; }
    }

    static PlayerGameData Me
    {
        get { return DataManager.Instance.GetMyGameData(); }
    }

    static TweenPosition MenuIn
    {
        get { return GameObject.Find("MainMenu").transform.GetChild(0).GetComponent<TweenPosition>(); }
    }

    static GameServer.Account Account()
    {
        return TestGame.Server.FindAccount(NetThread.Instance.UID);
    }

    // A returning player in the lobby, with these objects.
    static GameServer.Account Enter(Action<GameServer.Account> change)
    {
        GameServer.Account a = TestGame.Returning(Objects, change);
        TestGame.ToLobby();
        return a;
    }

    // Another player: each install on a desktop gets its own account.
    static GameServer.Account Other(string name)
    {
        TestGame.Login();
        GameServer.Account o = Account();
        o.Name = name;
        return o;
    }

    // The friends screen's search for a player's id, then the found player's visit button.
    static void Visit(int id)
    {
        Click("FriendsButton");
        GameObject.Find("SearchInput").GetComponent<UIInput>().label.text = id.ToString();
        GameObject.Find("SearchButton").GetComponent<SocialInviteFriendSearchButton>().SearchFriend();
        Assert.True(TestGame.RunUntil(() => GameObject.Find("SearchResult") != null), "found");
        GameObject.Find("FriendSearchDetail").GetComponent<FriendSearchDetail>().GotoHouse();
        Assert.True(TestGame.RunUntil(() => State == GAME_STATE.ROOM), "room");
    }

    // The lottery confirm's OK button, until the prize shows.
    static void Draw()
    {
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        Assert.True(TestGame.RunUntil(() => GameObject.Find("LotteryResult") != null), "prize");
    }

    static int Drawn(GameServer.Account a, int other)
    {
        foreach (int id in a.Items.Keys)
        {
            if (id != other)
                return id;
        }
        return 0;
    }

    static string Sprite(int id)
    {
        return DataManager.Instance.GetItemData(id).spriteInfo.spriteName;
    }

    static LotteryFunc LotteryFunc()
    {
        return GameObject.Find("LotteryFunc").GetComponent<LotteryFunc>();
    }

    static List<CleanRoomLitter> Litter()
    {
        List<CleanRoomLitter> all = new List<CleanRoomLitter>();
        Transform t = GameObject.Find("Litter").transform;
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).GetComponent<CleanRoomLitter>())
                all.Add(t.GetChild(i).GetComponent<CleanRoomLitter>());
        }
        return all;
    }

    // Two fingers down 100 apart, then moved to 200 apart.
    static void Pinch()
    {
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(600, 300) }, new Touch { phase = TouchPhase.Began, position = new Vector2(700, 300) });
        EngineHost.Step(1f / 30f);
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(550, 300) }, new Touch { phase = TouchPhase.Moved, position = new Vector2(750, 300) });
        EngineHost.Step(1f / 30f);
        Input.SetTouches();
    }

    // A tap, and the frame after it.
    static void Click(string name)
    {
        Assert.True(EngineHost.Click(name), name);
        EngineHost.Step(1f / 30f);
    }


    // A lobby root's screen: its child 0, which GameRunTimeEnv shows and hides.
    static GameObject Screen(string root)
    {
        return GameObject.Find(root).transform.GetChild(0).gameObject;
    }

    // ---- the objects the jobs' scripts find or are wired to, in the lobby level ----

    static void Objects(int level)
    {
        if (level != (int)LEVEL.LOTTERY)
            return;
        Prefabs();

        // The main menu: its in-tween, and the sliding button panel with its toggle.
        GameObject main = Screen("MainMenu");
        TweenPosition menuIn = main.AddComponent<TweenPosition>();
        menuIn.enabled = false;
        main.GetComponent<PlayMenuInOutAnimation>().MenuTweens = new UITweener[] { menuIn };
        GameObject menu = Levels.Child(main, "Menu");
        menu.transform.localPosition = new Vector3(0, 1500, 0);
        PlayMainMenuTween slide = Levels.Child(main, "MenuButton").AddComponent<PlayMainMenuTween>();
        slide.TweenAnim = menu.AddComponent<TweenPosition>();
        slide.TweenAnim.enabled = false;
        EventDelegate.Add(slide.TweenAnim.onFinished, slide.EnableMenuButton);
        slide.BoxCol = new BoxCollider[] {
            TestGame.Button(menu, "FriendsButton", GAME_STATE.FRIENDS), TestGame.Button(menu, "RoomButton", GAME_STATE.ROOM),
            TestGame.Button(menu, "LotteryButton", GAME_STATE.LOTTERY), TestGame.Button(menu, "OptionButton", GAME_STATE.SETTING),
            TestGame.Button(menu, "HomeButton", GAME_STATE.MainMenu) };
        TestGame.Button(menu, "RoomEventButton", GAME_STATE.ROOM).GetComponent<ChangeGameState>().TriggerType = ChangeStateTriggerType.EventCallBack;
        TestGame.Button(Screen("Option"), "CloseButton", GAME_STATE.BACK2LASTSTATE);
        TestGame.Button(Screen("Iap"), "CloseButton", GAME_STATE.BACK2LASTSTATE);

        // The friends screen's search and the found player's panel.
        GameObject friends = Screen("Friends");
        TestGame.Button(friends, "BackButton", GAME_STATE.MainMenu);
        SocialInviteFriendSearchButton search = Levels.Child(friends, "SearchButton").AddComponent<SocialInviteFriendSearchButton>();
        search.InputScript = Levels.Child(friends, "SearchInput").AddComponent<UIInput>();
        search.InputScript.label = TestGame.Label(search.InputScript.gameObject, "Label");
        search.StateLabel = Levels.Child(friends, "SearchState", false);
        FriendSearchDetail found = Levels.Child(friends, "FriendSearchDetail").AddComponent<FriendSearchDetail>();
        GameObject popup = Levels.Child(found.gameObject, "SearchResult", false);
        found.NameLable = TestGame.Label(popup, "Name");
        found.FeverLabel = TestGame.Label(popup, "Fever");
        found.PointLabel = TestGame.Label(popup, "Points");
        found.MoneyLabel = TestGame.Label(popup, "Money");
        found.StateLabel = TestGame.Label(popup, "State");
        found.InviteButton = Levels.Child(popup, "InviteButton");
        found.InviteAgainButton = Levels.Child(popup, "InviteAgainButton");

        LoginPrize();
        Room();
        Lottery();
    }

    static void Prefabs()
    {
        GameObject star = EngineHost.Prefab("new_item_room");
        star.tag = "RoomNewFlag";
        GameObject litter = EngineHost.Prefab("ClearItem");
        litter.AddComponent<BoxCollider>();
        litter.AddComponent<CleanRoomLitter>();
        GameObject prize = EngineHost.Prefab("CleanRoomPrize");
        CleanRoomPrize p = prize.AddComponent<CleanRoomPrize>();
        p.TP = prize.AddComponent<TweenPosition>();
        p.TA_Icon = Levels.Child(prize, "Icon").AddComponent<TweenAlpha>();
        p.IconSprite = p.TA_Icon.gameObject.AddComponent<UISprite>();
        p.TA_Value = Levels.Child(prize, "Value").AddComponent<TweenAlpha>();
        p.ValueLabel = p.TA_Value.gameObject.AddComponent<UILabel>();
        GameObject loli = EngineHost.Prefab("loli0");
        loli.AddComponent<UIFont>();
        GameObject bauhs = EngineHost.Prefab("BAUHS93");
        bauhs.AddComponent<UIFont>();
        new GameObject("ScenePrefabList").AddComponent<ScenePrefabList>().Prefabs =
            new GameObject[] { star, EngineHost.Prefab("new_star_room"), litter, prize, loli, bauhs };
    }

    // The daily prize's slots (one per login_reward.xml row), the login count, and the claim button, which also
    // opens the confirm panel.
    static void LoginPrize()
    {
        GameObject screen = Screen("LoginPrize");
        UpdateLoginPrize slots = screen.AddComponent<UpdateLoginPrize>();
        slots.LoginPrize = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject slot = slots.LoginPrize[i] = Levels.Child(screen, "Day" + (i + 1));
            slot.AddComponent<UISprite>();
            slot.AddComponent<TweenRotation>().enabled = false;
            TestGame.Label(slot, "State");
            Levels.Child(slot, "Icon").AddComponent<UISprite>();
        }
        TestGame.Label(screen, "LoginCount").gameObject.AddComponent<DisplayLoginCount>();
        GameObject confirm = Levels.Child(screen, "PrizeConfirm", false);
        UpdateLoginPrizeConfirm c = confirm.AddComponent<UpdateLoginPrizeConfirm>();
        c.ShowGO = confirm.transform;
        c.ShowIcon = Levels.Child(confirm, "PrizeIcon").AddComponent<UISprite>();
        c.ShowText = TestGame.Label(confirm, "PrizeText");
        GameObject get = Levels.Child(screen, "GetPrizeButton");
        get.AddComponent<GetLoginPrize>();
        get.AddComponent<ChangeUI>().nextGO = confirm;
    }

    // Room00's menu (back, leave, lottery, owner name, profile), the profile panel, one room object per item.xml
    // row, the litter area, and the item detail panel with its icon.
    static void Room()
    {
        GameObject room = GameObject.Find("Room00");
        RoomScale scale = room.GetComponent<RoomScale>();
        GameObject roomMenu = room.transform.GetChild(0).gameObject;
        TestGame.Button(roomMenu, "RoomBackButton", GAME_STATE.MainMenu);
        TestGame.Button(roomMenu, "ExitHouseButton", GAME_STATE.FRIENDS).gameObject.AddComponent<ExitHouse>();
        roomMenu.AddComponent<DisplayRoomLotteryButton>().LotteryButton = Levels.Child(roomMenu, "RoomLotteryButton");
        TestGame.Label(roomMenu, "OwnerName").gameObject.AddComponent<DisplayRoomOwnerName>();
        ShowRoomPlayerDetail show = Levels.Child(roomMenu, "PlayerButton").AddComponent<ShowRoomPlayerDetail>();
        show.RoomCamera = scale.mCam.gameObject;
        show.PlayerDetail = Levels.Child(room, "PlayerDetail", false);
        RoomPlayerDetail detail = show.PlayerDetail.AddComponent<RoomPlayerDetail>();
        detail.NameLable = TestGame.Label(show.PlayerDetail, "DetailName");
        detail.FeverLabel = TestGame.Label(show.PlayerDetail, "DetailFever");
        detail.PointLabel = TestGame.Label(show.PlayerDetail, "DetailPoints");
        detail.MoneyLabel = TestGame.Label(show.PlayerDetail, "DetailMoney");
        detail.StateLabel = TestGame.Label(show.PlayerDetail, "DetailState");
        detail.AddFriendButton = Levels.Child(show.PlayerDetail, "AddFriendButton");
        ChangeUI close = Levels.Child(show.PlayerDetail, "CloseDetailButton").AddComponent<ChangeUI>();
        close.prevGO = show.PlayerDetail;
        close.nextGO = show.RoomCamera;

        GameObject content = scale.ScaleGOs[0].transform.GetChild(0).gameObject;
        RoomItemList list = Levels.Child(content, "Items").AddComponent<RoomItemList>();
        SAItem[] items = DataManager.Instance.GetMyGameData().itemsState;
        list.ItemList = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string name = Sprite(items[i].id);
            GameObject item = list.ItemList[i] = Levels.Child(list.gameObject, name);
            item.AddComponent<Animation>();
            item.AddComponent<RoomItem>();
            Levels.Child(item, "Display");
            Levels.Child(Levels.Child(item, "Enable"), name + "_Button").AddComponent<RoomItemInfo>();
            Levels.Child(item, "Disable");
            Levels.Child(Levels.Child(item, "Show"), name + "_Show");
        }
        GameObject litter = Levels.Child(content, "Litter");
        litter.AddComponent<BoxCollider>().size = new Vector3(400, 300, 1);
        litter.AddComponent<UpdateCleanRoomItem>();

        GameObject info = new GameObject("ItemInfo");
        info.SetActive(false);
        GameObject icon = Levels.Child(info, "ItemIcon");
        UpdateRoomItemDetail d = info.AddComponent<UpdateRoomItemDetail>();
        d.ItemIconTS = icon.AddComponent<TweenScale>();
        d.ItemIconTS.enabled = false;
        d.ItemName = TestGame.Label(info, "ItemName");
        d.ItemDesc = TestGame.Label(info, "ItemDesc");
        d.ItemFever = TestGame.Label(info, "ItemFever");
        d.ItemAmount = TestGame.Label(info, "ItemAmount");
        d.ItemRare = Levels.Child(info, "ItemRare").transform;
        TestGame.Label(d.ItemRare.gameObject, "Label");
        Levels.Child(d.ItemRare.gameObject, "Sign").AddComponent<UISprite>();
        d.ItemRareDesc = Levels.Child(info, "ItemRareDesc");
        d.ItemSkillGO = new GameObject[3];
        d.ItemSkillLabel = new UILabel[3];
        d.ItemSkillName = new UILabel[3];
        d.ItemSkillStar = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject skill = d.ItemSkillGO[i] = Levels.Child(info, "Skill" + i);
            d.ItemSkillLabel[i] = TestGame.Label(skill, "Label");
            d.ItemSkillName[i] = TestGame.Label(skill, "Name");
            d.ItemSkillStar[i] = Levels.Child(skill, "Star").AddComponent<UISprite>();
        }
        Levels.Child(info, "ItemDetailClose").AddComponent<ItemDetailClose>().ItemDetailRoot = info;
        new GameObject("SceneGOList").AddComponent<SceneGOList>().SceneGOs = new GameObject[] { icon, info };
    }

    // The lottery screen: the box carousel (boxes 1-3 in a centred grid, a next button), the confirm button and
    // panel, the draw (LotteryFunc) with its result panel, and the no-money panel. Leaving the screen puts the
    // ready panel back (ChangeUI).
    static void Lottery()
    {
        GameObject screen = Screen("Lottery");
        TestGame.Button(screen, "BackButton", GAME_STATE.MainMenu);
        TestGame.Button(screen, "IapButton", GAME_STATE.IAP);
        LotteryFunc func = Levels.Child(screen, "LotteryFunc").AddComponent<LotteryFunc>();
        GameObject ready = func.LotteryReadyGO = Levels.Child(screen, "LotteryReady");
        GameObject result = func.LotteryResultGO = Levels.Child(screen, "LotteryResult", false);
        func.LotteryItem = Levels.Child(result, "LotteryItem");
        LotteryResultBox opened = result.AddComponent<LotteryResultBox>();
        opened.ID1Box = Levels.Child(result, "ID1Box");
        opened.ID2Box = Levels.Child(result, "ID2Box");
        ChangeUI reset = screen.GetComponent<ChangeUI>();
        reset.prevGO = result;
        reset.nextGO = ready;

        GameObject panel = Levels.Child(ready, "BoxPanel");
        panel.AddComponent<UIPanel>();
        GameObject grid = Levels.Child(panel, "BoxGrid");
        grid.AddComponent<UIGrid>();
        CreateBox boxes = grid.AddComponent<CreateBox>();
        UICenterOnChild centre = grid.AddComponent<UICenterOnChild>();
        centre.DragPanel = panel.AddComponent<UIDraggablePanel>();
        SetSelectedBoxIndex select = grid.AddComponent<SetSelectedBoxIndex>();
        select.LotteryText1 = Levels.Child(ready, "LotteryText1");
        select.LotteryText2 = Levels.Child(ready, "LotteryText2");
        boxes.Box1 = Levels.Child(grid, "Box1");
        boxes.Box2 = Levels.Child(grid, "Box2");
        boxes.Box3 = Levels.Child(grid, "Box3");
        foreach (GameObject box in new GameObject[] { boxes.Box1, boxes.Box2, boxes.Box3 })
            Levels.Child(box, "Capsule");
        ButtonMoveDragPanel next = Levels.Child(ready, "NextButton").AddComponent<ButtonMoveDragPanel>();
        next.DragCenterScript = centre;
        next.MoveToNext = true;

        LotteryConfirm confirm = Levels.Child(ready, "ConfirmButton").AddComponent<LotteryConfirm>();
        confirm.NeedClick = true;
        confirm.LotteryConfirmGO = Levels.Child(ready, "LotteryConfirm", false);
        UpdateLotteryConfirm texts = confirm.LotteryConfirmGO.AddComponent<UpdateLotteryConfirm>();
        texts.GemConfirm = Levels.Child(confirm.LotteryConfirmGO, "GemText");
        texts.PointConfirm = Levels.Child(confirm.LotteryConfirmGO, "PointText");

        UpdateLotteryNoMoney noMoney = Levels.Child(screen, "NoMoney").AddComponent<UpdateLotteryNoMoney>();
        GameObject noMoneyPanel = Levels.Child(noMoney.gameObject, "NoMoneyPanel", false);
        noMoney.GemConfirm = Levels.Child(noMoneyPanel, "NoGemText");
        noMoney.PointConfirm = Levels.Child(noMoneyPanel, "NoPointText");
        Levels.Child(noMoneyPanel, "NoMoneyOKButton").AddComponent<LotteryNoMoneyOKButton>().Root = noMoneyPanel;
    }


}
