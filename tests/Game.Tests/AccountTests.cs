// Issue 15, the account jobs: the pass code gate (J2), retry after a failure (J3), the server's restart prompt (J4),
// the first-session tutorial (J35) and the name (J36), buffs and lives (J37), leaving the app (J38), the debug displays.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UNetPkg;
using Xunit;

[Collection("Game")]
public class AccountTests
{
    [Fact]
    public void TheRightPassCodeLetsANewPlayerLogIn()
    {
        GameObject panel = PassCodePanel("2046");
        try
        {
            PassCodeUI.Instance.InputBox.label.text = "20|46";
            PassCodeUI.Instance.VerifyPassCode();
            Assert.True(TestGame.RunUntil(() => DisplaySplashButton.Instance.gameObject.activeSelf), "splash button");
            Assert.False(panel.activeSelf);
            Assert.NotNull(TestGame.Server.FindAccount(NetThread.Instance.UID));
        }
        finally
        {
            TestGame.Settings.PassCode = string.Empty;
        }
    }

    [Fact]
    public void AWrongPassCodeIsRefusedAndThePanelStays()
    {
        GameObject panel = PassCodePanel("2046");
        try
        {
            PassCodeUI.Instance.InputBox.label.text = "1234|";
            PassCodeUI.Instance.VerifyPassCode();
            Assert.True(TestGame.RunUntil(() => NetWaitingUI.Instance.WaitGO.activeSelf), "sent");
            TestGame.Settle();
            Assert.False(NetWaitingUI.Instance.WaitGO.activeSelf); // the refusal ended the wait
            Assert.True(panel.activeSelf);
            Assert.False(DisplaySplashButton.Instance.gameObject.activeSelf);
            Assert.Equal(0, NetThread.Instance.UID);
        }
        finally
        {
            TestGame.Settings.PassCode = string.Empty;
        }
    }

