using UnityEngine;
using System;


/// <summary>
/// 플레이어의 기본 속성을 컨트롤 한다.
/// player_root에 붙는다
/// 
/// * 누구나 public으로 접근할 수 있다. 일종의 cashed_value_database
/// </summary>
/// 

public class Player_BasicControl : MonoBehaviour
{
	// inspector
	public StartSetupPlayer_Inner		m_startSetupInner;

	// inspector
	public float					RunSpeed;							// 기본 속도
	public float					RunSpeedMaxLimited;					// 최대 속도 제한
	public int						RunSpeedCurStep;					// 속도 변경 단계

	public bool						IsInDeliveryArea;					// delivery zone - is in delivery area?

	// inspector
	public Transform				m_spawnPointActionFX;				// spawn point action fx
	public Transform				m_spawnPointBar;					// spawn point bar
	public Transform				m_spawnPointHeadUp;					// spawn point head up
	public Transform				m_spawnPointFlag;					// spawn point flag

	// inspector
	public Renderer					m_myRenderer;						// hero renderer
	public Shader					m_myShader;							// after change - shiled ON/OFF shader, back original shader in near future


	// cashed value - dataBase
	[NonSerialized]
	public Player_Controller		myController;

	[NonSerialized]
	public Player_CapsuleColliderControl	m_playerCapCollider;

	[NonSerialized]
	public Player_AnimationControl	myAnimControl;

	[NonSerialized]
	public Player_Delivery			myDeliveryControl;

	[NonSerialized]
	public Player_GearControl		myGearControl;					// player gear control

	[NonSerialized]
	public Player_ShieldControl		m_myShieldControl;				// player shield item control

	[NonSerialized]
	public bool						isFallingCrashedAir;				// 추락 혹은 공중에서 부딪힌 상태 예 : crashedAir, dropAir, !crashed, IsGrounded() == false

	// delegates
	[NonSerialized]
	public Callback_TimeAttackStart	callback_TimeAttackStart;						// timeattack mission delegate


	[NonSerialized]
	public Delegate_Tutorial_AttackedByZombie	attackedByZombieDelegate;			// tutorial delegage


	// private - gameObject cashed value
	GameObject							m_gameObject;


	public Player_ShieldControl MyShieldControl
	{
		get{
			return m_myShieldControl;
		}
	}


	void OnDestroy()
	{
		m_startSetupInner = null;

		m_spawnPointActionFX = null;
		m_spawnPointBar = null;
		m_spawnPointHeadUp = null;
		m_spawnPointFlag = null;

		callback_TimeAttackStart = null;
		attackedByZombieDelegate = null;
	}


	void Awake()
	{
		// gameobject cashing
		m_gameObject	= gameObject;

		// cache player_controller -
		myController = GetComponent<Player_Controller>();
		if(myController == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_BasicControl : Player_Controller == null");
			RunSpeed = 0.0f;
			RunSpeedMaxLimited = 0.0f;
		}else{
			RunSpeed				= myController.movement.runSpeed;			//Inspector의 movement에서 runSpeed값을 가져와 대입
			RunSpeedMaxLimited		= myController.movement.runSpeedMaxLimited;	//Inspector의 movement에서 runSpeedMaxLimited값을 가져와 대입
		}

		RunSpeedCurStep			= 0;
		IsInDeliveryArea		= false;

		// cache player_animcontrol
		myAnimControl = GetComponent<Player_AnimationControl>();
		if(myAnimControl == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_BasicControl : myAnimControl == null");
		}

		// cache player_CapsuleCollider
		m_playerCapCollider = GetComponentInChildren<Player_CapsuleColliderControl>();
		if(m_playerCapCollider == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_BasicControl : m_playerCapCollider == null");
		}

		// cache player_delivery
		myDeliveryControl = GetComponent<Player_Delivery>();
		if(myDeliveryControl == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_BasicControl : myDeliveryControl == null");
		}

		// cache player_gear
		myGearControl = GetComponentInChildren<Player_GearControl>();
		if(myGearControl == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_BasicControl : myGearControl == null");
		}

		// cache player_shield
		m_myShieldControl = GetComponent<Player_ShieldControl>();
		if(m_myShieldControl == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_ShieldControl : m_myShieldControl == null");
		}

		isFallingCrashedAir = false;

		// set temporay transform for spawn player action fx
		ActionController.Instance.m_spawnPoint_playerActionFxTransform	= m_spawnPointActionFX;
	}


