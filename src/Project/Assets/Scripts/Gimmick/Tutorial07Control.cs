/*
 * Runs a two-button gear tutorial when the hero enters this trigger. Awake instantiates the UI and
 * points both button messages here, and Start waits for the player controller, then reparents the
 * UI and hooks three gear-control callbacks. Entering the trigger blocks player and sliding input,
 * slows time and soon freezes it with comment 1. Once each button has been pressed once, Update
 * jumps and yPrepareGear hands input back and runs a gear move. The gear callbacks then raise
 * m_buttonInputCount from 1 to 4, showing comments 3 and 4 and pausing time when a step is late,
 * and the last step clears IsGearTutorial.
 */
using System.Collections;
using UnityEngine;

public class Tutorial07Control : MonoBehaviour
{
	/// <summary>
	/// Selects the text SetDescription shows; eComment_None empties the label.
	/// </summary>
	private enum CommentType
	{
		eComment_None,
		eComment_01,
		eComment_02,
		eComment_03,
		eComment_04,
		eComment_05,
	}

	/// <summary>
	/// UIチュートリアルのプレハブ.
	/// </summary>
	public GameObject	m_uiTutorialPrefab;
	/// <summary>
	/// UIチュートリアルのインスタンス.
	/// </summary>
	private GameObject	m_uiTutorialInstance;
	/// <summary>
	/// UIチュートリアルのTransform.
	/// </summary>
	private Transform	m_uiTutorialTransform;
	/// <summary>
	/// UIチュートリアルのコントロールスクリプト.
	/// </summary>
	private TutorialPlayUI07Control	m_uiTutorialControl;

	/// <summary>
	/// ボタンが押された回数
	/// </summary>
	private byte m_buttonInputCount;

	/// <summary>
	/// 右用のボタンが押された回数
	/// </summary>
	private byte m_buttonInputRightCount;

	/// <summary>
	/// ギアのActiveな状態.
	/// </summary>
	private bool	m_gearActiveState;

	/// <summary>
	/// キャラコントローラ参照.
	/// </summary>
	private Player_Controller	m_myController = null;

	/// <summary>
	/// タイムスケール
	/// </summary>
	public float m_timeScale = 0.2f;
	/// <summary>
	/// All waits run on scaled time: at the default m_timeScale of 0.2, the 0.05 s no-input wait
	/// lasts about 0.25 real seconds.
	/// </summary>
	public float m_noInputStopIntervalTime=0.05f;
	/// <summary>
	/// The Ready waits run at timeScale 1. The first Stop wait runs at 0.5, and the second and
	/// third at m_timeScale, so a 0.2 s Stop lasts about 1 real second.
	/// </summary>
	public float m_inputFirstIntervalTimeReady = 0.15f;
	public float m_inputFirstIntervalTimeStop  = 0.25f;
	public float m_inputSecondIntervalTimeReady  = 0.5f;
	public float m_inputSecondIntervalTimeStop  = 0.2f;
	public float m_inputThirdIntervalTimeReady = 0.3f;
	public float m_inputThirdIntervalTimeStop  = 0.2f;

	/// <summary>
	/// 表示するTextID(1)
	/// </summary>
	public int m_tidComment_01 = -1;

	/// <summary>
	/// 表示するTextID(2)
	/// </summary>
	public int m_tidComment_02 = -1;

	/// <summary>
	/// 表示するTextID(3)
	/// </summary>
	public int m_tidComment_03 = -1;

	/// <summary>
	/// 表示するTextID(4)
	/// </summary>
	public int m_tidComment_04 = -1;

	/// <summary>
	/// 表示するTextID(5)
	/// </summary>
	public int m_tidComment_05 = -1;
	
	/// ------------------------------------------------
	/// 破棄
	/// [Callback]
	/// ------------------------------------------------
	private void OnDestroy()
	{
		// Unlike the references below, the instantiated UI is destroyed with this component.
		if( m_uiTutorialInstance ){
			Destroy( m_uiTutorialInstance );
			m_uiTutorialInstance = null;
		}
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
	}
	
