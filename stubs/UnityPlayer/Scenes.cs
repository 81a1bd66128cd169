// Stand-in for the Unity player: the game's scenes. Scene files are not written; each scene is registered as the
// root objects it holds (the managers the scripts find with FindObjectOfType or expect in the scene), and the
// still-empty serialized fields get blank placeholders, as loading the scene file would fill them.
using System;
using UnityEngine;

namespace UnityPlayer
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene((int)GameState.SCENE_TYPE.Logo, "Logo", BuildLogo);
			Engine.RegisterScene((int)GameState.SCENE_TYPE.Start, "Start", StartScene.Build);
			Engine.RegisterScene((int)GameState.SCENE_TYPE.Restart, "Restart", RestartScene.Build);
			Engine.RegisterScene((int)GameState.SCENE_TYPE.Lobby, "Lobby", LobbyScene.Build);
			PlayScene.Register();
			DialogBundle.Register();
		}

		/// <summary>A root object of the scene carrying the component, its empty serialized fields filled.</summary>
		public static T Root<T>(string name) where T : Component
		{
			GameObject go = new GameObject(name);
			T component = go.AddComponent<T>();
			SceneFiller.Fill(go);
			return component;
		}

		// The Logo scene: the company and publisher logos shown one after the other by GameLogoControl, and the
		// managers kept for the whole game.
		static void BuildLogo()
		{
			GameObject root = new GameObject("GameLogoControl");
			GameLogoControl control = root.AddComponent<GameLogoControl>();
			foreach (string name in new[] { "Logo_Company", "Logo_Publisher" })
			{
				GameObject logo = new GameObject(name);
				logo.transform.parent = root.transform;
				logo.AddComponent<UISprite>();
				logo.SetActive(false);
				control.m_LogoList.Add(new Logo { logo = logo.transform, DurationTime = 1.5f, FadeTime = 0.5f });
			}
			root.AddComponent<LogoWatcher>();
			SceneFiller.Fill(root);

			// The string tables: the system table shipped with the game, the rest from the patch's Tables bundle.
			GameObject localize = new GameObject("LocalizeManager");
			LocalizeManager manager = localize.AddComponent<LocalizeManager>();
			manager.LanguageList = new[]
			{
				new CLanguage
				{
					m_Language = SystemLanguage.English,
					m_SystemTable = Resources.Load<TextAsset>("Localize/SystemText_English"),
					m_TableFileName = "TextTable_English",
					m_SizeRatio = 1.0f,
				},
			};
			SceneFiller.Fill(localize);
		}

		/// <summary>Prints each logo as it is shown and as it has faded out (the player has no screen).</summary>
		class LogoWatcher : MonoBehaviour
		{
			readonly System.Collections.Generic.HashSet<string> m_shown = new System.Collections.Generic.HashSet<string>();
			readonly System.Collections.Generic.HashSet<string> m_faded = new System.Collections.Generic.HashSet<string>();

			void Update()
			{
				foreach (Logo entry in GetComponent<GameLogoControl>().m_LogoList)
				{
					GameObject logo = entry.logo.gameObject;
					if (logo.activeSelf && m_shown.Add(logo.name))
						Console.WriteLine("[player] logo '" + logo.name + "' shown for " + entry.DurationTime + "s");
					if (m_shown.Contains(logo.name) && logo.GetComponent<UIWidget>().alpha <= 0.0f && m_faded.Add(logo.name))
						Console.WriteLine("[player] logo '" + logo.name + "' faded out");
				}
			}
		}
	}
}
