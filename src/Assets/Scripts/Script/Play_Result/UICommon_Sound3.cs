using UnityEngine;

/// <summary>
/// 자기 AudioSource 로 소리 하나를 틀고 끈다 (점수 올라가는 동안 반복 등)
/// </summary>
public class UICommon_Sound3 : MonoBehaviour
{
	public string		m_soundName;

	private AudioSource	m_audio = null;

	void Awake()
	{
		m_audio = GetComponent<AudioSource>();
		if (m_audio == null)
		{
			m_audio = gameObject.AddComponent<AudioSource>();
		}
	}

	public void Play(bool _Loop)
	{
		AudioManager.Instance.Play(m_audio, m_soundName, _Loop);
	}

	public void Stop()
	{
		if (m_audio != null)
		{
			m_audio.Stop();
		}
	}
}
