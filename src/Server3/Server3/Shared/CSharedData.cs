/*
 * Data classes that travel over the network through INetSerialize: each Read takes values from an
 * SNetReader in exactly the order the matching Write puts them on an SNetWriter. The wire format
 * has no field tags or lengths of its own, so any change to one side's order must be matched on
 * the other. Nested objects go through Reader.Read(obj) and Writer.Write(obj), and lists go as an
 * int count followed by that many items. Dates go as text in "yyyy-MM-dd HH:mm:ss" form and are
 * parsed back with Convert.ToDateTime. Mail is keyed by the raw bytes of its ObjectId, which
 * ByteArrayComparer compares by content.
 */
using System;
using System.Collections.Generic;
using SNetwork;
using MongoDB.Bson;


namespace Shared
{
    [Serializable]
    public class CAssetData : INetSerialize
    {
        public string Type;
        public string ID;
        public string Value;

        public CAssetData()
        {
        }

        /// <summary>
        /// Reads Type, ID and Value in the same order Write sends them.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Type);
            Reader.Read(ref ID);
            Reader.Read(ref Value);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(Type);
            Writer.Write(ID);
            Writer.Write(Value);
        }

        /// <summary>
        /// XmlElement.GetAttribute returns an empty string for a missing attribute, so a missing
        /// attribute leaves an empty field rather than null.
        /// </summary>
        public void Load(System.Xml.XmlElement Element)
        {
            Type = Element.GetAttribute("type");
            ID = Element.GetAttribute("id");
            Value = Element.GetAttribute("value");
        }
    }


    [Serializable]
    public class CMailboxData : INetSerialize
    {
        public DateTime LoadDate;
        /// <summary>
        /// A plain byte[] key would compare by reference, so two arrays holding the same id would
        /// be different keys; the comparer makes keys match by content.
        /// </summary>
        public Dictionary<byte[], CMailData> MailList = new Dictionary<byte[], CMailData>(new ByteArrayComparer());

        public CMailboxData()
        {
        }

        /// <summary>
        /// The count comes first, then that many CMailData records. The key is rebuilt from each
        /// record's own _id, so the sender does not send the keys.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            int count = 0;
            Reader.Read(ref count);

            for (int i = 0; i < count; i++)
            {
                CMailData tempMailData = new CMailData();
                Reader.Read(tempMailData);
                // Dictionary.Add throws if two records carry the same _id. Entries are added to
                // whatever MailList already holds, because it is not cleared first.
                MailList.Add(tempMailData._id.ToByteArray(), tempMailData);
            }
        }

        /// <summary>
        /// Writes the count and then only the values. Read rebuilds the keys from each value's _id,
        /// so a key that differs from its value's _id would not survive the round trip.
        /// </summary>
        public void Write(SNetWriter Writer)
        {
            Writer.Write(MailList.Count);

            foreach (KeyValuePair<byte[], CMailData> pair in MailList)
            {
                Writer.Write(pair.Value);
            }
        }

    }

    /// <summary>
    /// Equality and hashing by content for byte arrays, used as the MailList key comparer.
    /// </summary>
    public class ByteArrayComparer : IEqualityComparer<byte[]>
    {
        public ByteArrayComparer()
        {

        }

        /// <summary>
        /// Two nulls are equal and one null is unequal to anything. Otherwise the arrays must match
        /// in length and at every index; the loop stops at the first byte that differs.
        /// </summary>
        public bool Equals(byte[] left, byte[] right)
        {
            if (left == null || right == null)
            {
                return left == right;
            }
            if (left.Length != right.Length)
            {
                return false;
            }
            for (int i = 0; i < left.Length; i++)
            {
                if (left[i] != right[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Hashes by adding the byte values, so arrays with equal contents always get equal hashes,
        /// as Dictionary requires. Arrays with different contents can share a sum: {1,2} and {2,1}
        /// both give 3, and Equals then separates them. For a 12-byte id the sum is at most 12 ×
        /// 255 = 3060.
        /// </summary>
        public int GetHashCode(byte[] key)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            int sum = 0;
            foreach (byte cur in key)
                sum += cur;

            return sum;
        }
    }

    [Serializable]
    public class CMailData : INetSerialize
    {
        /// <summary>
        /// The same value, as 12 bytes, is the key in CMailboxData.MailList.
        /// </summary>
        public ObjectId _id;			// mail id
        public string UserID;
        public string Type;
        public string SendID;
        public string Title;
        public string Message;
        /// <summary>
        /// Starts at the time the object is created. After a Read it holds the parsed sender value
        /// instead.
        /// </summary>
        public DateTime Date = DateTime.UtcNow;
        /// <summary>
        /// Starts at DateTime.MaxValue. The text form drops the fraction of a second, so after a
        /// round trip it becomes 9999-12-31 23:59:59 and no longer equals MaxValue.
        /// </summary>
        public DateTime ExpireDate = DateTime.MaxValue;
        public List<CAssetData> AssetList = new List<CAssetData>();

        public CMailData()
        {
        }

        /// <summary>
        /// Wire order: id bytes, five strings, ExpireDate text, asset count and assets, and Date
        /// text last. Write must keep this exact order.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            byte[] oid = null;
            Reader.Read(ref oid);
            // An ObjectId is built from the 12 bytes that Write produced with ToByteArray.
            _id = new ObjectId(oid);

            Reader.Read(ref UserID);
            Reader.Read(ref Type);
            Reader.Read(ref SendID);
            Reader.Read(ref Title);
            Reader.Read(ref Message);

            // One string buffer is reused for both dates. Convert.ToDateTime parses with the
            // current thread culture and returns DateTimeKind.Unspecified, so the UTC kind set on
            // Date is lost.
            string time = string.Empty;
            Reader.Read(ref time);
            ExpireDate = Convert.ToDateTime(time);

            int count = 0;
            Reader.Read(ref count);

            // Assets are added to the existing AssetList, which Read does not clear.
            for (int i = 0; i < count; i++)
            {
                CAssetData tempItem = new CAssetData();
                Reader.Read(tempItem);
                AssetList.Add(tempItem);
            }
            Reader.Read(ref time);
            Date = Convert.ToDateTime(time);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(_id.ToByteArray());
            Writer.Write(UserID);
            Writer.Write(Type);
            Writer.Write(SendID);
            Writer.Write(Title);
            Writer.Write(Message);
            // Seconds precision only: 12:00:00.750 is sent as "12:00:00".
            Writer.Write(ExpireDate.ToString("yyyy-MM-dd HH:mm:ss"));

            Writer.Write(AssetList.Count);
            foreach (CAssetData tempItem in AssetList)
            {
                Writer.Write(tempItem);
            }

            Writer.Write(Date.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    [Serializable]
    public class CSharedData : INetSerialize
    {
        /// <summary>
        /// _id is not sent by Read or Write, so it stays at its default on the receiving side.
        /// </summary>
        public ObjectId _id;
        public string UserID;
        public int UserLevel = 1;

        public string MainCharID = String.Empty;
        public string MainEquipID = String.Empty;
        public int MainEquipLevel = 1;
        public string MainPetID1 = String.Empty;
        public int MainPet1Level = 1;
        public string MainPetID2 = String.Empty;
        public int MainPet2Level = 1;
        public bool MessageOff;
        public List<CStageData> StageList = new List<CStageData>();

        public CSharedData()
        {
        }

        /// <summary>
        /// Ten scalar fields are read in declaration order, then a count-prefixed list of
        /// CStageData. This matches Write field for field.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref UserLevel);
            Reader.Read(ref MainCharID);
            Reader.Read(ref MainEquipID);
            Reader.Read(ref MainEquipLevel);
            Reader.Read(ref MainPetID1);
            Reader.Read(ref MainPet1Level);
            Reader.Read(ref MainPetID2);
            Reader.Read(ref MainPet2Level);
            Reader.Read(ref MessageOff);
            int stageListCount = 0;
            Reader.Read(ref stageListCount);
            for (int i = 0; i < stageListCount; i++)
            {
                CStageData tempSkillData = new CStageData();
                Reader.Read(tempSkillData);
                StageList.Add(tempSkillData);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(UserLevel);
            Writer.Write(MainCharID);
            Writer.Write(MainEquipID);
            Writer.Write(MainEquipLevel);
            Writer.Write(MainPetID1);
            Writer.Write(MainPet1Level);
            Writer.Write(MainPetID2);
            Writer.Write(MainPet2Level);
            Writer.Write(MessageOff);

            Writer.Write(StageList.Count);
            foreach (CStageData tempSkillData in StageList)
            {
                Writer.Write(tempSkillData);
            }
        }
    }

    [Serializable]
    public class CFriendData : INetSerialize
    {
        public ObjectId _id;
        public string UserID;
        public bool MessageOff;

        public string MainCharID = String.Empty;
        public string MainEquipID = String.Empty;
        public string MainPetID1 = String.Empty;
        public string MainPetID2 = String.Empty;
        public int WeekRankScore;
        public CStageData StageData = new CStageData();

        public CFriendData()
        {
        }

        /// <summary>
        /// StageData is read in place into the instance created by the field initializer.
        /// WeekRankScore comes after it on the wire, so both sides must keep it last.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref MainCharID);
            Reader.Read(ref MainEquipID);
            Reader.Read(ref MainPetID1);
            Reader.Read(ref MainPetID2);
            Reader.Read(ref MessageOff);
            Reader.Read(StageData);
            Reader.Read(ref WeekRankScore);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(MainCharID);
            Writer.Write(MainEquipID);
            Writer.Write(MainPetID1);
            Writer.Write(MainPetID2);
            Writer.Write(MessageOff);
            Writer.Write(StageData);
            Writer.Write(WeekRankScore);
        }
    }

    [Serializable]
    public class CBillingData : INetSerialize
    {
        public ObjectId _id;
        public string UserID;
        public bool ConsumeItem;
        public DateTime BillingDate;
        public string TransactionID;
        public string ApplicationID;
        public string ProductName;
        public string ProductID;
        public string Amount;
        public string CurrencyUnit;
        public bool RewardFlag;

        public CBillingData()
        {
        }

        /// <summary>
        /// The order is UserID, ConsumeItem, the date text, six strings, and then RewardFlag. _id
        /// does not travel.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref ConsumeItem);
            string date = string.Empty;
            Reader.Read(ref date);
            BillingDate = Convert.ToDateTime(date);
            Reader.Read(ref TransactionID);
            Reader.Read(ref ApplicationID);
            Reader.Read(ref ProductName);
            Reader.Read(ref ProductID);
            Reader.Read(ref Amount);
            Reader.Read(ref CurrencyUnit);
            Reader.Read(ref RewardFlag);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(ConsumeItem);
            Writer.Write(BillingDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(TransactionID);
            Writer.Write(ApplicationID);
            Writer.Write(ProductName);
            Writer.Write(ProductID);
            Writer.Write(Amount);
            Writer.Write(CurrencyUnit);
            Writer.Write(RewardFlag);
        }
    }

    [Serializable]
    public class CEventData : INetSerialize
    {
        public ObjectId _id;
        /// <summary>
        /// No is not in the wire form, so a received object keeps 0.
        /// </summary>
        public int No;
        public Byte Type;
        public DateTime StartTime;
        public DateTime EndTime;
        public DateTime CreateTime;
        public int Stage;
        public int Score;
        public int AchieveStar;
        public string EventItemID;
        public int EventValue;
        public Byte EnableFlag;
        public CAssetData RewardItem = new CAssetData();
        public CAssetData SubRewardItem = new CAssetData();

        public CEventData()
        {
        }

        /// <summary>
        /// The id bytes come first, then Type, then three date strings in the order start, end,
        /// create. After the numbers and flags come the two nested CAssetData records, which are
        /// read into the objects the field initializers created.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            byte[] oid = null;
            Reader.Read(ref oid);
            _id = new ObjectId(oid);
            Reader.Read(ref Type);
            string date = string.Empty;
            Reader.Read(ref date);
            StartTime = Convert.ToDateTime(date);
            Reader.Read(ref date);
            EndTime = Convert.ToDateTime(date);
            Reader.Read(ref date);
            CreateTime = Convert.ToDateTime(date);
            Reader.Read(ref Stage);
            Reader.Read(ref Score);
            Reader.Read(ref AchieveStar);
            Reader.Read(ref EventItemID);
            Reader.Read(ref EventValue);
            Reader.Read(ref EnableFlag);
            Reader.Read(RewardItem);
            Reader.Read(SubRewardItem);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(_id.ToByteArray());
            Writer.Write(Type);
            Writer.Write(StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(EndTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(Stage);
            Writer.Write(Score);
            Writer.Write(AchieveStar);
            Writer.Write(EventItemID);
            Writer.Write(EventValue);
            Writer.Write(EnableFlag);
            Writer.Write(RewardItem);
            Writer.Write(SubRewardItem);
        }
    }

    [Serializable]
    public class CSaleData : INetSerialize
    {
        public ObjectId _id;
        public int No;
        public Byte Type;
        public DateTime StartTime;
        public DateTime EndTime;
        public DateTime CreateTime;
        public string EventItemID;
        public int DiscountRate;
        public Byte EnableFlag;
        public List<CAssetData> RewardItem = new List<CAssetData>();

        public CSaleData()
        {
        }

        /// <summary>
        /// Same layout as CEventData up to CreateTime. After it come EventItemID, DiscountRate,
        /// EnableFlag and the reward list. No is not sent.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            byte[] oid = null;
            Reader.Read(ref oid);
            _id = new ObjectId(oid);
            Reader.Read(ref Type);
            string date = string.Empty;
            Reader.Read(ref date);
            StartTime = Convert.ToDateTime(date);
            Reader.Read(ref date);
            EndTime = Convert.ToDateTime(date);
            Reader.Read(ref date);
            CreateTime = Convert.ToDateTime(date);
            Reader.Read(ref EventItemID);
            Reader.Read(ref DiscountRate);
            Reader.Read(ref EnableFlag);
            int rewardCount = 0;
            Reader.Read(ref rewardCount);
            for (int i = 0; i < rewardCount; i++)
            {
                CAssetData assetItem = new CAssetData();
                Reader.Read(assetItem);
                RewardItem.Add(assetItem);
            }
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(_id.ToByteArray());
            Writer.Write(Type);
            Writer.Write(StartTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(EndTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(CreateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(EventItemID);
            Writer.Write(DiscountRate);
            Writer.Write(EnableFlag);
            Writer.Write(RewardItem.Count);
            foreach (CAssetData assetItem in RewardItem)
            {
                Writer.Write(assetItem);
            }
        }
    }

    [Serializable]
    public class CUserSaleData : INetSerialize
    {
        public DateTime EventDate;
        public string EventItemID;

        public CUserSaleData()
        {
        }

        public void Read(SNetReader Reader)
        {
            string date = string.Empty;
            Reader.Read(ref date);
            EventDate = Convert.ToDateTime(date);
            Reader.Read(ref EventItemID);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(EventDate.ToString("yyyy-MM-dd HH:mm:ss"));
            Writer.Write(EventItemID);
        }
    }

    [Serializable]
    public class CSendHeartData : INetSerialize
    {
        public string FriendID;
        public DateTime SendDate;

        public CSendHeartData()
        {

        }

        /// <summary>
        /// FriendID is read first and the date text second. Write keeps the same order.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref FriendID);
            string date = string.Empty;
            Reader.Read(ref date);
            SendDate = Convert.ToDateTime(date);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(FriendID);
            Writer.Write(SendDate.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    [Serializable]
    public class CAskHeartData : INetSerialize
    {
        public string FriendID;
        public DateTime SendDate;

        public CAskHeartData()
        {
        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref FriendID);
            string date = string.Empty;
            Reader.Read(ref date);
            SendDate = Convert.ToDateTime(date);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(FriendID);
            Writer.Write(SendDate.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    [Serializable]
    public class CRescueInfo : INetSerialize
    {
        public bool FriendFlag;
        public string UserID = String.Empty;
        public CRescueInfo()
        {

        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref FriendFlag);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(FriendFlag);
        }
    }

    [Serializable]
    public class CRescueData : INetSerialize
    {
        public string RescueID = String.Empty;

        public CRescueData()
        {

        }
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref RescueID);
        }

        public void Write(SNetWriter Writer)
        {

            Writer.Write(RescueID);
        }
    }

    [Serializable]
    public class CPetLockData : INetSerialize
    {
        public string LockType;
        public int Value;

        public CPetLockData()
        {

        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref LockType);
            Reader.Read(ref Value);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(LockType);
            Writer.Write(Value);
        }
    }

    [Serializable]
    public class CCodeDetail
    {
        public string CodeType;
        public string Code;
        public string Name;
    }

    [Serializable]
    public class CCodeData
    {
        public ObjectId _id;
        public List<CCodeDetail> m_CodeList = new List<CCodeDetail>();
    }

    [Serializable]
    public class CWeekRankUserInfo : INetSerialize
    {
        public int Rank;
        public float RankPercent;
        public int Score;
        public int Distance;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Rank);
            Reader.Read(ref RankPercent);
            Reader.Read(ref Score);
            Reader.Read(ref Distance);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(Rank);
            Writer.Write(RankPercent);
            Writer.Write(Score);
            Writer.Write(Distance);
        }
    }

    [Serializable]
    public class CSeasonRankInfo : INetSerialize
    {
        public int Rank;
        public float RankPercent = -1;
        public int Score;
        public int Distance;
        public int DailyScore;
        public int DailyDistance;
        public int Trophy;

        /// <summary>
        /// Seven values, read in the same order Write sends them.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Rank);
            Reader.Read(ref RankPercent);
            Reader.Read(ref Score);
            Reader.Read(ref Distance);
            Reader.Read(ref DailyScore);
            Reader.Read(ref DailyDistance);
            Reader.Read(ref Trophy);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(Rank);
            Writer.Write(RankPercent);
            Writer.Write(Score);
            Writer.Write(Distance);
            Writer.Write(DailyScore);
            Writer.Write(DailyDistance);
            Writer.Write(Trophy);
        }
    }

    [Serializable]
    public class CWeekEquipInfo : INetSerialize
    {
        public string CharID;
        public int UserLevel;
        public string UserID;

        public CPetData Bot1 = new CPetData();
        public CPetData Bot2 = new CPetData();
        public CEquipData JetPack = new CEquipData();

        /// <summary>
        /// The three strings and the int come first. The nested records follow in the order Bot1,
        /// Bot2, JetPack, each read into its existing instance.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref CharID);
            Reader.Read(ref UserLevel);
            Reader.Read(ref UserID);
            Reader.Read(Bot1);
            Reader.Read(Bot2);
            Reader.Read(JetPack);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(CharID);
            Writer.Write(UserLevel);
            Writer.Write(UserID);
            Writer.Write(Bot1);
            Writer.Write(Bot2);
            Writer.Write(JetPack);
        }
    }

    [Serializable]
    public class CBaseRankInfo : INetSerialize
    {
        public string UserID;
        public string NickName;
        public int Rank;
        public int Score;
        public int Nation;
        public int Distance;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref UserID);
            Reader.Read(ref NickName);
            Reader.Read(ref Rank);
            Reader.Read(ref Score);
            Reader.Read(ref Nation);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(UserID);
            Writer.Write(NickName);
            Writer.Write(Rank);
            Writer.Write(Score);
            Writer.Write(Nation);
        }
    }

    [Serializable]
    public class CQuestData : INetSerialize
    {
        public int QuestID;
        public int Step;
        public int Value;
        public string State;
        public DateTime IssueDate = DateTime.UtcNow;

        /// <summary>
        /// QuestID, Step, Value and State come first, then the issue date text, which is parsed
        /// with the current culture.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref QuestID);
            Reader.Read(ref Step);
            Reader.Read(ref Value);
            Reader.Read(ref State);
            string date = string.Empty;
            Reader.Read(ref date);
            IssueDate = Convert.ToDateTime(date);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(QuestID);
            Writer.Write(Step);
            Writer.Write(Value);
            Writer.Write(State);
            Writer.Write(IssueDate.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    [Serializable]
    public class CTeamData : INetSerialize
    {
        public int Key;
        public int Level;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Key);
            Reader.Read(ref Level);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(Key);
            Writer.Write(Level);
        }
    }

    [Serializable]
    public class CSystemTeamName
    {
        public ObjectId _id;
        public string TeamName;
    }

    [Serializable]
    public class CRankRewardData : INetSerialize
    {
        public int Type;
        public int ID;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref Type);
            Reader.Read(ref ID);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(Type);
            Writer.Write(ID);
        }
    }

    [Serializable]
    public class CGiftData
    {
        public ObjectId _id;
        public string GiftAssetID;
        public DateTime Date = DateTime.UtcNow;
    }

    /// <summary>
    /// Whether the reward for one rank type has been granted, sent as an int and a bool.
    /// </summary>
    public class CGameRankRewardData : INetSerialize
    {
        public int RankType;
        public bool RewardFlag;

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref RankType);
            Reader.Read(ref RewardFlag);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(RankType);
            Writer.Write(RewardFlag);
        }
    }

    [Serializable]
    public class CChallengeQuestData : INetSerialize
    {
        public int TypeID;
        public int QuestID;
        public int Value;
        public bool Complete;
        public DateTime Date = DateTime.UtcNow;

        /// <summary>
        /// TypeID, QuestID, Value and Complete are read in the same order Write sends them.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref TypeID);
            Reader.Read(ref QuestID);
            Reader.Read(ref Value);
            Reader.Read(ref Complete);
        }
        public void Write(SNetWriter Writer)
        {
            Writer.Write(TypeID);
            Writer.Write(QuestID);
            Writer.Write(Value);
            Writer.Write(Complete);
        }
    }
}
