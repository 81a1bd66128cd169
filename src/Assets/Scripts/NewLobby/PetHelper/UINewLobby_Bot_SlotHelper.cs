using UnityEngine;

/// <summary>
/// 보조로봇 목록의 슬롯 하나
///  보유한 보조로봇은 레벨 / 선택 (m_unlockHelper), 없는 보조로봇은 잠금 / 구입 (m_lockHelper)
/// </summary>
public class UINewLobby_Bot_SlotHelper : MonoBehaviour
{
	public UISprite m_spriteBotIcon;
	public UILabel m_labelName;

	public UINewLobby_Bot_Slot_LockHelper m_lockHelper;
	public UINewLobby_Bot_Slot_UnlockHelper m_unlockHelper;

	private Asset_BotData m_botData = null;

	public void SetBotInfo(Asset_BotData botData)
	{
		if (botData == null)
		{
			return;
		}

		m_botData = botData;

		if (m_spriteBotIcon != null)
		{
			m_spriteBotIcon.spriteName = botData.m_iconName;
		}

		LocalizeManager.Instance.SetLabel(m_labelName, botData.m_nameTid);

		Shared.CUserData userData = NetManager.Instance.UserData;
		Shared.CPetData petData = (userData != null) ? userData.GetPetData(botData.m_tid) : null;
		bool own = (petData != null);

		if (m_lockHelper != null)
		{
			m_lockHelper.gameObject.SetActive(!own);
		}
		if (m_unlockHelper != null)
		{
			m_unlockHelper.gameObject.SetActive(own);
		}

		int level = own ? petData.Level : 1;
		string buffDesc = AssetTable.Instance.m_buffTable.GetBuffDesc(level, botData.m_buffTID);

		if (own)
		{
			if (m_unlockHelper != null)
			{
				m_unlockHelper.SetData(botData.m_tid, level);
				SetBuffText(m_unlockHelper.m_textBuff, buffDesc);
			}
		}
		else
		{
			if (m_lockHelper != null)
			{
				m_lockHelper.SetData(botData);
				SetBuffText(m_lockHelper.m_textBuff, buffDesc);
			}
		}
	}

	private void SetBuffText(UILabel label, string text)
	{
		if (label == null)
		{
			return;
		}

		label.text = text;
		LocalizeManager.Instance.SetLabel(label, -1);
	}

	/// <summary>
	/// 구입 버튼 원래대로
	/// </summary>
	public void ResetButtonstate()
	{
		if (m_lockHelper != null && m_lockHelper.gameObject.activeSelf)
		{
			m_lockHelper.ResetButtonstate();
		}
	}

	/// <summary>
	/// 튜토리얼 중에는 버튼을 막는다
	/// </summary>
	public void ActivityButton(bool bActivity)
	{
		if (m_unlockHelper != null)
		{
			m_unlockHelper.ActivityButton(bActivity);
		}
	}

	/// <summary>
	/// 컬러 아이콘으로 표시
	/// </summary>
	public void ChangeImage(bool bChange)
	{
		if (m_botData == null || m_spriteBotIcon == null)
		{
			return;
		}

		m_spriteBotIcon.spriteName = bChange ? string.Format("{0}{1}", m_botData.m_iconName, "_On") : m_botData.m_iconName;
	}
}