	/// ------------------------------------------------
	/// 初期化.
	/// [Callback]
	/// ------------------------------------------------
	private void Awake()
	{
		// With no prefab, Awake builds no UI and leaves m_uiTutorialControl null.
		if( m_uiTutorialPrefab==null ){
			return;
		}
		
		// Prefabよりインスタンスを生成
		m_uiTutorialInstance = Instantiate( m_uiTutorialPrefab ) as GameObject;
		// 相互参照をセット
		if( m_uiTutorialInstance ){
			SetRefTutorialUIControl();
			// Both UI buttons target this object from the start. ButtonMessageOn and
			// ButtonMessageOn_Right count only the first press of each.
			SetRefButtonMessage( m_uiTutorialControl.m_buttonMessage, this.gameObject );
			SetRefButtonMessage( m_uiTutorialControl.m_buttonMessageRight, this.gameObject );
			SetDescription( CommentType.eComment_None );
			m_uiTutorialTransform = m_uiTutorialInstance.transform;	// Transformをキャッシュ
			// UIの表示=OFFにしておく
			m_uiTutorialInstance.SetActive( false );
		}
	}

	/// ------------------------------------------------
	/// 初期化.
	/// [Callback]
	/// ------------------------------------------------
	private IEnumerator Start()
	{
		// Polls once per frame until the field character database and its player controller exist,
		// then sets up once and ends.
		while(true)
		{
			// キャラクタのコントローラを取得
			PlayerDataBase_FieldChar p_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
			if(p_fieldCharDB == null){
				yield return null;
				continue;
			}
			
			m_myController = p_fieldCharDB.m_fieldChar.m_components.m_myController;
			if( m_myController==null ){
				yield return null;
				continue;
			}
			
			// 初回の処理.
			SetTutorialGUI();
			
			SetupDelegate();
				
			yield break;
		}
	}
	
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

		PlayerDataBase_FieldChar p_playerDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( p_playerDB==null ){
			return;
		}
		m_myController = p_playerDB.m_fieldChar.m_components.m_myController;
		// A hero already in the air skips the sequence.
		if( m_myController.IsJumping() ){
			return;
		}
		
