/*
 * Two serializable records for exchanging server details. CServerInfo carries a server's type,
 * key, address, port, open flag, user count and three frame-rate counters, and CDBServerInfo
 * carries a database host and name. Each Read reads its fields in exactly the order its Write
 * writes them, so any added or reordered field must change both methods together.
 */
using System;
using SNetwork;

namespace Shared
{
	///////////////////////////////////////////////////////////////////////////////////
	// 서버 정보 클래스<br/>
	/// <summary>
	/// 서버간 통신을 위한 서버 정보를 가지고 있는 클래스
	/// </summary>
    [Serializable]
    public class CServerInfo : INetSerialize
	{
		public	String			m_Type;
        public  Int64           m_ServerKey     = 0;
		public	String			m_IP;
		/// <summary>
		/// Unsigned 16-bit, so port values range from 0 to 65535.
		/// </summary>
		public	UInt16			m_Port			= 0;
		public	Boolean			m_Open			= false;
		public	Int32			m_UserCount		= 0;
		public	Int32			m_MainFPS		= 0;
		public	Int32			m_DBFPS			= 0;
		public  Int32           m_WebFPS        = 0;

        public CServerInfo()
        {
        }

        /// <summary>
        /// Unlike the packet classes, every read is attempted in turn and no result is checked, so
        /// a failure part-way does not stop the later reads.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            Reader.Read(ref m_Type);
            Reader.Read(ref m_ServerKey);
            Reader.Read(ref m_IP);
            Reader.Read(ref m_Port);
            Reader.Read(ref m_Open);
            Reader.Read(ref m_UserCount);
            Reader.Read(ref m_MainFPS);
            Reader.Read(ref m_DBFPS);
            Reader.Read(ref m_WebFPS);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Type);
            Writer.Write(m_ServerKey);
            Writer.Write(m_IP);
            Writer.Write(m_Port);
            Writer.Write(m_Open);
            Writer.Write(m_UserCount);
            Writer.Write(m_MainFPS);
            Writer.Write(m_DBFPS);
            Writer.Write(m_WebFPS);
        }
	};


	///////////////////////////////////////////////////////////////////////////////////
	// DB 서버 정보 클래스
	//
    [Serializable]
	public class CDBServerInfo : INetSerialize
	{
		public String			m_Host;
		public String			m_Name;

        public CDBServerInfo()
        {
        }

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref m_Host);
            Reader.Read(ref m_Name);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Host);
            Writer.Write(m_Name);
        }

        public override string ToString()
		{
			// With host "db1" and name "game", for example, this yields "Host : db1, Name : game".
			return string.Format("Host : {0}, Name : {1}", m_Host, m_Name);
		}
	};
}
