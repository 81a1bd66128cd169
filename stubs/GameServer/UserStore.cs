// Stand-in for the game's gate and play servers: the users' state. Each user is the game's own Shared.CUserData and a
// mailbox of Shared.CMailData, kept in memory and, when a save file is set, written there with the game's own
// SNetWriter serialization after every change (and read back when the server starts).
using System;
using System.Collections.Generic;
using System.IO;
using MongoDB.Bson;
using SNetwork;
using Shared;

namespace GameServer
{
	public class UserState
	{
		public CUserData Data;
		public List<CMailData> Mails = new List<CMailData>();
	}

	public class UserStore
	{
		readonly string m_path;
		readonly Dictionary<string, UserState> m_users = new Dictionary<string, UserState>();
		bool m_changed;

		public UserStore(string path)
		{
			m_path = path;
			Load();
		}

		public IEnumerable<UserState> All { get { return m_users.Values; } }

		public UserState Find(string userID)
		{
			if (string.IsNullOrEmpty(userID))
				return null;
			m_users.TryGetValue(userID, out UserState user);
			return user;
		}

		/// <summary>A new account, as the game starts it: no team name yet, the default money, cash and hearts.</summary>
		public UserState Create(string userID, string mainCharID)
		{
			CUserData data = new CUserData();
			data._id = ObjectId.GenerateNewId();
			data.UserID = userID;
			data.NickName = userID;
			data.TeamName = "No Name";
			data.Level = 1;
			data.Money = CGameDefine.DefaultMoney;
			data.Cash = CGameDefine.DefaultCash;
			data.Heart = CGameDefine.DefaultHeart;
			data.HeartRefillTime = DateTime.UtcNow;
			if (!string.IsNullOrEmpty(mainCharID))
			{
				data.MainCharID = mainCharID;
				data.CharList.Add(new CCharData { CharID = mainCharID });
			}
			UserState user = new UserState { Data = data };
			m_users[userID] = user;
			Changed();
			return user;
		}

		public void Changed()
		{
			m_changed = true;
		}

		public void SaveIfChanged()
		{
			if (m_changed)
				Save();
		}

		public void Save()
		{
			m_changed = false;
			if (string.IsNullOrEmpty(m_path))
				return;
			SNetWriter writer = new SNetWriter();
			writer.Write(m_users.Count);
			foreach (UserState user in m_users.Values)
			{
				writer.Write(user.Data);
				writer.Write(user.Mails.Count);
				foreach (CMailData mail in user.Mails)
					writer.Write(mail);
			}
			// The game's format keeps the heart charge time as seconds from now; after the users, the time itself.
			foreach (UserState user in m_users.Values)
				writer.Write(user.Data.HeartRefillTime.ToUniversalTime().Ticks);
			string dir = Path.GetDirectoryName(m_path);
			if (!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllBytes(m_path + ".tmp", writer.ToArray());
			File.Move(m_path + ".tmp", m_path, true);
		}

		void Load()
		{
			if (string.IsNullOrEmpty(m_path) || !File.Exists(m_path))
				return;
			SNetReader reader = new SNetReader(File.ReadAllBytes(m_path));
			reader.Read(out int count);
			for (int i = 0; i < count; i++)
			{
				UserState user = new UserState { Data = new CUserData() };
				if (!reader.Read(user.Data))
					break;
				reader.Read(out int mails);
				for (int j = 0; j < mails; j++)
				{
					CMailData mail = new CMailData();
					reader.Read(mail);
					user.Mails.Add(mail);
				}
				m_users[user.Data.UserID] = user;
			}
			foreach (UserState user in m_users.Values)
			{
				if (reader.Read(out long ticks))
					user.Data.HeartRefillTime = new DateTime(ticks, DateTimeKind.Utc);
			}
		}
	}
}
