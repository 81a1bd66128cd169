/*
 * Stages lobby tutorial visuals: an NPC sprite and talk area, a next button, a pointer icon and
 * effect, and highlighted UI objects. Callers can register objects with MoveTutorialObj, which
 * lifts them under m_MoveObject and records their original parent and local position. They can
 * also use NextTutorialObj, which only attaches a click handler. Both store an entry in
 * m_dicUIEvent keyed by GameObject name, and the pointer methods look targets up there, so an
 * object must be registered before a pointer can be placed over it. The reset methods undo these
 * registrations, and ResetAll runs them together to return the helper to an idle state.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewLobby_Tutorial_Helper : MonoBehaviour
{
    public GameObject m_tutorialBackground;

    public GameObject m_buttonNext;

    public Transform m_MoveObject;

    public UISprite m_spriteTalkNpc;

    public GameObject m_talkBottom;

    public UILabel m_labelTalkBottom;

    public GameObject m_labelNextBottom;

    public GameObject m_pointIcon;

    public GameObject m_pointEffect;

    /// <summary>
    /// Keyed by GameObject.name, so two different objects with the same name share one slot; the
    /// second registration is ignored until the entry is removed.
    /// </summary>
    private Dictionary<string, UIEventData> m_dicUIEvent = new Dictionary<string, UIEventData>();

    public void SetTalkNpc( string name )
    {
        // Does nothing when no NPC sprite is assigned; MakePixelPerfect then sizes the widget to
        // the new sprite's own pixel dimensions.
        if ( m_spriteTalkNpc == null ) return;

        m_spriteTalkNpc.spriteName = name;
        m_spriteTalkNpc.MakePixelPerfect();
    }

    public void SetTalk(int tutorialTextTid)
    {
        // An id of 0 means no text: ResetTutorial hides and clears the talk area and also hides
        // the pointer icon. Any other id shows the talk area and fills its label through
        // LocalizeManager.
        if(tutorialTextTid == 0)
        {
            ResetTutorial();
        }
        else
        {
            m_talkBottom.SetActive(true);
            LocalizeManager.Instance.SetLabel(m_labelTalkBottom, tutorialTextTid);
        }
    }

    public void ActiveNextButton(UIEventListener.VoidDelegate Function)
    {
        if( m_buttonNext != null )
        {
            m_buttonNext.SetActive(true);
            // Assigns rather than adds the handler, so each call replaces the previous one and the
            // button fires only the latest step.
            UIEventListener.Get(m_buttonNext, false).onClick = Function;
        }

        // The next label appears only while the talk area is active, so SetTalk with a nonzero id
        // must run before this call for it to show.
        if( m_talkBottom != null && m_talkBottom.activeSelf )
        {
            if( m_labelNextBottom != null )
            {
                m_labelNextBottom.SetActive(true);
            }          
        }
        else
        {
            if( m_labelNextBottom != null )
            {
                m_labelNextBottom.SetActive(false);
            }
        }
    }

    public void MoveTutorialObj(GameObject Obj,  UIEventListener.VoidDelegate Function = null, bool bPosZero = false)
    {
        // A name already registered makes the call return without changes, so registering the same
        // object twice in one step has no effect.
        if(m_dicUIEvent.ContainsKey(Obj.name))
        {
            return;
        }

        UIEventData eventData = new UIEventData();
        eventData.m_Obj = Obj;
        eventData.m_Parent = Obj.transform.parent;
        eventData.m_PosZero = bPosZero;
        eventData.m_LocalPosition = Obj.transform.localPosition;
        eventData.m_Function = Function;

        if(eventData.m_Function != null)
        {
            UIEventListener.Get(eventData.m_Obj, true).onClick += eventData.m_Function;
        }

        eventData.m_Obj.SetActive(false);
        // Setting transform.parent keeps the world position, so the local position becomes
        // relative to m_MoveObject; only z is then zeroed. The object is kept inactive while it is
        // moved.
        eventData.m_Obj.transform.parent = m_MoveObject;

        Vector3 pos = eventData.m_Obj.transform.localPosition;
        pos.z = 0;
        eventData.m_Obj.transform.localPosition = pos;
        eventData.m_Obj.SetActive(true);

        // The saved parent and local position are what ResetTutorialObj uses to put the object
        // back.
        m_dicUIEvent.Add(Obj.name, eventData);
    }

    public void NextTutorialObj(GameObject Obj,  UIEventListener.VoidDelegate Function = null)
    {
        if( m_dicUIEvent.ContainsKey( Obj.name ) )
        {
            return;
        }

        UIEventData eventData = new UIEventData();
        eventData.m_Obj = Obj;
        // A null parent marks an entry that was never moved; ResetNextTutorialObj uses it to drop
        // such entries while keeping moved ones.
        eventData.m_Parent = null;
        eventData.m_PosZero = false;
        eventData.m_LocalPosition = Vector3.zero;
        eventData.m_Function = Function;

        if(eventData.m_Function != null)
        {
            UIEventListener.Get(eventData.m_Obj, true).onClick += eventData.m_Function;
        }

        m_dicUIEvent.Add(Obj.name, eventData);
    }

    public void ActivePointIcon(GameObject Obj)
    {
        if(m_pointIcon == null || Obj == null)
        {
            return ;
        }

        UIEventData eventData;
        if(m_dicUIEvent.TryGetValue(Obj.name, out eventData) == false)
        {
            return;
        }

        // After MoveTutorialObj this local position is relative to m_MoveObject. Unregistered
        // objects or a missing icon leave the icon unchanged.
        Vector3 pos = eventData.m_Obj.transform.localPosition;
        pos.z = -160f;

        m_pointIcon.transform.localPosition = pos;
        m_pointIcon.SetActive(true);
    }

    public void ActivePointEffect(GameObject Obj)
    {
        if(m_pointEffect == null || Obj == null)
        {
            return ;
        }

        UIEventData eventData;
        if(m_dicUIEvent.TryGetValue(Obj.name, out eventData) == false)
        {
            return;
        }

        Vector3 pos = eventData.m_Obj.transform.localPosition;
        pos.z = -160f;

        m_pointEffect.transform.localPosition = pos;
        m_pointEffect.SetActive(true);
    }
    
    public void ActivePointIconBR(GameObject Obj, Vector3 vScale, float fPer)
    {
        if (m_pointIcon == null || Obj == null)
        {
            return;
        }
        
        UIEventData eventData;
        if (m_dicUIEvent.TryGetValue(Obj.name, out eventData) == false)
        {
            return;
        }
        
        Vector3 pos = eventData.m_Obj.transform.localPosition;
        pos.z = -160f;
        
        // Offsets the icon from the object's position by scale and ratio. Example: vScale (100,
        // 60) and fPer 0.5 give halfSize 50 and size 25, so x moves +25 and y moves -(30 - (50 -
        // 25)) = -5. With fPer 1, x moves a full half width (+50) and y a full half height (-30).
        float halfSize = vScale.x * 0.5f;
        float size = halfSize * fPer;
        pos.x += size;
        pos.y -= (vScale.y * 0.5f - (halfSize - size));
        
        m_pointIcon.transform.localPosition = pos;
        m_pointIcon.SetActive( true );
    }

    public void ResetNextTutorialObj()
    {
        // Keys are collected first and removed after the loop, because removing from the
        // dictionary while enumerating it would invalidate the enumerator.
        List<string> removeKeys = new List<string>();
        var iter = m_dicUIEvent.GetEnumerator();
        for(int i=0; i<m_dicUIEvent.Count; i++)
        {
            iter.MoveNext();

            UIEventData eventData = iter.Current.Value;
            if(eventData == null)
            {
                continue;
            }

            if(eventData.m_Function != null)
            {
                System.Array listeners;
                listeners = eventData.m_Obj.GetComponents<UIEventListener>();

                foreach (UIEventListener listener in listeners)
                {
                    // Equality holds only when onClick consists of exactly the stored handler;
                    // only the first matching listener component is destroyed.
                    if (listener.onClick == eventData.m_Function)
                    {
                        DestroyObject(listener);
                        break;
                    }
                }
            }

            // Only entries from NextTutorialObj are dropped; moved objects stay registered so
            // ResetTutorialObj can still return them to their parents.
            if(eventData.m_Parent == null)
            {
                removeKeys.Add(iter.Current.Key);
            }
        }

        foreach(string key in removeKeys)
        {
            m_dicUIEvent.Remove(key);
        }
    }

    /// <summary>
    /// Undoes every registration: it removes matching click listeners, returns moved objects to
    /// their saved parent, and empties the dictionary.
    /// </summary>
    public void ResetTutorialObj()
    {
        var iter = m_dicUIEvent.GetEnumerator();
        for(int i=0; i<m_dicUIEvent.Count; i++)
        {
            iter.MoveNext();

            UIEventData eventData = iter.Current.Value;
            if(eventData == null)
            {
                continue;
            }

            if(eventData.m_Function != null)
            {
                System.Array listeners;
                listeners = eventData.m_Obj.GetComponents<UIEventListener>();

                foreach (UIEventListener listener in listeners)
                {
                    if (listener.onClick == eventData.m_Function)
                    {
                        DestroyObject(listener);
                        break;
                    }
                }
            }

            if(eventData.m_Parent != null)
            {
                eventData.m_Obj.transform.parent = eventData.m_Parent;
                // m_PosZero puts the object at its parent's origin; otherwise it gets back the
                // local position saved before the move.
                if(eventData.m_PosZero==true)
                {
                    eventData.m_Obj.transform.localPosition = Vector3.zero;
                }
                else
                {
                    eventData.m_Obj.transform.localPosition = eventData.m_LocalPosition;
                }

                bool bActive = eventData.m_Obj.activeSelf;
                
                // Toggling the object off and back to its previous activeSelf reruns its disable
                // and enable callbacks after the move without changing whether it is shown.
                eventData.m_Obj.SetActive(false);
                eventData.m_Obj.SetActive(bActive);
            }
        }

        m_dicUIEvent.Clear();
    }

    public void ResetPointIcon()
    {
        if(m_pointIcon == null)
        {
            return ;
        }

        // Parks the icon at (0, -160, 0) before hiding it.
        m_pointIcon.transform.localPosition = Vector3.up * -160f;
        m_pointIcon.SetActive(false);
    }

    public void ResetPointEffect()
    {
        if(m_pointEffect == null)
        {
            return ;
        }

        m_pointEffect.transform.localPosition = Vector3.up * -160f;
        m_pointEffect.SetActive(false);
    }

    public void ResetTutorial()
    {

        // None of m_talkBottom, m_labelTalkBottom or m_pointIcon is null-checked here, so all
        // three must be assigned before SetTalk(0) or ResetAll runs.
        m_talkBottom.SetActive(false);

        m_labelTalkBottom.text = string.Empty;        

        m_pointIcon.SetActive(false);
    }

    public void ResetNextButton()
    {
        if( m_buttonNext != null )
        {
            m_buttonNext.SetActive(false);
            // Clearing the handler together with hiding the button means the next ActiveNextButton
            // starts from an empty handler.
            UIEventListener.Get(m_buttonNext, false).onClick = null;
        }

        if( m_labelNextBottom != null )
        {
            m_labelNextBottom.SetActive(false);
        }
    }

    public void ResetAll()
    {
        ResetNextButton();
        ResetTutorialObj();
        ResetPointIcon();
        ResetPointEffect();
        // Runs last and routes into ResetTutorial, which hides the talk area and the pointer icon.
        SetTalk(0);
    }

    

    public void ClearTutorialObj()
    {
        // Unlike ResetTutorialObj, this unsubscribes handlers with -= instead of destroying
        // listener components. It does not return moved objects to their parents; it only forgets
        // every entry.
        var iter = m_dicUIEvent.GetEnumerator();
        for(int i=0; i<m_dicUIEvent.Count; i++)
        {
            iter.MoveNext();

            UIEventData eventData = iter.Current.Value;
            if(eventData!=null)
            {
                if(eventData.m_Function != null)
                {
                    UIEventListener.Get(eventData.m_Obj, false).onClick -= eventData.m_Function;
                }

                eventData.m_Obj = null;
                eventData.m_Parent = null;
                eventData.m_LocalPosition = Vector3.zero;
            }
        }

        m_dicUIEvent.Clear();
    }

    /// <summary>
    /// Per-object record: the object, its parent before the move (null for NextTutorialObj
    /// entries), its local position at that time, whether to restore it to the origin, and the
    /// click handler added at registration.
    /// </summary>
    private class UIEventData
    {
        public GameObject m_Obj = null;

        public Transform m_Parent = null;

        public Vector3 m_LocalPosition = Vector3.zero;

        public bool m_PosZero = false;

        public UIEventListener.VoidDelegate m_Function = null;
    }
}
