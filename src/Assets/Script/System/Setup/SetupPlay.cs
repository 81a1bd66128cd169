using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartSetupPlayer_Inner
{
	public Transform m_mainCameraLookAt;
}

[System.Serializable]
public class StartSetupPlayer_Outer
{
	public Transform m_spawnPointPlayer;
	public Joystick m_touchPadJump;		// 게임상으로는 jump 혹은 slide를 의미한다.
	public Joystick m_touchPadSlide;
	
	// stage block을 통하여 지정되는 변수들.
	[HideInInspector]
	public Transform m_spawnPointCharInBlockStage = null;	// stage일 때 block을 생성되는 위치가 지정되는 변수.
	[HideInInspector]
	public float m_yCamOffsetInBlockStage = 0.0f;
}

public class SetupPlay : MonoBehaviour 
{
	public StartSetupPlayer_Outer	m_startSetupOuter;

	void Awake()
	{
		bool uiplaymanagerEnabled = UIPlayManager.Instance.enabled;
		bool actioncontrollerEnabled = ActionController.Instance.enabled;
		bool PlayManagerEnalbed = PlayManager.Instance.enabled;
		QBPoolManager.Instance.enabled = true;
	}

	// Use this for initialization
	IEnumerator Start () 
	{
		// 스테이지 동적생성 프리팹 로딩  -------
		AsyncOperation async = Application.LoadLevelAdditiveAsync(PlayerDataBase.Instance.m_fieldStageDB.GetCurrentStagePrefabName());
		yield return async;

		// 각종 Start 설정들 --------------------------

		// Stage들을 위치시킨다.
		SetupStageBlock();
		
		// Field Char를 Setup해준다.
		SetupFieldCharByNet();
		
		// Camera를 Setup해준다.
		SetupCamearForFieldChar();
		SetupGlobalFSMForMainPlayer();
		
		// Item 들을 처리해준다.
		SetupLobbyItemProperty();

		yield return new WaitForSeconds(0.2f); // Stage Spawn 시간 기다리기 for StartControl 캐쉬 획득

		// random block index를 요청한다.
		UIPlayManager.Instance.StartControl.SetupForPostLoadingScene();
	}

	// Stage block을 Setup해준다.
	void SetupStageBlock()
	{
		// StageTable을 통해 StartBlock을 정해준다. Json - xml 변경
		AssetTable.Instance.m_StageTable.StartStageBlock(string.Empty, ref m_startSetupOuter.m_spawnPointCharInBlockStage, ref m_startSetupOuter.m_yCamOffsetInBlockStage);
		
		// stage block에 설정되어 있다면, stage block에 지정된 위치부터 시작하도록 한다.
		if(m_startSetupOuter.m_spawnPointCharInBlockStage != null)
		{
			m_startSetupOuter.m_spawnPointPlayer = m_startSetupOuter.m_spawnPointCharInBlockStage;
		}
	}

