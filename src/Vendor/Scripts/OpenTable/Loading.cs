/*
 * Loads LoadingTable into loading-screen tip settings: one entry per story stage, plus a single
 * world-challenge entry. Each entry holds a common ratio and a list of tip ids with ratios, kept
 * separately for GotoGame and GotoLobby. Story stages go into m_stageDic keyed by their stage
 * number. WorldChallenge data fills the object that InitField creates before parsing. Comment
 * nodes are skipped, and element names are matched ignoring case.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]
public class TipData 
{
	public int 		m_tipTid;
	/// <summary>
	/// Parsed from the matching tipRatioN attribute.
	/// </summary>
	public float	m_ratio;
}

[System.Serializable]
public class Asset_LoadingData 
{
	public float 		m_commonGameRatio;
	public float 		m_commonLobbyRatio;
	public List<TipData>	m_listGotoGame = new List<TipData>();
	public List<TipData>	m_listGotoLobby = new List<TipData>();
}

[System.Serializable]
public class AssetTable_Loading
{
	[System.NonSerialized]
	public Dictionary<short, Asset_LoadingData>	m_stageDic;
	[System.NonSerialized]
	public Asset_LoadingData 					m_worldChallengeData; 

	public void InitField() 
	{
		m_stageDic = new Dictionary<short, Asset_LoadingData>();
		m_worldChallengeData = new Asset_LoadingData();
		LoadXMLTable ();
	}
	
	private void LoadXMLTable()
	{
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "LoadingTable" );
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if ( doc != null ) {
				GetElements( doc, "LoadingList" );
			}
		}
		else {
			DebugLog.GetInstance ().Write ( DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/LoadingTable" );
		}
	}
	private void GetElements( XmlDocument doc, string tagName ) 
	{
		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		// Nothing is read unless exactly one LoadingList element exists.
		if ( nl_mainTag != null && nl_mainTag.Count == 1 ) {
			XmlNodeList nl = nl_mainTag[0].ChildNodes;
			if ( nl != null ) {
				for ( int i = nl.Count, j = 0; j < i; j++ ) {
					if ( null == nl[j] || nl[j].NodeType == XmlNodeType.Comment )
						continue;
					
					if ( 0 == string.Compare( nl[j].Name, "Story", true ) ) {
						GetElementsStory( nl[j].ChildNodes );
					}
					else if ( 0 == string.Compare( nl[j].Name, "WorldChallenge", true ) ) {
						GetElementsWorldChallenge( nl[j] );
					}
				}
			}
		}
	}
	private void GetElementsStory( XmlNodeList nodeList ) 
	{

		if ( null == nodeList )
			return;
		
		Asset_LoadingData 	data = null;
		XmlAttribute		attribute = null;
		for ( int i = nodeList.Count, j = 0; j < i; j++ ) {
			XmlNode childNode = nodeList[j]; 
			if ( null == childNode || childNode.NodeType == XmlNodeType.Comment )
				continue;
			
			data = new Asset_LoadingData( );
			if ( null == data )
				continue;
			
			attribute = childNode.Attributes[ "stage" ];
			// A stage node without a stage attribute ends the whole Story pass, so no later stage
			// is read.
			if ( null == attribute )
				return;

			short tid = short.Parse( attribute.Value );

			if ( null != nodeList[j].ChildNodes ) {
				for ( int k = nodeList[j].ChildNodes.Count, l = 0; l < k; l++ ) {
					if ( null == nodeList[j].ChildNodes[l] || nodeList[j].ChildNodes[l].NodeType == XmlNodeType.Comment )
						continue;
					
					if ( 0 == string.Compare( nodeList[j].ChildNodes[l].Name, "GotoGame", true ) ) {
						// The fields are passed by ref so the helper writes straight into this
						// stage's data object.
						GetElementsTipData( nodeList[j].ChildNodes[l], ref data.m_commonGameRatio, ref data.m_listGotoGame );
					}
					else if ( 0 == string.Compare( nodeList[j].ChildNodes[l].Name, "GotoLobby", true ) ) {
						GetElementsTipData( nodeList[j].ChildNodes[l], ref data.m_commonLobbyRatio, ref data.m_listGotoLobby );
					}
				}
			}
			
			// A repeated stage number makes Add throw.
			m_stageDic.Add( tid, data );
		}
	}
	private void GetElementsTipData( XmlNode node, ref float ratio, ref List<TipData> list ) {
		
		XmlAttribute attribute = null;
		attribute = node.Attributes["commonRatio"];
		if ( null != attribute ) {
			// commonRatio is optional; when it is absent, the ratio keeps its earlier value (0 by
			// default).
			ratio = float.Parse( attribute.Value, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		XmlAttribute tipTid = null;
		XmlAttribute tipRatio = null;
		TipData data = null;
		// Reads tipTidN/tipRatioN pairs from N=1 until either attribute of a pair is missing. A
		// pair with an empty value is skipped without stopping, so pairs 1 and 3 are kept when
		// pair 2 is empty.
		for ( int i = 1; ; ++i ) {
			tipTid = node.Attributes[ string.Format( "tipTid{0}", i ) ];
			tipRatio = node.Attributes[ string.Format( "tipRatio{0}", i ) ];
			if ( null == tipTid || null == tipRatio  )
				break;
			
			if ( !string.IsNullOrEmpty( tipTid.Value ) && !string.IsNullOrEmpty( tipRatio.Value ) ) {
				data = new TipData();
				if ( null == data )
					continue;

				data.m_tipTid = int.Parse( tipTid.Value );
				data.m_ratio = float.Parse( tipRatio.Value, System.Globalization.CultureInfo.InvariantCulture );
				list.Add( data );
			}
		}
	}
	private void GetElementsWorldChallenge( XmlNode node ) {
		if ( null == node )
			return;
		
		if ( null != node.ChildNodes ) {
			for ( int i = node.ChildNodes.Count, j = 0; j < i; j++ ) {
				if ( null == node.ChildNodes[j] || node.ChildNodes[j].NodeType == XmlNodeType.Comment )
					continue;
				
				if ( 0 == string.Compare( node.ChildNodes[j].Name, "GotoGame", true ) ) {
					GetElementsTipData( node.ChildNodes[j], ref m_worldChallengeData.m_commonGameRatio, ref m_worldChallengeData.m_listGotoGame );
				}
				else if ( 0 == string.Compare( node.ChildNodes[j].Name, "GotoLobby", true ) ) {
					GetElementsTipData( node.ChildNodes[j], ref m_worldChallengeData.m_commonLobbyRatio, ref m_worldChallengeData.m_listGotoLobby );
				}
			}
		}
	}

	public Asset_LoadingData GetStoryLoadingData( short stage ) {
		Asset_LoadingData asset;
		// Returns null for a stage with no Story entry.
		if ( false == m_stageDic.TryGetValue( stage, out asset ) )
			return null;

		return asset;
	}
}
