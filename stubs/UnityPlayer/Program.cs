// Stand-in for the Unity player: the program's start. It registers the game's scenes, loads the Logo scene and runs
// the frame loop, printing each scene it loads and every Debug.Log line, until the game quits or the time given
// with --seconds (game seconds) has passed. Frames keep pace with the clock unless --fast is given. The lines of its
// standard input are the screen's commands (Commands: tap, hold, screen, wait).
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

namespace UnityPlayer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			float seconds = float.PositiveInfinity;
			bool fast = false;
			for (int i = 0; i < args.Length; ++i)
			{
				if (args[i] == "--seconds" && i + 1 < args.Length)
					seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
				else if (args[i] == "--fast")
					fast = true;
			}
			Engine.SceneLoaded += (index, name) => Console.WriteLine("[player] scene " + index + " '" + name + "' loaded");
			Commands commands = new Commands();
			Thread input = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					commands.Add(line);
			});
			input.IsBackground = true;
			input.Start();
			Start();
			Run(seconds, fast, commands);
			return 0;
		}

		/// <summary>Registers the scenes and loads the Logo scene, as the player does when the game starts. The player is
		/// the phone: the game runs as on Android, taking touches (its touch pads), not a keyboard.</summary>
		public static void Start()
		{
			Engine.Reset();
			Application.platform = RuntimePlatform.Android;
			Scenes.Register();
			Engine.LoadScene((int)GameState.SCENE_TYPE.Logo);
		}

		/// <summary>Runs frames until the game quits or the given game time has passed.</summary>
		public static void Run(float seconds, bool fast, Commands commands)
		{
			Stopwatch clock = Stopwatch.StartNew();
			float end = Time.unscaledTime + seconds;
			while (!Application.quitRequested && Time.unscaledTime < end)
			{
				commands.Step();
				Engine.Frame();
				if (!fast)
				{
					int wait = (int)(Time.unscaledTime * 1000.0f - clock.ElapsedMilliseconds);
					if (wait > 0)
						Thread.Sleep(wait);
				}
			}
		}
	}
}