    // The server is stopped for the version request, back for the retry, stopped again for the download and back.
    [Fact]
    public void RetryResendsTheRequestAndTheDownloadOnceTheServerIsBack()
    {
        TestGame.Login();
        int port = new Uri(GameDefine.NET_ADDRESS).Port;
        TestGame.Server.Stop();
        bool stopped = true;
        try
        {
            TestGame.Boot();
            NetWaitingUI w = NetWaitingUI.Instance;
            Assert.True(TestGame.RunUntil(() => w.ConfirmGO.activeSelf), "retry");
            Assert.True(w.ButtonRetryMiddle.activeSelf);
            Assert.False(w.ButtonCancel.activeSelf);

            TestGame.Settings.ResVersion = 29;
            TestGame.Server.Start(port);
            stopped = false;
            w.RetryButton();
            Assert.True(TestGame.RunUntil(() => NetThread.Instance.ResVersion == 29), "version");
            TestGame.Server.Stop();
            stopped = true;
            Assert.True(TestGame.RunUntil(() => w.ConfirmGO.activeSelf), "download retry");
            TestGame.Run(0.5f);
            Assert.True(w.ConfirmGO.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, 1));

            TestGame.Server.Start(port);
            stopped = false;
            w.RetryButton();
            Assert.True(TestGame.RunUntil(() => DisplaySplashButton.Instance.gameObject.activeSelf), "splash button");
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "item.xml")));
            Assert.Equal(29, PlayerPrefs.GetInt(LocalRecordDefine.ResVersion, 1));
        }
        finally
        {
            TestGame.Settings.ResVersion = 28;
            if (stopped)
                TestGame.Server.Start(port);
        }
    }

    // Another login took the session: the tutorial's first step upload gets the restart push.
    [Fact]
    public void ASessionTakenElsewhereShowsTheRestartPromptWhichStartsAgain()
    {
        TestGame.Login(Objects);
        TestGame.Server.FindAccount(NetThread.Instance.UID).Key++;
        TestGame.ToLobby();
        GameObject prompt = GameObject.Find("ReStartGameUI").transform.GetChild(0).gameObject;
        Assert.True(TestGame.RunUntil(() => prompt.activeSelf), "prompt");
        Assert.Equal(ReStartGameUI.Tips[(int)ReStartGameType.SessionTimeout], prompt.GetComponent<UILabel>().text);

        prompt.transform.parent.GetComponent<ReStartGameUI>().BtnFunc();
        Assert.True(TestGame.RunUntil(() => Application.loadedLevel == (int)LEVEL.SPLASH && DisplaySplashButton.Instance.gameObject.activeSelf), "splash button");
        Assert.False(prompt.activeSelf);
        Assert.Equal(TestGame.Server.FindAccount(NetThread.Instance.UID).Key, NetThread.Instance.Key);
    }

    [Fact]
    public void ANewPlayerIsGuidedThroughTheRoomAndTheLotteryToTheMiniGame()
    {
        TestGame.EnterLobby(Objects);
        GameServer.Account a = TestGame.Server.FindAccount(NetThread.Instance.UID);
        Assert.Equal(GAME_STATE.Tutorial, GameRunTimeEnv.Instance.GameStateNow);
        Assert.True(Ui("Tutorial_step_2").activeSelf);
        TestGame.Settle();
        Assert.Equal((byte)TutorialStep.MM2Room, a.TutorialStep);

        // Only the step's own way on is taken.
        Assert.True(EngineHost.Click("FriendsButton"));
        Assert.Equal(TutorialStep.MM2Room, GameRunTimeEnv.tutorialStep);
        Assert.Equal(GAME_STATE.Tutorial, GameRunTimeEnv.Instance.GameStateNow);

        Assert.True(EngineHost.Click("RoomButton"));
        Assert.Equal(TutorialStep.Room2Lottery, GameRunTimeEnv.tutorialStep);
        Assert.Null(GameObject.Find("LotteryButton"));
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_3_1").activeSelf), "step 3_1");
        Assert.True(EngineHost.Click("GiftButton"));
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_3_2").activeSelf), "step 3_2");
        Assert.True(Array.Find(DataManager.Instance.GetMyGameData().itemsState, s => s.id == 11).exist);
        Assert.True(EngineHost.Click("Step3_2Button"));
        Assert.True(Ui("Tutorial_step_3_3").activeSelf);

        Assert.True(EngineHost.Click("LotteryButton"));
        Assert.Equal(TutorialStep.Lottery, GameRunTimeEnv.tutorialStep);
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_4").activeSelf), "step 4");
        Assert.Equal((byte)TutorialStep.Lottery, a.TutorialStep);
        Assert.True(EngineHost.Click("DrawButton"));
        DataManager.Instance.SelectedBoxIndex = 3; // the box the tutorial's carousel holds
        GameObject.Find("DrawButton").GetComponent<LotteryFunc>().StartLottery();
        Assert.Equal(TutorialStep.Lottery2Room, GameRunTimeEnv.tutorialStep);
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_4_2").activeSelf), "step 4_2");
        Assert.Equal(7, a.TutorialStep); // the number Lottery2Room uploads
        Assert.Equal(50, a.Money);
        Assert.Equal(50, DataManager.Instance.GetMyGameData().money);

        Assert.True(EngineHost.Click("RoomButton"));
        Assert.Equal(TutorialStep.RoomItemDetail, GameRunTimeEnv.tutorialStep);
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_5").activeSelf), "step 5");
        sItemInfo.SetActive(true); // as the room item's click opens it (J8)
        Assert.True(EngineHost.Click("CloseDetailButton"));
        Assert.Equal(TutorialStep.Detail2MiniGame, GameRunTimeEnv.tutorialStep);
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_6").activeSelf), "step 6");

        Assert.True(EngineHost.Click("GameButton"));
        Assert.Equal((int)LEVEL.MINIGAME, GameRunTimeEnv.Instance.NextLevel);
    }

    [Fact]
    public void TheFreeRoomPrizeEndsTheTutorial()
    {
        GameServer.Account a = EnterAs(x => x.TutorialStep = (byte)TutorialStep.Free_Room);
        Assert.True(EngineHost.Click("RoomButton"));
        Assert.True(TestGame.RunUntil(() => Ui("Tutorial_step_8").activeSelf), "step 8");
        Assert.True(EngineHost.Click("FreePrizeButton"));
        Assert.False(Ui("Tutorial_step_8").activeSelf);
        Assert.Equal(TutorialStep.Free_End, GameRunTimeEnv.tutorialStep);
        TestGame.Settle();
        Assert.Equal((byte)TutorialStep.Free_End, a.TutorialStep);
    }

    [Fact]
    public void TheNewPlayerNamesTheCharacterAndTheTutorialEnds()
    {
        GameServer.Account a = EnterAs(x => x.TutorialStep = (byte)TutorialStep.Name);
        Assert.Equal(GAME_STATE.Tutorial, GameRunTimeEnv.Instance.GameStateNow);
        Assert.True(TestGame.RunUntil(() => GameObject.Find("TutorialName1") != null), "name 1");
        Assert.Equal((byte)TutorialStep.Name, a.TutorialStep);
        Assert.True(EngineHost.Click("Name1Button"));
        GameObject.Find("NameInput").GetComponent<UIInput>().label.text = "Mimi|Rose";
        GameObject.Find("NameOKButton").GetComponent<StepRename_2Button>().CallBack();
        Assert.True(TestGame.RunUntil(() => GameObject.Find("TutorialName3") != null), "name 3");
        Assert.Equal("MimiR", a.Name);
        Assert.Equal("MimiR", DataManager.Instance.GetMyGameData().name);

        Assert.True(EngineHost.Click("Name3Button"));
        Assert.False(Ui("Rename").activeSelf);
        Assert.Equal(TutorialStep.Free_Room, GameRunTimeEnv.tutorialStep);
        Assert.Equal(GAME_STATE.MainMenu, GameRunTimeEnv.Instance.GameStateNow);
        TestGame.Settle();
        Assert.Equal((byte)TutorialStep.Free_Room, a.TutorialStep);
    }

    [Fact]
    public void AnEmptyNameIsRefusedAndANameCanBeTypedAgain()
    {
        GameServer.Account a = EnterAs(x => x.TutorialStep = (byte)TutorialStep.Name);
        Assert.True(TestGame.RunUntil(() => GameObject.Find("TutorialName1") != null), "name 1");
        Assert.True(EngineHost.Click("Name1Button"));
        GameObject.Find("NameInput").GetComponent<UIInput>().label.text = "|";
        GameObject.Find("NameOKButton").GetComponent<StepRename_2Button>().CallBack();
        TestGame.Settle();
        Assert.NotNull(GameObject.Find("TutorialName2"));
        Assert.Null(GameObject.Find("TutorialName3"));
        Assert.Equal(string.Empty, a.Name);
        Assert.Equal(string.Empty, DataManager.Instance.GetMyGameData().name);

        // The name can be typed again, and is sent.
        GameObject.Find("NameInput").GetComponent<UIInput>().label.text = "Momo";
        GameObject.Find("NameOKButton").GetComponent<StepRename_2Button>().CallBack();
        Assert.True(TestGame.RunUntil(() => GameObject.Find("TutorialName3") != null), "name 3");
        Assert.Equal("Momo", a.Name);
        Assert.Equal(TutorialStep.Name, GameRunTimeEnv.tutorialStep);
    }

    // The mini-game's ready panel: 4 hearts and the next one's countdown, the paid shield's 90 minutes and its idle
    // animation now and then, no score buff.
    [Fact]
    public void TheReadyPanelShowsTheLivesAndTheActiveBuffs()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        EnterAs(x => { x.Lives = 4; x.NextLifeMs = now + 4 * 60000; x.BuffEnd[7] = now + 90 * 60000; });
        Assert.True(EngineHost.Click("GameButton"));
        Assert.True(TestGame.RunUntil(() => Application.loadedLevel == (int)LEVEL.MINIGAME && GameObject.Find("LifeBar") != null), "ready");
        TestGame.Run(0.1f);
        MiniGameLifeBar bar = GameObject.Find("LifeBar").GetComponent<MiniGameLifeBar>();
        Assert.Equal(new bool[] { true, true, true, true, false }, Array.ConvertAll(bar.HeartIcons, h => h.activeSelf));
        Assert.Matches(new Regex("^03:[0-5][0-9]$"), bar.TimeLabel.text);

        UpdateGameBuffTime shield = GameObject.Find("ShieldTime").GetComponent<UpdateGameBuffTime>();
        Assert.True(shield.TimeLabel.gameObject.activeSelf);
        Assert.Equal(">1h", shield.TimeLabel.text);
        Assert.True(TestGame.RunUntil(() => shield.anim.isPlaying), "idle animation");
        Assert.False(GameObject.Find("ScoreTime").GetComponent<UpdateGameBuffTime>().TimeLabel.gameObject.activeSelf);
        Assert.True(GameObject.Find("ShieldIcon").GetComponent<DisplayActiveBuff>().ActiveIcon.enabled);
        Assert.False(GameObject.Find("ScoreIcon").GetComponent<DisplayActiveBuff>().ActiveIcon.enabled);
    }

    // Away for 27 minutes: the data is saved on leaving, the timers catch up with the server time (10016) on coming
    // back, a life for every ten minutes, and quitting stops the network.
    [Fact]
    public void LeavingSavesAndComingBackCatchesUpTheTimers()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        GameServer.Account a = EnterAs(x => { x.Lives = 2; x.NextLifeMs = now + 450000; });
        GameObject controller = GameObject.Find("GameController");
        Assert.Equal(0, PlayerPrefs.GetInt(LocalRecordDefine.ID, 0));
        controller.SendMessage("OnApplicationPause", true);
        Assert.Equal(a.Id, PlayerPrefs.GetInt(LocalRecordDefine.ID, 0));

        GameRunTimeEnv.LastServerTimeOnlyForPause = GameRunTimeEnv.LastServerTimeOnlyForPause.AddMinutes(-27);
        Assert.Equal(2, MiniGameSkillManager.Instance.Life);
        Assert.True(GameRunTimeEnv.RefreshMessageListTime > 0);
        controller.SendMessage("OnApplicationPause", false);
        TestGame.Settle();
        // 7.5 minutes to the third life, ten more to the fourth, half a minute left to the fifth.
        Assert.Equal(4, MiniGameSkillManager.Instance.Life);
        Assert.InRange(MiniGameSkillManager.Instance.GetSkillTimeRemain(MiniGameSkillManager.SkillType.Life).Subtract(GameDefine.DT_ZERO).TotalSeconds, 20, 31);
        Assert.True(GameRunTimeEnv.RefreshMessageListTime <= 0);

        EngineHost.Quit();
        Assert.False(NetThread.Instance.IsInit());
    }

    [Fact]
    public void TheDebugDisplaysShowWhatTheyRead()
    {
        GameServer.Account a = EnterAs(x => { x.Money = 1234; x.Points = 56; });
        Assert.Equal("1234", TestGame.Text("MoneyLabel"));
        Assert.Equal("56", TestGame.Text("PointsLabel"));
        Assert.Equal(a.Id.ToString("N0"), TestGame.Text("IdLabel"));

        Assert.True(EngineHost.Click("GameButton"));
        Assert.True(TestGame.RunUntil(() => GameObject.Find("DistanceLabel") != null), "mini-game");
        MiniGameSkillManager.Instance.DistanceNow = 12.34f;
        TestGame.Run(0.1f);
        Assert.Equal("===12.3M", TestGame.Text("DistanceLabel"));
    }

    // ---- the ways in ----

    // A fresh install with the server asking for that pass code, until the gate shows.
    static GameObject PassCodePanel(string code)
    {
        TestGame.Settings.PassCode = code;
        TestGame.Boot();
        GameObject panel = PassCodeUI.Instance.transform.GetChild(0).gameObject;
        Assert.True(TestGame.RunUntil(() => panel.activeSelf), "pass code panel");
        return panel;
    }

    // A returning player in the lobby, with these objects.
    internal static GameServer.Account EnterAs(Action<GameServer.Account> change)
    {
        GameServer.Account a = TestGame.Returning(Objects, change);
        TestGame.ToLobby();
        return a;
    }

    static GameObject Ui(string name)
    {
        return Array.Find(GameObject.Find("Tutorial").GetComponent<TutorialUIManager>().UIs, u => u.name == name);
    }

    // ---- the objects the jobs' scripts find or are wired to ----

    static GameObject sItemInfo;

    // The lobby: the main menu's buttons and displays, the music, the settings screen (SettingsTests), the room's
    // tutorial gift, lottery button and litter, the lottery's draw button, the item detail, the tutorial's buttons;
    // the mini-game's panels with the ready panel's displays.
    internal static void Objects(int level)
    {
        if (level == (int)LEVEL.MINIGAME)
        {
            MiniGame();
            return;
        }
        if (level != (int)LEVEL.LOTTERY)
            return;
        new GameObject("BGM").AddComponent<PlayBGM>().BGMs = new AudioClip[] { new AudioClip() };
        GameObject litter = EngineHost.Prefab("ClearItem");
        litter.AddComponent<CleanRoomLitter>();
        new GameObject("ScenePrefabList").AddComponent<ScenePrefabList>().Prefabs = new GameObject[] { litter };

        GameObject menu = GameObject.Find("MainMenu").transform.GetChild(0).gameObject;
        TestGame.Button(menu, "RoomButton", GAME_STATE.ROOM);
        TestGame.Button(menu, "FriendsButton", GAME_STATE.FRIENDS);
        TestGame.Button(menu, "SettingButton", GAME_STATE.SETTING);
        TestGame.Button(menu, "GameButton", GAME_STATE.GAME_LOAD);
        Levels.Child(menu, "MoneyLabel").AddComponent<UILabel>().gameObject.AddComponent<ShowMeTheMoney>();
        Levels.Child(menu, "PointsLabel").AddComponent<UILabel>().gameObject.AddComponent<ShowMeTheMoney>().isPoint = true;
        Levels.Child(menu, "IdLabel").AddComponent<UILabel>().gameObject.AddComponent<ShowMeTheID>();

        SettingsTests.Screen(GameObject.Find("Option").transform.GetChild(0).gameObject);

        GameObject room = GameObject.Find("Room00");
        GameObject gift = Levels.Child(room, "Gift");
        gift.AddComponent<Animation>();
        gift.AddComponent<Step3_Gift>();
        GameObject lottery = TestGame.Button(room, "LotteryButton", GAME_STATE.LOTTERY).gameObject;
        lottery.AddComponent<Step3_LotteryButton>().anim = lottery.AddComponent<Animation>();
        Levels.Child(room, "RoomUI").AddComponent<DisplayRoomLotteryButton>().LotteryButton = lottery;
        Levels.Child(room, "Litter").AddComponent<BoxCollider>().gameObject.AddComponent<UpdateCleanRoomItem>();

        GameObject draw = Levels.Child(GameObject.Find("Lottery").transform.GetChild(0).gameObject, "DrawButton");
        draw.AddComponent<Step4_LotteryButton>();
        LotteryFunc func = draw.AddComponent<LotteryFunc>();
        func.LotteryItem = Levels.Child(draw, "LotteryItem");
        func.LotteryReadyGO = Levels.Child(draw, "LotteryReady");
        func.LotteryResultGO = Levels.Child(draw, "LotteryResult", false);

        sItemInfo = new GameObject("ItemInfo");
        Levels.Child(sItemInfo, "ComputerDetail", false);
        Levels.Child(sItemInfo, "CloseDetailButton").AddComponent<ItemDetailClose>().ItemDetailRoot = sItemInfo;
        sItemInfo.SetActive(false);

        Levels.Child(Ui("Tutorial_step_3_1"), "GiftButton").AddComponent<Step3_1Button>();
        Levels.Child(Ui("Tutorial_step_3_2"), "Step3_2Button").AddComponent<Step3_2Button>();
        Levels.Child(Ui("Tutorial_step_8"), "FreePrizeButton").AddComponent<FreeStep_RoomPrizeButton>();
        UpdateReNameUI name = Ui("Rename").AddComponent<UpdateReNameUI>();
        name.SetRename = Levels.Child(name, "SetRename", false);
        name.TutorialName1 = Levels.Child(name, "TutorialName1", false);
        Levels.Child(name.TutorialName1, "Name1Button").AddComponent<StepRename_1Button>();
        name.TutorialName2 = Levels.Child(name, "TutorialName2", false);
        name.TutorialName2Input = Levels.Child(name.TutorialName2, "NameInput").AddComponent<UIInput>();
        name.TutorialName2Input.label = Levels.Child(name.TutorialName2Input, "Label").AddComponent<UILabel>();
        Levels.Child(name.TutorialName2, "NameOKButton").AddComponent<StepRename_2Button>();
        name.TutorialName3 = Levels.Child(name, "TutorialName3", false);
        Levels.Child(name.TutorialName3, "Name3Button").AddComponent<StepRename_1Button>();
    }

    // The panels MiniGameData finds, the start animation's object and the distance label; the ready panel holds the
    // life bar, the shield and score buff timers (a child each: the time label) and their icons.
    static void MiniGame()
    {
        GameObject ui = new GameObject("AnchorUI");
        foreach (string panel in new string[] { "Panel_Game", "Panel_Game_result", "Panel_Game_Upgread", "Panel_Game_Pause",
            "Panel_Game_Quit_confirm", "Panel_Game_Revive", "Panel_Game_Iap", "Panel_Game_Enough_coin_confirm" })
            Levels.Child(ui, panel, false);
        GameObject ready = Levels.Child(ui, "Panel_Game_ready", false);
        new GameObject("Game").AddComponent<Animation>();
        Levels.Child(ui, "DistanceLabel").AddComponent<UILabel>().gameObject.AddComponent<DisplayDebugDistance>();

        MiniGameLifeBar bar = Levels.Child(ready, "LifeBar").AddComponent<MiniGameLifeBar>();
        bar.HeartIcons = new GameObject[5];
        for (int i = 0; i < 5; i++)
            bar.HeartIcons[i] = Levels.Child(bar, "Heart" + i);
        bar.TimeLabel = Levels.Child(bar, "LifeTime").AddComponent<UILabel>();
        BuffTime(ready, "ShieldTime", "ShieldIcon", MiniGameSkillManager.SkillType.ProtectPay);
        BuffTime(ready, "ScoreTime", "ScoreIcon", MiniGameSkillManager.SkillType.ScoreBuffPay);
    }

    static void BuffTime(GameObject parent, string name, string icon, MiniGameSkillManager.SkillType type)
    {
        UpdateGameBuffTime time = Levels.Child(parent, name).AddComponent<UpdateGameBuffTime>();
        time.type = type;
        time.TimeLabel = Levels.Child(time, "Time").AddComponent<UILabel>();
        time.anim = time.gameObject.AddComponent<Animation>();
        DisplayActiveBuff active = Levels.Child(parent, icon).AddComponent<DisplayActiveBuff>();
        active.type = type;
        active.ActiveIcon = active.gameObject.AddComponent<UISprite>();
    }
}
