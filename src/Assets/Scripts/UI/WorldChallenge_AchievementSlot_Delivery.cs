/*
 * Delivery achievement slot: it fills the description with ArriveID put into a localized template,
 * shows the cash and trophy amounts and a number sprite, and marks completed entries. The
 * description is refilled on each enable and on SetData, and a guard keeps it from running before
 * any data has been set.
 */
using UnityEngine;

public class WorldChallenge_AchievementSlot_Delivery : WorldChallenge_AchievementSlot {

	public UILabel m_LabelCash;
	public UILabel m_LabelTrophy;
	public UISprite m_SpriteNumber;
	private WorldChallenge_Achievement_Delivery m_Achievement;
	private static string[] m_NumberName = {"UI_Area_1Txt", "UI_Area_2Txt", "UI_Area_3Txt"};

	void OnEnable() {
		OnLocalize();
	}

	void OnLocalize() {
		// OnEnable can run before SetData, when no achievement is stored yet.
		if (m_Achievement == null) {
			return ;
		}
		LocalizeManager Localize = LocalizeManager.Instance;
		m_LabelDesc.font = Localize.GetFont();
		m_LabelDesc.text = Asset_Common.GetReplaceTextNum(Localize.GetText(m_Achievement.Desctid, false), m_Achievement.ArriveID.ToString());
	}

	override public void SetData (WorldChallenge_Achievement _Achievement) {
		m_Achievement = _Achievement as WorldChallenge_Achievement_Delivery;
		OnLocalize();
		m_LabelCash.text = string.Format("{0:n0}", m_Achievement.Cash);
		m_LabelTrophy.text = string.Format("{0:n0}", m_Achievement.Trophy);
		m_GameObjectCompelete.SetActive(m_Achievement.Complete);
		// ArriveID must be 1 to 3; for example, ArriveID 2 selects m_NumberName[1].
		m_SpriteNumber.spriteName = m_NumberName[(m_Achievement.ArriveID - 1)];
		// Only completed entries change the background; otherwise the prefab's sprite stays.
		if (_Achievement.Complete) {
			m_SpriteBG.spriteName = "UI_Ranking_Reward_List_Bg2";
		}
	}
}

public class WorldChallenge_Achievement_Delivery : WorldChallenge_Achievement {
	public int ArriveID;
	public int Cash;
	public int Trophy;
}
