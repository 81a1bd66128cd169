/*
 * Button handler that slides the draggable panel horizontally to the lobby manager's notice x for
 * m_direct, keeping the panel's own z.
 */
using UnityEngine;

public class UIDirectNotice : MonoBehaviour {
	public UIDraggablePanel m_dragPanel;
	public eDirect m_direct;
	public float m_speed = 1.0f;
	
	public void OnEnable()
	{
		
	}
	
	// ボタンから呼ばれる
	public void ButtonDragMove()
	{
		if(m_dragPanel == null)
			return;
		
		Vector3 curPos = UILobbyManager.Instance.GetNoticePosition(m_direct);
		m_dragPanel.move( (Vector3.right * curPos.x) + (Vector3.forward * m_dragPanel.transform.localPosition.z ), m_speed );
	}
}
