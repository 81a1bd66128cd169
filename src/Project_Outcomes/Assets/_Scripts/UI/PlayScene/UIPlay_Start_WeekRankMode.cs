using UnityEngine;

/// <summary>
/// 주간 랭킹모드에서의 게임시작관련
/// </summary>
public class UIPlay_Start_WeekRankMode : MonoBehaviour
{
	public GameObject	m_goButtonStart;	// 버튼 start 게임시작
	public GameObject	m_screenCollider; 
	public UILabel		m_labelBestScore;

	public UILabel		m_labelDesc;

    void OnDestroy()
    {
		m_goButtonStart = null;
		m_screenCollider = null;
    }

	void Start () 
	{
		SetLabel_BestScore();
		SetLabel_Description();
	}
	
	public void StartRun ()
	{
		InactivateButtonStart();
	}
	
	/// <summary>
	/// UIPlayStartMode에서 내부 코드적으로 호출된다
	/// </summary>
	void OnHide ()
	{
		// Disable the collider first so the start button cannot be pressed again during the 0.3
		// second delay. Invoke finds the method by its name, so renaming CheckOperatorIndicate
		// breaks this call.
		m_goButtonStart.collider.enabled = false;
		
		Invoke("CheckOperatorIndicate", 0.3f);
		PanelManager.GetInstance().Active( PanelManager.PanelType.Play_Start, false );
	}
	
	// setup 다음에 바로 호출
	public void OnShow ()
	{
		// Invoke finds DelayButtonStart by its name.
		Invoke("DelayButtonStart", 0.3f);
		// BGM [재]플레이
		_PlayBGM();
	}

	void _PlayBGM()
	{
		PlayerDataBase_FieldStage fidldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(fidldStageDB == null) {
			return;
		}
		
		int currentStageDBKey = fidldStageDB.m_fieldStage.DpStageDBKey;
		// Throws if the stage key has no map entry. The key is cast to short, so a key outside the
		// short range will not match the intended stage.
		int bgmTID = AssetTable.Instance.m_StageTable.m_stageMapXml.m_stageMapDic[(short)currentStageDBKey].m_bgmTID;
		BGMManager.Instance.Play(bgmTID);
	}
	
	// weekly rank mode FieldStage start
	public void Setup ()
	{
		// panel start 활성화
		gameObject.SetActive(true);
		m_goButtonStart.GetComponent<UIButtonMessage>().target = gameObject;
		
		PlayerDataBase.Instance.WeekRankingGameCounting();
	}
	
	void DelayButtonStart ()
	{
		m_goButtonStart.SetActive(true);
	}
	
	void InactivateButtonStart()
	{
		m_goButtonStart.SetActive(false);
	}
	
	// start -> eButtonStart -> CheckOperatorIndicate
	// start -> eButtonStart -> Popup[ IngameTutorialUI ] -> OnOK -> CheckOperatorIndicate
	void CheckOperatorIndicate ()
	{
		m_screenCollider.SetActive(false);
		
		UIPlayManager.Instance.StartControl.StartRun();
	}	

	void SetLabel_BestScore ()
	{
		PlayerDataBase playerDataBase = PlayerDataBase.Instance;
		if( playerDataBase == null ) {
			return;
		}
		
		if(playerDataBase.m_fieldStageDB == null) {
			return;
		}
		
		// "{0:n0}" adds group separators and drops decimals, so 1234567 shows as "1,234,567" under
		// an en-US culture.
		m_labelBestScore.text = string.Format("{0:n0}", playerDataBase.m_fieldStageDB.StageBestScore);
	}		
	
	
	void SetLabel_Description()
	{
		// 현재 스테이지 목표 점수, 목표 갱신 가능횟수
		///				총 100,000점을 획득하는데 20번 포인트획득하면 코인을 지급한다. 
		m_labelDesc.text = string.Format(LocalizeManager.Instance.GetText(8001008), 100000, 20);	// 점수량, 목표갱신가능횟수
		
		m_labelDesc.font = LocalizeManager.Instance.GetFont();
	}	

}
