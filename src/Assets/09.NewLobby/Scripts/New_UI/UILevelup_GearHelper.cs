using UnityEngine;
using Shared;

/// <summary>
/// 레벨업 창의 제트팩(장비) 부분
///  레벨업에 드는 골드를 보여 주고, 있으면 레벨업 버튼을 켠다
/// </summary>
public class UILevelup_GearHelper : MonoBehaviour
{
	public UILabel		m_textName;				// 이름
	public UISprite		m_imgGear;				// 아이콘

	public UIPanel		m_detailContentPanel;	// 상세 패널
	public UILabel		m_textDetail;			// 상세 문구

	public GameObject	m_ButtonLevelUp;		// 레벨업 버튼
	public UILabel		m_textGold;				// 골드

	public UILevelup_AniHelper m_LevelUpAniHelper;

	private string		m_strTid;

	public void OpenPanelDetail()
	{
		if (m_detailContentPanel != null)
		{
			TweenAlpha.Begin(m_detailContentPanel.gameObject, 0.1f, 1.0f);
		}
	}

	public void ClosePanelDetail()
	{
		if (m_detailContentPanel != null)
		{
			TweenAlpha.Begin(m_detailContentPanel.gameObject, 0.1f, 0.0f);
		}
	}

	/// <summary>
	/// 레벨업 화면
	/// </summary>
	public void SetData(string strTid)
	{
		Asset_GearData gearData = SetGearInfo(strTid);
		if (gearData == null)
		{
			return;
		}

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return;
		}

		CEquipData equipData = userData.EquipList.Find(e => e.EquipID == strTid);
		int level = (equipData != null) ? equipData.Level : 1;

		// 레벨별 비용 (장비 등급별)
		Asset_GearLevelData levelData = AssetTable.Instance.m_gearTable.GetAssetLevelData(level);
		if (levelData == null || levelData.m_listCost.Count == 0)
		{
			// 최대 레벨
			Asset_Common.SetActivityChildUI(m_ButtonLevelUp, false);
			return;
		}

		int grade = Mathf.Clamp(gearData.m_grade, 0, levelData.m_listCost.Count - 1);
		int cost = levelData.m_listCost[grade];

		if (m_textGold != null)
		{
			m_textGold.text = string.Format("{0:n0}", cost);
		}

		Asset_Common.SetActivityChildUI(m_ButtonLevelUp, userData.Money >= cost);
	}

	/// <summary>
	/// 상세 화면
	/// </summary>
	public void SetDataDetail(string strTid)
	{
		Asset_GearData gearData = SetGearInfo(strTid);
		if (gearData == null)
		{
			return;
		}

		OpenPanelDetail();
		if (m_textDetail != null)
		{
			m_textDetail.text = gearData.GetGearFunctionText();
			LocalizeManager.Instance.SetLabel(m_textDetail, -1);
		}
	}

	/// <summary>
	/// 튜토리얼 : 레벨업 버튼을 누를 수 있게
	/// </summary>
	public void ActiveTutorialLevelUp()
	{
		if (m_ButtonLevelUp == null)
		{
			return;
		}

		m_ButtonLevelUp.SetActive(true);
		Asset_Common.SetActivityChildUI(m_ButtonLevelUp, true);
	}

	/// <summary>
	/// 레벨업 버튼
	/// </summary>
	public void BtnLevelUp()
	{
		if (string.IsNullOrEmpty(m_strTid))
		{
			return;
		}

		NetManager.Instance.C2P_ReportUpgradeEquip(m_strTid, false);
	}

	private Asset_GearData SetGearInfo(string strTid)
	{
		m_strTid = strTid;

		Asset_GearData gearData = AssetTable.Instance.m_gearTable.GetAssetData(strTid);
		if (gearData == null)
		{
			return null;
		}

		if (m_imgGear != null)
		{
			m_imgGear.spriteName = gearData.m_iconName;
		}
		LocalizeManager.Instance.SetLabel(m_textName, gearData.m_nameTid);

		return gearData;
	}
}
