using System;
using UnityEngine;

/// <summary>
/// 크로스 프로모션 (다른 게임 홍보창) : 하루에 한 번만 띄운다
/// </summary>
public class UICrossPromotionControl : MonoBehaviour
{
	private const string KEY_CROSS_PROMOTION_DAY = "CrossPromotionDay";

	private static UICrossPromotionControl instance = null;

	public static UICrossPromotionControl Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(UICrossPromotionControl)) as UICrossPromotionControl;
				if (instance == null)
				{
					instance = new GameObject("UICrossPromotionControl", typeof(UICrossPromotionControl)).GetComponent<UICrossPromotionControl>();
				}
			}
			return instance;
		}
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void CheckCrossPromotion()
	{
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		if (PlayerPrefs.GetString(KEY_CROSS_PROMOTION_DAY, string.Empty) == today)
		{
			return;
		}

		CommonUtility.SaveCache<string>(KEY_CROSS_PROMOTION_DAY, today);
		PluginManager.Instance.ShowEtcPromotionView(true);
	}
}
