// Stand-in for the game's gate and play servers: the play server. It logs a user in (C2P_RequestLogin, then
// C2P_RequestLoginVerify with the token it gave, then C2P_RequestUserData) and answers every request the client sends
// from the request and the user's state in the UserStore: changes of the user's values are reported with
// P2C_ReportValue before the result packet, as the client expects. Prices come from the game's own tables
// (PriceTable); what costs real money (billing) is granted only for a store receipt of an order this server made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using MongoDB.Bson;
using SNetwork;
using Shared;
using Packet_C2P;

namespace GameServer
{
	public class PlayServer
	{
		class Session
		{
			public string UserID;
			public string Token;
			public bool Verified;
			public bool Playing;
			public int PlayStage;
			public byte PlayMode;
			public string Scene = "";
			public List<string> FriendIDs = new List<string>();
		}

		// The mail types the client sends (Asset_Common.eMailType) and what the friend receives.
		const string SendHeart = "SendHeart";
		const string AskHeart = "AskHeart";

		/// <summary>The attendance event (DailyEventTable) the server runs, from its first day to the end of its last day
		/// (settings' DailyEvent); none when the end is not after the start.</summary>
		public DateTime DailyEventStart;
		public DateTime DailyEventEnd;

		readonly SNetServer m_server;
		readonly UserStore m_users;
		readonly PriceTable m_prices;
		readonly Action<string> m_log;
		readonly Dictionary<long, Session> m_sessions = new Dictionary<long, Session>();
		readonly Random m_random = new Random();
		long m_transactionID = DateTime.UtcNow.Ticks;
		/// <summary>The server's notice (settings), sent to each user after their data (P2C_ReportServerNotice); none when empty.</summary>
		public string Notice;
		// The billing orders this server made that no receipt has used yet: transaction -> user and product.
		readonly Dictionary<long, KeyValuePair<string, string>> m_orders = new Dictionary<long, KeyValuePair<string, string>>();

		public PlayServer(SNetServer server, UserStore users, PriceTable prices, Action<string> log)
		{
			m_server = server;
			m_users = users;
			m_prices = prices;
			m_log = log;
		}

		public void OnAccept(long key)
		{
			m_sessions[key] = new Session();
		}

		public void OnClose(long key, CloseType type)
		{
			m_sessions.Remove(key);
		}

		// ----- sending -----

		void Send(long key, INetSerialize packet)
		{
			Type t = packet.GetType();
			ushort protocol = (ushort)t.GetMethod("GetProtocol").Invoke(packet, null);
			CryptType crypt = (CryptType)t.GetMethod("GetCrypt").Invoke(packet, null);
			m_server.Send(key, protocol, crypt, packet);
		}

		void Report(long key, UserState user, Packet_C2P.ValueType type, string id, object value)
		{
			P2C_ReportValue p = new P2C_ReportValue();
			p.m_Type = (byte)type;
			p.m_ObjectID = user.Data._id;
			p.m_ID = id ?? string.Empty;
			p.m_Value = Convert.ToString(value, CultureInfo.InvariantCulture);
			Send(key, p);
		}

		static string Date(DateTime date)
		{
			return date.ToString("yyyy-MM-dd HH:mm:ss");
		}

		long KeyOf(string userID)
		{
			foreach (KeyValuePair<long, Session> pair in m_sessions)
			{
				if (pair.Value.Verified && pair.Value.UserID == userID)
					return pair.Key;
			}
			return 0;
		}

		// ----- receiving -----

		public void OnRecv(long key, byte[] packet)
		{
			if (!m_sessions.TryGetValue(key, out Session session))
				return;
			Packet_C2P.Protocol protocol = (Packet_C2P.Protocol)SNetReader.GetProtocol(packet);

			switch (protocol)
			{
			case Packet_C2P.Protocol.C2P_RequestLogin:
				{
					C2P_RequestLogin p = new C2P_RequestLogin();
					SNetReader.ReadPacket(packet, p);
					Login(key, session, p.m_UserID, p.m_ServerVersion);
				}
				return;
			case Packet_C2P.Protocol.C2P_RequestLoginFenreto:
				{
					// The publisher's certificate cannot be checked from this machine: the sign-in is refused.
					C2P_RequestLoginFenreto p = new C2P_RequestLoginFenreto();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultLogin { m_Result = (ushort)Packet_Result.Result.CertError, m_SecurityToken = string.Empty });
				}
				return;
			case Packet_C2P.Protocol.C2P_RequestLoginVerify:
				{
					C2P_RequestLoginVerify p = new C2P_RequestLoginVerify();
					SNetReader.ReadPacket(packet, p);
					session.Verified = session.Token != null && p.m_SecurityValue == session.Token;
					m_log("play: verify " + session.UserID + " -> " + (session.Verified ? "Success" : "CertError"));
					Send(key, new P2C_ResultLoginVerify { m_Result = (ushort)(session.Verified ? Packet_Result.Result.Success : Packet_Result.Result.CertError) });
				}
				return;
			}

			UserState user = session.Verified ? m_users.Find(session.UserID) : null;
			if (user == null)
			{
				m_log("play: " + protocol + " before login, ignored");
				return;
			}

			RefillHeart(key, user, false);
			m_log("play: " + session.UserID + " " + protocol);

