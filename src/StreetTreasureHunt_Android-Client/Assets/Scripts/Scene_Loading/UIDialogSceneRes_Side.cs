/*
 * Drives one side of a dialog scene: a character portrait, a name label and a line of text that is
 * typed out over time. SetSpriteName sets up the portrait, StartLineTyping reveals the line, and
 * during typing the face sprites flicker at random. When typing ends, a caller-supplied delegate
 * is told to show the next button. EndSide, LineSkip and LineClear stop or reset this state, and
 * DoTweenPos slides the whole side in or out.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSceneRes_Side : MonoBehaviour
{
    /// <summary>
    /// Seconds between each step of the typing reveal.
    /// </summary>
    public float            m_typingTime = 0.06f;

    public TweenPosition    m_tweenPos;

    public UILabel          m_lableLine;
    public UILabel          m_labelName;

    public UISprite         m_spriteMain;
    public UISprite         m_spriteFace;
    public UISprite[]       m_spriteFaceList;

    public UIDialogSceneRes_TweenAlphaGroup m_taLineGroup;

    [NonSerialized]
    public Transform        m_transformMain;
    [NonSerialized]
    public Transform        m_transformFace;
    [NonSerialized]
    public Transform[]      m_transformFaceList;

    [NonSerialized]
    public string           m_typingString;

    [NonSerialized]
    public UIDialogSceneControl.OnTweenScaleNextButton OnTweenScaleNextButton;

    void OnDestroy()
    {
        OnTweenScaleNextButton = null;
    }

	void Awake ()
    {
        m_transformMain = m_spriteMain.transform;
        m_transformFace = m_spriteFace.transform;

        // With an empty face list, m_transformFaceList stays null; SetSpriteName then loops zero
        // times and never reads it.
        int count = m_spriteFaceList.Length;

        if (count > 0 )
        {
            m_transformFaceList = new Transform[count];
            for (int i = 0; i < count; ++i )
            {
                m_transformFaceList[i] = m_spriteFaceList[i].transform;
            }
        }

        m_labelName.text = string.Empty;
        m_lableLine.text = string.Empty;
    }
	
	void Start ()
    {
        // The portrait stays hidden until SetSpriteName turns it on.
        SetEnableSprite( false );
	}
    
    public void EndSide()
    {
        StopFaceChange();
        LineClear();
        m_labelName.text = string.Empty;
        m_typingString = string.Empty;
    }

    /// <summary>
    /// The x of the tween's to value records the last direction, with nonzero meaning out. A repeat
    /// call in the same direction returns without doing anything. Otherwise from and to are swapped
    /// around zero, and the tween is restarted with the given finish callback.
    /// </summary>
    public void DoTweenPos( bool isOut, GameObject eventReceiver = null, string callWhenFinished = "" )
    {
        if( isOut )
        {
            if( m_tweenPos.to.x != 0.0f )
            {
                return;
            }

            m_tweenPos.enabled = true;

            if( m_tweenPos.from.x != 0.0f )
            {
                m_tweenPos.to   = m_tweenPos.from;
                m_tweenPos.from = Vector3.zero;
            }

            m_tweenPos.eventReceiver    = eventReceiver;
            m_tweenPos.callWhenFinished = callWhenFinished;
            m_tweenPos.Reset();
        }
        else
        {
            if( m_tweenPos.to.x == 0.0f )
            {
                return;
            }

            m_tweenPos.enabled = true;
            
            m_tweenPos.from = m_tweenPos.to;
            m_tweenPos.to   = Vector3.zero;

            m_tweenPos.eventReceiver    = eventReceiver;
            m_tweenPos.callWhenFinished = callWhenFinished;
            m_tweenPos.Reset();
        }
    }

    void SetEnableSprite( bool enabled )
    {
        m_spriteMain.enabled = enabled;
        m_spriteFace.enabled = enabled;

        for( int i = 0, imax = m_spriteFaceList.Length; i < imax; ++i )
        {
            m_spriteFaceList[i].enabled = enabled;
        }
    }

    void MakePixelPerfect()
    {
        m_spriteMain.MakePixelPerfect();
        m_spriteFace.MakePixelPerfect();
    
        for( int i = 0, imax = m_spriteFaceList.Length; i < imax; ++i )
        {
            m_spriteFaceList[i].MakePixelPerfect();
        }
    }

    public void SetSpriteName( UIDialogSceneRes_Marionette m )
    {
        m_spriteMain.enabled = true;
        m_spriteMain.spriteName = m.m_spriteMain.m_name;
        m_transformMain.localPosition = m.m_spriteMain.m_pos;

        m_spriteFace.enabled = true;
        m_spriteFace.spriteName = m.m_spriteFace.m_name;
        m_transformFace.localPosition = m.m_spriteFace.m_pos;

        // Face sprites are copied only when both arrays have the same length; on a mismatch an
        // error is logged and the faces keep their old names and positions.
        int count = m_spriteFaceList.Length;
        if (count == m.m_spriteFaces.Length)
        {
            for (int i = 0; i < count; ++i)
            {
                UISprite sp = m_spriteFaceList[i];

                sp.enabled = true;
                sp.spriteName = m.m_spriteFaces[i].m_name;
                m_transformFaceList[i].localPosition = m.m_spriteFaces[i].m_pos;
            }
        }
        else
        {
            Debug.LogError(string.Format("{0} 관련 Face 데이터 개수가 일치하지 않음 (Side != Marionette)", m.m_spriteMain.m_name));
        }

        if( m.m_pixelPerfect )
        {
            MakePixelPerfect();
        }
    }

    public void StartLineTyping( string line )
    {
        m_typingString = line;
        // Started by name so that StopCoroutine with the same string can end it from LineSkip.
        StartCoroutine("yLineTyping");
    }

    IEnumerator yLineTyping()
    {
        OnTweenScaleNextButton(false);

        // A short pause before the first character appears.
        yield return new WaitForSeconds( 0.2f );
        
        StartFaceChange();

        LocalizeManager localManager = LocalizeManager.Instance;
        m_lableLine.font = localManager.GetFont();

        // The loop runs to Length inclusive, so the last step shows the whole string. When it
        // meets a bracketed tag, the tag is shown in one step: for "A[b]C" the steps show "",
        // "A[b]" and then "A[b]C".
        for( int index = 0; index <= m_typingString.Length; ++index )
        {
            if( index < m_typingString.Length && m_typingString[index] == '[')
            {
                index = m_typingString.IndexOf(']', index) + 1;
            }

            m_lableLine.text = m_typingString.Substring(0, index);
            yield return new WaitForSeconds(m_typingTime);
        }

        StopFaceChange();
        OnTweenScaleNextButton(true);
    }

    public void LineSkip()
    {
        // Returns while nothing has been typed yet, including during the opening pause.
        if( string.IsNullOrEmpty( m_lableLine.text ) )
        {
            return;
        }

        StopCoroutine("yLineTyping");

        m_lableLine.text = m_typingString;
        StopFaceChange();
        // The full line is shown, but the next button is told to hide rather than appear.
        OnTweenScaleNextButton(false);
    }

    public void LineClear()
    {
        m_lableLine.text = string.Empty;
        m_taLineGroup.Show(false);
        OnTweenScaleNextButton( false );
    }

    public void StopFaceChange()
    {
        // Stopping by name ends the loop started in StartFaceChange. All faces are then hidden, so
        // the portrait rests on its main sprite.
        StopCoroutine("yChangeFace");

        for (int i = 0; i < m_spriteFaceList.Length; ++i)
        {
            m_spriteFaceList[i].enabled = false;
        }
    }

    public void StartFaceChange()
    {
        StartCoroutine("yChangeFace");
    }

     /// <summary>
     /// Loops until StopFaceChange. Every 0.12 seconds it picks a value from 0 to faceCount
     /// inclusive. The top value hides every face; any other value shows only that face. With 3
     /// faces, a 3 hides all of them and a 1 shows only face 1.
     /// </summary>
     IEnumerator yChangeFace()
    {
        while (true)
        {
            float   randomTime  = 0.12f;

            yield return new WaitForSeconds(randomTime);

            int     faceCount = m_spriteFaceList.Length;
            int     max = faceCount + 1;
            int     face = UnityEngine.Random.Range(0, max);
    
            if( face == max - 1 )
            {
                for (int i = 0, imax = m_spriteFaceList.Length; i < imax; ++i)
                {
                    m_spriteFaceList[i].enabled = false;
                }
            }
            else
            {
                for (int i = 0, imax = m_spriteFaceList.Length; i < imax; ++i )
                {
                    if (i == face)
                    {
                        m_spriteFaceList[i].enabled = true;
                    }
                    else
                    {
                        m_spriteFaceList[i].enabled = false;
                    }
                }
            }
        }
    }
}
