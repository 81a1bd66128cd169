/*
 * Turns the running total score into the star gauge display: the stage's FieldStarScore gives the
 * gauge value and current star section, and both go to the gauge controller. Without a controller
 * or stage data nothing changes.
 */
using UnityEngine;

[System.Serializable]
public class UIPlay_StarScore 
{
	public UIPlay_StarGauge_Controller	m_starGaugeControl;
	
	private FieldStarScore	m_fieldStarScore;
	
	public void Init()
	{
	}
	
	public void AdjustStarGauge(int curTotalScore)
	{
		if(m_starGaugeControl == null) {
			return;
		}
		
		PlayerDataBase playerDB = PlayerDataBase.Instance;
		if(playerDB.m_fieldStageDB == null) {
			return;
		}

		FieldStarScore fieldStarScore = playerDB.m_fieldStageDB.m_fieldStarScore;
		float starGauge = fieldStarScore.GetStarGaugeValue(curTotalScore);

		// to generate star
		m_starGaugeControl.SetStarGaugeValue(starGauge);
		
		// 별 단계가 활성화된 별이 변화 할 때마다 리턴한다 그렇지 않으면 null
		Asset_Common.StarSection sector = fieldStarScore.CheckStarSection(curTotalScore); 
		m_starGaugeControl.SetStarSectionMark(sector);
	}	
}
