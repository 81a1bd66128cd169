using UnityEngine;

using PlayerDataInDB;

/// <summary>
/// 플레이 씬 공용 정보 모음 (씬에 하나)
/// </summary>
public class DB_PlayScene : MonoBehaviour
{
	/// <summary>
	/// 입력 키 상태
	/// </summary>
	public class KeyState
	{
		public bool jumping;
		public bool sliding;
	}

	public static KeyState keyState = new KeyState();

	// 테스트용 : 필드 오브젝트 스폰 막기
	public static bool m_testPreventSpawn = false;

	private static DB_PlayScene instance = null;
	public static DB_PlayScene Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(DB_PlayScene)) as DB_PlayScene;

				if (instance == null)
				{
					instance = new GameObject("DB_PlayScene", typeof(DB_PlayScene)).GetComponent<DB_PlayScene>();
				}
			}

			return instance;
		}
	}

	public DB_Tutorial				m_TutorialDB			= new DB_Tutorial();
	public DB_PlayLog				m_PlayLogDB				= new DB_PlayLog();
	public DB_EnchantCommonInfo		m_EnchantCommonDB		= new DB_EnchantCommonInfo();
	public DB_SlidingCommonInfo		m_SlidingCommonDB		= new DB_SlidingCommonInfo();
	public DB_JumpCommonInfo		m_JumpCommonDB			= new DB_JumpCommonInfo();
	public DB_GearCommonInfo		m_GearCommonDB			= new DB_GearCommonInfo();
	public DB_DeliveryCommonInfo	m_DeliveryCommonDB		= new DB_DeliveryCommonInfo();
	public DB_ItemProbabilityPool	m_ItemProbPoolDB		= new DB_ItemProbabilityPool();
	public DB_HangFlagInfo			m_DB_HangFlagInfo		= new DB_HangFlagInfo();
	public DB_CameraEndPoint		m_CameraEndPointDB		= new DB_CameraEndPoint();
	public DB_ComboSpecialSoundInfo	m_comboSpecialSoundDB	= new DB_ComboSpecialSoundInfo();

	void Awake()
	{
		instance = this;

		keyState = new KeyState();

		m_EnchantCommonDB.Awake();
		m_PlayLogDB.Awake();

		// 로그는 다른 오브젝트의 첫 프레임부터 쌓인다
		m_PlayLogDB.Start();
	}

	void Start()
	{
		m_EnchantCommonDB.Start();
		m_ItemProbPoolDB.Start();
		m_DeliveryCommonDB.Start();
	}

	void OnDestroy()
	{
		m_EnchantCommonDB.Destroy();
		m_PlayLogDB.Destroy();

		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// 로깅 알리기.
	/// </summary>
	public void PlayLog(int type, int val)
	{
		m_PlayLogDB.PlayLog(type, val);
	}

	/// <summary>
	/// 로깅 알리기. - add int
	/// </summary>
	public void PlayLogInt(int type, int val)
	{
		m_PlayLogDB.PlayLogInt(type, val);
	}
}
