/*
 * Runs a one-time tutorial when an object tagged YE_HERO enters this object's trigger. Awake
 * builds the UI from a prefab and Start attaches it to a tagged anchor. The trigger locks the
 * player's action input, shows the UI and slows time, then freezes it until the UI button calls
 * ButtonMessageOn. That callback makes the player jump, restores normal time and runs the short or
 * detailed combo sequence, which unlocks input, clears the tutorial progress flag and hides the
 * UI. Each wait is multiplied by the current Time.timeScale, and each coroutine stops at its next
 * check once the tutorial DB reports IsPlayOut.
 */
using UnityEngine;
using System.Collections;


//============================================================
/// <summary>
/// チュートリアル05 制御.
/// </summary>
/// <remarks>
/// ステージに配置、トリガー起動
/// </remarks>
//============================================================
public class Tutorial05Control : MonoBehaviour
{
	/// <summary>
	/// UI prefab cloned in Awake; when it is unassigned, Awake returns and no UI instance or UI
	/// references are set.
	/// </summary>
	public	GameObject		m_uiTutorialPrefab;
	
	private GameObject		m_uiTutorialInstance;
	private Transform		m_uiTutorialTransform;
	private TutorialPlayUI05Control	m_uiTutorialControl;
	
	/// <summary>
	/// Only incremented, in ButtonMessageOn, so only the first button press acts;
	/// yPrepareStop_NoInput also reads it to decide whether to freeze time.
	/// </summary>
	private byte			m_buttonInputCount;
	
	/// <summary>
	/// Taken from the field character when the trigger fires, and used to block and later restore
	/// action input.
	/// </summary>
	private Player_Controller	m_myController;
	
	/// <summary>
	/// 解説タイプ.
	/// </summary>
	private enum CommentType
	{
		eComment_None,
		eComment_01,
		eComment_02,
		eComment_03,
		
		eCommentAuto_01,
		eCommentAuto_02,
		eCommentAuto_03,
	}
	
	/// <summary>
	/// Chooses which branch of yDoneCombo runs: the short ending, or the ending with timed auto
	/// comments and a second slow-motion section.
	/// </summary>
	public	bool	m_useFastVersion	= true;
	
	/// <summary>
	/// Unity's WaitForSeconds counts scaled time, so each wait below is multiplied by
	/// Time.timeScale and lasts about the same in real seconds at any slow-motion factor.
	/// </summary>
	public		float		m_timeScale0	= 1.0f;
	public		float		m_waitTimeFirst	= 1.0f;
	
	public		float		m_timeScale1				= 0.1f;
	public		float		m_intervalTimeNoInputStop	= 1.0f;
	public		float		m_waitTimeDone				= 1.0f;
	
	public		float		m_timeScale2				= 0.1f;
	public		float		m_intervalTimeStartComboSection	= 2.0f;
	public		float		m_intervalTimeComboSection	= 2.0f;
	
	/// <summary>
	/// Delays between the three auto comments, applied one after another: with the defaults the
	/// texts change 0.2, 0.4 and 0.6 seconds after yPlayAutoComment starts.
	/// </summary>
	public		float		m_autoCommentTime01			= 0.2f;
	public		float		m_autoCommentTime02			= 0.2f;
	public		float		m_autoCommentTime03			= 0.2f;
	
	/// <summary>
	/// Text IDs passed to LocalizeManager.SetLabel by SetDescription, one per CommentType value.
	/// </summary>
	public		int			m_tidComment_01	= -1;
	public		int			m_tidComment_02	= -1;
	public		int			m_tidComment_03	= -1;
	
	public		int			m_tidAutoComment_01	= -1;
	public		int			m_tidAutoComment_02	= -1;
	public		int			m_tidAutoComment_03	= -1;
	
	//============================================================
	// イベント.
	//============================================================
	/// <summary>
	/// 起動.
	/// </summary>
	private void Awake()
	{
		if( m_uiTutorialPrefab == null ){ return; }

		m_uiTutorialInstance = Object.Instantiate( m_uiTutorialPrefab ) as GameObject;
		if( m_uiTutorialInstance )
		{
			// Must run first, because SetRefButtonMessage and SetDescription do nothing while
			// m_uiTutorialControl is null.
			SetRefTutorialUIControl();
			// A null target keeps the button from reaching this object until yPrepareStop_NoInput
			// sets it.
			SetRefButtonMessage( null );
			SetDescription( CommentType.eComment_01 );
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			// Kept hidden until the hero enters the trigger.
			m_uiTutorialInstance.SetActive( false );
		}
	}
	
	/// <summary>
	/// 開始時処理.
	/// </summary>
	private void Start()
	{
		// Only repositions when Awake managed to create the UI instance.
		SetTutorialGUI();
	}
	
	/// <summary>
	/// 破棄時処理.
	/// </summary>
	private void OnDestroy()
	{
		m_uiTutorialInstance	= null;
		m_uiTutorialTransform	= null;
		m_uiTutorialControl		= null;
		
		m_myController			= null;
	}
	
