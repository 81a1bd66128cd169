/*
 * Child trigger that calls the delegate Tutorial06Control sets in Awake when the hero enters while
 * tutorial checks are on, prompting the catch-jump press.
 */
using UnityEngine;

public class Tutorial06End01 : MonoBehaviour
{
	/// ------------------------------------------------
	/// デリゲート.
	/// ------------------------------------------------
	public DG_PrepareCatchJump	Callback_PrepareCatchJump;
	
	/// ------------------------------------------------
	/// [Callback]
	/// ------------------------------------------------
	private void OnTriggerEnter( Collider other )
	{
		// キャラのタグ以外は処理をしない.
		if( !other.CompareTag( "YE_HERO" ) ){
			return;
		}

		if( !DB_PlayScene.Instance.m_TutorialDB.IsCheck ){
			return;
		}

		// Stays null if the parent's Awake returned before wiring it.
		if( Callback_PrepareCatchJump!=null ){
			Callback_PrepareCatchJump();
		}
	}
}
