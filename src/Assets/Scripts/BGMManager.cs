using UnityEngine;

/// <summary>
/// 배경음 관리
///  - 번호(bgmTID)로 Resources 의 Sounds/BGM/ 아래 클립을 찾아 반복해서 튼다 (같은 곡이 나오고 있으면 그대로 둔다)
///  - 옵션에서 배경음을 끄면 음소거 (씬이 바뀌어도 유지)
/// </summary>
public class BGMManager : MonoBehaviour
{
	private const string BGM_PATH = "Sounds/BGM/";

	private static BGMManager instance = null;

	private AudioSource m_audio = null;
	private int m_nowBgm = -1;			// 지금 나오는 곡 (-1 : 없음)

	public static BGMManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(BGMManager)) as BGMManager;
				if (instance == null)
				{
					instance = new GameObject("BGMManager", typeof(BGMManager)).GetComponent<BGMManager>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		m_audio = GetComponent<AudioSource>();
		if (m_audio == null)
		{
			m_audio = gameObject.AddComponent<AudioSource>();
		}
		m_audio.playOnAwake = false;
		m_audio.loop = true;

		// 저장된 옵션대로
		m_audio.mute = !Singleton<OptionManager>.GetInstance().GetBGM();
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void Play(int _BgmTid)
	{
		if (m_nowBgm == _BgmTid && m_audio.isPlaying)
		{
			return;
		}

		AudioClip clip = Resources.Load(BGM_PATH + _BgmTid, typeof(AudioClip)) as AudioClip;
		if (clip == null)
		{
			return;
		}

		m_nowBgm = _BgmTid;
		m_audio.clip = clip;
		m_audio.Play();
	}

	public void Stop()
	{
		m_audio.Stop();
		m_nowBgm = -1;
	}

	public void Mute(bool _Mute)
	{
		m_audio.mute = _Mute;
	}
}