		// 入力しない
		m_myController.m_preventInputAction = true;
		// 敵の動き停止
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		// ギア移動中に画面タッチ判定を停止させる.
		DB_PlayScene.Instance.m_TutorialDB.IsGearTutorial = true;
		// Sliding input stays banned until yPrepareGear lifts it; IsGearTutorial stays set until
		// the final gear press.
		DB_PlayScene.Instance.m_SlidingCommonDB.IsBanSlidingInput = true;
		// スローにする
		Time.timeScale = m_timeScale;
		// 赤印を表示する（どのボタンを押すかを教える）
		SetActiveIndicator();
		// 入力しないでスローになったらストップする
		StartCoroutine( this.yPrepareStop_NoInput() );
	}


	/// ------------------------------------------------
	/// [Callback]
	/// ------------------------------------------------
	private void Update()
	{
		// ボタン右が押されたらジャンプを実行して次の処理へ
		if( m_buttonInputCount==1 && m_buttonInputRightCount==1 ){
			// ジャンプ
			if( m_myController ){
				// Fires in the first frame where both buttons have been pressed once. The
				// increment below lifts the right count to 2, so this block runs only once.
				m_myController.ActionJump();			
			}
			// 次の処理へ
			StartCoroutine( this.yPrepareGear() );
			// 別の場所での処理で、可変入力の処理があり、上にボタンを押しっぱなしにしていると、
			// カウンタが2になって別の処理に抜けてしまうため、ここで抜けている.
			m_buttonInputRightCount++;
		}
	}

	/// ------------------------------------------------
	/// [Callback]
	/// ------------------------------------------------
	private void SetTutorialGUI()
	{
		if( m_uiTutorialInstance==null ){
			return;
		}
		
		RepositionGUI();
	}
	
	/// ------------------------------------------------
	/// GUIの再配置
	/// ------------------------------------------------
	private void RepositionGUI()
	{	
		// 親を探す
		GameObject anchorObject = GameObject.FindWithTag( "YE_TUTORIAL_ANCHOR_CENTER" );
		// Without an object carrying the anchor tag, the UI keeps its instantiated placement.
		if( anchorObject==null ){
			return;
		}
		Transform anchor = anchorObject.transform;
		if( anchor==null ){
			return;
		}
		// 親を設定
		m_uiTutorialTransform.parent = anchor;
		// 座標を初期化
		m_uiTutorialTransform.localPosition = Vector3.zero;
		// 回転を初期化
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		// 拡大率を初期化
		m_uiTutorialTransform.localScale = Vector3.one;
	}

	/// ------------------------------------------------
	/// UIチュートリアルの相互参照
	/// ------------------------------------------------
	private void SetRefTutorialUIControl()
	{
		// Searches the instance and its children for the control whose buttons, label and
		// indicators this class drives.
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI07Control>();
	}

	/// ------------------------------------------------
	/// ボタンメッセージの送り先の参照をセットする
	/// ------------------------------------------------
	private void SetRefButtonMessage( UIButtonMessage btnMsg, GameObject target )
	{
		// Receiver of the button's messages; null detaches this object.
		btnMsg.target = target;
	}

	/// ------------------------------------------------
	/// ボタンメッセージの有効/無効を切り替える
	/// ------------------------------------------------
	private void EnableButtonMessage( UIButtonMessage btnMsg, bool enable )
	{
		// Switches the message component itself on or off.
		btnMsg.enabled = enable;
	}
	
	/// ------------------------------------------------
	/// 説明文をセットする
	/// ------------------------------------------------
	private void SetDescription( CommentType comment )
	{
		if( comment==CommentType.eComment_01 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_01 );
		}else
		if( comment==CommentType.eComment_02 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_02 );
		}else
		if( comment==CommentType.eComment_03 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_03 );
		}else
		if( comment==CommentType.eComment_04 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_04 );
		}else
		if( comment==CommentType.eComment_05 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_05 );
		}else{
			// Any value without its own branch, including eComment_None, empties the label.
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	
	/// ------------------------------------------------
	/// ボタンに何かメッセージが伝播したとき.(左ボタンの処理)
	/// ------------------------------------------------
	private void ButtonMessageOn()
	{
		// Only the first left press counts; the gear callbacks raise the counter beyond 1.
		if( m_buttonInputCount==0 ){
			// 入力回数
			m_buttonInputCount++;
		}
	}
	
	/// ------------------------------------------------
	/// ボタンに何かメッセージが伝播したとき.(右ボタンの処理)
	/// ------------------------------------------------
	private void ButtonMessageOn_Right()
	{
		// Only the first right press counts; Update then lifts it to 2.
		if( m_buttonInputRightCount==0 ){
			// 入力回数
			m_buttonInputRightCount++;
		}
	}

	/// ------------------------------------------------
	/// インジケータの表示
	/// ------------------------------------------------
	private void SetActiveIndicator()
	{
		// The whole indicator group; the final gear press hides the jump and gear indicators
		// separately.
		m_uiTutorialControl.m_indicators.SetActive( true );
	}

	/// ------------------------------------------------
	/// 少し待ってから停止し、説明を表示する.
	/// ------------------------------------------------
	private IEnumerator yPrepareStop_NoInput()
	{
		// 少し待つ
		yield return new WaitForSeconds( m_noInputStopIntervalTime );

		// Time stops after this short delay whether or not a button was pressed, and the UI
		// appears with comment 1 only now.
		Time.timeScale = 0.0f;
		// IsProgress is cleared here, at the stop, not at the end of the sequence.
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
		m_uiTutorialInstance.SetActive( true );
		SetDescription( CommentType.eComment_01 );
	}
	

	/// ------------------------------------------------
	/// ギア移動の準備をして実行する.
	/// ------------------------------------------------
	private IEnumerator yPrepareGear()
	{
		// 見えるようにする
		Time.timeScale = 1.0f;
		SetDescription( CommentType.eComment_None );
		m_uiTutorialInstance.SetActive( false );
		// 少し待つ
		yield return new WaitForSeconds( m_inputFirstIntervalTimeReady );
		// At half speed the default 0.25 s wait lasts about 0.5 real seconds before the gear move
		// starts.
		Time.timeScale = 0.5f;
		// 少し待つ
		yield return new WaitForSeconds( m_inputFirstIntervalTimeStop );
		
		// プレイヤーのギア移動を可能にする.
		if(m_myController) {
			m_myController.m_preventInputAction = false;
		}
		DB_PlayScene.Instance.m_SlidingCommonDB.IsBanSlidingInput = false;
		
		// タッチ判定を破棄する.
		SetRefButtonMessage( m_uiTutorialControl.m_buttonMessage, null );
		EnableButtonMessage( m_uiTutorialControl.m_buttonMessage, false );
		m_uiTutorialControl.m_buttonMessage.collider.enabled = false;
		SetRefButtonMessage( m_uiTutorialControl.m_buttonMessageRight, null );
		EnableButtonMessage( m_uiTutorialControl.m_buttonMessageRight, false );
		m_uiTutorialControl.m_buttonMessageRight.collider.enabled = false;
		m_uiTutorialControl.m_backgroundCollider.enabled = false;
		
		// ギア移動を実行する.
		PlayerDataBase_FieldChar p_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if(p_fieldCharDB != null){
			Player_GearControl p_gearControl	 = p_fieldCharDB.m_fieldChar.m_components.m_myGearControl;
			if(p_gearControl) {
				// Starts the gear move directly if the gear control exists.
				p_gearControl.DoGear(true,true);
			}
		}
		
		Time.timeScale = 1.0f;
	}
	
	/// ------------------------------------------------
	/// 画面をスローにして説明をする.
	/// ------------------------------------------------
	private IEnumerator yPrepareGearInactiveControl()
	{
		// 見えるようにする
		Time.timeScale = 1.0f;
		// Second step, started by Callback_CheckInputGearActive when the count goes from 1 to 2.
		SetDescription( CommentType.eComment_None );
		m_uiTutorialInstance.SetActive( false );
		// 次の処理へ
		yield return new WaitForSeconds( m_inputSecondIntervalTimeReady );
		// スロー状態に戻す
		Time.timeScale = m_timeScale;
		SetDescription( CommentType.eComment_03 );
		m_uiTutorialInstance.SetActive( true );
		// 少し待つ
		yield return new WaitForSeconds( m_inputSecondIntervalTimeStop );
		// ここでも入力がされていない場合は、停止させる
		if( m_buttonInputCount==2 ){
			// Count still at 2 means no inactive-gear input yet, so time freezes.
			// Callback_CheckInputGearInactive stops this coroutine when it raises the count to 3.
			Time.timeScale = 0.0f;
		}
	}
	/// ------------------------------------------------
	/// 画面をスローにして説明をする.
	/// ------------------------------------------------
	private IEnumerator yPrepareGearActiveControl()
	{
		// 見えるようにする
		Time.timeScale = 1.0f;
		// Third step, started by Callback_CheckInputGearInactive.
		SetDescription( CommentType.eComment_None );
		m_uiTutorialInstance.SetActive( false );
		// 少し待つ
		yield return new WaitForSeconds( m_inputThirdIntervalTimeReady );
		// スロー状態に戻す
		Time.timeScale = m_timeScale;
		SetDescription( CommentType.eComment_04 );
		m_uiTutorialInstance.SetActive( true );
		// 少し待つ
		yield return new WaitForSeconds( m_inputThirdIntervalTimeStop );
		// ここでも入力がされていない場合は、停止させる
		if( m_buttonInputCount==3 ){
			// Count still at 3: freeze until the final active-gear input sets timeScale to 1.
			Time.timeScale = 0.0f;
		}
	}
	
	/// ------------------------------------------------
	/// ギア発動ボタンを長押しする時間を確認.
	/// ------------------------------------------------
	private IEnumerator yCheckReleasHoldTime()
	{
		// Started on every hold-release callback, whatever the count.
		SetDescription( CommentType.eComment_05 );
		m_uiTutorialInstance.SetActive( true );
		
		
		// This wait uses scaled time, so it does not advance while timeScale is 0.
		yield return new WaitForSeconds( 1.0f );
		Time.timeScale = 1.0f;
		
		m_uiTutorialInstance.SetActive( false );
	}
	
	/// ------------------------------------------------
	/// 3case 目の発動ボタンが押されたタイミング
	/// ------------------------------------------------
	private void Callback_CheckInputGearActive()
	{
		if( m_buttonInputCount==1 ){
			m_buttonInputCount++;
			// Started by name because StopCoroutine with a string only stops coroutines that were
			// started with the string overload.
			StartCoroutine( "yPrepareGearInactiveControl" );
		}else
		if( m_buttonInputCount==3 ){
			// Count 3 to 4 ends the sequence. Both prompt coroutines are stopped so that none of
			// their pending freezes can apply, and normal speed is restored.
			m_buttonInputCount++;
			// 破棄
			StopCoroutine( "yPrepareGearInactiveControl" );
			StopCoroutine( "yPrepareGearActiveControl" );
			Time.timeScale = 1.0f;

			SetDescription( CommentType.eComment_None );
			m_uiTutorialControl.m_indicatorJump.SetActive( false );
			m_uiTutorialControl.m_indicatorGear.SetActive( false );
			m_uiTutorialInstance.SetActive( false );
			
			// Clears the flag set on trigger entry.
			DB_PlayScene.Instance.m_TutorialDB.IsGearTutorial = false;
		}
	}
	
	/// ------------------------------------------------
	/// 2case 目の発動ボタンが押されたタイミング.
	/// ------------------------------------------------
	private void Callback_CheckInputGearInactive()
	{
		// Acts only at count 2; other calls are ignored.
		if( m_buttonInputCount==2 ){
			m_buttonInputCount++;
			StopCoroutine( "yPrepareGearInactiveControl" );
			StartCoroutine( "yPrepareGearActiveControl" );
		}
	}
	
	/// ------------------------------------------------
	///  発動ボタンを離した時の処理.
	/// ------------------------------------------------
	private void Callback_CheckReleasHoldTime()
	{
		// No counter check: each release starts a new comment 5 display.
		StartCoroutine( yCheckReleasHoldTime() );
	}

	/// ------------------------------------------------
	/// デリゲートの実体をくっつける
	/// ------------------------------------------------
	private void SetupDelegate()
	{
		// キャラクタのコントローラを取得
		PlayerDataBase_FieldChar p_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		// If the database or gear control is missing here, no callbacks are wired, and
		// m_buttonInputCount cannot pass 1.
		if( p_fieldCharDB!=null ){
			Player_GearControl p_gearControl = p_fieldCharDB.m_fieldChar.m_components.m_myGearControl;
			if( p_gearControl ){
				// Plain assignment replaces any delegate already held in these slots.
				p_gearControl.CallbackTutorial_InputGearActive	 = Callback_CheckInputGearActive;
				p_gearControl.CallbackTutorial_InputGearInactive = Callback_CheckInputGearInactive;
				p_gearControl.CallbackTutorial_ReleaseHoldTime 	 = Callback_CheckReleasHoldTime;
			}
		}
	}
}
