using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServer;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>The game as the player runs it (Logo, Start with its LoginDriver, then the Lobby), against the game
	/// server stand-in started in-process on 127.0.0.1 (ports chosen by the system), touched through the player's
	/// commands. A new account name gives a new user.</summary>
	public sealed class GameRun : IDisposable
	{
		public readonly StandInServer Server;
		public readonly ConcurrentQueue<string> ServerLog = new ConcurrentQueue<string>();
		public readonly Commands Commands = new Commands();

		public GameRun(string account) : this(account, null)
		{
		}

		/// <summary>As GameRun(account), the server's users first set up by arrange (users that exist before this run).</summary>
		public GameRun(string account, Action<UserStore> arrange)
		{
			ServerSettings settings = new ServerSettings { Host = "127.0.0.1", Tables = Path.Combine(AppContext.BaseDirectory, "Data", "Patch", "aos", "20150801", "tables.unity3d") };
			Server = new StandInServer(settings) { Log = line => ServerLog.Enqueue(line) };
			Assert.True(Server.Start());
			if (arrange != null)
				arrange(Server.Users);
			Start(account);
		}

		/// <summary>The player started as a new process (the same phone, the same server) playing account, up to its Lobby.</summary>
		public void Start(string account)
		{
			Engine.Reset();
			Settings.Set("GateIP", "127.0.0.1");
			Settings.Set("GatePort", Server.GatePort.ToString());
			Settings.Set("Account", account);
			NewProcess();
			UnityPlayer.Program.Start();
			Until(() => Application.loadedLevelName == "Lobby" && UnityEngine.Object.FindObjectOfType<UILobbyManager>() != null);
			Frames(30);
		}

		// The game's static state as a new process of the player starts with it: each static field of the game's
		// classes (and of their Singleton<T>) set back to what it held before the first run; an object of the game's
		// own classes or an empty collection that a field starts with is made anew.
		static List<KeyValuePair<FieldInfo, object>> s_statics;

		internal static void NewProcess()
		{
			if (s_statics == null)
			{
				s_statics = new List<KeyValuePair<FieldInfo, object>>();
				List<Type> types = new List<Type>();
				foreach (Type t in typeof(GameState).Assembly.GetTypes())
				{
					if (t.ContainsGenericParameters)
						continue;
					types.Add(t);
					if (t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
						types.Add(typeof(Singleton<>).MakeGenericType(t));
				}
				foreach (Type t in types)
				{
					RuntimeHelpers.RunClassConstructor(t.TypeHandle);
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							s_statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
				}
			}
			foreach (KeyValuePair<FieldInfo, object> field in s_statics)
			{
				object value = field.Value;
				Type type = value == null ? null : value.GetType();
				if (type != null && !type.IsArray && !(value is Delegate) && !(value is UnityEngine.Object) && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					&& (type.Assembly == typeof(GameState).Assembly || (value is ICollection c && c.Count == 0)))
					value = Activator.CreateInstance(type, true);
				field.Key.SetValue(null, value);
			}
		}

		public void Dispose()
		{
			Engine.Reset();
			Server.Stop();
			NewProcess();
		}

		/// <summary>Runs frames (and the commands) until done, failing after a minute.</summary>
		public void Until(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				if (clock.Elapsed > TimeSpan.FromSeconds(60))
					Assert.Fail("timed out; the screen shows:\n" + Screen());
				Frame();
			}
		}

		public void Frames(int count)
		{
			for (int i = 0; i < count; ++i)
				Frame();
		}

		void Frame()
		{
			Commands.Step();
			Engine.Frame();
			Thread.Sleep(1);
		}

		/// <summary>Runs the commands (tap, hold, screen, wait) until they are done.</summary>
		public void Do(params string[] lines)
		{
			foreach (string line in lines)
				Commands.Add(line);
			Until(() => Commands.Idle);
		}

		/// <summary>Closes the windows the Lobby opens with when they show (a new user's daily event, then the presents in
		/// the mailbox), as the player does before anything else.</summary>
		public void CloseLobbyWindows()
		{
			foreach (string button in new[] { "UILobbyManager/Panel_NewDailyEvent/Button_Ok", "UILobbyManager/Panel_Reward/Button_Close" })
			{
				Frames(10);
				if (Commands.Find(button) != null)
					Do("tap " + button);
			}
		}

		/// <summary>What the screen shows now (the screen command's output).</summary>
		public string Screen() { return Commands.Screen(); }
	}
}
