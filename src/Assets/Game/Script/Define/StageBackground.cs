using UnityEngine;

// 스테이지 배경 묶음 : 한 번에 하나만 켜고, 다음 배경으로 바꿀 수 있다
public class StageBackground : MonoBehaviour
{
	public GameObject[] m_backgrounds = new GameObject[0];

	private int m_current = 0;

	void Start()
	{
		for (int i = 0; i < m_backgrounds.Length; ++i)
		{
			m_backgrounds[i].SetActive(i == m_current);
		}
	}

	// 다음 배경을 켠다 (마지막 다음은 처음)
	public void DoActiveNextBG()
	{
		if (m_backgrounds.Length == 0)
			return;

		m_backgrounds[m_current].SetActive(false);
		m_current = (m_current + 1) % m_backgrounds.Length;
		m_backgrounds[m_current].SetActive(true);
	}

	public void Destroy()
	{
		for (int i = 0; i < m_backgrounds.Length; ++i)
		{
			Destroy(m_backgrounds[i]);
		}
		m_backgrounds = new GameObject[0];
		m_current = 0;
	}
}
