using System.Collections;
using UnityEngine;

// Life
public class LifeManager : MonoBehaviour 
{
	// ------------------------------------
	// 변수

	public int basicLife = 4;

	// ------------------------------------
	// 변수 - 체력 소모 과정의 생명주기에 따른 환경 ------

	// Zen 참고: 좀비와 만났을 때
	public int life_Zombie = 2;
	public int life_triggerPassArea = 1;
	public int life_triggerClimbArea = 1;
	public int life_triggerAirWallArea = 1;
	public int life_HazardPool = 1;

	// ------------------------------------
	// 인스턴스

	// ------------------------------------
	private static LifeManager instance = null;
	public static LifeManager Instance 
	{
		get 
		{
			if( instance == null )
			{
				instance = FindObjectOfType( typeof( LifeManager )) as LifeManager;
				if( instance == null )
				{
					instance = new GameObject( "LifeManager", typeof( LifeManager )).GetComponent<LifeManager>();
				}
			}
			
			return instance;
		}
	}

	// ------------------------------------
	// 액션

	[System.NonSerialized]
	public bool m_isActShield = false;
	
	// 시계
	[System.NonSerialized]
	public bool m_isActTimeShield = false;

	[System.NonSerialized]
	public byte m_consumeLifeCount = 0;

	// ------------------------------------
	// 액션 - 그룹화

	public bool HasShield 
	{
		get { return m_isActShield; }
	}

	public bool HasTimeShield 
	{
		get { return m_isActTimeShield; }
	}

	// ------------------------------------
	// 체력 - 캐릭터 상태에 따른 멤버

	private int m_originalBasicLife = 0;
	private int m_originalExtLife = 0;

	// 버프 데이터
	private GameData_Buff m_buffData;

	// ------------------------------------
	// Object-Event

	// ------------------------------------
	void Awake()
	{
		m_buffData = GameDataBase.Instance.m_buffData;

		basicLife = 0;
		m_originalBasicLife = 0;
		m_originalExtLife = 0;
		m_consumeLifeCount = 0;
	}

	// ------------------------------------
	void OnDestroy()
	{
		instance = null;
	}

	// ------------------------------------

	public void Resetup( int lifeCount )
	{
		basicLife = lifeCount;

		m_originalBasicLife = lifeCount;
		m_originalExtLife = 0;
		
		m_consumeLifeCount = 0;
	}

	// 모든 Life관련 초기화
	public void ClearAll()
	{
		ClearActions();
		ClearEnchant();
	}

	// 체력 소모
	public bool CheckLife( int subtractLife, Asset_Common.ObjectType objectType = Asset_Common.ObjectType.eObstacle )
	{
		if( subtractLife == (byte)CommonEnum.DEATH_STATE.eDefaultOut ) // 방어구 소모와 구분할 필요가 있다. (캐릭터 방패의 무적 - 룬(오버라이팅), 문장(추가보상))
		{
			InitEnchantAfterDeath();
		}
		// 특정 적중에 따른 체력 소진 방지
		else
		{
			if( DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.IsOn( (byte)Asset_Common.EnchantState_Adrenalin ) )
			{
				return true;
			}
		}

		PlayerDataBase playerData = PlayerDataBase.Instance;
		int currentMaxStage = playerData.m_fieldStageDB.GetCurrentStageDBKey();
		if( currentMaxStage == 1 )	// 1 스테이지
		{
			return true;
		}

		if( subtractLife == (byte)CommonEnum.DEATH_STATE.eDefaultOut )
		{
			// 사망
			ForcedStopActionShield();
			ForcedStopActionTimeShield( false );
		}
		else
		{
			if( m_isActShield )
			{
				ForcedStopActionShield();
				return true;
			}
		}

		// 체력 소모
		basicLife -= subtractLife; 

		// 충돌 카운터
		m_consumeLifeCount += (byte)subtractLife;
		if( basicLife < 0 )	
		{
			basicLife = 0;
		}

		// ------------------------------------
		// 충돌 후 처리: 체력 소모량에 따라 객체 활성화가 변경 됨(+강화)

		// 표시
		UIPlayManager.Instance.m_uiLife.RemoveLife( basicLife / 2 );
		DB_PlayScene.Instance.PlayLog( (int)DB_PlayLog.Type.eLog_CountConsumeLife, 1 );
		// ------------------------------------

		if( basicLife <= 0 )
		{
			// ------------------------------------
			// 사망
			InitEnchantAfterDeath();

			// ------------------------------------

			return false;
		}

		// ------------------------------------
		// 생존
		CheckEnchant();
		CheckScreenPlayForLife();

		// ------------------------------------
		
		playerData.m_fieldCharDB.m_fieldChar.m_components.m_myController.outerDeathState = CommonEnum.DEATH_STATE.eNone;

		return true;
	}

