/*
 * Reads the integer attribute addScoreRewardCoinInRankingMode from the root InGameData element of
 * the patched "InGameData" table into a single field.
 */
using UnityEngine;
using System.Xml;

[System.Serializable]
public class AssetTable_InGameData
{
	[System.NonSerialized]
	public int m_addScoreRewardCoinForRankingMode;

	public void InitField()
	{
		LoadTable();
	}
	
	private void LoadTable()
	{		
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "InGameData" );
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if (doc != null) {
				GetElements( doc, "InGameData" );
			}
		}
		else {
			DebugLog.GetInstance().Write ( DebugLog.Type.Error, "[Error] Load Error (InGameData)" );
		}
	}
	private void GetElements(XmlDocument doc, string tagName) {
		
		XmlAttribute attr = null;
		
		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		// The field stays 0 when there are zero or several InGameData elements or when the
		// attribute is absent.
		if ( nl_mainTag != null && nl_mainTag.Count == 1 ) {
			attr = nl_mainTag[0].Attributes[ "addScoreRewardCoinInRankingMode" ];
			if ( null != attr ) {
				m_addScoreRewardCoinForRankingMode = int.Parse( attr.Value );
			}
		}
	}
}
