/*
 * Runs a slowed, button-driven jump tutorial when the hero enters this trigger. Awake instantiates
 * the UI prefab, wires the child Tutorial06End01 trigger to PrepareCatchJump and hides both, and
 * Start parents the UI under the tagged center anchor. On entry the player's own input is blocked,
 * time is slowed to m_timeScale and the UI button's messages are routed here. In ButtonMessageOn
 * each press raises m_buttonInputCount from 0 to 3 and performs a jump, a dive and a catch jump in
 * turn. Between presses, coroutines restore speed, show the next comment and freeze time at 0 if
 * the expected press has not come by the end of their wait.
 */
using System.Collections;
using UnityEngine;

public class Tutorial06Control : MonoBehaviour
{
	/// <summary>
	/// Selects the text SetDescription puts on the label; eComment_None, like any value without its
	/// own branch, empties it.
	/// </summary>
	public enum CommentType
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
	[System.NonSerialized]
	public GameObject	m_uiTutorialInstance;
	/// <summary>
	/// UIチュートリアルのTransform.
	/// </summary>
	private Transform	m_uiTutorialTransform;
	/// <summary>
	/// UIチュートリアルのコントロールスクリプト.
	/// </summary>
	private TutorialPlayUI06Control	m_uiTutorialControl;

	/// <summary>
	/// チュートリアル終了判定スクリプト.
	/// </summary>
	private Tutorial06End01	m_tutorialEnd01;

	/// <summary>
	/// ボタンが押された回数
	/// </summary>
	[System.NonSerialized]
    public byte m_buttonInputCount;

	/// <summary>
	/// タイムスケール
	/// </summary>
	public float m_timeScale = 0.3f;
	/// <summary>
	/// These are WaitForSeconds durations, which run on scaled time: at the default m_timeScale of
	/// 0.3, the 1.0 s no-input wait lasts about 3.3 real seconds.
	/// </summary>
	public float m_noInputStopIntervalTime = 1.0f;
	/// <summary>
	/// This wait runs at timeScale 1 right after the jump, so it is real seconds; the second and
	/// third waits run at m_timeScale.
	/// </summary>
	public float m_inputFirstIntervalTime  = 0.25f;
	public float m_inputSecondIntervalTime = 0.2f;
	public float m_inputThirdIntervalTime  = 0.2f;

	public float m_waitTimeActiveIndicator = 0.2f;

	/// <summary>
	/// 表示するTextID(1)
	/// </summary>
	public int m_tidComment_01 = -1;

	/// <summary>
	/// 表示するTextID(1_nl)
	/// </summary>
	public int m_tidComment_01_nl = -1;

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


	/// <summary>
	/// キャラコントローラ参照.
	/// </summary>
	private Player_Controller	m_myController = null;

	/// ------------------------------------------------
	/// 初期化.
	/// [Callback]
	/// ------------------------------------------------
	private void Awake()
	{
		// With no prefab, Awake returns before the end trigger is looked up, so no UI is built and
		// PrepareCatchJump is not wired.
		if( m_uiTutorialPrefab==null ){
			return;
		}
		
		// Prefabよりインスタンスを生成
		m_uiTutorialInstance = Instantiate( m_uiTutorialPrefab ) as GameObject;
		// 相互参照をセット
		if( m_uiTutorialInstance ){
			// Must come first, because SetRefButtonMessage and SetDescription return early while
			// m_uiTutorialControl is null.
			SetRefTutorialUIControl();
			// Detaches this object as the button's receiver until OnTriggerEnter attaches it.
			SetRefButtonMessage( null );
			SetDescription( CommentType.eComment_01 );
			// Cached for RepositionGUI, which Start calls after this.
			m_uiTutorialTransform = m_uiTutorialInstance.transform;	// Transformをキャッシュ
			// UIの表示=OFFにしておく
			m_uiTutorialInstance.SetActive( false );
		}
		
		//--------------------------------
		m_tutorialEnd01 = GetComponentInChildren<Tutorial06End01>();
		// The end trigger calls PrepareCatchJump through this delegate when the hero reaches it.
		m_tutorialEnd01.Callback_PrepareCatchJump = new DG_PrepareCatchJump( PrepareCatchJump );
		// Kept inactive so it cannot fire before OnTriggerEnter switches it on.
		m_tutorialEnd01.gameObject.SetActive(false);
	}

	/// ------------------------------------------------
	/// 初期化.
	/// [Callback]
	/// ------------------------------------------------
	private void Start()
	{
		// Does nothing if Awake built no UI instance.
		SetTutorialGUI();
	}

