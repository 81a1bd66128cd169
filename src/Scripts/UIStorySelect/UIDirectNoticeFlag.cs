/*
 * Each frame, finds how far this widget's bounds fall outside the draggable panel's area and maps
 * the x offset to Left, Right or None. The lobby manager is told only when that state changes.
 * Bounds are taken once in Start.
 */
using UnityEngine;
using eModeType = Shared.CGameDefine.eModeType;

public class UIDirectNoticeFlag : MonoBehaviour {
	
	public UIDraggablePanel m_draggablePanel;
	
	private Bounds m_Bounds;
	
	public Vector3 m_vOffSet;
	
	public eDirect m_direct;
	
	// 表示するモード：Scene名から取得用
	public eModeType m_mode = (eModeType.UIMail + 1);
	
	void Start()
	{
		SetBounds();
	}
	
	private void SetBounds()
	{
		if( m_draggablePanel == null || m_draggablePanel.panel == null )
		{
			Debug.LogError("can't found m_draggablePanel");
			return;
		}
		// Bounds are relative to the panel's transform and are reused by every Update.
		m_Bounds = NGUIMath.CalculateRelativeWidgetBounds(m_draggablePanel.transform, transform);
	}

	void Update()
	{
		if( m_draggablePanel == null || m_draggablePanel.panel == null )
			return;
		
		m_vOffSet = m_draggablePanel.panel.CalculateConstrainOffset(new Vector2(m_Bounds.min.x, m_Bounds.min.y), new Vector2(m_Bounds.max.x, m_Bounds.max.y));
 		
		// Example: offset 300 sets Left, then 100 returns to None, then -300 sets Right. At
		// exactly ±250 no branch runs and the state is kept.
		if(m_vOffSet.x > 250.0f && m_direct != eDirect.Left) 
		{
			m_direct = eDirect.Left;
			UILobbyManager.Instance.UpdateDirectNoticeState();
		}
		else if(m_vOffSet.x < 250.0f && m_direct == eDirect.Left)
		{
			m_direct = eDirect.None;
			UILobbyManager.Instance.UpdateDirectNoticeState();
		}
		else if(m_vOffSet.x < -250.0f && m_direct != eDirect.Right)
		{
			m_direct = eDirect.Right;
			UILobbyManager.Instance.UpdateDirectNoticeState();
		}
		else if(m_vOffSet.x > -250.0f && m_direct == eDirect.Right)
		{
			m_direct = eDirect.None;
			UILobbyManager.Instance.UpdateDirectNoticeState();
		}
	}
	
	public bool IsLeft()
	{
		return (m_direct == eDirect.Left);
	}
	
	public bool IsRight()
	{
		return (m_direct == eDirect.Right);
	}
}