			switch (protocol)
			{
			case Packet_C2P.Protocol.C2P_RequestUserData:
				user.Data.LoginDate = DateTime.UtcNow;
				user.Data.SumLogin++;
				RefillRankFreeCount(user.Data);
				Send(key, new P2C_ResultUserData { m_UserData = user.Data });
				if (!string.IsNullOrEmpty(Notice))
					Send(key, new P2C_ReportServerNotice { m_Notice = Notice });
				break;
			case Packet_C2P.Protocol.C2P_RequestGetMailList:
				SendMailList(key, user);
				break;
			case Packet_C2P.Protocol.C2P_RequestWithdrawal:
				user.Data.Deleted = true;
				user.Data.DeleteDate = DateTime.UtcNow;
				Send(key, new P2C_ResultWithdrawal { m_Result = (ushort)Packet_Result.Result.Success });
				break;
			case Packet_C2P.Protocol.C2P_RequestRevivalAccount:
				{
					C2P_RequestRevivalAccount p = new C2P_RequestRevivalAccount();
					SNetReader.ReadPacket(packet, p);
					bool own = p.m_UserID == user.Data.UserID;
					if (own)
					{
						user.Data.Deleted = false;
						user.Data.DeleteDate = DateTime.MinValue;
					}
					Send(key, new P2C_ResultRevivalAccount { m_Result = (ushort)(own ? Packet_Result.Result.Success : Packet_Result.Result.UserIDError) });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestFindAccount:
				{
					C2P_RequestFindAccount p = new C2P_RequestFindAccount();
					SNetReader.ReadPacket(packet, p);
					UserState found = m_users.Find(p.m_UserAccountID);
					P2C_ResultFindAccount r = new P2C_ResultFindAccount { m_Result = (ushort)Packet_Result.Result.UserIDError, m_TeamName = string.Empty, m_CharID = string.Empty, m_SeasonRankRate = -1.0f };
					if (found != null)
					{
						r.m_Result = (ushort)Packet_Result.Result.Success;
						r.m_TeamName = found.Data.TeamName;
						r.m_CharID = found.Data.MainCharID;
						r.m_Level = found.Data.Level;
						r.m_Exp = found.Data.Exp;
						r.m_SeasonRankRate = found.Data.SeasonRankRate;
						r.m_SeasonRankScore = WeekScore(found);
					}
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestBuy:
				{
					C2P_RequestBuy p = new C2P_RequestBuy();
					SNetReader.ReadPacket(packet, p);
					Packet_Result.Result result = Buy(key, user, (Packet_C2P.BuyType)p.m_Type, p.m_ID, p.m_ItemIndex);
					Send(key, new P2C_ResultBuy { m_Result = (ushort)result, m_Type = p.m_Type, m_ID = p.m_ID });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestSelect:
				{
					C2P_RequestSelect p = new C2P_RequestSelect();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultSelect { m_Result = (ushort)Select(user, (Packet_C2P.SelectType)p.m_Type, p.m_ID), m_Type = p.m_Type, m_ID = p.m_ID });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestUseItem:
				{
					C2P_RequestUseItem p = new C2P_RequestUseItem();
					SNetReader.ReadPacket(packet, p);
					bool used = UseItem(key, user, p.m_ID);
					Send(key, new P2C_ResultUseItem { m_Result = (ushort)(used ? Packet_Result.Result.Success : Packet_Result.Result.UseItemError_NotExist), m_ID = p.m_ID });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportScene:
				{
					C2P_ReportScene p = new C2P_ReportScene();
					SNetReader.ReadPacket(packet, p);
					session.Scene = p.m_Scene ?? "";
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestStartGame:
				{
					C2P_RequestStartGame p = new C2P_RequestStartGame();
					SNetReader.ReadPacket(packet, p);
					StartGame(key, session, user, p);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestEndGame:
				{
					C2P_RequestEndGame p = new C2P_RequestEndGame();
					SNetReader.ReadPacket(packet, p);
					EndGame(key, session, user, p);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestReadMail:
				{
					C2P_RequestReadMail p = new C2P_RequestReadMail();
					SNetReader.ReadPacket(packet, p);
					P2C_ResultReadMail r = new P2C_ResultReadMail();
					r.m_Result = (ushort)ReadMail(key, user, p.m_MailObjectID);
					if (r.m_Result == (ushort)Packet_Result.Result.Success)
						r.m_MailObjectIDList.Add(p.m_MailObjectID);
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestReadMailAll:
				{
					C2P_RequestReadMailAll p = new C2P_RequestReadMailAll();
					SNetReader.ReadPacket(packet, p);
					P2C_ResultReadMail r = new P2C_ResultReadMail { m_GetAllMail = true };
					Packet_Result.Result last = Packet_Result.Result.ReadMailError_NotExist;
					foreach (ObjectId id in p.m_MailList)
					{
						Packet_Result.Result one = ReadMail(key, user, id);
						if (one == Packet_Result.Result.Success)
							r.m_MailObjectIDList.Add(id);
						last = one;
					}
					r.m_Result = (ushort)(r.m_MailObjectIDList.Count > 0 ? Packet_Result.Result.Success : last);
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestFriendList:
				{
					C2P_RequestFriendList p = new C2P_RequestFriendList();
					SNetReader.ReadPacket(packet, p);
					if (p.bStart)
						session.FriendIDs.Clear();
					P2C_ResultFriendList r = new P2C_ResultFriendList { m_Result = (ushort)Packet_Result.Result.Success, m_RefreshFlag = p.bEnd };
					foreach (string id in p.m_FriendIDList)
					{
						if (!session.FriendIDs.Contains(id))
							session.FriendIDs.Add(id);
						UserState friend = m_users.Find(id);
						if (friend != null)
							r.m_FriendList.Add(FriendData(friend));
					}
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestInvite:
				{
					C2P_RequestInvite p = new C2P_RequestInvite();
					SNetReader.ReadPacket(packet, p);
					P2C_ResultInvite r = new P2C_ResultInvite { m_Result = (ushort)Packet_Result.Result.Success };
					foreach (string id in p.m_FriendIDList)
					{
						if (!user.Data.InviteFriendList.Contains(id))
							user.Data.InviteFriendList.Add(id);
						r.m_FriendIDList.Add(id);
					}
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestSendMail:
				{
					C2P_RequestSendMail p = new C2P_RequestSendMail();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultSendMail { m_Result = (ushort)SendMail(key, user, p.m_Type, p.m_UserID), m_UserID = p.m_UserID, m_MailType = p.m_Type });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestGetStageInfo:
				{
					C2P_RequestGetStageInfo p = new C2P_RequestGetStageInfo();
					SNetReader.ReadPacket(packet, p);
					P2C_ResultGetStageInfo r = new P2C_ResultGetStageInfo { m_Result = (ushort)Packet_Result.Result.Success };
					foreach (UserState u in m_users.All.Where(u => u.Data.GetStageData(p.m_Stage) != null).OrderByDescending(u => u.Data.GetStageData(p.m_Stage).Score).Take(50))
						r.m_StageInfoList.Add(new CStageInfoData { UserID = u.Data.UserID, Stage = p.m_Stage, Score = u.Data.GetStageData(p.m_Stage).Score });
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestBillingFenreto:
				{
					C2P_RequestBillingFenreto p = new C2P_RequestBillingFenreto();
					SNetReader.ReadPacket(packet, p);
					Send(key, Billing(user, p.m_ItemID));
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestVerifyBillingFenreto:
				{
					C2P_RequestVerifyBillingFenreto p = new C2P_RequestVerifyBillingFenreto();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultVerifyBillingFenreto { m_Result = (ushort)VerifyBilling(key, user, p.m_Purchases), m_VerifyType = p.m_VerifyType, m_Response = string.Empty });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestRouletteEvent:
				Send(key, Roulette(key, user));
				break;
			case Packet_C2P.Protocol.C2P_ReportUpgradeEquip:
				{
					C2P_ReportUpgradeEquip p = new C2P_ReportUpgradeEquip();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultUpgradeEquip { m_Result = (ushort)Upgrade(key, user, true, p.m_ItemID, p.m_IsCash), m_ItemID = p.m_ItemID });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportUpgradePet:
				{
					C2P_ReportUpgradePet p = new C2P_ReportUpgradePet();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultUpgradePet { m_Result = (ushort)Upgrade(key, user, false, p.m_ItemID, false), m_ItemID = p.m_ItemID });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportPushMessage:
				{
					C2P_ReportPushMessage p = new C2P_ReportPushMessage();
					SNetReader.ReadPacket(packet, p);
					// The option reports what it shows (PanelOption.ToggleHeart); the answer is the turned-over state.
					user.Data.MessageOff = p.m_PushMessage;
					Send(key, new P2C_ResultPushMessage { m_Result = (ushort)Packet_Result.Result.Success, m_PushMessage = !p.m_PushMessage });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportAchievement:
				{
					C2P_ReportAchievement p = new C2P_ReportAchievement();
					SNetReader.ReadPacket(packet, p);
					user.Data.Achievement = p.m_Achievement ?? string.Empty;
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportReview:
				{
					C2P_ReportReview p = new C2P_ReportReview();
					SNetReader.ReadPacket(packet, p);
					user.Data.Review = p.m_Review;
					Send(key, new P2C_ResultReview { m_Result = (ushort)Packet_Result.Result.Success, m_Review = p.m_Review });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportTutorial:
				{
					C2P_ReportTutorial p = new C2P_ReportTutorial();
					SNetReader.ReadPacket(packet, p);
					user.Data.TutorialKey = p.m_TutorialKey;
					Send(key, new P2C_ResultTutorial { m_Result = (ushort)Packet_Result.Result.Success, m_TutorialKey = p.m_TutorialKey });
				}
				break;
			case Packet_C2P.Protocol.C2P_ReportLanguageCode:
				{
					C2P_ReportLanguageCode p = new C2P_ReportLanguageCode();
					SNetReader.ReadPacket(packet, p);
					user.Data.LanguageCode = p.m_LanguageCode ?? string.Empty;
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestGetRankList:
				{
					C2P_RequestGetRankList p = new C2P_RequestGetRankList();
					SNetReader.ReadPacket(packet, p);
					// Type 1 is the past season: the stand-in has played no season before this one.
					List<CBaseRankInfo> ranks = p.m_Type == 0 ? RankList(m_users.All) : new List<CBaseRankInfo>();
					P2C_ResultGetRankList r = new P2C_ResultGetRankList { m_Type = p.m_Type, m_TotalWeekUserCount = ranks.Count };
					r.m_TotalWeekRankList.AddRange(ranks.Take(CGameDefine.UpdateRankingNumber));
					r.m_MyWeekRankList.AddRange(ranks.Where(e => e.UserID == user.Data.UserID));
					r.m_WeekRankRewardFlag = user.Data.WeekRankRewardDate >= WeekStart();
					r.m_RewardCash = p.m_Type == 0 ? WeekRewardCash(user) : 0;
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestGetFriendRankList:
				{
					C2P_RequestGetFriendRankList p = new C2P_RequestGetFriendRankList();
					SNetReader.ReadPacket(packet, p);
					List<UserState> group = session.FriendIDs.Select(id => m_users.Find(id)).Where(u => u != null).ToList();
					group.Add(user);
					if (p.m_Type != 0)
						group.Clear();
					P2C_ResultGetFriendRankList r = new P2C_ResultGetFriendRankList { m_Type = p.m_Type, m_EndFlag = true };
					r.m_WeekFriendRankList.AddRange(RankList(group));
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestRewardRank:
				{
					C2P_RequestRewardRank p = new C2P_RequestRewardRank();
					SNetReader.ReadPacket(packet, p);
					Send(key, RewardRank(key, user));
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestGetDetailRankInfo:
				{
					C2P_RequestGetDetailRankInfo p = new C2P_RequestGetDetailRankInfo();
					SNetReader.ReadPacket(packet, p);
					UserState target = m_users.Find(p.m_UserID) ?? user;
					P2C_ResultGetDetailRankInfo r = new P2C_ResultGetDetailRankInfo { m_Type = p.m_Type, m_SeasonCount = user.Data.SeasonNumber };
					r.m_WeekRankUserInfo = WeekInfo(target);
					r.m_SeasonRankUserInfo = SeasonInfo(target);
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestGetTempRankInfo:
				{
					C2P_RequestGetTempRankInfo p = new C2P_RequestGetTempRankInfo();
					SNetReader.ReadPacket(packet, p);
					UserState target = m_users.Find(p.m_UserID);
					if (target == null)
						break;
					P2C_ResultGetTempRankInfo r = new P2C_ResultGetTempRankInfo { m_UserID = target.Data.UserID, m_TeamName = target.Data.TeamName, m_Nation = target.Data.Nation.ToString(CultureInfo.InvariantCulture), m_Type = p.m_Type };
					r.m_EquipInfo = EquipInfo(target);
					r.m_WeekRankInfo = WeekInfo(target);
					r.m_SeasonRankInfo = SeasonInfo(target);
					r.LastSeasonRankRate = target.Data.LastSeasonRankRate;
					Send(key, r);
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestWeekEquipInfo:
				{
					C2P_RequestWeekEquipInfo p = new C2P_RequestWeekEquipInfo();
					SNetReader.ReadPacket(packet, p);
					UserState target = m_users.Find(p.m_UserID);
					if (target != null)
						Send(key, new P2C_ResultWeekEquipInfo { m_Info = EquipInfo(target), m_Type = p.m_Type });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestTeamEnchant:
				{
					C2P_RequestTeamEnchant p = new C2P_RequestTeamEnchant();
					SNetReader.ReadPacket(packet, p);
					Send(key, TeamEnchant(key, user, p.m_Key));
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestQuestUpdate:
				{
					C2P_RequestQuestUpdate p = new C2P_RequestQuestUpdate();
					SNetReader.ReadPacket(packet, p);
					Send(key, QuestUpdate(user, p.m_QuestID, p.m_Value));
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestQuestReward:
				{
					C2P_RequestQuestReward p = new C2P_RequestQuestReward();
					SNetReader.ReadPacket(packet, p);
					Send(key, QuestReward(key, user, p.m_QuestID));
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestChallengeQuestReward:
				{
					C2P_RequestChallengeQuestReward p = new C2P_RequestChallengeQuestReward();
					SNetReader.ReadPacket(packet, p);
					Send(key, new P2C_ResultChallengeQuestReward { m_Result = (ushort)ChallengeQuestReward(key, user, p.m_TypeID, p.m_QuestID), m_TypeID = p.m_TypeID, m_QuestID = p.m_QuestID });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestTeamName:
				{
					C2P_RequestTeamName p = new C2P_RequestTeamName();
					SNetReader.ReadPacket(packet, p);
					Packet_Result.Result result = CheckTeamName(user, p.m_TeamName);
					if (result == Packet_Result.Result.Success && !p.m_Check)
						user.Data.TeamName = p.m_TeamName.Trim();
					Send(key, new P2C_ResultTeamName { m_Result = (ushort)result, m_TeamName = p.m_TeamName, m_Check = p.m_Check });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestNation:
				{
					C2P_RequestNation p = new C2P_RequestNation();
					SNetReader.ReadPacket(packet, p);
					bool valid = p.m_Nation > 0 && (!m_prices.Has("NationTable") || m_prices.Row("NationTable", p.m_Nation.ToString(CultureInfo.InvariantCulture), "Nation") != null);
					if (valid)
						user.Data.Nation = p.m_Nation;
					Send(key, new P2C_ResultNation { m_Result = (ushort)(valid ? Packet_Result.Result.Success : Packet_Result.Result.SystemError), m_Nation = p.m_Nation });
				}
				break;
			case Packet_C2P.Protocol.C2P_RequestAskGift:
				{
					C2P_RequestAskGift p = new C2P_RequestAskGift();
					SNetReader.ReadPacket(packet, p);
					Packet_Result.Result result = Packet_Result.Result.AskGift_OverMaxCount;
					if (user.Data.AskGiftCount < CGameDefine.MaxAskGiftCount)
					{
						user.Data.AskGiftCount++;
						Report(key, user, Packet_C2P.ValueType.AskGiftCount, null, user.Data.AskGiftCount);
						result = Packet_Result.Result.Success;
					}
					Send(key, new P2C_ResultAskGift { m_Result = (ushort)result, m_GiftID = p.m_GiftAssetID });
				}
				break;
			case Packet_C2P.Protocol.C2P_ResultCheat:
				{
					C2P_ResultCheat p = new C2P_ResultCheat();
					SNetReader.ReadPacket(packet, p);
					Cheat(key, user, p.m_Cheat);
				}
				break;
			default:
				m_log("play: " + protocol + " has no answer");
				break;
			}
			if (protocol == Packet_C2P.Protocol.C2P_RequestUserData)
				Attend(key, user);

			m_users.Changed();
		}

		// ----- login -----

		void Login(long key, Session session, string userID, int serverVersion)
		{
			Packet_Result.Result result = Packet_Result.Result.Success;
			if (serverVersion != CGameDefine.ServerVersion)
				result = Packet_Result.Result.ServerVersionError;
			else if (string.IsNullOrEmpty(userID))
				result = Packet_Result.Result.UserIDError;

			UserState user = null;
			if (result == Packet_Result.Result.Success)
			{
				user = m_users.Find(userID) ?? m_users.Create(userID, m_prices.FirstTid("CharTable"));
				if (user.Data.BlockDate > DateTime.UtcNow)
					result = Packet_Result.Result.BlockUser;
			}

			P2C_ResultLogin r = new P2C_ResultLogin { m_Result = (ushort)result, m_SecurityToken = string.Empty };
			if (result == Packet_Result.Result.Success)
			{
				// Another session of the same user is closed.
				long old = KeyOf(userID);
				if (old != 0)
					m_server.Close(old);
				session.UserID = userID;
				session.Token = Guid.NewGuid().ToString("N");
				session.Verified = false;
				r.m_SecurityToken = session.Token;
			}
			m_log("play: login " + userID + " -> " + result);
			Send(key, r);
		}

		void SendMailList(long key, UserState user)
		{
			DateTime now = DateTime.UtcNow;
			user.Mails.RemoveAll(m => m.ExpireDate < now);
			P2C_ResultGetMailList r = new P2C_ResultGetMailList { bStart = true, bEnd = true };
			foreach (CMailData mail in user.Mails)
				r.m_MailboxData.MailList[mail._id.ToByteArray()] = mail;
			Send(key, r);
		}

		// ----- hearts -----

		static int MaxHeart(UserState user)
		{
			return CGameDefine.DefaultHeart + (user.Data.IncreaseMaxHeartFlag != 0 ? CGameDefine.IncreaseMaxHeartCount : 0);
		}

		// HeartRefillTime is when the next heart comes; one comes every HeartRefillTime seconds up to the maximum.
		void RefillHeart(long key, UserState user, bool report)
		{
			CUserData data = user.Data;
			DateTime now = DateTime.UtcNow;
			int max = MaxHeart(user);
			int before = data.Heart;
			while (data.Heart < max && data.HeartRefillTime <= now)
			{
				data.Heart++;
				data.HeartRefillTime = data.HeartRefillTime.AddSeconds(CGameDefine.HeartRefillTime);
			}
			if (data.Heart >= max && data.HeartRefillTime < now)
				data.HeartRefillTime = now;
			if (data.Heart != before)
				Report(key, user, Packet_C2P.ValueType.Heart, null, data.Heart);
		}

		void UseHeart(long key, UserState user, int count)
		{
			CUserData data = user.Data;
			if (data.Heart >= MaxHeart(user))
				data.HeartRefillTime = DateTime.UtcNow.AddSeconds(CGameDefine.HeartRefillTime);
			data.Heart -= count;
			Report(key, user, Packet_C2P.ValueType.Heart, null, data.Heart);
			Report(key, user, Packet_C2P.ValueType.HeartRefillTime, null, (data.HeartRefillTime - DateTime.UtcNow).TotalSeconds);
		}

		// ----- assets (mail rewards, purchases) -----

		// Adds what an asset gives (CGameDefine.ITEMTYPE names), reporting each change; false when it cannot.
		Packet_Result.Result AddAsset(long key, UserState user, string type, string id, int count)
		{
			CUserData data = user.Data;
			switch ((type ?? "").ToLowerInvariant())
			{
			case "money":
				data.Money += count;
				Report(key, user, Packet_C2P.ValueType.Money, null, data.Money);
				return Packet_Result.Result.Success;
			case "cash":
				data.Cash += count;
				Report(key, user, Packet_C2P.ValueType.Cash, null, data.Cash);
				return Packet_Result.Result.Success;
			case "heart":
				data.Heart += count;
				Report(key, user, Packet_C2P.ValueType.Heart, null, data.Heart);
				return Packet_Result.Result.Success;
			case "character":
				if (data.GetCharData(id) == null)
					data.CharList.Add(new CCharData { CharID = id });
				Report(key, user, Packet_C2P.ValueType.Char, id, 1);
				return Packet_Result.Result.Success;
			case "equip":
				{
					CEquipData equip = data.GetEquipData(id);
					if (equip == null)
					{
						equip = new CEquipData { EquipID = id };
						equip.Level = 1;
						data.EquipList.Add(equip);
					}
					Report(key, user, Packet_C2P.ValueType.Equip, id, equip.Level);
					return Packet_Result.Result.Success;
				}
			case "pet":
				{
					CPetData pet = data.GetPetData(id);
					if (pet == null)
					{
						pet = new CPetData { PetID = id };
						pet.Level = 1;
						data.PetList.Add(pet);
					}
					Report(key, user, Packet_C2P.ValueType.PetNewFlag, id, (int)CGameDefine.PetNewFlag.PetNewFlag_ON);
					Report(key, user, Packet_C2P.ValueType.PetUpdate, id, pet.Level);
					return Packet_Result.Result.Success;
				}
			case "item":
				{
					CItemData item = FindItem(data.ItemList, id);
					item.Count += count;
					Report(key, user, Packet_C2P.ValueType.ItemCount, id, item.Count);
					return Packet_Result.Result.Success;
				}
			case "parts":
				{
					CItemData item = FindItem(data.PartsItemList, id);
					item.Count += count;
					Report(key, user, Packet_C2P.ValueType.PartsItemCount, id, item.Count);
					return Packet_Result.Result.Success;
				}
			}
			return Packet_Result.Result.DataError;
		}

		static CItemData FindItem(List<CItemData> list, string id)
		{
			CItemData item = list.Find(e => string.Compare(e.ItemID, id, true) == 0);
			if (item == null)
			{
				item = new CItemData { ItemID = id };
				list.Add(item);
			}
			return item;
		}

		// Takes the price of a table row: its money (gold) or, when it has none, its cash.
		Packet_Result.Result Pay(long key, UserState user, Dictionary<string, string> row)
		{
			int money = PriceTable.Int(row, "money");
			int cash = PriceTable.Int(row, "cash");
			return Pay(key, user, money, money > 0 ? 0 : cash);
		}

		Packet_Result.Result Pay(long key, UserState user, int money, int cash)
		{
			CUserData data = user.Data;
			if (data.Money < money)
				return Packet_Result.Result.BuyError_ShortMoney;
			if (data.Cash < cash)
				return Packet_Result.Result.BuyError_ShortCash;
			if (money > 0)
			{
				data.Money -= money;
				Report(key, user, Packet_C2P.ValueType.Money, null, data.Money);
			}
			if (cash > 0)
			{
				data.Cash -= cash;
				Report(key, user, Packet_C2P.ValueType.Cash, null, data.Cash);
			}
			return Packet_Result.Result.Success;
		}

		// Whether the user meets a row's unlock conditions (locktype_N, lockvalue_N), as the client's Asset_Common.CheckUnlock.
		static bool Unlocked(CUserData data, Dictionary<string, string> row)
		{
			for (int i = 1; row.ContainsKey("locktype_" + i); i++)
			{
				int value = PriceTable.Int(row, "lockvalue_" + i);
				bool met = PriceTable.Text(row, "locktype_" + i) switch
				{
					"stage" or "area" => data.StageList.Exists(e => e.Stage == value && e.MissionState == (byte)CGameDefine.MissionState.Mission_Clear),
					"level" => data.Level >= value,
					"buypetcount" => data.PetList.Count >= value,
					"maxlevelpetcount" => data.PetList.FindAll(e => e.Level == CGameDefine.MaxPetLevel).Count >= value,
					"combo" => data.MaxCombo >= value,
					_ => true,
				};
				if (!met)
					return false;
			}
			return true;
		}

		// ----- requests -----

		Packet_Result.Result Buy(long key, UserState user, Packet_C2P.BuyType type, string id, int index)
		{
			CUserData data = user.Data;
			Dictionary<string, string> row;
			Packet_Result.Result result;
			switch (type)
			{
			case Packet_C2P.BuyType.Money:
				// Gold bought with cash (MoneyTable: cash price, amount of gold).
				row = m_prices.Row("MoneyTable", id, "Money");
				if (row == null)
					return Packet_Result.Result.DataError;
				result = Pay(key, user, 0, PriceTable.Int(row, "cash"));
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "money", null, PriceTable.Int(row, "amount"));
				return result;
			case Packet_C2P.BuyType.Char:
				row = m_prices.Row("CharTable", id, "Char");
				if (row == null)
					return Packet_Result.Result.DataError;
				if (data.GetCharData(id) != null)
					return Packet_Result.Result.BuyError_AlreadyExist;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "character", id, 1);
				return result;
			case Packet_C2P.BuyType.Equip:
				row = m_prices.Row("EquipTable", id, "Equip");
				if (row == null)
					return Packet_Result.Result.DataError;
				if (data.GetEquipData(id) != null)
					return Packet_Result.Result.BuyError_AlreadyExist;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "equip", id, 1);
				return result;
			case Packet_C2P.BuyType.PetCard:
				row = m_prices.Row("PetTable", id, "Pet");
				if (row == null)
					return Packet_Result.Result.DataError;
				if (data.GetPetData(id) != null)
					return Packet_Result.Result.BuyError_AlreadyExist;
				// its gold once unlocked, else its cash, as the bot's slot shows (UINewLobby_Bot_Slot_LockHelper)
				result = Unlocked(data, row) ? Pay(key, user, PriceTable.Int(row, "money"), 0) : Pay(key, user, 0, PriceTable.Int(row, "cash"));
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "pet", id, 1);
				return result;
			case Packet_C2P.BuyType.Item:
				row = m_prices.Row("ItemTable", id);
				if (row != null && row.ContainsKey("bundleTID"))
				{
					// the chosen bundle of the item's ItemBundleTable Bundle: its Count rows, in order
					List<Dictionary<string, string>> bundles = m_prices.Rows("ItemBundleTable");
					int at = bundles.FindIndex(e => e["#element"] == "Bundle" && PriceTable.Text(e, "tid") == PriceTable.Text(row, "bundleTID"));
					row = at >= 0 && at + 1 + index < bundles.Count && bundles.FindIndex(at + 1, index + 1, e => e["#element"] != "Count") < 0 ? bundles[at + 1 + index] : null;
				}
				if (row == null)
					return Packet_Result.Result.DataError;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "item", id, Math.Max(1, PriceTable.Int(row, "count")));
				return result;
			case Packet_C2P.BuyType.GateWay:
				{
					int gateway;
					if (!int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out gateway))
						return Packet_Result.Result.DataError;
					if (data.GatewayList.Contains(gateway))
						return Packet_Result.Result.BuyError_AlreadyExist;
					result = Pay(key, user, 0, CGameDefine.DefaultGateOpenCharge);
					if (result == Packet_Result.Result.Success)
					{
						data.GatewayList.Add(gateway);
						Report(key, user, Packet_C2P.ValueType.RecvGateway, null, gateway);
					}
					return result;
				}
			case Packet_C2P.BuyType.IncreaseMaxHeart:
				row = m_prices.Row("ItemTable", "itm_increaseMaxHeart");
				if (row == null)
					return Packet_Result.Result.DataError;
				if (data.IncreaseMaxHeartFlag != 0)
					return Packet_Result.Result.BuyError_AlreadyExist;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
				{
					data.IncreaseMaxHeartFlag = 1;
					Report(key, user, Packet_C2P.ValueType.IncreaseMaxHeartFlag, null, data.IncreaseMaxHeartFlag);
					data.Heart += CGameDefine.IncreaseMaxHeartCount;
					Report(key, user, Packet_C2P.ValueType.Heart, null, data.Heart);
				}
				return result;
			case Packet_C2P.BuyType.RefillMaxHeart:
			case Packet_C2P.BuyType.Heart:
				row = m_prices.Row("ItemTable", type == Packet_C2P.BuyType.Heart ? id : "itm_refillMaxHeart");
				if (row == null)
					return Packet_Result.Result.DataError;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
				{
					data.Heart = type == Packet_C2P.BuyType.Heart ? data.Heart + Math.Max(1, PriceTable.Int(row, "count")) : Math.Max(data.Heart, MaxHeart(user));
					Report(key, user, Packet_C2P.ValueType.Heart, null, data.Heart);
				}
				return result;
			case Packet_C2P.BuyType.Parts:
				row = m_prices.Row("ItemTable", id);
				if (row == null)
					return Packet_Result.Result.DataError;
				result = Pay(key, user, row);
				if (result == Packet_Result.Result.Success)
					AddAsset(key, user, "parts", id, Math.Max(1, PriceTable.Int(row, "count")));
				return result;
			}
			return Packet_Result.Result.PacketError;
		}

		static Packet_Result.Result Select(UserState user, Packet_C2P.SelectType type, string id)
		{
			CUserData data = user.Data;
			switch (type)
			{
			case Packet_C2P.SelectType.MainChar:
				if (data.GetCharData(id) == null)
					return Packet_Result.Result.SelectError_NotExist;
				data.MainCharID = id;
				return Packet_Result.Result.Success;
			case Packet_C2P.SelectType.MainEquip:
				if (!string.IsNullOrEmpty(id) && data.GetEquipData(id) == null)
					return Packet_Result.Result.SelectError_NotExist;
				data.MainEquipID = id ?? string.Empty;
				return Packet_Result.Result.Success;
			case Packet_C2P.SelectType.MainPet1:
			case Packet_C2P.SelectType.MainPet2:
				if (!string.IsNullOrEmpty(id) && data.GetPetData(id) == null)
					return Packet_Result.Result.SelectError_NotExist;
				if (type == Packet_C2P.SelectType.MainPet1)
					data.MainPetID1 = id ?? string.Empty;
				else
					data.MainPetID2 = id ?? string.Empty;
				return Packet_Result.Result.Success;
			}
			return Packet_Result.Result.PacketError;
		}

		bool UseItem(long key, UserState user, string id)
		{
			CItemData item = user.Data.GetItemData(id);
			if (item == null || item.Count <= 0)
				return false;
			item.Count--;
			Report(key, user, Packet_C2P.ValueType.ItemCount, id, item.Count);
			return true;
		}

		void StartGame(long key, Session session, UserState user, C2P_RequestStartGame p)
		{
			CUserData data = user.Data;
			P2C_ResultStartGame r = new P2C_ResultStartGame { m_Result = (ushort)Packet_Result.Result.Success };

			bool rank = p.m_GameModeType == (byte)CGameDefine.GameMode.eWeekRanking;
			if (rank)
				RefillRankFreeCount(data);
			if (!rank)
			{
				// A stage opens when the one before it is cleared.
				CStageData before = data.GetStageData(p.m_Stage - 1);
				if (p.m_Stage > 1 && data.GetStageData(p.m_Stage) == null && (before == null || before.MissionState != (byte)CGameDefine.MissionState.Mission_Clear))
					r.m_Result = (ushort)Packet_Result.Result.StartGameError_UnknownStage;
			}

			if (r.m_Result == (ushort)Packet_Result.Result.Success)
			{
				if (rank && data.RankFreeCount > 0)
				{
					data.RankFreeCount--;
					Report(key, user, Packet_C2P.ValueType.RankFreeCount, null, data.RankFreeCount);
				}
				else
				{
					int need = rank ? CGameDefine.RankGameHeartCount : CGameDefine.GameHeartCount;
					if (data.Heart < need)
						r.m_Result = (ushort)Packet_Result.Result.StartGameError_ShortHeart;
					else
						UseHeart(key, user, need);
				}
			}

			if (r.m_Result == (ushort)Packet_Result.Result.Success)
			{
				foreach (string itemID in p.m_UseItemList)
					UseItem(key, user, itemID);
				session.Playing = true;
				session.PlayStage = p.m_Stage;
				session.PlayMode = p.m_GameModeType;
				CStageData stage = data.GetStageData(p.m_Stage);
				r.m_FailCount = stage != null ? stage.FailCount : 0;
			}
			r.m_MyHeart = data.Heart;
			Send(key, r);
		}

		// The rank mode's free plays: CGameDefine.MaxRankFreeCount a day, given back on the first login or rank start of a day.
		static void RefillRankFreeCount(CUserData data)
		{
			if (data.RankFreeCountDate.Date >= DateTime.UtcNow.Date)
				return;
			data.RankFreeCount = CGameDefine.MaxRankFreeCount;
			data.RankFreeCountDate = DateTime.UtcNow;
		}

		void EndGame(long key, Session session, UserState user, C2P_RequestEndGame p)
		{
			CUserData data = user.Data;
			P2C_ResultEndGame r = new P2C_ResultEndGame();
			if (!session.Playing || p.m_Stage != session.PlayStage)
			{
				r.m_Result = (ushort)Packet_Result.Result.EndGameError_NotPlayingGame;
				Send(key, r);
				return;
			}
			session.Playing = false;

			bool rank = session.PlayMode == (byte)CGameDefine.GameMode.eWeekRanking;
			bool clear = p.m_MissionState == (byte)CGameDefine.MissionState.Mission_Clear;
			int money = Math.Max(0, Math.Min(p.m_Money, rank ? CGameDefine.RankMaxMoney : CGameDefine.MaxMoney));
			int score = Math.Max(0, Math.Min(p.m_Score, rank ? CGameDefine.RankMaxScore : CGameDefine.MaxScore));
			int distance = Math.Max(0, Math.Min(p.m_Distance, rank ? CGameDefine.RankMaxDistance : CGameDefine.MaxDistance));

			// Gold, its sum, parts and combo
			if (money > 0)
			{
				data.Money += money;
				data.SumMoney += money;
				Report(key, user, Packet_C2P.ValueType.Money, null, data.Money);
				Report(key, user, Packet_C2P.ValueType.SumMoney, null, data.SumMoney);
			}
			if (p.m_PassDeliveryCount > 0)
			{
				data.SumDelivery += p.m_PassDeliveryCount;
				Report(key, user, Packet_C2P.ValueType.SumDelivery, null, data.SumDelivery);
			}
			AddParts(key, user, CGameDefine.PartsItem.LowParts, Math.Min(p.m_LowParts, rank ? CGameDefine.RankMaxNormalParts : CGameDefine.MaxNormalParts));
			AddParts(key, user, CGameDefine.PartsItem.HighParts, Math.Min(p.m_HighParts, rank ? CGameDefine.RankMaxHighParts : CGameDefine.MaxHighParts));
			AddParts(key, user, CGameDefine.PartsItem.BestParts, Math.Min(p.m_BestParts, rank ? CGameDefine.RankMaxShineParts : CGameDefine.MaxShineParts));
			if (p.m_Combo > data.MaxCombo)
			{
				data.MaxCombo = p.m_Combo;
				Report(key, user, Packet_C2P.ValueType.Combo, null, data.MaxCombo);
			}

			// Experience and level
			int exp = CGameDefine.GetGameExp(distance, !rank && !clear);
			int addLevel = AddExp(key, user, exp);

			// The stage's record
			if (rank)
			{
				CStageData week = data.GetRankStageData(CGameDefine.WeekRankStage);
				if (week == null)
				{
					week = new CStageData { Stage = CGameDefine.WeekRankStage };
					data.RankStageList.Add(week);
				}
				week.PlayCount++;
				week.Score = Math.Max(week.Score, score);
				week.AchieveDate = DateTime.UtcNow;
				ChallengeQuestRun(key, user);
				// The season's rank rate (the season ranks as the week: SeasonInfo), told when the run changes it.
				float rate = SeasonInfo(user).RankPercent;
				if (rate != data.SeasonRankRate)
				{
					data.SeasonRankRate = rate;
					Report(key, user, Packet_C2P.ValueType.SeasonRankRate, null, rate);
				}
			}
			else
			{
				CStageData stage = data.GetStageData(p.m_Stage);
				if (stage == null)
				{
					stage = new CStageData { Stage = p.m_Stage, AchieveDate = DateTime.UtcNow };
					data.StageList.Add(stage);
					data.StageList.Sort((a, b) => a.Stage.CompareTo(b.Stage));
				}
				stage.PlayCount++;
				if (clear)
				{
					byte stars = Stars(p.m_Stage, score);
					PayClearRewards(key, user, stage, stars);
					stage.MissionState = (byte)CGameDefine.MissionState.Mission_Clear;
					stage.AchieveStar = Math.Max(stage.AchieveStar, stars);
					stage.AchieveDate = DateTime.UtcNow;
				}
				else
				{
					if (stage.MissionState != (byte)CGameDefine.MissionState.Mission_Clear)
						stage.MissionState = (byte)CGameDefine.MissionState.Mission_Fail;
					stage.FailCount++;
					data.SumFailCount++;
					Report(key, user, Packet_C2P.ValueType.SumFailCount, null, data.SumFailCount);
				}
				stage.Score = Math.Max(stage.Score, score);
				string id = p.m_Stage.ToString(CultureInfo.InvariantCulture);
				Report(key, user, Packet_C2P.ValueType.StageMissionState, id, stage.MissionState);
				Report(key, user, Packet_C2P.ValueType.StageAcheiveStar, id, stage.AchieveStar);
				Report(key, user, Packet_C2P.ValueType.StageScore, id, stage.Score);
			}

			r.m_Result = (ushort)Packet_Result.Result.Success;
			r.m_Exp = exp;
			r.m_AddLevel = addLevel;
			r.m_AddMoney = money;
			Send(key, r);
		}

		// The stars a clear's score reaches: one per StageMapTable starScore at or under it (the client reports the stars
		// the stage had before the play).
		byte Stars(int stage, int score)
		{
			string list = PriceTable.Text(m_prices.Find("StageMapTable", "orderTID", stage.ToString(CultureInfo.InvariantCulture), "StageMap"), "starScore");
			byte stars = 0;
			foreach (string star in list.Split(','))
				if (int.TryParse(star.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int needed) && score >= needed)
					++stars;
			return stars;
		}

		// What a clear pays from the tables, before the stage's record takes it: the stage's crystals (StageMapTable's
		// rewardCrystal, as cash) the first time it is cleared with three stars, and the stage reward (StageRewardTable)
		// the first time it is cleared: its item (a cash product pays its cash, an item of ItemTable goes to its kind).
		void PayClearRewards(long key, UserState user, CStageData stage, byte stars)
		{
			string id = stage.Stage.ToString(CultureInfo.InvariantCulture);
			int crystals = PriceTable.Int(m_prices.Find("StageMapTable", "orderTID", id, "StageMap"), "rewardCrystal");
			if (stars >= 3 && stage.AchieveStar < 3 && crystals > 0)
				AddAsset(key, user, "cash", null, crystals);
			Dictionary<string, string> reward = m_prices.Find("StageRewardTable", "stage", id, "stageReward");
			if (reward == null || stage.MissionState == (byte)CGameDefine.MissionState.Mission_Clear)
				return;
			string item = reward["rewardItem"];
			int count = PriceTable.Int(reward, "rewardCount");
			Dictionary<string, string> cash = m_prices.Find("CashTable", "tid", item, "Cash");
			Dictionary<string, string> row = m_prices.Find("ItemTable", "tid", item);
			if (cash != null)
				AddAsset(key, user, "cash", null, PriceTable.Int(cash, "cash") * count);
			else if (row != null)
				AddAsset(key, user, row.ContainsKey("partsItem") ? "parts" : "item", item, count);
		}

		// Parts gathered in a play go to the first parts item of their kind (ItemTable's partsItem).
		void AddParts(long key, UserState user, CGameDefine.PartsItem part, int count)
		{
			Dictionary<string, string> row = m_prices.Find("ItemTable", "partsItem", part.ToString(), "Item");
			if (count > 0 && row != null)
				AddAsset(key, user, "parts", row["tid"], count);
		}

		Packet_Result.Result ReadMail(long key, UserState user, ObjectId id)
		{
			CMailData mail = user.Mails.Find(m => m._id == id);
			if (mail == null || mail.ExpireDate < DateTime.UtcNow)
				return Packet_Result.Result.ReadMailError_NotExist;

			// The whole reward or nothing: a heart that does not fit refuses the mail.
			int hearts = mail.AssetList.Where(a => string.Compare(a.Type, "heart", true) == 0).Sum(a => ParseInt(a.Value));
			if (hearts > 0 && user.Data.Heart + hearts > MaxHeart(user))
				return Packet_Result.Result.ReadMailError_MaxHeartCount;

			// Reading a friend's ask is the answer: a heart goes back, as the Send on a friend does.
			if (mail.Type == CGameDefine.MailType.AskHeart.ToString())
			{
				Packet_Result.Result sent = SendMail(key, user, SendHeart, mail.SendID);
				if (sent != Packet_Result.Result.Success)
					return sent;
			}

			foreach (CAssetData asset in mail.AssetList)
			{
				if (!string.IsNullOrEmpty(asset.Type))
					AddAsset(key, user, asset.Type, asset.ID, ParseInt(asset.Value));
			}
			user.Mails.Remove(mail);
			return Packet_Result.Result.Success;
		}

		static int ParseInt(string value)
		{
			int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result);
			return result;
		}

		Packet_Result.Result SendMail(long key, UserState user, string type, string friendID)
		{
			UserState friend = m_users.Find(friendID);
			if (friend == null || friend == user)
				return Packet_Result.Result.SendMailError_NotFriend;
			if (friend.Data.MessageOff)
				return Packet_Result.Result.SendError_MessageOff;

			DateTime now = DateTime.UtcNow;
			CMailData mail = new CMailData { _id = ObjectId.GenerateNewId(), UserID = friendID, SendID = user.Data.UserID, Title = string.Empty, Message = string.Empty, Date = now, ExpireDate = now.AddHours(CGameDefine.MailExpireTime) };
			if (type == SendHeart)
			{
				CSendHeartData sent = user.Data.SendHeartList.Find(e => e.FriendID == friendID);
				if (sent != null && sent.SendDate > now)
					return Packet_Result.Result.SendError_AlreadySend;
				if (sent == null)
				{
					sent = new CSendHeartData { FriendID = friendID };
					user.Data.SendHeartList.Add(sent);
				}
				sent.SendDate = now.AddHours(CGameDefine.SendExpireHours);	// when the next may go, as the client reads it
				Report(key, user, Packet_C2P.ValueType.SendHeartFriendID, friendID, Date(sent.SendDate));
				mail.Type = CGameDefine.MailType.HeartGet.ToString();
				mail.AssetList.Add(new CAssetData { Type = CGameDefine.ITEMTYPE.heart.ToString(), ID = string.Empty, Value = CGameDefine.HeartMailHeartCount.ToString(CultureInfo.InvariantCulture) });
			}
			else if (type == AskHeart)
			{
				CAskHeartData asked = user.Data.AskHeartList.Find(e => e.FriendID == friendID);
				if (asked != null && asked.SendDate > now)
					return Packet_Result.Result.SendError_AlreadyRequest;
				if (asked == null)
				{
					asked = new CAskHeartData { FriendID = friendID };
					user.Data.AskHeartList.Add(asked);
				}
				asked.SendDate = now.AddHours(CGameDefine.SendExpireHours);
				Report(key, user, Packet_C2P.ValueType.AskHeartFriendID, friendID, Date(asked.SendDate));
				mail.Type = CGameDefine.MailType.AskHeart.ToString();
				mail.AssetList.Add(new CAssetData { Type = string.Empty, ID = string.Empty, Value = string.Empty });
			}
			else
				return Packet_Result.Result.PacketError;

			friend.Mails.Add(mail);
			long friendKey = KeyOf(friendID);
			if (friendKey != 0)
				Send(friendKey, new P2C_ReportAddMail { m_MailData = mail });
			return Packet_Result.Result.Success;
		}

		static CFriendData FriendData(UserState friend)
		{
			CUserData data = friend.Data;
			CFriendData f = new CFriendData { _id = data._id, UserID = data.UserID, MessageOff = data.MessageOff, MainCharID = data.MainCharID, MainEquipID = data.MainEquipID, MainPetID1 = data.MainPetID1, MainPetID2 = data.MainPetID2, WeekRankScore = WeekScore(friend) };
			CStageData last = data.StageList.LastOrDefault();
			if (last != null)
				f.StageData = last;
			return f;
		}

		// ----- ranks: ordered from the stored week scores -----

		static int WeekScore(UserState user)
		{
			CStageData week = user.Data.GetRankStageData(CGameDefine.WeekRankStage);
			return week != null ? week.Score : 0;
		}

		static List<CBaseRankInfo> RankList(IEnumerable<UserState> users)
		{
			List<CBaseRankInfo> ranks = new List<CBaseRankInfo>();
			foreach (UserState u in users.Where(u => WeekScore(u) > 0).OrderByDescending(WeekScore).ThenBy(u => u.Data.UserID, StringComparer.Ordinal))
				ranks.Add(new CBaseRankInfo { UserID = u.Data.UserID, NickName = u.Data.TeamName, Rank = ranks.Count + 1, Score = WeekScore(u), Nation = u.Data.Nation });
			return ranks;
		}

		CWeekRankUserInfo WeekInfo(UserState user)
		{
			List<CBaseRankInfo> ranks = RankList(m_users.All);
			CBaseRankInfo mine = ranks.Find(e => e.UserID == user.Data.UserID);
			CWeekRankUserInfo info = new CWeekRankUserInfo { Score = WeekScore(user) };
			if (mine != null)
			{
				info.Rank = mine.Rank;
				info.RankPercent = 100.0f * mine.Rank / ranks.Count;
			}
			return info;
		}

		CSeasonRankInfo SeasonInfo(UserState user)
		{
			CWeekRankUserInfo week = WeekInfo(user);
			return new CSeasonRankInfo { Rank = week.Rank, RankPercent = week.Rank > 0 ? week.RankPercent : -1.0f, Score = week.Score, Trophy = user.Data.TotalTrophy };
		}

		static CWeekEquipInfo EquipInfo(UserState user)
		{
			CUserData data = user.Data;
			CWeekEquipInfo info = new CWeekEquipInfo { CharID = data.MainCharID, UserLevel = data.Level, UserID = data.UserID };
			CPetData bot1 = data.GetPetData(data.MainPetID1);
			CPetData bot2 = data.GetPetData(data.MainPetID2);
			CEquipData jetpack = data.GetEquipData(data.MainEquipID);
			if (bot1 != null)
				info.Bot1 = bot1;
			if (bot2 != null)
				info.Bot2 = bot2;
			if (jetpack != null)
				info.JetPack = jetpack;
			return info;
		}

		static DateTime WeekStart()
		{
			DateTime today = DateTime.UtcNow.Date;
			DayOfWeek start = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), CGameDefine.StartWeekRank);
			return today.AddDays(-(((int)today.DayOfWeek - (int)start + 7) % 7));
		}

		// The week's rank reward (RankWeekRewardTable: a rank range, or a percent range, and its cash), once a week.
		P2C_ResultRewardRank RewardRank(long key, UserState user)
		{
			P2C_ResultRewardRank r = new P2C_ResultRewardRank();
			if (user.Data.WeekRankRewardDate >= WeekStart())
			{
				r.m_Result = (int)Packet_Result.Result.WeekRankItem_AlreadyReward;
				return r;
			}
			r.m_RewardCash = WeekRewardCash(user);
			if (r.m_RewardCash > 0)
				AddAsset(key, user, "cash", null, r.m_RewardCash);
			user.Data.WeekRankRewardDate = DateTime.UtcNow;
			r.m_Result = (int)Packet_Result.Result.Success;
			return r;
		}

		// The cash of the week's rank (RankWeekRewardTable: a rank range, or a percent range); none once taken this week.
		int WeekRewardCash(UserState user)
		{
			CWeekRankUserInfo week = WeekInfo(user);
			if (week.Rank <= 0 || user.Data.WeekRankRewardDate >= WeekStart())
				return 0;
			foreach (Dictionary<string, string> row in m_prices.Rows("RankWeekRewardTable", "Rank"))
			{
				bool byRank = PriceTable.Int(row, "beginRank") > 0 && week.Rank >= PriceTable.Int(row, "beginRank") && week.Rank <= PriceTable.Int(row, "endRank");
				bool byPercent = PriceTable.Int(row, "endPercent") > 0 && week.RankPercent >= PriceTable.Int(row, "beginPercent") && week.RankPercent <= PriceTable.Int(row, "endPercent");
				if (byRank || byPercent)
					return PriceTable.Int(row, "rewardCash");
			}
			return 0;
		}

		// The roulette (RouletteTable: its rewards, each as likely): a spin takes one of the user's count (RouletteCount,
		// what the roulette shows; a spin comes each day).
		P2C_ResultRouletteEvent Roulette(long key, UserState user)
		{
			P2C_ResultRouletteEvent r = new P2C_ResultRouletteEvent();
			if (user.Data.RouletteCount <= 0)
			{
				r.m_Result = (ushort)Packet_Result.Result.RouletteEvent_AlreadyReward;
				return r;
			}
			List<Dictionary<string, string>> rows = m_prices.Rows("RouletteTable", "Reward");
			if (rows.Count == 0)
			{
				r.m_Result = (ushort)Packet_Result.Result.DataError;
				return r;
			}
			Dictionary<string, string> won = rows[m_random.Next(rows.Count)];
			CAssetData asset = new CAssetData { Type = PriceTable.Text(won, "itemid"), ID = string.Empty, Value = PriceTable.Text(won, "amount") };
			AddAsset(key, user, asset.Type, asset.ID, ParseInt(asset.Value));
			user.Data.RouletteCount--;
			Report(key, user, Packet_C2P.ValueType.RouletteCount, null, user.Data.RouletteCount);
			r.m_Result = (ushort)Packet_Result.Result.Success;
			r.m_AssetList.Add(asset);
			r.m_RouletteIndex = PriceTable.Int(won, "rewardid");
			return r;
		}

		// Upgrading a jetpack (EquipTable's Level rows: the cost by level and the jetpack's grade) or a bot (PetTable's
		// Level rows: the gold and parts by the bot's grade and level), paid in gold.
		Packet_Result.Result Upgrade(long key, UserState user, bool equip, string id, bool isCash)
		{
			CUserData data = user.Data;
			CEquipData equipData = equip ? data.GetEquipData(id) : null;
			CPetData petData = equip ? null : data.GetPetData(id);
			Dictionary<string, string> row = m_prices.Row(equip ? "EquipTable" : "PetTable", id, equip ? "Equip" : "Pet");
			if (row == null || (equipData == null && petData == null) || isCash)
				return Packet_Result.Result.DataError;
			int level = equip ? equipData.Level : petData.Level;
			int price;
			Dictionary<string, string> partsRow = null;
			if (equip)
			{
				Dictionary<string, string> levelRow = m_prices.Find("EquipTable", "level", level.ToString(CultureInfo.InvariantCulture), "Level");
				int costs = 0;
				while (levelRow != null && levelRow.ContainsKey("cost_" + (costs + 1)))
					costs++;
				if (levelRow == null || costs == 0 || level >= CGameDefine.MaxEquipLevel)
					return Packet_Result.Result.DataError;
				price = PriceTable.Int(levelRow, "cost_" + (Math.Max(0, Math.Min(PriceTable.Int(row, "grade"), costs - 1)) + 1));
			}
			else
			{
				Dictionary<string, string> levelRow = m_prices.Rows("PetTable", "Level").Find(e => PriceTable.Text(e, "grade") == PriceTable.Text(row, "grade") && PriceTable.Int(e, "level") == level);
				if (levelRow == null || level >= CGameDefine.MaxPetLevel || !Parts(key, user, levelRow, false))
					return Packet_Result.Result.DataError;
				price = PriceTable.Int(levelRow, "gold");
				partsRow = levelRow;
			}
			Packet_Result.Result result = Pay(key, user, price, 0);
			if (result != Packet_Result.Result.Success)
				return result;
			if (partsRow != null)
				Parts(key, user, partsRow, true);
			if (equip)
			{
				equipData.Level = level + 1;
				Report(key, user, Packet_C2P.ValueType.Equip, id, equipData.Level);
			}
			else
			{
				petData.Level = level + 1;
				Report(key, user, Packet_C2P.ValueType.PetUpdate, id, petData.Level);
			}
			return result;
		}

		// Whether the user has a bot level's parts (PetTable's Level row: low_count of its two normal parts together,
		// high_count, best_count), as the level-up panel counts them (UILevelup_BotHelper); take: takes them too.
		bool Parts(long key, UserState user, Dictionary<string, string> levelRow, bool take)
		{
			foreach (string[] part in new[] { new[] { "low_count", "normal_tid1", "normal_tid2" }, new[] { "high_count", "high_tid" }, new[] { "best_count", "best_tid" } })
			{
				int need = PriceTable.Int(levelRow, part[0]);
				for (int i = 1; i < part.Length; i++)
				{
					CItemData item = user.Data.PartsItemList.Find(e => e.ItemID == PriceTable.Text(levelRow, part[i]));
					int used = item == null ? 0 : Math.Min(item.Count, need);
					need -= used;
					if (take && used > 0)
						AddAsset(key, user, "parts", item.ItemID, -used);
				}
				if (need > 0)
					return false;
			}
			return true;
		}

		// The team skills (TeamSkillTable's skills by key: gold plus levelmoney a level, up to maxlevel).
		P2C_ResultTeamEnchant TeamEnchant(long key, UserState user, int skillKey)
		{
			P2C_ResultTeamEnchant r = new P2C_ResultTeamEnchant { m_Key = skillKey };
			Dictionary<string, string> row = m_prices.Find("TeamSkillTable", "key", skillKey.ToString(CultureInfo.InvariantCulture), "Common");
			CTeamData team = user.Data.TeamList.Find(e => e.Key == skillKey);
			int level = team != null ? team.Level : 0;
			r.m_Level = level;
			if (row == null || level >= PriceTable.Int(row, "maxlevel"))
			{
				r.m_Result = (ushort)Packet_Result.Result.DataError;
				return r;
			}
			Packet_Result.Result result = Pay(key, user, PriceTable.Int(row, "gold") + level * PriceTable.Int(row, "levelmoney"), PriceTable.Int(row, "cash"));
			r.m_Result = (ushort)result;
			if (result == Packet_Result.Result.Success)
			{
				if (team == null)
				{
					team = new CTeamData { Key = skillKey };
					user.Data.TeamList.Add(team);
				}
				team.Level = level + 1;
				r.m_Level = team.Level;
			}
			return r;
		}

		// A quest's state as the client reads it: the name of CGameDefine.eQuestState.
		static string QuestState(CGameDefine.eQuestState state)
		{
			return state.ToString();
		}

		// A quest's goal at its step (QuestTable: value_1, value_2, ...).
		int QuestGoal(CQuestData quest)
		{
			Dictionary<string, string> row = m_prices.Find("QuestTable", "key", quest.QuestID.ToString(CultureInfo.InvariantCulture), "Quest");
			return PriceTable.Int(row, "value_" + (quest.Step + 1).ToString(CultureInfo.InvariantCulture));
		}

		// A play's progress on an issued quest; reaching the goal makes its reward ready.
		P2C_ResultQuestUpdate QuestUpdate(UserState user, int questID, int value)
		{
			P2C_ResultQuestUpdate r = new P2C_ResultQuestUpdate { m_QuestID = questID, m_State = string.Empty };
			CQuestData quest = user.Data.QuestList.Find(e => e.QuestID == questID);
			if (quest == null || quest.State != QuestState(CGameDefine.eQuestState.QuestIssue))
			{
				r.m_Result = (ushort)Packet_Result.Result.DataError;
				return r;
			}
			quest.Value += Math.Max(0, value);
			int goal = QuestGoal(quest);
			if (goal > 0 && quest.Value >= goal)
			{
				quest.Value = goal;
				quest.State = QuestState(CGameDefine.eQuestState.QuestReward);
			}
			r.m_Result = (ushort)Packet_Result.Result.Success;
			r.m_Step = quest.Step;
			r.m_Value = quest.Value;
			r.m_State = quest.State;
			return r;
		}

		// The reward of a quest whose goal is reached, as its slot shows it (QuestTable by key: exp, cash, and gold plus
		// levelreward a step, raised by the team skill 10102's percent), then the quest is complete.
		P2C_ResultQuestUpdate QuestReward(long key, UserState user, int questID)
		{
			P2C_ResultQuestUpdate r = new P2C_ResultQuestUpdate { m_QuestID = questID, m_State = string.Empty };
			CQuestData quest = user.Data.QuestList.Find(e => e.QuestID == questID);
			if (quest == null || quest.State != QuestState(CGameDefine.eQuestState.QuestReward))
			{
				r.m_Result = (ushort)Packet_Result.Result.DataError;
				return r;
			}
			Dictionary<string, string> row = m_prices.Find("QuestTable", "key", questID.ToString(CultureInfo.InvariantCulture), "Quest");
			int gold = PriceTable.Int(row, "gold");
			if (gold > 0)
			{
				gold += PriceTable.Int(row, "levelreward") * quest.Step;
				gold += (int)Math.Ceiling(gold * TeamSkillValue(user, 10102) * 0.01f);
				AddAsset(key, user, "money", null, gold);
			}
			if (PriceTable.Int(row, "cash") > 0)
				AddAsset(key, user, "cash", null, PriceTable.Int(row, "cash"));
			AddExp(key, user, PriceTable.Int(row, "exp"));
			quest.State = QuestState(CGameDefine.eQuestState.QuestComplete);
			r.m_Result = (ushort)Packet_Result.Result.Success;
			r.m_Step = quest.Step;
			r.m_Value = quest.Value;
			r.m_State = quest.State;
			return r;
		}

		// A team skill's value: its level times the levelvalue of the Client element after its Common one.
		float TeamSkillValue(UserState user, int skillKey)
		{
			CTeamData team = user.Data.TeamList.Find(e => e.Key == skillKey);
			List<Dictionary<string, string>> rows = m_prices.Rows("TeamSkillTable");
			int index = rows.FindIndex(e => e["#element"] == "Common" && PriceTable.Int(e, "key") == skillKey);
			if (team == null || index < 0 || index + 1 >= rows.Count || rows[index + 1]["#element"] != "Client")
				return 0.0f;
			float.TryParse(PriceTable.Text(rows[index + 1], "levelvalue"), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
			return team.Level * value;
		}

		// Adds to the user's exp, a total that the client reads against UserExpTable's totals, and raises the level to the
		// one that total reaches by the shared level formula (CGameDefine.GetLevelExp counts what is left in a level);
		// returns the levels added.
		int AddExp(long key, UserState user, int exp)
		{
			if (exp <= 0)
				return 0;
			CUserData data = user.Data;
			data.Exp += exp;
			Report(key, user, Packet_C2P.ValueType.UserExp, null, data.Exp);
			byte level = 1;
			int left = data.Exp;
			CGameDefine.GetLevelExp(ref level, ref left);
			if (level <= data.Level)
				return 0;
			int added = level - data.Level;
			data.Level = level;
			Report(key, user, Packet_C2P.ValueType.UserLevel, null, data.Level);
			return added;
		}

		// ----- what the day brings, after the user's data at login -----

		// The day's quests (P2C_ReportQuestList), the day's free roulette spin, the attendance of the server's daily
		// event (P2C_ReportEventList, P2C_ResultDailyEvent) and of a new user's daily event (P2C_ResultNewDailyEvent),
		// and the world challenge's quest (P2C_ReportChallengeQuest).
		void Attend(long key, UserState user)
		{
			CUserData data = user.Data;
			DateTime now = DateTime.UtcNow;

			// Quests: every fixed quest of QuestTable and up to MaxTodayRandomQuest others, issued anew each day.
			if (!data.QuestList.Exists(e => e.IssueDate.Date == now.Date))
			{
				data.QuestList.Clear();
				List<Dictionary<string, string>> rows = m_prices.Rows("QuestTable", "Quest");
				List<Dictionary<string, string>> others = rows.Where(e => PriceTable.Text(e, "questtype") != CGameDefine.eQuestType.QuestEvent_Fix.ToString()).OrderBy(e => m_random.Next()).Take(CGameDefine.MaxTodayRandomQuest).ToList();
				foreach (Dictionary<string, string> row in rows.Where(e => others.Contains(e) || PriceTable.Text(e, "questtype") == CGameDefine.eQuestType.QuestEvent_Fix.ToString()))
					data.QuestList.Add(new CQuestData { QuestID = PriceTable.Int(row, "key"), State = QuestState(CGameDefine.eQuestState.QuestIssue), IssueDate = now });
			}
			if (data.QuestList.Count > 0)
			{
				P2C_ReportQuestList quests = new P2C_ReportQuestList();
				quests.m_QuestList.AddRange(data.QuestList);
				Send(key, quests);
			}

			// Roulette: a spin a day.
			if (data.RouletteDailyDate.Date != now.Date)
			{
				data.RouletteDailyDate = now;
				data.RouletteCount++;
				Report(key, user, Packet_C2P.ValueType.RouletteCount, null, data.RouletteCount);
			}

			// The daily event: a day's reward of DailyEventTable, by mail, for each day the user comes while it runs.
			List<Dictionary<string, string>> days = m_prices.Rows("DailyEventTable", "DailyEvent");
			if (DailyEventStart < DailyEventEnd && now >= DailyEventStart && now < DailyEventEnd && days.Count > 0)
			{
				P2C_ReportEventList events = new P2C_ReportEventList();
				events.m_EventList.Add(new CEventData { Type = (byte)CGameDefine.EventType.Daily, StartTime = DailyEventStart, EndTime = DailyEventEnd, CreateTime = DailyEventStart, EventItemID = string.Empty });
				Send(key, events);
				if (data.DailyEventDate < DailyEventStart)
					data.DailyEventCount = 0;
				if (data.DailyEventDate.Date != now.Date && data.DailyEventCount < days.Count)
				{
					data.DailyEventCount++;
					data.DailyEventDate = now;
					Dictionary<string, string> day = days.Find(e => PriceTable.Int(e, "days") == data.DailyEventCount);
					foreach (string type in new[] { "cash", "gold", "heart" })
						if (PriceTable.Int(day, type) > 0)
							EventMail(user, CGameDefine.MailType.DailyEvent, data.DailyEventCount, type == "gold" ? "money" : type, null, PriceTable.Int(day, type));
					Send(key, new P2C_ResultDailyEvent { m_Result = (ushort)Packet_Result.Result.Success, m_DailyEventKey = data.DailyEventCount });
				}
			}

			// The new users' daily event (NewDailyEventTable): a day's reward, by mail, for each day they come in their first
			// Maxday days (the login event's date).
			List<Dictionary<string, string>> rewards = m_prices.Rows("NewDailyEventTable", "Reward");
			int maxDays = PriceTable.Int(m_prices.Rows("NewDailyEventTable", "Maxday").FirstOrDefault(), "day");
			if (now < data.CreateDate.AddDays(maxDays) && data.LoginEventDate.Date != now.Date && data.NewDailyEventCount < rewards.Count)
			{
				data.NewDailyEventCount++;
				data.LoginEventDate = now;
				Dictionary<string, string> reward = rewards.Find(e => PriceTable.Int(e, "days") == data.NewDailyEventCount);
				if (reward != null)
					EventMail(user, CGameDefine.MailType.NewDailyEvent, data.NewDailyEventCount, PriceTable.Text(reward, "type"), PriceTable.Text(reward, "itemid"), PriceTable.Int(reward, "amount"));
				Send(key, new P2C_ResultNewDailyEvent { m_Result = (ushort)Packet_Result.Result.Success, m_NewDailyEventKey = data.NewDailyEventCount });
			}

			// The world challenge's quest: the first of ChallengeQuestTable for a user who has none.
			if (data.ChallengeQuestList.Count == 0)
			{
				Dictionary<string, string> first = m_prices.Rows("ChallengeQuestTable", "Quest").FirstOrDefault();
				Dictionary<string, string> type = m_prices.Rows("ChallengeQuestTable", "QuestType").FirstOrDefault();
				if (first != null && type != null)
					data.ChallengeQuestList.Add(new CChallengeQuestData { TypeID = PriceTable.Int(type, "id"), QuestID = PriceTable.Int(first, "id") });
			}
			foreach (CChallengeQuestData quest in data.ChallengeQuestList)
				Send(key, new P2C_ReportChallengeQuest { m_Quest = quest });
		}

		// An event's reward goes to the mailbox (the mail's title: the event's day), where the user takes it.
		static void EventMail(UserState user, CGameDefine.MailType type, int day, string assetType, string id, int amount)
		{
			DateTime now = DateTime.UtcNow;
			CMailData mail = new CMailData { _id = ObjectId.GenerateNewId(), UserID = user.Data.UserID, SendID = string.Empty, Type = type.ToString(), Title = day.ToString(CultureInfo.InvariantCulture), Message = string.Empty, Date = now, ExpireDate = now.AddHours(CGameDefine.MailExpireTime) };
			mail.AssetList.Add(new CAssetData { Type = assetType, ID = id ?? string.Empty, Value = amount.ToString(CultureInfo.InvariantCulture) });
			user.Mails.Add(mail);
		}

		// The world challenge's quest of a type (ChallengeQuestTable): a run in the world challenge counts one.
		void ChallengeQuestRun(long key, UserState user)
		{
			foreach (CChallengeQuestData quest in user.Data.ChallengeQuestList)
			{
				Dictionary<string, string> row = ChallengeQuestRow(quest.TypeID, quest.QuestID);
				if (row == null || quest.Complete || quest.Value >= PriceTable.Int(row, "complete_count"))
					continue;
				quest.Value++;
				Send(key, new P2C_ReportChallengeQuest { m_Quest = quest });
			}
		}

		// A quest of ChallengeQuestTable: the Quest element of that id under the QuestType element of that id.
		Dictionary<string, string> ChallengeQuestRow(int typeID, int questID)
		{
			Dictionary<string, string> found = null;
			bool inType = false;
			foreach (Dictionary<string, string> row in m_prices.Rows("ChallengeQuestTable"))
			{
				if (row["#element"] == "QuestType")
					inType = PriceTable.Int(row, "id") == typeID;
				else if (inType && found == null && PriceTable.Int(row, "id") == questID)
					found = row;
			}
			return found;
		}

		// The reward of a world challenge quest whose count is reached (reward_id, reward_value); then the next quest of
		// its type, or, after the last, the type is complete.
		Packet_Result.Result ChallengeQuestReward(long key, UserState user, int typeID, int questID)
		{
			CChallengeQuestData quest = user.Data.ChallengeQuestList.Find(e => e.TypeID == typeID && e.QuestID == questID);
			Dictionary<string, string> row = ChallengeQuestRow(typeID, questID);
			if (quest == null || row == null || quest.Complete || quest.Value < PriceTable.Int(row, "complete_count"))
				return Packet_Result.Result.DataError;
			AddAsset(key, user, PriceTable.Text(row, "reward_id"), null, PriceTable.Int(row, "reward_value"));
			if (ChallengeQuestRow(typeID, questID + 1) != null)
			{
				quest.QuestID = questID + 1;
				quest.Value = 0;
			}
			else
				quest.Complete = true;
			Send(key, new P2C_ReportChallengeQuest { m_Quest = quest });
			return Packet_Result.Result.Success;
		}

		// The developers' cheat (the Start scene's cheat panel): "NAME VALUE" sets the user's value of that
		// Packet_C2P.ValueType (Money, Cash, Heart, UserExp, UserLevel, RouletteCount) and reports it; "WeekScore VALUE"
		// sets the user's score of the week's world challenge; "Quest KEY VALUE" counts VALUE on the quest KEY, as a play's
		// result does; "Stage VALUE" records the stages 1 to VALUE cleared (with a star), as their plays' results would.
		void Cheat(long key, UserState user, string cheat)
		{
			string[] parts = (cheat ?? string.Empty).Split(new[] { ' ', '=' }, StringSplitOptions.RemoveEmptyEntries);
			Packet_C2P.ValueType type;
			int value;
			if (parts.Length == 2 && string.Compare(parts[0], "Stage", true) == 0 && int.TryParse(parts[1], out value))
			{
				for (int stage = 1; stage <= value; ++stage)
				{
					CStageData cleared = user.Data.GetStageData(stage);
					if (cleared == null)
					{
						cleared = new CStageData { Stage = stage, AchieveDate = DateTime.UtcNow };
						user.Data.StageList.Add(cleared);
						user.Data.StageList.Sort((a, b) => a.Stage.CompareTo(b.Stage));
					}
					cleared.MissionState = (byte)CGameDefine.MissionState.Mission_Clear;
					cleared.AchieveStar = Math.Max(cleared.AchieveStar, (byte)1);
					string id = stage.ToString(CultureInfo.InvariantCulture);
					Report(key, user, Packet_C2P.ValueType.StageMissionState, id, cleared.MissionState);
					Report(key, user, Packet_C2P.ValueType.StageAcheiveStar, id, cleared.AchieveStar);
				}
				m_log("play: cheat stages 1-" + value + " cleared");
				return;
			}
			if (parts.Length == 3 && string.Compare(parts[0], "Quest", true) == 0 && int.TryParse(parts[1], out int questID) && int.TryParse(parts[2], out value))
			{
				m_log("play: cheat quest " + questID + " + " + value);
				Send(key, QuestUpdate(user, questID, value));
				return;
			}
			if (parts.Length != 2 || !(Enum.TryParse(parts[0], true, out type) || string.Compare(parts[0], "WeekScore", true) == 0) || !int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) || value < 0)
			{
				m_log("play: cheat '" + cheat + "' is not NAME VALUE");
				return;
			}
			CUserData data = user.Data;
			if (parts.Length == 2 && string.Compare(parts[0], "WeekScore", true) == 0 && int.TryParse(parts[1], out value))
			{
				CStageData week = data.GetRankStageData(CGameDefine.WeekRankStage);
				if (week == null)
				{
					week = new CStageData { Stage = CGameDefine.WeekRankStage, AchieveDate = DateTime.UtcNow };
					data.RankStageList.Add(week);
				}
				week.Score = value;
				m_log("play: cheat week score = " + value);
				return;
			}
			switch (type)
			{
			case Packet_C2P.ValueType.Money: data.Money = value; break;
			case Packet_C2P.ValueType.Cash: data.Cash = value; break;
			case Packet_C2P.ValueType.Heart: data.Heart = value; break;
			case Packet_C2P.ValueType.UserExp: data.Exp = value; break;
			case Packet_C2P.ValueType.UserLevel: data.Level = (byte)Math.Max(1, Math.Min(value, CGameDefine.MaxLevel)); value = data.Level; break;
			case Packet_C2P.ValueType.RouletteCount: data.RouletteCount = value; break;
			default:
				m_log("play: cheat " + type + " is not a value the cheat sets");
				return;
			}
			m_log("play: cheat " + type + " = " + value);
			Report(key, user, type, null, value);
		}

		Packet_Result.Result CheckTeamName(UserState user, string name)
		{
			if (string.IsNullOrWhiteSpace(name))
				return Packet_Result.Result.DataError;
			string trimmed = name.Trim();
			foreach (UserState other in m_users.All)
			{
				if (other != user && string.Compare(other.Data.TeamName, trimmed, StringComparison.OrdinalIgnoreCase) == 0)
					return Packet_Result.Result.UseTeamName;
			}
			return Packet_Result.Result.Success;
		}

		// A purchase with real money: the server only makes the order (CashTable price); the store takes the payment.
		P2C_ResultBillingFenreto Billing(UserState user, string itemID)
		{
			Dictionary<string, string> row = m_prices.Row("CashTable", itemID);
			if (row == null)
				return new P2C_ResultBillingFenreto { m_Result = (ushort)Packet_Result.Result.BillingError, m_Response = string.Empty };
			m_orders[++m_transactionID] = new KeyValuePair<string, string>(user.Data.UserID, itemID);
			string response = "{\"resCode\":0,\"transactionId\":" + m_transactionID.ToString(CultureInfo.InvariantCulture)
				+ ",\"applicationId\":\"" + CGameDefine.FenretoApplicationID + "\",\"productId\":\"" + itemID
				+ "\",\"amount\":" + PriceTable.Int(row, "won").ToString(CultureInfo.InvariantCulture) + "}";
			return new P2C_ResultBillingFenreto { m_Result = (ushort)Packet_Result.Result.Success, m_Response = response };
		}

		// The store's receipts (a JSON array of the game's Purchase): each must be for an order this server made for this
		// user and product and that no receipt has used yet; then each product's cash (CashTable) goes to the user.
		Packet_Result.Result VerifyBilling(long key, UserState user, string purchases)
		{
			List<long> used = new List<long>();
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(purchases))
				{
					foreach (JsonElement element in doc.RootElement.EnumerateArray())
					{
						DraveLio.IAP.Purchase purchase = new DraveLio.IAP.Purchase(element.GetRawText());
						if (used.Contains(purchase.getTransactionId()) || !m_orders.TryGetValue(purchase.getTransactionId(), out KeyValuePair<string, string> order)
							|| order.Key != user.Data.UserID || order.Value != purchase.getProductId())
							return Packet_Result.Result.BillingError;
						used.Add(purchase.getTransactionId());
					}
				}
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException)
			{
				return Packet_Result.Result.BillingError;
			}
			if (used.Count == 0)
				return Packet_Result.Result.BillingError;
			foreach (long transaction in used)
			{
				AddAsset(key, user, "cash", null, PriceTable.Int(m_prices.Row("CashTable", m_orders[transaction].Value), "cash"));
				m_orders.Remove(transaction);
			}
			return Packet_Result.Result.Success;
		}
	}
}
