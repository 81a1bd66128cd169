using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Writes down the answers a message box sends back.</summary>
	public class ModalAnswerLog : MonoBehaviour
	{
		public List<string> log = new List<string>();

		void OnAppQuit() { log.Add("OnAppQuit"); }
		void OnResume() { log.Add("OnResume"); }
	}

	[Collection("Engine")]
	public class LobbyTests
	{
		// The pieces of the lobby scene that a message box shows itself with: the texts and the busy mark.
		static void BuildLobbyServices()
		{
			Engine.RunDeferred(() =>
			{
				CLanguage language = new CLanguage();
				language.m_Language = SystemLanguage.English;
				language.m_SystemTable = new TextAsset("<TextList><Text tid=\"17018\" text=\"Please wait\"/></TextList>");
				new GameObject("LocalizeManager").AddComponent<LocalizeManager>().LanguageList = new CLanguage[] { language };

				UIBusyMark busyMark = new GameObject("UIBusyMark").AddComponent<UIBusyMark>();
				busyMark.m_busyMark = new GameObject("BusyMark").AddComponent<TweenAlpha>();
				busyMark.m_busyMarkLabel = new GameObject("BusyLabel").AddComponent<UILabel>();

				UIModalControl modal = new GameObject("UIModalControl").AddComponent<UIModalControl>();
				modal.m_goModal = new GameObject("Modal");
				modal.m_labelText = new GameObject("Text").AddComponent<UILabel>();
				modal.m_goButtonYes = new GameObject("Yes");
				modal.m_goButtonNo = new GameObject("No");
			});
		}

		[Fact]
		public void MessageYesNoAnsweredByButtonsAndBackKeyCallsTheTargetBack()
		{
			Engine.Reset();
			BuildLobbyServices();
			UIModalControl modal = UIModalControl.Instance;
			ModalAnswerLog target = new GameObject("PluginManager").AddComponent<ModalAnswerLog>();

			modal.MessageYesNo("Notice", "Quit?", target.gameObject, "OnAppQuit", target.gameObject, "OnResume", true, true, false);
			Assert.True(modal.IsActive && modal.m_goModal.activeSelf && modal.m_goButtonYes.activeSelf);
			Assert.Equal("Quit?", modal.m_labelText.text);
			modal.m_goButtonYes.SendMessage("OnClick");
			Assert.True(modal.IsYes);
			Assert.False(modal.IsActive || modal.m_goModal.activeSelf);

			modal.MessageYesNo("Notice", "Quit?", target.gameObject, "OnAppQuit", target.gameObject, "OnResume");
			modal.OnBackButton();
			Assert.False(modal.IsYes || modal.IsActive);

			// a box that the back key may not close stays open
			modal.MessageYesNo("Notice", "Quit?", target.gameObject, "OnAppQuit", target.gameObject, "OnResume", false, true, false);
			modal.OnBackButton();
			Assert.True(modal.IsActive);
			Assert.Equal(new List<string> { "OnAppQuit", "OnResume" }, target.log);
		}

		[Fact]
		public void SoundAndMusicFollowTheOptions()
		{
			Engine.Reset();
			OptionManager option = Singleton<OptionManager>.GetInstance();
			AudioSource bgm = BGMManager.Instance.GetComponent<AudioSource>();
			AudioSource common = AudioManager.Instance.GetComponent<AudioSource>();

			option.SetBGM(false);
			BGMManager.Instance.Play(2);
			Assert.True(bgm.isPlaying && bgm.mute);
			option.SetBGM(true);
			Assert.False(bgm.mute);
			BGMManager.Instance.Stop();
			Assert.False(bgm.isPlaying);

			option.SetSound(false);
			AudioManager.Instance.PlayCommon("Sound_UI_LockOpen");
			Assert.False(common.isPlaying);
			option.SetSound(true);
			AudioManager.Instance.PlayCommon("Sound_UI_LockOpen");
			Assert.True(common.isPlaying);
			Assert.Equal("Sound_UI_LockOpen", common.clip.name);
		}
	}
}
