using UnityEngine;
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using SNetwork;
using Shared;
using Packet_C2G;
using Packet_C2P;

// 게이트 서버에서 플레이 서버 주소를 받아 접속하고, 로그인 후 플레이 서버와 패킷을 주고받는다.
// 요청은 로그인이 끝날 때까지 쌓아 두었다가 보낸다 (ReliableWritePlayServer).
public class NetManager : MonoBehaviour
{
	private enum NetState
	{
		None,
		GateConnect,		// 게이트 서버 접속중
		GateRequest,		// 플레이 서버 주소 요청중
		PlayConnect,		// 플레이 서버 접속중
		Login,				// 로그인 요청중
		LoginVerify,		// 로그인 검증중
		UserData,			// 유저 정보 요청중
		Ready,				// 로그인 완료
	}

	private struct SendData
	{
		public ushort			m_Protocol;
		public CryptType		m_Crypt;
		public INetSerialize	m_Body;
	}

	public CUserData	UserData	= null;
	public CMailboxData	MailboxData	= null;
	public string		CertType	= null;		// null : 유니티 빌드 (계정 이름), "fenreto" : 플랫폼 인증

	private SNetClient	m_GateClient	= new SNetClient();
	private SNetClient	m_PlayClient	= new SNetClient();
	private NetState	m_State			= NetState.None;
	private int			m_RetryCount	= 0;
	private int			m_Closing		= 0;	// 닫힘 통지를 기다리는 세션 수
	private bool		m_IsWithdrawal	= false;
	private Queue<SendData> m_SendQueue	= new Queue<SendData>();

