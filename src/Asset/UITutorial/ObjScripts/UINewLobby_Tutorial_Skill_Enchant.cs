/*
 * Runs a scripted enchant tutorial in the lobby, step by step. OpenTutorial checks the user, the
 * mode table and the enchant-tutorial condition skill, then calls Tutorial. Tutorial scrolls the
 * select panel to the enchant button and shows the first line of dialogue. Each StepN then resets
 * the shared helper, shows the next text id and passes the following step to the helper as a
 * callback, so the steps form a chain. m_tutorial and m_skillSlot hold state across that chain,
 * and CloseTutorial restores the lobby drag panel and clears m_tutorial.
 */
using System.Collections;
using System.Collections.Generic;
using Shared;
using UnityEngine;
using eModeType = Shared.CGameDefine.eModeType;

public class UINewLobby_Tutorial_Skill_Enchant : MonoBehaviour
{
	/// <summary>
	/// The first dialogue text id. Each SetTalk call post-increments it, so Tutorial and Step1 to
	/// Step11 show consecutive ids, twelve in all on a full run, and the field keeps its advanced
	/// value afterwards.
	/// </summary>
	public int m_startTextTid;
	private UINewLobby_Tutorial m_tutorial;
	public UIDraggablePanel m_dragPanelTeamSkill;
	public UIDraggablePanel m_dragPanelSelect;
	public Transform m_camera;
	public GameObject m_goButton_Enchant;
	public GameObject m_goButton_EnchantImage;
	public GameObject m_goStarCount;
	public GameObject m_goCurrentStarCount;
	public GameObject m_goEnchantDetailClose;
	public GameObject m_goEnchantClose;
	/// <summary>
	/// The slot that the current steps point at. Step4 sets it to slot 101, and Step10 and Step11
	/// replace it with slot 104.
	/// </summary>
	private SkillSlot m_skillSlot;

