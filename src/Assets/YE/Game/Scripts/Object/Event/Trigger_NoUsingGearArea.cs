/*
 * Blocks gear use while the hero stands still inside the area. On each physics step, if the hero
 * is neither jumping, moving nor in gear hold time, IsBlockGear is set, and leaving the area
 * clears it.
 */
using UnityEngine;
using PathologicalGames;

public class Trigger_NoUsingGearArea : MonoBehaviour {

	void OnEnable()
	{
		collider.enabled = true;
	}

	void OnTriggerEnter( Collider other )
	{
		if( false == other.CompareTag( "YE_HERO" ) )
			return;

		DoTriggerEvent();
	}

	void OnTriggerStay( Collider other )
	{
		if( false == other.CompareTag( "YE_HERO" ) )
			return;
		
		DoTriggerEvent();
	}

	void OnTriggerExit( Collider other )
	{
		if( false == other.CompareTag( "YE_HERO" ) )
			return;

		DoTriggerExit();
	}

	void DoTriggerEvent()
	{
		PlayerDataBase_FieldChar db	= PlayerDataBase.Instance.m_fieldCharDB;

		if( db == null )
			return;

		Player_Controller ctl = db.m_fieldChar.m_components.m_myController;
		
		if( ctl == null )
			return;

		// 아이템 발사 못하게 막는다.
		// 장착만 할 수 있다.

		if( ctl.IsJumping() == true )
			return;

		if( ctl.IsMoving() == true )
			return;



		Player_GearControl gear	= db.m_fieldChar.m_components.m_myGearControl;

		if( gear == null )
			return;

		// A skipped step (jumping, moving or gear hold time) leaves any earlier block in place
		// until OnTriggerExit.
		if( gear.IsGearHoldTime == true ) {
			return;
		}


		gear.IsBlockGear	= true;
	}

	void DoTriggerExit()
	{
		PlayerDataBase_FieldChar db		= PlayerDataBase.Instance.m_fieldCharDB;

		if( db == null )
			return;

		Player_GearControl		gear	= db.m_fieldChar.m_components.m_myGearControl;

		if( gear )
		{
			// Exit clears the block whatever the hero's state, provided a player record exists.
			gear.IsBlockGear	= false;
		}
	}

}