	/// ------------------------------------------------
	/// 破棄
	/// [Callback]
	/// ------------------------------------------------
	private void OnDestroy()
	{
		// Only the references are cleared; the UI instance is left in the scene.
		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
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
		// Kept for the button handler and for yDoneCatchJump, which uses it to hand input back.
		m_myController = p_playerDB.m_fieldChar.m_components.m_myController;
		// A hero already in the air skips the sequence; it can start again only on a later entry
		// into the trigger.
		if( m_myController.IsJumping() ){
			return;
		}

		// 入力しない
		m_myController.m_preventInputAction = true;
		// 敵の動き停止
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		// UIを表示
		m_uiTutorialInstance.SetActive( true );
		// 終了判定
		m_tutorialEnd01.gameObject.SetActive(true);
		// スローにする
		Time.timeScale = m_timeScale;
		// コメントON
		SetDescription( CommentType.eComment_02 );
		// ボタンを有効化
		SetRefButtonMessage( this.gameObject );
		// 画像を表示
		this.yActiveIndicator();
		// 入力しないでスローになったらストップする
		StartCoroutine( this.yPrepareStop_NoInput() );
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
		// Without an object carrying the anchor tag, the UI keeps the placement it was
		// instantiated with.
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
		// Searches the instance and its children; the other methods drive the label, button target
		// and indicator through this reference.
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI06Control>();
	}

	/// ------------------------------------------------
	/// ボタンメッセージの送り先の参照をセットする
	/// ------------------------------------------------
	public void SetRefButtonMessage( GameObject target )
	{
		if( m_uiTutorialControl==null ){
			return;
		}
		// Presses on the UI button reach ButtonMessageOn on this target. OnTriggerEnter,
		// yPrepareDiveButton and PrepareCatchJump attach it, and the second and third presses
		// detach it.
		m_uiTutorialControl.m_buttonMessage.target = target;
	}

