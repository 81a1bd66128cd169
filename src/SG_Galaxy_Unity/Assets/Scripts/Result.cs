/*
 * Base result popup. Open restarts every tween in m_Tweens and plays m_SoundName. A flag that
 * starts true tracks whether the popup is closed. By default, Check always allows opening.
 */
using UnityEngine;

public class Result : MonoBehaviour 
{
	public UITweener[] m_Tweens;
	public string m_SoundName;
	
	private bool m_Closed = true;
	
	public virtual bool Check()
	{
		return true;
	}
	
	public virtual void Open()
	{
		m_Closed = false;
		// Each tween is reset before being enabled, so reopening the popup replays the animation
		// from the start.
		for (int _Tween = 0; _Tween < m_Tweens.Length; ++_Tween)
		{
			m_Tweens[_Tween].Reset();
			m_Tweens[_Tween].enabled = true;
		}	
		AudioManager.Instance.PlayCommon(m_SoundName);
	}
	
	public virtual void Close()
	{
		m_Closed = true;
	}
	
	public virtual bool IsClosed()
	{
		return m_Closed;
	}
}
