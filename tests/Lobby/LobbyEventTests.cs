using System;
using System.Diagnostics;
using System.IO;
using GameServer;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>The lobby's quests, events, world challenge, options and tutorials, and the Start scene's cheat, played
	/// through the player's taps against the server stand-in.</summary>
	[Collection("Engine")]
	public class LobbyEventTests
	{
		[Fact]
		public void TheStartScenesCheatPanelSendsTheTypedTextToTheServer()
		{
			ServerSettings settings = new ServerSettings { Host = "127.0.0.1", Tables = Path.Combine(AppContext.BaseDirectory, "Data", "Patch", "aos", "20150801", "tables.unity3d") };
			StandInServer server = new StandInServer(settings);
			Assert.True(server.Start());
			try
			{
				Settings.Set("GateIP", "127.0.0.1");
				Settings.Set("GatePort", server.GatePort.ToString());
				Settings.Set("Account", "cheater");
				GameRun.NewProcess();
				Commands commands = new Commands();
				foreach (string line in new[] { "tap UIStartManager/Panel_Starter/Button_Cheat", "tap UIStartManager/Panel_Cheat/Input_Cheat", "type Money 4321", "tap UIStartManager/Panel_Cheat/Button_Send" })
					commands.Add(line);
				UnityPlayer.Program.Start();
				Stopwatch clock = Stopwatch.StartNew();
				while (Application.loadedLevelName != "Lobby" || NetManager.Instance.UserData.Money != 4321)
				{
					Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out");
					commands.Step();
					Engine.Frame();
				}
				Assert.True(commands.Idle);
			}
			finally
			{
				Engine.Reset();
				server.Stop();
				GameRun.NewProcess();
			}
		}
	}
}
