/*
 * Fills a skill's info popup when it is enabled: icon, background, name, max level and
 * description. It uses the key given by SetKey, and does nothing while the key is still -1.
 */
using UnityEngine;

public class SkillInfo_Helper : MonoBehaviour
{
	public UISprite m_SpriteIcon;
	public UISprite m_SpriteBG;
	public UILabel m_LabelName;
	public UILabel m_LabelLevel;
	public UILabel m_LabelDesc;

	private int m_Key = -1;

	public void SetKey(int _Key)
	{
		m_Key = _Key;
	}

	void OnEnable()
	{
		if (m_Key == -1)
		{
			return;
		}

		Skill _Sk = SkillManager.GetInstance().GetSkill(m_Key);
		m_SpriteIcon.spriteName = _Sk.Icon;
		m_SpriteIcon.MakePixelPerfect();
		// Normal-team skills get the plain background; every other type gets the master-skill one.
		m_SpriteBG.spriteName = _Sk.Type == Shared.CGameDefine.eTeamGroupType.NormalTeam ? "UI_TeamSkill_Lv0_Icon_Bg" : "UI_TeamSkill_Spskill_Lv_Icon_Bg";
		m_SpriteBG.MakePixelPerfect();

		LocalizeManager _Lm = LocalizeManager.Instance;

		m_LabelName.text = _Lm.GetText(_Sk.NameTid, false);
		m_LabelName.font = _Lm.GetFont();

		m_LabelLevel.text = Asset_Common.GetReplaceTextLevel(_Lm.GetText(7001044, false), _Sk.MaxLevel.ToString());
		m_LabelLevel.font = _Lm.GetFont();

		// Locked or unbought skills (level 0 or below) are described at level 1. For example,
		// LevelValue 60 at level 0 shows 60, formatted with group separators and no decimals.
		int _Level = _Sk.CurrentLevel > 0 ? _Sk.CurrentLevel : 1;
		m_LabelDesc.text = Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(_Sk.DescTid, false), string.Format("{0:n0}", _Level * _Sk.LevelValue));
		m_LabelDesc.font = _Lm.GetFont();
	}
}