	// 생명 연장(정책에 따라 추가 제한에 따른 필터가 필요) subtractLife 체력 추가
	public void DoActionLife( int value, bool permanentlyExt = false )
	{
		if( permanentlyExt )
		{
			m_originalExtLife += value;
		}

		basicLife += value;

		// ------------------------------------
		// 체력 증가에 따른 처리 영역

		StopEnchant_RunningOfFury();
		StopScreenPlayForLife();

		// ------------------------------------
		
		// UI 표시
		if( basicLife > (m_originalBasicLife + m_originalExtLife) )
		{
			basicLife -= value;
			return;
		}

		UIPlayManager.Instance.m_uiLife.ResetLifeList( basicLife / 2 );
		
		// ------------------------------------
	}

	// ------------------------------------
	// 그룹화 - 보호막
	public bool IsLifeOff()
	{
		return ((basicLife == 0) ? true : false );
	}

	// 캐릭터 초기 생명 * 2, 원본 0/2/4 직관적으로 반환
	public int GetMaxLifeCount()
	{
		return (m_originalBasicLife + m_originalExtLife);
	}

	// 캐릭터 초기 생명 * 2 - 현재 생명, 원본 0/2/4 소모하면 반대로 2/0, 직관적으로 반환
	public int GetLostLifeCount()
	{
		int remainLife = GetMaxLifeCount() - basicLife;
		
		return (remainLife < 0) ? 0 : remainLife;
	}

	// -------------------------------------------------
	// 긴급 재생

	// 긴급 재생 중지
	private void StopScreenPlayForLife()
	{
		// [gvj] 불굴 기원 (1003)
		int enchantValue = (int)SkillManager.GetInstance().GetValue( 1003 );
		if( 0 < enchantValue )
		{
			return;
		}

		if( 2 >= basicLife ) 
		{
			return;
		}
		
		UIPlayManager.Instance.EndScreenPlay();
	}

	// 긴급 재생 체크 by 체력
	private void CheckScreenPlayForLife()
	{
		// [gvj] 불굴 기원 (1003)
		int enchantValue = (int)SkillManager.GetInstance().GetValue( 1003 );
		if( 0 < enchantValue )	// 표시되지 않아야 하는 상황
		{
			return;
		}

		if( 2 < basicLife ) 
		{
			UIPlayManager.Instance.EndScreenPlay();
			return;
		}
		
		if( 2 == basicLife )	// 동일한 듯 보이지만 증감할때 UI 연출이 출력되도록 명시해준것
		{
			UIPlayManager.Instance.BeginScreenPlay();
		}
	}

	// -------------------------------------------------

	// 랭킹 산출에 사용되는 체력
	public int GetTotalLife()
	{
		return ((m_originalBasicLife + m_originalExtLife) / 2);
	}

	// 현재 남은 체력
	public int GetCurrentLife()
	{
		return basicLife / 2;
	}
	
	// ------------------------------------

	// 액션을 해제
	private void ClearActions()
	{
		ClearActionTimeShield();
		ClearActionShield();
	}

	// ------------------------------------
	// 코어 쉴드

	// 쉴드 활성화
	public void DoActionShield( ItemAction itemAction )
	{
		m_isActShield = true;

		// fx
		ActionController.Instance.StartActionFX_CoreShield( itemAction );

		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( null != fieldCharDB )
		{
			Player_BasicControl basicControl = fieldCharDB.m_fieldChar.m_components.m_myBasicControl;
			if( null != basicControl )
			{
				basicControl.DoActionShield( itemAction );
			}
		}
	}

	private void ClearActionShield()
	{
		StopActionShield( true );	// clear
	}

