using UnityEngine;

/// <summary>
/// 콤보 스페셜 사운드 (콤보 수별)
/// </summary>
[System.Serializable]
public class DB_ComboSpecialSoundInfo
{
	public AudioSource m_audioSource;

	// 콤보 수별 사운드 이름 (0 : 8콤보 이상)
	public string[] m_soundNameList = new string[0];

	public void PlayOneShot(int index)
	{
		if (index < 0 || index >= m_soundNameList.Length)
		{
			return;
		}

		AudioManager.Instance.PlayOneShot(m_audioSource, m_soundNameList[index]);
	}
}
