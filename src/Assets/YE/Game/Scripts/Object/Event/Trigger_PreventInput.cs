/*
 * When m_TutorialDB.IsCheck is true, the hero's first entry sets m_preventInputAction on the
 * player controller and disables this collider; nothing here clears the flag.
 */
using UnityEngine;

public class Trigger_PreventInput : MonoBehaviour 
{

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		if( DB_PlayScene.Instance.m_TutorialDB.IsCheck == false )
			return;

		PlayerDataBase_FieldChar	playerDB		= PlayerDataBase.Instance.m_fieldCharDB;

		if( playerDB == null )
			return;

		playerDB.m_fieldChar.m_components.m_myController.m_preventInputAction	= true;

		collider.enabled = false;
	}
}
