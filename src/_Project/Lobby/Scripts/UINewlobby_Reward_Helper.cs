using System.Collections.Generic;
using UnityEngine;
using Shared;

/// <summary>
/// 로비 보상 알림창 (Lobby_Reward)
///  - 팀 레벨업 (SetLevelUp)
///  - 우편함에 받을 보상이 있음 (CheckMail)
/// </summary>
public class UINewlobby_Reward_Helper : MonoBehaviour
{
	public GameObject	m_goLevelUp;		// 레벨업 내용
	public UILabel		m_labelLevel;
	public GameObject	m_goMail;			// 보상 우편 내용
	public UILabel		m_labelMailCount;

	public void SetLevelUp(int level)
	{
		Open(true);

		if (m_labelLevel != null)
		{
			m_labelLevel.text = level.ToString();
		}
	}

	/// <summary>
	/// 우편함에 보상이 든 우편이 있으면 알린다
	/// </summary>
	/// <returns>열었으면 true</returns>
	public bool CheckMail()
	{
		CMailboxData mailbox = NetManager.Instance.MailboxData;
		if (mailbox == null)
		{
			return false;
		}

		int count = 0;
		foreach (KeyValuePair<byte[], CMailData> pair in mailbox.MailList)
		{
			if (pair.Value != null && pair.Value.AssetList.Count > 0)
			{
				++count;
			}
		}

		if (count <= 0)
		{
			return false;
		}

		Open(false);

		if (m_labelMailCount != null)
		{
			m_labelMailCount.text = string.Format("{0:n0}", count);
		}
		return true;
	}

	private void Open(bool levelUp)
	{
		if (m_goLevelUp != null)
		{
			m_goLevelUp.SetActive(levelUp);
		}
		if (m_goMail != null)
		{
			m_goMail.SetActive(!levelUp);
		}

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Reward, true);
	}

	/// <summary>
	/// 확인 버튼
	/// </summary>
	public void Close()
	{
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Reward, false);

		if (UILobbyManager.Instance.IsAutoOpening())
		{
			UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
		}
	}
}
