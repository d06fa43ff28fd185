// Jobs J13-J19: a mini-game run from the lobby's game button: start it, catch, revive, knock down the flying
// catches, the result, pause and quit, and on to the lottery or another run.
using System;
using UnityEngine;
using StateGame;
using Xunit;

[Collection("Game")]
public class MiniGameTests
{
    static MiniGameData Data
    {
        get { return MiniGameData.Instance; }
    }

    [Fact]
    public void StartBeforeGameSpendsALifeAndRunsDown()
    {
        GameServer.Account a = Enter(x => x.SkillLevel[1] = 0);
        Assert.True(Ui("Panel_Game_ready").activeSelf);

        GameObject.Find("StartButton").GetComponent<MiniGameStartFunc>().StartBeforeGame();
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Diving), "diving");
        Assert.Equal(4, a.Lives);
        Assert.Equal(4, MiniGameSkillManager.Instance.Life);
        Assert.False(Ui("Panel_Game_ready").activeSelf);
        Assert.True(Ui("Panel_Game").activeSelf);
        Assert.True(CreateItem.Instance.transform.childCount > 1);

        // With no catch the dive turns past its limit (200 m at distance level 0), and no revive is offered.
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Diving2Rising), "the limit");
        Assert.True(MiniGameSkillManager.Instance.DistanceNow > MiniGameSkillManager.Instance.DistanceMax);
        Assert.Equal(GameDefine.GAME_DIVING_START_Y + MiniGameSkillManager.Instance.DistanceNow * GameDefine.GAME_SCENE_LENGTH_FACTOR_Y,
            CreateItem.Instance.transform.localPosition.y, 1);
        Assert.False(Ui("Panel_Game_Revive").activeSelf);
    }

    [Fact]
    public void WithNoLifeLeftTheBuyLifePanelOpens()
    {
        // The next life comes back in ten minutes.
        GameServer.Account a = Enter(x => { x.Lives = 0; x.NextLifeMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 600000; });
        GameObject.Find("StartButton").GetComponent<MiniGameStartFunc>().StartBeforeGame();
        Assert.True(GameObject.Find("BuyLife").activeSelf);
        TestGame.Settle();
        Assert.Equal(GameState.Ready, Data.State);
        Assert.Equal(0, a.Lives);
    }

    [Fact]
    public void CatchesScoreBoostGemsAndShields()
    {
        // Shield level 1: a picked-up shield protects once.
        GameServer.Account a = Enter(x => x.SkillLevel[4] = 1);
        Dive();

        // Tilting the device to the right steers the hook to the right edge.
        Input.acceleration = new Vector3(0.5f, 0f, 0f);
        Assert.True(TestGame.RunUntil(() => GameObject.Find("GameHook").transform.localPosition.x > GameDefine.CAMERA_HALF_WIDTH * 0.9f), "steered");
        Input.acceleration = Vector3.zero;

        // A boost: a catch is eaten for its score and the dive goes on, faster.
        GameObject food = Food();
        Catch(Place("AccBuff"));
        EngineHost.Step(1f / 30f);
        Assert.True(MiniGameSkillManager.Instance.IsAccing);
        int score = food.GetComponent<MiniGameItem>().Score;
        Catch(food);
        Assert.Equal(score, Data.levelScore);
        Assert.True(TestGame.RunUntil(() => !MiniGameSkillManager.Instance.IsAccing), "boost over");

        // A shield (22002): shown on the hook, it takes the next catch.
        long before = a.BuffEnd[4];
        Catch(Place("ProtectBuff"));
        Assert.True(TestGame.RunUntil(() => a.BuffEnd[4] > before), "22002");
        Assert.True(GameObject.Find("GameHook").GetComponent<GameHook>().ProtectL.activeSelf);
        food = Food();
        score += food.GetComponent<MiniGameItem>().Score;
        Catch(food);
        Assert.Equal(score, Data.levelScore);
        Assert.Equal(0, MiniGameSkillManager.Instance.ProtectCount);
        Assert.Equal(GameState.Diving, Data.State);

        Catch(Place("GemItem"));
        Assert.Equal(1, Data.GetGemCount);

        // Unprotected, a catch ends the dive: the hook pulls it and turns.
        food = Food();
        Catch(food);
        Assert.Equal(GameState.Diving2Rising, Data.State);
        Assert.True(Data.sendItem.Contains(food));
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Rising), "rising");
        Assert.Equal(score, Data.levelScore);
    }

    [Fact]
    public void ReviveDivesOnOrPausesWithTooLittleMoney()
    {
        GameServer.Account a = Enter(x => x.Money = 15);
        Dive();
        Catch(Food());
        Assert.True(Ui("Panel_Game_Revive").activeSelf);
        Assert.Equal("10", GameObject.Find("Prize").GetComponent<UILabel>().text);
        Assert.True(EngineHost.Click("ReviveButton"));
        Assert.Equal(GameState.Diving, Data.State);
        Assert.Equal(1, Data.ReviveCount);

        // The second costs 20.
        Catch(Food());
        Assert.Equal("20", GameObject.Find("Prize").GetComponent<UILabel>().text);
        Assert.True(EngineHost.Click("ReviveButton"));
        Assert.True(GameObject.Find("NoMoneyConfirm").activeSelf);
        Assert.Equal(GameState.Diving2Rising, Data.State);
        Vector3 hook = GameObject.Find("GameHook").transform.localPosition;
        TestGame.Run(0.5f);
        Assert.Equal(hook, GameObject.Find("GameHook").transform.localPosition);

        GameObject.Find("CloseButton").GetComponent<IapInGamingPause>().Change();
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Rising), "rising");
        Assert.Equal(1, Data.ReviveCount);
        Assert.Equal(15, DataManager.Instance.GetMyGameData().money);
    }

    [Fact]
    public void TapAndAngelKnockDownTheFlyingCatches()
    {
        // Angel level 7: each roll (every 0.5 s in flight) sends an angel seven times in ten.
        Enter(x => x.SkillLevel[5] = 7);
        Dive();
        GameObject first = Food(Food());
        Catch(first);
        Rise();
        GameObject second = Food();
        Catch(second);
        int[] scores = { first.GetComponent<MiniGameItem>().Score, second.GetComponent<MiniGameItem>().Score };

        // The most valuable catch flies off first; the tap on it knocks the other out of it.
        GameObject flying = null;
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Flying && (flying = Flying()) != null), "flying");
        Assert.Equal(2, Data.sendItem.size);
        Assert.Equal(Mathf.Max(scores[0], scores[1]), flying.GetComponent<MiniGameItem>().Score);
        // A two-life catch (3_Food) only bounces up at the first tap.
        for (int i = 0; i < 2 && Data.levelScore == 0; i++)
        {
            EngineHost.Step(1f / 30f);
            UICamera.currentCamera = GameObject.Find("GameCamera").GetComponent<Camera>();
            Vector3 screen = UICamera.currentCamera.WorldToScreenPoint(flying.transform.position);
            UICamera.lastTouchPosition = new Vector2(screen.x, screen.y);
            GameObject.Find("FullScreenTouch").SendMessage("OnPress", true);
            EngineHost.Step(1f / 30f);
            GameObject.Find("FullScreenTouch").SendMessage("OnPress", false);
        }
        Assert.Equal(flying.GetComponent<MiniGameItem>().Score, Data.levelScore);
        Assert.NotNull(Flying());

        // Paused while an angel's arrow flies: after the count down the angels go on.
        Assert.True(TestGame.RunUntil(() => GameObject.Find("Angel") == null && GameObject.Find("Arrow") != null), "arrow");
        Assert.True(EngineHost.Click("PauseButton"));
        EngineHost.Step(1f / 30f);
        Under(Ui("Panel_Game_Pause"), "CountDown").SetActive(true);
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Flying), "flying");

        // The angel knocks down the other; with none left the run goes to its result.
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Result), "result");
        Assert.Equal(scores[0] + scores[1], Data.levelScore);
        Assert.True(Array.Exists(Data.ResultGotItem, i => i.name == first.name && i.isexist));
        Assert.True(Array.Exists(Data.ResultGotItem, i => i.name == second.name && i.isexist));
    }

    [Fact]
    public void TheResultUploadsTheScoreKeepsTheBestAndAddsThePoints()
    {
        // A paid score buff (+50%) for an hour, active when the run starts: it holds for the run, even past its end.
        // The angel knocks the catches down. Too little money and points to draw a lottery capsule after.
        GameServer.Account a = Enter(x => { x.SkillLevel[5] = 7; x.BuffEnd[6] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + 3600000; x.Money = 20; });
        Dive();
        MiniGameSkillManager.Instance.Update(7200);
        GameObject[] caught = new GameObject[3];
        caught[2] = Food();
        caught[1] = Food(caught[2]);
        caught[0] = Food(caught[2], caught[1]);
        Catch(caught[0]);
        Rise();
        Catch(caught[1] = Food());
        Catch(caught[2] = Food());
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Result), "result");

        // 23002: the catches' scores, 1% more for each kind of catch, then 50% more for the buff; at least 45 for
        // three catches (10 or more each), so one point or more.
        float kinds = 1f;
        int sum = 0;
        for (int i = 0; i < 3; i++)
        {
            sum += caught[i].GetComponent<MiniGameItem>().Score;
            if (Array.FindIndex(caught, c => c.name == caught[i].name) == i)
                kinds += 0.01f;
        }
        int score = Mathf.RoundToInt(Mathf.RoundToInt(sum * kinds) * 1.5f);
        Assert.Equal(score, a.MaxScore);
        Assert.True(score >= 45);
        Assert.Equal(score / 40, a.Points);
        Assert.True(TestGame.RunUntil(() => DataManager.Instance.GetMyGameData().points == a.Points), "points");
        Assert.Equal(score, Data.levelScore);
        Assert.Equal(score, DataManager.Instance.GetMyGameData().maxGameScore);
        Assert.Equal(score.ToString(), GameObject.Find("MaxScore").GetComponent<UILabel>().text);

        Assert.True(EngineHost.Click("NextButton"));
        Assert.Equal(GameState.Ready, Data.State);
        Assert.True(Ui("Panel_Game_ready").activeSelf);
    }

    [Fact]
    public void PauseResumesAfterTheCountDownOrQuitsToTheLobby()
    {
        GameServer.Account a = Enter(null);
        Dive();
        Transform layer = CreateItem.Instance.transform;
        Assert.True(GameObject.Find("PauseButton").GetComponent<BoxCollider>().enabled);
        Assert.True(EngineHost.Click("PauseButton"));
        Assert.True(Ui("Panel_Game_Pause").activeSelf);
        float y = layer.localPosition.y;
        TestGame.Run(0.5f);
        Assert.Equal(y, layer.localPosition.y);

        // The pause panel's resume button shows the count down; it ends in the dive.
        GameObject countDown = Under(Ui("Panel_Game_Pause"), "CountDown");
        countDown.SetActive(true);
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Diving), "diving");
        Assert.False(countDown.activeSelf);
        TestGame.Run(0.5f);
        Assert.True(layer.localPosition.y > y);

        Assert.True(EngineHost.Click("PauseButton"));
        Assert.True(EngineHost.Click("QuitButton"));
        Assert.True(Ui("Panel_Game_Quit_confirm").activeSelf);
        EngineHost.Step(1f / 30f);
        Assert.True(EngineHost.Click("YesButton"));
        Assert.True(TestGame.RunUntil(() => Application.loadedLevel == (int)LEVEL.LOTTERY && GameRunTimeEnv.Instance.GameStateNow == GAME_STATE.MainMenu), "main menu");
        Assert.Equal(4, a.Lives);
    }

    [Fact]
    public void FromTheResultPlayAgainOrGoToTheLottery()
    {
        Enter(x => x.Money = 100);
        ToResult();
        Assert.True(EngineHost.Click("NextButton"));
        Assert.True(Ui("Panel_Game_Enough_coin_confirm").activeSelf);
        Ui("Panel_Game_Enough_coin_confirm").GetComponent<MiniGame2Lottery>().PlayGame();
        Assert.True(Ui("Panel_Game_ready").activeSelf);

        ToResult();
        Assert.True(EngineHost.Click("NextButton"));
        Ui("Panel_Game_Enough_coin_confirm").GetComponent<MiniGame2Lottery>().GotoLottery();
        Assert.True(TestGame.RunUntil(() => Application.loadedLevel == (int)LEVEL.LOTTERY && GameRunTimeEnv.Instance.GameStateNow == GAME_STATE.LOTTERY), "lottery");
        Assert.True(GameObject.Find("Lottery").transform.GetChild(0).gameObject.activeSelf);
    }

    // ---- the run's way in ----

    // Starts the run as the ready panel's start button does, until the dive.
    static void Dive()
    {
        GameObject.Find("StartButton").GetComponent<MiniGameStartFunc>().StartBeforeGame();
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Diving), "diving");
    }

    // A run with one catch, until its result.
    static void ToResult()
    {
        Dive();
        Catch(Food());
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Result), "result");
    }

    // A catch the item layer shows on the screen, not yet caught; deeper than those given, if any.
    static GameObject Food(params GameObject[] seen)
    {
        float below = float.MaxValue;
        foreach (GameObject go in seen)
            below = Mathf.Min(below, go.transform.localPosition.y);
        GameObject found = null;
        Assert.True(TestGame.RunUntil(() =>
        {
            foreach (Transform t in CreateItem.Instance.transform)
            {
                if (t.gameObject.activeSelf && t.GetComponent<MiniGameItem>() && t.name != "21_Food(Clone)"
                    && !Data.sendItem.Contains(t.gameObject) && t.localPosition.y < below)
                    found = t.gameObject;
            }
            return found != null;
        }), "a catch on screen");
        return found;
    }

    // After a catch, until the hook has turned: rising, the shallower catches come back on the screen.
    static void Rise()
    {
        Assert.True(TestGame.RunUntil(() => Data.State == GameState.Rising), "rising");
    }

    // A caught item in flight.
    static GameObject Flying()
    {
        for (int i = 0; i < Data.sendItem.size; i++)
        {
            if (Data.sendItem[i].activeSelf)
                return Data.sendItem[i];
        }
        return null;
    }

    // CreateItem puts the pickups at random depths (CreateExternalItems): the test puts one on the screen, as it
    // does. Its Start hides it, the item layer shows it again.
    static GameObject Place(string prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(ScenePrefabList.Instance.GetSceneGOPrefab(prefab));
        go.transform.parent = CreateItem.Instance.transform;
        go.transform.localPosition = new Vector3(0f, -CreateItem.Instance.transform.localPosition.y, 0f);
        go.transform.localScale = Vector3.one;
        Data.AddItem(go);
        EngineHost.Step(1f / 30f);
        Assert.True(go.activeSelf);
        return go;
    }

    // The hook's head touches it: the engine has no physics, so the trigger is sent as it would send it.
    static void Catch(GameObject item)
    {
        item.SendMessage("OnTriggerEnter", GameObject.Find("Head").GetComponent<BoxCollider>());
    }

    // A returning player in the lobby, then its game button (GAME_LOAD), until the mini-game shows its ready panel.
    static GameServer.Account Enter(Action<GameServer.Account> change)
    {
        // Distance level 1: 400 m, two rows of mini_game_scene.xml, enough catches for every test.
        GameServer.Account a = TestGame.Returning(Build, x => { x.SkillLevel[1] = 1; if (change != null) change(x); });
        TestGame.ToLobby();
        Assert.True(EngineHost.Click("GameButton"));
        Assert.True(TestGame.RunUntil(() => Application.loadedLevel == (int)LEVEL.MINIGAME && Data.State == GameState.Ready), "mini-game");
        return a;
    }


    // A panel under AnchorUI, shown or not.
    static GameObject Ui(string name)
    {
        return Under(GameObject.Find("AnchorUI"), name);
    }

    static GameObject Under(GameObject parent, string name)
    {
        foreach (Transform t in parent.transform)
        {
            if (t.name == name)
                return t.gameObject;
        }
        return null;
    }

    // ---- the objects the jobs' scripts find or are wired to ----

    static void Build(int level)
    {
        if (level == (int)LEVEL.LOTTERY)
        {
            GameObject button = new GameObject("GameButton");
            button.AddComponent<BoxCollider>();
            button.AddComponent<ChangeGameState>().NextState = GAME_STATE.GAME_LOAD;
        }
        if (level != (int)LEVEL.MINIGAME)
            return;

        // First, since CreateItem takes its prefabs in Awake.
        new GameObject("ScenePrefabList").AddComponent<ScenePrefabList>().Prefabs = new GameObject[] {
            Food("1_Food"), Food("2_Food"), Food("3_Food"), Food("21_Food"), EngineHost.Prefab("Bding"),
            Pickup<MiniGameEnergyItem>("AccBuff"), Pickup<MiniGameProtectItem>("ProtectBuff"),
            Pickup<MiniGameScoreBuffItem>("ScoreBuff"), Pickup<MiniGameGemItem>("GemItem") };

        GameObject ui = new GameObject("AnchorUI");
        GameObject game = Levels.Child(ui, "Panel_Game");
        GameObject pauseButton = Levels.Child(game, "PauseButton");
        State(pauseButton, GameState.Pause);
        pauseButton.AddComponent<MiniGamePuaseButton>();
        FullScreenTouchFunc touch = Levels.Child(game, "FullScreenTouch").AddComponent<FullScreenTouchFunc>();
        touch.TouchEffect = Levels.Child(touch, "TouchEffect").transform;
        touch.TouchEffect.gameObject.AddComponent<ParticleSystem>();

        GameObject ready = Levels.Child(ui, "Panel_Game_ready");
        Levels.Child(ready, "StartButton").AddComponent<MiniGameStartFunc>().BuyLife = Levels.Child(ready, "BuyLife", false);

        MiniGameRiviveCountDown revive = Levels.Child(Levels.Child(ui, "Panel_Game_Revive"), "ReviveButton").AddComponent<MiniGameRiviveCountDown>();
        revive.BG = Levels.Child(revive, "BG").AddComponent<UISprite>();
        revive.FG = Levels.Child(revive, "FG").AddComponent<UISprite>();
        revive.Prize = Levels.Child(revive, "Prize").AddComponent<UILabel>();
        revive.NoMoneyConfirm = Levels.Child(revive, "NoMoneyConfirm", false);
        Levels.Child(revive.NoMoneyConfirm, "CloseButton").AddComponent<IapInGamingPause>();

        GameObject pause = Levels.Child(ui, "Panel_Game_Pause");
        State(Levels.Child(pause, "QuitButton"), GameState.PauseConfirm);
        PlayMiniGameCountDownAnim countDown = Levels.Child(pause, "CountDown", false).AddComponent<PlayMiniGameCountDownAnim>();
        countDown.animGO = countDown.gameObject;
        countDown.gameObject.AddComponent<Animation>();
        countDown.ClipName = "CountDown";
        GameObject yes = Levels.Child(Levels.Child(ui, "Panel_Game_Quit_confirm"), "YesButton");
        yes.AddComponent<ChangeGameState>().NextState = GAME_STATE.MainMenu;

        GameObject result = Levels.Child(ui, "Panel_Game_result");
        result.SetActive(false);
        RotationNum score = Levels.Child(result, "LevelScore").AddComponent<RotationNum>();
        score.MaxLength = 6;
        UpdateGameResult chain = Levels.Child(result, "Result").AddComponent<UpdateGameResult>();
        chain.LevelScore = score;
        chain.MaxScore = Levels.Child(result, "MaxScore").AddComponent<UILabel>();
        chain.GotItemsRoot = Levels.Child(result, "GotItems").transform;
        chain.ScoreBuff = ScoreBuffPanel(result, "ScoreBuff");
        chain.ScoreBuffPay = ScoreBuffPanel(result, "ScoreBuffPay");
        chain.FlyCandy = Levels.Child(result, "FlyCandy").transform;
        GameObject candy = Levels.Child(chain.FlyCandy, "Candy");
        candy.AddComponent<TweenPosition>().enabled = false;
        candy.AddComponent<TweenAlpha>().enabled = false;
        State(Levels.Child(result, "NextButton"), GameState.GotoLottery);

        Levels.Child(ui, "Panel_Game_Enough_coin_confirm").AddComponent<MiniGame2Lottery>();
        foreach (string name in new string[] { "Panel_Game_Upgread", "Panel_Game_Iap" })
            Levels.Child(ui, name);

        // The game's world: the start animation, its camera, the item layer (which creates the items in itself),
        // the hook with its head and line, the tutorial's helper (told of every catch knocked down), the angels.
        GameObject world = new GameObject("Game");
        world.AddComponent<Animation>().clip = new AnimationClip();
        world.AddComponent<MiniGamePlayStartAnimation>();
        Levels.Child(world, "GameCamera").AddComponent<Camera>();
        GameObject layer = Levels.Child(world, "ItemLayer");
        layer.AddComponent<UpdateItemLayerPos>();
        layer.AddComponent<CreateItem>().Parent = layer.transform;

        GameObject hook = Levels.Child(world, "GameHook");
        GameObject head = Levels.Child(hook, "Head");
        head.AddComponent<BoxCollider>();
        head.AddComponent<TweenColor>();
        GameObject elf = Levels.Child(head, "Elf");
        elf.AddComponent<UISprite>();
        elf.AddComponent<UISpriteAnimation>();
        Levels.Child(hook, "Line").AddComponent<UISprite>();
        GameHook gh = hook.AddComponent<GameHook>();
        gh.ProtectL = Levels.Child(hook, "ProtectL");
        gh.ProtectH = Levels.Child(hook, "ProtectH");

        Levels.Child(world, "MiniGameTech").AddComponent<MiniGameTech>();

        MiniGameAngelSel angels = Levels.Child(world, "Angels").AddComponent<MiniGameAngelSel>();
        angels.WaitTime = 0.5f;
        angels.LeftAngel = Angel(angels, "LeftAngel");
        angels.RightAngel = Angel(angels, "RightAngel");

        // Like NGUI's root: the screen's 2272 units high span the camera's two.
        world.transform.localScale = Vector3.one * (1f / GameDefine.CAMERA_HALF_HEIGHT);
    }

    // A catch as mini_game_item.xml names it: the sprite child the item layer sizes it by, the collider and the
    // scale tween that ends a catch.
    static GameObject Food(string name)
    {
        GameObject go = EngineHost.Prefab(name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<TweenScale>().duration = 0.2f;
        go.AddComponent<MiniGameItem>();
        Levels.Child(go, "Food").AddComponent<UISprite>();
        return go;
    }

    static GameObject Pickup<T>(string name) where T : Component
    {
        GameObject go = EngineHost.Prefab(name);
        go.AddComponent<BoxCollider>();
        go.AddComponent<T>();
        return go;
    }

    static Transform ScoreBuffPanel(GameObject result, string name)
    {
        // Its animation ends by moving the panel in.
        GameObject go = Levels.Child(result, name);
        TweenPosition move = go.AddComponent<TweenPosition>();
        move.enabled = false;
        EventDelegate.Add(go.AddComponent<UIPlayAnimation>().onFinished, move.Play);
        Levels.Child(go, "Number");
        return go.transform;
    }

    static GameObject Angel(Component parent, string name)
    {
        GameObject go = Levels.Child(parent, name);
        go.AddComponent<MiniGameAngel>();
        Levels.Child(go, "Angel").AddComponent<UISpriteAnimation>();
        TweenTransform arrow = Levels.Child(go, "Arrow").AddComponent<TweenTransform>();
        arrow.duration = 0.1f;
        Levels.Child(go, "Boom").AddComponent<ParticleSystem>();
        return go;
    }

    static void State(GameObject button, GameState state)
    {
        button.AddComponent<BoxCollider>();
        ChangeMiniGameState change = button.AddComponent<ChangeMiniGameState>();
        change.TriggerType = ChangeStateTriggerType.Click;
        change.MiniGameState = state;
    }


}
