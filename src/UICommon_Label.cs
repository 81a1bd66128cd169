using UnityEngine;

/// <summary>
/// 연출(트윈)과 함께 잠깐 보여 주는 라벨
/// </summary>
public class UICommon_Label : MonoBehaviour
{
	public UILabel		m_label;				// 글자
	public UITweener[]	m_tweens;				// 보여 줄 때 처음부터 재생할 연출

	/// <summary>
	/// 초기화 (_Hide 면 숨겨 둔다)
	/// </summary>
	public void Init(bool _Hide)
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

		if (_Hide)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 보여 주기 (연출 처음부터)
	/// </summary>
	public void DisplayLabel()
	{
		gameObject.SetActive(true);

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

	public void SetLabelText(string _Text, bool _Display)
	{
		if (m_label != null)
		{
			m_label.text = _Text;
		}

		if (_Display)
		{
			DisplayLabel();
		}
	}
}