	// Field Char를 Setup해준다.
	void SetupFieldCharByNet()
	{
		PlayerDataBase_FieldChar pDataBase = PlayerDataBase.Instance.m_fieldCharDB;
		if(pDataBase == null)
			return;

		// 케릭터를 생성한다.
		GameObject charInstance = pDataBase.CharInstantiate(m_startSetupOuter.m_spawnPointPlayer);
		
		// UI control로 동작하는 케릭터라면, component들을 얻어와 넣어준다.(아래에 있는 Player_BasicControl.cs 의 Awake도 보자.)
		// basic control
		if(charInstance != null)
		{
			FieldChar pChar = pDataBase.m_fieldChar;
			Player_BasicControl pControl = charInstance.GetComponent<Player_BasicControl>();
			if(pControl != null)		// UI control이라고 판단하여...
			{
				pDataBase.m_fieldChar.m_components.m_myBasicControl = pControl;
				pControl.m_myRenderer.sharedMaterial.shader = pControl.m_myShader;
			}
			
			// controller
			Player_Controller pController = charInstance.GetComponent<Player_Controller>();
			if(pController != null)
			{
				pDataBase.m_fieldChar.m_components.m_myController = pController;
				pController.spawnPoint = m_startSetupOuter.m_spawnPointPlayer;
				pController.Spawn();
				pController.jumpTouchPad = m_startSetupOuter.m_touchPadJump;
				pController.slidingTouchPad = m_startSetupOuter.m_touchPadSlide;
			}
			
			// animation control
			Player_AnimationControl pAnimControl = charInstance.GetComponent<Player_AnimationControl>();
			if(pAnimControl != null)
			{
				pDataBase.m_fieldChar.m_components.m_myAnimControl = pAnimControl;
			}
			
			// gear control
			Player_GearControl pGearControl = charInstance.GetComponentInChildren<Player_GearControl>();
			if(pGearControl != null)
			{
				pDataBase.m_fieldChar.m_components.m_myGearControl = pGearControl;
				
				PlayerDatabase_FieldGear pDataBase_Gear = PlayerDataBase.Instance.m_fieldGearDB;
				FieldGear pCurrentGear = pDataBase_Gear.m_fieldGear;
				if(string.IsNullOrEmpty(pCurrentGear.m_dpGearTID) == false)
				{
					pGearControl.SetupCurrentGear(pCurrentGear.m_dpGearTID);
				}
				else{
					pGearControl.SetupCurrentGear(string.Empty);
				}
			}
			
			// pet control. 	
			Player_PetControl pPetControl = charInstance.GetComponentInChildren<Player_PetControl>();
			if(pPetControl != null)
			{
				pDataBase.m_fieldChar.m_components.m_myPetControl = pPetControl;

				// bot spawn 상황.
				pPetControl.SpawnFieldBot();
			}

			// shield control
			Player_ShieldControl pShieldControl = charInstance.GetComponentInChildren<Player_ShieldControl>();
			if(pShieldControl != null)
			{
				pDataBase.m_fieldChar.m_components.m_myShieldControl = pShieldControl;
			}
		}
	}

	// Field char를 위한 camear를 Setup해준다.
	void SetupCamearForFieldChar()
	{
		PlayerDataBase_FieldChar pDataBase = PlayerDataBase.Instance.m_fieldCharDB;
		if(pDataBase == null)
			return;

		FieldChar pChar = pDataBase.m_fieldChar;
		Player_BasicControl pControl = pChar.m_components.m_myBasicControl;
		if(pControl == null)
			return;

		// PlayManager에 존재하는 카메라에 붙이면 된다.
		CCameraFocus pCFocus = PlayManager.Instance.m_gameCameraFocus;
		if(pCFocus != null)
		{
			pCFocus.targets[0] = pControl.m_startSetupInner.m_mainCameraLookAt;
			pCFocus.SetupTarget();

			if(AssetTable.Instance.m_StageTable.m_spawnStageType != StageTable.StageSpawnType.eNone)
			{
				pCFocus.SetupCamOffsetY(m_startSetupOuter.m_yCamOffsetInBlockStage);
			}
		}
	}


	/// <summary>
	/// 실행중에 FSM 글로벌 변수를 설정한다.
	/// </summary>
	void SetupGlobalFSMForMainPlayer()
	{
		PlayMakerFSM pFSM = gameObject.GetComponent<PlayMakerFSM>();
		if(pFSM == null)
		{
			Debug.LogError("<중요> Zombie FSM에 사용하기 위한 global variable들을 설정해야 하기 때문에 반드시 존재해야 함!");
			return;
		}

		pFSM.SendEvent("SETUP GLOBAL VARIABLE");
	}

	/// <summary>
	/// Setups the item property.
	/// 아이템을 사용하기 위한 기본적인 세팅을 해준다.
	/// </summary>
	void SetupLobbyItemProperty()
	{
		PlayerDataBase.Instance.StartLobbyItemProperty();
	}
}
