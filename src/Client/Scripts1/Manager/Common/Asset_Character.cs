/*
 * Loads the character table from the patched Tables bundle and indexes each row two ways: by TID
 * string and by byte slot. InitField must run before any lookup. It fetches the CharTable text
 * asset, parses it with RyXmlTools, and hands the document to GetElements. GetElements turns each
 * child of the single CharList element into an Asset_CharacterData and adds it to both
 * dictionaries. The two getters read only from those dictionaries and return null on a miss.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Shared; // CGameDefine

[System.Serializable]
public class Asset_Character
{
    [NonSerialized] public Dictionary<string, Asset_CharacterData> m_charDic = new Dictionary<string, Asset_CharacterData>(); // key : 캐릭터TID
	[NonSerialized] public Dictionary<byte, string> m_charIndexDic = new Dictionary<byte, string>(); // key : index, value : char tid

	public Asset_Character ()
	{
	}
	
	#region 초기화
	/// <summary>
	/// Call once per instance: neither dictionary is cleared before loading, so a second call would
	/// reach Add with keys already present and throw.
	/// </summary>
	public void InitField ()
	{
		LoadCharXMLTable ();
	}
	#endregion

	#region XMLTable 파서
	private void LoadCharXMLTable ()
	{
		PluginManager.Instance.StatusLog( LocalizeManager.Instance.GetText(17023, false), 0.0f);

		TextAsset stepTable = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>( PatchManager.BundleType.Tables, "CharTable" );
		
		// A missing asset is only logged; the dictionaries stay empty and every lookup returns
		// null.
		if ( stepTable ) {
			XmlDocument doc = RyXmlTools.loadXml(stepTable);
			if( doc != null ) {
				this.GetElements( doc, "CharList" );
			}
			
		} else {
			DebugLog.GetInstance().Write( DebugLog.Type.Error, string.Format("[Error] Load Error (Step XML Table) : tables/CharTable") );
		}
	}

	private void GetElements ( XmlDocument doc, string tagName )
	{
		// 1.
		XmlNodeList nodeList = doc.GetElementsByTagName( tagName );
		// Rows are read only when exactly one CharList element exists; zero or several leave the
		// tables empty without any log.
		if( nodeList != null && nodeList.Count == 1 ) {
			// 2. element 취득
			XmlNodeList itemList = nodeList[0].ChildNodes;
			if( itemList != null ) {
				for( int i = 0, max = itemList.Count; i < max; i++ ) {
					XmlNode node = itemList[i];
					
					// 3. 취득한  element 파싱
					Asset_CharacterData item = new Asset_CharacterData();
					// tid and name are required: a missing attribute indexes to null so .Value
					// throws, and name must parse as an int.
					item.m_tid = node.Attributes["tid"].Value;		// TID
					item.m_nameTid = int.Parse ( node.Attributes["name"].Value );	// 이름의 TID (지역화 대응)

					XmlAttribute attr = node.Attributes["class"];
					if( attr != null )
					{
						// Case-insensitive match, so "s" and "S" both give ClassType.S; any other
						// text gives Max, and a missing attribute leaves the field untouched here.
						if( string.Compare ( "S", attr.Value, true ) == 0 )
							item.m_classType = CGameDefine.ClassType.S;
						else if( string.Compare ( "A", attr.Value, true ) == 0 )
							item.m_classType = CGameDefine.ClassType.A;
						else if( string.Compare ( "B", attr.Value, true ) == 0 )
							item.m_classType = CGameDefine.ClassType.B;
						else if( string.Compare ( "C", attr.Value, true ) == 0 )
							item.m_classType = CGameDefine.ClassType.C;
						else
							item.m_classType = CGameDefine.ClassType.Max;
					}					

					attr = node.Attributes["money"];			if( attr != null )	item.m_money = int.Parse( attr.Value );
					attr = node.Attributes["cash"];				if( attr != null )	item.m_cash = int.Parse( attr.Value );
					attr = node.Attributes["life_count"];		if( attr != null )	item.m_lifeCount = byte.Parse( attr.Value );
                    attr = node.Attributes["prefab"];			if( attr != null )	item.m_prefabName = attr.Value.ToLower();
                    attr = node.Attributes["buff_tid"];			if( attr != null )	item.m_buffTID = attr.Value;
                    attr = node.Attributes["main_icon_name"];	if ( attr != null )	item.m_mainIconName = attr.Value;
                    attr = node.Attributes["icon_name"];		if ( attr != null )	item.m_iconName = attr.Value;
					attr = node.Attributes["top_icon_name"];	if ( attr != null )	item.m_topIconName = attr.Value;
					attr = node.Attributes["text_tid"];			if ( attr != null )	item.m_textTID = int.Parse( attr.Value );
					attr = node.Attributes["textLoading_tid"];	if ( attr != null )	item.m_textLoadingTID = int.Parse( attr.Value );
					attr = node.Attributes["slot"];				if ( attr != null )	item.m_slot = byte.Parse( attr.Value );

					// 잠금 관련 속성 파싱 
					item.m_unlockDic.Clear();
					// Reads up to seven locktype_N/lockvalue_N pairs in order and stops at the
					// first N where either attribute is missing; an empty type is skipped, and
					// "None" (case-sensitive) adds no lock. E.g. locktype_1 and lockvalue_1
					// present with lockvalue_2 absent yields at most one lock.
					for( int iLock = 0; iLock < 7; ++iLock )
					{
						attr = node.Attributes["locktype_" + ( iLock+1 )];
						XmlAttribute attrValue = node.Attributes["lockvalue_" + ( iLock+1 )];

						if( attr == null || attrValue == null ) // 속성이 이 개수에서 끝이라면 나가기
							break;

						if( !string.IsNullOrEmpty( attr.Value ) )
						{
							if( string.Compare ( "None", attr.Value ) == 0 )
							{
								// 잠금타입이 없으면 잠김이 아닌것임
							}
							else
							{
								
								// Enum.Parse throws on a name not in LockType, and Add throws if
								// one character lists the same lock type twice.
								item.m_unlockDic.Add( (CGameDefine.LockType)Enum.Parse( typeof( CGameDefine.LockType ), attr.Value ), int.Parse( attrValue.Value ) );
							}
						}
					}
					
					// 4. 아이템에 추가
					m_charDic.Add( item.m_tid, item );
					// Slots must be unique across rows as well as TIDs; a repeated slot throws
					// here after the row is already in m_charDic.
					m_charIndexDic.Add( item.m_slot, item.m_tid );
				}
			}
		}
	}
	#endregion

	#region 데이터 취득
	public Asset_CharacterData GetAssetData ( string tid )
	{
		if( m_charDic.ContainsKey( tid ) )
			return m_charDic[tid];
		
		return null;
	}
	/// <summary>
	/// Two-step lookup: slot to TID through m_charIndexDic, then TID to data through GetAssetData;
	/// null if the slot is unknown.
	/// </summary>
	public Asset_CharacterData GetAssetDataByID( byte id )
	{
		if( m_charIndexDic.ContainsKey( id) )
			return GetAssetData( m_charIndexDic[id] );

		return null;
	}
	#endregion
}
