/*
 * When the hero enters, resets enchant state, clears the current animation and then starts the
 * hazard-pool fall; nothing happens without a player record or an animation control.
 */
using UnityEngine;

public class Trigger_HazardPool : MonoBehaviour 
{
	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		PlayerDataBase_FieldChar playerDB	= PlayerDataBase.Instance.m_fieldCharDB;
		
		if( playerDB != null ) 
		{
			Player_AnimationControl myAnimControl	= playerDB.m_fieldChar.m_components.m_myAnimControl;

			if( myAnimControl )
			{
                // 죽기 전에 강화정보 초기화 시켜준다
                LifeManager.Instance.InitEnchantAfterDeath();

                myAnimControl.DoNoneAnim();

				myAnimControl.FallIntoHazardPool();
			}
		}
	}
}