	// 쉴드 해제
	private void StopActionShield( bool clear = false )
	{
		m_isActShield = false;

		UIPlayManager.Instance.EndHighlightShieldGauge();

		// ------------------------------------
		// 액션 이펙트

		// fx
		ActionController.Instance.EndActionFX_CoreShieldFX();
		
		// not reset
		if( false == clear )
		{
			// run ani
			PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
			if( null != fieldCharDB )	// 필드캐릭터의 에너지볼 Collider 영향으로, 인게임의 여러 씬에서 사용하지 않을 수 있다.
			{
				// refer m_isActShield, anim control
				fieldCharDB.m_fieldChar.m_components.m_myAnimControl.PlayRun();
			}
		}

		// ------------------------------------
	}

	// 쉴드 강제 해제
	public void ForcedStopActionShield()
	{
		if( m_isActShield )
		{
			StopActionShield();
		}
	}
	// ------------------------------------

	// ------------------------------------
	// 시간 쉴드
	// ------------------------------------
	// 시간 쉴드(게임흐름-멈춤) - 시계, 캐릭터 타이밍 모션(False) 텍스트(상단) 
	private void AlarmActionTimeShield( float time )
	{
		// note
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( null == fieldCharDB )	// 필드캐릭터의 에너지볼 Collider 영향으로, 인게임의 여러 씬에서 사용하지 않을 수 있다.
		{
			return;
		}

		fieldCharDB.m_fieldChar.m_components.m_myShieldControl.AlarmShieldItem( time );
	}

	// 실행 타입에 따른 지연
	private void EndActionTimeShield( bool clear = false )
	{
		// ------------------------------------
		// 점검 영역
		m_isActTimeShield = false;

		// ------------------------------------
		// 액션 해제		
		UIPlayManager.Instance.EndTimeShieldTime();

		// 캐릭터 관련(애니/이펙트/기타... 캐릭터 의존성)
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( null != fieldCharDB )	// 필드캐릭터의 에너지볼 Collider 영향으로, 인게임의 여러 씬에서 사용하지 않을 수 있다.
		{
			// comps
			FieldCharInstance comps = fieldCharDB.m_fieldChar.m_components;

			// clear 체크
			if( false == clear )
			{
				comps.m_myAnimControl.PlayRun();
			}

			// 이펙트
			comps.m_myShieldControl.DespawnShieldItem();
		}

		// ------------------------------------
		// FX
		ActionController.Instance.EndActionFX_TimeShieldFX();

		// ------------------------------------
	}

	// 시간 쉴드 강제 해제
	public void ForcedStopActionTimeShield( bool keepTime )
	{
		if( m_isActTimeShield == true )
		{
			StopActionTimeShield( keepTime );
		}
	}

	// 시간 쉴드 중단(강제 종료)
	private void StopActionTimeShield( bool keepTime )
	{
		// [gvj] 가호 (2001)
		if( true == keepTime )
		{
			return;
		}

		// 코루틴 루프 종료
		StopCoroutine( "ApplyActionTimeShield" );

		// 효과 종료.
		EndActionTimeShield();
	}

	private void ClearActionTimeShield()
	{
		// 코루틴 루프 종료
		StopCoroutine( "ApplyActionTimeShield" );
		
		// 효과 종료.
		EndActionTimeShield( true );	// clear
	}

	// 타임쉴드 활성화
	public void DoActionTimeShield( ItemAction itemAction )
	{
		// 시간 계산
		float time = itemAction.m_time;
		time = m_buffData.AddShieldTime( time );
		
		// 중복
		StopCoroutine( "ApplyActionTimeShield" );

		m_isActTimeShield = true;
		
		// ------------------------------------
		// Effect
		UIPlayManager.Instance.StartTimeShieldTime( time );
		ActionController.Instance.StartActionFX_TimeShield( itemAction );

		// Element Effect
		PlayerDataBase_FieldChar fieldDB = PlayerDataBase.Instance.m_fieldCharDB;
		if( fieldDB != null )
		{
			fieldDB.m_fieldChar.m_components.m_myBasicControl.DoActionShield( itemAction );
		}
		// ------------------------------------
		
		StartCoroutine( "ApplyActionTimeShield", time );
	}

