/*
 * Loads daily event rows (days, cash, gold, heart) from the patched "DailyEventTable" XML asset
 * into a dictionary keyed by id. InitField must run first, because it creates the dictionary that
 * GetData reads and then fills it. A missing asset only logs an error and leaves the dictionary
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

[System.Serializable]
public class Asset_DailyEventData
{
	public int	m_tId;
	public int	m_days;

	public int	m_cash;
	public int	m_gold;
	public int	m_heart;
}

[System.Serializable]
public class AssetTable_DailyEvent
{
	/// <summary>
	/// Not serialized; InitField is the only place that builds it.
	/// </summary>
	[NonSerialized]
	public Dictionary<int, Asset_DailyEventData> m_dailyEventDic;


	public void InitField()
	{
		m_dailyEventDic = new Dictionary<int, Asset_DailyEventData>();
		LoadDailyEventXMLTable();
	}

	private void LoadDailyEventXMLTable()
	{		
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "DailyEventTable");
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if (doc != null) {
				GetElements( doc, "DailyEventList" );
			}
		}
		else {
			DebugLog.GetInstance ().Write ( DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/DailyEventTable" );
		}
	}
	/// <summary>
	/// Rows are read only when exactly one DailyEventList element exists; zero or several leave the
	/// table empty. Children named DailyEvent, matched case-insensitively, become rows, and
	/// comments and other elements are skipped.
	/// </summary>
	private void GetElements(XmlDocument doc, string tagName) {

		Asset_DailyEventData elementAsset = null;
		XmlNode childNode = null;
		XmlAttribute attr = null;

		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		if ( nl_mainTag != null && nl_mainTag.Count == 1 ) {

			XmlNodeList nl = nl_mainTag[0].ChildNodes;
			if ( nl != null ) {

				for ( int i = nl.Count, j = 0; j < i; j++ )
				{
					childNode = nl[j]; 
					if (childNode == null || childNode.NodeType==XmlNodeType.Comment)
						continue;
					
					if (string.Compare(childNode.Name, "DailyEvent", true) == 0) {
						
						
						elementAsset = new Asset_DailyEventData( );
						if ( elementAsset == null )
							continue;
						
						// An absent attribute keeps its field at 0, while a non-numeric value
						// makes int.Parse throw.
						attr = childNode.Attributes ["key"];
						if ( attr != null ) {
							elementAsset.m_tId = int.Parse( attr.Value );
						}
						attr = childNode.Attributes ["days"];
						if ( attr != null ) {
							elementAsset.m_days = int.Parse( attr.Value );
						}

						attr = childNode.Attributes ["cash"];
						if ( attr != null ) {
							elementAsset.m_cash = int.Parse( attr.Value );
						}

						attr = childNode.Attributes ["gold"];
						if ( attr != null ) {
							elementAsset.m_gold = int.Parse( attr.Value );
						}

						attr = childNode.Attributes ["heart"];
						if ( attr != null ) {
							elementAsset.m_heart = int.Parse( attr.Value );
						}						

						// A repeated key makes Add throw, which ends the load and keeps only the
						// rows added before it.
						m_dailyEventDic.Add( elementAsset.m_tId, elementAsset );
					}
				}	
			}		
		}
	}

	/// <summary>
	/// Returns null for an unknown id.
	/// </summary>
	public Asset_DailyEventData GetData( int _tId ) {

		Asset_DailyEventData ea = null;
		if ( m_dailyEventDic.TryGetValue( _tId, out ea ) )
			return ea;

		return null;
	}
	/// <summary>
	/// Returns 0 when InitField has not yet created the dictionary.
	/// </summary>
	public int GetCount() {
		if ( m_dailyEventDic == null )
			return 0;

		return m_dailyEventDic.Count;
	}
}
