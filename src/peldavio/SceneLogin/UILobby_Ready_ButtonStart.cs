/*
 * Controls the start button on the stage-ready screen. SetCount writes the heart-cost and
 * free-play labels for the current game mode. PlayAni disables the button, animates either the
 * heart cost or the free-play counter, and then either runs the stage's start dialog or calls
 * StartPlayMode. CheckHeartCount only forwards the start request to UILobbyManager.
 */
using System.Collections;
using UnityEngine;
using Shared;

public class UILobby_Ready_ButtonStart : MonoBehaviour
{
    public GameObject m_Heart = null;
    public UILabel m_labelHeartCount = null;
    public UILabel m_labelFreeCount = null;

    public void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// In week-ranking mode the free-count label is written only while RankFreeCount is above zero;
    /// otherwise it keeps its previous text.
    /// </summary>
    public void SetCount()
    {
        if(GameState.IsGameMode_Story())        
        {
            if (null != m_labelHeartCount)
                m_labelHeartCount.text = "-1";
        }
        else if(GameState.IsGameMode_WeekRanking())       
        {
            CUserData userData = NetManager.Instance.UserData;
            if (null != userData && userData.RankFreeCount > 0 && null != m_labelFreeCount)
                m_labelFreeCount.text = string.Format("{0}/{1}", userData.RankFreeCount.ToString(), CGameDefine.MaxRankFreeCount.ToString());
            if (null != m_labelHeartCount)
                m_labelHeartCount.text = "-2";
        }

    }    

    public void CheckHeartCount()
    {
        UILobbyManager.Instance.RequestStartGame();
    }

    public void PlayAni()
    {
        // The collider is disabled to stop repeated presses; this class never turns it back on.
        collider.enabled = false;
        if(GameState.IsGameMode_Story())        
        {
            StartCoroutine(yPlayHeartAni());
        }
        else if(GameState.IsGameMode_WeekRanking())        
        {
            CUserData userData = NetManager.Instance.UserData;
            if (null != userData && userData.RankFreeCount > 0)
            {
                // If the last locked packet was C2P_RequestStartGame, RankFreeCount is shown
                // unchanged; otherwise one less is shown, so 3 free plays display as "2/max".
                if (TouchLockManager.GetInstance().SamePrevLockPacketName("C2P_RequestStartGame"))
                {
                    StartCoroutine(yPlayFreeAni(userData.RankFreeCount));
                }                    
                else
                {
                    StartCoroutine(yPlayFreeAni(userData.RankFreeCount - 1)); 
                }
            }
            else
            {
                StartCoroutine(yPlayHeartAni());
            }
        }
    }

    /// <summary>
    /// The heart icon and its count both rise 50 units and fade to zero over 0.8 s with ease-out;
    /// if either reference is missing, there is no animation and no wait.
    /// </summary>
    IEnumerator yPlayHeartAni()
    {
        UILobbyManager.Instance.OpenControlBox_UI(1f);
        if(null != m_Heart && null != m_labelHeartCount)
        {
            Vector3 vTo = m_Heart.transform.localPosition + (Vector3.up * 50f);
            TweenPosition ani_pos = TweenPosition.Begin(m_Heart, 0.8f, vTo);
            ani_pos.method = UITweener.Method.EaseOut;
            TweenAlpha ani_alpha = TweenAlpha.Begin(m_Heart, 0.8f, 0f);
            ani_alpha.method = UITweener.Method.EaseOut;

            vTo = m_labelHeartCount.transform.localPosition + (Vector3.up * 50f);
            ani_pos = TweenPosition.Begin(m_labelHeartCount.gameObject, 0.8f, vTo);
            ani_pos.method = UITweener.Method.EaseOut;
            ani_alpha = TweenAlpha.Begin(m_labelHeartCount.gameObject, 0.8f, 0f);
            ani_alpha.method = UITweener.Method.EaseOut;

            yield return new WaitForSeconds(0.8f);
        }

        
        // A start dialog for the stage replaces the direct StartPlayMode call, and this coroutine
        // waits for that dialog coroutine to finish.
        if( !string.IsNullOrEmpty(UIDialogSceneControl.Instance.IsExistDialogForStage(DialogEnum.DataType.eStart)) )
        {
            yield return StartCoroutine(UIDialogSceneControl.Instance.CheckDialogForStage( DialogEnum.DataType.eStart ) );
        }
        else
        {
            UILobbyManager.Instance.StartPlayMode();
        }
    }

    IEnumerator yPlayFreeAni(int count)
    {
        // Without the free-count label this ends before the dialog or play-mode step.
        if(null == m_labelFreeCount)
            yield break;

        yield return new WaitForSeconds(0.1f);

        

        m_labelFreeCount.text = string.Format("{0}/{1}", count.ToString(), CGameDefine.MaxRankFreeCount.ToString());

        // At zero free plays the start button is rechecked after 0.4 s, making the total delay 0.9
        // s instead of 0.5 s.
        if (count == 0)
        {
            yield return new WaitForSeconds(0.4f);            
            UILobbyManager.Instance.m_StageReadyHelper.m_Selector.CheckActiveStartButton();
        }

        yield return new WaitForSeconds(0.4f);
        

        if( !string.IsNullOrEmpty(UIDialogSceneControl.Instance.IsExistDialogForStage(DialogEnum.DataType.eStart)) )
        {
            yield return StartCoroutine(UIDialogSceneControl.Instance.CheckDialogForStage( DialogEnum.DataType.eStart ) );
        }
        else
        {
            UILobbyManager.Instance.StartPlayMode();
        }
    }
}
