/*
 * Start sequence for stage mode. Setup activates the object, routes the start button's
 * UIButtonMessage here and counts one stage game. OnEnable fills the stage name, mission rows and
 * reward notices, and OnShow shows the button after 0.3 seconds and plays the stage's BGM. OnHide
 * disables the button, hides the Play_Start panel and after 0.3 seconds runs
 * CheckOperatorIndicate, which either calls StartControl.StartRun at once or shows the tutorial
 * checkbox operator. StartRun then shows the first mission notify and hides the button.
 */
using UnityEngine;
using Shared;

public class UIPlay_Start_StageMode : MonoBehaviour
{
	public GameObject	m_goButtonStart;
	public GameObject	m_screenCollider;
	public	UILabel[]				m_noticeRewardLabels;
	public	UILabel					m_labelStageName;
	public	UIPlay_Start_Contents[]	m_uiContentsArray;
	public	UIPlay_Start_Position[]	m_positionArray;
	public	GameObject[]			m_missionArray;
	public	Transform				m_missionGroup;
	public	Transform				m_noticeGroup;
	
	public	UIPlay_Mission_Notify_Controller	m_missionNotifyControl;

	public	UIPlay_Indicator_TimeAttack_Control	m_indicatorTimeAttackControl;
	public	UIPlay_Indicator_Distance_Control	m_indicatorDistanceControl;

	void OnDestroy()
	{
		m_goButtonStart				= null;
		m_screenCollider			= null;
		m_labelStageName			= null;
		m_noticeGroup				= null;
		m_missionGroup				= null;

		for (int i = 0, loopMax = m_uiContentsArray.Length; i < loopMax; i++)
		{
			m_uiContentsArray[i] = null;
		}
		for (int i = 0, loopMax = m_positionArray.Length; i < loopMax; i++)
		{
			m_positionArray[i] = null;
		}
		for (int i = 0, loopMax = m_missionArray.Length; i < loopMax; i++)
		{
			m_missionArray[i] = null;
		}
		m_missionNotifyControl			= null;
		m_indicatorTimeAttackControl	= null;
		m_indicatorDistanceControl		= null;

		// Cancels a pending DelayButtonStart or CheckOperatorIndicate so neither runs after this
		// object is destroyed.
		CancelInvoke();
	}

	void OnEnable()
	{
		// Stage Name
		PlayerDataBase_FieldStage FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
		if (FieldStage != null)
		{
			m_labelStageName.text = string.Format("STAGE {0}", FieldStage.m_fieldStage.m_currStageData.m_stageName );
		}

		// Mission Notify
		PlayerDataBase_FieldMission FieldMission = PlayerDataBase.Instance.m_fieldMissionDB;
		if (FieldMission != null)
		{
			LocalizeManager localize = LocalizeManager.Instance;

			// 미션 갯수
			int missionCount = FieldMission.RealMissionCount;
			// The slot index is the mission count minus one, so two missions use
			// m_positionArray[1]; the count must be at least 1 and at most the array length.
			int index = missionCount-1;

			// 미션 내용
			m_missionGroup.parent = m_positionArray[index].m_missionPos;
			m_missionGroup.localPosition = Vector3.zero;
			m_missionGroup.localRotation = Quaternion.identity;

			// 획득 코인/크리스탈
			m_noticeGroup.parent = m_positionArray[index].m_noticePos;
			m_noticeGroup.localPosition = Vector3.zero;
			m_noticeGroup.localRotation = Quaternion.identity;

			for (int i = 0, loopMax = m_missionArray.Length; i < loopMax; i++)
			{
				// Rows below the mission count are shown unless the mission is survival type,
				// which stays hidden; rows past the count are hidden.
				if (i < FieldMission.RealMissionCount)
				{
					m_missionArray[i].gameObject.SetActive(true);

					Asset_Common.MissionType missionType = FieldMission.GetMissionType(i);
					if (missionType == Asset_Common.MissionType.eSurvival)
					{
						m_missionArray[i].gameObject.SetActive(false);
					}
					else
					{
						// Filling a row sets the count and description text, the localized font,
						// the mission mark sprite at pixel-perfect size and a color picked from
						// the mission color table by the mission type's enum value.
						FieldMission.GetMissionText2(i, true, m_uiContentsArray[i].m_labelMissionCount, m_uiContentsArray[i].m_labelMissionDesc);
						m_uiContentsArray[i].m_labelMissionDesc.font = localize.GetFont();
						m_uiContentsArray[i].m_spriteMissionMark.spriteName = FieldMission.GetMissionMarkName(i);
						m_uiContentsArray[i].m_spriteMissionMark.MakePixelPerfect();
						m_uiContentsArray[i].m_spriteMissionColor.color = AssetTable.Instance.m_MissionCommonDB.m_missionColorTable[(int)missionType].m_color;
					}
				}
				else
				{
					m_missionArray[i].gameObject.SetActive(false);
				}
			}
		}

		// The three notice reward labels get fixed amounts here, not values from reward data.
		m_noticeRewardLabels[0].text = string.Format("x {0}", 200  );
		m_noticeRewardLabels[1].text = string.Format("x {0}", 300  );
		m_noticeRewardLabels[2].text = string.Format("x {0}", 1  );

		LogTutorial();
	}

