/*
 * Runs a trigger-started, single-message tutorial. Awake builds the hidden UI from the prefab and
 * fills its label from m_itemTutorialTextTID, and Start parents it under the centre anchor. When
 * the hero enters the trigger while the tutorial DB's IsCheck is set, it marks the tutorial in
 * progress, slows time and shows the UI. The yPrepareStop_NoInput coroutine then waits; unless
 * IsPlayOut has been set, it clears IsProgress, restores normal speed and hides the UI.
 */
using UnityEngine;
using System.Collections;


//============================================================
/// <summary>
/// チュートリアル04 制御.
/// </summary>
/// <remarks>
/// ステージに配置、トリガー起動
/// </remarks>
//============================================================
public class Tutorial04Control : MonoBehaviour
{
	/// <summary>
	/// Localization text ID written into the UI label once, in Awake.
	/// </summary>
	public		int			m_itemTutorialTextTID;
	
	public		GameObject	m_uiTutorialPrefab;
	
	private	GameObject		m_uiTutorialInstance;
	private	Transform		m_uiTutorialTransform;
	private	TutorialPlayUI04Control	m_uiTutorialControl;
	
	/// <summary>
	/// Slow-motion scale while the message shows; WaitForSeconds counts scaled time, so
	/// m_waitTimeDone 1.0 at 0.3 lasts about 3.3 real seconds.
	/// </summary>
	public		float		m_timeScale		= 0.3f;
	public		float		m_waitTimeDone	= 1.0f;
	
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
			SetRefTutorialUIControl();
			SetDescription();
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive( false );
		}
	}
	
	/// <summary>
	/// 開始時処理.
	/// </summary>
	private void Start()
	{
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
	}
	
	/// <summary>
	/// 衝突開始.
	/// </summary>
	/// <param name="other">相手.</param>
	private void OnTriggerEnter( Collider other )
	{
		if( !other.CompareTag( "YE_HERO" ) ){ return; }
		
		//チュートリアル演出を確認しない場合
		if( !DB_PlayScene.Instance.m_TutorialDB.IsCheck ){ return; }
		
		// Unlike Tutorial03Control, player input is not locked here; only the progress flag, time
		// scale and UI change.
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		
		Time.timeScale	= m_timeScale;
		
		m_uiTutorialInstance.SetActive( true );
		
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
		// Same anchoring as Tutorial03Control: parent under the centre anchor and reset the local
		// transform.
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
		// SetDescription returns early when no component is found here.
		m_uiTutorialControl	= m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI04Control>();
	}
	
	/// <summary>
	/// チュートリアルUIの説明文の格納.
	/// </summary>
	private void SetDescription()
	{
		if( m_uiTutorialControl == null ){ return; }
		
		LocalizeManager lcl	= LocalizeManager.Instance;
		
		lcl.SetLabel( m_uiTutorialControl.m_labelDescription, m_itemTutorialTextTID );
	}
	
	/// <summary>
	/// No入力の準備演出.
	/// </summary>
	private IEnumerator yPrepareStop_NoInput()
	{
		// When IsPlayOut is set during this wait, IsProgress, the slowed time scale and the
		// visible UI are all left as they are.
		yield return new WaitForSeconds( m_waitTimeDone );
		
		//打ち切り判定
		if( DB_PlayScene.Instance.m_TutorialDB.IsPlayOut )
		{
			yield break;
		}
		
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
		
		Time.timeScale = 1.0f;
		
		m_uiTutorialInstance.SetActive( false );
	}
}
