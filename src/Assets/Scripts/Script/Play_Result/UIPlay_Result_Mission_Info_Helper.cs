/*
 * Fills in the mission part of the result screen. Awake hides every mark, notice and label group.
 * Start shows the label group that matches the number of missions, writes each mission's result
 * into it, records in m_testTotalMissionComplete whether all missions were completed, and loads
 * the character icon. Active_MissionMark, Active_MissionNotice and SoundPlay_MissionResult are
 * called from outside later. Each picks the success variant (index 1, clear sound) when that flag
 * is true and the failure variant (index 0, fail sound) otherwise. They therefore need Start to
 * have run first, or they fall back to failure.
 */
using UnityEngine;
using System.Collections;

/////////////////////////////////////////////////////
//
// UIPlay_Result_Mission_Info_Helper
//
/////////////////////////////////////////////////////
public class UIPlay_Result_Mission_Info_Helper : MonoBehaviour 
{
	////////////////////////////////////////
	public		GameObject[]					m_missionResultMarks;
	public		GameObject[]					m_missionResultNotices;
	public		UIPlay_Result_MissionLabel[]	m_missionLabels;
	////////////////////////////////////////
	public		bool							m_testTotalMissionComplete = false;
	////////////////////////////////////////
	public 		AudioSource			m_audioSrc;
	public		AudioClip			m_soundMissionClear;
	public		AudioClip			m_soundMissionFail;
	public		float				m_delayTimeSoundPlay = 0.1f;
	////////////////////////////////////////
	public		UITexture			m_uiCharIconTex;
	////////////////////////////////////////

	// Use this for initialization
	void Awake()
	{
		InactiveAll_MissionMark();
		InactiveAll_MissionNotice();
		InactiveAll_MissionLabel();
	}
	
	void Start() 
	{
		SetMissionResultText();
		SetCharacterIcon();
	}	
	
	void OnDestroy()
	{
		if( m_uiCharIconTex != null )
		{
			m_uiCharIconTex.material.mainTexture = null;
			m_uiCharIconTex = null;
		}	
	}
	
	// ------------------------ //
	// ------------------------ //	
	private void SetMissionResultText()
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		if( fieldMissionDB == null )
			return;
		
		int realMissionCount = fieldMissionDB.RealMissionCount;
		if( realMissionCount == 0 )
			return;
		
		int labelIndex = 0;
		
		// Label groups are laid out per mission count: 1, 2 or 3 missions use group 0, 1 or 2. Any
		// other count returns before anything is written, leaving the completion flag false.
		switch( realMissionCount )
		{
		case 1:
			{
				labelIndex = 0;
				Active_MissionLabel( labelIndex );
				break;
			}
		case 2:
			{
				labelIndex = 1;
				Active_MissionLabel( labelIndex );
				break;
			}
		case 3:
			{
				labelIndex = 2;
				Active_MissionLabel( labelIndex );
				break;
			}		
		default:
			return;
		}
		
		// Mission i goes to helper slot i of the chosen group, so MissionList and that group's
		// m_missionResultHelpers need at least realMissionCount entries.
		for( int i = 0; i < realMissionCount; i++ )
		{
			FieldMission fieldMission = fieldMissionDB.MissionList[i];
			m_missionLabels[labelIndex].m_missionResultHelpers[i].SetResultText( i, fieldMission.m_missionComplete, fieldMission.m_resultCount, fieldMission.m_mission.m_count, fieldMission.m_mission.m_markName );	
		}		
		
		m_testTotalMissionComplete = fieldMissionDB.GetTotalMissionComplete();
	}
	
	private void SetCharacterIcon()
	{
		if( m_uiCharIconTex == null )
			return;
		
		PlayerDataBase_FieldChar	fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( fieldCharDB == null )
			return;
		
		Asset_CharacterData	charAssetData = fieldCharDB.m_fieldChar.m_dpAssetData;
		if( charAssetData == null )
			return;
		
		
		m_uiCharIconTex.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>( PatchManager.BundleType.Texture, charAssetData.m_mainIconName );
		// MakePixelPerfect sizes the widget to the loaded texture, and the 0.8 factor then shrinks
		// it; for example, a 100x100 icon ends at 80x80.
		m_uiCharIconTex.MakePixelPerfect();
		float 	scaleSize = 0.80f;
		m_uiCharIconTex.transform.localScale *= scaleSize;
	}

	// ------------------------ //

	private void InactiveAll_MissionLabel()
	{
		int 	goLength = m_missionLabels.Length;
		
		for( int i = 0; i < goLength; i++ )
		{
			m_missionLabels[i].m_goMissionLabel.SetActive( false );	
		}		
	}
	
	private void Active_MissionLabel( int itor )
	{
		int 	labelLength = m_missionLabels.Length;
		// An index past the end of m_missionLabels is ignored.
		if( labelLength <= itor )
			return;

		m_missionLabels[itor].m_goMissionLabel.SetActive( true );	
	}	
	
	private void InactiveAll_MissionMark()
	{
		int 	goLength = m_missionResultMarks.Length;
		
		for( int i = 0; i < goLength; i++ )
		{
			m_missionResultMarks[i].SetActive( false );	
		}
	}
	
	public void	Active_MissionMark()
	{
		if( m_testTotalMissionComplete == true )
		{
			m_missionResultMarks[1].SetActive( true );
		}
		else
		{
			m_missionResultMarks[0].SetActive( true );
		}
	}
	
	private void InactiveAll_MissionNotice()
	{
		int 	goLength = m_missionResultNotices.Length;

		for( int i = 0; i < goLength; i++ )
		{
			m_missionResultNotices[i].SetActive( false );	
		}
	}
	
	public void	Active_MissionNotice()
	{
		if( m_testTotalMissionComplete == true )
		{
			m_missionResultNotices[1].SetActive( true );
		}
		else
		{
			m_missionResultNotices[0].SetActive( true );
		}
	}
	
	public void SoundPlay_MissionResult()
	{
		// Returns without playing when this GameObject has no AudioSource of its own. The clip
		// itself plays through m_audioSrc after m_delayTimeSoundPlay real seconds; the delay is
		// multiplied by Time.timeScale to offset WaitForSeconds scaling.
		if( audio == null )
			return;
		
		StartCoroutine( ySoundPlay_MissionResult() );
	}
	
	private IEnumerator ySoundPlay_MissionResult()
	{
		yield return new WaitForSeconds( m_delayTimeSoundPlay * Time.timeScale );
		
		if( m_testTotalMissionComplete == true )
		{
			AudioManager.Instance.PlayOneShot( m_audioSrc, m_soundMissionClear, 0.0f, false  );			
		}
		else
		{
			AudioManager.Instance.PlayOneShot( m_audioSrc, m_soundMissionFail, 0.0f, false  );			
		}	
	}
}
