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
		public void ALockedAreasGatewayIsBoughtWithCashAndOpens()
		{
			using (GameRun run = new GameRun("lobby_gate"))
			{
				// A user who has cleared the stages before the gateway and has the cash it costs, back in the Lobby.
				Shared.CUserData server = run.Server.Users.Find("lobby_gate").Data;
				foreach (Shared.CUserData user in new[] { server, NetManager.Instance.UserData })
				{
					user.Cash = Shared.CGameDefine.DefaultGateOpenCharge + 5;
					for (int stage = 1; stage <= 2; ++stage)
						user.StageList.Add(new Shared.CStageData { Stage = stage, MissionState = 2, AchieveStar = 1 });
				}
				UILobbyManager before = UILobbyManager.Instance;
				Application.LoadLevel("Lobby");
				run.Until(() => UnityEngine.Object.FindObjectOfType<UILobbyManager>() != before);
				run.Frames(30);

				run.Do("tap " + Modes + "Button_GameStage", "tap " + Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_3/Spot/Step_Spot/Button_Spot", "wait 1");
				Assert.Contains("Label_StarCount: 2 / 4", run.Screen());
				run.Do("tap " + Lobby + "Panel_Gateway/Tween/Button_Cash", "tap " + Lobby + "Panel_Gateway/Tween/Button_Buy");
				run.Until(() => NetManager.Instance.UserData.Cash == 5);
				Assert.Contains(3, server.GatewayList);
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