	// 시간 쉴드를 위한 지연
	private IEnumerator ApplyActionTimeShield( float time )
	{
		// 코어 쉴드 끝 Timer
		float alarmTime = 2.0f;
		float workedTime = time - alarmTime;
		if( workedTime <= 0.0f )
		{
			workedTime = 0.0f;
		}
		
		// ------------------------------------
		yield return new WaitForSeconds( workedTime );

		// 알림
		AlarmActionTimeShield( 0.15f );

		// ------------------------------------

		yield return new WaitForSeconds( 1.0f );

		// ------------------------------------
		// 알림
		AlarmActionTimeShield( 0.1f );
		
		// ------------------------------------
		yield return new WaitForSeconds( 1.0f );

		// ------------------------------------
		// 시간 쉴드 해제
		EndActionTimeShield();

		// ------------------------------------
	}

	// ------------------------------------
	// 강화
	// ------------------------------------

	// 강화 사용 목록의 초기화
	private void ClearEnchant()
	{
		StopCoroutine( "yAdrenalin" );

		StopCoroutine( "yInjuryFightingSpirit" );
	}

	// 죽게 될때 활성 중인 강화 상태들 초기화
	public void InitEnchantAfterDeath()
	{
		// Reset
		ClearEnchant();
		
		// buffs
		DB_EnchantCommonInfo enchantDB = DB_PlayScene.Instance.m_EnchantCommonDB;
		enchantDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_InjuryFightingSpirit );	// 1
		enchantDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_RunningOfFury );	// 2
		enchantDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_Adrenalin );					
	}

	// ------------------------------------
	// 강화 - 체크
	private void CheckEnchant()
	{
		// (0)
		CheckEnchant_InjuryFightingSpirit();
		// (2)
		CheckEnchant_RunningOfFury();
		// (4)
		CheckEnchant_Adrenalin();		
	}

	// 상처투성이 의지
	private void CheckEnchant_InjuryFightingSpirit()
	{
		// [gvj] 상처투성이 의지 (1002)
		float enchantValue = SkillManager.GetInstance().GetValue( 1002 );
		if( 0.0f < enchantValue )
		{
			StopCoroutine( "yInjuryFightingSpirit" );
			StartCoroutine( "yInjuryFightingSpirit" );
		}
	}

	// 상처투성이 의지 강화
	private IEnumerator yInjuryFightingSpirit()
	{
		float time = SkillManager.GetInstance().GetSkill( 1002 ).KeepTime;
		
		DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set( (byte)Asset_Common.EnchantState_InjuryFightingSpirit ); // 초기화 없음

		yield return new WaitForSeconds( time );

		DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_InjuryFightingSpirit );
	}

	// ------------------------------------
	
	// 질주본능 강화 sub라서 나누지 않았다.
	// Apply Stop, subtract life at...
	public void StopEnchant_RunningOfFury()
	{
		if( basicLife <= 2 ) 
		{
			return;
		}

		// buffs
		DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_RunningOfFury );				
	}

	// 질주본능 강화
	private void CheckEnchant_RunningOfFury()
	{
		// [gvj] 불굴 기원 (1003)
		int enchantValue = (int)SkillManager.GetInstance().GetValue( 1003 );

		if( 0 < enchantValue )
		{
			if( 2 < basicLife ) 
			{	
				// buffs
				DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_RunningOfFury );
				
				return;
			}

			if( 2 == basicLife ) 
			{	
				// buffs
				DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set( (byte)Asset_Common.EnchantState_RunningOfFury );
			}
		}
	}

	// 아드레날린 강화
	private void CheckEnchant_Adrenalin()
	{
		// [gvj] 아드레날린 (1004)
		float enchantValue = SkillManager.GetInstance().GetValue( 1004 );
		if( 0.0f < enchantValue )
		{
			StopCoroutine( "yAdrenalin" );
			StartCoroutine( "yAdrenalin" );
		}
	}

	// 아드레날린
	private IEnumerator yAdrenalin()
	{
		Skill skill = SkillManager.GetInstance().GetSkill( 1004 );
		
		DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set( (byte)Asset_Common.EnchantState_Adrenalin );  // 초기화 없음
		
		yield return new WaitForSeconds( skill.KeepTime );
		
		DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear( (byte)Asset_Common.EnchantState_Adrenalin );
	}

	// ------------------------------------

}// class LifeManager
