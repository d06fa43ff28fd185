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

    [Fact]
    public void SplashClickShowsAReturningPlayerTheDailyPrize()
    {
        Enter(a => a.PrizeTaken = false);
        Assert.Equal(GAME_STATE.LOGIN_PRIZE, State);
        Assert.True(Screen("LoginPrize").activeSelf);
        Assert.False(MenuIn.enabled);
    }

    [Fact]
    public void SplashClickShowsTheMainMenuWithoutAPrizeAndANewPlayerTheTutorial()
    {
        Enter(null);
        Assert.Equal(GAME_STATE.MainMenu, State);
        Assert.False(Screen("LoginPrize").activeSelf);
        Assert.True(MenuIn.enabled && MenuIn.direction == AnimationOrTween.Direction.Forward);

        TestGame.EnterLobby(Objects);
        Assert.Equal(GAME_STATE.Tutorial, State);
        Assert.Equal(TutorialStep.MM2Room, GameRunTimeEnv.tutorialStep);
        Assert.NotNull(Find("Tutorial_step_2"));
        Assert.False(Screen("LoginPrize").activeSelf);
        TestGame.Settle();
        Assert.Equal(2, Account().TutorialStep);
    }

    // ---- J5: the daily prize ----

    [Fact]
    public void ClaimingTheDailyPrizeAddsTheDaysRewardAndGoesToTheMenu()
    {
        GameServer.Account a = Enter(x => x.PrizeTaken = false); // day 1 of login_reward.xml: 2000 fever
        GameObject day1 = Find("Day1");
        Assert.Equal("b_010_2", day1.GetComponent<UISprite>().spriteName);
        Assert.True(day1.GetComponent<TweenRotation>().enabled);
        Assert.Equal("2000", day1.transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.Equal("i_009_1", day1.transform.GetChild(1).GetComponent<UISprite>().spriteName);
        Assert.Equal("b_010_1", Find("Day2").GetComponent<UISprite>().spriteName);
        Assert.Equal("1", Find("LoginCount").GetComponent<UILabel>().text);
        int fever = Me.fever;

        Click("GetPrizeButton");
        Assert.Equal("恭喜您，获得了2000Fever点", Find("PrizeText").GetComponent<UILabel>().text);
        Assert.True(TestGame.RunUntil(() => a.PrizeTaken), "10013");
        Find("PrizeConfirm").GetComponent<UpdateLoginPrizeConfirm>().GoNext();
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
        Find("PrizeConfirm").GetComponent<UpdateLoginPrizeConfirm>().GoNext();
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

        GameObject menu = Find("Menu");
        BoxCollider button = Find("FriendsButton").GetComponent<BoxCollider>();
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
        Find("RoomEventButton").GetComponent<ChangeGameState>().EventCallBack();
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
        Assert.True(TestGame.RunUntil(() => Find("new_item_room(Clone)") != null), "star");
        Assert.Equal(GAME_STATE.ROOM, State);
        Assert.Same(Find(drawn + "_Button").transform.parent.gameObject, Find("new_item_room(Clone)").transform.parent.gameObject);
        Assert.NotNull(Find("Room00_Bear_Button"));
        Assert.Single(GameObject.FindGameObjectsWithTag("RoomNewFlag"));
        Assert.Null(Find("Room00_Plant_Button"));
        Assert.True(Find("Room00_Plant").transform.GetChild(2).gameObject.activeSelf); // its Disable look
        Assert.Equal("Tester", Find("OwnerName").GetComponent<UILabel>().text);
        Assert.NotNull(Find("RoomLotteryButton"));

        // Two fingers spread from 100 to 200 apart: the room zooms to twice its size.
        RoomScale scale = Find("Room00").GetComponent<RoomScale>();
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
        Assert.NotNull(Find("ItemInfo"));
        Assert.Equal("Display(Clone)", Find("ItemIcon").transform.GetChild(0).name);
        Assert.Equal("挂钟", Text("ItemName"));
        Assert.Equal("在墙上安静地走着。", Text("ItemDesc"));
        Assert.Equal("660", Text("ItemFever")); // 20 * ((2 * 10 + 2) + (1 * 10 + 1))
        Assert.Equal("获得数: 2/2", Text("ItemAmount"));
        Assert.Equal("稀有", Find("ItemRare").transform.GetChild(0).GetComponent<UILabel>().text);
        Assert.NotNull(Find("Skill0"));
        Assert.Null(Find("Skill1"));
        Assert.Equal("Middle", Find("Skill2").transform.GetChild(2).GetComponent<UISprite>().spriteName);

        Click("ItemDetailClose");
        Assert.Null(Find("ItemInfo"));
        Assert.False(GameRunTimeEnv.Instance.RoomItemClickLock);
        Assert.False(GameRunTimeEnv.Instance.ShowItemDetail);
    }

    [Fact]
    public void ADragOrAnOpenDetailKeepsItemsAndZoomStill()
    {
        Enter(x => { x.Items[13] = 1; x.Items[14] = 1; });
        Click("RoomButton");
        RoomScale scale = Find("Room00").GetComponent<RoomScale>();
        Assert.True(TestGame.RunUntil(() => !scale.GetComponent<TweenRoomScale>().enabled), "room in");

        // The tap that ends a drag opens nothing.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(30, 0) });
        EngineHost.Step(1f / 30f);
        Input.SetTouches();
        Click("Room00_Clock_Button");
        Assert.Null(Find("ItemInfo"));

        EngineHost.Step(1f / 30f);
        Click("Room00_Clock_Button");
        Click("Room00_Plant_Button");
        Assert.Equal("挂钟", Text("ItemName"));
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
        Assert.Equal(gain.ToString(), Find("CleanRoomPrize(Clone)").GetComponent<CleanRoomPrize>().ValueLabel.text);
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
        Assert.NotNull(Find("CleanRoomPrize(Clone)"));
    }

    [Fact]
    public void ARefusedCleaningPutsTheLitterBack()
    {
        GameServer.Account a = Enter(x => x.Litter = 5);
        EngineHost.Step(300f);
        Click("RoomButton");
        a.Key++; // another login took the account
        Click("ClearItem(Clone)");
        Assert.True(TestGame.RunUntil(() => Find("ReStartGameUI").transform.GetChild(0).gameObject.activeSelf), "restart prompt");
        TestGame.Settle();
        Assert.Equal(5, Litter().Count);
        Assert.Equal(5, UpdateCleanRoomItem.MyRoomLitter);
        Assert.Equal(5, a.Litter);
    }

    // ---- J10, J11: the room owner's profile, leaving a friend's room ----

    [Fact]
    public void TheRoomOwnersProfileOffersAStrangerAsFriend()
    {
        GameServer.Account b = Other("Owner");
        b.Fever = 345;
        b.Points = 7;
        Enter(null);
        Visit(b.Id);
        Click("PlayerButton");
        Assert.NotNull(Find("PlayerDetail"));
        Assert.Null(Find("RoomCamera"));
        Assert.Equal(new[] { "Owner", "345", "7", "100" }, new[] { Text("DetailName"), Text("DetailFever"), Text("DetailPoints"), Text("DetailMoney") });
        Assert.NotNull(Find("AddFriendButton"));
    }

    [Fact]
    public void OwnOrAFriendsRoomOffersNoAddFriend()
    {
        GameServer.Account b = Other("Friend");
        GameServer.Account a = Enter(x => { x.Name = "Me"; x.Friends.Add(b.Id); });
        b.Friends.Add(a.Id);
        Visit(b.Id);
        Click("PlayerButton");
        Assert.Equal("Friend", Text("DetailName"));
        Assert.Null(Find("AddFriendButton"));

        Click("CloseDetailButton");
        Assert.NotNull(Find("RoomCamera"));
        Click("RoomBackButton");
        Click("RoomButton");
        Click("PlayerButton");
        Assert.Equal("Me", Text("DetailName"));
        Assert.Null(Find("AddFriendButton"));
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
        Assert.Null(Find("RoomLotteryButton"));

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
        Assert.True(TestGame.RunUntil(() => Find("LotteryText1") != null), "box 1 centred");
        Assert.Equal(1, DataManager.Instance.SelectedBoxIndex);
        Click("ConfirmButton");
        Assert.NotNull(Find("GemText"));
        Assert.Null(Find("PointText"));
        int fever = Me.fever;
        Dictionary<int, int> counts = new Dictionary<int, int>();
        foreach (SAItem s in Me.itemsState)
            counts[s.id] = s.num;

        Draw();
        int id = Drawn(a, 0);
        Assert.Null(Find("LotteryReady"));
        Assert.NotNull(Find("ID1Box"));
        Assert.Null(Find("ID2Box"));
        Assert.Equal(Sprite(id) + "_Show", Find("LotteryItem").transform.GetChild(0).GetChild(0).name);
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
        Assert.NotNull(Find("LotteryReady"));
        Assert.Null(Find("LotteryResult"));
    }

    [Fact]
    public void ShortOfMoneyOrPointsTheNoMoneyPanelLeadsToTheShopOrTheGame()
    {
        GameServer.Account a = Enter(x => x.Money = 10);
        Click("LotteryButton");
        Assert.True(TestGame.RunUntil(() => Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        Assert.NotNull(Find("NoGemText"));
        Assert.Null(Find("NoPointText"));
        Find("NoMoneyOKButton").GetComponent<LotteryNoMoneyOKButton>().Callback();
        EngineHost.Step(1f / 30f);
        Assert.Equal(GAME_STATE.IAP, State);
        Assert.True(Screen("Iap").activeSelf);
        Assert.Null(Find("NoMoneyOKButton"));

        Click("CloseButton");
        Click("NextButton");
        Assert.True(TestGame.RunUntil(() => Find("LotteryText2") != null), "box 2 centred");
        LotteryFunc().StartLottery();
        Assert.NotNull(Find("NoPointText"));
        Find("NoMoneyOKButton").GetComponent<LotteryNoMoneyOKButton>().Callback();
        Assert.Equal(GAME_STATE.GAME_LOAD, State);
        Assert.Equal(10, a.Money);
        Assert.Empty(a.Items);
    }

    [Fact]
    public void ADrawTheServerRefusesShowsNoPrize()
    {
        GameServer.Account a = Enter(null);
        a.Money = 0; // spent meanwhile
        Click("LotteryButton");
        Assert.True(TestGame.RunUntil(() => Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        TestGame.Settle();
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf); // the refusal ended the wait
        Assert.NotNull(Find("LotteryReady"));
        Assert.Null(Find("LotteryResult"));
        Assert.Equal(100, Me.money);
        Assert.Empty(a.Items);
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
        Find("SearchInput").GetComponent<UIInput>().label.text = id.ToString();
        Find("SearchButton").GetComponent<SocialInviteFriendSearchButton>().SearchFriend();
        Assert.True(TestGame.RunUntil(() => Find("SearchResult") != null), "found");
        Find("FriendSearchDetail").GetComponent<FriendSearchDetail>().GotoHouse();
        Assert.True(TestGame.RunUntil(() => State == GAME_STATE.ROOM), "room");
    }

    // The lottery confirm's OK button, until the prize shows.
    static void Draw()
    {
        Assert.True(TestGame.RunUntil(() => Find("LotteryText1") != null), "box 1 centred");
        LotteryFunc().StartLottery();
        Assert.True(TestGame.RunUntil(() => Find("LotteryResult") != null), "prize");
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
        return Find("LotteryFunc").GetComponent<LotteryFunc>();
    }

    static List<CleanRoomLitter> Litter()
    {
        List<CleanRoomLitter> all = new List<CleanRoomLitter>();
        Transform t = Find("Litter").transform;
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

    static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    static string Text(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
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
        GameObject menu = Child(main, "Menu");
        menu.transform.localPosition = new Vector3(0, 1500, 0);
        PlayMainMenuTween slide = Child(main, "MenuButton").AddComponent<PlayMainMenuTween>();
        slide.TweenAnim = menu.AddComponent<TweenPosition>();
        slide.TweenAnim.enabled = false;
        EventDelegate.Add(slide.TweenAnim.onFinished, slide.EnableMenuButton);
        slide.BoxCol = new BoxCollider[] {
            Button(menu, "FriendsButton", GAME_STATE.FRIENDS), Button(menu, "RoomButton", GAME_STATE.ROOM),
            Button(menu, "LotteryButton", GAME_STATE.LOTTERY), Button(menu, "OptionButton", GAME_STATE.SETTING),
            Button(menu, "HomeButton", GAME_STATE.MainMenu) };
        Button(menu, "RoomEventButton", GAME_STATE.ROOM).GetComponent<ChangeGameState>().TriggerType = ChangeStateTriggerType.EventCallBack;
        Button(Screen("Option"), "CloseButton", GAME_STATE.BACK2LASTSTATE);
        Button(Screen("Iap"), "CloseButton", GAME_STATE.BACK2LASTSTATE);

        // The friends screen's search and the found player's panel.
        GameObject friends = Screen("Friends");
        Button(friends, "BackButton", GAME_STATE.MainMenu);
        SocialInviteFriendSearchButton search = Child(friends, "SearchButton").AddComponent<SocialInviteFriendSearchButton>();
        search.InputScript = Child(friends, "SearchInput").AddComponent<UIInput>();
        search.InputScript.label = Label(search.InputScript.gameObject, "Label");
        search.StateLabel = Child(friends, "SearchState", false);
        FriendSearchDetail found = Child(friends, "FriendSearchDetail").AddComponent<FriendSearchDetail>();
        GameObject popup = Child(found.gameObject, "SearchResult", false);
        found.NameLable = Label(popup, "Name");
        found.FeverLabel = Label(popup, "Fever");
        found.PointLabel = Label(popup, "Points");
        found.MoneyLabel = Label(popup, "Money");
        found.StateLabel = Label(popup, "State");
        found.InviteButton = Child(popup, "InviteButton");
        found.InviteAgainButton = Child(popup, "InviteAgainButton");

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
        p.TA_Icon = Child(prize, "Icon").AddComponent<TweenAlpha>();
        p.IconSprite = p.TA_Icon.gameObject.AddComponent<UISprite>();
        p.TA_Value = Child(prize, "Value").AddComponent<TweenAlpha>();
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
            GameObject slot = slots.LoginPrize[i] = Child(screen, "Day" + (i + 1));
            slot.AddComponent<UISprite>();
            slot.AddComponent<TweenRotation>().enabled = false;
            Label(slot, "State");
            Child(slot, "Icon").AddComponent<UISprite>();
        }
        Label(screen, "LoginCount").gameObject.AddComponent<DisplayLoginCount>();
        GameObject confirm = Child(screen, "PrizeConfirm", false);
        UpdateLoginPrizeConfirm c = confirm.AddComponent<UpdateLoginPrizeConfirm>();
        c.ShowGO = confirm.transform;
        c.ShowIcon = Child(confirm, "PrizeIcon").AddComponent<UISprite>();
        c.ShowText = Label(confirm, "PrizeText");
        GameObject get = Child(screen, "GetPrizeButton");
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
        Button(roomMenu, "RoomBackButton", GAME_STATE.MainMenu);
        Button(roomMenu, "ExitHouseButton", GAME_STATE.FRIENDS).gameObject.AddComponent<ExitHouse>();
        roomMenu.AddComponent<DisplayRoomLotteryButton>().LotteryButton = Child(roomMenu, "RoomLotteryButton");
        Label(roomMenu, "OwnerName").gameObject.AddComponent<DisplayRoomOwnerName>();
        ShowRoomPlayerDetail show = Child(roomMenu, "PlayerButton").AddComponent<ShowRoomPlayerDetail>();
        show.RoomCamera = scale.mCam.gameObject;
        show.PlayerDetail = Child(room, "PlayerDetail", false);
        RoomPlayerDetail detail = show.PlayerDetail.AddComponent<RoomPlayerDetail>();
        detail.NameLable = Label(show.PlayerDetail, "DetailName");
        detail.FeverLabel = Label(show.PlayerDetail, "DetailFever");
        detail.PointLabel = Label(show.PlayerDetail, "DetailPoints");
        detail.MoneyLabel = Label(show.PlayerDetail, "DetailMoney");
        detail.StateLabel = Label(show.PlayerDetail, "DetailState");
        detail.AddFriendButton = Child(show.PlayerDetail, "AddFriendButton");
        ChangeUI close = Child(show.PlayerDetail, "CloseDetailButton").AddComponent<ChangeUI>();
        close.prevGO = show.PlayerDetail;
        close.nextGO = show.RoomCamera;

        GameObject content = scale.ScaleGOs[0].transform.GetChild(0).gameObject;
        RoomItemList list = Child(content, "Items").AddComponent<RoomItemList>();
        SAItem[] items = DataManager.Instance.GetMyGameData().itemsState;
        list.ItemList = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            string name = Sprite(items[i].id);
            GameObject item = list.ItemList[i] = Child(list.gameObject, name);
            item.AddComponent<Animation>();
            item.AddComponent<RoomItem>();
            Child(item, "Display");
            Child(Child(item, "Enable"), name + "_Button").AddComponent<RoomItemInfo>();
            Child(item, "Disable");
            Child(Child(item, "Show"), name + "_Show");
        }
        GameObject litter = Child(content, "Litter");
        litter.AddComponent<BoxCollider>().size = new Vector3(400, 300, 1);
        litter.AddComponent<UpdateCleanRoomItem>();

        GameObject info = new GameObject("ItemInfo");
        info.SetActive(false);
        GameObject icon = Child(info, "ItemIcon");
        UpdateRoomItemDetail d = info.AddComponent<UpdateRoomItemDetail>();
        d.ItemIconTS = icon.AddComponent<TweenScale>();
        d.ItemIconTS.enabled = false;
        d.ItemName = Label(info, "ItemName");
        d.ItemDesc = Label(info, "ItemDesc");
        d.ItemFever = Label(info, "ItemFever");
        d.ItemAmount = Label(info, "ItemAmount");
        d.ItemRare = Child(info, "ItemRare").transform;
        Label(d.ItemRare.gameObject, "Label");
        Child(d.ItemRare.gameObject, "Sign").AddComponent<UISprite>();
        d.ItemRareDesc = Child(info, "ItemRareDesc");
        d.ItemSkillGO = new GameObject[3];
        d.ItemSkillLabel = new UILabel[3];
        d.ItemSkillName = new UILabel[3];
        d.ItemSkillStar = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject skill = d.ItemSkillGO[i] = Child(info, "Skill" + i);
            d.ItemSkillLabel[i] = Label(skill, "Label");
            d.ItemSkillName[i] = Label(skill, "Name");
            d.ItemSkillStar[i] = Child(skill, "Star").AddComponent<UISprite>();
        }
        Child(info, "ItemDetailClose").AddComponent<ItemDetailClose>().ItemDetailRoot = info;
        new GameObject("SceneGOList").AddComponent<SceneGOList>().SceneGOs = new GameObject[] { icon, info };
    }

    // The lottery screen: the box carousel (boxes 1-3 in a centred grid, a next button), the confirm button and
    // panel, the draw (LotteryFunc) with its result panel, and the no-money panel. Leaving the screen puts the
    // ready panel back (ChangeUI).
    static void Lottery()
    {
        GameObject screen = Screen("Lottery");
        Button(screen, "BackButton", GAME_STATE.MainMenu);
        Button(screen, "IapButton", GAME_STATE.IAP);
        LotteryFunc func = Child(screen, "LotteryFunc").AddComponent<LotteryFunc>();
        GameObject ready = func.LotteryReadyGO = Child(screen, "LotteryReady");
        GameObject result = func.LotteryResultGO = Child(screen, "LotteryResult", false);
        func.LotteryItem = Child(result, "LotteryItem");
        LotteryResultBox opened = result.AddComponent<LotteryResultBox>();
        opened.ID1Box = Child(result, "ID1Box");
        opened.ID2Box = Child(result, "ID2Box");
        ChangeUI reset = screen.GetComponent<ChangeUI>();
        reset.prevGO = result;
        reset.nextGO = ready;

        GameObject panel = Child(ready, "BoxPanel");
        panel.AddComponent<UIPanel>();
        GameObject grid = Child(panel, "BoxGrid");
        grid.AddComponent<UIGrid>();
        CreateBox boxes = grid.AddComponent<CreateBox>();
        UICenterOnChild centre = grid.AddComponent<UICenterOnChild>();
        centre.DragPanel = panel.AddComponent<UIDraggablePanel>();
        SetSelectedBoxIndex select = grid.AddComponent<SetSelectedBoxIndex>();
        select.LotteryText1 = Child(ready, "LotteryText1");
        select.LotteryText2 = Child(ready, "LotteryText2");
        boxes.Box1 = Child(grid, "Box1");
        boxes.Box2 = Child(grid, "Box2");
        boxes.Box3 = Child(grid, "Box3");
        foreach (GameObject box in new GameObject[] { boxes.Box1, boxes.Box2, boxes.Box3 })
            Child(box, "Capsule");
        ButtonMoveDragPanel next = Child(ready, "NextButton").AddComponent<ButtonMoveDragPanel>();
        next.DragCenterScript = centre;
        next.MoveToNext = true;

        LotteryConfirm confirm = Child(ready, "ConfirmButton").AddComponent<LotteryConfirm>();
        confirm.NeedClick = true;
        confirm.LotteryConfirmGO = Child(ready, "LotteryConfirm", false);
        UpdateLotteryConfirm texts = confirm.LotteryConfirmGO.AddComponent<UpdateLotteryConfirm>();
        texts.GemConfirm = Child(confirm.LotteryConfirmGO, "GemText");
        texts.PointConfirm = Child(confirm.LotteryConfirmGO, "PointText");

        UpdateLotteryNoMoney noMoney = Child(screen, "NoMoney").AddComponent<UpdateLotteryNoMoney>();
        GameObject noMoneyPanel = Child(noMoney.gameObject, "NoMoneyPanel", false);
        noMoney.GemConfirm = Child(noMoneyPanel, "NoGemText");
        noMoney.PointConfirm = Child(noMoneyPanel, "NoPointText");
        Child(noMoneyPanel, "NoMoneyOKButton").AddComponent<LotteryNoMoneyOKButton>().Root = noMoneyPanel;
    }

    static BoxCollider Button(GameObject parent, string name, GAME_STATE next)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<ChangeGameState>().NextState = next;
        return go.AddComponent<BoxCollider>();
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<UILabel>();
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        return Levels.Child(parent, name, active);
    }
}
