/*
 * Keeps the lobby's three on/off options and pushes each change to the audio systems or to static
 * callbacks. The constructor loads BGM and sound from PlayerPrefs, where each is stored as 0 or 1
 * under its enum name, and applies the sound flag to the NGUI volume. The BGM and sound setters
 * write the same keys and re-apply their effect. Heart is held only in memory, and heart and alarm
 * changes are passed on to the static actions.
 */
using System;
using UnityEngine;

public class OptionManager : Singleton<OptionManager> 
{
	private bool m_bBgm = true;
	private bool m_bSound = true;
	private bool m_bHeart = true;

	public OptionManager()
	{
		string key = Asset_Common.Option.eBGM.ToString();
		if( PlayerPrefs.HasKey( key ) )
			m_bBgm = Convert.ToBoolean( PlayerPrefs.GetInt( key ) );

		key = Asset_Common.Option.eSound.ToString();
		if( PlayerPrefs.HasKey( key ) )
			m_bSound = Convert.ToBoolean( PlayerPrefs.GetInt( key ) );
		// true becomes volume 1 and false becomes 0.
		NGUITools.soundVolume = Convert.ToInt32( m_bSound );
	}

	/// <summary>
	/// These no-op defaults let the setters call the actions with no null check until a listener
	/// assigns one. The first bool is the initialize flag passed in by SetAlarm.
	/// </summary>
	public static Action<bool,bool> Action_GameAlarm = (a,b) => { return; };
	public static Action<bool,bool> Action_NoticeAlarm = (a,b) => { return; };
	public static Action<bool,bool> Action_NoticeNightAlarm = (a,b) => { return; };
	public static Action<bool> Action_Heart = (a) => { return; };
	
	
	public bool GetBGM()
	{
		return m_bBgm;
	}
	public bool GetSound()
	{
		return m_bSound;
	}
	public bool GetHeart()
	{
		return m_bHeart;	
	}

	public void SetBGM( bool _bValue )
	{
		m_bBgm = _bValue;
		CommonUtility.SaveCache<int>( Asset_Common.Option.eBGM.ToString(), Convert.ToInt32( m_bBgm ) );

		BGMManager.Instance.Mute( !m_bBgm );
	}
	public void SetSound( bool _bValue )
	{
		m_bSound = _bValue;
		CommonUtility.SaveCache<int>( Asset_Common.Option.eSound.ToString(), Convert.ToInt32( m_bSound ) );

		NGUITools.soundVolume = Convert.ToInt32( m_bSound );
	}
	public void SetHeart( bool _bValue )
	{
		m_bHeart = _bValue;
		Action_Heart( _bValue );
	}
	
	public void SetAlarm( bool _Initialize, bool _GameAlarm, bool _NoticeAlarm, bool _NoticeNightAlarm )
	{
		Action_GameAlarm( _Initialize, _GameAlarm );
		Action_NoticeAlarm( _Initialize, _NoticeAlarm );
		Action_NoticeNightAlarm( _Initialize, _NoticeNightAlarm );
	}
}