	/// <summary>
	/// Returns false, without touching any UI, whenever a precondition fails. It returns true only
	/// after the tutorial has started.
	/// </summary>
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
		if (!modeTable.IsOpenMode(CGameDefine.eModeType.UIEnchant, false))
		{
			return false;
		}
		if (!modeTable.IsOpenMode(CGameDefine.eModeType.EnchantTutorial, true))
		{
			return false;
		}
		Asset_ModeData data = modeTable.GetData(CGameDefine.eModeType.EnchantTutorial);
		if (data == null)
		{
			return false;
		}
		// A null skill skips both of the next checks, so the tutorial still runs. With
		// m_conditionValue 2, a skill at level 2 or higher stops the tutorial, while level 1 lets
		// it go on.
		Skill validSkill = SkillManager.GetInstance().GetValidSkill(data.m_conditionKey);
		if (validSkill != null && data.m_conditionValue <= validSkill.CurrentLevel)
		{
			return false;
		}
		// The user must be able to afford the skill in both Cash and Money (gold). Falling short
		// in either one cancels the tutorial.
		if (validSkill != null && (userData.Cash < validSkill.Cash || userData.Money < validSkill.Gold))
		{
			return false;
		}
		// m_tutorial must be set before Tutorial runs, since every step goes through
		// m_tutorial.m_helper.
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
		m_dragPanelSelect.ResetPosition();
		Vector4 clipRange = m_dragPanelSelect.panel.clipRange;
		Vector3 localPosition = m_dragPanelSelect.transform.localPosition;
		// Gets the enchant button's position in camera-local space. Its x value becomes the
		// horizontal scroll target.
		Vector3 vector = m_camera.InverseTransformPoint(m_goButton_Enchant.transform.position);
		// Caps x so that x plus half the screen width never passes clipRange.z. For example, with
		// a width of 1280, clipRange.z of 2000 and a button at x 1500, 1500 + 640 = 2140 is over
		// the limit, so x becomes 1360.
		if (vector.x + (float)Screen.width * 0.5f > clipRange.z)
		{
			vector.x = clipRange.z - (float)Screen.width * 0.5f;
		}
		// The panel moves by -x and the clip centre moves by +x, so the visible window stays where
		// it is on screen while showing content around the button.
		localPosition.x = 0f - vector.x;
		clipRange.y = 0f;
		m_dragPanelSelect.panel.transform.localPosition = localPosition;
		clipRange.x = vector.x;
		m_dragPanelSelect.panel.clipRange = clipRange;
		m_tutorial.OpenPanels();
		m_tutorial.m_helper.SetTalkNpc("Npc_02");
		// Clears the lobby drag panel for the length of the tutorial. CloseTutorial restores
		// m_dragPanelSelectMode.
		UILobbyManager.Instance.SetDragPanel(null);
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.ActiveNextButton(Step1);
	}

	private void Step1(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// The drag component on the button is turned off while the button is the tutorial target.
		// Step2 turns it back on.
		UIDragPanelContents component = m_goButton_Enchant.GetComponent<UIDragPanelContents>();
		if ((bool)component)
		{
			component.enabled = false;
		}
		// Step2 is passed as the button's callback, so the chain goes on through the button rather
		// than the next button. The image is moved along with it, with no callback.
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_Enchant, Step2, false);
		m_tutorial.m_helper.MoveTutorialObj(m_goButton_EnchantImage, null, false);
		m_tutorial.m_helper.ActivePointIcon(m_goButton_Enchant);
	}

	private void Step2(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		UIDragPanelContents component = m_goButton_Enchant.GetComponent<UIDragPanelContents>();
		if ((bool)component)
		{
			component.enabled = true;
		}
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.MoveTutorialObj(m_goStarCount, null, false);
		m_tutorial.m_helper.ActiveNextButton(Step3);
	}

	private void Step3(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.MoveTutorialObj(m_goCurrentStarCount, null, false);
		m_tutorial.m_helper.ActiveNextButton(Step4);
	}

	private void Step4(GameObject go)
	{
		// Slot 101 is the skill used for the rest of this part. If it is missing, the method
		// returns before any helper call, and no next step is registered.
		m_skillSlot = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(101);
		if (m_skillSlot == null)
		{
			return;
		}
		m_dragPanelTeamSkill.ResetPosition();
		Vector4 clipRange = m_dragPanelTeamSkill.panel.clipRange;
		Vector3 localPosition = m_dragPanelTeamSkill.transform.localPosition;
		// The slot's parent y value drives the vertical scroll. The panel moves to -y, and the
		// clip centre y becomes y plus half of the old clip y. For example, with a clip y of 40
		// and a parent y of -300, the panel y is 300 and the clip y is -300 + 20 = -280.
		Vector3 localPosition2 = m_skillSlot.transform.parent.transform.localPosition;
		localPosition.y = 0f - localPosition2.y;
		clipRange.x = 0f;
		m_dragPanelTeamSkill.panel.transform.localPosition = localPosition;
		float num = clipRange.y * 0.5f;
		clipRange.y = localPosition2.y + num;
		m_dragPanelTeamSkill.panel.clipRange = clipRange;
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// This has the same enable and disable pairing as Step1 and Step2, here on the slot's
		// detail object. Step5 turns it back on.
		UIDragPanelContents component = m_skillSlot.m_GameObjectDetail.GetComponent<UIDragPanelContents>();
		if (component != null)
		{
			component.enabled = false;
		}
		m_tutorial.m_helper.MoveTutorialObj(m_skillSlot.m_GameObjectDetail, Step5, false);
		m_tutorial.m_helper.ActivePointIcon(m_skillSlot.m_GameObjectDetail);
	}

	private void Step5(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		UIDragPanelContents component = m_skillSlot.m_GameObjectDetail.GetComponent<UIDragPanelContents>();
		if (component != null)
		{
			component.enabled = true;
		}
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// Highlights the lobby's skill info helper as an object to read, with no callback. The
		// next button moves on to Step6.
		m_tutorial.m_helper.MoveTutorialObj(UILobbyManager.Instance.m_SkillInfoHelper.gameObject, null, false);
		m_tutorial.m_helper.ActiveNextButton(Step6);
	}

	private void Step6(GameObject go)
	{
		// Only the next button is reset here, unlike the ResetAll used in the steps around it. The
		// close target is set through NextTutorialObj instead of MoveTutorialObj.
		m_tutorial.m_helper.ResetNextButton();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		m_tutorial.m_helper.NextTutorialObj(m_goEnchantDetailClose, Step7);
		m_tutorial.m_helper.ActivePointIcon(m_goEnchantDetailClose);
	}

	private void Step7(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		// m_skillSlot was set in Step4. If it is null now, the text is still shown, but no
		// callback is registered.
		if (!(m_skillSlot == null))
		{
			m_tutorial.m_helper.MoveTutorialObj(m_skillSlot.m_priceButton, Step8, false);
			m_tutorial.m_helper.ActivePointIcon(m_skillSlot.m_priceButton);
		}
	}

	private void Step8(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		if (!(m_skillSlot == null))
		{
			m_tutorial.m_helper.MoveTutorialObj(m_skillSlot.m_buyButton, Step9, false);
			m_tutorial.m_helper.ActivePointIcon(m_skillSlot.m_buyButton);
		}
	}

	private void Step9(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		SkillSlot skill = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(101);
		SkillSlot skill2 = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(102);
		SkillSlot skill3 = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(103);
		// All three slots (101, 102, 103) must exist. Their buy and price colliders are switched
		// off so they can be shown without being pressed. If any slot is missing, only the text
		// changes.
		if (!(skill == null) && !(skill2 == null) && !(skill3 == null))
		{
			Asset_Common.SetActivityBoxColl(skill.m_buyButton, false);
			Asset_Common.SetActivityBoxColl(skill.m_priceButton, false);
			Asset_Common.SetActivityBoxColl(skill2.m_buyButton, false);
			Asset_Common.SetActivityBoxColl(skill2.m_priceButton, false);
			Asset_Common.SetActivityBoxColl(skill3.m_buyButton, false);
			Asset_Common.SetActivityBoxColl(skill3.m_priceButton, false);
			m_tutorial.m_helper.MoveTutorialObj(skill.gameObject, null, false);
			m_tutorial.m_helper.MoveTutorialObj(skill2.gameObject, null, false);
			m_tutorial.m_helper.MoveTutorialObj(skill3.gameObject, null, false);
			m_tutorial.m_helper.ActiveNextButton(Step10);
		}
	}

	private void Step10(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		m_tutorial.m_helper.SetTalk(m_startTextTid++);
		SkillSlot skill = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(101);
		SkillSlot skill2 = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(102);
		SkillSlot skill3 = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(103);
		if (!(skill == null) && !(skill2 == null) && !(skill3 == null))
		{
			// Switches the colliders turned off in Step9 back on before moving to slot 104. Slot
			// 104's buy button is turned off in its turn, and Step11 turns it back on.
			Asset_Common.SetActivityBoxColl(skill.m_buyButton, true);
			Asset_Common.SetActivityBoxColl(skill.m_priceButton, true);
			Asset_Common.SetActivityBoxColl(skill2.m_buyButton, true);
			Asset_Common.SetActivityBoxColl(skill2.m_priceButton, true);
			Asset_Common.SetActivityBoxColl(skill3.m_buyButton, true);
			Asset_Common.SetActivityBoxColl(skill3.m_priceButton, true);
			m_skillSlot = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(104);
			if (!(m_skillSlot == null))
			{
				Asset_Common.SetActivityBoxColl(m_skillSlot.m_buyButton, false);
				m_tutorial.m_helper.MoveTutorialObj(m_skillSlot.gameObject, null, false);
				m_tutorial.m_helper.ActiveNextButton(Step11);
			}
		}
	}

	private void Step11(GameObject go)
	{
		m_tutorial.m_helper.ResetAll();
		// Slot 104 is fetched again here instead of relying on the value from Step10.
		m_skillSlot = UILobbyManager.Instance.m_SkillSlotContorl.GetSkill(104);
		if (!(m_skillSlot == null))
		{
			Asset_Common.SetActivityBoxColl(m_skillSlot.m_buyButton, true);
			m_tutorial.m_helper.SetTalk(m_startTextTid++);
			m_tutorial.m_helper.MoveTutorialObj(m_goEnchantClose, CloseTutorial, false);
			m_tutorial.m_helper.ActivePointIcon(m_goEnchantClose);
		}
	}

	private void CloseTutorial(GameObject go)
	{
		UILobbyManager instance = UILobbyManager.Instance;
		// Restores the drag panel that Tutorial cleared.
		instance.SetDragPanel(instance.m_dragPanelSelectMode);
		m_tutorial.m_helper.ResetAll();
		m_tutorial.ClosePanels();
		// When the tutorial was opened from a notice window, the flag is cleared. The notice
		// window reopens only if it has a pending action; otherwise the lobby's auto-open UI runs,
		// just as it does when the flag is not set.
		if (m_tutorial.m_noticeWindow)
		{
			m_tutorial.m_noticeWindow = false;
			if (NoticeWindowManager.GetInstance().HasAction())
			{
				NoticeWindowManager.GetInstance().Open();
			}
			else
			{
				UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
			}
		}
		else
		{
			UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
		}
		// Clearing m_tutorial means OpenTutorial must run again before any step can run.
		m_tutorial = null;
	}
}
