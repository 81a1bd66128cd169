/*
 * Defines the two packets of a request/reply exchange on protocol IDs 3000 and 3001. The client
 * sends its user ID using AES, and the XOR reply carries a result code, an IP string and a port.
 * Each class reads its fields in the same order it writes them, and Read stops at the first failed
 * field, which leaves every later field at its initial value.
 */
using SNetwork;
using ServerCommon;
using Shared;

namespace Packet_C2G
{
    // C2G_요청_서버
    public class C2G_RequestServer : INetSerialize
    {
        public string m_UserID;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 3000;
        }

        public void Read(SNetReader Reader)
        {
            if (Reader.Read(out m_UserID) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_UserID);
        }

        #endregion
    }

    // G2C_결과_서버
    public class G2C_ResultServer : INetSerialize
    {
        public ushort m_Result;
        public string m_IP;
        public ushort m_Port;

        #region INetPacket 멤버

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 3001;
        }

        public void Read(SNetReader Reader)
        {
            // The read order must stay result, IP, port, the same as Write; if it drifts, every
            // later field is decoded from the wrong position.
            if (Reader.Read(out m_Result) == false) return;
            if (Reader.Read(out m_IP) == false) return;
            if (Reader.Read(out m_Port) == false) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_IP);
            Writer.Write(m_Port);
        }

        #endregion
    }
}
