using UnityEngine;
using System.Collections;

[System.Serializable]
public class UIPlay_Result_CharacterIcon
{
    public Vector3 m_iconPosition;
    public Vector3 m_iconScale;
}

public class UIPlay_Result_Step02_Control : MonoBehaviour {

    /// <summary>
    /// Tweens set up in the inspector; GetOut_Character reuses them to send the icons out to the
    /// right.
    /// </summary>
    public TweenPosition m_taCharIcon;
    public TweenPosition m_taZombieIcon;

    public GameObject m_goOut_Line;
    public GameObject m_goOut_MissionResultMark;
    public GameObject m_goOut_MissionLabel;
    public GameObject m_goIn_StarMarkBG;
    public GameObject m_goIn_Line;
    public GameObject m_goIn_Reward;
    public GameObject m_goIn_Parts;
    public GameObject m_goIn_Facebook;
    public GameObject m_goIn_Rank;
    /// <summary>
    /// Two variants each: index 0 for the Home/Again/Next layout and index 1 for the two-button
    /// layout chosen by Is2Button.
    /// </summary>
    public GameObject[] m_goIn_ButtonHome;
    public GameObject[] m_goIn_ButtonAgain;
    public GameObject m_goIn_ButtonNext;
    public GameObject m_goIn_RewardCrystal3Star;

    /// <summary>
    /// Index 0 is the not-all-complete score mark and index 1 the all-complete one.
    /// </summary>
    public GameObject[] m_goScore;
    /// <summary>
    /// Indexed by rewardType (0, 1 or 2) from SetupReward, like m_posGoldArray, m_posUserExpArray
    /// and m_earningCoinBounsByResult, so each of these needs three entries.
    /// </summary>
    public GameObject[] m_goRewards;

    public UILabel m_labelGoldCount;
    public Transform m_gold;
    public Transform[] m_posGoldArray;
    public GameObject m_goldEvent;

    public UILabel m_labelUserExp;
    public Transform m_userExp;
    public Transform[] m_posUserExpArray;
    public UISprite m_ExpEvent;

    public UILabel[] m_labelPartsCount;
    public GameObject m_PartsEvent;

    /// <summary>
    /// Gold multiplier per rewardType, applied to both the reward gold and the earned gold.
    /// </summary>
    public int[] m_earningCoinBounsByResult;

    public UILabel m_labelRewardCrystal3Star;

    public UIPlay_Result_Rank_Grid m_resultRankControl;
    /// <summary>
    /// Popups that ResultEffect opens one after another.
    /// </summary>
    public Result[] m_ResultList;

    /// <summary>
    /// Off-screen start and exit points. GetIn methods tween to Vector3.zero, so items on the right
    /// enter from the right and items on the left enter from the left.
    /// </summary>
    private Vector3 m_posRight = new Vector3(1000f, 0f, 0f);
    private Vector3 m_posLeft = new Vector3(-1000f, 0f, 0f);

    void OnDestroy()
    {
        m_taCharIcon = null;
        m_taZombieIcon = null;

        m_goOut_Line = null;
        m_goOut_MissionResultMark = null;
        m_goOut_MissionLabel = null;
        m_goIn_StarMarkBG = null;
        m_goIn_Line = null;
        m_goIn_Reward = null;
        m_goIn_Parts = null;
        m_goIn_Facebook = null;
        m_goIn_Rank = null;
        for (int i = 0, max = m_goIn_ButtonHome.Length; i < max; ++i)
        {
            m_goIn_ButtonHome[i] = null;
        }
        for (int i = 0, max = m_goIn_ButtonAgain.Length; i < max; ++i)
        {
            m_goIn_ButtonAgain[i] = null;
        }
        m_goIn_ButtonNext = null;
        m_goIn_RewardCrystal3Star = null;

        for (int i = 0, max = m_goScore.Length; i < max; ++i)
        {
            m_goScore[i] = null;
        }
        for (int i = 0, max = m_goRewards.Length; i < max; ++i)
        {
            m_goRewards[i] = null;
        }

        m_labelGoldCount = null;
        m_gold = null;
        for (int i = 0, max = m_posGoldArray.Length; i < max; ++i)
        {
            m_posGoldArray[i] = null;
        }

        m_labelUserExp = null;
        m_userExp = null;
        for (int i = 0, max = m_posUserExpArray.Length; i < max; ++i)
        {
            m_posUserExpArray[i] = null;
        }

        for (int i = 0, max = m_labelPartsCount.Length; i < max; ++i)
        {
            m_labelPartsCount[i] = null;
        }

        m_resultRankControl = null;
    }

