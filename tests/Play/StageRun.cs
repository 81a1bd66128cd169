using System;
using UnityEngine;

namespace Tests
{
	/// <summary>A stage played from the Lobby (tests/Player/GameRun.cs), and what its level design would hold: objects
	/// placed before the running player.</summary>
	static class StageRun
	{
		public static PlayerDataBase Data { get { return PlayerDataBase.Instance; } }
		public static Player_Controller Player { get { return Data.m_fieldCharDB.m_fieldChar.m_components.m_myController; } }

		/// <summary>The running player's body.</summary>
		public static Transform Body { get { return Data.m_fieldCharDB.m_fieldChar.m_dpInstTransform; } }

		// Stage 1 from the Lobby: the stage mode, the stage's spot, Ready and Start, then the Play scene.
		public static void StartStage1(GameRun run)
		{
			const string Lobby = "UILobbyManager/";
			run.CloseLobbyWindows();
			run.Do("tap " + Lobby + "Mode_Select/DragPanel_SelectMode/Button_GameStage", "tap " + Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_1/Spot/Step_Spot/Button_Spot",
				"tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
			run.Until(() => Application.loadedLevelName == "Play" && UIPlayManager.Instance.StartControl != null);
		}

		// The start panel's button of the game mode, then the run.
		public static void TapStart(GameRun run, string starter)
		{
			run.Do("tap UIPlayManager/Panel_Start/" + starter + "/Button_Start");
			run.Until(() => Player != null && Player.isAutoRun && Player.canControl);
		}

		/// <summary>Stage 1 started from the Lobby, its player running.</summary>
		public static void Run(GameRun run)
		{
			StartStage1(run);
			TapStart(run, "StageMode");
		}

		/// <summary>
		/// Places an object of the stage as its scene would hold it: named, at `ahead` along the running player's way (on
		/// the floor, at the player's depth), with a trigger box of the size where size is given, carrying T that setup
		/// configures (the fields the level designer sets); the still-empty serialized fields get what loading the scene
		/// gives them. Awake and OnEnable run after setup, as a scene load calls them.
		/// </summary>
		public static T Place<T>(string name, float ahead, Vector3 size, Action<T> setup) where T : Component
		{
			T component = null;
			Engine.RunDeferred(() =>
			{
				GameObject go = new GameObject(name);
				go.transform.position = new Vector3(Body.position.x + ahead, 0.0f, Body.position.z);
				if (size != Vector3.zero)
				{
					BoxCollider box = go.AddComponent<BoxCollider>();
					box.isTrigger = true;
					box.size = size;
					box.center = new Vector3(0.0f, size.y * 0.5f, 0.0f);
				}
				component = go.AddComponent<T>();
				if (setup != null)
					setup(component);
				UnityPlayer.SceneFiller.Fill(go);
			});
			return component;
		}
	}
}
