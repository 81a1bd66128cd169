/*
 * Decides whether a stage is a bonus stage and, when the player's total stars fall short of what
 * it needs, shows a lock popup next to that stage for two seconds. CheckLock is the entry point.
 * SetAchieveStar stores the needed and achieved star counts in fields and fills the labels;
 * CheckLock compares those fields. SetLockPopup places m_LockObj using the stage position stored
 * in the friend info's m_stageInfoDic.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_StageInfo_Bonus_Helper : MonoBehaviour
{
	public GameObject m_LockObj;
	public UILabel m_labelOpen;
	public UILabel m_labelStar;

	protected short m_bonusStageTid = 0;
	protected int m_achieveTotalStarCount = 0;
	protected int m_bonusNeedStarCount = 0;

	public bool IsBonusStage(short stageTid)
	{
		// A missing table, map or stage entry all yield false, so unknown stages count as ordinary
		// ones.
		if( AssetTable.Instance.m_StageTable == null )
			return false;

		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if( stageMap == null )
			return false;

		StageMapData stageMapData = stageMap.GetStageMapData(stageTid);
		if( stageMapData == null )
			return false;

		if( stageMapData.m_stageType == Asset_Common.StageType.Stage_Bonus )
			return true;

		return false;
	}

	private void SetAchieveStar(short bonusStageTid)
	{
		m_bonusStageTid = bonusStageTid;

		// If the map or stage data is missing, this returns early and the counts keep their
		// previous values, which CheckLock then compares.
		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if( stageMap == null )
			return;

		StageMapData stageMapData = stageMap.GetStageMapData(m_bonusStageTid);
		if( stageMapData == null )
			return;

		m_bonusNeedStarCount = stageMapData.m_needStar_TotalCount;

		m_achieveTotalStarCount = UILobbyManager.Instance.m_uiStageMapManager.GetAchieveTotalStar();

        LocalizeManager localizeManager = LocalizeManager.Instance;
        localizeManager.SetLabel(m_labelOpen, 3024);
        // For example, 12 stars achieved against 15 needed shows "12 / 15".
        m_labelStar.text = string.Format("{0} / {1}", m_achieveTotalStarCount, m_bonusNeedStarCount);
    }

	private void SetLockPopup()
	{
		UINewLobby_My_Info uiInfo = UILobbyManager.Instance.m_uiMyInfo;
		if( uiInfo == null )
			return;

		UINewLobby_Friend_Control uiFriendInfo = UILobbyManager.Instance.m_uiFriendInfo;
		if( uiFriendInfo == null )
			return;

		// The dictionary indexer throws if no stage node registered this TID. The popup is placed
		// 130 units below the stage's stored position.
		Vector3 pos = uiFriendInfo.m_stageInfoDic[m_bonusStageTid];
		pos.y -= 130f;

		m_LockObj.transform.localPosition = pos;
	}

	private IEnumerator ActiveLockPopup()
	{
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_LockPopUp, true);

		// The popup panel stays active for two seconds and is then switched off.
		yield return new WaitForSeconds(2f);
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_LockPopUp, false);
	}

	public void CheckLock(short bonusStageTid)
	{
		SetAchieveStar(bonusStageTid);

		// The lock shows only when the need exceeds the stars achieved; equal counts, such as 15
		// and 15, show no popup.
		if( m_bonusNeedStarCount > m_achieveTotalStarCount ) {
			SetLockPopup();

			StartCoroutine(ActiveLockPopup());
		}
	}
}
