/*
 * Acts as a scene-wide singleton that resets the score manager on wake, caches camera components
 * from the main camera and forwards shake and field-of-view calls to the cached helper. Instance
 * finds an existing component or creates a GameObject holding one. OnDestroy clears the static so
 * the next access searches again rather than returning a destroyed object.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour
{
	// ------------------------------------

	public CCameraFocus m_gameCameraFocus;
	public CCameraScrolling m_gameCameraScrolling;
	public CCameraHelper m_gameCameraHelper;

	// ------------------------------------
	// 인스턴스

	// ------------------------------------
	private static PlayManager instance = null;
	public static PlayManager Instance 
	{
		get 
		{
			if( instance == null )
			{
				instance = FindObjectOfType( typeof( PlayManager )) as PlayManager;
				if( instance == null )
				{
					instance = new GameObject( "PlayManager", typeof( PlayManager )).GetComponent<PlayManager>();
				}
			}
			
			return instance;
		}
	}
	
	// ------------------------------------
	// Object-Event

	// ------------------------------------
	void Awake()
	{
		// Score data is reset before camera references are cached, once per component instance.
		ResetupScoreManager();

		SetupCameraConvenienceReferences();
	}

	// ------------------------------------
	void OnDestroy()
	{
		instance = null;
	}

	// ------------------------------------

	private void SetupCameraConvenienceReferences()
	{
		GameObject objMainCamera = Camera.main.gameObject;
		// Fields already set in the inspector are kept. Only null ones are filled from the main
		// camera, and a component the camera lacks leaves its field null.
		if( (bool)objMainCamera )
		{
			// 카메라가 null이면, 빠른 목표 대상의 참조를 미리 캐시해 놓는다.
			if( m_gameCameraFocus == null )
			{
				m_gameCameraFocus = objMainCamera.GetComponent<CCameraFocus>();
			}
			if( m_gameCameraScrolling == null )
			{
				m_gameCameraScrolling = objMainCamera.GetComponent<CCameraScrolling>();
			}
			if( m_gameCameraHelper == null )
			{
				m_gameCameraHelper = objMainCamera.GetComponent<CCameraHelper>();
			}
		}
		else
		{
			Debug.LogError( "mainCamera == null" );
		}
	}

	// ------------------------------------
	// 초기화

	// 매니저 초기화 아님 : 여기서 해서는 안된다 (필드캐릭터가 죽거나 할때 아이템 체크가 있으므로.. 레벨 영역, 게임 영역)
	private void ResetupScoreManager()	
	{	
		ScoreManager.Instance.Resetup();
	}

	// ------------------------------------
	// 게임

	public void RestartLevel()
	{
		// Reloads the active scene by its own name, so the level starts again from its scene
		// state.
		Application.LoadLevel( Application.loadedLevelName );
	}

	public void PlayPause()
	{
	}

	// ------------------------------------
	// 플레이

	// 라우팅 - 프로젝트 영역
	public void CameraShaking()
	{
		// Each camera method only routes to the helper found in Awake, so it depends on that
		// lookup having succeeded.
		m_gameCameraHelper.CameraShake();
	}

	public void CameraShaking( float magnitude, float time, float delay )
	{
		m_gameCameraHelper.CameraShake( magnitude, time, delay );
	}

	public void CameraFOV_Gear( bool active )
	{
		m_gameCameraHelper.CameraFOV_Gear( active );
	}

	public void CameraFOV_Trigger( bool active, float moveTime, float deltaFOV = 0.0f )
	{
		m_gameCameraHelper.CameraFOV_Trigger( active, moveTime, deltaFOV );
	}

}// class PlayManager
