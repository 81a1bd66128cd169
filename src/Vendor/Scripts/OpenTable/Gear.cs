/*
 * Loads the equipment table XML from the patch bundle into lookup tables for gear items and for
 * per-level upgrade costs. InitField must run first: it creates the tid-keyed gear dictionary and
 * the level dictionary, then parses the single EquipList element. Each child becomes either an
 * Asset_GearData, which is also indexed by its slot in m_IndexDic, or an Asset_GearLevelData keyed
 * by its level. The getters return null for unknown keys instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Shared;
using System.Xml;

[Serializable]
public class Asset_GearData
{	
	public string			m_tid;
	public int				m_nameTid;
	public int				m_levelLock;
	public int 				m_money;
	public int 				m_cash;	
	public string			m_prefabName;
	public Asset_Common.GearType	m_gearType;
	public float 			m_gearTime;				// use sec
	public bool 			m_canDiveFalling; 
	public short 			m_chargePackCapacity;
	public Asset_Common.EnergyType m_energyType;
	public string 			m_buffTID;
	public int 				m_teamSkillTID;
	public string			m_iconName;
	public int				m_textTID;
	public int				m_textLoadingTID;
	public byte 			m_slot;
	public int		 		m_difficultCount;
	public int 				m_grade;
	public string			m_movieName;

	/// <summary>
	/// Lock type to required value, filled from the locktype_N / lockvalue_N attribute pairs in
	/// GetElementGear.
	/// </summary>
	public Dictionary< CGameDefine.LockType, int > m_unlockDic = new Dictionary< CGameDefine.LockType, int >();

	// Util
	public string GetGearFunctionText()
	{		
		// The text is expected to hold a "[sec]" placeholder; gear_time 3.5 turns "lasts [sec]s"
		// into "lasts 3.5s", with the number written in the current culture's format.
		string text = LocalizeManager.Instance.GetText( m_textTID, true );		
		return text.Replace( "[sec]", m_gearTime.ToString() );
	}
}


[Serializable]
public class Asset_GearLevelData
{
	public int 				m_tid;
	public List<int> 		m_listCost = new List<int>();
}



[Serializable]
public class Asset_Gear
{
	// Table data
	[NonSerialized]
	public Dictionary<string, Asset_GearData>	m_gearDic;
	public Dictionary<int, Asset_GearLevelData> m_levelDic;

	// Runtime data
	[NonSerialized]
	public Dictionary<byte, string> 			m_IndexDic = new Dictionary< byte, string >( );


	/******************************************************************
	 * Model 
	 ******************************************************************/
	
	public void InitField()
	{
		m_gearDic = new Dictionary<string, Asset_GearData>();
		m_levelDic = new Dictionary<int, Asset_GearLevelData>();
		LoadGearXMLTable();
	}

	private void LoadGearXMLTable()
	{
		PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17024, false), 0f);

		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "EquipTable");
		if ( ta ) {
			XmlDocument doc = RyXmlTools.loadXml( ta );
			if (doc != null) {
				GetElements( doc, "EquipList" );
			}
		}
		else {
			DebugLog.GetInstance().Write ( DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/EquipTable" );
		}
	}
	private void GetElements(XmlDocument doc, string tagName) {

		XmlNodeList nl_mainTag = doc.GetElementsByTagName( tagName );
		// Parsing only happens when exactly one EquipList element exists; zero or several leave
		// both tables empty and log nothing.
		if ( nl_mainTag != null && nl_mainTag.Count == 1 ) {

			XmlNodeList nl = nl_mainTag[0].ChildNodes;
			if ( nl != null ) {

				for ( int i = nl.Count, j = 0; j < i; j++ ) {

					XmlNode childNode = nl[j];
					// Contains is a substring test and "Equip" is checked first, so a node named
					// "EquipLevel" is parsed as gear, not as a level row.
					if( childNode.Name.Contains( "Equip" ) )
						GetElementGear( childNode );
					else if( childNode.Name.Contains( "Level" ) )
						GetElementLevel( childNode );
				}
			}
		}
	}

	public void GetElementGear( XmlNode childNode )
	{
		Asset_GearData elementAsset = new Asset_GearData();

		// tid and name are required; if either is missing the indexer returns null and .Value
		// throws. All later attributes are optional and keep their zero or null defaults.
		elementAsset.m_tid = childNode.Attributes ["tid"].Value;
		elementAsset.m_nameTid = int.Parse( childNode.Attributes ["name"].Value);
		XmlAttribute attr;
		attr = childNode.Attributes ["levellock"];
		if ( attr != null )	
			elementAsset.m_levelLock = int.Parse( attr.Value );

		attr = childNode.Attributes ["money"];
		if ( attr != null )	
			elementAsset.m_money = int.Parse( attr.Value );

		attr = childNode.Attributes ["cash"];
		if ( attr != null )	
			elementAsset.m_cash = int.Parse( attr.Value );

		attr = childNode.Attributes ["prefab"];
		if ( attr != null )
		{
			elementAsset.m_prefabName = attr.Value.ToLower();
		}		
		attr = childNode.Attributes ["gear_type"];
		if ( attr != null )	
		{
			elementAsset.m_gearType = Asset_Common.GetGearType( attr.Value );
		}			
		attr = childNode.Attributes ["gear_time"];
		if ( attr != null )	
		{
			// An empty gear_time becomes 0. Otherwise it is parsed with the invariant culture, so
			// "1.5" reads as 1.5 on any device locale.
			if( string.IsNullOrEmpty( attr.Value ) )
				elementAsset.m_gearTime = 0.0f;
			else
				elementAsset.m_gearTime = float.Parse( attr.Value, System.Globalization.CultureInfo.InvariantCulture );
		}
		
		attr = childNode.Attributes ["gear_can_dive_falling"];
		if (attr != null)
		{		
			// The comparison ignores case, so "TRUE" counts. Any other text leaves the default
			// false.
			if( string.Compare( attr.Value, "true", true ) == 0 )
				elementAsset.m_canDiveFalling = true;  
			else if( string.Compare( attr.Value, "false", true ) == 0 )
				elementAsset.m_canDiveFalling = false;  
		}
		attr = childNode.Attributes ["chargepak_capacity"];
		if (attr != null)
		{		
			elementAsset.m_chargePackCapacity = short.Parse( attr.Value );
		}
		attr = childNode.Attributes ["energy_type"];
		if (attr != null)
		{		
			elementAsset.m_energyType = Asset_Common.GetEnergyType( attr.Value );
		}
		attr = childNode.Attributes ["buff_tid"];
		if (attr != null)
		{		
			elementAsset.m_buffTID = attr.Value;
		}
		attr = childNode.Attributes ["teamSkill_tid"];
		if (attr != null)
		{		
			elementAsset.m_teamSkillTID = int.Parse( attr.Value );
		}
		attr = childNode.Attributes ["icon_name"];
		if (attr != null)
		{		
			elementAsset.m_iconName = attr.Value;
		}
		
		attr = childNode.Attributes ["text_tid"];
		if (attr != null)
		{		
			elementAsset.m_textTID = int.Parse( attr.Value );
		}
		attr = childNode.Attributes ["textLoading_tid"];
		if (attr != null)
		{		
			elementAsset.m_textLoadingTID = int.Parse( attr.Value );
		}
		attr = childNode.Attributes ["slot"];
		if (attr != null)
		{		
			elementAsset.m_slot = byte.Parse( attr.Value );
		}
		attr = childNode.Attributes[ "difficultCount" ];
		if( attr != null )
		{
			elementAsset.m_difficultCount = int.Parse( attr.Value );
		}
		attr = childNode.Attributes[ "grade" ];
		if( attr != null )
		{
			elementAsset.m_grade = int.Parse( attr.Value );
		}
		attr = childNode.Attributes[ "movie" ];
		if( attr != null )
		{
			elementAsset.m_movieName = attr.Value;
		}

		elementAsset.m_unlockDic.Clear();
		// Reads at most seven pairs, stopping at the first missing locktype_N. An empty or exactly
		// "None" type is skipped without stopping, so locktype_1="None" followed by a valid
		// locktype_2 still adds one entry.
		for( int i = 0; i < 7; ++i )
		{
			attr = childNode.Attributes[ string.Format( "locktype_{0}", i + 1 ) ];
			XmlAttribute lockValueAttr = childNode.Attributes[ string.Format( "lockvalue_{0}", i + 1 ) ];

			if( attr == null )
				break;

			if( false == string.IsNullOrEmpty( attr.Value ) &&
			    0 != string.Compare( "None", attr.Value ) )
			{
				// Enum.Parse is case-sensitive and throws on an unknown name. A lock type without
				// a matching lockvalue_N throws on .Value, and a repeated lock type makes Add
				// throw.
				elementAsset.m_unlockDic.Add( ( CGameDefine.LockType )Enum.Parse( typeof( CGameDefine.LockType ), attr.Value ),
				                             int.Parse(lockValueAttr.Value) );
			}
		}


		// Both Add calls throw on a duplicate key. A missing slot defaults to 0, so two gears
		// without a slot collide in m_IndexDic after the first is already stored in m_gearDic.
		m_gearDic.Add(elementAsset.m_tid, elementAsset);	
		m_IndexDic.Add( elementAsset.m_slot, elementAsset.m_tid );
	}

	public void GetElementLevel( XmlNode childNode )
	{
		Asset_GearLevelData elementAsset = new Asset_GearLevelData();
		
		XmlAttribute attr;
		// Without a level attribute the key stays 0.
		attr = childNode.Attributes ["level"];
		if ( attr != null)
			elementAsset.m_tid = int.Parse( attr.Value );
		
		// Reads cost_1, cost_2 and so on until the first missing index, so cost_1, cost_2, cost_4
		// yields a two-item list.
		for( int i = 1; ; ++i ) {
			attr = childNode.Attributes [string.Format( "cost_{0}", i ) ];
			if ( attr == null )
				break;
			
			elementAsset.m_listCost.Add( int.Parse( attr.Value ) );

		}
		// A repeated level value makes Add throw.
		m_levelDic.Add( elementAsset.m_tid, elementAsset );
	}

	public Asset_GearData GetAssetData(string tid)
	{
		return m_gearDic.ContainsKey(tid) ? m_gearDic[tid] : null;
	}

	public Asset_GearData GetAssetDataByID( byte id )
	{
		// Two-step lookup: slot to tid through m_IndexDic, then tid to data through GetAssetData.
		return m_IndexDic.ContainsKey( id ) ? GetAssetData( m_IndexDic[id] ) : null;
	}

	public Asset_GearLevelData GetAssetLevelData(int tid)
	{
		return m_levelDic.ContainsKey( tid ) ? m_levelDic[ tid ] : null;
	}

	public int GetLevelDataCount()
	{
		// Returns 0 instead of throwing when InitField has not run yet.
		return m_levelDic == null ? 0 : m_levelDic.Count;
	}
}
