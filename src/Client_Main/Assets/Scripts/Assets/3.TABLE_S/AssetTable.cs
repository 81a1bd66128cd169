using UnityEngine;

// 게임 테이블 모음 (패치로 받은 Tables 번들에서 읽는다)
public class AssetTable : MonoBehaviour
{
	public StageTable					m_StageTable			= new StageTable();
	public ItemTable					m_ItemTable				= new ItemTable();
	public ItemActionTable				m_ItemActionTable		= new ItemActionTable();
	public Asset_ComboCannonItem		m_comboCannonItemTable	= new Asset_ComboCannonItem();
	public Asset_Character				m_charTable				= new Asset_Character();
	public Asset_Gear					m_gearTable				= new Asset_Gear();
	public Asset_Bot					m_botTable				= new Asset_Bot();
	public Asset_Buff					m_buffTable				= new Asset_Buff();
	public Asset_Cash					m_cashTable				= new Asset_Cash();
	public Asset_Gold					m_goldTable				= new Asset_Gold();
	public Asset_Mission				m_missionTable			= new Asset_Mission();
	public AssetTable_Mode				m_modeTable				= new AssetTable_Mode();
	public AssetTable_Tip				m_tipTable				= new AssetTable_Tip();
	public AssetTable_Loading			m_loadingTable			= new AssetTable_Loading();
	public AssetTable_Nation			m_nationTable			= new AssetTable_Nation();
	public AssetTable_Quest				m_QuestTable			= new AssetTable_Quest();
	public AssetTable_UserExp			m_UserExpTable			= new AssetTable_UserExp();
	public AssetTable_DailyEvent		m_dailyEventTable		= new AssetTable_DailyEvent();
	public AssetTable_NewDailyEvent		m_newDailyEventTable	= new AssetTable_NewDailyEvent();
	public AssetTable_ProhibitText		m_prohibitTextTable		= new AssetTable_ProhibitText();
	public StageRewardTable				m_StageRewardTable		= new StageRewardTable();
	public AreaTable					m_AreaTable				= new AreaTable();

	// 미션 타입별 색 (인스펙터에서 설정)
	public DB_MissionCommonInfo			m_MissionCommonDB		= new DB_MissionCommonInfo();


	private static AssetTable m_instance = null;
	public static AssetTable Instance
	{
		get
		{
			if (m_instance == null)
			{
				m_instance = FindObjectOfType(typeof(AssetTable)) as AssetTable;
				if (m_instance == null)
				{
					m_instance = new GameObject("AssetTable", typeof(AssetTable)).GetComponent<AssetTable>();
				}
			}
			return m_instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (m_instance == this)
		{
			m_instance = null;
		}
	}

	// 패치가 끝난 뒤 테이블을 읽는다
	public void Init()
	{
		m_StageTable.InitField();
		m_ItemTable.InitField();
		m_ItemActionTable.InitField();
		m_comboCannonItemTable.InitField();
		m_charTable.InitField();
		m_gearTable.InitField();
		m_botTable.InitField();
		m_buffTable.InitField();
		m_cashTable.InitField();
		m_goldTable.InitField();
		m_missionTable.InitField();
		m_modeTable.InitField();
		m_tipTable.InitField();
		m_loadingTable.InitField();
		m_nationTable.InitField();
		m_QuestTable.InitField();
		m_UserExpTable.InitField();
		m_dailyEventTable.InitField();
		m_newDailyEventTable.InitField();
		m_prohibitTextTable.InitField();
		m_StageRewardTable.InitField();
		m_AreaTable.InitField();
	}
}