	/// <summary>
	/// 衝突開始.
	/// </summary>
	/// <param name="other">相手.</param>
	private void OnTriggerEnter( Collider other )
	{
		//「主人公」に衝突以外は処理しない
		if( !other.CompareTag( "YE_HERO" ) ){ return; }
		
		//チュートリアル演出を確認しない場合
		if( !DB_PlayScene.Instance.m_TutorialDB.IsCheck ){ return; }
		
		//フィールドキャラクター情報が無効なら処理しない
		PlayerDataBase_FieldChar	fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		// Returns before the controller and progress flag are touched, so nothing is locked when
		// the field character DB is missing.
		if( fieldCharDB == null ){ return; }
		
		//----------------------------------------
		//自機キャラクターのコントローラーを参照する
		m_myController						= fieldCharDB.m_fieldChar.m_components.m_myController;
		
		//自機キャラクターの行動入力を抑止する
		m_myController.m_preventInputAction	= true;
		
		//チュートリアル演出の進行フラグをオン
		DB_PlayScene.Instance.m_TutorialDB.IsProgress	= true;
		
		//----------------------------------------
		//UI
		m_uiTutorialInstance.SetActive( true );
		
		//----------------------------------------
		//イベント演出を開始する
		StartCoroutine( yPrepareStop_NoInput() );
	}
	
	//============================================================
	// 処理.
	//============================================================
	/// <summary>
	/// チュートリアルGUIの構築.
	/// </summary>
	private void SetTutorialGUI()
	{
		if( m_uiTutorialInstance == null ){ return; }
		
		RepositionGUI();
	}
	
	/// <summary>
	/// GUI位置調整.
	/// </summary>
	private void RepositionGUI()
	{
		Transform anchorBase	= GameObject.FindWithTag( "YE_TUTORIAL_ANCHOR_CENTER" ).transform;
		if( anchorBase == null ){ return; }
		
		// Reparents the UI under the anchor and resets its local transform so it sits at the
		// anchor's origin with no rotation and unit scale.
		m_uiTutorialTransform.parent		= anchorBase;
		m_uiTutorialTransform.localPosition	= Vector3.zero;
		m_uiTutorialTransform.localRotation	= Quaternion.identity;
		m_uiTutorialTransform.localScale	= Vector3.one;
	}
	
	/// <summary>
	/// チュートリアルUIの参照を格納.
	/// </summary>
	private void SetRefTutorialUIControl()
	{
		// Searches the instance and its children; a null result turns the button and description
		// setters into no-ops.
		m_uiTutorialControl	= m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI05Control>();
	}
	
	/// <summary>
	/// チュートリアルUIのボタンが送信するMessageの格納.
	/// </summary>
	/// <param name="target">設置するゲームオブジェクト.</param>
	private void SetRefButtonMessage( GameObject target )
	{
		if( m_uiTutorialControl == null ){ return; }
		// Setting this object as target lets the UI button reach ButtonMessageOn, which is private
		// and has no caller here.
		m_uiTutorialControl.m_buttonMessage.target = target; 
	}
	
