/*
 * Shows a level with grade stars, a master marker and an up button. SetData stores the maximum
 * level and the detail flag, then calls SetLevel; later calls to SetLevel reuse those stored
 * values. A level above the maximum counts as master: the grade objects are hidden and the master
 * marker is shown.
 */
using UnityEngine;

/// <summary>
/// 레벨만 있고. 레벨 이펙트랑. 마스터 꺼줌
/// </summary>
public class UILevelHelper : MonoBehaviour
{
    public GameObject m_ObjGrade = null;
    public GameObject m_ObjGradeBg = null;
    public GameObject[] m_arrObjGrade;  /// 별표시 오브젝트들 들어가니 확인
    
    public UILabel m_textLevel;
    public GameObject m_ObjMaster;              /// 마스터 관련 보임
    public GameObject m_BtnUp = null;

    /// <summary>
    /// Stays 0 until SetData runs, so before then any level above 0 counts as master.
    /// </summary>
    int m_iMaxLevel = 0;
    bool m_bDetail = false;

    public void SetData(int iLevel, int iMaxLevel, bool bDetail)
    {
        m_iMaxLevel = iMaxLevel;
        m_bDetail = bDetail;

        SetLevel(iLevel);
    }

    public void SetLevel(int iLevel)
    {
        bool isMaxLevel = iLevel > m_iMaxLevel ? true : false;

        if (m_textLevel != null)
        {
            m_textLevel.text = iLevel.ToString();
        }

        if (m_ObjGrade != null)
            m_ObjGrade.SetActive(!isMaxLevel);

        if (m_ObjGradeBg != null)
            m_ObjGradeBg.SetActive(!isMaxLevel);

        if (m_ObjMaster != null)
            m_ObjMaster.SetActive(isMaxLevel);

        // Outside detail mode the up button is hidden at master level; in detail mode it stays
        // visible and only its label is blanked.
        if( m_bDetail == false )
        {
            if (m_BtnUp != null)
            {
                m_BtnUp.SetActive(!isMaxLevel);
                if( m_BtnUp.activeSelf )
                {
                    UILabel tLabel = m_BtnUp.GetComponentInChildren<UILabel>();

                    if (tLabel != null)
                        tLabel.text = "+";
                }
            }
        }
        else
        {
            if (m_BtnUp != null)
            {
                m_BtnUp.SetActive(true);

                UILabel tLabel = m_BtnUp.GetComponentInChildren<UILabel>();

                if (tLabel != null)
                    tLabel.text = isMaxLevel == false ? "+" : string.Empty;
            }
        }

        // At master level the stars are left as they were; only levels at or below the maximum
        // update them.
        if (isMaxLevel == false)
        {
            for (int i = 0; i < m_arrObjGrade.Length; i++)
            {
                if (iLevel - 1 < i)
                {
                    m_arrObjGrade[i].SetActive(false);
                }
                else
                {
                    m_arrObjGrade[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Points the up button's UIButtonMessage at a new target and function; the defaults set the
    /// target to null and the function name to empty.
    /// </summary>
    public void SetBtnUp(GameObject ObjSend = null, string SendFunction="")
    {
        if (m_BtnUp == null)
        {
            return;
        }

        UIButtonMessage tScript = null;

        tScript = m_BtnUp.GetComponent<UIButtonMessage>();

        if (tScript != null)
        {
            tScript.target = ObjSend;
            tScript.functionName = SendFunction;
        }
    }
}
