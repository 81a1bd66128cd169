using UnityEngine;

/// <summary> 미션 노티창에서 미션 종류마다 달라지는 부분을 세팅하는 헬퍼 </summary>
public class UIPlay_Mission_Notify_Helper : MonoBehaviour
{
    public UILabel          m_labelMissionSimpleDesc;
    public UISprite         m_spriteMissionTypeMark;

    Vector3                 m_punchAmount;
    GameObject              m_gameObject;

    // 표면 표시
    public GameObject       m_goCompleteMark;

    public GameObject       m_goBonusGold;
    public UILabel          m_labelBonusGold;

    public UIPlay_Mission_Notify_Common missionLabelColor;
    float m_punchTime = .5f;

    [HideInInspector]
    public bool m_forcePreventTweenPos = false;

    TweenPosition m_tweenPosition;

    public GameObject cachedGameObject
    {
        get
        {
            GameObject retGameObject;
            if (m_gameObject == null)
            {
                retGameObject = m_gameObject = this.gameObject;
            }
            else
            {
                retGameObject = m_gameObject;
            }

            return retGameObject;
        }
    }

    void OnDestroy()
    {
        m_labelMissionSimpleDesc = null;
        m_spriteMissionTypeMark = null;
        m_goCompleteMark = null;
        m_goBonusGold = null;
        missionLabelColor = null;

        m_tweenPosition = null;
    }

    void Awake()
    {
        m_tweenPosition = cachedGameObject.GetComponent<TweenPosition>();

        m_goCompleteMark.SetActive(false);

        // 기본 미션 성공 Bonus
        m_goBonusGold.SetActive(false);
        m_labelBonusGold.text = string.Format("x {0}", 200);

        m_punchAmount = new Vector3(0.16f, 0.16f, 1f);
    }

    /// <summary>
    /// @Method: SetMissionNotify
    /// @Description: 미션 노티 세팅
    /// </summary>
    public void SetMissionNotify(string markName, string missionDesc)
    {
       
        m_spriteMissionTypeMark.spriteName = markName;
        m_spriteMissionTypeMark.MakePixelPerfect();

        m_labelMissionSimpleDesc.text = missionDesc;
    }

    /// <summary> 미션 현재건수 </summary>
    public void SetMissionCurrentCount(string missionDesc)
    {
        m_labelMissionSimpleDesc.text = missionDesc;
    }

    /// <summary>
    /// @Method: EnableTweenPosition
    /// @Description: 트윈 포지션 기능을 활성화 합니다.
    /// </summary>
    public void EnableTweenPosition()
    {
        if (m_forcePreventTweenPos == true)
        {
            return;
        }

        m_tweenPosition.enabled = true;
    }

    /// <summary> 트윈포지션에서 Closed 됬을 때 호출 됩니다. </summary>
    public void CallWhenFinishedTweenPosition()
    {
        DoTweenPunchScale();
    }

    /// <summary>
    /// @Method: DoTweenPunchScale
    /// @Description: 사이즈 트윈.
    /// </summary>
    public void DoTweenPunchScale()
    {
        if (cachedGameObject == null)
        {
            return;
        }

        if (LeanTween.isTweening(cachedGameObject) == true) return;

        LeanTween.scale(cachedGameObject, m_punchAmount, m_punchTime).setEase(LeanTweenType.punch);
    }


    /// <summary> 미션 표식 활성화 </summary>
    public void ActiveMissionCompleteMark()
    {
        if (m_goCompleteMark.activeSelf == true)
        {
            return;
        }

        m_goCompleteMark.SetActive(true);


        // 색상 및 글자색 전환
        m_labelMissionSimpleDesc.color = missionLabelColor.completeLabelColor;
        m_labelMissionSimpleDesc.effectColor = missionLabelColor.completeLabelEffectColor;

        // 보상 행동이 표시가 활성화 됬을 때 계산이 되고 표시가 됩니다.
        Invoke("ActiveBonusGold", 0.12f);
    }


    /// <summary> 보너스 목표 할 걸 표시 </summary>
    public void ActiveBonusGold()
    {
        if (m_goBonusGold.activeSelf == true) return;

        m_goBonusGold.SetActive(true);
        AddBonusGoldByMissionSuccess();
    }

    private void AddBonusGoldByMissionSuccess()
    {
        int addAmountGold = GameDataBase.Instance.RewardData.m_rewardGold_MissionClear;
        ScoreManager scoreMgr = ScoreManager.Instance;
        scoreMgr.CountingGold(addAmountGold, false);

        ///--- 게임 통계 ---///
        DB_PlayScene.Instance.PlayLog((int)DB_PlayLog.Type.eLog_GetRewardCoin_MissionClear, addAmountGold);
        ///------///
    }
}