	// 속도를 높인다.
	public void SpeedUp(float addSpeed)
	{
		if(RunSpeedMaxLimited == RunSpeed) return;

		//원래속도 + 증가치(아이템) = 현재속도로 변경
		RunSpeed += addSpeed;

		// 현재 속도가 최대 속도 이상일 경우
		if(RunSpeedMaxLimited < RunSpeed)
		{
			// 최대 속도로 변경
			RunSpeed = RunSpeedMaxLimited;
		}else {
			// 속도 변경 단계를 증가
			RunSpeedCurStep++;

			// run anim speed - up by step
			myAnimControl.ChangeRunAnimSpeedUpByRunAnimSpeedTable();
		}

	}


	// delivery zone
	// input : Player_Delivery.cs
	public void Set_IsInDeliveryArea(bool inArea)
	{
		IsInDeliveryArea = inArea;
		myController.isInDeliveryArea = inArea; // 기존소스
	}


	// gear
	public bool Gear_Ban_JumpAndDive()
	{
		if(myGearControl.IsGearHoldTime)
		{
			if(myController.IsJumping())
			{
				if(myGearControl.IsGearActiveState) return true;

				if(!myGearControl.m_dpCanDiveInGearTime) return true;
			}
		}

		return false;
	}

	public bool Gear_Ban_Jump()
	{
		if(myGearControl.IsGearHoldTime)
		{
			if(myGearControl.m_isAir) return true;
		}

		return false;
	}

	public bool Gear_Ban_Dive()
	{
		if(!myGearControl.IsGearHoldTime) return false;

		if(!myGearControl.m_isAir) return false;

		if(!myGearControl.IsGearActiveState && CheckGear()) return false;

		return true;
	}

	public void Gear_ReleaseGearForCrash()
	{
		if(myGearControl.IsGearHoldTime)
		{
			myGearControl.ForcedReleaseGear();
		}
	}

	// money economy gear
	public bool CheckGear()
	{
		if(myGearControl.m_dpCurrentGearType == CommonEnum.GEAR_TYPE.ePropeller)
		{
			if(myGearControl.m_dpCanDiveInGearTime)
			{
				myGearControl.ForcedReleaseGear();

				return true;		// up end gear
			}else{
				return false;		// keep continue
			}

		}
		
		return myGearControl.m_dpCanDiveInGearTime;
	}

	//helper
	public void DoActionShield(ItemAction itemAction)
	{
		// spawn shield item
		m_myShieldControl.SpawnShieldItem(itemAction);

		if(m_myShieldControl.IsExistShiledItem())
		{
			// play shield run animation
			myAnimControl.PlayShieldRun();
		}
	}

	public void SpawnImapctFX()
	{
		m_myShieldControl.SpawnImapctFX();
	}


	// helper
	public void ChangeLayer(bool col)	//Shield, 공격 중일 때 Layer 충돌체크
	{
		if(col)
		{
			m_gameObject.layer = 8;

			if(m_playerCapCollider)
			{
				m_playerCapCollider.gameObject.layer = 12;
			}

		}else{
			m_gameObject.layer = 17;		// <- 임시. Hero가 무해해 질 때 Layer

			if(m_playerCapCollider)
			{
				m_playerCapCollider.gameObject.layer = 17;
			}
		}
	}


	// helper - tutorial delegate
	public bool	DoDelegateTutorial_AttackedByZombie()
	{
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(fieldStageDB == null) return false;

		// current hold & using field stage - current stage DBKey == yet stage
		string key = string.Format("{0}_{1}", "Key_IsUsingFieldTutorial", fieldStageDB.GetCurrentStageDBKey());
		if(PlayerPrefs.GetInt(key) == 0) return false;

		if(attackedByZombieDelegate == null) return false;

		//call - one shot
		attackedByZombieDelegate();
		attackedByZombieDelegate = null;

		return true;
	}

	// end
}
