/*
 * Runs a trigger-started jump-then-dive tutorial. Awake builds the hidden UI from the prefab, and
 * Start parents it under the centre anchor. When the hero enters the trigger, the player's action
 * input is locked and a chain of coroutines starts. Each coroutine slows time, points the UI
 * button's message target at this object and shows the next text, then freezes time entirely if
 * the expected press has not come. ButtonMessageOn advances the shared m_buttonInputCount from 0
 * to 1 to 2, triggering the jump and then the dive, and each press starts the next coroutine.
 * Every wait re-checks the tutorial DB's IsPlayOut and stops the chain when it is set.
 */
using UnityEngine;
using System.Collections;


//============================================================
/// <summary>
/// チュートリアル03 制御.
/// </summary>
/// <remarks>
/// ステージに配置、トリガー起動
/// </remarks>
//============================================================
public class Tutorial03Control : MonoBehaviour
{
	/// <summary>
	/// Prefab expected to hold a TutorialPlayUI03Control in its children; when unset, Awake builds
	/// nothing and the UI fields stay null.
	/// </summary>
	public	GameObject		m_uiTutorialPrefab;
	
	private GameObject		m_uiTutorialInstance;
	private Transform		m_uiTutorialTransform;
	private TutorialPlayUI03Control	m_uiTutorialControl;
	
	/// <summary>
	/// Presses handled so far: 0 means waiting for the jump, 1 waiting for the dive, 2 done; the
	/// coroutines compare against it to decide whether to freeze time.
	/// </summary>
	private byte			m_buttonInputCount;
	
	/// <summary>
	/// Player controller whose action input is locked from trigger entry until yDoneDive releases
	/// it and clears this field.
	/// </summary>
	private Player_Controller	m_myController;
	
	/// <summary>
	/// 解説タイプ.
	/// </summary>
	private enum CommentType
	{
		/// <summary>
		/// Selects no text; SetDescription blanks the label for it.
		/// </summary>
		eComment_None,
		
		eComment_01,
		eComment_02,
		eComment_03,
		eComment_04,
	}
	
	/// <summary>
	/// Time scale set right on trigger entry, for the wait of m_waitTimeFirst.
	/// </summary>
	public		float		m_timeScale0	= 1.0f;
	public		float		m_waitTimeFirst	= 1.0f;
	
	/// <summary>
	/// Slow-motion scale during both input windows; WaitForSeconds counts scaled time, so the waits
	/// below stretch in real time by 1 / m_timeScale.
	/// </summary>
	public		float		m_timeScale		= 0.2f;
	/// <summary>
	/// Scaled wait after the jump prompt appears, before time is frozen if no jump came.
	/// </summary>
	public		float		m_noInputStopIntervalTime	= 1.0f;
	/// <summary>
	/// Wait at normal speed after the jump, before the dive prompt is shown.
	/// </summary>
	public		float		m_inputFirstIntervalTime	= 0.3f;
	/// <summary>
	/// Scaled wait at m_timeScale after the dive prompt, before time is frozen if no dive came.
	/// </summary>
	public		float		m_inputSecondIntervalTime	= 0.2f;
	public		float		m_waitTimeDone	= 0.2f;
	
	/// <summary>
	/// Wait after the completion text, before the UI is hidden again.
	/// </summary>
	public		float		m_waitTimeTermination = 1.0f;
	
	/// <summary>
	/// Localization text IDs passed to LocalizeManager.SetLabel for eComment_01 to eComment_04.
	/// </summary>
	public		int			m_tidComment_01	= -1;
	public		int			m_tidComment_02	= -1;
	public		int			m_tidComment_03	= -1;
	public		int			m_tidComment_04	= -1;
	
	//============================================================
	// イベント.
	//============================================================
	/// <summary>
	/// 起動.
	/// </summary>
	private void Awake()
	{
		if( m_uiTutorialPrefab == null ){ return; }

		// The instance starts with eComment_01 text and no button message target, and stays
		// inactive until trigger entry.
		m_uiTutorialInstance = Object.Instantiate( m_uiTutorialPrefab ) as GameObject;
		if( m_uiTutorialInstance )
		{
			SetRefTutorialUIControl();
			SetRefButtonMessage( null );
			SetDescription( CommentType.eComment_01 );
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive( false );
		}
	}
	
	/// <summary>
	/// 開始時処理.
	/// </summary>
	private void Start()
	{
		// Runs after Awake, so the instance created there exists and can be moved under the
		// anchor; skipped when the prefab was missing.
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
		//----------------------------------------
		//「主人公」に衝突以外は処理しない
		if( !other.CompareTag( "YE_HERO" ) ){ return; }
		
		//チュートリアル演出を確認しない場合
		if( !DB_PlayScene.Instance.m_TutorialDB.IsCheck ){ return; }
		
		//フィールドキャラクター情報が無効なら処理しない
		PlayerDataBase_FieldChar	fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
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
		// The UI is placed under the object tagged YE_TUTORIAL_ANCHOR_CENTER with an identity
		// local transform, so it sits at the anchor's origin at the anchor's scale.
		Transform anchorBase	= GameObject.FindWithTag( "YE_TUTORIAL_ANCHOR_CENTER" ).transform;
		if( anchorBase == null ){ return; }
		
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
		// Later steps dereference this for the indicator and the button message;
		// SetRefButtonMessage and SetDescription return early when it is null.
		m_uiTutorialControl	= m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI03Control>();
	}
	
