using UnityEngine;
using System.Collections.Generic;

public class KeyManager : MonoBehaviour 
{
	// ------------------------------------
	// 플레이 하는데 사용되는 Save 키들

	// 스토리 튜토리얼 이후에 플레이 중인지 체크 키
	[HideInInspector]
	public const string Key_IsPlayPrologue = "Key_IsPlayPrologue";

	// 필드 튜토리얼 체크박스
	[HideInInspector]
	public const string Key_CheckboxFieldTutorial = "Key_CheckboxFieldTutorial";

	// 필드 튜토리얼 사용 여부(Dialog에서 할 경우, "다시 보지 않기"를 체크했고, 해당 스테이지에 대한 튜토리얼을 본 경우 체크 해제.)
	[HideInInspector]
	public const string Key_IsUsingFieldTutorial = "Key_IsUsingFieldTutorial";

	// 페이스북 포스팅
	[HideInInspector]
	public const string Key_FacebookPosting = "Key_FacebookPosting";

	// 등급 상승 푸시
	[HideInInspector]
	public const string Key_RankUpPushMessage = "Key_RankUpPushMessage";

	// ------------------------------------
	// 인스턴스

	// ------------------------------------
	private static KeyManager m_Instance = null;
	public static KeyManager Instance 
	{
		get 
		{
			if( m_Instance == null )
			{
				m_Instance = FindObjectOfType( typeof(KeyManager) ) as KeyManager;
				if( m_Instance == null )
				{
					m_Instance = new GameObject( "KeyManager", typeof( KeyManager )).GetComponent<KeyManager>();
				}
			}
			
			return m_Instance;
		}
	}

	// ------------------------------------

	public void DeleteKeyAboutFieldTutorial()
	{
		// PlayerPrefs - Key_CheckboxFieldTutorial.
		if( PlayerPrefs.HasKey( KeyManager.Key_CheckboxFieldTutorial ) )
		{
			CommonUtility.DeleteCache( KeyManager.Key_CheckboxFieldTutorial );
		}

		// PlayerPrefs - Key_RankUpPushMessage.
		if( PlayerPrefs.HasKey( KeyManager.Key_RankUpPushMessage ) )
		{
			CommonUtility.DeleteCache( KeyManager.Key_RankUpPushMessage );
		}

		// PlayerPrefs - Key_IsUsingFieldTutorial.
		List<short> tutorialStage = AssetTable.Instance.m_StageTable.m_stageMapXml.TutorialStageList;
		for( int i = 0, iMax = tutorialStage.Count; i < iMax; ++i )
		{
			// 패턴을 사용.
			string useDialogKey = string.Format( "{0}_{1}", KeyManager.Key_IsUsingFieldTutorial, tutorialStage[ i ] );
			if( PlayerPrefs.HasKey( useDialogKey ) )
			{
				CommonUtility.DeleteCache( useDialogKey );
			}
		}

		// PlayerPrefs - Key_FacebookPosting.
		if( PlayerPrefs.HasKey( KeyManager.Key_FacebookPosting ) )
		{
			CommonUtility.DeleteCache( KeyManager.Key_FacebookPosting );
		}
	}

}// class KeyManager
