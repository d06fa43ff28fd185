// Jobs J23 to J31: rankings, searching, adding, answering and deleting friends, room visits, friend news, and the
// messages with their prizes, from the FRIENDS and MESSAGE screens of the lobby.
using System;
using System.Buffers.Binary;
using UnityEngine;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class SocialTests
{
    // J23: the world tab lists the best scores and fevers, the friend tab the player and its friends.
    [Fact]
    public void RankingsListTheWorldAndTheFriends()
    {
        GameServer.Account top = null, pal = null;
        Lobby(a => { top = Player("Top23"); top.MaxScore = 9999999; pal = Friend(a, "Pal23"); pal.MaxScore = 50; pal.Fever = 9999999; });
        Open("FriendsButton", S.World);
        Assert.True(TestGame.RunUntil(() => Row(S.World.GridTrans0, "Top23") != null), "world rows");
        Component row = Row(S.World.GridTrans0, "Top23");
        Assert.Equal("Gold", Part(row, "RankIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal(1, Shown(row, "Ranking"));
        Assert.Equal(9999999, Shown(row, "RotateNum"));
        Assert.Equal(9999999, Shown(Row(S.World.GridTrans1, "Pal23"), "RotateNum"));

        Tab(S.Friend);
        Assert.True(TestGame.RunUntil(() => S.Friend.GridTrans1.childCount == 2), "friend rows");
        Assert.Equal(new[] { "Pal23", "Me" }, Names(S.Friend.GridTrans0));
        Assert.Equal(new[] { "Pal23", "Me" }, Names(S.Friend.GridTrans1));
        SocialLeaderFriendButtonEvent mine = (SocialLeaderFriendButtonEvent)Row(S.Friend.GridTrans0, "Me");
        Assert.Equal("Silver", Part(mine, "RankIcon").GetComponent<UISprite>().spriteName);
        Assert.Equal(50, Shown(Row(S.Friend.GridTrans0, "Pal23"), "RotateNum"));
        Assert.False(mine.HomeButton.activeSelf || mine.DeleteButton.activeSelf);

        // Once the lists are due again, the world tab shows the new best score in place of the old one.
        top.MaxScore = 8888888;
        UpdateFriendScrollList.UpdateRefreshListTime(UpdateFriendScrollList.RefreshListTimeMax + 1f);
        UpdateFriendScrollList.UpdateRefreshListTime(0f);
        Tab(S.World);
        Assert.True(TestGame.RunUntil(() => Shown(Row(S.World.GridTrans0, "Top23"), "RotateNum") == 8888888), "new score");
        Assert.Single(Array.FindAll(Names(S.World.GridTrans0), n => n == "Top23"));
    }

    // J24
    [Fact]
    public void SearchShowsThePlayerWithTheId()
    {
        GameServer.Account sam = null;
        Lobby(a => { sam = Player("Sam"); sam.Points = 321; sam.Fever = 45; });
        Search(sam.Id.ToString());
        Assert.True(TestGame.RunUntil(() => S.Found.activeSelf), "found");
        Assert.Equal("Sam", S.FoundName.text);
        Assert.Equal("321", S.FoundPoints.text);
        Assert.Equal("45", S.FoundFever.text);
        Assert.True(S.Invite.activeSelf);
    }

    [Fact]
    public void SearchForNoOneOrForOneselfShowsNoOtherPlayer()
    {
        GameServer.Account me = Lobby();
        Search("abc");
        TestGame.Settle();
        Assert.False(S.Found.activeSelf || S.NotFound.activeSelf);

        Search("99999999");
        Assert.True(TestGame.RunUntil(() => S.NotFound.activeSelf), "not found");
        Assert.False(S.Found.activeSelf);

        // One's own id is shown from the local data, with no invite.
        Search(me.Id.ToString());
        Assert.True(S.Found.activeSelf);
        Assert.Equal("Me", S.FoundName.text);
        Assert.Equal("这是你自己哟，亲!", S.FoundState.text);
        Assert.False(S.Invite.activeSelf);
    }

    // J25
    [Fact]
    public void AddFriendFromTheSearchSendsARequest()
    {
        GameServer.Account ann = null;
        GameServer.Account me = Lobby(a => ann = Player("Ann"));
        Search(ann.Id.ToString());
        Assert.True(TestGame.RunUntil(() => S.Found.activeSelf), "found");
        S.SearchDetail.AddFriend();
        Assert.True(TestGame.RunUntil(() => S.FoundState.text != string.Empty), "answer");
        Assert.Equal("发送好友申请成功!", S.FoundState.text);
        Assert.False(S.Invite.activeSelf);
        Assert.Equal(new[] { me.Id }, ann.Applicants);
    }

    // J25 from a stranger's room (reached with the search's GotoHouse): the owner's profile offers the request once.
    [Fact]
    public void AddFriendFromARoomOwnersProfileIsSentOnce()
    {
        GameServer.Account ann = null;
        GameServer.Account me = Lobby(a => ann = Player("Ann"));
        Search(ann.Id.ToString());
        Assert.True(TestGame.RunUntil(() => S.Found.activeSelf), "found");
        S.SearchDetail.GotoHouse();
        Assert.True(TestGame.RunUntil(() => GameRunTimeEnv.Instance.GameStateNow == GAME_STATE.ROOM), "room");
        Assert.True(EngineHost.Click("ShowPlayerDetail"));
        Assert.Equal("Ann", S.Profile.NameLable.text);
        Assert.True(S.Profile.AddFriendButton.activeSelf);

        S.Profile.AddFriend();
        Assert.True(TestGame.RunUntil(() => S.Profile.StateLabel.text != string.Empty), "answer");
        Assert.Equal("发送好友申请成功!", S.Profile.StateLabel.text);
        S.Profile.AddFriend();
        Assert.True(TestGame.RunUntil(() => S.Profile.StateLabel.text == "您已经申请为好友了！"), "refused");
        Assert.Equal(new[] { me.Id }, ann.Applicants);
    }

    // J26: the applications pushed at login are rows of the invite tab; one is agreed to, the other refused.
    [Fact]
    public void ApplicationsAreAgreedToOrRefused()
    {
        GameServer.Account kim = null, lee = null;
        GameServer.Account me = Lobby(a => { kim = Player("Kim"); lee = Player("Lee"); a.Applicants.Add(kim.Id); a.Applicants.Add(lee.Id); });
        Assert.True(GameRunTimeEnv.Instance.FriendHasApplication);
        Open("FriendsButton", S.InviteTab);
        Assert.Equal(new[] { "Kim", "Lee" }, Names(S.InviteTab.GridTrans0));

        ((SocialInviteFriendButtonEvent)Row(S.InviteTab.GridTrans0, "Kim")).ShowFriendDetial();
        Assert.Equal("Kim", S.ApplicationName.text);
        S.Application.AgreeFriend();
        Assert.True(TestGame.RunUntil(() => S.ApplicationState.text == "添加成功！"), "agreed");
        Assert.False(S.Application.AgreeBtn.activeSelf);
        TestGame.Settle();
        Assert.Equal(new[] { "Lee" }, Names(S.InviteTab.GridTrans0));
        Assert.Contains(kim.Id, me.Friends);
        Assert.Contains(me.Id, kim.Friends);

        ((SocialInviteFriendButtonEvent)Row(S.InviteTab.GridTrans0, "Lee")).ShowFriendDetial();
        S.Application.RejectFriend();
        Assert.True(TestGame.RunUntil(() => !S.ApplicationPanel.activeSelf), "refused");
        TestGame.Settle();
        Assert.Empty(Names(S.InviteTab.GridTrans0));
        Assert.Empty(me.Applicants);
        Assert.DoesNotContain(lee.Id, me.Friends);
        S.InviteTab.gameObject.SetActive(false);
        Assert.False(GameRunTimeEnv.Instance.FriendHasApplication);
    }

    [Fact]
    public void AgreeingWithAFullFriendListKeepsTheApplication()
    {
        GameServer.Account kim = null;
        GameServer.Account me = Lobby(a => { kim = Player("Kim"); a.Applicants.Add(kim.Id); for (int i = 1; i <= 50; i++) a.Friends.Add(-i); });
        Open("FriendsButton", S.InviteTab);
        ((SocialInviteFriendButtonEvent)Row(S.InviteTab.GridTrans0, "Kim")).ShowFriendDetial();
        S.Application.AgreeFriend();
        Assert.True(TestGame.RunUntil(() => S.ApplicationState.text == "您的好友数量已经达到上限！"), "refused");
        TestGame.Settle();
        Assert.True(S.Application.AgreeBtn.activeSelf);
        Assert.Equal(new[] { "Kim" }, Names(S.InviteTab.GridTrans0));
        Assert.Equal(new[] { kim.Id }, me.Applicants);
        Assert.DoesNotContain(kim.Id, me.Friends);
    }

    // J27: a friend's row, the confirm dialog's OK, then the friend list fetched again.
    [Fact]
    public void DeleteFriendRemovesTheRowAfterTheConfirm()
    {
        GameServer.Account pal = null;
        GameServer.Account me = Lobby(a => pal = Friend(a, "Pal"));
        Open("FriendsButton", S.Friend);
        Assert.True(TestGame.RunUntil(() => Row(S.Friend.GridTrans0, "Pal") != null), "rows");
        ((SocialLeaderFriendButtonEvent)Row(S.Friend.GridTrans0, "Pal")).DeleteFriendConfirm();
        Assert.True(S.ConfirmDialog.activeSelf);
        Assert.True(EngineHost.Click("OKBtn"));
        Assert.True(TestGame.RunUntil(() => !S.ConfirmDialog.activeSelf), "deleted");
        Assert.True(TestGame.RunUntil(() => S.Friend.GridTrans0.childCount == 1), "reloaded");
        Assert.Equal(new[] { "Me" }, Names(S.Friend.GridTrans0));
        Assert.Empty(me.Friends);
        Assert.Empty(pal.Friends);
    }

    [Fact]
    public void RefusedDeleteKeepsTheRowAndTheDialog()
    {
        GameServer.Account pal = null;
        GameServer.Account me = Lobby(a => pal = Friend(a, "Pal"));
        Open("FriendsButton", S.Friend);
        Assert.True(TestGame.RunUntil(() => Row(S.Friend.GridTrans0, "Pal") != null), "rows");
        SocialLeaderFriendButtonEvent row = (SocialLeaderFriendButtonEvent)Row(S.Friend.GridTrans0, "Pal");
        // The friendship ended elsewhere since: the server refuses (13005 answers 1).
        me.Friends.Remove(pal.Id);
        pal.Friends.Remove(me.Id);
        row.DeleteFriendConfirm();
        Assert.True(EngineHost.Click("OKBtn"));
        Assert.True(TestGame.RunUntil(() => NetWaitingUI.Instance.WaitGO.activeSelf), "sent");
        TestGame.Settle();
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf); // the refusal ended the wait
        Assert.True(row.gameObject.activeSelf);
        Assert.True(S.ConfirmDialog.activeSelf);
    }

    // J28: a friend's room from its ranking row: its items, its name, no lottery button, its litter (pushed).
    [Fact]
    public void VisitShowsTheOwnersRoomAndLitter()
    {
        GameServer.Account host = null;
        Lobby(a => { host = Friend(a, "Host"); host.Items[11] = 1; host.Items[13] = 2; host.Litter = 3; });
        Open("FriendsButton", S.Friend);
        Assert.True(TestGame.RunUntil(() => Row(S.Friend.GridTrans0, "Host") != null), "rows");
        ((SocialLeaderFriendButtonEvent)Row(S.Friend.GridTrans0, "Host")).GotoHouse();
        Assert.True(TestGame.RunUntil(() => S.Litter.childCount == 3), "litter");
        TestGame.Settle();
        Assert.Equal(GAME_STATE.ROOM, GameRunTimeEnv.Instance.GameStateNow);
        Assert.Equal(new[] { true, false, true }, Array.ConvertAll(S.Items, i => i.GetItemEnable().activeSelf));
        Assert.Equal("Host", S.Owner.text);
        Assert.False(S.LotteryButton.activeSelf);
        Assert.Equal(3, host.Litter);
    }

    // J28 with one's own id: the own room at once, from the local data, with its lottery button.
    [Fact]
    public void VisitingOnesOwnIdOpensTheOwnRoomWithoutARequest()
    {
        GameServer.Account me = Lobby(a => a.Items[12] = 1);
        Search(me.Id.ToString());
        S.SearchDetail.GotoHouse();
        Assert.Equal(GAME_STATE.ROOM, GameRunTimeEnv.Instance.GameStateNow);
        Assert.False(S.Found.activeSelf);
        TestGame.Settle();
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(S.Items, i => i.GetItemEnable().activeSelf));
        Assert.Equal("Me", S.Owner.text);
        Assert.True(S.LotteryButton.activeSelf);
    }

    // J29: the news pushed at login are rows of the news tab; deleting one takes its row away.
    [Fact]
    public void FriendNewsAreListedAndOneIsDeleted()
    {
        Lobby(a =>
        {
            GameServer.Account pal = Friend(a, "Pal");
            a.News.Add(News(pal, MessageType.ApassHisGameRank, new byte[] { 1, 0, 0, 0, 100, 0, 0, 0, 250 }));
            a.News.Add(News(pal, MessageType.ClinanedHisRoom, new byte[0]));
        });
        Assert.True(GameRunTimeEnv.Instance.FriendHasMessage);
        Open("FriendsButton", S.News);
        Assert.Equal(2, S.News.GridTrans0.childCount);
        string[] texts = Array.ConvertAll(Rows<SocialTrentFriendButtonEvent>(S.News.GridTrans0), r => Part(r, "DetailLabel").GetComponent<UILabel>().text);
        Assert.StartsWith("Pal在", texts[0]);
        Assert.EndsWith("\n 小游戏得分取得高分100,超过了我", texts[0]);
        Assert.EndsWith("\n 拜访了我家,并打扫了房间", texts[1]);
        Assert.False(GameRunTimeEnv.Instance.FriendHasMessage);

        Rows<SocialTrentFriendButtonEvent>(S.News.GridTrans0)[0].DeleteMessage();
        Assert.Equal(1, S.News.GridTrans0.childCount);
        Assert.Equal(1, DataManager.Instance.GetFriendMessageList().Count);
        TestGame.Settle();
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf);
    }

    // J30: the messages fetched on entering the main menu and the notices; reading one marks it read and moves it up.
    [Fact]
    public void ReadingAMessageMarksItReadAndMovesItUp()
    {
        GameServer.Mail hello = Mail(3001, "Hello3001");
        Lobby(a => a.Mails.AddRange(new[] { hello, Mail(3002, "Later3002") }));
        Open("MessageButton", null);
        Assert.True(TestGame.RunUntil(() => Top() == "Later3002"), "rows");
        Assert.Contains("Welcome", Titles());
        Array.Find(Rows<MessageButtonEvent>(S.Inbox), r => r.TitleLabel.text == "Hello3001").ShowDetail();
        Assert.True(S.DetailPanel.activeSelf);
        Assert.Equal("Text3001", S.Detail.DetailText.text);
        Assert.False(S.Detail.OKButton.activeSelf);

        Assert.True(EngineHost.Click("QuitButton"));
        Assert.True(TestGame.RunUntil(() => Top() == "Hello3001"), "moved up");
        Assert.True(hello.Read);
        Assert.False(UpdateMessageList.GetMessageData(3001).isNew);

        // A message removed by its id leaves the shown list.
        UpdateMessageList.RemoveMessageItem(3001);
        EngineHost.Step(1f / 30f);
        Assert.DoesNotContain("Hello3001", Titles());
    }

    // J30: an already read message sends nothing and moves up all the same.
    [Fact]
    public void ReadingAReadMessageSendsNothing()
    {
        GameServer.Mail seen = Mail(3011, "Seen3011");
        seen.Read = true;
        Lobby(a => a.Mails.AddRange(new[] { seen, Mail(3012, "Later3012") }));
        Open("MessageButton", null);
        Assert.True(TestGame.RunUntil(() => Top() == "Later3012"), "rows");
        Array.Find(Rows<MessageButtonEvent>(S.Inbox), r => r.TitleLabel.text == "Seen3011").ShowDetail();
        Assert.True(EngineHost.Click("QuitButton"));
        EngineHost.Step(1f / 30f);
        Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf);
        Assert.True(TestGame.RunUntil(() => Top() == "Seen3011"), "moved up");
    }

    // J31: money and an item, added on the client as on the server.
    [Fact]
    public void ClaimingAPrizeAddsItsMoneyAndItem()
    {
        GameServer.Mail gift = Mail(3101, "Gift3101");
        gift.PrizeIds = new[] { 10005, 11 };
        gift.PrizeNums = new[] { 30, 1 };
        GameServer.Account me = Lobby(a => a.Mails.Add(gift));
        int money = me.Money;
        Open("MessageButton", null);
        Assert.True(TestGame.RunUntil(() => Top() == "Gift3101"), "rows");
        Rows<MessageButtonEvent>(S.Inbox)[0].ShowDetail();
        Assert.True(S.Detail.OKButton.activeSelf);
        S.Detail.GetPrize();
        Assert.True(TestGame.RunUntil(() => !UpdateMessageList.GetMessageData(3101).hasPrize), "claimed");
        PlayerGameData mine = DataManager.Instance.GetMyGameData();
        Assert.True(gift.Claimed);
        Assert.Equal(money + 30, me.Money);
        Assert.Equal(me.Money, mine.money);
        Assert.True(Array.Find(mine.itemsState, i => i.id == 11).exist);
        Assert.True(me.Fever > 0);
        Assert.Equal(me.Fever, mine.fever);
    }

    [Fact]
    public void AClaimTheServerRefusesDropsThePrizeAndGivesNothing()
    {
        GameServer.Mail gift = Mail(3111, "Gift3111");
        gift.PrizeIds = new[] { 10005 };
        gift.PrizeNums = new[] { 30 };
        GameServer.Account me = Lobby(a => a.Mails.Add(gift));
        int money = me.Money;
        Open("MessageButton", null);
        Assert.True(TestGame.RunUntil(() => Top() == "Gift3111"), "rows");
        gift.Claimed = true; // claimed elsewhere since
        Rows<MessageButtonEvent>(S.Inbox)[0].ShowDetail();
        S.Detail.GetPrize();
        Assert.True(TestGame.RunUntil(() => !UpdateMessageList.GetMessageData(3111).hasPrize), "dropped");
        Assert.Equal(money, me.Money);
        Assert.Equal(money, DataManager.Instance.GetMyGameData().money);
    }

    // ---- the player, the other players, and the screens ----

    // A returning player named Me, in the lobby's main menu.
    static GameServer.Account Lobby(Action<GameServer.Account> setup = null)
    {
        GameServer.Account me = TestGame.Returning(Build, a => { a.Name = "Me"; if (setup != null) setup(a); });
        // The message centre is fetched on the main menu at most once a minute: an earlier test's fetch does not count.
        GameRunTimeEnv.RefreshMessageListTime = 0f;
        TestGame.ToLobby();
        Assert.Equal(GAME_STATE.MainMenu, GameRunTimeEnv.Instance.GameStateNow);
        TestGame.Settle();
        return me;
    }

    // Another player, made by the server stand-in's 10001 as for a new install.
    static GameServer.Account Player(string name)
    {
        ByteStreamWriter body = new ByteStreamWriter();
        body.WriteInt(10001);
        body.WriteByte(0);
        for (int i = 0; i < 4; i++)
            body.WriteUTF8WithLength(string.Empty);
        byte[] payload = body.GetBuffer();
        ByteStreamWriter frame = new ByteStreamWriter();
        frame.WriteShort(127);
        frame.WriteShort((short)(payload.Length + 18));
        frame.WriteInt(0);
        frame.WriteInt(0);
        frame.WriteShort(1);
        frame.WriteInt(28);
        frame.WriteBytes(payload);
        // Reply: 127, count, length, 10001, result, then the new id.
        GameServer.Account a = TestGame.Server.FindAccount(BinaryPrimitives.ReadInt32BigEndian(TestGame.Server.Process(frame.GetBuffer()).AsSpan(10)));
        a.Name = name;
        return a;
    }

    static GameServer.Account Friend(GameServer.Account me, string name)
    {
        GameServer.Account a = Player(name);
        a.Friends.Add(me.Id);
        me.Friends.Add(a.Id);
        return a;
    }

    static GameServer.News News(GameServer.Account from, MessageType type, byte[] extra)
    {
        return new GameServer.News { UserId = from.Id, Name = from.Name, Type = type, Extra = extra, Ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
    }

    // Message ids are the test's own: the client's inbox is static and keeps earlier tests' messages.
    static GameServer.Mail Mail(int id, string title)
    {
        return new GameServer.Mail { Id = id, Title = title, Text = "Text" + id, Ms = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), PrizeIds = new int[0], PrizeNums = new int[0] };
    }

    // A main-menu button to a screen, then a tab of it shown, as its tab button does.
    static void Open(string button, UpdateFriendScrollList tab)
    {
        Assert.True(EngineHost.Click(button));
        if (tab != null)
            Tab(tab);
        TestGame.Settle();
    }

    static void Tab(UpdateFriendScrollList tab)
    {
        foreach (UpdateFriendScrollList t in new[] { S.World, S.Friend, S.InviteTab, S.News })
            t.gameObject.SetActive(t == tab);
    }

    static void Search(string text)
    {
        if (GameRunTimeEnv.Instance.GameStateNow != GAME_STATE.FRIENDS)
            Open("FriendsButton", S.InviteTab);
        S.Input.label.text = text;
        S.Searcher.SearchFriend();
    }

    static T[] Rows<T>(Transform grid) where T : Component
    {
        T[] rows = new T[grid.childCount];
        for (int i = 0; i < rows.Length; i++)
            rows[i] = grid.GetChild(i).GetComponent<T>();
        return rows;
    }

    // The row (its script) whose NameLabel shows the name.
    static Component Row(Transform grid, string name)
    {
        for (int i = 0; i < grid.childCount; i++)
        {
            Transform row = grid.GetChild(i);
            if (Part(row, "NameLabel").GetComponent<UILabel>().text == name)
                return row.GetComponent<MonoBehaviour>();
        }
        return null;
    }

    static string[] Names(Transform grid)
    {
        string[] names = new string[grid.childCount];
        for (int i = 0; i < names.Length; i++)
            names[i] = Part(grid.GetChild(i), "NameLabel").GetComponent<UILabel>().text;
        return names;
    }

    static string[] Titles()
    {
        return Array.ConvertAll(Rows<MessageButtonEvent>(S.Inbox), r => r.TitleLabel.text);
    }

    // The title of the inbox's top row (null while it is empty).
    static string Top()
    {
        string[] titles = Titles();
        return titles.Length > 0 ? titles[0] : null;
    }

    static Transform Part(Component row, string name)
    {
        for (int i = 0; i < row.transform.childCount; i++)
        {
            if (row.transform.GetChild(i).name == name)
                return row.transform.GetChild(i);
        }
        return null;
    }

    // The number a RotationNum part of a row shows: its shown digit sprites ("<digit>_<set>"), ones first.
    internal static int Shown(Component row, string part)
    {
        Transform t = Part(row, part);
        string s = string.Empty;
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
                s = t.GetChild(i).GetComponent<UISprite>().spriteName.Substring(0, 1) + s;
        }
        return int.Parse(s);
    }

    // What the jobs' scripts find or are wired to in the lobby level.
    class Scene
    {
        public UpdateFriendScrollList World, Friend, InviteTab, News;
        public UIInput Input;
        public SocialInviteFriendSearchButton Searcher;
        public GameObject NotFound, Found, Invite, ApplicationPanel, ConfirmDialog, LotteryButton, DetailPanel;
        public FriendSearchDetail SearchDetail;
        public UILabel FoundName, FoundPoints, FoundFever, FoundState, ApplicationName, ApplicationState, Owner;
        public FriendApplicationDetail Application;
        public RoomItem[] Items;
        public Transform Litter, Inbox;
        public RoomPlayerDetail Profile;
        public DisplayMessageDetail Detail;
    }

    static Scene S;

    static void Build(int level)
    {
        if (level != (int)LEVEL.LOTTERY)
            return;
        S = new Scene();
        GameObject[] prefabs = { RankRow("SocialLBWDragItem", false), RankRow("SocialLBFDragItem", true),
            EngineHost.Prefab("FriendInviteDragItem"), EngineHost.Prefab("SocialTrendFriendDragItem"), EngineHost.Prefab("MessageDragItem"),
            EngineHost.Prefab("ClearItem"), EngineHost.Prefab("new_item_room"), EngineHost.Prefab("new_star_room") };
        SocialInviteFriendButtonEvent invite = prefabs[2].AddComponent<SocialInviteFriendButtonEvent>();
        invite.NameLabel = TestGame.Label(prefabs[2], "NameLabel");
        invite.FeverLabel = TestGame.Label(prefabs[2], "FeverLabel");
        TestGame.Label(prefabs[3], "DetailLabel");
        prefabs[3].AddComponent<SocialTrentFriendButtonEvent>();
        MessageButtonEvent message = prefabs[4].AddComponent<MessageButtonEvent>();
        message.TitleLabel = TestGame.Label(prefabs[4], "TitleLabel");
        message.TimeLabel = TestGame.Label(prefabs[4], "TimeLabel");
        prefabs[5].AddComponent<CleanRoomLitter>();
        prefabs[5].AddComponent<BoxCollider>();
        new GameObject("ScenePrefabList").AddComponent<ScenePrefabList>().Prefabs = prefabs;

        Nav("FriendsButton", GAME_STATE.FRIENDS);
        Nav("MessageButton", GAME_STATE.MESSAGE);

        // The friends screen: the four tabs, the search (invite tab), and the dialogs.
        GameObject friends = GameObject.Find("Friends");
        GameObject screen = friends.transform.GetChild(0).gameObject;
        S.World = Tab(screen, UpdateFriendScrollList.FriendScrollListType.World);
        S.Friend = Tab(screen, UpdateFriendScrollList.FriendScrollListType.Friend);
        S.InviteTab = Tab(screen, UpdateFriendScrollList.FriendScrollListType.Invite);
        S.News = Tab(screen, UpdateFriendScrollList.FriendScrollListType.Message);
        S.Searcher = Levels.Child(S.InviteTab, "SearchButton").AddComponent<SocialInviteFriendSearchButton>();
        S.Input = S.Searcher.InputScript = Levels.Child(S.Searcher, "Input").AddComponent<UIInput>();
        S.Input.label = TestGame.Label(S.Input.gameObject, "Label");
        S.NotFound = S.Searcher.StateLabel = Levels.Child(S.Searcher, "NotFound", false);

        S.SearchDetail = Levels.Child(friends, "SearchDetail").AddComponent<FriendSearchDetail>();
        S.Found = Levels.Child(S.SearchDetail, "Panel", false);
        S.FoundName = S.SearchDetail.NameLable = TestGame.Label(S.Found, "Name");
        S.FoundFever = S.SearchDetail.FeverLabel = TestGame.Label(S.Found, "Fever");
        S.FoundPoints = S.SearchDetail.PointLabel = TestGame.Label(S.Found, "Point");
        S.SearchDetail.MoneyLabel = TestGame.Label(S.Found, "Money");
        S.FoundState = S.SearchDetail.StateLabel = TestGame.Label(S.Found, "State");
        S.Invite = S.SearchDetail.InviteButton = Levels.Child(S.Found, "InviteButton");
        S.SearchDetail.InviteAgainButton = Levels.Child(S.Found, "InviteAgainButton");

        S.Application = Levels.Child(friends, "ApplicationDetail").AddComponent<FriendApplicationDetail>();
        S.ApplicationPanel = Levels.Child(S.Application, "Panel", false);
        S.ApplicationName = S.Application.NameLable = TestGame.Label(S.ApplicationPanel, "Name");
        S.Application.FeverLabel = TestGame.Label(S.ApplicationPanel, "Fever");
        S.Application.PointLabel = TestGame.Label(S.ApplicationPanel, "Point");
        S.Application.MoneyLabel = TestGame.Label(S.ApplicationPanel, "Money");
        S.ApplicationState = S.Application.StateLabel = TestGame.Label(S.ApplicationPanel, "State");
        S.Application.AgreeBtn = Levels.Child(S.ApplicationPanel, "AgreeBtn");
        S.Application.RejectBtn = Levels.Child(S.ApplicationPanel, "RejectBtn");

        DeleteFriendConfirmUI confirm = Levels.Child(friends, "DeleteFriendConfirm").AddComponent<DeleteFriendConfirmUI>();
        S.ConfirmDialog = Levels.Child(confirm, "Dialog", false);
        confirm.OKBtn = Levels.Child(S.ConfirmDialog, "OKBtn").AddComponent<UIPlayAnimation>();

        // The room: three items, the litter area, the lottery button, the owner's name and profile.
        GameObject room = GameObject.Find("Room00");
        RoomItemList list = Levels.Child(room, "Items").AddComponent<RoomItemList>();
        list.ItemList = new GameObject[3];
        S.Items = new RoomItem[3];
        string[] names = { "Room00_Bear", "Room00_Lamp", "Room00_Clock" };
        for (int i = 0; i < 3; i++)
        {
            list.ItemList[i] = Levels.Child(list, names[i]);
            S.Items[i] = list.ItemList[i].AddComponent<RoomItem>();
            foreach (string part in new[] { "Display", "Enable", "Disable", "Show" })
                Levels.Child(list.ItemList[i], part);
        }
        GameObject litter = Levels.Child(room, "Litter");
        litter.AddComponent<BoxCollider>().size = new Vector3(400f, 300f, 1f);
        litter.AddComponent<UpdateCleanRoomItem>();
        S.Litter = litter.transform;
        DisplayRoomLotteryButton lottery = Levels.Child(room, "LotteryButtonHolder").AddComponent<DisplayRoomLotteryButton>();
        S.LotteryButton = lottery.LotteryButton = Levels.Child(lottery, "LotteryButton");
        S.Owner = TestGame.Label(room, "OwnerName");
        S.Owner.gameObject.AddComponent<DisplayRoomOwnerName>();
        GameObject profile = Levels.Child(room, "PlayerDetail", false);
        S.Profile = profile.AddComponent<RoomPlayerDetail>();
        S.Profile.NameLable = TestGame.Label(profile, "Name");
        S.Profile.FeverLabel = TestGame.Label(profile, "Fever");
        S.Profile.PointLabel = TestGame.Label(profile, "Point");
        S.Profile.MoneyLabel = TestGame.Label(profile, "Money");
        S.Profile.StateLabel = TestGame.Label(profile, "State");
        S.Profile.AddFriendButton = Levels.Child(profile, "AddFriendButton");
        ShowRoomPlayerDetail show = Levels.Child(room, "ShowPlayerDetail").AddComponent<ShowRoomPlayerDetail>();
        show.PlayerDetail = profile;
        show.RoomCamera = GameObject.Find("RoomCamera");

        // The message screen: the inbox list (its grid is child 0) and the detail with its buttons.
        GameObject messages = GameObject.Find("Message").transform.GetChild(0).gameObject;
        GameObject inbox = Levels.Child(messages, "Inbox");
        S.Inbox = Levels.Child(inbox, "Grid").AddComponent<UIGrid>().transform;
        inbox.AddComponent<UpdateMessageList>();
        S.Detail = Levels.Child(messages, "MessageDetail").AddComponent<DisplayMessageDetail>();
        S.DetailPanel = S.Detail.DetailGO = Levels.Child(S.Detail, "Panel", false);
        S.Detail.DetailText = TestGame.Label(S.DetailPanel, "Text");
        S.Detail.OKButton = Levels.Child(S.DetailPanel, "OKButton");
        S.Detail.QuitButton = Levels.Child(S.DetailPanel, "QuitButton");
        S.Detail.QuitButton.AddComponent<MessageDetailSendReadMessage>().dmd = S.Detail;
    }

    static GameObject RankRow(string name, bool friend)
    {
        GameObject row = EngineHost.Prefab(name);
        Levels.Child(row, "Ranking").AddComponent<RotationNum>().MaxLength = 8;
        Levels.Child(row, "RotateNum").AddComponent<RotationNum>().MaxLength = 8;
        TestGame.Label(row, "NameLabel");
        Levels.Child(row, "RankIcon").AddComponent<UISprite>();
        if (friend)
        {
            SocialLeaderFriendButtonEvent e = row.AddComponent<SocialLeaderFriendButtonEvent>();
            e.HomeButton = Levels.Child(row, "HomeButton");
            e.DeleteButton = Levels.Child(row, "DeleteButton");
        }
        else
        {
            row.AddComponent<SocialLeaderWorldButtonEvent>();
        }
        return row;
    }

    static UpdateFriendScrollList Tab(GameObject screen, UpdateFriendScrollList.FriendScrollListType type)
    {
        UpdateFriendScrollList tab = Levels.Child(screen, type + "Tab", false).AddComponent<UpdateFriendScrollList>();
        tab.Type = type;
        tab.GridTrans0 = Levels.Child(tab, "Grid0").AddComponent<UIGrid>().transform;
        tab.GridTrans1 = Levels.Child(tab, "Grid1").AddComponent<UIGrid>().transform;
        return tab;
    }

    static void Nav(string name, GAME_STATE state)
    {
        GameObject button = new GameObject(name);
        button.AddComponent<BoxCollider>();
        button.AddComponent<ChangeGameState>().NextState = state;
    }
}
