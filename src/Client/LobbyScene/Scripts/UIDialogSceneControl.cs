/*
 * Plays a scripted character dialog and hands control to the next game step when it ends.
 * CheckDialogForStage picks a dialog name and calls LoadDialog, which loads the dialog from an
 * asset bundle and instantiates it under this object. StartDialog then fades in and runs
 * yPlayDialog, which passes to ySkipDialog to show lines through UIDialogSceneRes. m_count and
 * m_totalCount hold the position in the line list and are shared by the play, skip and terminate
 * paths. At the end, the fade's finish callbacks chain TerminateDialog's FadeOut to FadeInFromOut
 * and then to CheckNextScene.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Marionette values index UIDialogSceneRes.m_marionetteList, so their order must match that array.
/// eMax marks a side with no character shown.
/// </summary>
[System.Serializable]
public class DialogEnum
{
	/// <summary>
	/// Chooses which name IsExistDialogForStage returns and what CheckNextScene and the fades do
	/// once the dialog ends.
	/// </summary>
	public enum DataType
	{
		eNone = 0,
		
		eStart,
		eEnd,
		ePrologue,
	};
	
	public enum Marionette
	{
		eTommy = 0,
		eLilly,
		eYakumo,
		eNick,
		eJessica,
		eResident01,
		eResident02,
		eResident03,
		eResident04,
		eResident05,
		eResident06,
		eResident07,
		eResident08,
		eResident09,
		eResident10,
		eResident11,
		eResident12,
		eResident13,
		eResident14,
		eResident15,
		eResident16,
		eResident17,
		eKreiv,
		eRay,
		eMax,
	};
	
	public enum Side
	{
		eNone = 0,
		eLeft,
		eRight,
	};
	
	/// <summary>
	/// SkipLine sets eDialog, and SkipDialog and the end of each ySkipDialog wait set it back to
	/// eLine.
	/// </summary>
	public enum SkipType
	{
		eLine = 0,
		eDialog,
	};
}

public class UIDialogSceneControl : MonoBehaviour 
{
	#region delegate
	
	/// <summary>
	/// Signature of the callback that the side panels use to start or stop the next-button
	/// animation. Awake wires both sides to DoTweenScaleNextButton.
	/// </summary>
	public delegate void OnTweenScaleNextButton( bool enable );
	
	#endregion

	public const string				m_dialog_prologue = "Dialog_01_01s";
	
	public UIDialogSceneRes			m_dialogRes = null;
	/// <summary>
	/// Minimum number of seconds between two accepted SkipButtonMessage presses.
	/// </summary>
	public float					m_inputSkipTimeOut = 0.1f;

	/// <summary>
	/// Starts far in the past, so the first skip press passes the default timeout.
	/// </summary>
	private float m_lastTimeInputSkip = -10f;
	public Collider[]				m_buttonCollArray;

	#region Singleton
	
	static UIDialogSceneControl instance = null;
	/// <summary>
	/// Tries, in order, an existing scene component, then a component found after instantiating the
	/// Resources prefab, then a new bare GameObject. Returns null if the prefab can't be loaded.
	/// </summary>
	public static UIDialogSceneControl Instance
	{
		get
		{
			if( instance == null )
			{
				instance = UnityEngine.Object.FindObjectOfType( typeof( UIDialogSceneControl ) ) as UIDialogSceneControl;
				if( instance == null )
				{
					GameObject prefabObj = Resources.Load ( "Manager/DialogScene Control" ) as GameObject;
					if( prefabObj )
					{
						GameObject obj = Instantiate( prefabObj ) as GameObject;
						if( obj )
						{
							instance = UnityEngine.Object.FindObjectOfType( typeof( UIDialogSceneControl ) ) 
									   as UIDialogSceneControl;
							if( instance == null ) 
							{
								instance = new GameObject("UIDialogSceneControl", 
									typeof( UIDialogSceneControl ) ).GetComponent< UIDialogSceneControl >();
							}
						}
					}
				}
			}
			return instance;
		}
	}

	#endregion

	private GameObject m_gameObject = null;
	private Transform m_transform = null;

	/// <summary>
	/// Cached on first access. It serves as the fade tween's event receiver and as the entry added
	/// to the open dialog list.
	/// </summary>
	public GameObject cachedGameObject
	{
		get
		{
			if( m_gameObject == null )
			{
				return m_gameObject = this.gameObject;
			}
			return m_gameObject;
		}
	}

	public Transform cachedTransform
	{
		get
		{
			if( m_transform == null)
			{
				return m_transform = this.transform;
			}
			return m_transform;
		}
	}

	private GameObject m_dialogInstance = null;
	private UIDialogScene m_dialog = null;
	/// <summary>
	/// Number of lines in the loaded dialog and index of the next line to show. StartDialog sets
	/// both and termination zeroes them. A total of zero makes SkipDialog and SkipAllDialog do
	/// nothing.
	/// </summary>
	private byte m_totalCount = 0;
	private byte m_count = 0;

	public DialogEnum.SkipType SkipType { get; set; }
	public DialogEnum.DataType DataType { get; set; }
	
	#region FadePanel
	
	public UIPanel					m_panelFade = null;
	public TweenAlpha				m_taFade = null;
	
	#endregion
	
	#region NextButtonTween
	
	public TweenScale				m_tsNextButton = null;
	public TweenColor				m_tcNextButton = null;
	public Color					m_fromColorNextButton = Color.white;
	public Color					m_toColorNextButton = Color.white;
	
	#endregion
	
	#region Unity
	
	/// <summary>
	/// A side's callback is set only when it is empty, so a callback assigned elsewhere is kept.
	/// </summary>
	void Awake() 
	{
		if( m_dialogRes )
		{
			if( m_dialogRes.m_sideLeft.OnTweenScaleNextButton == null )
			{
				m_dialogRes.m_sideLeft.OnTweenScaleNextButton = DoTweenScaleNextButton;
			}
			
			if( m_dialogRes.m_sideRight.OnTweenScaleNextButton == null )
			{
				m_dialogRes.m_sideRight.OnTweenScaleNextButton = DoTweenScaleNextButton;
			}
		}

		PluginManager.Instance.ResetOpenDialogList();
		PluginManager.Instance.AddOpenDialog( cachedGameObject );
	}	

	void OnDestroy()
	{
		DestroyDialog();
		
		m_panelFade = null;
		m_taFade = null;
		
		// Clearing the static lets the next Instance access find or create a new controller.
		instance = null;

		PluginManager.Instance.ResetOpenDialogList();
	}
	
	#endregion
	
	public void ClearAll()
	{	
		m_panelFade.alpha = 0.0f;
	}
	
	/// <summary>
	/// Ignores the input timeout but still records the time, so a normal skip pressed right after
	/// is dropped.
	/// </summary>
	public void SkipAllButtonMessage()
	{
		SkipAllDialog();

		m_lastTimeInputSkip = Time.time;
	}

	public void SkipButtonMessage()
	{
		// Drops presses that come within m_inputSkipTimeOut of the last accepted one. With the 0.1
		// default, a press at 5.05 after one at 5.0 is ignored.
		if( Time.time < m_lastTimeInputSkip + m_inputSkipTimeOut )
		{
			return;
		}

		// Forwards the skip to both sides' lines, then advances to the next group of lines.
		SkipLine();
		SkipDialog();

		m_lastTimeInputSkip = Time.time;
	}

	/// <summary>
	/// A back press is handled exactly like a skip press, timeout included.
	/// </summary>
	void OnBackButton()
	{
		SkipButtonMessage();
	}

	public void DestroyDialog()
	{
		m_dialogInstance = null;
	}
	
	/// <summary>
	/// Waits for PatchManager to load the bundle, then instantiates its GameObject under this
	/// transform with an identity local transform. If the asset or the instance is missing it exits
	/// quietly, leaving m_dialog from any earlier load in place.
	/// </summary>
	public IEnumerator LoadDialog( string bundleName, bool start = false )
	{
		yield return StartCoroutine( Singleton<PatchManager>.GetInstance().LoadAssetBundle( PatchManager.BundleType.Dialog, bundleName ) );
		
		GameObject dialogData = Singleton<PatchManager>.GetInstance().GetObject<GameObject>( PatchManager.BundleType.Dialog, bundleName );
		if ( dialogData == null ) 
		{
			yield break;
		}
		
		m_dialogInstance = (GameObject)Instantiate( dialogData );
		
		if( m_dialogInstance == null )
		{
			yield break;
		}

		Transform t = m_dialogInstance.transform;
		t.parent = cachedTransform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		
		// m_dialog is null when the prefab has no UIDialogScene, and StartDialog then does
		// nothing.
		m_dialog = m_dialogInstance.GetComponent<UIDialogScene>();
		
		if( start )
		{
			StartDialog();
		}	
	}
	
	/// <summary>
	/// Resets the position and fades the cover from opaque to clear. The prologue waits 1.5 s
	/// before that fade instead of 0.2 s.
	/// </summary>
	public void StartDialog()
	{
		if( m_dialog == null )
		{
			return;
		}
		
		m_totalCount = (byte)m_dialog.m_dialogList.Length;
		m_count = 0;

		float delay = 0.2f;
		if ( DataType == DialogEnum.DataType.ePrologue )
			delay = 1.5f;

		FadeIn( delay );
		ShowDialogSceneRes();
		// Started by name because StopCoroutine with a string only stops coroutines that were
		// started with that string.
		StartCoroutine( "yPlayDialog" );
	}
	
	public void StopDialog()
	{
		StopCoroutine( "yPlayDialog" );
	}
	
	/// <summary>
	/// Stops any pending start delay and restarts ySkipDialog, which drops its current wait and
	/// shows the next group at once.
	/// </summary>
	public void SkipDialog()
	{
		if( m_dialog == null )
		{
			return;
		}
		
		if( m_totalCount == 0 )
		{
			return;
		}
		
		StopDialog();
		
		StopCoroutine( "ySkipDialog" );
		StartCoroutine( "ySkipDialog" );
		
		SkipType = DialogEnum.SkipType.eLine;
	}
	
	/// <summary>
	/// Ends the whole dialog through the same path used after the last line.
	/// </summary>
	public void SkipAllDialog()
	{
		if( m_dialog == null )
		{
			return;
		}
		
		if( m_totalCount == 0 )
		{
			return;
		}
		
		StopDialog();

		StopCoroutine( "ySkipDialog" );
		_TerminateDialog();
	}
		
	/// <summary>
	/// Shows the first group of lines only after the dialog's start delay.
	/// </summary>
	private IEnumerator yPlayDialog()
	{
		StartLine();
		
		yield return new WaitForSeconds( m_dialog.m_startDelayTime );
	
		StartCoroutine( "ySkipDialog" );
	}
	
	/// <summary>
	/// Shows one group of lines. Consecutive units are shown together while their wait is 0, and
	/// then the wait of the last unit shown is awaited. For example, waits of [0, 0, 2, 1] show
	/// units 0 to 2 at once, wait 2 s, and the next run starts at unit 3. Later groups appear only
	/// when this coroutine is started again, as SkipDialog does.
	/// </summary>
	private IEnumerator ySkipDialog()
	{
		// A run started after the last group has been shown ends the dialog instead of indexing
		// past the list.
		if( m_totalCount <= m_count )
		{
			_TerminateDialog();
			yield break;
		}
		
		DialogUnit du;
		// The count check stops at the end of the list even when the last unit's wait is 0.
		do
		{
			du = m_dialog.m_dialogList[m_count];
			DoLine( du );

			++m_count;
		} while ( du.m_nextWaitTime == 0 && m_count < m_totalCount );
		
		yield return new WaitForSeconds( du.m_nextWaitTime );
		
		SkipType = DialogEnum.SkipType.eLine;
		
		if( m_totalCount <= m_count )
		{
			_TerminateDialog();
		}
	}
	
	/// <summary>
	/// For the prologue, the game start request replaces TerminateDialog, so the sides, the cover
	/// and the buttons are left as they are. IsCheckPrologue runs TerminateDialog in that case.
	/// </summary>
	private void _TerminateDialog()
	{
		m_totalCount = 0;
		m_count = 0;
		
		if ( RequestStartGameForPrologue() )
		{
			return;
		}
		
		TerminateDialog();
	}
	
	/// <summary>
	/// Resets the side panels, fades the cover to opaque and disables the buttons. The fade's
	/// finish callback continues in FadeInFromOut.
	/// </summary>
	private void TerminateDialog()
	{
		m_totalCount = 0;
		m_count = 0;
		
		EndLine();
		
		DestroyDialog();
		
		FadeOut();
		SetEnableButtonCollider ( false );
	}
	
	private void DoLine( DialogUnit du )
	{
		m_dialogRes.DoTweenPos( du );
	}
	
	private void EndLine()
	{
		m_dialogRes.EndDialogSceneRes();
	}
	
	private void StartLine()
	{
		m_dialogRes.StartDialogSceneRes();
	}
	
	/// <summary>
	/// Marks the skip as eDialog so the press counts as a whole-dialog skip.
	/// </summary>
	private void SkipLine()
	{
		m_dialogRes.SkipLine();
		SkipType = DialogEnum.SkipType.eDialog;
	}
	
	private void ShowDialogSceneRes()
	{
		m_dialogRes.Show();
	}
	
	private void HideDialogSceneRes()
	{
		m_dialogRes.Hide();
	}
	
	/// <summary>
	/// Returns the dialog bundle name for the type. The start and end names come from the current
	/// stage map data, and the prologue uses a fixed name. It returns an empty string for eNone,
	/// and for every type when the field stage database is null.
	/// </summary>
	public string IsExistDialogForStage( DialogEnum.DataType dataType )
	{
		if( PlayerDataBase.Instance.m_fieldStageDB == null )
		{
			return string.Empty;
		}

		switch( dataType )
		{
		case DialogEnum.DataType.eStart:
		{
			return PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.m_currStageMapData.m_dialogSName;
		}
		
		case DialogEnum.DataType.eEnd:
		{
			return PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.m_currStageMapData.m_dialogEName;
		}
			
		case DialogEnum.DataType.ePrologue:
		{
			return m_dialog_prologue;
		}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Does nothing when there is no name. Otherwise it sets DataType, stops the BGM, keeps the
	/// lobby fade held while loading, then enables the buttons.
	/// </summary>
	public IEnumerator CheckDialogForStage( DialogEnum.DataType dataType )
	{
		string dialogName = IsExistDialogForStage( dataType );
		if( string.IsNullOrEmpty( dialogName ) )
		{
			yield break;
		}
		
		DataType = dataType;

		BGMManager.Instance.Stop();

		if ( GameState.IsLobbyScene() )
		{
			UILobbyManager.Instance.KeepFadeForLoadDialog( true );
		}

		// Bundle names are lowercased before loading. Passing true makes StartDialog run as soon
		// as the instance exists.
		yield return StartCoroutine( LoadDialog( dialogName.ToLower(), true ) );
		
		if( GameState.IsLobbyScene() ) 
		{
			UILobbyManager.Instance.KeepFadeForLoadDialog( false );
		}
		
		SetEnableButtonCollider ( true );
	}
	
	/// <summary>
	/// Runs as the finish callback set in FadeInFromOut. The prologue saves a flag in the cache
	/// before play mode starts, eStart starts play mode, and eEnd activates the result closing
	/// step.
	/// </summary>
	private void CheckNextScene()
	{
		if ( DataType == DialogEnum.DataType.ePrologue )
		{
			CommonUtility.SaveCache<int>( "Key_IsPlayPrologue", 1 );
			UILobbyManager.Instance.StartPlayMode();
		}
		else
		if ( DataType == DialogEnum.DataType.eStart )
		{
			UILobbyManager.Instance.StartPlayMode();
		}
		else
		if ( DataType == DialogEnum.DataType.eEnd )
		{
			UIPlay_Result_Control.Instance.ActiveClosingTime( true );
		}
	}
	
	/// <summary>
	/// A duration of 0 means the 0.15 s default. The finish callback is cleared so that one left by
	/// FadeOut or FadeInFromOut doesn't fire again.
	/// </summary>
	public void FadeIn( float delay, float duration = 0 )
	{
		m_taFade.enabled = true;
		
		m_taFade.delay = delay;
		m_taFade.duration = duration == 0 ? 0.15f : duration;
		m_taFade.from = 1;
		m_taFade.to = 0;
		
		m_taFade.eventReceiver = null;
		m_taFade.callWhenFinished = string.Empty;
		
		m_taFade.Reset();
	}
	
	/// <summary>
	/// Fades the cover to opaque. The tween then sends FadeInFromOut to this object by name, so
	/// that method must keep its name.
	/// </summary>
	public void FadeOut()
	{
		m_taFade.enabled = true;
		
		m_taFade.delay = 0;
		m_taFade.duration = 0.15f;
		m_taFade.from = 0;
		m_taFade.to = 1;
		
		m_taFade.eventReceiver = cachedGameObject;
		m_taFade.callWhenFinished = "FadeInFromOut";
		
		m_taFade.Reset();
	}
	
	/// <summary>
	/// Runs while the cover is opaque: hides the side panels, starts the loading UI, then fades
	/// clear for eStart and ePrologue or stays opaque for eEnd. For eNone the target keeps
	/// FadeOut's value of 1. CheckNextScene is called when the fade finishes.
	/// </summary>
	private void FadeInFromOut()
	{
		m_taFade.enabled = true;
		
		m_taFade.delay = 0.05f;
		m_taFade.duration = 0.15f;
		m_taFade.from = 1;
		if ( DataType == DialogEnum.DataType.eStart || DataType == DialogEnum.DataType.ePrologue )
		{
			m_taFade.to = 0;
		}
		else
		if ( DataType == DialogEnum.DataType.eEnd )
		{
			m_taFade.to = 1;
		}
		m_taFade.eventReceiver = cachedGameObject;
		m_taFade.callWhenFinished = "CheckNextScene";
		
		m_taFade.Reset();
		
		HideDialogSceneRes();

		StartPlayLoadingUI();
	}

	private void StartPlayLoadingUI()
	{
		if ( DataType == DialogEnum.DataType.eStart || DataType == DialogEnum.DataType.ePrologue )
		{
			UILobbyManager.Instance.m_LoadingHelper.StartLoadingUI( true );
		}
	}
	
	/// <summary>
	/// m_buttonCollArray must be assigned, and each collider in it is switched.
	/// </summary>
	private void SetEnableButtonCollider( bool enable )
	{
		for( int i = 0, max = m_buttonCollArray.Length; i < max; ++i )
		{
			m_buttonCollArray[i].enabled = enable;
		}				
	}
	
	/// <summary>
	/// Turning it on plays a colour tween from the current colour to m_toColorNextButton. Turning
	/// it off disables both tweens and leaves the colour range set from m_fromColorNextButton to
	/// the current colour.
	/// </summary>
	private void DoTweenScaleNextButton( bool doTween )
	{		
		m_tsNextButton.enabled = doTween;
		m_tcNextButton.enabled = doTween;
		
		if( doTween )
		{
			m_tcNextButton.from = m_tcNextButton.color;
			m_tcNextButton.to = m_toColorNextButton;
			m_tcNextButton.Reset();
		}
		else
		{
			m_tcNextButton.to = m_tcNextButton.color;
			m_tcNextButton.from = m_fromColorNextButton;
			m_tcNextButton.Reset();
		}
	}
	
	/// <summary>
	/// Sets the game mode to stage, sets the field stage info with 1, and clears the use flag, best
	/// score and stars. It sets up missions when the map data lists any, then plays the prologue
	/// dialog.
	/// </summary>
	public IEnumerator PlayPrologue()
	{
		GameState.m_currentGameMode = Shared.CGameDefine.GameMode.eStage;
		
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if( fieldStageDB != null )
		{
			fieldStageDB.SetFieldStageInfo( 1 );
			fieldStageDB.IsUsedStage = false;
			fieldStageDB.StageBestScore = 0;
			fieldStageDB.StarAchieved = 0;
	
			StageMapData smd = fieldStageDB.m_fieldStage.m_currStageMapData;
			if( smd != null && smd.m_missionList != null && smd.m_missionList.Count > 0 )
			{
				PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
				if( fieldMissionDB != null )
				{
					fieldMissionDB.SetupMissions( smd.m_missionList );
				}
			}
		}
		
		yield return StartCoroutine( CheckDialogForStage( DialogEnum.DataType.ePrologue ) );
	}
	
	private bool RequestStartGameForPrologue()
	{
		if ( DataType != DialogEnum.DataType.ePrologue )
		{
			return false;
		}
		UILobbyManager.Instance.RequestStartGame();	// 프롤로그 실행하기위한 플레이 요청.

		return true;
	}
	
	/// <summary>
	/// Only for the prologue, whose end skipped TerminateDialog, this tears the dialog down and
	/// returns true.
	/// </summary>
	public bool IsCheckPrologue()
	{
		if ( DataType != DialogEnum.DataType.ePrologue )
		{
			return false;
		}
		
		TerminateDialog();
		
		return true;
	}
}
