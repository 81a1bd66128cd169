/*
 * Runs the stage-mode result screen. Show stores the wait time, uses it as the Play_Result panel's
 * activation delay, activates that panel and starts OpenStart. OpenStart fills the stage name and
 * bonus at once and enables step 1 after the wait. FadeOff either plays the stage's end dialog or
 * shows the closing-time object. OnBackButton routes the back key to whichever result step is
 * showing.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_Result_ModeStage_Control : MonoBehaviour 
{
	////////////////////////////////////////
	public UIPlay_Result_Score_Control	m_scoreControl;
	public GameObject	m_goClosingTime;
	public GameObject	m_goStep01;
	public GameObject	m_goStep02;
	////////////////////////////////////////
	private float		m_WaitTime;
	////////////////////////////////////////
 
 	//------------------------------------------------------------ //
	void Destroy()
	{	
		StopAllCoroutines();
	}
	
	void Awake()
	{
		ActiveClosingTime( false );
	}

	public void	Show( float _WaitTime )
	{
		m_WaitTime = _WaitTime;
		
		DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Play_Result);
		panel.activeDelayTime = _WaitTime;
		panel.Active(true);
		
		StartCoroutine( OpenStart() );
	}
 
 	//------------------------------------------------------------ //
	private IEnumerator OpenStart()
	{
		if( m_scoreControl != null )
		{	
			m_scoreControl.SetStageName();
			m_scoreControl.SetupBouns();
		}
	
		// This wait is not multiplied by Time.timeScale, so it follows scaled game time.
		yield return new WaitForSeconds( m_WaitTime );
		m_goStep01.SetActive( true );
	}
	
	public void	FadeOff()
	{
		bool isTotalMissionComplete = false;
		PlayerDataBase playerDB = PlayerDataBase.Instance;
		if( playerDB != null )
		{
			if( playerDB.m_fieldMissionDB != null)
			{
				isTotalMissionComplete = playerDB.m_fieldMissionDB.IsTotalMissionComplete;
			}
		}
		
		// The end dialog replaces the closing-time object only when all missions are complete and
		// IsExistDialogForStage returns a non-empty string for eEnd. A missing player or mission
		// database counts as incomplete.
		if( isTotalMissionComplete == true && 
			string.IsNullOrEmpty( UIDialogSceneControl.Instance.IsExistDialogForStage( DialogEnum.DataType.eEnd ) ) == false )
		{
			StartCoroutine( UIDialogSceneControl.Instance.CheckDialogForStage( DialogEnum.DataType.eEnd ) );
		}
		else
		{
			ActiveClosingTime( true );
		}
	}
	
	public void	ActiveClosingTime( bool active )
	{
		if( m_goClosingTime == null )
			return;
		
		m_goClosingTime.SetActive( active );
	}
	
	public void OnBackButton()
	{
		// While only step 1 is showing, the key takes the Next action; once step 2 is active, it
		// takes the Home action. With step 1 hidden, the key does nothing.
		if( m_goStep01.activeSelf == true )
		{
			if( m_goStep02.activeSelf == false )
			{
				UIPlay_Result_Step01_Control	step01Control = m_goStep01.GetComponent< UIPlay_Result_Step01_Control >();
				step01Control.CheckInvokeCancel();
				
				UIPlay_Result_ButtonOK_Helper	okHelper = step01Control.m_goButtonNext.GetComponent< UIPlay_Result_ButtonOK_Helper >();
				okHelper.BackButton_Next();
			}
			else
			{
				UIPlay_Result_Step02_Control	step02Control = m_goStep02.GetComponent< UIPlay_Result_Step02_Control >();
				
				int goLen = step02Control.m_goIn_ButtonHome.Length;
				
				UIPlay_Result_ButtonOK_Helper	okHelper = null;			
				for( int i = 0; i < goLen; i++ )
				{
					// The loop keeps overwriting okHelper, so the last active entry wins. For
					// example, with entries 1 and 2 active, entry 2's helper is used.
					if( step02Control.m_goIn_ButtonHome[ i ].activeSelf == false )
						continue;
						
					okHelper = step02Control.m_goIn_ButtonHome[ i ].GetComponentInChildren< UIPlay_Result_ButtonOK_Helper >();
				}
					
				if( okHelper != null )
				{
					okHelper.BackButton_Home();
				}
			}
		}
	}
}
