/*
 * Loads database and Redis connection settings from XML files and carries them between processes
 * as SNetwork messages. Each LoadDB opens its file with external resolution disabled, collects
 * elements by tag name anywhere in the document, and appends one info object per element. The
 * serializable groups send each list as a count followed by its elements, and Read consumes them
 * in the same order. ToString builds a CRLF-separated listing with one indented line per entry.
 */
using SNetwork;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Shared
{
    /// <summary>
    /// Holds one system database and two database lists, filled from SystemDB, DB and SubDB
    /// elements; CReadDBServerGroup reads the ReadDB and ReadSubDB elements instead.
    /// </summary>
    [Serializable]
    public class CDBServerGroup : INetSerialize
    {
        public CDBServerInfo m_SystemDB = new CDBServerInfo();
        public List<CDBServerInfo> m_DBList = new List<CDBServerInfo>();
        public List<CDBServerInfo> m_SubDBList = new List<CDBServerInfo>();
        
        public CDBServerGroup() { }

        /// <summary>
        /// Lists are appended to, so calling LoadDB twice on one instance repeats entries.
        /// GetElementsByTagName matches at any depth below the root, not only direct children. A
        /// missing db_host or db_name attribute yields an empty string.
        /// </summary>
        public void LoadDB(string FilePath)
        {
            XmlDocument doc = new XmlDocument();
            // With a null resolver, the loader does not fetch any external DTD or entity that the
            // file references.
            doc.XmlResolver = null;
            doc.Load(FilePath);

            XmlElement root = doc.DocumentElement;
                   
            // Only the first SystemDB element is used. If the file has none, the indexer returns
            // null and the GetAttribute call throws a NullReferenceException.
            XmlElement node = (XmlElement)root.GetElementsByTagName("SystemDB")[0];
            m_SystemDB.m_Host = node.GetAttribute("db_host");
            m_SystemDB.m_Name = node.GetAttribute("db_name");

            XmlNodeList list = root.GetElementsByTagName("DB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CDBServerInfo info = new CDBServerInfo();
                info.m_Host = e.GetAttribute("db_host");
                info.m_Name = e.GetAttribute("db_name");
                m_DBList.Add(info);
            }

            list = root.GetElementsByTagName("SubDB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CDBServerInfo info = new CDBServerInfo();
                info.m_Host = e.GetAttribute("db_host");
                info.m_Name = e.GetAttribute("db_name");
                m_SubDBList.Add(info);
            }
        }

        #region INetSerialize 멤버

        public void Read(SNetReader Reader)
        {
            // m_SystemDB is filled in place, reusing the instance created by the field
            // initializer.
            Reader.Read(m_SystemDB);

            // One count variable serves both lists; entries are appended after anything already
            // present, so Read expects a fresh instance.
            int count = 0;
            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CDBServerInfo info = new CDBServerInfo();
                Reader.Read(info);
                m_DBList.Add(info);
            }

            Reader.Read(ref count);
            for (int nLoop = 0; nLoop < count; nLoop++)
            {
                CDBServerInfo info = new CDBServerInfo();
                Reader.Read(info);
                m_SubDBList.Add(info);
            }  
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_SystemDB);

            Writer.Write(m_DBList.Count);
            foreach (CDBServerInfo info in m_DBList)
            {
                Writer.Write(info);
            }

            Writer.Write(m_SubDBList.Count);
            foreach (CDBServerInfo info in m_SubDBList)
            {
                Writer.Write(info);
            } 
        }

        #endregion

        /// <summary>
        /// Writes three headed sections, with each entry on its own line indented by two spaces and
        /// its text taken from CDBServerInfo.ToString. An empty list leaves only its header.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();           

            str.Append("SystemDB\r\n");
            str.AppendFormat("  {0}\r\n", m_SystemDB.ToString());     

            str.Append("\r\nDBList\r\n");
            foreach (CDBServerInfo info in m_DBList)
            {
                str.AppendFormat("  {0}\r\n", info.ToString());
            }

            str.Append("\r\nSubDBList\r\n");
            foreach (CDBServerInfo info in m_SubDBList)
            {
                str.AppendFormat("  {0}\r\n", info.ToString());
            } 

            return str.ToString();
        }
    }

    /// <summary>
    /// Has no Read or Write, so it is populated only from XML and is not sent over SNetwork.
    /// </summary>
    [Serializable]
    public class CReadDBServerGroup
    {
        public List<CDBServerInfo> m_DBList = new List<CDBServerInfo>();
        public List<CDBServerInfo> m_SubDBList = new List<CDBServerInfo>();
                
        public CReadDBServerGroup() { }

        public void LoadDB(string FilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FilePath);

            XmlElement root = doc.DocumentElement;

            XmlNodeList list = root.GetElementsByTagName("ReadDB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CDBServerInfo info = new CDBServerInfo();
                info.m_Host = e.GetAttribute("db_host");
                info.m_Name = e.GetAttribute("db_name");
                m_DBList.Add(info);
            }

            list = root.GetElementsByTagName("ReadSubDB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CDBServerInfo info = new CDBServerInfo();
                info.m_Host = e.GetAttribute("db_host");
                info.m_Name = e.GetAttribute("db_name");
                m_SubDBList.Add(info);
            }
        }
    }

    /// <summary>
    /// One Redis endpoint. The port is kept as the attribute text, and m_Auth stays null when the
    /// element has no auth attribute.
    /// </summary>
    [Serializable]
    public class CRedisDBInfo : INetSerialize
    {
        public string m_IP;
        public string m_Port;
        public string m_Auth;

        public CRedisDBInfo() { }

        #region INetSerialize 메서드

        public void Read(SNetReader Reader)
        {
            Reader.Read(ref m_IP);
            Reader.Read(ref m_Port);
            Reader.Read(ref m_Auth);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_IP);
            Writer.Write(m_Port);
            Writer.Write(m_Auth);
        }

        #endregion

        public override string ToString()
        {
            // Null fields format as empty text here.
            return string.Format("IP : {0}, Port : {1}, Auth : {2}", m_IP, m_Port, m_Auth);
        } 
    }

    /// <summary>
    /// Read and write endpoint lists plus two group-wide settings. Read and Write send the lists
    /// first and then m_SeasonCount and m_ThreadCount.
    /// </summary>
    [Serializable]
    public class CRedisDBGroup : INetSerialize
    {
        public List<CRedisDBInfo> m_ReadList = new List<CRedisDBInfo>();
        public List<CRedisDBInfo> m_WriteList = new List<CRedisDBInfo>();

        /// <summary>
        /// Taken from a WriteDB element's season_count attribute; stays 0 when no WriteDB element
        /// carries one.
        /// </summary>
        public int m_SeasonCount = 0;

        /// <summary>
        /// Replaced by an Option element's threadcount attribute; stays 1 when the file has no
        /// Option element.
        /// </summary>
        public int m_ThreadCount = 1;

        public CRedisDBGroup() { }

        public void LoadDB(string FilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(FilePath);

            XmlElement root = doc.DocumentElement;

            // Each Option element overwrites m_ThreadCount, so the last one wins. An Option
            // without threadcount gives an empty string, and Convert.ToInt32 throws a
            // FormatException on it.
            XmlNodeList list = root.GetElementsByTagName("Option");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;
                m_ThreadCount = Convert.ToInt32(e.GetAttribute("threadcount"));
            }

            list = root.GetElementsByTagName("ReadDB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CRedisDBInfo info = new CRedisDBInfo();
                info.m_IP = e.GetAttribute("ip");
                info.m_Port = e.GetAttribute("port");
                if (e.HasAttribute("auth"))
                {
                    info.m_Auth = e.GetAttribute("auth");
                }
                m_ReadList.Add(info);
            }

            list = root.GetElementsByTagName("WriteDB");
            foreach (XmlNode db in list)
            {
                XmlElement e = (XmlElement)db;

                CRedisDBInfo info = new CRedisDBInfo();
                info.m_IP = e.GetAttribute("ip");
                info.m_Port = e.GetAttribute("port");
                // season_count is stored on the group, not on the endpoint, so when several
                // WriteDB elements carry it, the last one in document order wins.
                if (e.HasAttribute("season_count"))
                {
                    m_SeasonCount = Convert.ToInt32(e.GetAttribute("season_count"));   
                }
                if (e.HasAttribute("auth"))
                {
                    info.m_Auth = e.GetAttribute("auth");
                }
                m_WriteList.Add(info);
            }
        }

        #region INetSerialize 메서드

        /// <summary>
        /// Consumes the read list, the write list, then the season and thread counts, matching
        /// Write. Lists are appended to, so Read expects a fresh instance.
        /// </summary>
        public void Read(SNetReader Reader)
        {
            int nCount = 0;
            Reader.Read(ref nCount);

            for (int nLoop = 0; nLoop < nCount; nLoop++)
            {
                CRedisDBInfo info = new CRedisDBInfo();
                Reader.Read(info);
                m_ReadList.Add(info);
            }

            Reader.Read(ref nCount);
            for (int nLoop = 0; nLoop < nCount; nLoop++)
            {
                CRedisDBInfo info = new CRedisDBInfo();
                Reader.Read(info);
                m_WriteList.Add(info);
            }

            Reader.Read(ref m_SeasonCount);
            Reader.Read(ref m_ThreadCount);
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_ReadList.Count);
            foreach (CRedisDBInfo info in m_ReadList)
            {
                Writer.Write(info);
            }

            Writer.Write(m_WriteList.Count);
            foreach (CRedisDBInfo info in m_WriteList)
            {
                Writer.Write(info);
            }

            Writer.Write(m_SeasonCount);
            Writer.Write(m_ThreadCount);
        }

        #endregion

        /// <summary>
        /// Lists only the endpoints; m_SeasonCount and m_ThreadCount are not included in the text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder();

            str.Append("\r\nRedisDB_ReadList\r\n");
            foreach (CRedisDBInfo info in m_ReadList)
            {
                str.AppendFormat("  {0}\r\n", info.ToString());
            }

            str.Append("\r\nRedisDB_WriteList\r\n");
            foreach (CRedisDBInfo info in m_WriteList)
            {
                str.AppendFormat("  {0}\r\n", info.ToString());
            }

            return str.ToString();
        }
    }
}
