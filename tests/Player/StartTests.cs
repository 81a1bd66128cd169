using System.Collections.Generic;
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
	}
}
