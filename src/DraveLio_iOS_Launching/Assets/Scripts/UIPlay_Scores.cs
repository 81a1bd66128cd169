/*
 * Writes score, distance, gold and combo values into labels held by a helper object. Numbers are
 * formatted with group separators through {0:n0}, so 12345 becomes 12,345 in an English culture.
 * Init only logs when the helper is missing; the setters assume it is assigned.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIPlay_Scores
{
    public UIPlay_Scores_Helper m_scoresHelper;

    public void Init()
    {
        if (null == m_scoresHelper)
            Debug.LogError("[Error] 프리팹을 찾을 수 없음 ( UIPlay_Scores / m_scoresHelper )");
    }

    // 점수
    public void SetScoreValue(int val)
    {
        m_scoresHelper.m_labelScoreValue.text = string.Format("{0:n0}", val);
    }

    // 거리
    public void SetDistanceValue(int val)
    {
        m_scoresHelper.m_labelDistanceValue.text = string.Format("{0:n0}", val);
    }

    public void SetGoldCount(int val)
    {
        m_scoresHelper.m_labelGoldCount.text = string.Format("{0:n0}", val);
    }

    // 콤보 카운트
    public void SetComboCount(int val1, int val2)
    {
        // The current count goes straight into the label, while the running total is queued on the
        // combo control instead of being written here.
        m_scoresHelper.m_labelComboCannonCount.text = string.Format("{0:n0}", val1);

        // 누적치 = val2
        m_scoresHelper.m_comboAddCountControl.TotalComboCountQueue.Enqueue(val2);
    }

    // 콤보 누적치
    public void SetComboAddCount(int val)
    {
        // A value of zero returns early, so the add-count control is not called for it.
        if (0 == val)
            return;

        m_scoresHelper.m_comboAddCountControl.SetComboAddCount(val);
    }
}
