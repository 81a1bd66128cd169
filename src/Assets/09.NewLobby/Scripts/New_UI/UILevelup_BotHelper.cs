using UnityEngine;
using Shared;

/// <summary>
/// 레벨업 창의 보조로봇 부분
///  레벨업에 드는 부품(하급 / 중급 / 상급)과 골드를 보여 주고, 모두 있으면 레벨업 버튼을 켠다
/// </summary>
public class UILevelup_BotHelper : MonoBehaviour
{
	public UILabel		m_textName;				// 이름
	public UISprite		m_imgBot;				// 아이콘

	public UIPanel		m_detailContentPanel;	// 상세 패널
	public UILabel		m_textDetail;			// 상세 문구

	public GameObject	m_ButtonLevelUp;		// 레벨업 버튼
	public UILabel		m_textLowCount;			// 하급 부품 (보유 / 필요)
	public UILabel		m_textHighCount;		// 중급 부품
	public UILabel		m_textBestCount;		// 상급 부품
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
		Asset_BotData botData = SetBotInfo(strTid);
		if (botData == null)
		{
			return;
		}

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return;
		}

		CPetData petData = userData.GetPetData(strTid);
		int level = (petData != null) ? petData.Level : 1;

		Asset_BotLevelData levelData = AssetTable.Instance.m_botTable.GetAssetLevelData(botData.m_gradeType, level);
		if (levelData == null)
		{
			// 최대 레벨
			Asset_Common.SetActivityChildUI(m_ButtonLevelUp, false);
			return;
		}

		int lowCount = GetPartsCount(userData, levelData.m_normalTid1) + GetPartsCount(userData, levelData.m_normalTid2);
		int highCount = GetPartsCount(userData, levelData.m_highTid);
		int bestCount = GetPartsCount(userData, levelData.m_bestTid);

		SetCountText(m_textLowCount, lowCount, levelData.m_lowCount);
		SetCountText(m_textHighCount, highCount, levelData.m_highCount);
		SetCountText(m_textBestCount, bestCount, levelData.m_bestCount);
		if (m_textGold != null)
		{
			m_textGold.text = string.Format("{0:n0}", levelData.m_gold);
		}

		bool enough = lowCount >= levelData.m_lowCount
			&& highCount >= levelData.m_highCount
			&& bestCount >= levelData.m_bestCount
			&& userData.Money >= levelData.m_gold;

		Asset_Common.SetActivityChildUI(m_ButtonLevelUp, enough);
	}

	/// <summary>
	/// 상세 화면
	/// </summary>
	public void SetDataDetail(string strTid)
	{
		Asset_BotData botData = SetBotInfo(strTid);
		if (botData == null)
		{
			return;
		}

		OpenPanelDetail();
		LocalizeManager.Instance.SetLabel(m_textDetail, botData.m_textTID);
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

		NetManager.Instance.C2P_ReportUpgradePet(m_strTid);
	}

	private Asset_BotData SetBotInfo(string strTid)
	{
		m_strTid = strTid;

		Asset_BotData botData = AssetTable.Instance.m_botTable.GetAssetData(strTid);
		if (botData == null)
		{
			return null;
		}

		if (m_imgBot != null)
		{
			m_imgBot.spriteName = botData.m_iconName;
		}
		LocalizeManager.Instance.SetLabel(m_textName, botData.m_nameTid);

		return botData;
	}

	private int GetPartsCount(CUserData userData, string itemID)
	{
		if (string.IsNullOrEmpty(itemID))
		{
			return 0;
		}

		CItemData item = userData.PartsItemList.Find(e => e.ItemID == itemID);
		return (item != null) ? item.Count : 0;
	}

	private void SetCountText(UILabel label, int have, int need)
	{
		if (label == null)
		{
			return;
		}

		label.gameObject.SetActive(need > 0);
		label.text = string.Format("{0:n0} / {1:n0}", have, need);
	}
}
