/*
 * Runs the star gauge. Awake hides the object and, in story mode only, schedules ActiveSelf one
 * second later to show it and place the section star marks. SetStarGaugeValue sets the fill.
 * SetStarSectionMark lights the mark for a newly reached section once and records it in
 * m_starSection, so repeated calls with the same section do nothing.
 */
using UnityEngine;

public class UIPlay_StarGauge_Controller : MonoBehaviour
{
	public UISlider						m_sliderStarGauge;
	public UIPlay_StarGauge_Star_Helper[]	m_sectionStarMarks;

	Asset_Common.StarSection	m_starSection;
	
	//====================================
	void Awake()
	{
		gameObject.SetActive(false);
		if (GameState.IsGameMode_Story())
		{
			Invoke("ActiveSelf", 1f);
		}
	}
	void ActiveSelf()
	{
		gameObject.SetActive(true);
		SetPosX_StarSectionMark();
	}
	//====================================

	//====================================
	public void SetStarGaugeValue( float val )
	{
		if (m_sliderStarGauge)
		{
			m_sliderStarGauge.sliderValue = val;
		}
	}
	//====================================

	//====================================
	public void SetStarSectionMark( Asset_Common.StarSection starSection )
	{
		int arrayLength = m_sectionStarMarks.Length;
		// Only one to three marks are handled; an empty or larger array leaves the marks and
		// m_starSection unchanged.
		if ((arrayLength == 0) || (arrayLength > 3))
		{
			return;
		}

		if (m_starSection == starSection)
		{
			return;
		}

		// The section's enum value minus one picks the mark, so a section whose value is 1 lights
		// element 0.
		int starSectionIndex = (int)starSection - 1;

		m_sectionStarMarks[starSectionIndex].ActiveStarMark();
		m_starSection = starSection;
	}
	
	public void SetPosX_StarSectionMark()
	{
		PlayerDataBase_FieldStage FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
		if (FieldStage == null) { return; }

		// The foreground's x scale is passed to GetStarMarkPosX so each section's offset follows
		// the gauge length.
		float gaugeScaleX = m_sliderStarGauge.foreground.localScale.x;
		float mark_pos_x01 = FieldStage.m_fieldStarScore.GetStarMarkPosX( gaugeScaleX, Asset_Common.StarSection.eS1 );
		float mark_pos_x02 = FieldStage.m_fieldStarScore.GetStarMarkPosX( gaugeScaleX, Asset_Common.StarSection.eS2 );
		float mark_pos_x03 = FieldStage.m_fieldStarScore.GetStarMarkPosX( gaugeScaleX, Asset_Common.StarSection.eS3 );

		Transform trans0 = m_sectionStarMarks[0].transform.parent;
		Transform trans1 = m_sectionStarMarks[1].transform.parent;
		Transform trans2 = m_sectionStarMarks[2].transform.parent;
		// Each offset is added to the parent's current x, so the marks move relative to where
		// their parents were placed; y and z are kept.
		mark_pos_x01 += trans0.localPosition.x;
		mark_pos_x02 += trans1.localPosition.x;
		mark_pos_x03 += trans2.localPosition.x;

		Vector3 v3Pos = Vector3.zero;

		v3Pos.Set( mark_pos_x01, trans0.localPosition.y, trans0.localPosition.z );
		trans0.localPosition = v3Pos;

		v3Pos.Set( mark_pos_x02, trans1.localPosition.y, trans1.localPosition.z );
		trans1.localPosition = v3Pos;

		v3Pos.Set( mark_pos_x03, trans2.localPosition.y, trans2.localPosition.z );
		trans2.localPosition = v3Pos;
	}

	//====================================
}
