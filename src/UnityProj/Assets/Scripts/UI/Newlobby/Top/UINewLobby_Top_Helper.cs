using UnityEngine;
using System.Collections;
using System;
using Shared;

/// <summary>
/// 로비에서 사용될 데이터 표시용 도우미
/// </summary>
[Serializable]
public class UINewLobby_Top_Helper : MonoBehaviour
{
    #region UIs
    public UISprite[] m_spriteHearts = null;                              //!< 하트 이미지
    public UILabel m_labelHeartAddCount = null;                           //!< 하트 갯수
    public UILabel m_labelHeartChargeTime = null;                         //!< 하트 충전 완료 시간
    private int m_heartVisualCount = 0;                                   //!< 표시된 하트 갯수
    private int m_heartExtraCount = 0;                                    //!< 출석 보상 추가 하트

    public UILabel m_labelGoldCount = null;                               //!< Gold 갯수/Labmda 갯수
    public UILabel m_labelCashCount = null;                               //!< Cash 갯수

    public UILobby_Top_TopBarLevel_Helper m_topBarLevelHelper = null;     //!< 탑 영역에 Level, TeamName, EXP Bar 등이 있음.

    public UILabel m_labelLobbyNotice = null;				              //!< 로비 상단에 표시될 공지사항 라벨
    public UIPanel m_panelLobbyNotice;                                    //!< 로비 상단에 표시될 공지사항 패널

    public GameObject m_goMovingNotice = null;                              //< 공지사항 표시되는 오브젝트
    public GameObject m_goNormalNotice = null;                              //< 기본 실행 오브젝트

    #endregion

    private float m_LobbyNoticeWidth = 0f;				                //!< 공지사항 길이
    private float m_LobbyNoticeSpeed = 80f;				                //!< 넘어가는 속도
    private Transform m_LobbyNotice;                                    //!< 공지사항 Widget 참조
    private Vector3 m_posLobbyNotice;                                   //!< 공지사항 초기위치
    private float m_LobbyNoticeLength = 0;	                            //!< 공지사항 끗 지점

    private void OnDestroy()
    {
        StopAllCoroutines();
        m_labelLobbyNotice.text = string.Empty;
    }

    /// <summary>
    /// 초기 실행시 한번 호출됨
    /// </summary>
    private void Start()
    {
        m_labelLobbyNotice.text = string.Empty;
        m_LobbyNotice = m_labelLobbyNotice.transform;
        m_LobbyNoticeWidth = m_panelLobbyNotice.clipRange.z;
        m_posLobbyNotice = m_LobbyNotice.localPosition;
        m_posLobbyNotice.x += m_LobbyNoticeWidth;
    }

    /// <summary>
    /// 프레임 마다 실행
    /// </summary>
    private void Update()
    {
        UpdateLobbyNotice();
    }

    /// <summary>
    /// 로비 진입시 호출 되는 함수(데이터 업데이트)
    /// </summary>
    public void Init()
    {
        SetupTop();
    }

