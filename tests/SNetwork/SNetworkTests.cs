using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MongoDB.Bson;
using Packet_C2G;
using Packet_C2P;
using Shared;
using SNetwork;
using Xunit;

namespace Tests
{
	public class SNetworkTests
	{
		[Fact]
		public void UserDataReadsBackWhatWasWritten()
		{
			CUserData user = new CUserData { _id = ObjectId.GenerateNewId(), UserID = "runner", Deleted = true, Level = 12, Heart = 5, SeasonRankRate = 0.25f, TeamName = "팀", CreateDate = new DateTime(2015, 3, 1, 9, 30, 0) };
			user.CharList.Add(new CCharData { CharID = "C01" });
			user.StageList.Add(new CStageData { Stage = 3, AchieveStar = 2, AchieveDate = new DateTime(2015, 3, 2) });
			user.GatewayList.Add(7);
			SNetWriter writer = new SNetWriter();
			writer.Write(user);

			CUserData copy = new CUserData();
			Assert.True(new SNetReader(writer.ToArray()).Read(copy));
			Assert.Equal((user._id, user.UserID, user.Deleted, user.Level, user.Heart, user.SeasonRankRate, user.TeamName, user.CreateDate), (copy._id, copy.UserID, copy.Deleted, copy.Level, copy.Heart, copy.SeasonRankRate, copy.TeamName, copy.CreateDate));
			Assert.Equal("C01", copy.CharList[0].CharID);
			Assert.Equal((3, (byte)2, new DateTime(2015, 3, 2)), (copy.StageList[0].Stage, copy.StageList[0].AchieveStar, copy.StageList[0].AchieveDate));
			Assert.Equal(new List<int> { 7 }, copy.GatewayList);
			Assert.InRange((copy.HeartRefillTime - user.HeartRefillTime).TotalSeconds, -5, 5);
		}

		[Fact]
		public void PacketCutShortStopsWhereItsDataEnds()
		{
			SNetWriter writer = new SNetWriter();
			writer.Write(new C2P_RequestLogin { m_UserID = "runner", m_ServerVersion = 7, m_ClientIP = "client" });
			byte[] data = writer.ToArray();

			C2P_RequestLogin login = new C2P_RequestLogin();
			Assert.False(new SNetReader(data, 0, data.Length - 3).Read(login));
			Assert.Equal(("runner", 7, (string)null), (login.m_UserID, login.m_ServerVersion, login.m_ClientIP));
		}

		[Fact]
		public void PacketsCrossALoopbackSessionWholeAndInOrder()
		{
			SNetServer server = new SNetServer();
			List<byte[]> received = new List<byte[]>();
			server.m_RecvDelegate = (key, packet) => received.Add(packet);
			Assert.True(server.Listen("127.0.0.1", 0));

			// between client and server, a relay that passes the stream on 3 bytes at a time
			TcpListener relay = new TcpListener(IPAddress.Loopback, 0);
			relay.Start();
			new Thread(() =>
			{
				try
				{
					Socket from = relay.AcceptSocket(), to = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
					to.Connect(IPAddress.Loopback, server.Port);
					byte[] chunk = new byte[3];
					for (int n; (n = from.Receive(chunk)) > 0; Thread.Sleep(1)) to.Send(chunk, n, SocketFlags.None);
					to.Close();
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();

			SNetClient client = new SNetClient();
			bool connected = false;
			client.m_ConnectDelegate = (key, result) => connected = result;
			client.Connect("127.0.0.1", ((IPEndPoint)relay.LocalEndpoint).Port);
			Pump(client, server, () => connected);

			P2C_ResultUpgradeEquip equip = new P2C_ResultUpgradeEquip { m_Result = 1, m_ItemID = "E07" };
			C2G_RequestServer gate = new C2G_RequestServer { m_UserID = "runner" };
			CMailData mail = new CMailData { _id = ObjectId.GenerateNewId(), Title = "Hi", Date = new DateTime(2015, 3, 1) };
			mail.AssetList.Add(new CAssetData { Type = "Money", ID = "M", Value = "100" });
			Assert.True(client.Send(equip));											// XOR
			Assert.True(client.Send(gate.GetProtocol(), gate.GetCrypt(), gate));		// AES
			Assert.True(client.Send((ushort)Packet_C2P.Protocol.P2C_ReportAddMail, CryptType.None, mail));
			Pump(client, server, () => received.Count == 3);

			Assert.Equal(new ushort[] { 4049, 3000, 4023 }, received.ConvertAll(SNetReader.GetProtocol));
			P2C_ResultUpgradeEquip equip2 = new P2C_ResultUpgradeEquip();
			C2G_RequestServer gate2 = new C2G_RequestServer();
			CMailData mail2 = new CMailData();
			Assert.True(SNetReader.ReadPacket(received[0], equip2) && SNetReader.ReadPacket(received[1], gate2) && SNetReader.ReadPacket(received[2], mail2));
			Assert.Equal((equip.m_Result, equip.m_ItemID, gate.m_UserID), (equip2.m_Result, equip2.m_ItemID, gate2.m_UserID));
			Assert.Equal((mail._id, mail.Title, mail.Date, "100"), (mail2._id, mail2.Title, mail2.Date, mail2.AssetList[0].Value));

			client.Close();
			server.Stop();
			relay.Stop();
		}

		static void Pump(SNetHost a, SNetHost b, Func<bool> done)
		{
			for (DateTime end = DateTime.UtcNow.AddSeconds(10); done() == false && DateTime.UtcNow < end; Thread.Sleep(1))
			{
				a.Update();
				b.Update();
			}
			Assert.True(done());
		}
	}
}
