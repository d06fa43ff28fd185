// Stand-in for the Unity engine (UnityEngine): Application, PlayerPrefs, Time, Debug, Input and small device facts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		internal static RuntimePlatform sPlatform = RuntimePlatform.LinuxPlayer;
		internal static int sLoadedLevel;
		internal static bool sQuitRequested;

		// The setter is the host's: only LinuxPlayer, Android or IPhonePlayer; never an editor value.
		public static RuntimePlatform platform
		{
			get { return sPlatform; }
			set
			{
				if (value != RuntimePlatform.LinuxPlayer && value != RuntimePlatform.Android && value != RuntimePlatform.IPhonePlayer)
					throw new ArgumentException("Application.platform cannot be " + value);
				sPlatform = value;
			}
		}

		public static int loadedLevel
		{
			get { return sLoadedLevel; }
		}

		// Loads at the end of the current frame, like Unity ("in the next frame").
		public static void LoadLevel(int index)
		{
			Engine.sPendingLevel = index;
		}

		// Folders from UNITY_PERSISTENT_DATA_PATH / UNITY_DATA_PATH when set, else under the system temp
		// folder (<temp>/unity-standin/persistent and .../data); created when read.
		public static string persistentDataPath
		{
			get { return Folder("UNITY_PERSISTENT_DATA_PATH", "persistent"); }
		}

		public static string dataPath
		{
			get { return Folder("UNITY_DATA_PATH", "data"); }
		}

		static string Folder(string variable, string name)
		{
			string path = Environment.GetEnvironmentVariable(variable);
			if (string.IsNullOrEmpty(path))
				path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			sQuitRequested = true;
		}

		// The host's: true once the game has called Quit().
		public static bool quitRequested
		{
			get { return sQuitRequested; }
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}
	}

	// Kept in PlayerPrefs.json under persistentDataPath: written on each Set and on Save, read when first needed
	// (again if that folder changes, and after EngineHost.Quit). Values are stored as "i:<int>" or "s:<text>".
	public static class PlayerPrefs
	{
		internal static readonly object sLock = new object();
		internal static Dictionary<string, string> sValues;
		static string sFile;

		static Dictionary<string, string> Values()
		{
			string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if (sValues == null || file != sFile)
			{
				sFile = file;
				sValues = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
			}
			return sValues;
		}

		static string Get(string key, string kind)
		{
			lock (sLock)
			{
				string v;
				return Values().TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;
			}
		}

		static void Set(string key, string value)
		{
			lock (sLock)
			{
				Values()[key] = value;
				Write();
			}
		}

		static void Write()
		{
			File.WriteAllText(sFile, JsonSerializer.Serialize(sValues));
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "i:");
			return v == null ? defaultValue : int.Parse(v);
		}

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, "s:") ?? defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i:" + value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s:" + value);
		}

		public static void Save()
		{
			lock (sLock)
			{
				Values();
				Write();
			}
		}
	}

	// Advanced by the frame loop (EngineHost.Step).
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	// To the console; safe from the game's network thread.
	public static class Debug
	{
		static readonly object sLock = new object();

		public static void Log(object message)
		{
			lock (sLock)
				Console.Out.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			lock (sLock)
				Console.Out.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			lock (sLock)
				Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}

	public static class SystemInfo
	{
		// Stable on a machine for a user.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public struct LayerMask
	{
		// Unity's built-in layers.
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				default: return -1;
			}
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	// No touches and no tilt unless the host sets them.
	public static class Input
	{
		static Touch[] sTouches = new Touch[0];

		public static int touchCount
		{
			get { return sTouches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return sTouches[index];
		}

		// The host's: the touches the game reads until the next call.
		public static void SetTouches(params Touch[] touches)
		{
			sTouches = touches ?? new Touch[0];
		}

		// The setter is the host's.
		public static Vector3 acceleration { get; set; }
	}
}
