/*
 * Walks the user through the world challenge (weekly ranking) screen as a chain of dialogue steps.
 * OpenTutorial checks only that the GameWeekRanking mode is open, then stores the shared tutorial
 * and the notice-window flag. Tutorial scrolls the select panel to the challenge button, and each
 * StepN shows the next text id and hands the following step to the helper. Some steps wait for the
 * next button, and the button steps (Step1, Step5, Step10) wait for a highlighted object.
 * CloseTutorial restores the drag panel and either reopens the notice window or runs the auto-open
 * UI.
 */
using System.Collections;
using Shared;
using UnityEngine;
using eModeType = Shared.CGameDefine.eModeType;

public class UINewLobby_Tutorial_WorldChallenge : MonoBehaviour
{
	private UINewLobby_Tutorial m_tutorial;
	public UIDraggablePanel m_dragPanelSelect;
	public Transform m_camera;
	public GameObject m_goButton_WorldChallenge;
	public GameObject m_goButton_WorldChallengeImage;
	public GameObject m_goButton_Reward;
	public GameObject m_goRankList;
	public UIPanel m_uiPanel_RankList;
	public GameObject m_goUI_Reward;
	public GameObject m_goTab_Reward_Rank;
	public GameObject m_goTab_Reward_Challenge;
	public GameObject m_goTab_Reward_Special;
	public GameObject m_goButton_Reward_Close;
	/// <summary>
	/// Each SetTalk post-increments this value. A full run shows 15123 through 15134, one for
	/// Tutorial and one for each of the eleven steps.
	/// </summary>
	public int m_startTextTid = 15123;

	public bool OpenTutorial(bool noticeWindow = false)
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
		if (!modeTable.IsOpenMode(CGameDefine.eModeType.GameWeekRanking, true))
		{
			return false;
		}
		m_tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
		m_tutorial.m_noticeWindow = noticeWindow;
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
	}

	private void Tutorial()
	{
		if (PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_Quest))
		{
			UILobbyManager.Instance.ChangeMode(eModeType.SelectMode);
		}
		// Unlike the enchant tutorial, this removes the queued auto-open UI before starting.
		// CloseTutorial starts it again when the notice window is not used.
		UILobbyManager.Instance.RemoveAutoOpenUI(CGameDefine.GameMode.eNone);
		m_dragPanelSelect.ResetPosition();
		Vector4 clipRange = m_dragPanelSelect.panel.clipRange;
		Vector3 localPosition = m_dragPanelSelect.transform.localPosition;
		// This is the same scroll calculation as the enchant tutorial. x is capped so that x plus
		// half the screen width stays within clipRange.z, then the panel moves by -x while the
		// clip centre moves by +x.
		Vector3 vector = m_camera.InverseTransformPoint(m_goButton_WorldChallenge.transform.position);
		if (vector.x + (float)Screen.width * 0.5f > clipRange.z)
		{
			vector.x = clipRange.z - (float)Screen.width * 0.5f;
		}
		localPosition.x = 0f - vector.x;
		clipRange.y = 0f;
		m_dragPanelSelect.panel.transform.localPosition = localPosition;
		clipRange.x = vector.x;
		m_dragPanelSelect.panel.clipRange = clipRange;
		m_tutorial.OpenPanels();
		m_tutorial.m_helper.SetTalkNpc("Npc_01");
		UILobbyManager.Instance.SetDragPanel(null);
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(Step1);
	}

	private void Step1(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// The drag component is off while the button is the target. Step2 turns it back on.
		UIDragPanelContents component = m_goButton_WorldChallenge.GetComponent<UIDragPanelContents>();
		if ((bool)component)
		{
			component.enabled = false;
		}
		// The button carries the Step2 callback, so the user goes on by pressing it. The image is
		// highlighted with no callback.
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_WorldChallenge, Step2, false);
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_WorldChallengeImage, null, false);
		m_tutorial.m_helper.ActivePointIcon(m_goButton_WorldChallenge);
	}

	private void Step2(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		UIDragPanelContents component = m_goButton_WorldChallenge.GetComponent<UIDragPanelContents>();
		if ((bool)component)
		{
			component.enabled = true;
		}
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// Fades the rank list panel to full alpha over 0.1 seconds with NGUI's TweenAlpha before
		// it is highlighted.
		TweenAlpha.Begin(m_uiPanel_RankList.gameObject, 0.1f, 1f);
		m_tutorial.m_helper.MoveTutorialObj(m_goRankList, null, false);
		m_tutorial.m_helper.ActiveNextButton(Step3);
	}

	private void Step3(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		// Steps 3 and 4 reset only the next button and the pointer icon. The rank list highlight
		// from Step2 is kept while two more lines of text are shown.
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(Step4);
	}

	private void Step4(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(Step5);
	}

	private void Step5(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// The reward button carries the Step6 callback, so this step waits for a press rather than
		// the next button.
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_Reward, Step6, false);
		m_tutorial.m_helper.ActivePointIcon(m_goButton_Reward);
	}

	private void Step6(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.MoveTutorialObj(m_goUI_Reward, null, false);
		// The rank tab is set as a secondary target with no callback. Steps 7 to 9 clear it with
		// ResetNextTutorialObj while the reward UI highlight from this step stays.
		m_tutorial.m_helper.NextTutorialObj(m_goTab_Reward_Rank, null);
		m_tutorial.m_helper.ActiveNextButton(Step7);
	}

	private void Step7(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetNextTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(Step8);
	}

	private void Step8(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetNextTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		// Switches the reward window to the challenge tab before pointing at that tab, so the text
		// matches what is shown. Step9 does the same for the special tab.
		UILobbyManager.Instance.m_worldChallenge_Achievement.Select_ChallengeReward();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.NextTutorialObj(m_goTab_Reward_Challenge, null);
		m_tutorial.m_helper.ActiveNextButton(Step9);
	}

	private void Step9(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetNextTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		UILobbyManager.Instance.m_worldChallenge_Achievement.Select_SpecialReward();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.NextTutorialObj(m_goTab_Reward_Special, null);
		m_tutorial.m_helper.ActiveNextButton(Step10);
	}

	private void Step10(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetNextTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// The close button carries the Step11 callback, so the reward window is closed by the
		// user's press.
		m_tutorial.m_helper.NextTutorialObj(m_goButton_Reward_Close, Step11);
		m_tutorial.m_helper.ActivePointIcon(m_goButton_Reward_Close);
	}

	private void Step11(GameObject go)
	{
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.ResetTutorialObj();
		m_tutorial.m_helper.ResetPointIcon();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(CloseTutorial);
	}

	private void CloseTutorial(GameObject go)
	{
		UILobbyManager instance = UILobbyManager.Instance;
		instance.SetDragPanel(instance.m_dragPanelSelectMode);
		m_tutorial.m_helper.ResetAll();
		m_tutorial.ClosePanels();
		// When the notice-window flag is set, it is cleared and the notice window opens without a
		// pending-action check. Otherwise the auto-open UI removed in Tutorial starts again.
		if (m_tutorial.m_noticeWindow)
		{
			m_tutorial.m_noticeWindow = false;
			NoticeWindowManager.GetInstance().Open();
		}
		else
		{
			UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
		}
		// After this, a new OpenTutorial call is needed before the steps can use m_tutorial again.
		m_tutorial = null;
	}
}
