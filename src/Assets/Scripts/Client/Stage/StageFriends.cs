/*
 * Builds the row of friend markers shown on one stage of the lobby map. The object is attached
 * under that stage's node, friends are added without duplicates and kept sorted by score, and
 * UpdateSlot creates and lays out StageFriend slots up to a limit. ActiveSlot starts their tweens,
 * and ClearSlot destroys the slots together with this object. Add calls should precede UpdateSlot.
 */
using UnityEngine;
using System.Collections.Generic;
//===================================
// class StageFriends
//===================================
public class StageFriends : MonoBehaviour 
{
    private List<FriendInfo> m_FriendList = new List<FriendInfo>();
    private List<StageFriend> m_SlotList = new List<StageFriend>();

    private int m_nStage;


    public GameObject   m_Prefab;
    public Vector3      m_Position;
    public int          m_LimitSlotCount;

    void OnDestroy()
    {
        m_Prefab = null;
        if (m_FriendList != null)
        {
            m_FriendList.Clear();
            m_FriendList = null;
        }

        if (m_SlotList != null)
        {
            m_SlotList.Clear();
            m_SlotList = null;
        }
    }

    /// <summary>
    /// Comparison for Sort that puts higher scores first, by comparing the second friend against
    /// the first.
    /// </summary>
    public int Score(FriendInfo _Friend1, FriendInfo _Friend2)
    {
        return _Friend2.Score.CompareTo(_Friend1.Score);
    }



    /// <summary>
    /// 스테이지 할당.
    /// </summary>
    /// <param name="nStage"></param>
    public void SetStage(int nStage)
    {
        m_nStage = nStage;

        UINewLobby_StageInfo_StepControl UiNode = UILobbyManager.Instance.m_uiStageMapManager.Get(( short )m_nStage);
        if (UiNode)
        {
            Transform Trans = transform;
            Trans.parent = UiNode.gameObject.transform;
            Trans.localPosition = m_Position;
            Trans.localScale = Vector3.one;
        }
    }
    /// <summary>
    /// 스테이지 반환.
    /// </summary>
    /// <returns></returns>
    public int GetStage()
    {
        return m_nStage;
    }

    /// <summary>
    /// 친구목록에 추가.
    /// </summary>
    /// <param name="_FriendInfo"></param>
    public void Add(FriendInfo _FriendInfo)
    {
        // A friend whose UserKey is already listed is ignored, so the first entry added for a key
        // is kept.
        if (m_FriendList.Exists(e => e.UserKey == _FriendInfo.UserKey))
        {
            return;
        }

        m_FriendList.Add(_FriendInfo);
        m_FriendList.Sort(Score);
    }

    /// <summary>
    /// 슬롯 할당.
    /// </summary>
    public void UpdateSlot()
    {
        int nRecordCount    = m_FriendList.Count;
        int nSlotCount      = m_SlotList.Count;
        // Equals min(limit, friends) minus existing slots. With limit 3: 5 friends and no slots
        // give 3 - 0 - 0 = 3; 2 friends give 3 - 0 - 1 = 2; a negative result creates nothing.
        int nMakeSlotCount  = m_LimitSlotCount - nSlotCount - ((m_LimitSlotCount - nRecordCount) > 0 
                                                               ? (m_LimitSlotCount - nRecordCount)
                                                                : 0);

        //슬롯 생성.
        for (int i = 0; i < nMakeSlotCount; ++i)
        {
            GameObject go = Instantiate(m_Prefab) as GameObject;
            StageFriend sf = go.GetComponent<StageFriend>();
            if (sf == null)
            {
                continue;
            }

            m_SlotList.Add(sf);
        }

        //슬롯 위치 할당.
        Transform Parent = transform;
        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            Transform Trans = m_SlotList[ i ].transform;
            // Local scale is saved because changing the parent keeps world scale, which would
            // otherwise alter the slot's local scale under this object.
            Vector3 Scale = Trans.localScale;

            Trans.parent        = Parent;
            // Slots are spaced by their own m_Interval times their index, and the sorted order
            // means index 0 holds the highest score.
            Trans.localPosition = m_SlotList[ i ].m_Interval * i;
            Trans.localScale    = Scale;
            m_SlotList[ i ].SetInfo(m_FriendList[i], i);
        }
    }
    public void ActiveSlot()
    {
        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            m_SlotList[i].ActiveTween();
        }
    }

    public int GetSlotCount()
    {
        return m_SlotList.Count;
    }



    /// <summary>
    /// 슬롯 삭제.
    /// </summary>
    public void ClearSlot()
    {
        for (int i = 0; i < m_SlotList.Count; ++i)
        {
            DestroyImmediate(m_SlotList[i].gameObject);
            m_SlotList[i] = null;
        }

        DestroyImmediate(this.gameObject);
    }
}
