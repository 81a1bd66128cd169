/*
 * Drives a row of life icons by setting alpha, where each foreground sprite is paired with the
 * background sprite at the same index. Init records the first background's alpha, hides every
 * icon, and hides the whole life object when the stage key is 1. SetLifeList then shows the
 * starting lives, and RemoveLife switches foregrounds on or off after that. Backgrounds are only
 * changed by InitLifeList and ResetLifeList.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIPlay_Life
{
    public GameObject m_goLife;

    // 라이프 표시(Sprite 아이콘)
    public UISprite[] m_uiLifeFGList;
    public UISprite[] m_uiLifeBGList;
    private float m_bgAlpha;

    public void Destroy()
    {
        for (int i = 0, n = m_uiLifeFGList.Length; i < n; i++)
        {
            m_uiLifeFGList[i] = null;
            m_uiLifeBGList[i] = null;
        }

        m_goLife = null;
    }

    public void Init()
    {
        // The alpha must be read before InitLifeList zeroes it; reversing the order would store 0
        // as the shown background alpha.
        m_bgAlpha = m_uiLifeBGList[0].alpha;

        InitLifeList();

        PlayerDataBase_FieldStage fieldStage = PlayerDataBase.Instance.m_fieldStageDB;
        if (null != fieldStage)
        {
            if (1 == fieldStage.GetCurrentStageDBKey())
            {
                m_goLife.SetActive(false);
            }
        }
    }

    public void InitLifeList()
    {
        for (int i = 0, n = m_uiLifeFGList.Length; i < n; i++)
        {
            m_uiLifeFGList[i].alpha = 0f;
            m_uiLifeBGList[i].alpha = 0f;
        }
    }

    public void SetLifeList(int startLifeCount)
    {
        if (null == m_uiLifeFGList || 0 == m_uiLifeFGList.Length)
            return;

        InitLifeList();

        ResetLifeList(startLifeCount);
    }

    public void ResetLifeList(int lifeCount)
    {
        // lifeCount must not exceed the length of either array. Shown backgrounds get the alpha
        // stored by Init rather than 1.
        for (int i = 0; i < lifeCount; i++)
        {
            m_uiLifeFGList[i].alpha = 1f;
            m_uiLifeBGList[i].alpha = m_bgAlpha;
        }
    }

    public void RemoveLife(int lifeCount)
    {
        int totalLifeValue = m_uiLifeFGList.Length;
        if (0 != totalLifeValue)
        {
            for (int i = totalLifeValue - 1; i >= 0; --i)
            {
                // Indices at or above lifeCount are emptied. For example, with 5 icons and
                // lifeCount 3, indices 3 and 4 go to alpha 0 and indices 0 to 2 go to 1.
                if (lifeCount <= i )
                {
                    // 라이프 리스트 / 비우기
                    m_uiLifeFGList[i].alpha = 0f;
                }
                else
                {
                    // 라이프 리스트 / 복구
                    m_uiLifeFGList[i].alpha = 1f;
                }
            }
        }
    }
}
