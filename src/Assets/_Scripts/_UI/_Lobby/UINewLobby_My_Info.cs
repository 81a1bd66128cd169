/*
 * Places and animates the player's marker on the stage map using stage positions from the
 * friend-info component's m_stageInfoDic, and scrolls the camera drag panel so a stage is in view.
 * Awake takes a copy of the panel's clip range and position, which SetDragPanelPosition edits and
 * writes back. TweenMyPosition moves the marker between two stages, and when the tween ends
 * MoveDragPanel enables centering on the next stage's parent.
 */
using UnityEngine;

public class UINewLobby_My_Info : MonoBehaviour 
{
	public Transform m_cameraTransform;
	public UIDraggablePanel m_draggablePanel;
	public UIPanel m_cameraDragPanel;

	private Vector4 m_dragClipRange = Vector4.zero;
	private Vector3 m_stagePosition;
	private Vector3 m_dragPanelPosition;
	private int m_nextStageNum;

	public bool m_bIsMove;

	public UINewLobby_My_InfoHelper m_uiMyInfoHelper;

	public Transform m_anchor;
	public Transform m_panelUserPosition;

	[System.NonSerialized]
	public int m_currentStage;

	void Awake()
	{
		m_dragClipRange = m_cameraDragPanel.clipRange;
		m_panelUserPosition.localPosition = -m_anchor.transform.localPosition;

		m_dragPanelPosition = m_draggablePanel.transform.localPosition;

		if ( GameConfig.Instance.m_onNetwork )
		{
			Shared.CUserData ud = NetManager.Instance.UserData;
			if ( ud == null ) return;
			if ( ud.StageList.Count > 0 )
			{
				// The last StageList entry counts as the current stage, and an empty list means
				// stage 1.
				m_currentStage = ud.StageList[ud.StageList.Count-1].Stage;
			}
			else
			{
				m_currentStage = 1;
			}
		}
	}

	public void SetMyIconPosition( int stageID )
	{
		StageMapXml xml = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if ( xml == null ) return;
		
		StageMapData data = xml.GetStageMapData((short)stageID);
		if ( data == null ) return;
		Vector3 adjPosition = Vector3.zero;
		if (UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic.TryGetValue((int)stageID, out adjPosition) == false)
		{
			return;
		}
		Vector3 adjWpos = adjPosition ;
		transform.localPosition = adjWpos;
	}

	public void TweenMyPosition( int stageID, int nextStageID )
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		if ( tween == null ) return;
		// Both stages must be in the dictionary, because the indexer throws on a missing key.
		Vector3 wpos = UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic[stageID];
		Vector3 npos = UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic[nextStageID];

		tween.enabled = true;
		tween.duration = 0.4f;
		tween.from = wpos;
		tween.to = npos;
		tween.eventReceiver = this.gameObject;
		// MoveDragPanel is called by name when the tween ends, and it reads m_nextStageNum, which
		// is set below.
		tween.callWhenFinished = "MoveDragPanel";
		tween.Reset();
		m_nextStageNum = nextStageID;
	}

	public void ResetDragPanelPosition()
	{
		Vector3 pos = m_cameraDragPanel.gameObject.transform.localPosition;
		pos.x = 0f;
		m_cameraDragPanel.gameObject.transform.localPosition = pos;

		Vector4 range = m_cameraDragPanel.clipRange;
		range.x = 0f;
		range.y = 0f;
		m_cameraDragPanel.clipRange = range;
	}

	public void SetDragPanelPosition( int stageNum )
	{
		if ( UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic.ContainsKey( stageNum ) == false ) return;

		m_draggablePanel.ResetPosition();
		// Stages up to MinCenterOnChild leave the panel at x 0.
		if ( stageNum > Asset_Common.MinCenterOnChild )
		{
			if ( stageNum >= Asset_Common.MaxCenterOnChild-1 )
			{
				stageNum -= 1;
			}
			Vector3 backPos = UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic[ stageNum ];
			// The clip centre goes half a clip width left of the stage, so the stage sits at the
			// region's right edge, and the panel moves the opposite way to keep the region fixed
			// on screen. For example, with stage x 900 and width 800 the clip x is 500, spanning
			// 100 to 900, and the panel x is -500.
			m_stagePosition = backPos - (m_dragClipRange.z*0.5f) * Vector3.right;
			m_dragPanelPosition.x = -m_stagePosition.x;
			m_cameraDragPanel.transform.localPosition = m_dragPanelPosition;
			m_dragClipRange.x = m_stagePosition.x;
			m_cameraDragPanel.clipRange = m_dragClipRange;
		}
		else
		{
			ResetDragPanelPosition();
		}
	}

	public void MoveDragPanel()
	{
		UINewLobby_StageInfo_StepControl data = UILobbyManager.Instance.m_uiStageMapManager.Get((short)m_nextStageNum);
		if (data != null)
		{
			UICenterOnChild cco = data.m_parent.GetComponent<UICenterOnChild>();
			if ( cco )
			{
				cco.enabled = true;
			}
		}
	}
}
