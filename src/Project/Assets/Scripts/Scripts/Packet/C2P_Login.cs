/*
 * Declares the message types passed between client and server, each implementing INetSerialize
 * with a fixed protocol ID, a cipher choice and a paired Read and Write. In every class shown, C2P
 * types pick AES and P2C types pick XOR. Write emits fields in a fixed order and Read consumes
 * them in that same order, so the two must always change together. Lists travel as an int count
 * followed by that many items, and ObjectIds travel as the byte arrays from ToByteArray. Read
 * returns at the first failed field without signalling the caller, so the fields after it keep
 * their initial values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SNetwork;
using ServerCommon;
using Shared;

namespace Packet_C2P
{
    // P2C_보고_서버_공지
    public class P2C_ReportServerNotice : INetSerialize
    {
        public string m_Notice;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4000;
        }

        public void Read(SNetReader Reader)
        {
            // The whole payload is this one string, and Read returns void, so a failed read is not
            // reported to the caller.
            if (Reader.Read(out m_Notice) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Notice);
        }

        #endregion
    }

    // C2P_요청_로그인
    public class C2P_RequestLogin : INetSerialize
    {
        public string m_UserID;
        public int m_ServerVersion;
        public string m_ClientIP;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4001;
        }

        public void Read(SNetReader Reader)
        {
            // The order is user ID, then the int version, then the client IP, the same as Write;
            // any change on one side alone shifts every following field.
            if (Reader.Read(out m_UserID) == false) return;
            if (Reader.Read(out m_ServerVersion) == false) return;
            if (Reader.Read(out m_ClientIP) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_UserID);
            Writer.Write(m_ServerVersion);
            Writer.Write(m_ClientIP);
        }

        #endregion
    }

    // C2P_요청_로그인_넷마블
    public class C2P_RequestLoginFenreto : INetSerialize
    {
        public string m_UserID;
        public int m_ServerVersion;
        public string m_CertToken;
        public string m_ClientIP;
        public string m_FaceBookID;
        public string m_FaceBookNick;
        public string m_FaceBookEMail;
        public string m_GooglePlusID;
        public string m_AppleGameCenterID;
        public string m_LocaleCode;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4002;
        }

        /// <summary>
        /// Ten fields are read in declaration order; a failure stops the method, so with a short
        /// payload the fields after that point, such as the last one m_LocaleCode, stay at their
        /// initial values.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_UserID) == false) return;
            if (Reader.Read(out m_ServerVersion) == false) return;
            if (Reader.Read(out m_CertToken) == false) return;
            if (Reader.Read(out m_ClientIP) == false) return;
            if (Reader.Read(out m_FaceBookID) == false) return;
            if (Reader.Read(out m_FaceBookNick) == false) return;
            if (Reader.Read(out m_FaceBookEMail) == false) return;
            if (Reader.Read(out m_GooglePlusID) == false) return;
            if (Reader.Read(out m_AppleGameCenterID) == false) return;
            if (Reader.Read(out m_LocaleCode) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            // m_CertToken goes third, between the version and the client IP, whereas in
            // C2P_RequestLogin the IP follows the version directly; the two layouts are not
            // interchangeable.
            Writer.Write(m_UserID);
            Writer.Write(m_ServerVersion);
            Writer.Write(m_CertToken);
            Writer.Write(m_ClientIP);
            Writer.Write(m_FaceBookID);
            Writer.Write(m_FaceBookNick);
            Writer.Write(m_FaceBookEMail);
            Writer.Write(m_GooglePlusID);
            Writer.Write(m_AppleGameCenterID);
            Writer.Write(m_LocaleCode);
        }

        #endregion
    }

    // P2C_결과_로그인
    public class P2C_ResultLogin : INetSerialize
    {
        public ushort m_Result;
        public string m_SecurityToken;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4003;
        }

        public void Read(SNetReader Reader)
        {
            // The ushort result precedes the token, so if the token read fails m_Result is still
            // set.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_SecurityToken) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_SecurityToken);
        }

        #endregion
    }

    // C2P_요청_로그인_검증
    public class C2P_RequestLoginVerify : INetSerialize
    {
        public string m_SecurityValue;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4004;
        }

        public void Read(SNetReader Reader)
        {
            // The payload is this single string.
            if (Reader.Read(out m_SecurityValue) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_SecurityValue);
        }

        #endregion
    }

    // P2C_결과_로그인_검증
    public class P2C_ResultLoginVerify : INetSerialize
    {
        public ushort m_Result;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4005;
        }

        public void Read(SNetReader Reader)
        {
            // The reply carries nothing but the ushort result code.
            if (Reader.Read(out m_Result) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
        }

        #endregion
    }

    // C2P_요청_회원탈퇴
    public class C2P_RequestWithdrawal : INetSerialize
    {
        /// <summary>
        /// It defaults to false, so a sender that never sets it transmits false.
        /// </summary>
        public bool IsSnsAccount = false;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4006;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out IsSnsAccount) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(IsSnsAccount);
        }

        #endregion
    }

    // P2C_결과_회원탈퇴
    public class P2C_ResultWithdrawal : INetSerialize
    {
        public ushort m_Result;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4007;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Result) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
        }

        #endregion
    }

    // C2P_요청_유저자료
    public class C2P_RequestUserData : INetSerialize
    {
        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4008;
        }

        /// <summary>
        /// Read and Write do nothing: the message has no payload, and protocol ID 4008 alone
        /// identifies the request.
        /// </summary>
        public void Read(SNetReader Reader)
        {
        }

        public void Write(SNetWriter Writer)
        {
        }

        #endregion
    }

    // P2C_결과_유저자료
    public class P2C_ResultUserData : INetSerialize
    {
        /// <summary>
        /// It is created up front because Read fills this object in place through
        /// Reader.Read(m_UserData) rather than through an out parameter, so it must not be null
        /// when Read runs.
        /// </summary>
        public CUserData m_UserData = new CUserData();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4009;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(m_UserData) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_UserData);
        }

        #endregion
    }

    // P2C_보고_값
    public class P2C_ReportValue : INetSerialize
    {
        public byte m_Type;
        public MongoDB.Bson.ObjectId m_ObjectID;
        public string m_ID;
        public string m_Value;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4010;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Type) == false) return;
            // The ObjectId travels as the byte array from ToByteArray and is rebuilt with the
            // ObjectId(byte[]) constructor, which expects that 12-byte form; if the array read
            // fails, m_ObjectID is never assigned and keeps its default.
            byte[] b = null;
            if (Reader.Read(out b) == false) return;
            m_ObjectID = new MongoDB.Bson.ObjectId(b);
            if (Reader.Read(out m_ID) == false) return;
            if (Reader.Read(out m_Value) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Type);
            Writer.Write(m_ObjectID.ToByteArray());
            Writer.Write(m_ID);
            Writer.Write(m_Value);
        }

        #endregion
    }

    // C2P_요청_구매
    public class C2P_RequestBuy : INetSerialize
    {
        public byte m_Type;
        public string m_ID;
        public byte m_ItemIndex;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4011;
        }

        public void Read(SNetReader Reader)
        {
            // m_Type and m_ItemIndex are single bytes on the wire, so they cover only 0 to 255,
            // while m_ID is a string between them.
            if (Reader.Read(out m_Type) == false) return;
            if (Reader.Read(out m_ID) == false) return;
            if (Reader.Read(out m_ItemIndex) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Type);
            Writer.Write(m_ID);
            Writer.Write(m_ItemIndex);
        }

        #endregion
    }

    // P2C_결과_구매
    public class P2C_ResultBuy : INetSerialize
    {
        public ushort m_Result;
        public byte m_Type;
        public string m_ID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4012;
        }

        public void Read(SNetReader Reader)
        {
            // After the result come a type and an ID with the same field types as the first two
            // fields of C2P_RequestBuy, but no item index.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_Type) == false) return;
            if (Reader.Read(out m_ID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_Type);
            Writer.Write(m_ID);
        }

        #endregion
    }

    // C2P_요청_선택
    public class C2P_RequestSelect : INetSerialize
    {
        public byte m_Type;
        public string m_ID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4013;
        }

        public void Read(SNetReader Reader)
        {
            // The type byte is read before the ID string, matching Write.
            if (Reader.Read(out m_Type) == false) return;
            if (Reader.Read(out m_ID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Type);
            Writer.Write(m_ID);
        }

        #endregion
    }

    // P2C_결과_선택
    public class P2C_ResultSelect : INetSerialize
    {
        public ushort m_Result;
        public byte m_Type;
        public string m_ID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4014;
        }

        public void Read(SNetReader Reader)
        {
            // This has the same result, type and ID layout as P2C_ResultBuy, but under protocol
            // 4014.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_Type) == false) return;
            if (Reader.Read(out m_ID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_Type);
            Writer.Write(m_ID);
        }

        #endregion
    }

    // C2P_요청_아이템 사용
    public class C2P_RequestUseItem : INetSerialize
    {
        public string m_ID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4015;
        }

        public void Read(SNetReader Reader)
        {
            // The payload is the single ID string.
            if (Reader.Read(out m_ID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_ID);
        }

        #endregion
    }

    // P2C_결과_아이템 사용
    public class P2C_ResultUseItem : INetSerialize
    {
        public ushort m_Result;
        public string m_ID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4016;
        }

        public void Read(SNetReader Reader)
        {
            // The result code comes first, then the ID.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_ID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_ID);
        }

        #endregion
    }

    // C2P_보고_씬
    public class C2P_ReportScene : INetSerialize
    {
        public string m_Scene;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4017;
        }

        public void Read(SNetReader Reader)
        {
            // The payload is the single scene string.
            if (Reader.Read(out m_Scene) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Scene);
        }

        #endregion
    }

    // C2P_요청_게임시작
    public class C2P_RequestStartGame : INetSerialize
    {
        public byte m_GameModeType;
        public int m_Stage;
        /// <summary>
        /// It is initialized so that Write can emit Count without a null check and Read can call
        /// Add directly.
        /// </summary>
        public List<string> m_UseItemList = new List<string>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4019;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_GameModeType) == false) return;
            if (Reader.Read(out m_Stage) == false) return;

            // An int count precedes the item IDs, and Read loops that many times, so a count of 0
            // or a negative count adds nothing. Example: Write with items "a" and "b" emits the
            // type, the stage, 2, "a", "b".
            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; i++)
            {
                string sTemp = String.Empty;
                if (Reader.Read(out sTemp) == false) return;
                // Items are appended to whatever the list already holds, so a fresh instance ends
                // up with exactly the items on the wire.
                m_UseItemList.Add(sTemp);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_GameModeType);
            Writer.Write(m_Stage);
            Writer.Write(m_UseItemList.Count);

            foreach (var item in m_UseItemList)
            {
                Writer.Write(item);
            }
        }

        #endregion
    }

    // P2C_결과_게임시작
    public class P2C_ResultStartGame : INetSerialize
    {
        public ushort m_Result;
        public int m_MyHeart;
        /// <summary>
        /// It is declared before the list but transmitted after it; see Read and Write.
        /// </summary>
        public int m_FailCount;
        public List<CRescueInfo> m_RescueList = new List<CRescueInfo>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4020;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_MyHeart) == false) return;

            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; i++)
            {
                var info = new CRescueInfo();
                // Each CRescueInfo is filled in place by the reader; if that fails, Read returns
                // before the half-read entry is added.
                if (Reader.Read(info) == false) return;

                m_RescueList.Add(info);
            }

            // m_FailCount is read after the rescue list, matching Write; a failure inside the loop
            // returns before this line, so m_FailCount stays 0.
            if (Reader.Read(out m_FailCount) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_MyHeart);
            Writer.Write(m_RescueList.Count);

            foreach (var item in m_RescueList)
            {
                Writer.Write(item);
            }

            Writer.Write(m_FailCount);
        }

        #endregion
    }

    // C2P_요청_게임종료
    public class C2P_RequestEndGame : INetSerialize
    {
        public byte m_GameModeType;
        public int m_Score;
        public int m_Distance;
        public int m_Money;
        public int m_PlayTime;
        public byte m_MissionState; // EMissionState
        public int m_Stage;
        public byte m_AchieveStar;
        public int m_Combo;
        public int m_LowParts;
        public int m_HighParts;
        public int m_BestParts;
        public int m_Delivery;
        public byte m_PassDeliveryCount;
        public byte m_TouchDown;
        public List<CRescueInfo> m_RescueList = new List<CRescueInfo>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4021;
        }

        public void Read(SNetReader Reader)
        {
            // Fifteen scalar fields precede the rescue list, and their widths must match Write
            // exactly: m_GameModeType, m_MissionState, m_AchieveStar, m_PassDeliveryCount and
            // m_TouchDown are bytes, and the rest are ints.
            if (Reader.Read(out m_GameModeType) == false) return;
            if (Reader.Read(out m_Score) == false) return;
            if (Reader.Read(out m_Distance) == false) return;
            if (Reader.Read(out m_Money) == false) return;
            if (Reader.Read(out m_PlayTime) == false) return;
            if (Reader.Read(out m_MissionState) == false) return;
            if (Reader.Read(out m_Stage) == false) return;
            if (Reader.Read(out m_AchieveStar) == false) return;
            if (Reader.Read(out m_Combo) == false) return;
            if (Reader.Read(out m_LowParts) == false) return;
            if (Reader.Read(out m_HighParts) == false) return;
            if (Reader.Read(out m_BestParts) == false) return;
            if (Reader.Read(out m_Delivery) == false) return;
            if (Reader.Read(out m_PassDeliveryCount) == false) return;
            if (Reader.Read(out m_TouchDown) == false) return;

            int nCount = 0;
            // The rescue list is the last thing in this message, so unlike P2C_ResultStartGame
            // nothing follows the loop.
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                var info = new CRescueInfo();
                if (Reader.Read(info) == false) return;

                m_RescueList.Add(info);
            }
        }

        public void Write(SNetWriter Writer)
        {
            // This mirrors Read one for one; adding a field to only one of the two shifts every
            // later value.
            Writer.Write(m_GameModeType);
            Writer.Write(m_Score);
            Writer.Write(m_Distance);
            Writer.Write(m_Money);
            Writer.Write(m_PlayTime);
            Writer.Write(m_MissionState);
            Writer.Write(m_Stage);
            Writer.Write(m_AchieveStar);
            Writer.Write(m_Combo);
            Writer.Write(m_LowParts);
            Writer.Write(m_HighParts);
            Writer.Write(m_BestParts);
            Writer.Write(m_Delivery);
            Writer.Write(m_PassDeliveryCount);
            Writer.Write(m_TouchDown);
            Writer.Write(m_RescueList.Count);

            foreach (var item in m_RescueList)
            {
                Writer.Write(item);
            }
        }

        #endregion
    }

    // P2C_결과_게임종료
    public class P2C_ResultEndGame : INetSerialize
    {
        public ushort m_Result;
        public int m_Exp;
        public int m_AddLevel;
        public int m_AddCash;
        public int m_AddHeart;
        public int m_AddMoney;
        public List<CItemData> m_GetItemList = new List<CItemData>();
        public List<CItemData> m_GetMailList = new List<CItemData>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4022;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_Exp) == false) return;
            if (Reader.Read(out m_AddLevel) == false) return;
            if (Reader.Read(out m_AddCash) == false) return;
            if (Reader.Read(out m_AddHeart) == false) return;
            if (Reader.Read(out m_AddMoney) == false) return;

            // Two count-prefixed lists of CItemData follow the six scalars: m_GetItemList first,
            // then m_GetMailList.
            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                var info = new CItemData();
                if (Reader.Read(info) == false) return;

                m_GetItemList.Add(info);
            }

            nCount = 0;
            // The second count is read independently of the first: counts 2 then 0 on the wire
            // give two entries in m_GetItemList and none in m_GetMailList.
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                var info = new CItemData();
                // Any failed item read returns at once, so a failure in the first loop also leaves
                // m_GetMailList empty.
                if (Reader.Read(info) == false) return;

                m_GetMailList.Add(info);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_Exp);
            Writer.Write(m_AddLevel);
            Writer.Write(m_AddCash);
            Writer.Write(m_AddHeart);
            Writer.Write(m_AddMoney);
            // Each list's count is written immediately before its items, matching the two separate
            // count reads in Read.
            Writer.Write(m_GetItemList.Count);

            foreach (var item in m_GetItemList)
            {
                Writer.Write(item);
            }

            Writer.Write(m_GetMailList.Count);

            foreach (var item in m_GetMailList)
            {
                Writer.Write(item);
            }
        }

        #endregion
    }

    // P2C_보고_메일추가
    public class P2C_ReportAddMail : INetSerialize
    {
        /// <summary>
        /// Like m_UserData in P2C_ResultUserData, it is filled in place by Read, so it must be
        /// non-null before Read runs.
        /// </summary>
        public CMailData m_MailData = new CMailData();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4023;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(m_MailData) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_MailData);
        }

        #endregion
    }

    // C2P_요청_메일 읽기
    public class C2P_RequestReadMail : INetSerialize
    {
        public MongoDB.Bson.ObjectId m_MailObjectID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4024;
        }

        public void Read(SNetReader Reader)
        {
            // Read takes the byte array written by ToByteArray and rebuilds the ID from it; if
            // that read fails, m_MailObjectID keeps its default.
            byte[] b = null;
            if (Reader.Read(out b) == false) return;
            m_MailObjectID = new MongoDB.Bson.ObjectId(b);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_MailObjectID.ToByteArray());
        }

        #endregion
    }

    // P2C_결과_메일 읽기
    public class P2C_ResultReadMail : INetSerialize
    {
        public ushort m_Result;
        public bool m_GetAllMail = false;
        public List<MongoDB.Bson.ObjectId> m_MailObjectIDList = new List<MongoDB.Bson.ObjectId>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4025;
        }

        public void Read(SNetReader Reader)
        {
            // The result and the m_GetAllMail flag come before the count-prefixed list of mail
            // IDs, and each ID is sent as its byte array.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_GetAllMail) == false) return;

            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                byte[] b = null;
                if (Reader.Read(out b) == false) return;
                m_MailObjectIDList.Add(new MongoDB.Bson.ObjectId(b));
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_GetAllMail);
            Writer.Write(m_MailObjectIDList.Count);

            foreach (var item in m_MailObjectIDList)
            {
                Writer.Write(item.ToByteArray());
            }
        }

        #endregion
    }

    /// <summary>
    /// Sends a count-prefixed list of mail ObjectIds, each as its ToByteArray bytes, under protocol
    /// 4056; P2C_ResultReadMailAll, on 4057, carries only a result code.
    /// </summary>
    public class C2P_RequestReadMailAll : INetSerialize
    {
        public List<MongoDB.Bson.ObjectId> m_MailList = new List<MongoDB.Bson.ObjectId>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4056;
        }

        public void Read(SNetReader Reader)
        {
            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                byte[] b = null;
                if (Reader.Read(out b) == false) return;
                m_MailList.Add(new MongoDB.Bson.ObjectId(b));
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_MailList.Count);

            foreach (var item in m_MailList)
            {
                Writer.Write(item.ToByteArray());
            }
        }

        #endregion
    }

    // P2C_결과_메일 읽기
    public class P2C_ResultReadMailAll : INetSerialize
    {
        public ushort m_Result;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4057;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Result) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
        }

        #endregion
    }

    // C2P_요청_친구리스트
    public class C2P_RequestFriendList : INetSerialize
    {
        public bool bEnd = true; // 이터레이션에 문제있어서 간단하게 처리
        public bool bStart = true; // 검색을 위해 추가
        public List<string> m_FriendIDList = new List<string>();
        /// <summary>
        /// It is static, so it belongs to the type rather than to any packet, and Read and Write
        /// never touch it.
        /// </summary>
        public static int MAX_FRIEND = 50;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4026;
        }

        public void Read(SNetReader Reader)
        {
            // Both flags go before the count and the ID list; because both default to true, a
            // sender that sets neither transmits true, true.
            if (Reader.Read(out bEnd) == false) return;
            if (Reader.Read(out bStart) == false) return;

            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; i++)
            {
                string sValue = String.Empty;
                if (Reader.Read(out sValue) == false) return;
                m_FriendIDList.Add(sValue);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(bEnd);
            Writer.Write(bStart);
            Writer.Write(m_FriendIDList.Count);

            foreach (var item in m_FriendIDList)
            {
                Writer.Write(item);
            }
        }

        #endregion
    }

    // P2C_결과_친구리스트
    public class P2C_ResultFriendList : INetSerialize
    {
        public ushort m_Result;
        /// <summary>
        /// It is declared before the friend list but sent after it.
        /// </summary>
        public bool m_RefreshFlag;

        public List<CFriendData> m_FriendList = new List<CFriendData>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4027;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_Result) == false) return;

            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                var info = new CFriendData();
                // Each CFriendData is filled in place; a failed entry ends Read before
                // m_RefreshFlag, which then stays false.
                if (Reader.Read(info) == false) return;

                m_FriendList.Add(info);
            }

            if (Reader.Read(out m_RefreshFlag) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_FriendList.Count);

            foreach (var item in m_FriendList)
            {
                Writer.Write(item);
            }

            Writer.Write(m_RefreshFlag);
        }

        #endregion
    }

    // C2P_요청_초대
    public class C2P_RequestInvite : INetSerialize
    {
        public List<string> m_FriendIDList = new List<string>();

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4028;
        }

        public void Read(SNetReader Reader)
        {
            // The payload is only a count-prefixed list of ID strings, so an empty list sends just
            // the count 0.
            int nCount = 0;
            if (Reader.Read(out nCount) == false) return;

            for (int i = 0; i < nCount; ++i)
            {
                string sValue = String.Empty;
                if (Reader.Read(out sValue) == false) return;

                m_FriendIDList.Add(sValue);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_FriendIDList.Count);

            foreach (var item in m_FriendIDList)
            {
                Writer.Write(item);
            }
        }

        #endregion
    }
}
