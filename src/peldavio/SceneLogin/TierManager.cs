using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

// 시즌 순위 백분률로 티어를 정한다 (TierTable.xml)
public class TierManager : Singleton<TierManager>
{
	// 티어가 바뀌었을 때 (티어 표시 갱신)
	public static Action Action_Update = delegate { };

	// 백분률 상한이 작은(높은 티어) 순서
	private List<Tier_Detail> m_tierList = new List<Tier_Detail>();

	private void LoadTable()
	{
		m_tierList.Clear();

		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "TierTable");
		if (ta == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/TierTable");
			return;
		}

		XmlDocument doc = RyXmlTools.loadXml(ta);
		XmlNodeList nodeList = doc.GetElementsByTagName("TierList");
		if (nodeList.Count != 1)
			return;

		foreach (XmlNode node in nodeList[0].ChildNodes)
		{
			if (node.NodeType == XmlNodeType.Comment)
				continue;

			Tier_Detail tier = new Tier_Detail();
			tier.ID = int.Parse(node.Attributes["id"].Value);
			tier.Rate = float.Parse(node.Attributes["rate"].Value, System.Globalization.CultureInfo.InvariantCulture);
			tier.SpriteName = node.Attributes["sprite"].Value;
			m_tierList.Add(tier);
		}

		m_tierList.Sort((a, b) => a.Rate.CompareTo(b.Rate));
	}

	// 내 티어 (bSeason : 이번 시즌, 아니면 지난 시즌)
	public Tier_Detail GetTier(bool bSeason)
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		float rate = -1f;
		if (userData != null)
		{
			rate = bSeason ? userData.SeasonRankRate : userData.LastSeasonRankRate;
		}
		return GetTierByRate(rate);
	}

	// 다른 유저의 티어 : 시즌 점수가 없으면 순위가 없는 것으로 본다
	public Tier_Detail GetTier(bool bSeason, float rate, int score)
	{
		return GetTierByRate(score > 0 ? rate : -1f);
	}

	// 백분률이 상한 안에 드는 가장 높은 티어, 순위가 없으면(음수) 가장 낮은 티어
	private Tier_Detail GetTierByRate(float rate)
	{
		if (m_tierList.Count == 0)
			LoadTable();

		if (m_tierList.Count == 0)
			return null;

		if (rate >= 0f)
		{
			for (int i = 0; i < m_tierList.Count; ++i)
			{
				if (rate <= m_tierList[i].Rate)
					return m_tierList[i];
			}
		}

		return m_tierList[m_tierList.Count - 1];
	}

	// 엠블럼과 단계 숫자를 표시한다
	public static void SetTierFrame(Tier_Detail tier, UISprite sprite, UILabel label, bool bPixelPerfect)
	{
		if (tier == null)
			return;

		if (sprite != null)
		{
			sprite.spriteName = tier.SpriteName;
			if (bPixelPerfect)
				sprite.MakePixelPerfect();
		}

		if (label != null)
		{
			label.enabled = tier.Step > 0;
			label.text = tier.Step.ToString();
		}
	}
}
