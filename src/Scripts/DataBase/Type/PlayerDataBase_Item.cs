/*
 * Holds what the lobby prepared for a play: item keys grouped by when they fire, and buff keys.
 * MyLobbyItemCS puts each added item into the list for its usage condition and also into one
 * combined list. It can run a whole condition list locally, or send one use request per item to
 * the network manager. MyLobbyBuffCS looks each stored buff key up in the lobby buff table and
 * writes its type and value into the shared buff data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MyLobbyItemCS
{
	// ------------------------------------
	// 종류

	// 이벤트 - 게임시작
	public BetterList<MyLobbyItem> m_lobbyItemList_eStartPlay = new BetterList<MyLobbyItem>();

	// 이벤트 - 캐릭터 사망후
	public BetterList<MyLobbyItem> m_lobbyItemList_eAfterCharDeath = new BetterList<MyLobbyItem>();

	// 클라이언트 싱크용 전체
	private BetterList<MyLobbyItem> m_lobbyItemList = new BetterList<MyLobbyItem>();
	public BetterList<MyLobbyItem> LobbyItemList	{ get { return m_lobbyItemList; } }

	// ------------------------------------

	public void Reload()
	{
		Clear();
	}

	public void Clear()
	{
		m_lobbyItemList_eStartPlay.Clear();
		m_lobbyItemList_eAfterCharDeath.Clear();

		m_lobbyItemList.Clear();
	}

	// ------------------------------------ 

	public int Count( Asset_Common.ItemUsageCondition conditionType )
	{
		// Conditions other than game start and after-death have no list of their own, so they
		// count as 0.
		switch( conditionType )
		{
			// 이벤트 - 게임시작
		case Asset_Common.ItemUsageCondition.eStartPlay:
			return m_lobbyItemList_eStartPlay.size;

			// 이벤트 - 캐릭터 사망후
		case Asset_Common.ItemUsageCondition.eAfterCharDeath:
			return m_lobbyItemList_eAfterCharDeath.size;
		}
		
		return 0;
	}

	// ------------------------------------

	// tid는 SpecialItemTable.xml의 키임.
	public void AddLobbyItem( Asset_Common.ItemUsageCondition conditionType, string tid )
	{
		MyLobbyItem lobbyItem;
		lobbyItem = new MyLobbyItem();
		
		lobbyItem.m_isUse = false;
		lobbyItem.m_tid = tid;
		
		switch( conditionType )
		{
			// 이벤트 - 게임시작
		case Asset_Common.ItemUsageCondition.eStartPlay:
			m_lobbyItemList_eStartPlay.Add( lobbyItem );
			break;

			// 이벤트 - 캐릭터 사망후
		case Asset_Common.ItemUsageCondition.eAfterCharDeath:
			m_lobbyItemList_eAfterCharDeath.Add( lobbyItem );
			break;
		}

		// Every item lands in the combined list, even one whose condition matched neither case.
		// Such an item is in no condition list, so it is never used or requested.
		m_lobbyItemList.Add( lobbyItem );
	}

	public void UseLobbyItem( Asset_Common.ItemUsageCondition conditionType )
	{
		BetterList<MyLobbyItem> usageList = null;

		switch( conditionType )
		{
			// 이벤트 - 게임시작
		case Asset_Common.ItemUsageCondition.eStartPlay:
			usageList = m_lobbyItemList_eStartPlay;
			break;
			
			// 이벤트 - 캐릭터 사망후
		case Asset_Common.ItemUsageCondition.eAfterCharDeath:
			usageList = m_lobbyItemList_eAfterCharDeath;
			break;
		}

		if( usageList == null )
		{
			return;
		}

		// 할당 처리.
		for( int i = 0, iMax = usageList.size; i < iMax; ++i ) 
		{
			MyLobbyItem lobbyItem = usageList[ i ];

			// 처리
			ItemCollect.DoLobbyItemAction( lobbyItem.m_tid );
			
			lobbyItem.m_isUse = true;

			// Writing the element back keeps the flag in this list whether MyLobbyItem is a class
			// or a value type.
			usageList[ i ] = lobbyItem;
		}
	}

	public void C2P_RequestUseItems()
	{
		// 동시간대에 동작되어야 함.
		RequestUseItem( m_lobbyItemList_eStartPlay );
		RequestUseItem( m_lobbyItemList_eAfterCharDeath );
	}

	private void RequestUseItem( BetterList<MyLobbyItem> itemList )
	{
		NetManager netManager = NetManager.Instance;
		for( int i = 0, iMax = itemList.size; i < iMax; ++i ) 
		{
			// One request goes out per entry whatever its m_isUse, so a tid added twice is
			// requested twice. Start-play items are sent before after-death ones.
			netManager.C2P_RequestUseItem( itemList[ i ].m_tid );

		}
	}
	
	// ------------------------------------

}// class MyLobbyItemCS


[Serializable]
public class MyLobbyBuffCS
{
	// ------------------------------------
	// 변수 - prod

	// Buff
	public List<string> m_buffKeyList = new List<string>();
	
	// ------------------------------------

	public void Reload()
	{
		Clear();
	}

	public void Clear()
	{
		m_buffKeyList.Clear();
	}

	// ------------------------------------ 

	public int Count()
	{
		return m_buffKeyList.Count;
	}

	public void AddBuffKey( string tid )
	{
		m_buffKeyList.Add( tid );
	}

	public void UseBuffs()
	{
		int buffCount = m_buffKeyList.Count;
		if( 0 == buffCount ) 
		{
			return;
		}

		// 캐시
		GameData_Buff buffData = GameDataBase.Instance.m_buffData;
		Dictionary<string, LobbyBuff> lobbyBuffDic = AssetTable.Instance.m_buffTable.m_buffLobbyDic;

		// 버프 설정
		for( int i = 0; i < buffCount; ++i ) 
		{
			string tid = m_buffKeyList[ i ];
			// The dictionary indexer throws KeyNotFoundException for a key missing from the lobby
			// buff table. A duplicate key calls SetLobbyBuffValue again, and keys stay in the list
			// after use.
			buffData.SetLobbyBuffValue( lobbyBuffDic[ tid ].m_type, lobbyBuffDic[ tid ].m_value );
			
		}// for( int i = 0; i < buffCount; ++i )
	}

	// ------------------------------------

}// class MyLobbyBuffCS
