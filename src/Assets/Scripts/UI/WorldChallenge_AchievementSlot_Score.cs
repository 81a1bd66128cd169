/*
 * Score achievement slot: it puts the formatted score into a fixed localized template, shows the
 * money amount and marks completed entries. The text is refreshed on enable and on SetData once
 * data exists.
 */
using UnityEngine;

public class WorldChallenge_AchievementSlot_Score : WorldChallenge_AchievementSlot {

	public UILabel m_LabelMoney;
	private WorldChallenge_Achievement_Score m_Achievement;

	void OnEnable() {
		OnLocalize();
	}

	void OnLocalize() {
		if (m_Achievement == null) {
			return;
		}
		LocalizeManager Localize = LocalizeManager.Instance;
		m_LabelDesc.font = Localize.GetFont();
		// The template comes from a fixed text ID, not from Desctid, and the score is grouped, so
		// 50000 appears as "50,000" under an English culture.
		m_LabelDesc.text = Asset_Common.GetReplaceTextNum(Localize.GetText(8001045, false), string.Format("{0:n0}", m_Achievement.Score));
	}

	override public void SetData (WorldChallenge_Achievement _Achievement) {
		m_Achievement = _Achievement as WorldChallenge_Achievement_Score;
		OnLocalize();
		m_LabelMoney.text = string.Format("{0:n0}", m_Achievement.Money);
		m_GameObjectCompelete.SetActive(m_Achievement.Complete);
		// Only completed entries switch to the alternate background sprite.
		if (_Achievement.Complete) {
			m_SpriteBG.spriteName = "UI_Ranking_Reward_List_Bg2";
		}
	}
}

public class WorldChallenge_Achievement_Score : WorldChallenge_Achievement {
	public int Score;
	public int Money;
}
