/*
 * Plays a short tutorial that unlocks the second bot slot. OpenTutorial checks that the BotSlot_2
 * mode is open and that the user's tutorial key does not already contain m_TutorialKey. Tutorial
 * opens the bot selector detail and schedules an unlock animation with timed Invoke calls. The
 * dialogue and the Step1 to CloseTutorial chain start only when that animation ends. On close, the
 * key is reported through NetManager.
 */
using System.Collections;
using Shared;
using UnityEngine;

public class UINewLobby_Tutorial_SndBot : MonoBehaviour
{
	public int m_TutorialKey;

	protected UINewLobby_Tutorial m_tutorial;

	public GameObject m_goButton_SndSlot;

	public BoxCollider m_boxColl_SndSlot;

	public string m_soundName;

	/// <summary>
	/// The first text id. AniPlayEnd shows it and increments it, and Step1 shows the incremented
	/// value (15832 by default) without incrementing again.
	/// </summary>
	public int startTutorialTextTID = 15831;

	public bool OpenTutorial()
	{
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return false;
		}
		AssetTable_Mode modeTable = AssetTable.Instance.m_modeTable;
		if (modeTable == null)
		{
			return false;
		}
		if (!modeTable.IsOpenMode(CGameDefine.eModeType.BotSlot_2, true))
		{
			return false;
		}
		if (UILobbyManager.CheckUsedKey_LobbyTutorial(userData.TutorialKey, m_TutorialKey))
		{
			return false;
		}
		Tutorial();
		return true;
	}

	private void DisableTutorialBackground()
	{
		m_tutorial.m_helper.m_tutorialBackground.SetActive(false);
	}

	private IEnumerator ActiveTutorialBackground(float time)
	{
		yield return new WaitForSeconds(time);
		m_tutorial.m_helper.m_tutorialBackground.SetActive(true);
		StopCoroutine("ActiveTutorialBackground");
	}

	/// <summary>
	/// Invoke looks methods up by string name, so renaming AniPlayStart, AniSound or AniPlayEnd
	/// would silently stop the sequence.
	/// </summary>
	private void Tutorial()
	{
		m_tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
		m_tutorial.OpenPanels();
		m_tutorial.m_helper.SetTalkNpc("Npc_01");
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, true);
		UILobbyManager.Instance.m_SelectorHelper.ActiveDetail(Asset_Common.SelectItem.eSndBot, true);
		// The slot's collider stays off for the whole tutorial. CloseTutorial turns it back on.
		m_boxColl_SndSlot.enabled = false;
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_SndSlot, null, false);
		UINewLobby_Selector_Bot uiNewSelectorBot = UILobbyManager.Instance.m_uiNewSelectorBot;
		if (uiNewSelectorBot == null)
		{
			return;
		}
		UINewLobby_Selector_Bot_Helper botHelper = UILobbyManager.Instance.m_uiNewSelectorBot.m_botHelper;
		// If botHelper or its unlock animation object is missing, nothing is scheduled. In that
		// case no dialogue or next button appears after the highlight.
		if (!(botHelper == null) && !(botHelper.m_UnLockSndAniObj == null))
		{
			botHelper.m_LockSndObj.SetActive(true);
			botHelper.m_UnLockSndObj.SetActive(false);
			// Timeline: at 0.3 s the lock turns into the animation, and the sound plays at 1.3 s.
			// AniPlayEnd follows 1.8 s after the start, at about 2.1 s.
			base.Invoke("AniPlayStart", 0.3f);
			base.Invoke("AniSound", 1.3f);
		}
	}

	private void AniPlayStart()
	{
		UINewLobby_Selector_Bot uiNewSelectorBot = UILobbyManager.Instance.m_uiNewSelectorBot;
		if (uiNewSelectorBot == null)
		{
			return;
		}
		UINewLobby_Selector_Bot_Helper botHelper = UILobbyManager.Instance.m_uiNewSelectorBot.m_botHelper;
		if (!(botHelper == null) && !(botHelper.m_UnLockSndAniObj == null))
		{
			// The null checks are repeated because the selector may have changed since Tutorial
			// scheduled this call.
			botHelper.m_LockSndObj.SetActive(false);
			botHelper.m_UnLockSndAniObj.SetActive(true);
			base.Invoke("AniPlayEnd", 1.8f);
		}
	}

	private void AniSound()
	{
		AudioManager.Instance.PlayCommon(m_soundName);
	}

	private void AniPlayEnd()
	{
		UINewLobby_Selector_Bot uiNewSelectorBot = UILobbyManager.Instance.m_uiNewSelectorBot;
		if (uiNewSelectorBot == null)
		{
			return;
		}
		UINewLobby_Selector_Bot_Helper botHelper = UILobbyManager.Instance.m_uiNewSelectorBot.m_botHelper;
		if (!(botHelper == null) && !(botHelper.m_UnLockSndAniObj == null))
		{
			botHelper.m_UnLockSndObj.SetActive(true);
			botHelper.m_UnLockSndAniObj.SetActive(false);
			botHelper.m_UnLockSndAniObj.SetActive(false);
			// Dialogue starts only here, after the animation, and the next button then leads to
			// Step1.
			m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
			m_tutorial.m_helper.ActiveNextButton(Step1);
		}
	}

	private void Step1(GameObject go)
	{
		m_tutorial.m_helper.SetTalk(startTutorialTextTID);
		m_tutorial.m_helper.ActiveNextButton(CloseTutorial);
	}

	private void CloseTutorial(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_boxColl_SndSlot.enabled = true;
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, false);
		// Reports m_TutorialKey to the server after the UI has been restored.
		NetManager.Instance.C2P_ReportTutorial(m_TutorialKey);
		m_tutorial.ClosePanels();
		UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
	}
}