	private static NetManager m_Instance = null;
	public static NetManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(NetManager)) as NetManager;
				if (m_Instance == null)
				{
					m_Instance = new GameObject("NetManager", typeof(NetManager)).GetComponent<NetManager>();
				}
			}
			return m_Instance;
		}
	}

	// 접속(게이트 ~ 유저 정보 수신) 진행중이거나 닫히는 중
	public bool IsConnecting
	{
		get { return (m_State != NetState.None && m_State != NetState.Ready) || m_Closing > 0; }
	}

	// 탈퇴한 계정으로 로그인함
	public bool IsWithdrawal
	{
		get { return m_IsWithdrawal; }
	}

	public bool IsValid()
	{
		return m_State == NetState.Ready && UserData != null;
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		m_GateClient.m_ConnectDelegate	= OnConnectGateServer;
		m_GateClient.m_RecvDelegate		= OnRecvGateServer;
		m_GateClient.m_CloseDelegate	= OnCloseGateServer;
		m_GateClient.m_ExceptionDelegate = OnException;

		m_PlayClient.m_ConnectDelegate	= OnConnectPlayServer;
		m_PlayClient.m_RecvDelegate		= OnRecvPlayServer;
		m_PlayClient.m_CloseDelegate	= OnClosePlayServer;
		m_PlayClient.m_ExceptionDelegate = OnException;
	}

	void Update()
	{
		m_GateClient.Update();
		m_PlayClient.Update();
	}

	void OnDestroy()
	{
		m_GateClient.Close();
		m_PlayClient.Close();

		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	//-----------------------------------------------------
	// 접속

	public void CloseGateServer()
	{
		if (m_GateClient.SessionKey != 0 && m_GateClient.GetSession(m_GateClient.SessionKey) != null)
		{
			m_Closing++;
		}
		m_GateClient.Close();

		if (m_State == NetState.GateConnect || m_State == NetState.GateRequest)
		{
			m_State = NetState.None;
		}
	}

	public void ClosePlayServer()
	{
		if (m_PlayClient.SessionKey != 0 && m_PlayClient.GetSession(m_PlayClient.SessionKey) != null)
		{
			m_Closing++;
		}
		m_PlayClient.Close();

		if (m_State != NetState.GateConnect && m_State != NetState.GateRequest)
		{
			m_State = NetState.None;
		}
		m_SendQueue.Clear();
	}

	// 플레이 서버에 로그인되어 있지 않으면 게이트 서버부터 접속해 로그인하고, 로그인이 끝나면 Packet을 보낸다.
	// RetryCount : 접속에 실패했을 때 다시 시도할 횟수
	public void ReliableWritePlayServer(INetPacket Packet = null, int RetryCount = 3)
	{
		m_RetryCount = RetryCount;

		if (Packet != null)
		{
			ReliableWritePlayServer(Packet.GetProtocol(), Packet.GetCrypt(), Packet);
			return;
		}

		if (m_State == NetState.None)
		{
			ConnectGateServer();
		}
	}

	private void ReliableWritePlayServer(ushort Protocol, CryptType Crypt, INetSerialize Body)
	{
		if (m_State == NetState.Ready && m_PlayClient.IsConnected)
		{
			m_PlayClient.Send(Protocol, Crypt, Body);
			return;
		}

		m_SendQueue.Enqueue(new SendData { m_Protocol = Protocol, m_Crypt = Crypt, m_Body = Body });

		if (m_State == NetState.None)
		{
			ConnectGateServer();
		}
	}

	private void ConnectGateServer()
	{
		m_State = NetState.GateConnect;
		m_GateClient.Connect(GameConfig.Instance.m_gateIP, GameConfig.Instance.m_gatePort);
	}

	private void OnConnectGateServer(long SessionKey, bool Result)
	{
		if (m_State != NetState.GateConnect || SessionKey != m_GateClient.SessionKey)
		{
			return;
		}

		if (Result == false)
		{
			OnConnectFail();
			return;
		}

		C2G_RequestServer packet = new C2G_RequestServer();
		packet.m_UserID = AccountManager.Instance.User.userKey;

		m_State = NetState.GateRequest;
		m_GateClient.Send(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	private void OnRecvGateServer(long SessionKey, byte[] Packet)
	{
		if (SNetReader.GetProtocol(Packet) != (ushort)Packet_C2G.Protocol.G2C_ResultServer || m_State != NetState.GateRequest)
		{
			return;
		}

		G2C_ResultServer result = new G2C_ResultServer();
		SNetReader.ReadPacket(Packet, result);

		CloseGateServer();

		if (result.m_Result != (ushort)Packet_Result.Result.Success)
		{
			m_State = NetState.None;
			OnResultError((Packet_Result.Result)result.m_Result);
			return;
		}

		m_State = NetState.PlayConnect;
		m_PlayClient.Connect(result.m_IP, result.m_Port);
	}

	private void OnCloseGateServer(long SessionKey, CloseType Type)
	{
		if (m_Closing > 0)
		{
			m_Closing--;
		}

		if (m_State == NetState.GateConnect || m_State == NetState.GateRequest)
		{
			OnConnectFail();
		}
	}

	private void OnConnectPlayServer(long SessionKey, bool Result)
	{
		if (m_State != NetState.PlayConnect || SessionKey != m_PlayClient.SessionKey)
		{
			return;
		}

		if (Result == false)
		{
			OnConnectFail();
			return;
		}

		m_State = NetState.Login;

		UserInfo user = AccountManager.Instance.User;
		if (CertType == null)
		{
			C2P_RequestLogin packet = new C2P_RequestLogin();
			packet.m_UserID = user.userKey;
			packet.m_ServerVersion = CGameDefine.ServerVersion;
			packet.m_ClientIP = PluginManager.Instance.GetIP();
			m_PlayClient.Send(packet.GetProtocol(), packet.GetCrypt(), packet);
		}
		else
		{
			C2P_RequestLoginFenreto packet = new C2P_RequestLoginFenreto();
			packet.m_UserID = user.userKey;
			packet.m_ServerVersion = CGameDefine.ServerVersion;
			packet.m_CertToken = user.userToken;
			packet.m_ClientIP = PluginManager.Instance.GetIP();
			packet.m_FaceBookID = user.facebookID;
			packet.m_FaceBookNick = user.nickname;
			packet.m_FaceBookEMail = string.Empty;
			packet.m_GooglePlusID = user.googlePlusID;
			packet.m_AppleGameCenterID = user.appleGameCenterID;
			packet.m_LocaleCode = user.languageCode;
			m_PlayClient.Send(packet.GetProtocol(), packet.GetCrypt(), packet);
		}
	}

	private void OnClosePlayServer(long SessionKey, CloseType Type)
	{
		if (m_Closing > 0)
		{
			m_Closing--;
		}

		if (SessionKey != m_PlayClient.SessionKey)
		{
			return;
		}

		bool logging = m_State != NetState.None && m_State != NetState.Ready;
		m_State = NetState.None;

		if (logging)
		{
			OnConnectFail();
		}
	}

	private void OnException(long SessionKey, Exception e)
	{
		Debug.Log(string.Format("NetManager : {0}", e.Message));
	}

	// 접속 실패 : 남은 횟수만큼 다시 시도하고, 다 쓰면 알린다.
	private void OnConnectFail()
	{
		m_GateClient.Close();
		m_PlayClient.Close();
		m_State = NetState.None;

		if (m_RetryCount > 0)
		{
			m_RetryCount--;
			Invoke("ConnectGateServer", 1.0f);
			return;
		}

		m_SendQueue.Clear();
		UIBusyMark.Instance.Hide(true);
		UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(17037), gameObject, "OnConnectFailOK");
	}

	private void OnConnectFailOK()
	{
		if (GameState.IsStartScene())
		{
			UIStartManager.Instance.StartCoroutineNetLogin();
		}
		else if (GameState.IsReStartScene())
		{
			UIReStartManager.Instance.StartCoroutineNetLogin();
		}
	}

	private void OnResultError(Packet_Result.Result Result)
	{
		Debug.Log(string.Format("NetManager : result {0}", Result));

		if (Result == Packet_Result.Result.BlockUser)
		{
			PluginManager.Instance.IsBlockUser = true;
		}

		UIBusyMark.Instance.Hide(true);
		UIModalControl.Instance.MessageOK("Notice", string.Format("{0} ({1})", LocalizeManager.Instance.GetText(17037), (int)Result));
	}

	//-----------------------------------------------------
	// 로그인이 끝난 뒤

	private void OnLogin()
	{
		m_State = NetState.Ready;

		while (m_SendQueue.Count > 0 && m_PlayClient.IsConnected)
		{
			SendData data = m_SendQueue.Dequeue();
			m_PlayClient.Send(data.m_Protocol, data.m_Crypt, data.m_Body);
		}

		if (GameState.IsStartScene())
		{
			UIStartManager startManager = UIStartManager.Instance;
			startManager.m_uiLoginHelper.DisplayLoginProcessNotify();

			if (ActiveCreateUserData() == false)
			{
				startManager.ActiveTouchStarter();
			}
		}
		else if (GameState.IsReStartScene())
		{
			UIReStartManager.Instance.ActiveTouchStarter();
		}
	}

	// 팀 이름, 국가가 없으면 그 창을 연다 (처음 로그인한 계정). 열었으면 true
	private bool ActiveCreateUserData()
	{
		if (m_IsWithdrawal)
		{
			return false;
		}

		if (UserData.TeamName.Equals("No Name"))
		{
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_TeamName, true);
			return true;
		}

		if (UserData.Nation == 0 || AssetTable.Instance.m_nationTable.GetNationData(UserData.Nation) == null)
		{
			DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_NationSelect);
			UIStart_NationSelect_Helper nationHelper = (panel != null) ? panel.GetComponent<UIStart_NationSelect_Helper>() : null;
			if (nationHelper != null)
			{
				nationHelper.Open();
				return true;
			}
		}

		return false;
	}

	//-----------------------------------------------------
	// 받은 패킷

	private void OnRecvPlayServer(long SessionKey, byte[] Packet)
	{
		switch ((Packet_C2P.Protocol)SNetReader.GetProtocol(Packet))
		{
		case Packet_C2P.Protocol.P2C_ReportServerNotice:
			{
				P2C_ReportServerNotice p = new P2C_ReportServerNotice();
				SNetReader.ReadPacket(Packet, p);
				UINoticeManager.Instance.AddLobbyNotice(p.m_Notice);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultLogin:
			{
				P2C_ResultLogin p = new P2C_ResultLogin();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result != (ushort)Packet_Result.Result.Success)
				{
					ClosePlayServer();
					OnResultError((Packet_Result.Result)p.m_Result);
					break;
				}

				C2P_RequestLoginVerify verify = new C2P_RequestLoginVerify();
				verify.m_SecurityValue = (CertType == null) ? p.m_SecurityToken : PluginManager.Instance.GetCertValue(p.m_SecurityToken);
				m_State = NetState.LoginVerify;
				m_PlayClient.Send(verify.GetProtocol(), verify.GetCrypt(), verify);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultLoginVerify:
			{
				P2C_ResultLoginVerify p = new P2C_ResultLoginVerify();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result != (ushort)Packet_Result.Result.Success)
				{
					ClosePlayServer();
					OnResultError((Packet_Result.Result)p.m_Result);
					break;
				}

				C2P_RequestUserData request = new C2P_RequestUserData();
				m_State = NetState.UserData;
				m_PlayClient.Send(request.GetProtocol(), request.GetCrypt(), request);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultUserData:
			{
				P2C_ResultUserData p = new P2C_ResultUserData();
				SNetReader.ReadPacket(Packet, p);
				UserData = p.m_UserData;
				Singleton<OptionManager>.GetInstance().SetHeart(!UserData.MessageOff);
				m_IsWithdrawal = UserData.Deleted;
				PlayerDataBase.Instance.UserLevel = UserData.Level;
				SkillManager.GetInstance().SetSkillList(UserData.TeamList);

				C2P_RequestGetMailList mail = new C2P_RequestGetMailList();
				m_PlayClient.Send(mail.GetProtocol(), mail.GetCrypt(), mail);

				OnLogin();
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultWithdrawal:
			{
				P2C_ResultWithdrawal p = new P2C_ResultWithdrawal();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					GameState.Instance.RestartGame();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ReportValue:
			{
				P2C_ReportValue p = new P2C_ReportValue();
				SNetReader.ReadPacket(Packet, p);
				ApplyValue((Packet_C2P.ValueType)p.m_Type, p.m_ID, p.m_Value);
				if (GameState.IsLobbyScene() && UILobbyManager.Instance.m_uiTop != null)
				{
					UILobbyManager.Instance.m_uiTop.SetupTop();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultBuy:
			{
				P2C_ResultBuy p = new P2C_ResultBuy();
				SNetReader.ReadPacket(Packet, p);
				OnResultBuy((Packet_Result.Result)p.m_Result, (Packet_C2P.BuyType)p.m_Type, p.m_ID);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultSelect:
			{
				P2C_ResultSelect p = new P2C_ResultSelect();
				SNetReader.ReadPacket(Packet, p);
				OnResultSelect((Packet_Result.Result)p.m_Result, (Packet_C2P.SelectType)p.m_Type, p.m_ID);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultStartGame:
			{
				P2C_ResultStartGame p = new P2C_ResultStartGame();
				SNetReader.ReadPacket(Packet, p);
				OnResultStartGame(p);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultEndGame:
			{
				P2C_ResultEndGame p = new P2C_ResultEndGame();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success && p.m_AddLevel > 0)
				{
					Singleton<TaskManager>.GetInstance().AddTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUILevelUp);
				}
				if (p.m_Result == (ushort)Packet_Result.Result.Success && GameState.m_currentGameMode == CGameDefine.GameMode.eStage)
				{
					Singleton<TaskManager>.GetInstance().AddTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIRanking);
				}
				if (p.m_Result == (ushort)Packet_Result.Result.Success && GameState.IsPlayScene())
				{
					UIPlay_Result_Control.Instance.FadeOff();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ReportAddMail:
			{
				P2C_ReportAddMail p = new P2C_ReportAddMail();
				SNetReader.ReadPacket(Packet, p);
				if (MailboxData == null)
				{
					MailboxData = new CMailboxData();
				}
				MailboxData.MailList[p.m_MailData._id.ToByteArray()] = p.m_MailData;
				if (GameState.IsLobbyScene())
				{
					UILobbyManager.Instance.m_uiMailHelper.CheckNew();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultReadMail:
			{
				P2C_ResultReadMail p = new P2C_ResultReadMail();
				SNetReader.ReadPacket(Packet, p);
				OnResultReadMail((Packet_Result.Result)p.m_Result, p.m_MailObjectIDList, p.m_GetAllMail);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultReadMailAll:
			{
				P2C_ResultReadMailAll p = new P2C_ResultReadMailAll();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success && GameState.IsLobbyScene())
				{
					UILobby_Common_Message.Instance.ShowCenterPopup_GetAllMessage();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultFriendList:
			{
				P2C_ResultFriendList p = new P2C_ResultFriendList();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					Singleton<FriendManager>.GetInstance().SetFriendList(p.m_FriendList);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultInvite:
			{
				P2C_ResultInvite p = new P2C_ResultInvite();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					foreach (string friendID in p.m_FriendIDList)
					{
						AccountManager.Instance.InviterList.Remove(friendID);
						PluginManager.Instance.DeleteFacebookInviter(friendID);
					}
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultSendMail:
			{
				P2C_ResultSendMail p = new P2C_ResultSendMail();
				SNetReader.ReadPacket(Packet, p);
				OnResultSendMail((Packet_Result.Result)p.m_Result, p.m_UserID, p.m_MailType);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetStageInfo:
			{
				P2C_ResultGetStageInfo p = new P2C_ResultGetStageInfo();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success && GameState.IsLobbyScene())
				{
					UINewLobby_StageInfo_Ranking_Control ranking = FindObjectOfType(typeof(UINewLobby_StageInfo_Ranking_Control)) as UINewLobby_StageInfo_Ranking_Control;
					if (ranking != null)
					{
						ranking.SetListRanker(p.m_StageInfoList);
						ranking.RefreshTopRank();
					}
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetMailList:
			{
				P2C_ResultGetMailList p = new P2C_ResultGetMailList();
				SNetReader.ReadPacket(Packet, p);
				if (p.bStart || MailboxData == null)
				{
					MailboxData = new CMailboxData();
					MailboxData.LoadDate = DateTime.UtcNow;
				}
				foreach (KeyValuePair<byte[], CMailData> pair in p.m_MailboxData.MailList)
				{
					MailboxData.MailList[pair.Key] = pair.Value;
				}
				if (p.bEnd && GameState.IsLobbyScene())
				{
					UILobbyManager.Instance.m_uiMailHelper.CheckNew();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultRouletteEvent:
			{
				P2C_ResultRouletteEvent p = new P2C_ResultRouletteEvent();
				SNetReader.ReadPacket(Packet, p);
				RouletteManager roulette = FindObjectOfType(typeof(RouletteManager)) as RouletteManager;
				if (roulette != null)
				{
					roulette.SetTargetIndex(p.m_Result == (ushort)Packet_Result.Result.Success ? p.m_RouletteIndex : 0);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultPushMessage:
			{
				P2C_ResultPushMessage p = new P2C_ResultPushMessage();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					UserData.MessageOff = !p.m_PushMessage;
					Singleton<OptionManager>.GetInstance().SetHeart(p.m_PushMessage);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultReview:
			{
				P2C_ResultReview p = new P2C_ResultReview();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					UserData.Review = p.m_Review;
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultTutorial:
			{
				P2C_ResultTutorial p = new P2C_ResultTutorial();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					UserData.TutorialKey = p.m_TutorialKey;
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultUseItem:
			{
				P2C_ResultUseItem p = new P2C_ResultUseItem();
				SNetReader.ReadPacket(Packet, p);
				UINewLobby_LobbyItemControl lobbyItems = FindObjectOfType(typeof(UINewLobby_LobbyItemControl)) as UINewLobby_LobbyItemControl;
				if (p.m_Result == (ushort)Packet_Result.Result.Success && lobbyItems != null)
				{
					lobbyItems.RefreshLobbyItemByNet(p.m_ID);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultUpgradeEquip:
			{
				P2C_ResultUpgradeEquip p = new P2C_ResultUpgradeEquip();
				SNetReader.ReadPacket(Packet, p);
				OnResultUpgrade((Packet_Result.Result)p.m_Result, p.m_ItemID, true);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultUpgradePet:
			{
				P2C_ResultUpgradePet p = new P2C_ResultUpgradePet();
				SNetReader.ReadPacket(Packet, p);
				OnResultUpgrade((Packet_Result.Result)p.m_Result, p.m_ItemID, false);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultBillingFenreto:
			{
				P2C_ResultBillingFenreto p = new P2C_ResultBillingFenreto();
				SNetReader.ReadPacket(Packet, p);
				BillingManager.Instance.OnResultBilling(p.m_Result, p.m_Response);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultVerifyBillingFenreto:
			{
				P2C_ResultVerifyBillingFenreto p = new P2C_ResultVerifyBillingFenreto();
				SNetReader.ReadPacket(Packet, p);
				BillingManager.Instance.OnResultVerifyBilling(p.m_Result, p.m_VerifyType, p.m_Response);
			}
			break;
		case Packet_C2P.Protocol.P2C_ReportEventList:
			{
				P2C_ReportEventList p = new P2C_ReportEventList();
				SNetReader.ReadPacket(Packet, p);
				foreach (CEventData eventData in p.m_EventList)
				{
					EventManager.GetInstance().AddDailyEventData(eventData);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetRankList:
			{
				P2C_ResultGetRankList p = new P2C_ResultGetRankList();
				SNetReader.ReadPacket(Packet, p);
				WorldChallenge worldChallenge = GetWorldChallenge(p.m_Type);
				if (worldChallenge != null)
				{
					worldChallenge.SetUserCount(0, p.m_TotalWeekUserCount);
					worldChallenge.SetList(0, p.m_TotalWeekRankList);
					worldChallenge.UpdateSlot(0, false);
					worldChallenge.SetReward(p.m_RewardCash, p.m_RewardTrophy);

					// 순위를 받으면 월드 챌린지 창을 연다 (지난 시즌은 그 창을)
					if (p.m_Type == 0)
					{
						PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_LatestWorldChallenge, true);
						UILobbyManager.Instance.CheckOpenWeekRanking();
					}
					else
					{
						PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_PastWorldChallenge, true);
					}
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetFriendRankList:
			{
				P2C_ResultGetFriendRankList p = new P2C_ResultGetFriendRankList();
				SNetReader.ReadPacket(Packet, p);
				WorldChallenge worldChallenge = GetWorldChallenge(p.m_Type);
				if (worldChallenge != null)
				{
					worldChallenge.SetList(1, p.m_WeekFriendRankList);
					if (p.m_EndFlag)
					{
						worldChallenge.UpdateSlot(1, true);
					}
				}
				foreach (CBaseRankInfo info in p.m_WeekFriendRankList)
				{
					Singleton<FriendManager>.GetInstance().SetFriendWorldChallengeScore(info.UserID, info.Score);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultRewardRank:
			{
				P2C_ResultRewardRank p = new P2C_ResultRewardRank();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (int)Packet_Result.Result.Success && GameState.IsLobbyScene())
				{
					WorldChallengeManager.GetInstance().UseRewardData(CGameDefine.RankModeType.WeekRank);
					UILobbyManager.Instance.m_WorldChallenge.SetReward(0, 0);
					UILobby_Common_Message.Instance.ShowCenterPopup_GetReward();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetDetailRankInfo:
			{
				P2C_ResultGetDetailRankInfo p = new P2C_ResultGetDetailRankInfo();
				SNetReader.ReadPacket(Packet, p);
				WorldChallenge worldChallenge = GetWorldChallenge(p.m_Type);
				if (worldChallenge != null)
				{
					CWeekRankUserInfo week = p.m_WeekRankUserInfo;
					worldChallenge.m_Record.SetWeekInfo(week.Rank, week.RankPercent, week.Score, week.Distance);
					worldChallenge.m_Record.WeekRankBestScore = week.Score;
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultTeamEnchant:
			{
				P2C_ResultTeamEnchant p = new P2C_ResultTeamEnchant();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					CTeamData team = UserData.TeamList.Find(e => e.Key == p.m_Key);
					if (team == null)
					{
						team = new CTeamData();
						team.Key = p.m_Key;
						UserData.TeamList.Add(team);
					}
					team.Level = p.m_Level;
					SkillManager.GetInstance().SetLevel(p.m_Key, p.m_Level);
				}
				else
				{
					OnShortMoney((Packet_Result.Result)p.m_Result);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultQuestUpdate:
			{
				P2C_ResultQuestUpdate p = new P2C_ResultQuestUpdate();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					CQuestData quest = new CQuestData();
					quest.QuestID = p.m_QuestID;
					quest.Step = p.m_Step;
					quest.Value = p.m_Value;
					quest.State = p.m_State;
					UpdateQuest(quest);
					if (GameState.IsLobbyScene() && UILobbyManager.Instance.m_uiQuestHelper != null)
					{
						UILobbyManager.Instance.m_uiQuestHelper.UpdateSlotData(p.m_QuestID);
					}
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ReportQuestList:
			{
				P2C_ReportQuestList p = new P2C_ReportQuestList();
				SNetReader.ReadPacket(Packet, p);
				foreach (CQuestData quest in p.m_QuestList)
				{
					UpdateQuest(quest);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultTeamName:
			{
				P2C_ResultTeamName p = new P2C_ResultTeamName();
				SNetReader.ReadPacket(Packet, p);
				OnResultTeamName((Packet_Result.Result)p.m_Result, p.m_TeamName, p.m_Check);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultDailyEvent:
			{
				P2C_ResultDailyEvent p = new P2C_ResultDailyEvent();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					UserData.DailyEventCount = p.m_DailyEventKey;
					Singleton<TaskManager>.GetInstance().AddTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIDailyEvent);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultFindAccount:
			{
				P2C_ResultFindAccount p = new P2C_ResultFindAccount();
				SNetReader.ReadPacket(Packet, p);
				P2C_ResultFindAccount((Packet_Result.Result)p.m_Result, p.m_TeamName, p.m_CharID, p.m_Level, p.m_Exp, p.m_SeasonRankRate, p.m_SeasonRankScore);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultNation:
			{
				P2C_ResultNation p = new P2C_ResultNation();
				SNetReader.ReadPacket(Packet, p);
				OnResultNation((Packet_Result.Result)p.m_Result, p.m_Nation);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultGetTempRankInfo:
			{
				P2C_ResultGetTempRankInfo p = new P2C_ResultGetTempRankInfo();
				SNetReader.ReadPacket(Packet, p);
				WorldChallenge worldChallenge = GetWorldChallenge(p.m_Type);
				if (worldChallenge != null)
				{
					int nation = 0;
					int.TryParse(p.m_Nation, out nation);
					CSeasonRankInfo season = p.m_SeasonRankInfo;
					CWeekRankUserInfo week = p.m_WeekRankInfo;
					CWeekEquipInfo equip = p.m_EquipInfo;
					worldChallenge.SelectSlot(p.m_UserID);
					worldChallenge.m_Detail.SetBaseInfo(p.m_UserID, p.m_TeamName, nation, season.RankPercent, season.Score);
					worldChallenge.m_Detail.SetSeasonInfo(season.Rank, season.RankPercent, season.Score, season.Distance, season.Trophy);
					worldChallenge.m_Detail.SetWeekInfo(week.Rank, week.RankPercent, week.Score, week.Distance);
					worldChallenge.m_Detail.SetEquipInfo(equip.UserLevel, equip.CharID, equip.JetPack, equip.Bot1, equip.Bot2);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultAskGift:
			{
				P2C_ResultAskGift p = new P2C_ResultAskGift();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result != (ushort)Packet_Result.Result.Success && GameState.IsLobbyScene())
				{
					UILobby_Common_Message.Instance.ShowCenterPopup(5037);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ReportChallengeQuest:
			{
				P2C_ReportChallengeQuest p = new P2C_ReportChallengeQuest();
				SNetReader.ReadPacket(Packet, p);
				UpdateChallengeQuest(p.m_Quest);
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultChallengeQuestReward:
			{
				P2C_ResultChallengeQuestReward p = new P2C_ResultChallengeQuestReward();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success && GameState.IsLobbyScene())
				{
					CChallengeQuestData quest = UserData.ChallengeQuestList.Find(e => e.TypeID == p.m_TypeID);
					if (quest != null && UILobbyManager.Instance.m_WorldChallenge_Quest_Helper != null)
					{
						UILobbyManager.Instance.m_WorldChallenge_Quest_Helper.SetInfo(quest);
					}
					UILobby_Common_Message.Instance.ShowCenterPopup_GetReward();
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultNewDailyEvent:
			{
				P2C_ResultNewDailyEvent p = new P2C_ResultNewDailyEvent();
				SNetReader.ReadPacket(Packet, p);
				if (p.m_Result == (ushort)Packet_Result.Result.Success)
				{
					UserData.NewDailyEventCount = p.m_NewDailyEventKey;
					Singleton<TaskManager>.GetInstance().AddTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUINewDailyEvent);
				}
			}
			break;
		case Packet_C2P.Protocol.P2C_ResultRevivalAccount:
			{
				P2C_ResultRevivalAccount p = new P2C_ResultRevivalAccount();
				SNetReader.ReadPacket(Packet, p);
				OnResultRevivalAccount((Packet_Result.Result)p.m_Result);
			}
			break;
		}
	}

	private WorldChallenge GetWorldChallenge(byte Type)
	{
		if (GameState.IsLobbyScene() == false)
		{
			return null;
		}
		return (Type == 0) ? UILobbyManager.Instance.m_WorldChallenge : UILobbyManager.Instance.m_WorldChallenge_Past;
	}

	private void UpdateQuest(CQuestData Quest)
	{
		int index = UserData.QuestList.FindIndex(e => e.QuestID == Quest.QuestID);
		if (index < 0)
		{
			UserData.QuestList.Add(Quest);
		}
		else
		{
			UserData.QuestList[index] = Quest;
		}
		QuestManager.GetInstance().UpdateQuest(Quest);
	}

	private void UpdateChallengeQuest(CChallengeQuestData Quest)
	{
		int index = UserData.ChallengeQuestList.FindIndex(e => e.TypeID == Quest.TypeID);
		if (index < 0)
		{
			UserData.ChallengeQuestList.Add(Quest);
		}
		else
		{
			UserData.ChallengeQuestList[index] = Quest;
		}
	}

	// 서버가 알려준 유저 정보 값의 변화
	private void ApplyValue(Packet_C2P.ValueType Type, string ID, string Value)
	{
		if (UserData == null)
		{
			return;
		}

		switch (Type)
		{
		case Packet_C2P.ValueType.SumMoney:				UserData.SumMoney = int.Parse(Value);		break;
		case Packet_C2P.ValueType.SumDelivery:			UserData.SumDelivery = int.Parse(Value);	break;
		case Packet_C2P.ValueType.Money:				UserData.Money = int.Parse(Value);			break;
		case Packet_C2P.ValueType.Cash:					UserData.Cash = int.Parse(Value);			break;
		case Packet_C2P.ValueType.Heart:				UserData.Heart = int.Parse(Value);			break;
		case Packet_C2P.ValueType.HeartRefillTime:		UserData.HeartRefillTime = DateTime.UtcNow.AddSeconds(double.Parse(Value, System.Globalization.CultureInfo.InvariantCulture));	break;
		case Packet_C2P.ValueType.MainCharID:			UserData.MainCharID = Value;				break;
		case Packet_C2P.ValueType.MainEquipID:			UserData.MainEquipID = Value;				break;
		case Packet_C2P.ValueType.MainPetID1:			UserData.MainPetID1 = Value;				break;
		case Packet_C2P.ValueType.MainPetID2:			UserData.MainPetID2 = Value;				break;
		case Packet_C2P.ValueType.SumFailCount:			UserData.SumFailCount = int.Parse(Value);	break;
		case Packet_C2P.ValueType.IncreaseMaxHeartFlag:	UserData.IncreaseMaxHeartFlag = byte.Parse(Value);	break;
		case Packet_C2P.ValueType.RouletteCount:		UserData.RouletteCount = int.Parse(Value);	break;
		case Packet_C2P.ValueType.AskGiftCount:			UserData.AskGiftCount = int.Parse(Value);	break;
		case Packet_C2P.ValueType.UserExp:				UserData.Exp = int.Parse(Value);			break;
		case Packet_C2P.ValueType.UserLevel:
			UserData.Level = byte.Parse(Value);
			PlayerDataBase.Instance.UserLevel = UserData.Level;
			break;
		case Packet_C2P.ValueType.Combo:				UserData.MaxCombo = int.Parse(Value);		break;
		case Packet_C2P.ValueType.NovicePackageCount:	UserData.NovicePackageCount = byte.Parse(Value);	break;
		case Packet_C2P.ValueType.SurvivalPackageCount:	UserData.SurvivalPackageCount = byte.Parse(Value);	break;
		case Packet_C2P.ValueType.HaveTrophy:			UserData.Trophy = int.Parse(Value);			break;
		case Packet_C2P.ValueType.TotalTrophy:			UserData.TotalTrophy = int.Parse(Value);	break;
		case Packet_C2P.ValueType.RankFreeCount:		UserData.RankFreeCount = byte.Parse(Value);	break;
		case Packet_C2P.ValueType.SeasonNumber:			UserData.SeasonNumber = int.Parse(Value);	break;
		case Packet_C2P.ValueType.SeasonRankRate:
			{
				// 티어가 바뀌면 로비의 알림 창이 띄운다 (NoticeWindow_Tier_Up / NoticeWindow_Tier_Down)
				Tier_Detail before = Singleton<TierManager>.GetInstance().GetTier(true);
				UserData.SeasonRankRate = float.Parse(Value, System.Globalization.CultureInfo.InvariantCulture);
				Tier_Detail after = Singleton<TierManager>.GetInstance().GetTier(true);
				if (before != null && after != null && after.Rate != before.Rate)
				{
					CommonUtility.SaveCache<int>(after.Rate < before.Rate ? "tier_up" : "tier_down", 1);
				}
			}
			break;
		case Packet_C2P.ValueType.LastSeasonRankRate:	UserData.LastSeasonRankRate = float.Parse(Value, System.Globalization.CultureInfo.InvariantCulture);	break;
		case Packet_C2P.ValueType.Vip:					UserData.VipEndDate = Convert.ToDateTime(Value);	break;
		case Packet_C2P.ValueType.StageClearEventDate:	UserData.StageEventDate = Convert.ToDateTime(Value);	break;
		case Packet_C2P.ValueType.BuyItemEventDate:		UserData.BuyItemEventDate = Convert.ToDateTime(Value);	break;
		case Packet_C2P.ValueType.ShopDiscountDate:		UserData.ShopEventDate = Convert.ToDateTime(Value);		break;
		case Packet_C2P.ValueType.LevelUpDate:			UserData.LevelUpEventDate = Convert.ToDateTime(Value);	break;
		case Packet_C2P.ValueType.LoginEventDate:		UserData.LoginEventDate = Convert.ToDateTime(Value);	break;
		case Packet_C2P.ValueType.HeartMessage:			UserData.MessageOff = bool.Parse(Value);	break;
		case Packet_C2P.ValueType.RecvGateway:
			{
				int gateway = int.Parse(Value);
				if (UserData.GatewayList.Contains(gateway) == false)
				{
					UserData.GatewayList.Add(gateway);
				}
			}
			break;
		case Packet_C2P.ValueType.WeekSpecialReward:
			{
				int reward = int.Parse(Value);
				if (UserData.WeekSpecialRewardList.Contains(reward) == false)
				{
					UserData.WeekSpecialRewardList.Add(reward);
				}
			}
			break;
		case Packet_C2P.ValueType.SendHeartFriendID:
			{
				CSendHeartData heart = UserData.SendHeartList.Find(e => e.FriendID == ID);
				if (heart == null)
				{
					heart = new CSendHeartData();
					heart.FriendID = ID;
					UserData.SendHeartList.Add(heart);
				}
				heart.SendDate = Convert.ToDateTime(Value);
			}
			break;
		case Packet_C2P.ValueType.AskHeartFriendID:
			{
				CAskHeartData heart = UserData.AskHeartList.Find(e => e.FriendID == ID);
				if (heart == null)
				{
					heart = new CAskHeartData();
					heart.FriendID = ID;
					UserData.AskHeartList.Add(heart);
				}
				heart.SendDate = Convert.ToDateTime(Value);
			}
			break;
		case Packet_C2P.ValueType.Char:
			if (UserData.GetCharData(ID) == null)
			{
				CCharData charData = new CCharData();
				charData.CharID = ID;
				UserData.CharList.Add(charData);
			}
			break;
		case Packet_C2P.ValueType.Equip:
			{
				CEquipData equip = UserData.GetEquipData(ID);
				if (equip == null)
				{
					equip = new CEquipData();
					equip.EquipID = ID;
					UserData.EquipList.Add(equip);
				}
				equip.Level = int.Parse(Value);
			}
			break;
		case Packet_C2P.ValueType.PetUpdate:
		case Packet_C2P.ValueType.PetNewFlag:
			{
				CPetData pet = UserData.GetPetData(ID);
				if (pet == null)
				{
					pet = new CPetData();
					pet.PetID = ID;
					UserData.PetList.Add(pet);
				}
				if (Type == Packet_C2P.ValueType.PetUpdate)
				{
					pet.Level = int.Parse(Value);
				}
			}
			break;
		case Packet_C2P.ValueType.ItemCount:
			SetItemCount(UserData.ItemList, ID, int.Parse(Value));
			break;
		case Packet_C2P.ValueType.PartsItemCount:
			SetItemCount(UserData.PartsItemList, ID, int.Parse(Value));
			break;
		case Packet_C2P.ValueType.StageMissionState:
			GetStage(int.Parse(ID)).MissionState = byte.Parse(Value);
			break;
		case Packet_C2P.ValueType.StageAcheiveStar:
			GetStage(int.Parse(ID)).AchieveStar = byte.Parse(Value);
			break;
		case Packet_C2P.ValueType.StageScore:
			GetStage(int.Parse(ID)).Score = int.Parse(Value);
			break;
		}
	}

	private static void SetItemCount(List<CItemData> List, string ID, int Count)
	{
		CItemData item = List.Find(e => string.Compare(e.ItemID, ID, true) == 0);
		if (item == null)
		{
			item = new CItemData();
			item.ItemID = ID;
			List.Add(item);
		}
		item.Count = Count;
	}

	private CStageData GetStage(int Stage)
	{
		CStageData stageData = UserData.GetStageData(Stage);
		if (stageData == null)
		{
			stageData = new CStageData();
			stageData.Stage = Stage;
			stageData.AchieveDate = DateTime.UtcNow;
			UserData.StageList.Add(stageData);
			UserData.StageList.Sort((a, b) => a.Stage.CompareTo(b.Stage));
		}
		return stageData;
	}

	// 돈이나 캐시가 모자라 거절된 요청 : 상점으로 안내한다
	private bool OnShortMoney(Packet_Result.Result Result)
	{
		if (GameState.IsLobbyScene() == false)
		{
			return false;
		}

		switch (Result)
		{
		case Packet_Result.Result.BuyError_ShortMoney:
			UILobby_Common_Message.Instance.OpenMsgBox_Gold();
			return true;
		case Packet_Result.Result.BuyError_ShortCash:
			UILobby_Common_Message.Instance.OpenMsgBox_Cash();
			return true;
		case Packet_Result.Result.StartGameError_ShortHeart:
			UILobby_Common_Message.Instance.OpenMsgBox_Heart();
			return true;
		}
		return false;
	}

	private void OnResultBuy(Packet_Result.Result Result, Packet_C2P.BuyType Type, string ID)
	{
		if (Result != Packet_Result.Result.Success)
		{
			if (OnShortMoney(Result) == false && GameState.IsLobbyScene())
			{
				UILobby_Common_Message.Instance.ShowCenterPopup_PreparingServices();
			}
			return;
		}

		if (GameState.IsLobbyScene() == false)
		{
			return;
		}

		UILobbyManager lobby = UILobbyManager.Instance;
		switch (Type)
		{
		case Packet_C2P.BuyType.Money:
			lobby.m_MainShopHelper.RefreshBuyGoldByNet();
			break;
		case Packet_C2P.BuyType.Char:
			lobby.m_uiNewSelectorChar.m_charGrid.RefreshCharData();
			break;
		case Packet_C2P.BuyType.Equip:
			lobby.m_uiNewSelectorJetpack.m_jetGrid.RefreshJetpackData();
			break;
		case Packet_C2P.BuyType.PetCard:
			lobby.m_uiNewSelectorBot.m_botGrid.RefreshBotData();
			break;
		case Packet_C2P.BuyType.GateWay:
			UILobby_Common_Message.Instance.ShowCenterPopup_GateOpen();
			UINewLobby_Gateway_Helper gateway = FindObjectOfType(typeof(UINewLobby_Gateway_Helper)) as UINewLobby_Gateway_Helper;
			if (gateway != null)
			{
				gateway.ActiveGateOpen();
			}
			return;
		case Packet_C2P.BuyType.Item:
			{
				CItemData item = UserData.GetItemData(ID);
				UINewLobby_Shop_Item_Control itemControl = FindObjectOfType(typeof(UINewLobby_Shop_Item_Control)) as UINewLobby_Shop_Item_Control;
				if (itemControl != null && item != null)
				{
					itemControl.RefreshItemCountByNet(item.Count);
				}
				UINewLobby_LobbyItemControl lobbyItems = FindObjectOfType(typeof(UINewLobby_LobbyItemControl)) as UINewLobby_LobbyItemControl;
				if (lobbyItems != null && item != null)
				{
					lobbyItems.RefreshLobbyItemCountByNet(ID, item.Count);
				}
			}
			break;
		}

		UILobby_Common_Message.Instance.ShowCenterPopup_CompleteBuy();
	}

	private void OnResultSelect(Packet_Result.Result Result, Packet_C2P.SelectType Type, string ID)
	{
		if (Result != Packet_Result.Result.Success)
		{
			return;
		}

		switch (Type)
		{
		case Packet_C2P.SelectType.MainChar:	UserData.MainCharID = ID;	break;
		case Packet_C2P.SelectType.MainEquip:	UserData.MainEquipID = ID;	break;
		case Packet_C2P.SelectType.MainPet1:	UserData.MainPetID1 = ID;	break;
		case Packet_C2P.SelectType.MainPet2:	UserData.MainPetID2 = ID;	break;
		}

		if (GameState.IsLobbyScene() == false)
		{
			return;
		}

		// 로비 : 선택창, 준비창, 상단의 캐릭터를 새로 고친다
		UILobbyManager lobby = UILobbyManager.Instance;
		UINewLobby_Ready_Selector ready = lobby.m_StageReadyHelper.m_Selector;
		switch (Type)
		{
		case Packet_C2P.SelectType.MainChar:
			lobby.m_uiNewSelectorChar.m_charGrid.SelectedSlot(ID);
			ready.SetCharacter(ID);
			lobby.m_uiTop.SetupTop();
			lobby.m_uiMainButtonBL.UpdateSelectPlayer();
			break;
		case Packet_C2P.SelectType.MainEquip:
			lobby.m_uiNewSelectorJetpack.m_jetGrid.SelectedSlot(ID);
			lobby.m_SelectorHelper.SetJetpackDetailInfo(ID);
			ready.SetJetpakc(ID);
			break;
		case Packet_C2P.SelectType.MainPet1:
		case Packet_C2P.SelectType.MainPet2:
			if (Type == Packet_C2P.SelectType.MainPet1)
			{
				ready.SetFstBot(ID);
			}
			else
			{
				ready.SetSndBot(ID);
			}
			lobby.m_uiNewSelectorBot.m_botHelper.RefreshSelectSlot();
			lobby.m_uiNewSelectorBot.m_botGrid.RefreshBotData();
			break;
		}

		// 튜토리얼이 누른 선택이면 다음 단계로
		UINewLobby_Tutorial tutorial = lobby.m_uiLobbyTutorial;
		if (Type == Packet_C2P.SelectType.MainEquip && tutorial.m_jetPackTutorial != null)
		{
			tutorial.m_jetPackTutorial.JetpackUse();
		}
		else if (Type == Packet_C2P.SelectType.MainPet1 && tutorial.m_botTutorial != null && tutorial.m_botTutorial.m_bSendPacket)
		{
			tutorial.m_botTutorial.Step5();
		}
	}

	private void OnResultStartGame(P2C_ResultStartGame Packet)
	{
		if (Packet.m_Result != (ushort)Packet_Result.Result.Success)
		{
			OnShortMoney((Packet_Result.Result)Packet.m_Result);
			return;
		}

		UserData.Heart = Packet.m_MyHeart;

		if (GameState.IsLobbyScene() && UIDialogSceneControl.Instance.IsCheckPrologue() == false)
		{
			UILobbyManager.Instance.PlayAni();
		}
	}

	private void OnResultReadMail(Packet_Result.Result Result, List<ObjectId> MailIDList, bool GetAllMail)
	{
		if (Result != Packet_Result.Result.Success)
		{
			if (Result == Packet_Result.Result.ReadMailError_MaxHeartCount && GameState.IsLobbyScene())
			{
				UILobby_Common_Message.Instance.ShowCenterPopup_AlreadyHeartFull();
			}
			return;
		}

		CMailData lastMail = null;
		foreach (ObjectId mailID in MailIDList)
		{
			byte[] key = mailID.ToByteArray();
			if (MailboxData != null && MailboxData.MailList.ContainsKey(key))
			{
				lastMail = MailboxData.MailList[key];
				MailboxData.MailList.Remove(key);
			}
		}

		if (GameState.IsLobbyScene() == false)
		{
			return;
		}

		UINewLobby_Mail_Helper mailHelper = UILobbyManager.Instance.m_uiMailHelper;
		foreach (ObjectId mailID in MailIDList)
		{
			mailHelper.m_gridMailSlot.ReadMail(mailID);
			mailHelper.m_gridMailSlot.ReadGiftMail(mailID);
			mailHelper.m_gridMailSlot.ReadGMMail(mailID);
		}
		mailHelper.CheckNew();

		if (GetAllMail || MailIDList.Count > 1)
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_GetAllMessage();
		}
		else if (lastMail != null && lastMail.Type == CGameDefine.MailType.HeartGet.ToString())
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_GetHeart(lastMail.SendID);
		}
		else if (lastMail != null && lastMail.Type == CGameDefine.MailType.AskHeart.ToString())
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_SendHeart(lastMail.SendID);
		}
		else
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_GetReward();
		}
	}

	// 장비(IsEquip) / 펫 강화 결과 : 레벨업 창을 새 레벨로 다시 채운다
	private void OnResultUpgrade(Packet_Result.Result Result, string ItemID, bool IsEquip)
	{
		if (Result != Packet_Result.Result.Success)
		{
			OnShortMoney(Result);
			return;
		}

		UINewLobby_LevelUpHelper levelUp = FindObjectOfType(typeof(UINewLobby_LevelUpHelper)) as UINewLobby_LevelUpHelper;
		if (levelUp == null)
		{
			return;
		}

		UINewLobby_Tutorial tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
		if (IsEquip)
		{
			levelUp.SetDataGear(ItemID);
			levelUp.m_GearHelper.m_LevelUpAniHelper.Play();
			if (tutorial.m_jetPackTutorial != null)
			{
				tutorial.m_jetPackTutorial.JetpackUpgrade();	// 튜토리얼이 누른 강화면 다음 단계로
			}

			UINewLobby_Ready_Selector readySelector = FindObjectOfType(typeof(UINewLobby_Ready_Selector)) as UINewLobby_Ready_Selector;
			if (readySelector != null)
			{
				readySelector.UpdateLevelZetpack(ItemID);
			}
			UINewLobby_Selector_Helper selector = FindObjectOfType(typeof(UINewLobby_Selector_Helper)) as UINewLobby_Selector_Helper;
			if (selector != null)
			{
				selector.UpdateJetpackLevel();
			}
		}
		else
		{
			levelUp.SetDataBot(ItemID);
			levelUp.m_BotHelper.m_LevelUpAniHelper.Play();
			if (tutorial.m_botUpgradeTutorial != null)
			{
				tutorial.m_botUpgradeTutorial.Step7();	// 튜토리얼이 누른 강화면 다음 단계로
			}
		}
	}

	private void OnResultSendMail(Packet_Result.Result Result, string FriendID, string MailType)
	{
		if (GameState.IsLobbyScene() == false)
		{
			return;
		}

		if (Result != Packet_Result.Result.Success)
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_PreparingServices();
			return;
		}

		if (MailType == Asset_Common.eMailType.SendHeart.ToString())
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_SendHeart(FriendID);
		}
		else
		{
			UILobby_Common_Message.Instance.ShowCenterPopup_AskHeart();
		}

		UINewLobby_Present_Helper present = FindObjectOfType(typeof(UINewLobby_Present_Helper)) as UINewLobby_Present_Helper;
		if (present != null)
		{
			present.RefreshFriendListState(FriendID);
		}
		if (UILobbyManager.Instance.m_uiFriendGrid != null)
		{
			UILobbyManager.Instance.m_uiFriendGrid.RefreshRequsetState(FriendID);
		}
		UILobbyManager.Instance.m_uiMailHelper.m_gridMailSlot.RefreshSendMailButtonState(FriendID);
	}

	private void OnResultTeamName(Packet_Result.Result Result, string TeamName, bool Check)
	{
		UIStart_TeamName_Helper helper = FindObjectOfType(typeof(UIStart_TeamName_Helper)) as UIStart_TeamName_Helper;

		if (Check)
		{
			if (helper != null)
			{
				helper.ClearRequestOverlap(Result);
				if (Result == Packet_Result.Result.UseTeamName)
				{
					helper.OpenMessage(8001044);
				}
			}
			return;
		}

		if (helper != null)
		{
			helper.ClearRequestCreate(Result);
		}

		if (Result != Packet_Result.Result.Success)
		{
			if (helper != null && Result == Packet_Result.Result.UseTeamName)
			{
				helper.OpenMessage(8001044);	// "The team name is taken."
			}
			else if (helper != null)
			{
				helper.OpenMessage(Asset_Common.GetReplaceTextNum(LocalizeManager.Instance.GetText(8001013, false), helper.m_min.ToString()));
			}
			return;
		}

		UserData.TeamName = TeamName;

		if (GameState.IsLobbyScene())
		{
			UILobbyManager.Instance.ActiveTeamNameHelper(false);
			UILobbyManager.Instance.ActiveCreateUserData(true);
		}
		else
		{
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_TeamName, false);
			if (ActiveCreateUserData() == false && GameState.IsStartScene())
			{
				UIStartManager.Instance.ActiveTouchStarter();
			}
		}
	}

	private void OnResultNation(Packet_Result.Result Result, int Nation)
	{
		UIStart_NationSelect_Helper helper = FindObjectOfType(typeof(UIStart_NationSelect_Helper)) as UIStart_NationSelect_Helper;
		if (helper != null)
		{
			helper.ClearRequest();
		}

		if (Result != Packet_Result.Result.Success)
		{
			return;
		}

		UserData.Nation = Nation;

		if (GameState.IsLobbyScene())
		{
			if (helper != null)
			{
				helper.OpenWorldChallenge();
			}
			UILobbyManager.Instance.ActiveNationSlectHelper(false);
		}
		else
		{
			if (helper != null)
			{
				helper.Close();
			}
			if (GameState.IsStartScene())
			{
				UIStartManager.Instance.ActiveTouchStarter();
			}
		}
	}

	private void OnResultRevivalAccount(Packet_Result.Result Result)
	{
		if (Result != Packet_Result.Result.Success)
		{
			OnResultError(Result);
			return;
		}

		m_IsWithdrawal = false;
		UserData.Deleted = false;

		if (GameState.IsStartScene())
		{
			UIStartManager.Instance.StartGameStateLobby();
		}
		else if (GameState.IsReStartScene())
		{
			UIReStartManager.Instance.StartGameStateLobby();
		}
	}

	// 계정 찾기 결과 : 지금 계정과 찾은 계정 중 고르는 창을 연다.
	public void P2C_ResultFindAccount(Packet_Result.Result result, string teamName, string charID, int level, int exp, float rankRate, int rankScore)
	{
		UIBusyMark.Instance.Hide(true);

		if (GameState.IsLobbyScene() == false)
		{
			return;
		}

		UILobbyManager lobby = UILobbyManager.Instance;
		lobby.ActiveAccountSelectHelper(true);
		lobby.m_uiAccountSelectHelper.SetDataCurrent();
		lobby.m_uiAccountSelectHelper.SetDataDifferent(result, teamName, charID, level, exp, rankRate, rankScore);
	}

	//-----------------------------------------------------
	// 요청

	public void C2P_RequestWithdrawal()
	{
		C2P_RequestWithdrawal packet = new C2P_RequestWithdrawal();
		packet.IsSnsAccount = AccountManager.Instance.IsFacebookId || AccountManager.Instance.IsGooglePlusId || AccountManager.Instance.IsAppleGameCenterId;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestRevivalAccount()
	{
		C2P_RequestRevivalAccount packet = new C2P_RequestRevivalAccount();
		packet.m_UserID = AccountManager.Instance.User.userKey;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestFindAccount(string userAccountID)
	{
		C2P_RequestFindAccount packet = new C2P_RequestFindAccount();
		packet.m_UserAccountID = userAccountID;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestBuy(int type, string uid, int menu_pos = 0)
	{
		C2P_RequestBuy packet = new C2P_RequestBuy();
		packet.m_Type = (byte)type;
		packet.m_ID = uid;
		packet.m_ItemIndex = (byte)menu_pos;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestSelect(int type, string id)
	{
		C2P_RequestSelect packet = new C2P_RequestSelect();
		packet.m_Type = (byte)type;
		packet.m_ID = id;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestUseItem(string itemID)
	{
		C2P_RequestUseItem packet = new C2P_RequestUseItem();
		packet.m_ID = itemID;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_ReportUpgradeEquip(string itemID, bool isCash)
	{
		C2P_ReportUpgradeEquip packet = new C2P_ReportUpgradeEquip();
		packet.m_ItemID = itemID;
		packet.m_IsCash = isCash;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportUpgradePet(string itemID)
	{
		C2P_ReportUpgradePet packet = new C2P_ReportUpgradePet();
		packet.m_ItemID = itemID;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestBillingFenreto(string storeType, string itemID, string userType)
	{
		C2P_RequestBillingFenreto packet = new C2P_RequestBillingFenreto();
		packet.m_StoreType = storeType;
		packet.m_ItemID = itemID;
		packet.m_UserType = userType;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestVerifyBillingFenreto(string verifyType, string storeType, string userType, string purchases)
	{
		C2P_RequestVerifyBillingFenreto packet = new C2P_RequestVerifyBillingFenreto();
		packet.m_VerifyType = verifyType;
		packet.m_StoreType = storeType;
		packet.m_UserType = userType;
		packet.m_Purchases = purchases;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportScene(string scene)
	{
		C2P_ReportScene packet = new C2P_ReportScene();
		packet.m_Scene = scene;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	// 사용할 아이템은 로비에서 고른 아이템
	public void C2P_RequestStartGame(bool retry, int stage)
	{
		C2P_RequestStartGame packet = new C2P_RequestStartGame();
		packet.m_GameModeType = (byte)GameState.m_currentGameMode;
		packet.m_Stage = stage;
		BetterList<MyLobbyItem> itemList = PlayerDataBase.Instance.m_lobbyItems.LobbyItemList;
		for (int i = 0; i < itemList.size; ++i)
		{
			packet.m_UseItemList.Add(itemList[i].m_tid);
		}
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	// cheat : 치트 종료 (미션 완료로 보고)
	public void C2P_RequestEndGame(Asset_Common.ExitType exitType, bool cheat)
	{
		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		resultDB.ExitType = exitType;

		GameData_Result result = GameDataBase.Instance.m_resultGameData;
		PlayerDataBase_FieldStage fieldStage = PlayerDataBase.Instance.m_fieldStageDB;

		C2P_RequestEndGame packet = new C2P_RequestEndGame();
		packet.m_GameModeType = (byte)GameState.m_currentGameMode;
		packet.m_Score = result.m_myTotalScore;
		packet.m_Distance = result.m_myTotalDistance;
		packet.m_Money = result.m_myTotalGoldCount;
		packet.m_PlayTime = result.m_myPlayTime;
		packet.m_MissionState = cheat ? (byte)CGameDefine.MissionState.Mission_Clear : fieldStage.m_fieldStage.m_dpMissionState;
		packet.m_Stage = fieldStage.m_fieldStage.DpStageDBKey;
		packet.m_AchieveStar = (byte)fieldStage.StarAchieved;
		packet.m_Combo = result.m_myTotalComboCount;
		packet.m_LowParts = result.m_myPartsLowCount;
		packet.m_HighParts = result.m_myPartsHighCount;
		packet.m_BestParts = result.m_myPartsBestCount;
		packet.m_Delivery = result.m_myDeliveryScore;
		packet.m_PassDeliveryCount = (byte)result.m_myDeliverySuccessCount;
		packet.m_TouchDown = (byte)((cheat || fieldStage.IsTouchDown) ? 1 : 0);
		if (GameState.IsGameMode_Story())
		{
			// 로비가 읽는 플레이 결과: 다시 할 스테이지, 클리어했으면 다음 스테이지, 최초 클리어 여부, 플레이 전 스테이지 상태
			CStageData stageData = UserData.GetStageData(packet.m_Stage);
			fieldStage.m_fieldStage.m_dpMissionState = stageData != null ? stageData.MissionState : (byte)CGameDefine.MissionState.Mission_None;
			bool cleared = fieldStage.m_fieldStage.m_dpMissionState == (byte)CGameDefine.MissionState.Mission_Clear;
			bool clear = packet.m_MissionState == (byte)CGameDefine.MissionState.Mission_Clear;
			resultDB.IsPlayDone = true;
			resultDB.StageDBKey = (short)packet.m_Stage;
			resultDB.NextDBKey = (short)((clear || cleared) ? packet.m_Stage + 1 : -1);
			resultDB.IsStageFirst = clear && !cleared;
		}
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestReadMail(ObjectId mailID)
	{
		C2P_RequestReadMail packet = new C2P_RequestReadMail();
		packet.m_MailObjectID = mailID;
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestReadMailAll(List<ObjectId> mailIDList)
	{
		C2P_RequestReadMailAll packet = new C2P_RequestReadMailAll();
		packet.m_MailList.AddRange(mailIDList);
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestFriendList(List<string> friendIDList, bool start, bool end)
	{
		C2P_RequestFriendList packet = new C2P_RequestFriendList();
		packet.bStart = start;
		packet.bEnd = end;
		packet.m_FriendIDList.AddRange(friendIDList);
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestInvite(List<string> friendIDList)
	{
		C2P_RequestInvite packet = new C2P_RequestInvite();
		packet.m_FriendIDList.AddRange(friendIDList);
		ReliableWritePlayServer(packet.GetProtocol(), packet.GetCrypt(), packet);
	}

	public void C2P_RequestSendMail(string mailType, string friendID)
	{
		C2P_RequestSendMail packet = new C2P_RequestSendMail();
		packet.m_Type = mailType;
		packet.m_UserID = friendID;
		packet.m_Title = string.Empty;
		packet.m_Msg = string.Empty;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestAskGift(string giftAssetID)
	{
		C2P_RequestAskGift packet = new C2P_RequestAskGift();
		packet.m_GiftAssetID = giftAssetID;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestTeamName(bool check, string teamName)
	{
		C2P_RequestTeamName packet = new C2P_RequestTeamName();
		packet.m_Check = check;
		packet.m_TeamName = teamName;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestNation(int nation)
	{
		C2P_RequestNation packet = new C2P_RequestNation();
		packet.m_Nation = nation;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestGetStageInfo(int stage)
	{
		C2P_RequestGetStageInfo packet = new C2P_RequestGetStageInfo();
		packet.m_Stage = stage;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestGetRankList(int type)
	{
		C2P_RequestGetRankList packet = new C2P_RequestGetRankList();
		packet.m_Type = (byte)type;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestGetFriendRankList(int type)
	{
		C2P_RequestGetFriendRankList packet = new C2P_RequestGetFriendRankList();
		packet.m_Type = (byte)type;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestGetDetailRankInfo(string userID, int type)
	{
		C2P_RequestGetDetailRankInfo packet = new C2P_RequestGetDetailRankInfo();
		packet.m_UserID = userID;
		packet.m_Type = (byte)type;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestGetTempRankInfo(string userID, int type)
	{
		C2P_RequestGetTempRankInfo packet = new C2P_RequestGetTempRankInfo();
		packet.m_UserID = userID;
		packet.m_Type = (byte)type;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestRewardRank(CGameDefine.RankModeType rankModeType)
	{
		C2P_RequestRewardRank packet = new C2P_RequestRewardRank();
		packet.m_RewardType = (byte)rankModeType;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestQuestUpdate(int questID, int value)
	{
		C2P_RequestQuestUpdate packet = new C2P_RequestQuestUpdate();
		packet.m_QuestID = questID;
		packet.m_Value = value;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestQuestReward(int questID)
	{
		C2P_RequestQuestReward packet = new C2P_RequestQuestReward();
		packet.m_QuestID = questID;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestChallengeQuestReward(int typeID, int questID)
	{
		C2P_RequestChallengeQuestReward packet = new C2P_RequestChallengeQuestReward();
		packet.m_TypeID = typeID;
		packet.m_QuestID = questID;
		ReliableWritePlayServer(packet);
	}

	public void C2P_RequestRouletteEvent()
	{
		ReliableWritePlayServer(new C2P_RequestRouletteEvent());
	}

	public void C2P_RequestTeamEnchant(int key)
	{
		C2P_RequestTeamEnchant packet = new C2P_RequestTeamEnchant();
		packet.m_Key = key;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportTutorial(int tutorialKey)
	{
		C2P_ReportTutorial packet = new C2P_ReportTutorial();
		packet.m_TutorialKey = tutorialKey;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportReview(int review)
	{
		C2P_ReportReview packet = new C2P_ReportReview();
		packet.m_Review = review;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportLanguageCode(string languageCode)
	{
		C2P_ReportLanguageCode packet = new C2P_ReportLanguageCode();
		packet.m_LanguageCode = languageCode;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ReportPushMessage(bool pushMessage)
	{
		C2P_ReportPushMessage packet = new C2P_ReportPushMessage();
		packet.m_PushMessage = pushMessage;
		ReliableWritePlayServer(packet);
	}

	public void C2P_ResultCheat(string cheat)
	{
		C2P_ResultCheat packet = new C2P_ResultCheat();
		packet.m_Cheat = cheat;
		ReliableWritePlayServer(packet);
	}
}
