// The host example: does the Unity player's part for this game. It points the game at the server stand-in,
// says what each level holds (Levels), starts level 0 and runs frames; each typed line clicks the active object
// of that name. "quit" ends the game.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string server = args.Length > 0 ? args[0] : "http://127.0.0.1:8480/";
		GameDefine.NET_ADDRESS = server;
		GameDefine.DOWNLOAD_SERVER_PATH = server.TrimEnd('/');
		UnitySendMessageBridge.Register();
		EngineHost.LevelBuilder = Levels.Build;
		EngineHost.LoadFirstLevel();

		ConcurrentQueue<string> typed = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
				typed.Enqueue(line.Trim());
		});
		reader.IsBackground = true;
		reader.Start();

		while (!Application.quitRequested)
		{
			string name;
			while (typed.TryDequeue(out name))
			{
				if (name == "quit")
					Application.Quit();
				else if (name.Length > 0 && !EngineHost.Click(name))
					Console.WriteLine("No active object named " + name);
			}
			EngineHost.Step(1f / 30f);
			Thread.Sleep(33);
		}
		EngineHost.Quit();
	}
}
