/*
 * Jetpack achievement slot: it looks up the gear entry by JetpackID to show its icon and to put
 * its localized name into the description template, and it also shows the cash and trophy amounts
 * and the complete state. Localization runs on enable and on SetData, and it is skipped until an
 * achievement has been set.
 */
using UnityEngine;

public class WorldChallenge_AchievementSlot_Jetpack : WorldChallenge_AchievementSlot {
	public UISprite m_SpriteJetpack;
	public UILabel m_LabelCash;
	public UILabel m_LabelTrophy;

	private WorldChallenge_Achievement_Jetpack m_Achievement;

	void OnEnable() {
		OnLocalize();
	}

	void OnLocalize() {
		if (m_Achievement == null) {
			return;
		}
		// The icon and description change only when JetpackID is non-empty, the gear table exists
		// and the ID is found; otherwise they keep their previous contents.
		if (!string.IsNullOrEmpty(m_Achievement.JetpackID)) {
			Asset_Gear _Setting = AssetTable.Instance.m_gearTable;
			if (_Setting == null) {
				return;
			}
			Asset_GearData _Data = _Setting.GetAssetData(m_Achievement.JetpackID);
			if (_Data != null) {
				m_SpriteJetpack.spriteName = _Data.m_iconName;
				LocalizeManager Localize = LocalizeManager.Instance;
				m_LabelDesc.font = Localize.GetFont();
				// The gear's localized name replaces the name placeholder in the achievement's own
				// description text.
				m_LabelDesc.text = Asset_Common.GetReplaceTextName(Localize.GetText(m_Achievement.Desctid, false), LocalizeManager.Instance.GetText(_Data.m_nameTid, false));
			}
		}
	}

	override public void SetData (WorldChallenge_Achievement _Achievement) {
		m_Achievement = _Achievement as WorldChallenge_Achievement_Jetpack;
		OnLocalize();
		m_LabelCash.text = string.Format("{0:n0}", m_Achievement.Cash);
		m_LabelTrophy.text = string.Format("{0:n0}", m_Achievement.Trophy);
		m_GameObjectCompelete.SetActive(m_Achievement.Complete);
		if (_Achievement.Complete) {
			m_SpriteBG.spriteName = "UI_Ranking_Reward_List_Bg2";
		}
	}
}

public class WorldChallenge_Achievement_Jetpack : WorldChallenge_Achievement {
	public string JetpackID;
	public int Cash;
	public int Trophy;
}
