using UnityEngine;
using System.Collections;

public class UIPlay_Mission_Notify_Controller : MonoBehaviour 
{
    public Transform[] setPosList;

    public Transform missionNotify;

    public GameObject[]                   goMissionArray;
    public UIPlay_Mission_Notify_Helper[] missionNotifyArray;

    private int missionCount = 0; //!< 미션 카운트.

    //! 게임 처음 로딩시 미션을 노티한다는 딜레이 주는 시간(단위 초).
    public float showFirstDelayTime = 0.3f;
    //! 첫 노티시, 미션들 표시 되는 간격(단위 초).
    public float showFirstIntervalTime = 0.2f;


    private void Awake()
    {
        for (int i = 0, max = goMissionArray.Length; i < max; i++)
        {
            goMissionArray[i].SetActive(false);
        }

        /// 미션 노티 세팅.
        SetMissionNotify();
    }

    /// <summary> 게임 첫 시작시 미션 오픈 </summary>
    public void ShowFirst_MissionNotify()
    {
        if (GameState.IsGameMode_WeekRanking() == true)
        {
            return;
        }

        StartCoroutine(yFirstShowMissionNotify());
    }
    /// <summary> 처음 보여줬을 때 미션이 순차적으로 떨어지는 기능 </summary>
    IEnumerator yFirstShowMissionNotify()
    {
        yield return new WaitForSeconds(showFirstDelayTime);

        int length = missionNotifyArray.Length;
        int count = 0;

        while(count < length)
        {
            if (count < missionCount)
            {
                goMissionArray[count].SetActive(true);
                missionNotifyArray[count].EnableTweenPosition();

                // 미션 사이의 딜레이
                yield return new WaitForSeconds(showFirstIntervalTime);
            }
            ++count;
        }

        yield break;
    }

    /// <summary> 미션 노티 세팅 </summary>
    void SetMissionNotify()
    {
        /// DB 설정
        PlayerDataBase_FieldMission fieldDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldDB == null)
        {
            return;
        }

        // 인게임에서 설정한 미션 개수를 서버 DB에서 받아옵니다. 
        missionCount = fieldDB.RealMissionCount;
        if (0 == missionCount)
        {
            return;
        }

        // 미션에 맞는 배경시트를 세팅
        missionNotify.parent        = setPosList[missionCount-1];
        missionNotify.localPosition = Vector3.zero;
        missionNotify.localRotation = Quaternion.identity;
        missionNotify.localScale    = Vector3.one;

        for (int i = 0; i < missionCount; i++)
        {
            missionNotifyArray[i].SetMissionNotify(fieldDB.GetMissionMarkName(i), fieldDB.GetMissionCheckCountText(i, false, true));
            Asset_Common.MissionType type = fieldDB.GetMissionType(i);
            if (type == Asset_Common.MissionType.eSurvival)
            {
                missionNotifyArray[i].m_forcePreventTweenPos = true;
            }
        }
    }

    /// <summary> 현재 건수로 세팅. </summary>
    void SetMissionCurrentCount()
    {
        /// DB 설정
        PlayerDataBase_FieldMission fieldDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldDB == null)
        {
            return;
        }

        // 인게임에서 설정한 미션 개수를 서버 DB에서 받아옵니다. 
        missionCount = fieldDB.RealMissionCount;
        if (0 == missionCount)
        {
            return;
        }

        for (int i = 0; i < missionCount; i++)
        {
            missionNotifyArray[i].SetMissionCurrentCount(fieldDB.GetMissionCheckCountText(i, false, true));
        }
    }


    /// <summary> 미션 현재건수 세팅. </summary>
    public void SetMissionCurrentCount(PlayerDataBase_FieldMission fieldMissionDB)
    {
        // 인게임에서 설정한 미션 개수를 서버 DB에서 받아옵니다. 
        missionCount = fieldMissionDB.RealMissionCount;
        if (0 == missionCount)
        {
            return;
        }

        for (int i = 0; i < missionCount; i++)
        {
            missionNotifyArray[i].SetMissionCurrentCount(fieldMissionDB.GetMissionCheckCountText(i, false, true));
        }
    }


    /// <summary> 미션 현재건수 세팅. </summary>
    public void SetMissionCurrentCount(PlayerDataBase_FieldMission fieldMissionDB, int itor, bool missionComplete)
    {
        // 인게임에서 설정한 미션 개수를 서버 DB에서 받아옵니다. 
        missionCount = fieldMissionDB.RealMissionCount;
        if (0 == missionCount)
        {
            return;
        }

        if (missionCount <= itor)
        {
            return;
        }

        missionNotifyArray[itor].SetMissionCurrentCount(fieldMissionDB.GetMissionCheckCountText(itor, missionComplete, true));

        if (missionComplete)
        {
            missionNotifyArray[itor].ActiveMissionCompleteMark();
        }
        else
        {
            missionNotifyArray[itor].DoTweenPunchScale();
        }
    }
}
