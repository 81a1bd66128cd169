/*
 * Shows one step's group of skill slots. Call SetStep before the object is enabled; OnEnable then
 * sums the stars from every stage to decide whether the group's contents stay visible. The
 * RefreshPriceButton overloads reset slot buttons, and GetSkillSlot finds a slot by skill key.
 */
using UnityEngine;
using Shared;
using System.Collections.Generic;

public class SkillGroup : MonoBehaviour
{
	public UILabel m_LabelTitle;
	public SkillSlot[] m_SkillSlots;
	public GameObject m_GameObjectStar;
	public UILabel m_LabelStar;
	private int m_Step = -1;

	void OnEnable()
	{
		// Skips everything until SetStep has been called, because -1 is the unset value.
		if (m_Step == -1)
		{
			return;
		}
		LocalizeManager _Lm = LocalizeManager.Instance;

		int _Sum = 0;
		List<CStageData> _StageList = NetManager.Instance.UserData.StageList;
		for (int i = 0; i < _StageList.Count; i++)
		{
			_Sum += _StageList[i].AchieveStar;
		}

		// Steps of 100 or more hide the title. Its text is still filled in below.
		if (m_Step >= 100)
		{
			m_LabelTitle.gameObject.SetActive(false);
		}

		m_LabelTitle.font = _Lm.GetFont();
		m_LabelTitle.text = Asset_Common.GetReplaceTextNum(_Lm.GetText(100054, false), m_Step.ToString());

		SkillSet _Set = SkillManager.GetInstance().GetSet(m_Step);
		// Below the required star total, the group's children are switched off through
		// SetActivityChildUI; the star label is still updated afterward.
		if (_Sum < _Set.OpenCount)
		{
			Asset_Common.SetActivityChildUI(gameObject, false);
		}

		m_LabelStar.font = _Lm.GetFont();
		m_LabelStar.text = _Set.OpenCount.ToString();
	}

	public void SetStep(int _Step)
	{
		m_Step = _Step;
	}


	/// <summary>
	/// Resets the button of every slot except the one holding the given key, leaving that slot's
	/// state as it is.
	/// </summary>
	public void RefreshPriceButton(int key)
	{
		int _Count = m_SkillSlots.Length;
		for (int i = 0; i < _Count; i++)
		{
			if (m_SkillSlots[i].Key != key)
			{
				m_SkillSlots[i].ResetButtonstate();
			}
		}
	}

	public void RefreshPriceButton()
	{
		int _Count = m_SkillSlots.Length;
		for (int i = 0; i < _Count; i++)
		{
			m_SkillSlots[i].ResetButtonstate();
		}
	}

	/// <summary>
	/// Returns the first slot with a matching key, or null when none matches.
	/// </summary>
	public SkillSlot GetSkillSlot(int key)
	{
		int _Count = m_SkillSlots.Length;
		for (int i = 0; i < _Count; i++)
		{
			if (m_SkillSlots[i].Key == key)
			{
				return m_SkillSlots[i];
			}
		}

		return null;
	}
}