	/// ------------------------------------------------
	/// 説明文をセットする
	/// ------------------------------------------------
	public void SetDescription( CommentType inputType )
	{
		if( m_uiTutorialControl==null ){
			return;
		}
		// Comment 1 joins two text IDs on two lines and sets the font itself, so "A" and "B"
		// become "A\nB"; the other comments go through SetLabel.
		if( inputType==CommentType.eComment_01 ){
			LocalizeManager lm = LocalizeManager.Instance;
			string text1 = lm.GetText( m_tidComment_01, false );
			string text2 = lm.GetText( m_tidComment_01_nl, false );
			m_uiTutorialControl.m_labelDescription.text = string.Format("{0}\n{1}", text1, text2);
			m_uiTutorialControl.m_labelDescription.font = lm.GetFont();
		}else
		if( inputType==CommentType.eComment_02 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_02 );
		}else
		if( inputType==CommentType.eComment_03 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_03 );
		}else
		if( inputType==CommentType.eComment_04 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_04 );
		}else
		if( inputType==CommentType.eComment_05 ){
			LocalizeManager.Instance.SetLabel( m_uiTutorialControl.m_labelDescription, m_tidComment_05 );
		}else{
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	
	/// ------------------------------------------------
	/// ボタンに何かメッセージが伝播したとき.
	/// ------------------------------------------------
	private void ButtonMessageOn()
	{
		// First press, count 0 to 1: jump, then yPrepareDiveButton prompts for the dive.
		if( m_buttonInputCount==0 ){
			// 入力回数
			m_buttonInputCount++;
			// ジャンプ
			if( m_myController ){
				m_myController.ActionJump();			
			}
			// 次の処理へ
			StartCoroutine( this.yPrepareDiveButton() );
			// UIを非表示
			if( m_uiTutorialInstance ){
				// Hidden only for now; yPrepareDiveButton shows it again with comment 3.
				m_uiTutorialInstance.SetActive( false );
			}
		}else
		if( m_buttonInputCount==1 ){
			// 入力回数
			m_buttonInputCount++;
			// ダイブボタン
			if( m_myController ){
				// Second press, count 1 to 2: dive at normal speed; the next prompt waits for the
				// end trigger's PrepareCatchJump.
				m_myController.ActionDive( true );			
			}
			// 次の処理へ
			Time.timeScale = 1.0f;
			// Detached, so further presses no longer reach ButtonMessageOn until PrepareCatchJump
			// attaches this object again.
			SetRefButtonMessage( null );
			// UIを非表示
			if( m_uiTutorialInstance ){
				m_uiTutorialInstance.SetActive( false );
			}
		}else
		if( m_buttonInputCount==2 ){
			// 入力回数
			m_buttonInputCount++;
			// キャッチジャンプ
			if( m_myController ){
				// Third press, count 2 to 3: catch jump. The animation ID is set before DoJump,
				// and the movement speed is reset to jumpSwingSpeedOrigin after it. Later presses
				// match no branch.
				m_myController.outerAnimID 		= AnimationManager.PlayerAnimationID.CASE_CATCH_JUMP;
				m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_CatchJump );
				m_myController.movement.speed	= m_myController.movement.jumpSwingSpeedOrigin;
			}
			// 次の処理へ
			Time.timeScale = 1.0f;
			SetRefButtonMessage( null );
			// The indicator switched on at trigger entry is switched off only here.
			m_uiTutorialControl.m_indicator.SetActive( false );
			// UIを非表示
			m_uiTutorialInstance.SetActive( false );
			
			// 最後のメッセージからちょっとしてから、自動でコメント表示
			StartCoroutine( this.yDoneCatchJump() );
		}
		
	}

	/// ------------------------------------------------
	/// 記号を表示する
	/// ------------------------------------------------
	private void yActiveIndicator()
	{
		m_uiTutorialControl.m_indicator.SetActive( true );
	}
	
	/// ------------------------------------------------
	/// 入力しないでスローになったらストップする
	/// ------------------------------------------------
	private IEnumerator yPrepareStop_NoInput()
	{
		yield return new WaitForSeconds( m_noInputStopIntervalTime );
		// If the first press has not come, time freezes. That press restores timeScale 1 in the
		// same frame, since StartCoroutine runs yPrepareDiveButton up to its first yield at once.
		if( m_buttonInputCount==0 ){			
			Time.timeScale = 0.0f;
		}
	}
	
	/// ------------------------------------------------
	/// ダイブボタンを説明する.
	/// ------------------------------------------------
	private IEnumerator yPrepareDiveButton()
	{
		// 見えるようにする
		Time.timeScale = 1.0f;
		// The jump plays at normal speed with an empty label before the dive prompt.
		SetDescription( CommentType.eComment_None );
		yield return new WaitForSeconds( m_inputFirstIntervalTime );
		// Once IsPlayOut is set, the coroutine ends here and leaves timeScale, the label and the
		// button as they are.
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut ){
			yield break;
		}
		// 元に戻す
		Time.timeScale = m_timeScale;
		SetRefButtonMessage( this.gameObject );
		SetDescription( CommentType.eComment_03 );
		m_uiTutorialInstance.SetActive( true );
		// 少し待つ
		yield return new WaitForSeconds( m_inputSecondIntervalTime );
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut ){
			yield break;
		}
		// ここでも入力がされていない場合は、停止する
		if( m_buttonInputCount==1 ){
			// Count still at 1 means no dive press yet, so time freezes until the second press
			// sets timeScale back to 1.
			Time.timeScale = 0.0f;
		}
	}
	
	/// ------------------------------------------------
	/// 押すボタンを説明する.
	/// ------------------------------------------------
	private void PrepareCatchJump()
	{
		if( m_buttonInputCount==0 ){
			// No prompt is shown in that case, and the button target set on entry stays, so the
			// first press still works.
			return;			// ジャンプのタイミング前にネットに到達してしまった場合, スキップにする.
		}
		// 元に戻す
		Time.timeScale = m_timeScale;
		// Reattaches this object, which the second press detached.
		SetRefButtonMessage( this.gameObject );
		SetDescription( CommentType.eComment_04 );
		m_uiTutorialInstance.SetActive( true );
		// 少し待つ
		StartCoroutine( yPrepareCatchJumpButton() );
	}
	
	/// ------------------------------------------------
	/// 操作の説明をする.
	/// ------------------------------------------------
	private IEnumerator yPrepareCatchJumpButton()
	{
		// 少し待つ
		yield return new WaitForSeconds( m_inputThirdIntervalTime );		
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut ){
			yield break;
		}
		// ここでも入力がされていない場合は、停止する
		if( m_buttonInputCount==2 ){
			// Count still at 2: freeze until the catch-jump press sets timeScale to 1.
			Time.timeScale = 0.0f;
		}
	}
	
	/// ------------------------------------------------
	/// 最後のメッセージからちょっとしてから、
	/// 自動でコメント表示
	/// ------------------------------------------------
	private IEnumerator yDoneCatchJump()
	{
		// 少し待つ
		yield return new WaitForSeconds( 0.2f );
		// Same IsPlayOut exit as the other coroutines; waits here run at timeScale 1.
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut ){
			yield break;
		}
		SetDescription( CommentType.eComment_05 );
		m_uiTutorialInstance.SetActive( true );
		
		// 戻す
		if( m_myController ){
			// Undoes the input block that OnTriggerEnter set, and the next lines clear its
			// IsProgress flag.
			m_myController.m_preventInputAction = false;
			m_myController = null;
		}
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
		
		// 少し待つ
		yield return new WaitForSeconds( 1.5f );
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut ){
			yield break;
		}
		
		// Comment 5 stays up for 1.5 s before the UI hides; an IsPlayOut exit leaves it shown.
		m_uiTutorialInstance.SetActive( false );
	}

}