    /// <summary>
    /// Every incoming element is parked off-screen and hidden here, so its GetIn call can activate
    /// it and tween it to the origin.
    /// </summary>
    void Awake()
    {
        for (int i = 0, max = m_goIn_ButtonHome.Length; i < max; ++i)
        {
            m_goIn_ButtonHome[i].transform.localPosition = m_posRight;
            m_goIn_ButtonHome[i].SetActive(false);
        }
        for (int i = 0, max = m_goIn_ButtonAgain.Length; i < max; ++i)
        {
            m_goIn_ButtonAgain[i].transform.localPosition = m_posRight;
            m_goIn_ButtonAgain[i].SetActive(false);
        }
        m_goIn_ButtonNext.transform.localPosition = m_posRight;
        m_goIn_ButtonNext.SetActive(false);
        m_goIn_Rank.transform.localPosition = m_posRight;
        m_goIn_Rank.SetActive(false);

        m_goIn_StarMarkBG.transform.localPosition = m_posLeft;
        m_goIn_StarMarkBG.SetActive(false);
        m_goIn_Line.transform.localPosition = m_posLeft;
        m_goIn_Line.SetActive(false);
        m_goIn_Reward.transform.localPosition = m_posLeft;
        m_goIn_Reward.SetActive(false);
        m_goIn_Parts.transform.localPosition = m_posLeft;
        m_goIn_Parts.SetActive(false);
        m_goIn_Facebook.transform.localPosition = m_posLeft;
        m_goIn_Facebook.SetActive(false);

        m_goIn_RewardCrystal3Star.SetActive(false);
        // The label stays empty until GetIn_RewardCrystal3Star sets the count.
        m_labelRewardCrystal3Star.text = string.Empty;

        DeactivateAll_Rewards();
        DeactivateAll_Score();
    }

    void DeactivateAll_Rewards()
    {
        for (int i = 0, max = m_goRewards.Length; i < max; ++i)
        {
            m_goRewards[i].SetActive(false);
        }
    }

    void DeactivateAll_Score()
    {
        for (int i = 0, max = m_goScore.Length; i < max; ++i)
        {
            m_goScore[i].SetActive(false);
        }
    }

    public void ActiveResultStep02()
    {
        StartCoroutine(yActiveResultStep02());
    }

    /// <summary>
    /// Each wait lasts 0.1 real seconds because WaitForSeconds counts scaled time; at timeScale 0.5
    /// it waits 0.05 scaled seconds, which take 0.1 real seconds.
    /// </summary>
    IEnumerator yActiveResultStep02()
    {
        float wait = 0.1f;
        yield return new WaitForSeconds(wait * Time.timeScale);

        GetOut_Line();
        yield return new WaitForSeconds(wait * Time.timeScale);

        GetOut_MissionResultMark();
        yield return new WaitForSeconds(wait * Time.timeScale);
              
        GetOut_MissionLabel();
        yield return new WaitForSeconds(wait * Time.timeScale);
        
        GetOut_Character();
        yield return new WaitForSeconds(wait * Time.timeScale);

        GetIn_StarMarkBG();
        GetIn_Line();
        yield return new WaitForSeconds(wait * Time.timeScale);

        GetIn_Rank();
        // GetIn_Reward also fills in gold, exp and parts, so these values are set before the
        // panels slide in.
        GetIn_Reward();
        yield return new WaitForSeconds(wait * Time.timeScale);

        GetIn_Parts();
        yield return new WaitForSeconds(wait * Time.timeScale);        

        // The extra pause happens only when the Facebook panel actually came in.
        if(GetIn_Facebook())
        {
            yield return new WaitForSeconds(wait * Time.timeScale);
        }

        SetupScore();
    }

    public void GetIn_Buttons()
    {
        StartCoroutine(yGetIn_Buttons());
    }

