using System;
using System.Collections;
using UnityEngine;
using Shared;

/// <summary>
/// 출석 이벤트 UI (DailyEventTable : 날마다 캐시 / 골드 / 하트)
///  받은 날까지는 도장(m_rewardGet), 오늘 받은 보상은 펀칭 연출
/// </summary>
public class UINewLobby_DailyEventHelper : MonoBehaviour
{
	public GameObject[]		m_reward;				// 날마다 보상
	public GameObject[]		m_rewardGet;			// 받은 보상 (도장)
	public UILabel[]		m_labelDays;			// 몇일차
	public UILabel[]		m_labelCount;			// 보상 갯수
	public UISprite[]		m_spriteIcon;			// 보상 이미지
	public UILabel			m_labelRemainTime;		// 이벤트 끝까지 남은 시간
	public GameObject		m_buttonOk;				// 확인

	public float			m_punchTime;			// 펀칭 시간
	public float			m_punchDelayTime;		// 펀칭 딜레이 시간
	public Vector3			m_punchAmount = Vector3.zero;

	public string			m_nameGetCash = "UI_Icon_cristal";
	public string			m_nameGetGold = "UI_Icon_coin";
	public string			m_nameGetHeart = "UI_Icon_heart";

	// 보상 받은 날수
	private int				m_getDay = 0;

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// 열기
	/// </summary>
	/// <param name="next">true 면 오늘 받은 보상 연출</param>
	/// <returns>보여줄 것이 없으면 false</returns>
	public bool OpenUI(bool next)
	{
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null || userData.DailyEventCount <= 0)
		{
			return false;
		}

		CancelInvoke();

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_DailyEvent, true);

		SetData(userData.DailyEventCount, next);
		SetRemainTime();

		return true;
	}

	/// <summary>
	/// 닫기
	/// </summary>
	public void Close()
	{
		CancelInvoke();
		StopAllCoroutines();

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_DailyEvent, false);

		if (UILobbyManager.Instance.IsAutoOpening())
		{
			UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
		}
	}

	private void SetData(int days, bool next)
	{
		AssetTable_DailyEvent table = AssetTable.Instance.m_dailyEventTable;
		if (table == null)
		{
			return;
		}

		LocalizeManager localManager = LocalizeManager.Instance;
		string firstDayStr = localManager.GetText(7001060);
		string otherDayStr = localManager.GetText(7001004);

		// 오늘 받은 날 (next 면 연출로 보여줄 날)
		m_getDay = next ? days - 1 : days;

		for (int i = 0; i < m_reward.Length; ++i)
		{
			Asset_DailyEventData data = table.GetData(i + 1);
			if (data == null)
			{
				continue;
			}

			m_reward[i].SetActive(i >= m_getDay);

			if (m_rewardGet.Length > i)
			{
				m_rewardGet[i].SetActive(i < m_getDay);
			}

			if (m_labelDays.Length > i)
			{
				m_labelDays[i].text = Asset_Common.GetReplaceTextNum(i == 0 ? firstDayStr : otherDayStr, data.m_days.ToString()).ToUpper();
				m_labelDays[i].font = localManager.GetFont();
			}

			SetIconCount(data, i);
		}

		CancelInvoke("GetReward");
		if (next)
		{
			Invoke("GetReward", m_punchDelayTime);

			Asset_Common.SetActivityChildUI(m_buttonOk, false);
			Invoke("ButtonActive", m_punchDelayTime + 0.3f);
		}
	}

	private void SetIconCount(Asset_DailyEventData data, int index)
	{
		string iconName = m_nameGetCash;
		int amount = data.m_cash;
		if (data.m_gold > 0)
		{
			iconName = m_nameGetGold;
			amount = data.m_gold;
		}
		else if (data.m_heart > 0)
		{
			iconName = m_nameGetHeart;
			amount = data.m_heart;
		}

		if (m_spriteIcon.Length > index)
		{
			m_spriteIcon[index].spriteName = iconName;
		}

		if (m_labelCount.Length > index)
		{
			m_labelCount[index].text = string.Format("X{0:n0}", amount);
		}
	}

	/// <summary>
	/// 오늘 받은 보상 펀칭
	/// </summary>
	private void GetReward()
	{
		if (m_rewardGet == null || m_rewardGet.Length <= m_getDay || m_getDay < 0)
		{
			return;
		}

		GameObject goGet = m_rewardGet[m_getDay];
		goGet.SetActive(true);

		UICommon_TweenPunchScale2 punchScale = goGet.GetComponent<UICommon_TweenPunchScale2>();
		if (punchScale == null)
		{
			punchScale = goGet.AddComponent<UICommon_TweenPunchScale2>();
		}

		punchScale.m_punchAmount = m_punchAmount;
		punchScale.m_punchTime = m_punchTime;
		punchScale.DoTweenPunchScale();
	}

	private void ButtonActive()
	{
		Asset_Common.SetActivityChildUI(m_buttonOk, true);
	}

	private void SetRemainTime()
	{
		if (m_labelRemainTime == null)
		{
			return;
		}

		StopCoroutine("UpdateRemainTime");
		StartCoroutine("UpdateRemainTime");
	}

	IEnumerator UpdateRemainTime()
	{
		DateTime endTime;
		if (!EventManager.GetInstance().IsDailyEventData(out endTime))
		{
			m_labelRemainTime.text = string.Empty;
			yield break;
		}

		LocalizeManager localManager = LocalizeManager.Instance;
		string remainText = localManager.GetText(7001009);
		string remainDayText = localManager.GetText(7001007);

		while (true)
		{
			TimeSpan remainTime = endTime - DateTime.UtcNow;

			if (remainTime.Days == 0)
			{
				m_labelRemainTime.text = string.Format("{0} {1:00}:{2:00}:{3:00}", remainText, remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			}
			else
			{
				m_labelRemainTime.text = Asset_Common.GetReplaceTextNum(remainDayText, remainTime.Days.ToString());
			}

			yield return new WaitForSeconds(1.0f);
		}
	}
}
