/*
 * Holds the stage info panel and its helper as a serializable field group rather than a component,
 * and shows or hides them with alpha tweens lasting m_tweenDuration. Opening fades the panel and
 * its rank child in and resets the helper's rank button, closing fades both out, and Init only
 * fades the rank child out. ActivePanel toggles the panel's GameObject directly, with no tween.
 */
using UnityEngine;

[System.Serializable]
public class UINewLobby_StageInfo
{
    public UIPanel m_panelStageInfo;

    public UINewLobby_StageInfo_Helper m_stageInfoHelper;
    //======================================================
    //==================Tween Utility=======================

    public float m_tweenDuration = 0.1f;

    private void DoTweens(GameObject go, float duration, float alpha, Vector3 scale)
    {
        // Starts an alpha tween and a scale tween on the same object with the same duration, so
        // both finish together.
        TweenAlpha.Begin(go, duration, alpha);
        TweenScale.Begin(go, duration, scale);
    }

    //==================Tweener Utility=======================
    //========================================================

    public void Init()
    {
        CloseDragPanel_Rank();
    }

    //--------------------------------------------------------
    //------------------------PanelOpenClose------------------

    public void OpenPanel_StageInfo()
    {
        TweenAlpha.Begin(m_panelStageInfo.gameObject, m_tweenDuration, 1f);
        m_stageInfoHelper.ResetRankButton();
        OpenDragPanel_Rank();
    }

    public void ClosePanel_StageInfo()
    {
        // Fading to zero leaves the panel's GameObject active; ActivePanel is what actually
        // deactivates it.
        TweenAlpha.Begin(m_panelStageInfo.gameObject, m_tweenDuration, 0f);
        CloseDragPanel_Rank();
    }

    //--------------------------------------------------------
    //------------------------OpenCloseChild------------------

    public void OpenDragPanel_Rank()
    {
        TweenAlpha.Begin(m_stageInfoHelper.m_panelRank.gameObject, m_tweenDuration, 1f);
    }

    public void CloseDragPanel_Rank()
    {
        TweenAlpha.Begin(m_stageInfoHelper.m_panelRank.gameObject, m_tweenDuration, 0f);
    }

    //---------------------------------------------------------
    //----------------------- For Stage Fail
    //-------------------------------------------------------------

    public void ActivePanel(bool bIsActive)
    {
        m_panelStageInfo.gameObject.SetActive(bIsActive);
    }

}//end of class UINewLobby_StageInfo 