    IEnumerator yGetIn_Buttons()
    {
        yield return new WaitForSeconds(0.1f * Time.timeScale);

        // Two-button layout: Home and Again variant 1 with no Next button. Otherwise variant 0
        // plus Next, each staggered by 0.05 real seconds.
        if (Is2Button())
        {
            GetIn_ButtonHome(1);
            yield return new WaitForSeconds(0.05f * Time.timeScale);

            GetIn_ButtonAgain(1);
        }
        else
        {
            GetIn_ButtonHome(0);
            yield return new WaitForSeconds(0.05f * Time.timeScale);

            GetIn_ButtonAgain(0);
            yield return new WaitForSeconds(0.05f * Time.timeScale);

            GetIn_ButtonNext();
        }
    }

	/// <summary>
	/// The default isClear of true is the star-control path; SetupScore passes false for a failed
	/// run, so only the buttons come in.
	/// </summary>
	public void ToDoAfter(bool isClear = true)
	{
		GetIn_Buttons();

        if(isClear)
        {
            StartCoroutine(ResultEffect());
        }
    }

    IEnumerator ResultEffect()
    {
        // The rank refreshes first. Each Result is opened only after the previous one reports
        // closed, polling once per frame; an empty list just refreshes the rank.
        m_resultRankControl.RenewalRank();
        for (int i = 0; i < m_ResultList.Length; i++)
        {
            m_ResultList[i].Open();
            while (!m_ResultList[i].IsClosed())
            {
                yield return null;
            }
        }
    }

    void GetOut_Line()
    {
        TweenPosition.Begin(m_goOut_Line, 0.2f, m_posLeft).method = UITweener.Method.EaseIn;
    }

    void GetOut_MissionResultMark()
    {
        TweenPosition.Begin(m_goOut_MissionResultMark, 0.2f, m_posLeft).method = UITweener.Method.EaseIn;
    }

    void GetOut_MissionLabel()
    {
        TweenPosition.Begin(m_goOut_MissionLabel, 0.2f, m_posLeft).method = UITweener.Method.EaseIn;
    }

    void GetOut_Character()
    {
        // Inactive icons are left where they are.
        if (m_taCharIcon.gameObject.activeSelf)
        {
            m_taCharIcon.enabled = true;
            // The tween starts where the previous one ended and ends off-screen right; Reset
            // restarts it with these values.
            m_taCharIcon.from = m_taCharIcon.to;
            m_taCharIcon.to = m_posRight;
            m_taCharIcon.duration = 0.2f;
            m_taCharIcon.method = UITweener.Method.EaseIn;
            m_taCharIcon.Reset();
        }

        if (m_taZombieIcon.gameObject.activeSelf)
        {
            m_taZombieIcon.enabled = true;
            m_taZombieIcon.from = m_taZombieIcon.to;
            m_taZombieIcon.to = m_posRight;
            m_taZombieIcon.duration = 0.2f;
            m_taZombieIcon.method = UITweener.Method.EaseIn;
            m_taZombieIcon.Reset();
        }
    }

