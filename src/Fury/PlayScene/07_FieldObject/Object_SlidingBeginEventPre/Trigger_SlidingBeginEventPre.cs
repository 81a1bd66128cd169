/*
 * Locks player input and shows m_goEvent while the hero is inside this trigger, auto-running and
 * sliding. Enter and Stay run CheckSlidingAnim, which sets the shared DB_PlayScene flag
 * IsInAreaEvent and the controller's m_preventInputAction together. It releases both when auto-run
 * stops or the hero is moving while jumping. Exit runs CheckInvalidSituation, which releases them
 * and hides m_goEvent if the hero is jumping, and OnEnable resets the object and collider for
 * reuse.
 */
using UnityEngine;

public class Trigger_SlidingBeginEventPre : MonoBehaviour
{
	public GameObject m_goEvent = null;	



	private void OnEnable()
	{
		if(GameState.IsPlayScene() == false)
			return;

		m_goEvent.SetActive(false);
		collider.enabled = true;
	}



	private void OnTriggerEnter(Collider other)
	{
		if(!other.CompareTag("YE_HERO"))
			return;

		PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;

		if(fieldChar == null)
			return;

		FieldCharInstance fieldInst = fieldChar.m_fieldChar.m_components;
		
		// 캐릭터 인스턴스 체크
		if(fieldInst.m_myController == null)
			return;

		CheckSlidingAnim();
	}

	/// <summary>
	/// Runs every physics step while the hero is inside, so a slide begun after entering still
	/// starts the event.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if(!other.CompareTag("YE_HERO"))
			return;

		CheckSlidingAnim();
	}



	private void OnTriggerExit(Collider other)
	{
		if(!other.CompareTag("YE_HERO"))
			return;

		CheckInvalidSituation();
	}



	private void CheckSlidingAnim()
	{
		PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;

		if(fieldChar == null)
			return;

		FieldCharInstance fieldInst = fieldChar.m_fieldChar.m_components;
		
		// 캐릭터 인스턴스 체크
		if(fieldInst.m_myController == null)
			return;

		if(fieldInst.m_myController.isAutoRun == false)
		{
			fieldInst.m_myController.m_preventInputAction = false;
			DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent = false;
			return;
		}

		if(fieldInst.m_myController.IsMoving() == true && fieldInst.m_myController.IsJumping() == true) 
		{
			fieldInst.m_myController.m_preventInputAction = false;
			DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent = false;
			return;
		}

		DB_SlidingCommonInfo slidingDB = DB_PlayScene.Instance.m_SlidingCommonDB;
		// Once the flag is set, later steps stop here, so the event is not re-activated on each
		// step.
		if(slidingDB.IsInAreaEvent == true)
			return;

		if( fieldInst.m_myAnimControl.IsPlayAnimSliding() == true || fieldInst.m_myAnimControl.IsPlayAnimSlidingLoop() == true ||
			fieldInst.m_myAnimControl.IsPlayAnimSlidingEnd() == true || DB_PlayScene.keyState.sliding == true )
		{
			m_goEvent.SetActive(true);
			slidingDB.IsInAreaEvent = true;
			fieldInst.m_myController.m_preventInputAction = true;
		}
	}



	private void CheckInvalidSituation()
	{
		PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;

		if(fieldChar == null)
			return;

		FieldCharInstance fieldInst = fieldChar.m_fieldChar.m_components;
		
		// 캐릭터 인스턴스 체크
		if(fieldInst.m_myController == null)
			return;

		// Leaving the area on the ground leaves input locked and m_goEvent active; here only a
		// jump releases them.
		if(fieldInst.m_myController.IsJumping() == true) 
		{
			fieldInst.m_myController.m_preventInputAction = false;
			DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent = false;
			m_goEvent.SetActive(false);
		}
	}
}