	/// <summary>
	/// チュートリアルUIの説明文の格納.
	/// </summary>
	/// <param name="comment">格納する説明文.</param>
	private void SetDescription( CommentType comment )
	{
		if( m_uiTutorialControl == null ){ return; }
		
		// Maps each CommentType to its text ID; eComment_None or any other value clears the label.
		if( comment == CommentType.eComment_01 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_01 );
		}
		else
		if( comment == CommentType.eComment_02 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_02 );
		}
		else
		if( comment == CommentType.eComment_03 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_03 );
		}
		else
		if( comment == CommentType.eCommentAuto_01 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidAutoComment_01 );
		}
		else
		if( comment == CommentType.eCommentAuto_02 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidAutoComment_02 );
		}
		else
		if( comment == CommentType.eCommentAuto_03 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidAutoComment_03 );
		}
		else
		{
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}
	
	//============================================================
	// コールバック.
	//============================================================
	/// <summary>
	/// ボタン入力.
	/// </summary>
	private void ButtonMessageOn()
	{
		//「ジャンプ入力」の場合
		if( m_buttonInputCount == 0 )
		{
			//----------------------------------------
			//入力回数を保存
			m_buttonInputCount ++;
			
			//----------------------------------------
			//自機キャラクターの状態を変更
			if( m_myController )
			{
				// The button press is turned straight into the jump the tutorial is asking for.
				m_myController.ActionJump();
			}
			
			//----------------------------------------
			//スロー中を解除
			Time.timeScale	= 1.0f;
			
			//インジケータを無効に
			m_uiTutorialControl.m_indicator.SetActive( false );
			
			//----------------------------------------
			//コンボアクション演出の開始
			StartCoroutine( yDoneCombo() );
		}
	}
	
	/// <summary>
	/// 入力待ちで停止するための準備演出.
	/// </summary>
	private IEnumerator yPrepareStop_NoInput()
	{
		//----------------------------------------
		//一瞬スロー
		Time.timeScale	= m_timeScale0;
		
		// With m_timeScale0 = 1 and m_waitTimeFirst = 1 this waits 1 scaled second, which is 1
		// real second.
		yield return new WaitForSeconds( m_waitTimeFirst * Time.timeScale );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//スロー再設定
		Time.timeScale	= m_timeScale1;
		
		//ボタンコールバック設定
		SetRefButtonMessage( this.gameObject );
		
		//アクション促し解説に
		SetDescription( CommentType.eComment_02 );
		
		//インジケータを有効に
		m_uiTutorialControl.m_indicator.SetActive( true );
		
		// Input window: with m_timeScale1 = 0.1 and an interval of 1.0 it waits 0.1 scaled
		// seconds, about 1 real second. A press during it runs ButtonMessageOn, which sets the
		// count and restores time.
		yield return new WaitForSeconds( m_intervalTimeNoInputStop * Time.timeScale );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//何も入力していない場合のみ「止まる」処理を実行
		if( m_buttonInputCount == 0 )
		{
			// At timeScale 0 the game stops until the button press in ButtonMessageOn sets it back
			// to 1.
			Time.timeScale = 0.0f;
		}
	}
	
	/// <summary>
	/// コンボ後の処理.
	/// </summary>
	private IEnumerator yDoneCombo()
	{
		// Short ending: waits, shows the success text, unlocks input and clears the progress flag,
		// then hides the UI after a further pause.
		if( m_useFastVersion )
		{
			//////////////////////////////////////////
			//コンボアクションの詳細解説を省略バージョン
			
			
			//----------------------------------------
			//完了を待つ
			yield return new WaitForSeconds( m_waitTimeDone * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//----------------------------------------
			//出来た感想
			SetDescription( CommentType.eComment_03 );
			
			//----------------------------------------
			//自機キャラクターの行動入力の抑止を解除
			if( m_myController )
			{
				m_myController.m_preventInputAction = false;
			}
			
			//----------------------------------------
			//チュートリアル演出の進行フラグをオフ
			DB_PlayScene.Instance.m_TutorialDB.IsProgress	= false;
			
			// The progress flag is cleared before this pause, so play resumes while the success
			// text stays visible for about 1.5 seconds.
			yield return new WaitForSeconds( 1.5f * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//UIを無効にして終了
			m_uiTutorialInstance.SetActive( false );
		}
		else
		{
			//////////////////////////////////////////
			//コンボアクションの詳細解説を行うバージョン
			
			
			//----------------------------------------
			//自動解説を開始させる
			StartCoroutine( yPlayAutoComment() );
			
			// yPlayAutoComment runs alongside this wait; its default total of 0.6 seconds ends
			// within the 2.0 + 0.2 seconds waited here.
			yield return new WaitForSeconds( m_intervalTimeStartComboSection * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			yield return new WaitForSeconds( 0.2f * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//インジケータを有効に
			m_uiTutorialControl.m_indicator2.SetActive( true );
			
			//----------------------------------------
			//スロー再設定
			Time.timeScale	= m_timeScale2;
			
			// With m_timeScale2 = 0.1 and m_intervalTimeComboSection = 2.0 this waits 0.2 scaled
			// seconds, about 2 real seconds of slow motion.
			yield return new WaitForSeconds( m_intervalTimeComboSection * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//----------------------------------------
			//スロー解除
			Time.timeScale	= 1.0f;
			
			
			//----------------------------------------
			//完了を待つ
			yield return new WaitForSeconds( m_waitTimeDone * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//インジケータを無効に
			m_uiTutorialControl.m_indicator2.SetActive( false );
			
			//出来た感想
			SetDescription( CommentType.eComment_03 );
			
			//----------------------------------------
			//自機キャラクターの行動入力の抑止を解除
			if( m_myController )
			{
				m_myController.m_preventInputAction = false;
				// Unlike the short ending, this branch also drops the controller reference once
				// input is restored.
				m_myController						= null;
			}
			
			//----------------------------------------
			//チュートリアル演出の進行フラグをオフ
			DB_PlayScene.Instance.m_TutorialDB.IsProgress	= false;
			
			// Same 1.5-second hold as the short ending before the UI is hidden.
			yield return new WaitForSeconds( 1.5f * Time.timeScale );
			
			//打ち切り判定
			if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
			{
				yield break;
			}
			
			//UIを無効にして終了
			m_uiTutorialInstance.SetActive( false );
		}
	}
	
	/// <summary>
	/// 自動解説を実際に順に進ませる.
	/// </summary>
	private IEnumerator yPlayAutoComment()
	{
		// Time is at 1.0 here, because ButtonMessageOn restored it before yDoneCombo started this
		// coroutine.
		yield return new WaitForSeconds( m_autoCommentTime01 * Time.timeScale );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		SetDescription( CommentType.eCommentAuto_01 );
		
		yield return new WaitForSeconds( m_autoCommentTime02 * Time.timeScale );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		SetDescription( CommentType.eCommentAuto_02 );
		
		yield return new WaitForSeconds( m_autoCommentTime03 * Time.timeScale );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		// Stays on screen until yDoneCombo replaces it with the eComment_03 success text.
		SetDescription( CommentType.eCommentAuto_03 );
	}
}