	/// <summary>
	/// チュートリアルUIのボタンが送信するMessageの格納.
	/// </summary>
	/// <param name="target">設置するゲームオブジェクト.</param>
	private void SetRefButtonMessage( GameObject target )
	{
		if( m_uiTutorialControl == null ){ return; }
		// This object is set as target only while an input window is open; null detaches it.
		m_uiTutorialControl.m_buttonMessage.target = target; 
	}
	
	/// <summary>
	/// チュートリアルUIの説明文の格納.
	/// </summary>
	/// <param name="comment">格納する説明文.</param>
	private void SetDescription( CommentType comment )
	{
		if( m_uiTutorialControl == null ){ return; }
		
		// Maps each comment type to its own text ID; eComment_None or any other value blanks the
		// label instead.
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
		if( comment == CommentType.eComment_04 )
		{
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_04 );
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
				// First press: jump, hide the UI and start yPrepareDiveButton, whose first step
				// sets the scale back to 1 and so also ends a freeze from yPrepareStop_NoInput.
				m_myController.ActionJump();
			}
			
			//次のチュートリアル演出へ
			StartCoroutine( yPrepareDiveButton() );
			
			//----------------------------------------
			//UI
			if( m_uiTutorialInstance )
			{
				m_uiTutorialInstance.SetActive( false );
			}
		}
		//「ダイブ入力」の場合
		else
		if( m_buttonInputCount == 1 )
		{
			//----------------------------------------
			//入力回数を保存
			m_buttonInputCount ++;
			
			//自機キャラクターの状態を変更
			if( m_myController )
			{
				// Second press: dive, restore speed, detach the button and hide the UI before
				// yDoneDive shows the completion text. Calls after the count reaches 2 match
				// neither branch and do nothing.
				m_myController.ActionDive( true );
			}
			
			//----------------------------------------
			//スロー中を解除
			Time.timeScale	= 1.0f;
			
			//ボタンコールバック削除
			SetRefButtonMessage( null );
			
			//インジケータを無効に
			m_uiTutorialControl.m_indicator.SetActive( false );
			
			//UIを無効に
			m_uiTutorialInstance.SetActive( false );
			
			//入力後処理を開始
			StartCoroutine( yDoneDive() );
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
		
		// With the defaults m_timeScale0 1.0 and m_waitTimeFirst 1.0, this lasts one real second.
		yield return new WaitForSeconds( m_waitTimeFirst );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//スロー再設定
		Time.timeScale	= m_timeScale;
		
		//ボタンコールバック設定
		SetRefButtonMessage( this.gameObject );
		
		//インジケータを有効に
		m_uiTutorialControl.m_indicator.SetActive( true );
		
		//アクション促し解説に
		SetDescription( CommentType.eComment_02 );
		
		// At the defaults, 1.0 scaled second at scale 0.2 is 5 real seconds of slow motion to
		// press jump.
		yield return new WaitForSeconds( m_noInputStopIntervalTime );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//何も入力していない場合のみ「止まる」処理を実行
		if( m_buttonInputCount == 0 )
		{
			// Freezes the game until the jump branch of ButtonMessageOn starts yPrepareDiveButton.
			Time.timeScale = 0.0f;
		}
	}
	
	/// <summary>
	/// ダイブ入力待ちで停止するための準備演出.
	/// </summary>
	private IEnumerator yPrepareDiveButton()
	{
		//----------------------------------------
		//スロー解除
		Time.timeScale	= 1.0f;
		
		//解説非表示
		SetDescription( CommentType.eComment_None );
		
		// Runs at scale 1, so 0.3 real seconds by default, before the dive window opens.
		yield return new WaitForSeconds( m_inputFirstIntervalTime );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//スロー再設定
		Time.timeScale	= m_timeScale;
		
		//ボタンコールバック設定
		SetRefButtonMessage( this.gameObject );
		
		//アクション促し解説に
		SetDescription( CommentType.eComment_03 );
		//UIを有効に
		m_uiTutorialInstance.SetActive( true );
		
		// At the defaults, 0.2 scaled seconds at scale 0.2 is 1 real second to press dive.
		yield return new WaitForSeconds( m_inputSecondIntervalTime );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//何も入力していない場合のみ「止まる」処理を実行
		if( m_buttonInputCount == 1 )
		{
			// Freeze for the dive press; the dive branch of ButtonMessageOn sets the scale back to
			// 1.
			Time.timeScale = 0.0f;
		}
	}
	
	/// <summary>
	/// ダイブ入力後の処理.
	/// </summary>
	private IEnumerator yDoneDive()
	{
		yield return new WaitForSeconds( m_waitTimeDone );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//----------------------------------------
		//一蓮アクションの完了を促す解説に
		SetDescription( CommentType.eComment_04 );
		
		//完了完了を促すUIを有効に
		m_uiTutorialInstance.SetActive( true );
		
		//----------------------------------------
		//自機キャラクターの行動入力の抑止を解除
		if( m_myController )
		{
			// Input is returned here, before the final wait, together with clearing IsProgress
			// below.
			m_myController.m_preventInputAction = false;
			m_myController						= null;
		}
		
		//----------------------------------------
		//チュートリアル演出の進行フラグをオフ
		DB_PlayScene.Instance.m_TutorialDB.IsProgress	= false;
		
		// If IsPlayOut becomes set during this wait, the completion UI is left active.
		yield return new WaitForSeconds( m_waitTimeTermination );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		//UIを無効に
		m_uiTutorialInstance.SetActive( false );
	}
}
