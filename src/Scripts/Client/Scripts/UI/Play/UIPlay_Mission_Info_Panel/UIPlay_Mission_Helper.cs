/*
 * Fills one mission row. One overload sets the given text and mark sprite directly. The other
 * pulls the count, text, mark and colour for a mission index from the mission data, and leaves
 * survival missions unchanged. Both apply the current localised font to the text label.
 */
using UnityEngine;

public class UIPlay_Mission_Helper : MonoBehaviour
{
	public UISprite m_imgMissionMark;
	public UISprite m_imgMissionColor;
	public UILabel m_labelMissionCount;
	public UILabel m_labelMissionText;
	
	public void SetMissionText( string missionText, string missionMark )
	{
		if ( m_labelMissionText != null )
		{
			m_labelMissionText.text = missionText;
			m_labelMissionText.font = LocalizeManager.Instance.GetFont();
		}

		if ( m_imgMissionMark != null )
		{
			m_imgMissionMark.spriteName = missionMark;
			// Resizes the mark to the new sprite's native size.
			m_imgMissionMark.MakePixelPerfect();
		}
	}
	
	public void SetMissionText( int iIndex )
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		
		if ( fieldMissionDB == null )
			return;
		
		Asset_Common.MissionType missionType = fieldMissionDB.GetMissionType( iIndex );
		
		if ( missionType == Asset_Common.MissionType.eSurvival )
			return;

		fieldMissionDB.GetMissionText2( iIndex, true, m_labelMissionCount, m_labelMissionText );
		
		if ( m_labelMissionText != null )
		{
			m_labelMissionText.font = LocalizeManager.Instance.GetFont();
		}
		
		if ( m_imgMissionMark != null )
		{
			m_imgMissionMark.spriteName = fieldMissionDB.GetMissionMarkName( iIndex );
			m_imgMissionMark.MakePixelPerfect();
		}
		
		if ( m_imgMissionColor != null )
		{
			// The colour comes from the table entry at the mission type's numeric value.
			m_imgMissionColor.color = AssetTable.Instance.m_MissionCommonDB.m_missionColorTable[ (int)missionType ].m_color;
		}
	}
}
