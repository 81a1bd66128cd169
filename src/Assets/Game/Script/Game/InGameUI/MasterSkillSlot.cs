/*
 * Drives the display of a master skill slot from the skill's current level. It toggles the lock,
 * price and master markers and swaps between normal and max-level sprites. It also fills the lock
 * description from the skill key. UpdateSlot redraws only when the level has changed since the
 * last call.
 */
using UnityEngine;
using Shared;

/// <summary>
/// 마스터
/// </summary>
public class MasterSkillSlot : SkillSlot
{
	public GameObject m_GameobjectLock;
	public UILabel m_LabelLockDesc;

	/// <summary>
	/// Index 0 is the normal background and index 1 the max-level one. The same indexing holds for
	/// the two arrays below.
	/// </summary>
	private static string[] m_SpriteBackGroundName = new string[]
	{
		"UI_Slice_TeamSkill_SpSkill_Bg1",
		"UI_Slice_TeamSkill_SpSkill_On_Bg1"
	};

	private static string[] m_SpriteIconBackGroundName = new string[]
	{
		"UI_TeamSkill_Spskill_Lv_Icon_Bg",
		"UI_TeamSkill_Spskill_LvMax_Icon_Bg"
	};


	private static string[] m_SpriteLineName = new string[]
	{
		"UI_TeamSkill_Switch_Off_Mid",
		"UI_TeamSkill_Switch_On_Mid"
	};

	public override void UpdateSlot(bool _Effect)
	{
		if (m_Key == -1)
		{
			return;
		}

		Skill _Sk = SkillManager.GetInstance().GetSkill(m_Key);
		// m_Level caches the level that was last drawn, so an unchanged level skips all sprite and
		// text work.
		if (_Sk.CurrentLevel == m_Level)
		{
			return;
		}

		// A level of -1 shows the lock, 0 shows the price, and MaxLevel shows the master marker.
		m_GameobjectLock.SetActive(_Sk.CurrentLevel == -1);
		m_GameobjectPrice.SetActive(_Sk.CurrentLevel == 0);
		m_GameobjectMaster.SetActive(_Sk.CurrentLevel == _Sk.MaxLevel);


		if (_Effect)
		{
			// The level-up animation is skipped at level 0, so buying the first level does not
			// animate.
			if (_Sk.CurrentLevel != 0)
			{
				m_LevelUp.PlayUpAni();
			}
		}

		// Picks 1 only at max level, which switches every sprite to its "On"/"LvMax" variant.
		int _Index = _Sk.CurrentLevel == _Sk.MaxLevel ? 1 : 0;
		m_SpriteBG.spriteName = m_SpriteBackGroundName[_Index];
		m_SprtieMainIconBG.spriteName = m_SpriteIconBackGroundName[_Index];
		m_LevelUp.SetBg(m_SpriteIconBackGroundName[_Index]);
		m_SpriteLine.spriteName = m_SpriteLineName[_Index];

		UpdateText();
		// Stored last, so the next call compares against the level just drawn.
		m_Level = _Sk.CurrentLevel;
	}

	public override void UpdateText()
	{
		if (m_Key == -1)
		{
			return;
		}

		base.UpdateText();

		LocalizeManager _Lm = LocalizeManager.Instance;

		// Derives a step from the key by integer division. For example, key 10101 gives step 101,
		// which takes the fixed text 8001055. Key 803 gives step 8, which is substituted into text
		// 100055.
		int _Step = m_Key / 100;
		if (_Step >= 100)
		{
			m_LabelLockDesc.text = _Lm.GetText(8001055, false);
		}
		else
		{
			m_LabelLockDesc.text = Asset_Common.GetReplaceTextNum(_Lm.GetText(100055, false), (m_Key / 100).ToString());
		}

		m_LabelLockDesc.font = _Lm.GetFont();
	}
}
