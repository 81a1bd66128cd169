/*
 * Drives a stepped score gauge in which each step spans 100000 points. SetStarGaugeValue turns a
 * score into the fill within the current step. When the fill reads exactly 1, it recolors the
 * gauge, grants reward gold through ScoreManager, advances m_scoreStep, shows the next threshold
 * and empties the slider. Colors come from the helper's m_gaugeColorTable, cycled by m_colorItor.
 */
using UnityEngine;

public class UIPlay_ScoreStepGauge_Control : MonoBehaviour
{
	public UIPlay_ScoreStepGauge_Helper	m_helper;
	public UISlider		m_sliderGauge;
	public UISprite		m_spriteBG;
	public UISprite		m_spriteFG;
	public UILabel		m_labelBaseScore;
	public UILabel		m_labelGetGoldCount;
	public UICommon_TweenPunchScale2 	m_tsGold;


	int		m_scoreStep;
	int		m_colorItor;

	GameObject	m_gameObject;
	Transform	m_transform;
	public GameObject cachedGameObject
	{
		get
		{
			if (m_gameObject == null) { m_gameObject = gameObject; }
			return m_gameObject;
		}
	}
	public Transform cachedTransform
	{
		get
		{
			if (m_transform == null) { m_transform = transform; }
			return m_transform;
		}
	}

	void Start()
	{
		m_spriteFG.color = m_helper.m_gaugeColorTable[0];
		m_sliderGauge.sliderValue = 0.0f;
		m_labelBaseScore.text = string.Format("{0:n0}", 100000);
		m_labelGetGoldCount.text = "0";
	}

	public void SetStarGaugeValue(int score)
	{
		if (m_sliderGauge == null) { return; }

		int aAmountScore = 100000;
		// Example: with m_scoreStep 2 and score 250000, (250000 - 200000) / 100000 gives a fill of
		// 0.5; at step 0 the score is used as is.
		float valueScore = (m_scoreStep > 0) ? ((float)score - (float)(aAmountScore * m_scoreStep)) : (float)score;
		m_sliderGauge.sliderValue = (float)(valueScore / (float)aAmountScore);
		if (m_sliderGauge.sliderValue == 1.0f)
		{
			ChangeForegroundSpriteColor();
			SetRewardGold();
			// The step must advance before SetAccumulateBaseScore so the label shows the next
			// threshold: finishing step 0 sets step 1 and the label to 200,000.
			RenewalGaugeValue();
			SetAccumulateBaseScore();

			// clear gauge value.
			m_sliderGauge.sliderValue = 0f;
		}
	}

	void RenewalGaugeValue()
	{
		(m_scoreStep)++;
	}
	
	void SetBackgroundSprite()
	{
		m_spriteBG.color = m_spriteFG.color;
	}
	
	void ChangeForegroundSpriteColor()
	{
		SetBackgroundSprite();
		
		(m_colorItor)++;
		// Wraps around the table: with three colors, index 2 advances to 3 % 3 = 0.
		m_colorItor %= m_helper.m_gaugeColorTable.Length;
		m_spriteFG.color = m_helper.m_gaugeColorTable[m_colorItor];
	}
	
	void SetAccumulateBaseScore()
	{
		int accumulateScore = 100000 * (m_scoreStep + 1);
		m_labelBaseScore.text = string.Format("{0:n0}", accumulateScore);
	}
	
	void SetRewardGold()
	{
		ScoreManager.Instance.AddScoreRewardGoldInRankingMode(m_labelGetGoldCount);
		m_tsGold.DoTweenPunchScale();
	}
}
