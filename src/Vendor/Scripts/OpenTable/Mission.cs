/*
 * Builds a dictionary of Mission records keyed by tid from the patched "MissionTable" XML. Each
 * Mission keeps its count behind a handle from CNmssSvWrapper instead of a plain field. The handle
 * must be created with AssignSecureValue before m_count is used and released afterwards. Loading
 * assigns a handle for each stored mission, and ReleaseField releases them all before dropping the
 * dictionary.
 */
using UnityEngine;
using NMSSSV;
using System;
using System.Xml;
using System.Collections.Generic;

public struct Mission
{
	public int					m_tid;
	public Asset_Common.MissionType		m_type;
	public string 				m_markName;
	/// <summary>
	/// Handle returned by CNmssSvWrapper.ctsvar; every read and write of m_count goes through it.
	/// </summary>
	long 						hCount;
	public int					m_count {
		get { return (int)CNmssSvWrapper.getnvl( hCount ); }
		set { CNmssSvWrapper.setnvl( hCount, value ); }
	}
	public int 					m_textTID;
	public int					m_itemPID;
	public List<int>			m_associationItemPIDs;


	/// <summary>
	/// _Awake and _Destroy pair the handle's creation and release; _Start does nothing.
	/// </summary>
	public void 	_Awake () {
		AssignSecureValue();
	}
	public void 	_Start () {
	}
	public void 	_Destroy () {
		ReleaseSecureValue();
	}

	public void AssignSecureValue() {
		
		hCount 		= CNmssSvWrapper.ctsvar( 3 );
	}
	
	
	public void ReleaseSecureValue() {
		
		CNmssSvWrapper.rlsvar( hCount );
	}

}




[Serializable]
public class Asset_Mission
{
	public Dictionary<int, Mission> m_missionDic = new Dictionary<int, Mission>();


	/******************************************************************
	 * Model 
	 ******************************************************************/

	public void InitField()
	{

		LoadMissionTable();
	}

	/// <summary>
	/// Mission is a struct, so Current.Value is a copy, but it carries the same handle value, so
	/// the release reaches the stored handle.
	/// </summary>
	public void ReleaseField()
	{
		var enumerator = m_missionDic.GetEnumerator(); while ( enumerator.MoveNext() ) {
			enumerator.Current.Value.ReleaseSecureValue();
		}

		m_missionDic.Clear();
		m_missionDic = null;
	}

	private void LoadMissionTable()
	{	
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "MissionTable");
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if (doc != null) {
				GetElements( doc, "MissionList" );
			}
		}
		else {
			DebugLog.GetInstance().Write ( DebugLog.Type.Error, "[Error] Load Error (MissionTable)" );
		}
	}
		
	private void GetElements(XmlDocument doc, string tagName) {
		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		if ( nl_mainTag != null ) {
			// Every MissionList element is read, and every child node of each one is treated as a
			// mission.
			for( int k = 0 ; k < nl_mainTag.Count ; k++ ) {
				XmlNodeList nl = nl_mainTag[k].ChildNodes;
				if ( nl != null ) {
					for ( int i = 0, j = nl.Count; i < j; i++ ) {
						XmlNode childNode = nl[i];

						// tid is required, because its attribute is read without a null check and
						// then parsed.
						int tid = int.Parse( childNode.Attributes [ "tid" ].Value );
						// On a repeated tid the first mission is kept and the later one is only
						// logged.
						if ( m_missionDic.ContainsKey( tid ) ) {
							DebugLog.GetInstance().Write ( DebugLog.Type.Error, "[Error] 동일한 tid를 가진 Mission이 존재함 : " + tid );
							continue;
						}

						Mission asset;
						asset = new Mission();
						asset.AssignSecureValue();

						asset.m_tid = tid;
						
						XmlAttribute attr; 
						attr = childNode.Attributes [ "type" ];
						if ( null != attr ) {
							asset.m_type = Asset_Common.GetMissionType( attr.Value );
						}
						attr = childNode.Attributes [ "markName" ];
						if ( null != attr ) {
							asset.m_markName = attr.Value;
						}
						attr = childNode.Attributes [ "count" ];
						if ( null != attr ) {
							asset.m_count = int.Parse( attr.Value );
						}
						attr = childNode.Attributes [ "itemPID" ];
						if ( null != attr ) {
							asset.m_itemPID = int.Parse( attr.Value );
						}
						attr = childNode.Attributes [ "associationItemPIDs" ];
						if ( null != attr ) {
							string valueList = attr.Value;
							if ( false == string.IsNullOrEmpty( valueList ) ) {
								asset.m_associationItemPIDs = new List<int>();

								
								// Splits a comma-separated list such as "101, 102", then trims and
								// parses each part to give [101, 102]. An empty attribute leaves
								// the list null.
								string[] array = System.Text.RegularExpressions.Regex.Split( valueList, "," );
								for ( int a = 0, b = array.Length; a < b; a++ ) {
									array[a] = array[a].Trim();
									asset.m_associationItemPIDs.Add( int.Parse( array[a] ) );
								}	
							}

						}
						attr = childNode.Attributes [ "textTID" ];
						if ( null != attr ) {
							asset.m_textTID = int.Parse( attr.Value );
						}
						
						m_missionDic.Add( asset.m_tid, asset );
					}
				}
			}			
		}
	}
	
	/// <summary>
	/// Copies the stored struct into mission and returns true, or returns false and leaves mission
	/// unchanged for an unknown tid.
	/// </summary>
	public bool GetMission( int tid, ref Mission mission ) {
		if ( false == m_missionDic.ContainsKey ( tid ) )
			return false;
		
		mission = m_missionDic[ tid ];
		return true;
	}
}
