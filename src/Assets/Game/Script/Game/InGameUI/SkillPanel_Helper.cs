/*
 * Shows the player's total achieved stars when the panel is created. Each time the panel is
 * enabled, it caches the current UTC time under Asset_Common.LastEnchantTime.
 */
using UnityEngine;
using Shared;
using System.Collections.Generic;

public class SkillPanel_Helper : MonoBehaviour
{
	public UILabel m_LabelStar;

	void Awake()
	{
		CUserData _Ud = NetManager.Instance.UserData;
		// Without user data the label keeps its prefab text. The sum runs only in Awake, so it is
		// not refreshed on later enables.
		if (_Ud == null)
		{
			return;
		}

		int _Sum = 0;
		List<CStageData> _StageList = _Ud.StageList;
		for (int i = 0; i < _StageList.Count; i++)
		{
			_Sum += _StageList[i].AchieveStar;
		}

		m_LabelStar.text = _Sum.ToString();
	}
	void OnEnable()
	{
		CommonUtility.SaveCache(Asset_Common.LastEnchantTime, System.DateTime.UtcNow.ToString());
	}
}
