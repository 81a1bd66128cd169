/*
 * Shows the mission list after a delay. Start hides every label group, activates the group
 * matching the mission count and fills its helpers by mission index. It then hides the parent
 * object and re-activates it after m_activeDelayTime seconds.
 */
using UnityEngine;
using Garrarel.Protocols.Responses;

/// <summary>
/// Serializable so each group and its helpers can be set in the inspector.
/// </summary>
[System.Serializable]
public class UIPlay_MissionLabel
{
	public GameObject m_goMissionLabel;
	
	public UIPlay_Mission_Helper[] m_missionHelpers;
}

public class UIPlay_Mission_Info_Helper : MonoBehaviour 
{
	public UIPlay_MissionLabel[] m_missionLabels;
	
	public float m_activeDelayTime = 2f;
	
	private Transform m_parentTransform;
	
	void Start()
	{
		m_parentTransform = transform.parent;
		
		InactiveAll_MissionLabel();
		
		SetMissionText();

		InactiveSelf();
		
		// Invoked by method name, so renaming ActiveSelf breaks the delayed show.
		Invoke( "ActiveSelf", m_activeDelayTime );
	}
	
	public void InactiveSelf_CallWhenFinished()
	{
		InactiveSelf();
	}

	public void ActiveSelf()
	{
		m_parentTransform.gameObject.SetActive( true );
	}

	private void InactiveSelf()
	{
		m_parentTransform.gameObject.SetActive( false );
	}
	
	private void SetMissionText()
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		
		if ( fieldMissionDB == null )
			return;
		
		int count = fieldMissionDB.RealMissionCount;
		if ( count == 0 )
			return;

		int itor = 0;
		// Counts of 1, 2 or 3 use groups 0, 1 or 2; any larger count returns with every group
		// hidden.
		switch( count )
		{
		case 1:	itor = 0;	Active_MissionLabel( itor ); break;
		case 2: itor = 1;	Active_MissionLabel( itor ); break;
		case 3: itor = 2;	Active_MissionLabel( itor ); break;
		default : return;
		}
		
		for( int i = 0 ; i < count ; ++i )
		{
			m_missionLabels[ itor ].m_missionHelpers[ i ].SetMissionText( i );
		}
	}
	
	private void InactiveAll_MissionLabel()
	{
		int max = m_missionLabels.Length;

		for( int i = 0 ; i < max ; ++i )
		{
			m_missionLabels[ i ].m_goMissionLabel.SetActive( false );
		}
	}

	private void Active_MissionLabel( int itor )
	{
		int max = m_missionLabels.Length;
		
		if ( max <= itor )
			return;
		
		m_missionLabels[ itor ].m_goMissionLabel.SetActive( true );
	}
}
