/*
 * Marks one stage node on the stage map. In Awake it registers the node's position under its TID,
 * adds a disabled centering component for stages above a threshold, and gives bonus stages a
 * collider and a click handler that runs the lock check. Its public actions hand the TID to the
 * stage info helper or the gateway helper, and also run the lobby's empty-space touch first.
 */
using UnityEngine;

public class UINewLobby_StageInfo_Content : MonoBehaviour
{
    public int m_tid;

    //---------------------------------------------------------
    //-----------MonoBehaviour--------------
    //---------------------------------------------------------
    //
	void Awake()
	{
		Transform myTransform = transform;
		// Requires the lobby manager and its friend info to exist before this Awake runs.
		// Dictionary.Add throws if two nodes share a TID. The stored value is the node's position
		// in its grandparent's space, used later to place the lock popup.
		UILobbyManager.Instance.m_uiFriendInfo.m_stageInfoDic.Add(m_tid, myTransform.parent.localPosition + myTransform.localPosition);

		AddComponet_UICenterOnChild();

		CheckBonusStage();
	}

    //---------------------------------------------------------
    //-----------Actions--------------
    //---------------------------------------------------------
    //
    public void OpenPanel_StageInfo()
    {
		UILobbyManager lobbyMgr = UILobbyManager.Instance;

		lobbyMgr.EmptySpaceTouch();

        // eHome is the exit type used when there is no result database.
        Asset_Common.ExitType _exitType = Asset_Common.ExitType.eHome;

        PlayerDataBase_Result _resultDB = PlayerDataBase.Instance.m_resultDB;
        if (_resultDB != null)
            _exitType = _resultDB.ExitType;
        
        lobbyMgr.m_uiStageInfoHelper.Init();
        // Init runs before SetStageTID, so the helper is reset before it receives this stage.
        lobbyMgr.m_uiStageInfoHelper.SetStageTID((short)m_tid, _exitType);
    }

	public void OpenPanel_GateStageInfo()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		if( userData == null )
			return;

		Shared.CStageData sd = userData.GetStageData(m_tid);
		if( sd != null ) {
			// A stage whose data has mission state 2 never opens the gateway popup; stages with no
			// data do open it.
			if( sd.MissionState == 2 ) {
				// Don't Open GateStageInfo.
				return;
			}
		}

		UILobbyManager lobbyMgr = UILobbyManager.Instance;

		lobbyMgr.EmptySpaceTouch();

		// The TID is stored before the panel opens and CheckGateOpen runs, so both work with this
		// gate.
		lobbyMgr.m_GatewayHelper.m_gateStageTid = m_tid;

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Gateway, true);

		lobbyMgr.m_GatewayHelper.CheckGateOpen();
	}

	private void AddComponet_UICenterOnChild()
	{
		// Only TIDs above MinCenterOnChild get the component. It starts disabled and turns itself
		// off again when centering finishes, so it centres only while something else enables it.
		if( m_tid > Asset_Common.MinCenterOnChild ) {
			gameObject.AddComponent<UICenterOnChild>();
			UICenterOnChild center = gameObject.GetComponent<UICenterOnChild>();
			center.enabled = false;
			center.onFinished = OnFinished_UICenterOnChild;
		}
	}

	private void OnFinished_UICenterOnChild()
	{
		UICenterOnChild center = gameObject.GetComponent<UICenterOnChild>();
		if( center ) {
			center.enabled = false;
		}
	}

	private void CheckBonusStage()
	{
		// Bonus Stage Lock PopUp.
		if( UILobbyManager.Instance.m_StageLockPopup.IsBonusStage((short)m_tid) ) {
			// The 85 by 80 collider is offset by -1 on z, which gives the node a click area.
			BoxCollider box = gameObject.AddComponent<BoxCollider>();
			box.center = new Vector3(0f, 0f, -1f);
			box.size = new Vector3(85f, 80f, 0f);

			// Assigning onClick replaces any handler already on this object's listener rather than
			// adding to it.
			UIEventListener.Get(gameObject).onClick = OnBonusLock;
		}
	}

	private void OnBonusLock(GameObject go)
	{
		UILobbyManager.Instance.m_StageLockPopup.CheckLock((short)m_tid);
	}
}