	void OnHide()
	{
		m_goButtonStart.collider.enabled = false;
		Invoke("CheckOperatorIndicate", 0.3f);

		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Start, false);
	}

	public void OnShow()
	{
		Invoke("DelayButtonStart", 0.3f);

		// 모든 게임모드 편하도록 여기머 BGM을 발동시켜본다.
		_PlayBGM();
	}

	public void Setup()
	{
		gameObject.SetActive(true);
		// Each call counts another stage game; the start control calls Setup from its Awake.
		m_goButtonStart.GetComponent<UIButtonMessage>().target = gameObject;

		// 총 스테이지 플레이 카운팅
		PlayerDataBase.Instance.StageGameCounting();
	}

	void _PlayBGM()
	{
		PlayerDataBase_FieldStage FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
		if (FieldStage == null) { return; }

		int stagePlayerKey = FieldStage.m_fieldStage.DpStageDBKey;
		// The stage key is cast to short for the map lookup, so it must fit in a short and exist
		// in m_stageMapDic, or the dictionary indexer throws.
		int nBgm = AssetTable.Instance.m_StageTable.m_stageMapXml.m_stageMapDic[ (short)stagePlayerKey ].m_bgmTID;
		BGMManager.Instance.Play( nBgm );
	}

	void DelayButtonStart()
	{
		m_goButtonStart.SetActive(true);
	}

	void InactivateButtonStart()
	{
		m_goButtonStart.SetActive(false);
	}

	public void StartRun()
	{
		// första 미션 보여지게!
		if(m_missionNotifyControl)
		{
			m_missionNotifyControl.ShowFirst_MissionNotify();
		}

		InactivateButtonStart();
	}

	void CheckOperatorIndicate()
	{
		m_screenCollider.SetActive(false);

		// 터치 가이드 카드박스 표시
		if ( PlayerPrefs.GetInt("Key_CheckboxFieldTutorial") == 1 )
		{
			// A stored value of 1 skips every tutorial check below.
			UIPlayManager.Instance.StartControl.StartRun();
			return;
		}

		// 현재 스테이지가 튜토리얼 스테이지냐? 마냐? - 들어오고 벗어나고의 차이이기때문
		PlayerDataBase_FieldStage stage = PlayerDataBase.Instance.m_fieldStageDB;
		if (stage != null)
		{
			StageMapData smd = stage.m_fieldStage.m_currStageMapData;
			// 튜토리얼 스테이지 정보를 검색한다.
			if (!smd.m_hasTutorial)
			{
				// 일반 스테이지 -> 정상 진행
				UIPlayManager.Instance.StartControl.StartRun();
				return;
			}
			
			// The tutorial checkbox is shown only when the user's stage list already holds an
			// entry whose Stage equals this stage's order TID; otherwise the run starts normally.
			System.Collections.Generic.List<CStageData> lst = NetManager.Instance.UserData.StageList;
			bool vl = lst.Exists(delegate(CStageData e)
				{
					return e.Stage == smd.m_orderTID;
				});
			if (!vl)
			{
				// 일반 스테이지 -> 정상 진행
				UIPlayManager.Instance.StartControl.StartRun();
				return;
			}

			// This path does not call StartRun; the operator display takes over, and the key is
			// cached as 0. With no stage data, neither StartRun nor the operator runs.
			UIPlayManager.Instance.OperatorControl.Show(UIPlay_Operator_Control.OperatorIndicateType.eOperTutorialCheckbox);
			CommonUtility.SaveCache<int>("Key_CheckboxFieldTutorial", 0);
		}
	}
	
	void LogTutorial()
	{
		PlayerDataBase_FieldStage stage = PlayerDataBase.Instance.m_fieldStageDB;
		if (stage == null) { return; }
		
		StageMapData smd = stage.m_fieldStage.m_currStageMapData;
		
		if (!smd.m_hasTutorial) { return; }
		if (stage.IsUsedStage)	{ return; }
		
		if (smd.m_orderTID == Asset_Common.TutorialStage_First)
		{
		}
		else if (smd.m_orderTID == Asset_Common.TutorialStage_Last)
		{
		}
	}
}