    void GetIn_ButtonHome(int itor)
    {
        m_goIn_ButtonHome[itor].SetActive(true);
        TweenPosition.Begin(m_goIn_ButtonHome[itor], 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_ButtonAgain(int itor)
    {
        m_goIn_ButtonAgain[itor].SetActive(true);
        TweenPosition.Begin(m_goIn_ButtonAgain[itor], 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_ButtonNext()
    {
        m_goIn_ButtonNext.SetActive(true);
        TweenPosition.Begin(m_goIn_ButtonNext, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_Rank()
    {
        m_goIn_Rank.SetActive(true);
        TweenPosition.Begin(m_goIn_Rank, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_StarMarkBG()
    {
        m_goIn_StarMarkBG.SetActive(true);
        TweenPosition.Begin(m_goIn_StarMarkBG, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_Line()
    {
        m_goIn_Line.SetActive(true);
        TweenPosition.Begin(m_goIn_Line, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_Reward()
    {
        SetupReward();
        SetupParts();

        m_goIn_Reward.SetActive(true);
        TweenPosition.Begin(m_goIn_Reward, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    void GetIn_Parts()
    {
        m_goIn_Parts.SetActive(true);
        TweenPosition.Begin(m_goIn_Parts, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
    }

    bool GetIn_Facebook()
    {
        // Returns whether the panel was shown, which the sequence uses to decide on an extra
        // pause.
        if (AccountManager.Instance.IsFacebookId == false)
            return false;

        PlayerDataBase playerDataBase = PlayerDataBase.Instance;

        if (playerDataBase.m_fieldMissionDB == null)
            return false;

        // Requires a linked Facebook id, all missions complete and a stage whose IsUsedStage is
        // false.
        if (playerDataBase.m_fieldMissionDB.IsTotalMissionComplete && 
            playerDataBase.m_fieldStageDB.IsUsedStage == false)
        {
            m_goIn_Facebook.SetActive(true);
            TweenPosition.Begin(m_goIn_Facebook, 0.2f, Vector3.zero).method = UITweener.Method.EaseOut;
            return true;
        }

        return false;
    }

    public void GetIn_RewardCrystal3Star()
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
            return;

        // Nothing is shown when StarAchieved is exactly 3; otherwise the label reads "x N" with
        // the stage's m_rewardCrystal.
        if (fieldStageDB.StarAchieved == 3)
            return;

        short count = fieldStageDB.m_fieldStage.m_currStageMapData.m_rewardCrystal;
        m_labelRewardCrystal3Star.text = string.Format("x {0}", count);        
        m_goIn_RewardCrystal3Star.SetActive(true);
    }

    void SetupReward()
    {
        GameDataBase gameDataBase = GameDataBase.Instance;

        GameData_Result resultData = gameDataBase.m_resultGameData;
        if (resultData == null)
            return;

        PlayerDataBase playerDataBase = PlayerDataBase.Instance;
        if (playerDataBase == null)
            return;

        if (playerDataBase.m_fieldMissionDB == null)
            return;

        // rewardType 0 means not all missions are complete; 1 means all are complete and
        // IsUsedStage is false; 2 means all are complete and IsUsedStage is true.
        int rewardType = -1;
        if (playerDataBase.m_fieldMissionDB.IsTotalMissionComplete)
        {
            if (playerDataBase.m_fieldStageDB.IsUsedStage == false)
            {
                rewardType = 1;
            }
            else
            {
                rewardType = 2;
            }
        }
        else
        {
            rewardType = 0;
        }

        int currGoldCount = resultData.m_myRewardGoldCount * m_earningCoinBounsByResult[rewardType];

        int myEarningGoldCount = resultData.m_myEarningGoldCount;

		// The logged value is the raw earned gold, before the skill bonus and the multiplier.
		DB_PlayScene.Instance.PlayLog(30, myEarningGoldCount);

        // The skill value is a percentage added to earned gold and rounded up: 33 gold with a
        // value of 10 gives ceil(3.3) = 4, so 37.
        float bonusMulti = SkillManager.GetInstance().GetValue(10101);
        if (bonusMulti > 0)
            myEarningGoldCount += Mathf.CeilToInt(myEarningGoldCount * (bonusMulti * 0.01f));

        // Example: earned 37, reward 50 and multiplier 2 give 74 + 100 = 174 before the event
        // check.
        myEarningGoldCount *= m_earningCoinBounsByResult[rewardType];

        int totalGoldCount = myEarningGoldCount + currGoldCount;
        int changeGoldCount = 0;
        // The event may change the total. changeGoldCount is what is shown and stored, and
        // hasEvent toggles the event badge.
        bool hasEvent = EventManager.GetInstance().GetEventGoldUp(totalGoldCount, out changeGoldCount);

        if(m_goldEvent != null)
            m_goldEvent.SetActive(hasEvent);

        // n0 formatting adds group separators and no decimals, such as 12,345 under an English
        // culture.
        string strGold = string.Format("{0:n0}", changeGoldCount);
        resultData.m_myTotalGoldCount = changeGoldCount;

        m_labelGoldCount.text = strGold;
        // Reparents the gold widget to the slot for this rewardType and centers it there.
        m_gold.parent = m_posGoldArray[rewardType];
        m_gold.localPosition = Vector3.zero;

        m_goRewards[rewardType].SetActive(true);
        
        SetupExp(rewardType);
    }

    private void SetupParts()
    {
        PlayerDataBase_FieldItem fieldItemDB = PlayerDataBase.Instance.m_fieldItemDB;
        if (fieldItemDB == null)
            return;

        GameDataBase gameDataBase = GameDataBase.Instance;

        GameData_Result resultData = gameDataBase.m_resultGameData;
        if (resultData == null)
            return;
        

        int changeLowCount = 0;
        int changeHighCount = 0;
        int changeBestCount = 0;
        // Each of the three item counts (types 0, 1 and 2) goes through the parts event, and the
        // adjusted counts replace the shown and stored ones.
        bool hasEvent = EventManager.GetInstance().GetEventPartsUp(fieldItemDB.GetItemCount(0), out changeLowCount, fieldItemDB.GetItemCount(1), out changeHighCount, fieldItemDB.GetItemCount(2), out changeBestCount);

        if(m_PartsEvent != null)
            m_PartsEvent.SetActive(hasEvent);

        m_labelPartsCount[0].text = string.Format("x {0}", changeLowCount.ToString());
        m_labelPartsCount[1].text = string.Format("x {0}", changeHighCount.ToString());
        m_labelPartsCount[2].text = string.Format("x {0}", changeBestCount.ToString());

        resultData.m_myPartsLowCount = changeLowCount;
        resultData.m_myPartsHighCount = changeHighCount;
        resultData.m_myPartsBestCount = changeBestCount;
    }

    void SetupScore()
    {
        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldMissionDB == null)
            return;

        int currMissionCount = fieldMissionDB.RealMissionCount;
        if (currMissionCount == 0)
            return;

        bool totalComplete = fieldMissionDB.GetTotalMissionComplete();
        if(totalComplete)
        {
            m_goScore[1].SetActive(true);
        }
        else
        {
            m_goScore[0].SetActive(true);
            // Failed run: buttons only, with no rank refresh and no Result popups.
            ToDoAfter(false);
        }
    }

    void SetupExp(int rewardType)
    {
        GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
        int distance = resultData.m_myTotalDistance;
        // Base exp comes from the run distance, with a flag set when not all missions were
        // completed.
        int currExpCount = Shared.CGameDefine.GetGameExp(distance, rewardType == 0);


        // When m_ExpEvent is not assigned, no VIP or event multiplier is applied at all.
        if(m_ExpEvent != null)
        {
            Shared.CUserData user = NetManager.Instance.UserData;
            if(user != null)
            {
                float vipExp = 0.0f;
                // VIP counts only while its end time is later than the current UTC time.
                if(user.VipEndDate > System.DateTime.UtcNow)
                {
                    Asset_VipData vip = AssetTable.Instance.m_cashTable.GetAssetVipData(Asset_Common.TIdVip);
                    if(vip != null)
                    {
                        vipExp = vip.m_expCount;
                    }
                }
                float expEvent = EventManager.GetInstance().GetEventExpUp();
                // If both multipliers are zero or less, the badge is hidden and the base exp is
                // kept.
                if(vipExp <= 0.0f && expEvent <= 0.0f)
                {
                    m_ExpEvent.gameObject.SetActive(false);

                }
                else
                {
                    m_ExpEvent.gameObject.SetActive(true);
                    // The larger multiplier wins, and ties go to the event. The result is
                    // truncated: 250 × 1.5 = 375, and 101 × 1.5 = 151.5 becomes 151.
                    if(vipExp > expEvent)
                    {
                        m_ExpEvent.spriteName = Asset_Common.VipX2;
                        currExpCount = (int)(currExpCount * vipExp);

                    }
                    else
                    {
                        m_ExpEvent.spriteName = Asset_Common.EventX2;
                        currExpCount = (int)(currExpCount * expEvent);
                    }
                }
            }
        }


        string strExp = string.Format("{0:n0}", currExpCount);
        m_labelUserExp.text = strExp;
        // The final exp is stored in the result data next to the gold and parts values.
        resultData.m_myEarningExp = currExpCount;
        m_userExp.parent = m_posUserExpArray[rewardType];
        m_userExp.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Returns true only when stage data exists, zero stars were achieved and the missions are not
    /// all complete.
    /// </summary>
    private bool Is2Button()
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
            return false;

        if (fieldStageDB.StarAchieved != 0)
            return false;

        PlayerDataBase_FieldMission fieldMissionDB= PlayerDataBase.Instance.m_fieldMissionDB;
        bool totalComplete = fieldMissionDB.GetTotalMissionComplete();
        if (totalComplete)
            return false;
        
        return true;
    }
}
