/*
 * Each time the object is enabled, fills the lobby notice label with the read notices, each
 * followed by its localized age in brackets. Notices at least MAX_SHOW_HOUR hours old are dropped
 * from the shared list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UILobby_LobbyNoticeHelper : MonoBehaviour
{
	private const int MAX_SHOW_HOUR = 24;	// 24시간 지난것은 노출 안함

	public UILabel m_labelLobbyNotice;

	
	private void OnEnable()
	{
		List<LobbyNotice> removeList = new List<LobbyNotice>();
		StringBuilder strBuilder = new StringBuilder();
		List<LobbyNotice> items = UINoticeManager.Instance.ReadLobbyNoticeList;
		for( int i = 0; i < items.Count; ++i ) {
			if( i != 0 )
				strBuilder.Append( "\n\n" );
			// Age buckets are under 120 seconds, then under 60 minutes with the minute count, then
			// under 120 minutes, then the whole hour count. For example, 150 minutes shows the
			// hour text with 2.
			TimeSpan span = DateTime.Now - items[i].RecvTime;
			if( span.TotalHours >= MAX_SHOW_HOUR ) {
				removeList.Add( items[i] );
				continue;
			}

			if( span.TotalSeconds < 120.0f ) {
				strBuilder.AppendFormat( "{0} ({1})", items[i].Notice, LocalizeManager.Instance.GetText( 7001064, false ) );
			} else if( span.TotalMinutes < 60.0f ) {
				strBuilder.AppendFormat( "{0} ({1})", items[i].Notice, string.Format( LocalizeManager.Instance.GetText( 7001061, false ), ( int )span.TotalMinutes ) );
			} else if( span.TotalMinutes < 120.0f ) {
				strBuilder.AppendFormat( "{0} ({1})", items[i].Notice, LocalizeManager.Instance.GetText( 7001065, false ) );
			} else {
				strBuilder.AppendFormat( "{0} ({1})", items[i].Notice, string.Format( LocalizeManager.Instance.GetText( 7001062, false ), ( int )span.TotalHours ) );
			}
		}
		m_labelLobbyNotice.text = strBuilder.ToString();
		// Removal waits until after the loop, so the indexes used above stay valid.
		for( int i = 0; i < removeList.Count; ++i )
			items.Remove( removeList[i] );
	}
}
