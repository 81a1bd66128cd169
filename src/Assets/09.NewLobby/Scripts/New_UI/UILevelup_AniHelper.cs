using UnityEngine;

/// <summary>
/// 레벨업 연출 (레벨업 되면 켜고 연출을 처음부터, 창을 닫으면 끈다)
/// </summary>
public class UILevelup_AniHelper : MonoBehaviour
{
	public GameObject	m_goEffect;		// 연출 오브젝트
	public UITweener[]	m_tweens;		// 연출 트윈

	public void Play()
	{
		if (m_goEffect != null)
		{
			m_goEffect.SetActive(true);
		}

		if (m_tweens == null)
		{
			return;
		}

		for (int i = 0; i < m_tweens.Length; ++i)
		{
			if (m_tweens[i] == null)
			{
				continue;
			}

			m_tweens[i].enabled = true;
			m_tweens[i].Reset();
		}
	}

	public void Reset()
	{
		if (m_tweens != null)
		{
			for (int i = 0; i < m_tweens.Length; ++i)
			{
				if (m_tweens[i] != null)
				{
					m_tweens[i].enabled = false;
				}
			}
		}

		if (m_goEffect != null)
		{
			m_goEffect.SetActive(false);
		}
	}
}
