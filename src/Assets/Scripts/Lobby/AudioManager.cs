using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 효과음 관리
///  - 소리 이름으로 Resources 의 Sounds/ 아래 클립을 찾아 (한 번 찾은 클립은 기억) 주어진 AudioSource 로 튼다
///  - 소리 크기는 옵션의 효과음 설정 (NGUITools.soundVolume) 을 따르고, 꺼져 있으면 틀지 않는다
///  - 어디에도 붙지 않는 UI 소리는 자기 AudioSource 로 튼다 (PlayCommon)
/// </summary>
public class AudioManager : MonoBehaviour
{
	private const string SOUND_PATH = "Sounds/";

	private static AudioManager instance = null;

	private AudioSource m_commonAudio = null;
	private Dictionary<string, AudioClip> m_clipDic = new Dictionary<string, AudioClip>();

	public static AudioManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
				if (instance == null)
				{
					instance = new GameObject("AudioManager", typeof(AudioManager)).GetComponent<AudioManager>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		m_commonAudio = GetComponent<AudioSource>();
		if (m_commonAudio == null)
		{
			m_commonAudio = gameObject.AddComponent<AudioSource>();
		}
		m_commonAudio.playOnAwake = false;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// UI 공용 소리
	/// </summary>
	public void PlayCommon(string _SoundName)
	{
		if (m_commonAudio == null)
		{
			return;
		}

		PlayClip(m_commonAudio, GetClip(_SoundName), 0.0f, false);
	}

	public void Play(AudioSource _Audio, string _SoundName, bool _Loop)
	{
		PlayClip(_Audio, GetClip(_SoundName), 0.0f, _Loop);
	}

	/// <summary>
	/// AudioSource 에 이미 들어 있는 클립을 튼다
	/// </summary>
	public void Play(AudioSource _Audio, float _Delay)
	{
		if (_Audio == null)
		{
			return;
		}

		PlayClip(_Audio, _Audio.clip, _Delay, _Audio.loop);
	}

	public void PlayOneShot(AudioSource _Audio, string _SoundName, float _Delay = 0.0f, bool _Loop = false)
	{
		PlayClip(_Audio, GetClip(_SoundName), _Delay, _Loop);
	}

	public void PlayOneShot(AudioSource _Audio, AudioClip _Clip, float _Delay = 0.0f, bool _Loop = false)
	{
		PlayClip(_Audio, _Clip, _Delay, _Loop);
	}

	private void PlayClip(AudioSource _Audio, AudioClip _Clip, float _Delay, bool _Loop)
	{
		if (_Audio == null || _Clip == null)
		{
			return;
		}

		// 효과음 꺼짐
		float volume = NGUITools.soundVolume;
		if (volume <= 0.0f)
		{
			return;
		}

		_Audio.clip = _Clip;
		_Audio.loop = _Loop;
		_Audio.volume = volume;

		if (_Delay > 0.0f)
		{
			_Audio.PlayDelayed(_Delay);
		}
		else
		{
			_Audio.Play();
		}
	}

	private AudioClip GetClip(string _SoundName)
	{
		if (string.IsNullOrEmpty(_SoundName))
		{
			return null;
		}

		AudioClip clip;
		if (m_clipDic.TryGetValue(_SoundName, out clip))
		{
			return clip;
		}

		clip = Resources.Load(SOUND_PATH + _SoundName, typeof(AudioClip)) as AudioClip;
		if (clip != null)
		{
			m_clipDic.Add(_SoundName, clip);
		}
		return clip;
	}
}
