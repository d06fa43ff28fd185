// The host example's levels: what each scene of the game holds, as far as the start chain finds objects by name or
// field. The art, the other panels and the mini-game's scene are not here.
using UnityEngine;

public static class Levels
{
	public static void Build(int level)
	{
		switch (level)
		{
			case (int)LEVEL.SPLASH:
				BuildSplash();
				break;
			case (int)LEVEL.LOTTERY:
				BuildLobby();
				break;
			case (int)LEVEL.LOADING:
				LoadNextLevel loading = new GameObject("Loading").AddComponent<LoadNextLevel>();
				loading.SplashLoading = Child(loading, "SplashLoading");
				loading.NormalLoading = Child(loading, "NormalLoading");
				break;
		}
	}

	// The network wait dialog, the resource update, the restart prompt, the pass code panel, the splash button,
	// and last the controller, which starts the game from InitNet and keeps its children across levels.
	static void BuildSplash()
	{
		NetWaitingUI wait = new GameObject("NetWaitingUI").AddComponent<NetWaitingUI>();
		wait.WaitGO = Child(wait, "Wait", false);
		wait.ConfirmGO = Child(wait, "Confirm", false);
		wait.ButtonCancel = Child(wait.ConfirmGO, "ButtonCancel");
		wait.ButtonRetry = Child(wait.ConfirmGO, "ButtonRetry");
		wait.ButtonRetryMiddle = Child(wait.ConfirmGO, "ButtonRetryMiddle");

		UpdateResourceManager update = new GameObject("UpdateResourceManager").AddComponent<UpdateResourceManager>();

		ReStartGameUI restart = new GameObject("ReStartGameUI").AddComponent<ReStartGameUI>();
		restart.TipLabel = Child(restart, "Panel").AddComponent<UILabel>();

		PassCodeUI passCode = new GameObject("PassCodeUI").AddComponent<PassCodeUI>();
		GameObject passPanel = Child(passCode, "Panel", false);
		passCode.InputBox = Child(passPanel, "InputBox").AddComponent<UIInput>();
		passCode.InputBox.label = Child(passCode.InputBox, "Label").AddComponent<UILabel>();

		GameObject splash = new GameObject("SplashButton");
		splash.AddComponent<BoxCollider>();
		splash.AddComponent<DisplaySplashButton>();
		ChangeGameState toLogin = splash.AddComponent<ChangeGameState>();
		toLogin.TriggerType = ChangeStateTriggerType.Click;
		toLogin.NextState = GAME_STATE.SPLASH2LOGIN;

		GameObject controller = new GameObject("GameController");
		controller.tag = "GameController";
		wait.transform.parent = controller.transform;
		update.transform.parent = controller.transform;
		restart.transform.parent = controller.transform;
		controller.AddComponent<GameRunTimeEnv>().InitState = GAME_STATE.InitNet;
	}

	// The roots GameRunTimeEnv.InitLotteryUI finds, each with its screen as child 0, and the tutorial's panels.
	static void BuildLobby()
	{
		foreach (string root in new string[] { "Friends", "LoginPrize", "Message", "Option", "Iap", "JiFenQiang" })
			Child(new GameObject(root), "Camera", false);

		GameObject lottery = Child(new GameObject("Lottery"), "Camera", false);
		lottery.AddComponent<ChangeUI>();

		GameObject mainMenu = Child(new GameObject("MainMenu"), "Camera");
		mainMenu.AddComponent<PlayMenuInOutAnimation>().MenuTweens = new UITweener[0];

		GameObject room = new GameObject("Room00");
		Child(room, "RoomMenu").AddComponent<PlayMenuInOutAnimation>().MenuTweens = new UITweener[0];
		RoomScale roomScale = room.AddComponent<RoomScale>();
		roomScale.mCam = Child(room, "RoomCamera").AddComponent<Camera>();
		GameObject background = Child(room, "Background");
		background.AddComponent<UIStretch>();
		Child(background, "Room");
		roomScale.ScaleGOs = new GameObject[] { background };
		TweenRoomScale roomTween = room.AddComponent<TweenRoomScale>();
		roomTween.Cover = Child(room, "Cover");
		roomTween.Cover.AddComponent<UISprite>();
		roomTween.enabled = false;

		TutorialUIManager tutorial = new GameObject("Tutorial").AddComponent<TutorialUIManager>();
		string[] steps = { "Tutorial_step_2", "Tutorial_step_3_1", "Tutorial_step_3_2", "Tutorial_step_3_3", "Tutorial_step_4",
			"Tutorial_step_4_2", "Tutorial_step_5", "Tutorial_step_6", "Tutorial_step_8", "Rename" };
		tutorial.UIs = new GameObject[steps.Length];
		for (int i = 0; i < steps.Length; i++)
			tutorial.UIs[i] = Child(tutorial, steps[i], false);
	}

	public static GameObject Child(Component parent, string name, bool active = true)
	{
		return Child(parent.gameObject, name, active);
	}

	public static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}
}
