using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The Lobby's jobs as the player runs them: taps on the Lobby scene the player registers, through the
	/// game's own code, against the game server stand-in.</summary>
	[Collection("Engine")]
	public class LobbySceneTests
	{
		const string Lobby = "UILobbyManager/";
		const string Modes = Lobby + "Mode_Select/DragPanel_SelectMode/";
		const string Stage1 = Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_1/Spot/Step_Spot/Button_Spot";

		[Fact]
		public void AStageSpotShowsItsInfoAndStartTakesAHeartOnTheWayToPlay()
		{
			using (GameRun run = new GameRun("lobby_stage"))
			{
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "wait 1");
				Assert.Contains("Label_StageNum: Stage Downtown 1", run.Screen());
				Assert.Contains("Label_Text: Collect 100 coins", run.Screen());

				run.Do("tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => Application.loadedLevelName == "Play");
				Assert.Equal(4, NetManager.Instance.UserData.Heart);
				Assert.Contains("play: lobby_stage C2P_RequestStartGame", run.ServerLog);
			}
		}

		[Fact]
		public void StartWithoutHeartsShowsTheGamesMessageAndStaysInTheLobby()
		{
			using (GameRun run = new GameRun("lobby_noheart"))
			{
				Shared.CUserData user = run.Server.Users.Find("lobby_noheart").Data;
				user.Heart = 0;
				user.HeartRefillTime = DateTime.UtcNow.AddHours(1);
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => UILobbyManager.Instance.m_uiNewMessage.m_message.m_panelMessage.alpha >= 1.0f);
				Assert.Contains("Label_Icon: " + LocalizeManager.Instance.GetText(16015).Replace("@", "\\n"), run.Screen());
				Assert.Equal("Lobby", Application.loadedLevelName);
			}
		}
	}
}
