using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void TheGameGoesFromTheLogoSceneToTheStartScene()
		{
			List<string> scenes = new List<string>();
			System.Action<int, string> onLoaded = (index, name) => scenes.Add(name);
			Engine.SceneLoaded += onLoaded;
			try
			{
				UnityPlayer.Program.Start();
				GameLogoControl control = Object.FindObjectOfType<GameLogoControl>();
				UILabel progress = control.m_ProgressLabel;
				HashSet<string> shown = new HashSet<string>();
				string progressText = null;
				for (int frame = 0; frame < 1000 && Application.loadedLevelName != "Start"; ++frame)
				{
					foreach (Logo logo in control.m_LogoList ?? new List<Logo>())
						if (logo.logo != null && logo.logo.gameObject.activeSelf)
							shown.Add(logo.logo.name);
					if (progress != null)
						progressText = progress.text;
					Engine.Frame();
				}

				Assert.Equal(new[] { "Logo", "Start" }, scenes);
				Assert.Equal(new[] { "Logo_Company", "Logo_Publisher" }, shown);
				Assert.Equal(LocalizeManager.Instance.GetText(17018), progressText);
				Assert.NotNull(Object.FindObjectOfType<UIStartManager>());
			}
			finally
			{
				Engine.SceneLoaded -= onLoaded;
			}
		}

		[Fact]
		public void AConfigWithTheServerOffEndsInTheServerOffMessage()
		{
			// The test's own proxy file and config on the CDN (read from Data/Conf as UrlMap.txt maps it): the shipped config, server off.
			string conf = Path.Combine(Application.dataPath, "Conf");
			File.WriteAllText(Path.Combine(conf, "aos", "ServerOffTest.txt"), "{ \"config\": \"ServerOffTest.txt\" }");
			File.WriteAllText(Path.Combine(conf, "ServerOffTest.txt"), File.ReadAllText(Path.Combine(conf, "QuickBoy_aos.txt")).Replace("\"isServerOn\": true", "\"isServerOn\": false"));
			System.Action<int, string> onLoaded = (index, name) => { if (name == "Start") GameConfig.Instance.m_configFile = "ServerOffTest.txt"; };
			Engine.SceneLoaded += onLoaded;
			try
			{
				UnityPlayer.Program.Start();
				for (int frame = 0; frame < 2000 && (Application.loadedLevelName != "Start" || !UIModalControl.Instance.IsActive); ++frame)
					Engine.Frame();
				Assert.Equal("The server is closed for maintenance.", UIModalControl.Instance.m_labelText.text);
				Assert.False(GameConfig.Instance.IsLoaded);	// no login comes
			}
			finally
			{
				Engine.SceneLoaded -= onLoaded;
				Engine.Reset();
				Tests.GameRun.NewProcess();
			}
		}
	}
}
