/*
 * Each frame, checks whether this stage node's widget bounds fit horizontally inside the draggable
 * panel's clip area. When they do, it tells the stage map manager to show the area name for this
 * node's stage TID. The bounds and TID are computed once in Start.
 */
using UnityEngine;

public class UINewLobby_StageInfo_ChangeArea : MonoBehaviour
{
    //---------------------------------------------------------
    //-----------Variables--------------
    //---------------------------------------------------------
    //

  public	UIDraggablePanel m_draggablePanel;

    Bounds m_Bounds;
    Vector3 m_vOffset;

    short m_stageTid;
    //---------------------------------------------------------
    //-----------MonoBehaviour--------------
    //---------------------------------------------------------
    //
    void Start()
    {
        SetBounds();
        SetStageTid();
    }
    void SetBounds( )
    {
        if( null == m_draggablePanel || null == m_draggablePanel.panel )
        {
            Debug.LogError("can't found m_draggablePanel");
            return;
        }

        // Bounds are measured in the draggable panel's space once, so later changes to this node's
        // widgets are not picked up.
        m_Bounds = NGUIMath.CalculateRelativeWidgetBounds(m_draggablePanel.transform, transform);
    }
    void SetStageTid( )
    {
        UINewLobby_StageInfo_Content content = gameObject.GetComponent<UINewLobby_StageInfo_Content>();
        if( null == content )
            return;

        // The TID comes from a Content component on the same object; without one it stays 0.
        m_stageTid = (short)content.m_tid;
    }

    void Update()
    {

        if (m_draggablePanel == null || m_draggablePanel.panel == null)
        {
            return;
        }
        m_vOffset = m_draggablePanel.panel.CalculateConstrainOffset(m_Bounds.min, m_Bounds.max);

        // A zero horizontal constrain offset means no sideways shift is needed to fit the bounds
        // in the clip area. SetAreaName is called every frame while that holds.
        if (m_vOffset.x == 0)
        {

            UILobbyManager.Instance.m_uiStageMapManager.SetAreaName(m_stageTid);
        }
    }



}
