/*
 * Animates step one of the week-rank result screen and computes its rewards. Awake parks the
 * sliding panels off-centre and hidden. Show then runs a coroutine that, in 0.2-second stages,
 * loads the character icon, slides the panels to the origin, and fills gold, experience and parts
 * figures into labels. It also writes those figures back into the shared result data. The home
 * button is debounced, sends an end-game request when networking is on, and registers
 * ChangeLobbyStage to run when the closing-time tween finishes. That callback clears play-session
 * state and loads the lobby scene after a short delay.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_Result_ModeWeekRank_Step01_Control : MonoBehaviour
{
	/// <summary>
	/// Minimum seconds between accepted home presses, checked in CheckTimeLast.
	/// </summary>
	private const float		m_timeOut = 1.0f;



	// Insepector			
	public	TweenAlpha		m_taClosingTime		= null;

	public UITexture		m_uiCharIconTex		= null;

	public Transform		m_goIn_ScoreStepGauge = null;
	public GameObject		m_goIn_CharMark		= null;
	public GameObject		m_goIn_Line			= null;
	public GameObject		m_goIn_Reward		= null;
	public GameObject		m_goIn_Parts		= null;
	public GameObject		m_goScore			= null;
	public GameObject		m_goReward			= null;

	public UILabel			m_labelGoldCount	= null;
	public Transform		m_gold				= null;
	public Transform		m_posGold			= null;
	public GameObject		m_goldEvent			= null;

	public UILabel			m_labelUserExp		= null;
	public Transform		m_userExp			= null;
	public Transform		m_posUserExp		= null;
	public UISprite			m_ExpEvent			= null;

	public UILabel[]		m_labelPartsCount	= null;
	public GameObject		m_PartsEvent		= null;


	public UIPlay_Result_Rank_RankScore	m_NewRecord = null;


	// Local
	private Vector3			m_posRight			= new Vector3( 1000.0f, 0.0f, 0.0f);
	/// <summary>
	/// Off-centre start for the line, reward and parts panels, while m_posRight is used for the
	/// character mark; every entry tween ends at Vector3.zero.
	/// </summary>
	private Vector3			m_posLeft			= new Vector3(-1000.0f, 0.0f, 0.0f);
    /// <summary>
    /// Time of the last accepted home press; -10 lets the first press pass, since Time.time is at
    /// least 0 and 0 is not below -10 + 1.
    /// </summary>
    private float			m_timeLast			= -10.0f;
		

	private void	OnDestroy()
	{
		m_taClosingTime					= null;

		if (null != m_uiCharIconTex)
		{
			// Unhooks the icon texture from the material, because SetCharacterIcon assigns it
			// through material.mainTexture.
			m_uiCharIconTex.material.mainTexture = null;
			m_uiCharIconTex					= null;
		}

		m_goIn_ScoreStepGauge			= null;
		m_goIn_CharMark					= null;
		m_goIn_Line						= null;
		m_goIn_Reward					= null;
		m_goIn_Parts					= null;
		m_goScore						= null;
		m_goReward						= null;

		m_labelGoldCount				= null;
		m_gold							= null;
		m_posGold						= null;
		m_goldEvent						= null;

		m_labelUserExp					= null;
		m_userExp						= null;
		m_posUserExp					= null;
		m_ExpEvent						= null;

		{
			// Requires m_labelPartsCount to be assigned; each slot is nulled but the array itself
			// is kept.
			int count = m_labelPartsCount.Length;
			for (int i = 0; i < count; i++)
			{
				m_labelPartsCount[i]	= null;
			}
		}
		m_PartsEvent					= null;

		// Cancels a pending Invoke_ChangeLobbyStage call and a running yShow coroutine if the
		// object is destroyed mid-sequence.
		CancelInvoke();
		StopAllCoroutines();
	}

	private void	Awake()
	{
		// Parking panels 1000 units off-centre and hidden lets the GetIn_ methods activate them
		// and tween them in to the origin.
		m_goIn_CharMark.transform.localPosition = m_posRight;
		m_goIn_CharMark.SetActive(false);
		m_goIn_Line.transform.localPosition		= m_posLeft;
		m_goIn_Line.SetActive(false);
		m_goIn_Reward.transform.localPosition	= m_posLeft;
		m_goIn_Reward.SetActive(false);
		m_goIn_Parts.transform.localPosition	= m_posLeft;
		m_goIn_Parts.SetActive(false);

		m_goScore.SetActive(false);
		m_goReward.SetActive(false);
	}

	public void	Show()
	{
		StartCoroutine( yShow() );
	}

	private IEnumerator	yShow()
	{
		SetCharacterIcon();

		// Resets the debounce so the first home press after showing is accepted.
		m_timeLast = -10.0f;

		// WaitForSeconds counts scaled time, so multiplying by timeScale keeps each stage near 0.2
		// real seconds; at timeScale 0.5 the wait is 0.1 scaled seconds, which is 0.2 real.
		float wait = 0.2f * Time.timeScale;

		// execute queue
		yield return new WaitForSeconds(wait);
		GetIn_ScoreStepGauge();
		GetIn_CharMark();
		GetIn_Line();
		// GetIn_Reward also computes gold, experience and parts before its panel slides in, so the
		// labels are filled when it appears.
		GetIn_Reward();

		yield return new WaitForSeconds(wait);
		GetIn_Parts();

		yield return new WaitForSeconds(wait);
		GetIn_Score();

		yield return new WaitForSeconds(wait);
	}



	private void	GetIn_ScoreStepGauge()
	{
		Vector3 v					= Vector3.zero;
		v.Set(m_goIn_ScoreStepGauge.localPosition.x, m_goIn_ScoreStepGauge.localPosition.y, -161.0f);
		m_goIn_ScoreStepGauge.localPosition	= v;
	}
	private void	GetIn_CharMark()
	{
		m_goIn_CharMark.SetActive(true);
		// Activates first, then slides from m_posRight to the origin over 0.2 seconds with
		// ease-out.
		TweenPosition.Begin(m_goIn_CharMark, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
	}
	private void	GetIn_Line()
	{
		m_goIn_Line.SetActive(true);
		TweenPosition.Begin(m_goIn_Line, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
	}
	private void	GetIn_Reward()
	{
		SetupReward();
		SetupParts();
		m_goIn_Reward.SetActive(true);
		TweenPosition.Begin(m_goIn_Reward, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
	}
	private void	GetIn_Parts()
	{
		m_goIn_Parts.SetActive(true);
		TweenPosition.Begin(m_goIn_Parts, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
	}
	private void	GetIn_Score()
	{
		m_goScore.SetActive(true);
	}



	// private
	private void	SetCharacterIcon()
	{
		// Each lookup exits early on null, leaving the icon unchanged.
		if (null == m_uiCharIconTex)
		{
			return;
		}

		PlayerDataBase_FieldChar	playerCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (null == playerCharDB)
		{
			return;
		}

		Asset_CharacterData			dpCharAssetData = playerCharDB.m_fieldChar.m_dpAssetData;
		if (null == dpCharAssetData)
		{
			return;
		}

		m_uiCharIconTex.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, dpCharAssetData.m_mainIconName);
		m_uiCharIconTex.MakePixelPerfect();
		// MakePixelPerfect sets the native size first, and the icon is then shrunk to 80% of it.
		m_uiCharIconTex.transform.localScale *= 0.8f;
	}

	// private
	private void	SetupReward()
	{
		// reward
		GameDataBase					gameDataBase = GameDataBase.Instance;
		GameData_Result					resultGameData = gameDataBase.m_resultGameData;
		if (null == resultGameData)
		{
			return;
		}

		// player
		PlayerDataBase					playerDataBase = PlayerDataBase.Instance;
		if (null == playerDataBase)
		{
			return;
		}

		// Type
        int rewardType					= 2;
		// Gold
		int myRewardGoldCount			= (int)resultGameData.m_myRewardGoldCount;
		int myEarningGoldCount			= (int)resultGameData.m_myEarningGoldCount;
		// Logs the earnings before any skill bonus is added.
		DB_PlayScene.Instance.PlayLog((int)DB_PlayLog.Type.eLog_GetTotalFieldCoin, myEarningGoldCount);


		// The skill value is a percentage: with 200 earned and a value of 15, ceil(200 * 0.15) =
		// 30 is added, giving 230; values of 0 or less add nothing.
		float gold10up					= SkillManager.GetInstance().GetValue(10101);
		if (gold10up > 0.0f)
		{
			myEarningGoldCount			+= Mathf.CeilToInt(myEarningGoldCount * (gold10up * 0.01f));
		}


		// Only earned gold gets the skill bonus; reward gold is added afterwards.
		int myTotalGoldCount			= myEarningGoldCount + myRewardGoldCount;

		int eventTotalGoldCount			= 0;
		// The displayed total comes back through eventTotalGoldCount, while the boolean only
		// toggles the event badge.
		bool active						= EventManager.GetInstance().GetEventGoldUp(myTotalGoldCount, out eventTotalGoldCount);
		if (null != m_goldEvent)
		{
			m_goldEvent.SetActive(active);
		}

		string goldCount				= string.Format("{0:n0}", eventTotalGoldCount);
		// The event-adjusted total is written back to the shared result data, not only displayed.
		resultGameData.m_myTotalGoldCount	= eventTotalGoldCount;
		m_labelGoldCount.text			= goldCount;

		// Reparents the gold marker to its slot and centres it there.
		m_gold.parent					= m_posGold;
		m_gold.localPosition			= Vector3.zero;

		m_goReward.SetActive(true);

		// Experience is set up from here, so SetupExp runs only if the result-data and player
		// checks above passed.
		SetupExp(rewardType);
	}

	private void	SetupExp(int rewardType)
	{
		PlayerDataBase_FieldMission				playerDBFieldMission = PlayerDataBase.Instance.m_fieldMissionDB;
		if (null == playerDBFieldMission)
		{
			return;
		}

		// Exp
		GameData_Result							resultGameData = GameDataBase.Instance.m_resultGameData;

		int myTotalDistance						= resultGameData.m_myTotalDistance;
		// Only an eOut mission failure is passed to GetGameExp as the failure flag, along with the
		// distance.
		bool causeFail							= (PlayerDataBase.Instance.m_fieldMissionDB.CauseMissionFail == Shared.CGameDefine.MissionFailCause.eOut) ? true : false;
		int MyEarningExp						= Shared.CGameDefine.GetGameExp(myTotalDistance, causeFail);


		if (null != m_ExpEvent)
		{
			Shared.CUserData _userdata = NetManager.Instance.UserData;
			if (null != _userdata)
			{
				float _expRose = 0.0f;

				// The VIP rate counts only while the VIP end date is after the current UTC time.
				if (_userdata.VipEndDate > System.DateTime.UtcNow)
				{
					Asset_VipData _dp_vip = AssetTable.Instance.m_cashTable.GetAssetVipData(Asset_Common.TIdVip);

					if (null != _dp_vip)
					{
						_expRose = _dp_vip.m_expCount;
					}
				}

				// イベント経験値
				float event_exp_up_coef = EventManager.GetInstance().GetEventExpUp();

				// Only the larger of the VIP and event multipliers applies. With base 500, VIP 2
				// and event 1.5, the result is (int)(500 * 2) = 1000 with the VIP sprite, and
				// equal values choose the event sprite. This whole block runs only when m_ExpEvent
				// is assigned.
				if ((_expRose <= 0.0f) && (event_exp_up_coef <= 0.0f))
				{
					m_ExpEvent.gameObject.SetActive(false);
				}
				else
				{
					m_ExpEvent.gameObject.SetActive(true);

					if (_expRose > event_exp_up_coef)
					{
						m_ExpEvent.spriteName = Asset_Common.VipX2;

						// 多いほうの計算
						MyEarningExp = (int)(MyEarningExp * _expRose);

					}
					else
					{
						m_ExpEvent.spriteName = Asset_Common.EventX2;

						// 多いほうの計算
						MyEarningExp = (int)(MyEarningExp * event_exp_up_coef);
					}
				}

			}
		}

		m_labelUserExp.text				= string.Format("{0:n0}", MyEarningExp);
		// Written back to the shared result data alongside the gold and parts totals.
		resultGameData.m_myEarningExp	= MyEarningExp;
		m_userExp.parent				= m_posUserExp;
		m_userExp.localPosition			= Vector3.zero;
	}

	private void	SetupParts()
	{
		PlayerDataBase_FieldItem playerItemDB = PlayerDataBase.Instance.m_fieldItemDB;
		if (null == playerItemDB)
		{
			return;
		}

		// Inst
		GameDataBase					gameDataBase = GameDataBase.Instance;

		GameData_Result					resultGameData = gameDataBase.m_resultGameData;
		if (null == resultGameData)
		{
			return;
		}


		// Parts
		int myPartsCount			= 0;
		int myPartsCount_1			= 0;
		int myPartsCount_2			= 0;
		// Item counts at indexes 0, 1 and 2 pass through the parts event, which returns the values
		// that are shown and stored.
		bool active					= EventManager.GetInstance().GetEventPartsUp(playerItemDB.GetItemCount(0), out myPartsCount,
														   playerItemDB.GetItemCount(1), out myPartsCount_1,
														   playerItemDB.GetItemCount(2), out myPartsCount_2);
		if (null != m_PartsEvent)
		{
			m_PartsEvent.SetActive(active);
		}


		// パーツ1
		string partsCount			= string.Format("x {0}", myPartsCount.ToString());
		// m_labelPartsCount needs at least three entries.
		m_labelPartsCount[0].text	= partsCount;
		// パーツ2
		partsCount					= string.Format("x {0}", myPartsCount_1.ToString());
		m_labelPartsCount[1].text	= partsCount;
		// パーツ3
		partsCount					= string.Format("x {0}", myPartsCount_2.ToString());
		m_labelPartsCount[2].text	= partsCount;

		// Indexes 0, 1 and 2 map to the low, high and best part counts.
		resultGameData.m_myPartsLowCount	= myPartsCount;
		resultGameData.m_myPartsHighCount	= myPartsCount_1;
		resultGameData.m_myPartsBestCount	= myPartsCount_2;
	}


	// Message
	public void		ButtonMessage_Home()
	{
		// Presses within m_timeOut of the last accepted one are dropped.
		if (CheckTimeLast())
		{
			return;
		}

        RequestEndGame(Asset_Common.ExitType.eHome);


        // The lobby change waits for the closing-time tween to finish and call ChangeLobbyStage by
        // name; with no tween assigned, nothing further is scheduled here.
        SetupEventReceiverForClosingTime();
	}



	
	private bool	CheckTimeLast()
	{
		float time			= Time.time;
		// Example: after a press is accepted at 5.0, a press at 5.6 is rejected because 5.6 < 6.0,
		// while one at 6.1 is accepted and becomes the new last time.
		if (time < (m_timeLast + m_timeOut))
		{
			return true;
		}

		m_timeLast			= time;

		return false;
	}

	private void	RequestEndGame(Asset_Common.ExitType exitType, bool cheat = false)
	{
		// ネットワーク
		if (GameConfig.Instance.m_onNetwork)
		{
			// Without networking the request is skipped, but the closing sequence is still
			// registered.
			NetManager.Instance.C2P_RequestEndGame(exitType, cheat);
		}
	}
	

	private void	SetupEventReceiverForClosingTime()
	{
		if (null == m_taClosingTime)
		{
			return;
		}

		m_taClosingTime.eventReceiver	= gameObject;
		// This string must match the ChangeLobbyStage method name, which is called on this
		// gameObject when the tween finishes.
		m_taClosingTime.callWhenFinished= "ChangeLobbyStage";
	}

	private void	ChangeLobbyStage()
	{
		// Session state is cleared before the loading screen opens.
		FinishedPlayEnd();

		UIPlay_Loading_Control uiPlayLoading = UIPlayManager.Instance.PlayLoadingControl;
		if (null != uiPlayLoading)
		{
			uiPlayLoading.Open();
		}

		// The scene load is deferred 0.12 seconds, by method name, after the loading screen is
		// opened.
		Invoke("Invoke_ChangeLobbyStage", 0.12f);
	}
	private void	Invoke_ChangeLobbyStage()
	{
		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby, Time.time + 3.0f, true);
	}

	private void	FinishedPlayEnd()
	{
		ScoreManager.Instance.ClearAll();
		LifeManager.Instance.ClearAll();

		ActionController.Instance.ClearAll();

		AssetTable.Instance.m_StageTable.ClearAll();

		PlayerDataBase_FieldItem	playerItemDB = PlayerDataBase.Instance.m_fieldItemDB;
		if (null != playerItemDB)
		{
			playerItemDB.ClearAll();
		}

		PlayerDataBase_FieldChar	fieldPlayerDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (null != fieldPlayerDB)
		{
			FieldCharInstance			playerInstance	= fieldPlayerDB.m_fieldChar.m_components;

			playerInstance.m_myGearControl.ClearAll();
			playerInstance.m_myPetControl.ClearAll();

			bool						isAir			= playerInstance.m_myGearControl.m_isAir;
			bool						isJump			= playerInstance.m_myController.IsJumping();

			Player_AnimationControl		playerAnimCtrl	= playerInstance.m_myAnimControl;
			// The animation is stopped only when the player is grounded and not jumping.
			if (!isAir && !isJump)
			{
				playerAnimCtrl.Stop();
			}

			fieldPlayerDB.ClearAll();
		}

		UIPlayManager.Instance.m_uiScores.m_scoresHelper.m_comboAddCountControl.ClearAll();

		QBPoolManager.Instance.ClearAll();

		// Resets timeScale to 1, so the lobby runs at normal speed.
		Time.timeScale				= 1.0f;
	}
}