    /// <summary>
    /// 초기화시 호출 되는 함수(데이터 초기화)
    /// </summary>
    public void SetupTop()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }


        SetupGold(userData.Money);
        SetupCash(userData.Cash);

        SetupHearts(userData.Heart);

        if (m_topBarLevelHelper != null)
        {
            m_topBarLevelHelper.SetupTeamName();
            m_topBarLevelHelper.SetupCharacter();
            m_topBarLevelHelper.SetupUserLevel();
            m_topBarLevelHelper.SetupUserExp();
            m_topBarLevelHelper.SetupGrade();
        }
    }

    /// <summary>
    /// 재화 표시(gold, lambda이) 갯수 설정
    /// </summary>
    public void SetupGold(int gold)
    {
        m_labelGoldCount.text = string.Format("{0:n0}", gold);
    }

    /// <summary>
    /// 재화 표시(캐쉬) 갯수 설정
    /// </summary>
    public void SetupCash(int cash)
    {
        m_labelCashCount.text = string.Format("{0:n0}", cash);
    }

    /// <summary>
    /// 하트 표시 카운트 설정
    /// </summary>
    public void SetupHearts(int heart)
    {
        if (!GameConfig.Instance.m_onNetwork)
        {
            return;
        }

        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }


        int maxHeart = PlayerDataBase.Instance.GetMaxHeart();

        //하트가 가득차 있다. (하트 카운터 업데이트 하지 않는다.)
        if (heart >= maxHeart)
        {
            m_labelHeartAddCount.text = string.Format("{0}", maxHeart);
            int chargeHeart = heart - maxHeart;
            m_labelHeartChargeTime.text = chargeHeart > 0 ? string.Format("MAX + {0}", chargeHeart) : "MAX";
            StopUpdateHeartRefillTime();
        }
        //하트가 차지 않음 (하트 카운터 업데이트)
        else
        {
            m_labelHeartAddCount.text = string.Format("{0}", heart);

            //풀필 타임 업데이트 시작
            StopUpdateHeartRefillTime();
            StartUpdateHeartRefillTime();
        }
    }

    /// <summary>
    /// 하트 리필 타이머 표시 시작
    /// </summary>
    public void StartUpdateHeartRefillTime()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }

        if (userData.Heart >= PlayerDataBase.Instance.GetMaxHeart())
        {
            return;
        }

        if (userData.HeartRefillTime <= DateTime.UtcNow)
        {
            return;
        }

        StopUpdateHeartRefillTime();
        StartCoroutine("UpdateHeartRefillTime");
    }

    /// <summary>
    /// 하트 리필 타이머 표시 중지
    /// </summary>
    public void StopUpdateHeartRefillTime()
    {
        StopCoroutine("UpdateHeartRefillTime");
    }

    /// <summary>
    /// 하트 리필 시간 업데이트 표시(코루틴)
    /// </summary>
    IEnumerator UpdateHeartRefillTime()
    {
        if (m_labelHeartChargeTime == null)
        {
            yield break;
        }

        while (true)
        {
            CUserData userData = NetManager.Instance.UserData;
            if (userData == null)
            {
                break;
            }

            int maxHeart = PlayerDataBase.Instance.GetMaxHeart();

            if (userData.Heart >= maxHeart)
            {
                m_labelHeartChargeTime.text = string.Format("MAX");
                break;
            }

            DateTime UtcNow = DateTime.UtcNow;
            if (userData.HeartRefillTime > UtcNow)
            {
                TimeSpan elapsed = (userData.HeartRefillTime - DateTime.UtcNow);
                m_labelHeartChargeTime.text = string.Format("{0:00}:{1:00}", elapsed.Minutes, elapsed.Seconds);
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                if (userData.Heart >= maxHeart)
                {
                    m_labelHeartChargeTime.text = string.Format("MAX");
                }
                break;
            }
        }

        yield break;
    }

    /// <summary>
    /// 로비 공지사항 표시(업데이트)
    /// </summary>
    private void UpdateLobbyNotice()
    {
        if(string.IsNullOrEmpty(m_labelLobbyNotice.text))
        {
            string strNotice = UINoticeManager.Instance.PopLobbyNotice();
            if (strNotice == null)
            {
                m_goMovingNotice.SetActive(false);
                m_goNormalNotice.SetActive(true);
                return;
            }

            m_goMovingNotice.SetActive(true);
            m_goNormalNotice.SetActive(false);
            m_labelLobbyNotice.text = strNotice;
			
            //초기화
            m_LobbyNotice.localPosition = m_posLobbyNotice;
            m_LobbyNoticeLength = m_LobbyNoticeWidth + (m_LobbyNotice.localScale.x * m_labelLobbyNotice.relativeSize.x);
        }

        m_LobbyNotice.localPosition += Vector3.left * m_LobbyNoticeSpeed * Time.deltaTime;

        if (m_posLobbyNotice.x - m_LobbyNotice.localPosition.x > m_LobbyNoticeLength)
        {
            m_labelLobbyNotice.text = String.Empty;
        }
    }
}
