// Stand-in for the Unity engine (UnityEngine): the HOST's members, not Unity's; the game's code never calls them.
// A host program (Player/, tests) drives the engine stand-in through them, as the Unity player would.
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		// Says what each level holds: creates that level's objects (called with the level's index).
		public static Action<int> LevelBuilder;

		// Like the player starting: builds level 0 and wakes it; no OnLevelWasLoaded (Unity sends none for the first scene).
		public static void LoadFirstLevel()
		{
			Application.sLoadedLevel = 0;
			Engine.Build(0);
		}

		// Says that a level holds a prefab: an asset, not part of the scene, so it and its children get no messages
		// and GameObject.Find does not see them; Instantiate makes live copies. Add components and children after.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.mPrefab = true;
			return go;
		}

		// One frame: Start for new behaviours, Update, coroutines, Invoke timers, LateUpdate, then the end-of-frame
		// destroys and a pending LoadLevel.
		public static void Step(float deltaTime)
		{
			Engine.Frame(deltaTime);
		}

		// Sends OnClick to the active object with that name; false if there is none.
		public static bool Click(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
				return false;
			Engine.SendMessage(go, "OnClick", null);
			return true;
		}

		// The app ends: OnApplicationQuit to every behaviour, then every object (DontDestroyOnLoad ones too) is
		// destroyed and the level/time state reset, so a host or test can start again in the same process.
		public static void Quit()
		{
			Engine.Quit();
		}
	}
}
