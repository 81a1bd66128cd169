/*
 * Loads the MoneyTable XML from the patch bundle into m_goldDic, one Asset_GoldData per child of
 * the single MoneyList element, keyed by its tid. InitField must run before GetAssetData, which
 * otherwise hits a null dictionary. Unknown tids return null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

[Serializable]
public class Asset_GoldData
{	
	public string	m_tid;
	public string	m_name;
	public int		m_cashValue;
	public int		m_goldAmount;
	public int		m_addGiftPoint;
	public float	m_bonus;
}

[Serializable]
public class Asset_Gold
{
	[NonSerialized]
	public Dictionary<string, Asset_GoldData>	m_goldDic;





	/******************************************************************
	 * Model 
	 ******************************************************************/
	
	public void InitField()
	{
		m_goldDic = new Dictionary<string, Asset_GoldData>();
		LoadGoldXMLTable();
	}
	
	private void LoadGoldXMLTable()
	{	
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "MoneyTable");
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if (doc != null) {
				GetElements( doc, "MoneyList" );
			}
		}
		else {
			DebugLog.GetInstance().Write ( DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/MoneyTable" );
		}
	}
	private void GetElements(XmlDocument doc, string tagName) {
		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		// Entries are read only when exactly one MoneyList element exists; otherwise the table
		// stays empty with no log.
		if ( nl_mainTag != null && nl_mainTag.Count == 1 ) {
			
			XmlNodeList nl = nl_mainTag[0].ChildNodes;
			if ( nl != null ) {
				
				for ( int i = nl.Count, j = 0; j < i; j++ ) {

					// No node is filtered by name or type, so every child must carry tid and name
					// attributes, or the .Value access throws.
					XmlNode childNode = nl[j];
					
					Asset_GoldData elementAsset = new Asset_GoldData();
					
					elementAsset.m_tid = childNode.Attributes ["tid"].Value;
					elementAsset.m_name = childNode.Attributes ["name"].Value;
					
					XmlAttribute attr;
					attr = childNode.Attributes ["cash"];
					if ( attr != null )
						elementAsset.m_cashValue = int.Parse( attr.Value );
					
					attr = childNode.Attributes ["amount"];
					if ( attr != null )
						elementAsset.m_goldAmount = int.Parse( attr.Value );

					attr = childNode.Attributes ["giftpoint"];
					if ( attr != null )
						elementAsset.m_addGiftPoint = int.Parse( attr.Value );

					attr = childNode.Attributes ["bonus"];
					// Parsed with the invariant culture, so a bonus of "0.1" reads as 0.1 on any
					// locale.
					if ( attr != null )
						elementAsset.m_bonus = float.Parse( attr.Value, System.Globalization.CultureInfo.InvariantCulture );
					
					// A repeated tid makes Add throw and stops the parse partway through.
					m_goldDic.Add(elementAsset.m_tid, elementAsset);
				}
			}
		}
	}
	
	public Asset_GoldData GetAssetData(string tid)
	{
		return m_goldDic.ContainsKey(tid) ? m_goldDic[tid] : null;
	}
}
