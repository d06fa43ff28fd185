// Shared by the job tests: one server stand-in for the whole run, and the game started as the Player starts it,
// on a fresh data folder. Tests run one at a time: the engine and the game keep static state.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UNetPkg;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	public static readonly ServerSettings Settings;
	public static GameServer Server;

	// The data folder is set before the settings are made: they read ResDefine, whose paths read the folder once.
	static TestGame()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
		Settings = new ServerSettings();
	}

	// A fresh install of the game: the engine ended and the data folder emptied, then level 0 as the Player builds
	// it, with the test's own objects per level after the Player's.
	public static void Boot(Action<int> testObjects = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		if (Server == null)
		{
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			Server = new GameServer(Settings);
			Server.Start(port);
			GameDefine.NET_ADDRESS = "http://127.0.0.1:" + port + "/";
			GameDefine.DOWNLOAD_SERVER_PATH = "http://127.0.0.1:" + port;
			UnitySendMessageBridge.Register();
		}
		EngineHost.Quit();
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
			File.Delete(file);
		// Nor does the last run's player data (id, items, switches) stay: DataManager loads it once per process.
		typeof(DataManager).GetField("sInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Application.platform = platform;
		// A paid answer that an earlier test asked for and never used is not this test's.
		DKSDKManager.Instance.NextPaymentPaid = false;
		EngineHost.LevelBuilder = level =>
		{
			Levels.Build(level);
			if (testObjects != null)
				testObjects(level);
		};
		EngineHost.LoadFirstLevel();
	}

	// Boots and runs the start chain until the splash button shows: tables downloaded, logged in.
	public static void Login(Action<int> testObjects = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		Boot(testObjects, platform);
		Assert.True(RunUntil(() => DisplaySplashButton.Instance && DisplaySplashButton.Instance.gameObject.activeSelf), "splash button");
	}

	// Logs in and clicks the splash button, until the lobby shows its first screen.
	public static void EnterLobby(Action<int> testObjects = null)
	{
		Login(testObjects);
		ToLobby();
	}

	// A returning player: logs in, has its account set on the server (past the tutorial, today's prize taken, then
	// the test's change) and logs in again as a known player does (10002, then 10003), so the game reads it.
	public static GameServer.Account Returning(Action<int> testObjects, Action<GameServer.Account> change)
	{
		Login(testObjects);
		GameServer.Account a = Server.FindAccount(NetThread.Instance.UID);
		a.TutorialStep = (byte)TutorialStep.Free_End;
		a.PrizeTaken = true;
		if (change != null)
			change(a);
		bool done = false;
		NetWaitingUI.Instance.StartWait(() => IAccount.GetSessionID(a.Id, IAccountHandler.GetSessionIDHandler), (b, param) => done = b);
		Assert.True(RunUntil(() => done), "login");
		return a;
	}

	// The splash button (its scripts start in the frame after it shows), until the lobby shows its first screen and
	// that screen's scripts have started.
	public static void ToLobby()
	{
		EngineHost.Step(1f / 30f);
		Assert.True(EngineHost.Click("SplashButton"));
		Assert.True(RunUntil(() => Application.loadedLevel == (int)LEVEL.LOTTERY && GameRunTimeEnv.Instance.GameStateNow != GAME_STATE.SPLASH2LOGIN), "lobby");
		Run(0.1f);
	}

	// Runs frames of 1/30 s, giving the network thread time, until done holds; false after that many seconds.
	public static bool RunUntil(Func<bool> done, float seconds = 20f)
	{
		DateTime end = DateTime.Now.AddSeconds(seconds);
		while (!done())
		{
			if (DateTime.Now > end)
				return false;
			EngineHost.Step(1f / 30f);
			Thread.Sleep(3);
		}
		return true;
	}

	public static void Run(float seconds)
	{
		for (float t = 0f; t < seconds; t += 1f / 30f)
		{
			EngineHost.Step(1f / 30f);
			Thread.Sleep(3);
		}
	}

	// The text of the label on the object of that name.
	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<UILabel>().text;
	}

	// Scene objects the tests build: a label, and a button that moves the game to a state.
	public static UILabel Label(GameObject parent, string name)
	{
		return Levels.Child(parent, name).AddComponent<UILabel>();
	}

	public static BoxCollider Button(GameObject parent, string name, GAME_STATE next)
	{
		GameObject go = Levels.Child(parent, name);
		go.AddComponent<ChangeGameState>().NextState = next;
		return go.AddComponent<BoxCollider>();
	}

	// Requests sent outside a wait: runs until the server has answered every request sent so far and the game has
	// handled the replies. The network thread sends in order and the game handles the replies in order, so a request
	// of the test's own (16001, which changes nothing) is answered last.
	public static void Settle()
	{
		Run(0.1f);
		bool answered = false;
		IGlobal.GetServerGlobalSetting(vt => answered = true);
		Assert.True(RunUntil(() => answered), "settled");
		Run(0.1f);
	}
}
