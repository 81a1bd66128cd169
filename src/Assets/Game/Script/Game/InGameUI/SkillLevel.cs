/*
 * Draws a skill's level as a row of sprite pairs aligned to the end of the array. Init hides the
 * unused leading slots and tints the used ones; UpdateState then turns on one sprite per level.
 */
using UnityEngine;

public class SkillLevel : MonoBehaviour
{
	[System.Serializable]
	public struct LevelSpriteSet
	{
		public UISprite SpriteOn;
		public UISprite SpriteOff;
	};

	public LevelSpriteSet[] m_SpriteSets;

	private int m_MaxLevel;

	public void Init(int _MaxLevel)
	{
		m_MaxLevel = _MaxLevel;

		// With 5 sets and MaxLevel 3, the first 2 sets are unused and their Off sprites are
		// hidden.
		int _Start = m_SpriteSets.Length - m_MaxLevel;
		for (int i = 0; i < _Start; i++)
		{
			m_SpriteSets[i].SpriteOff.gameObject.SetActive(false);
		}

		float _Distance = 256f / _MaxLevel;
		for (int i = _Start, j = 0; i < m_SpriteSets.Length; i++, j++)
		{
			// Fades the green and blue channels from 1 downward. For MaxLevel 3, the distance is
			// about 85.3, so the colours step through 1, about 0.667 and about 0.333, growing
			// redder per level.
			float _Color = (256f - _Distance * j) / 256f;
			m_SpriteSets[i].SpriteOn.color = new Color(1f, _Color, _Color);
		}
	}

	public void UpdateState(int _Level)
	{
		int _Start = m_SpriteSets.Length - m_MaxLevel;
		// Clamped to the array length, so a level above MaxLevel fills the row without overrunning
		// it. This method only turns sprites on.
		int _End = _Start + _Level;

		if (_End > m_SpriteSets.Length)
		{
			_End = m_SpriteSets.Length;
		}

		for (int i = _Start; i < _End; i++)
		{
			m_SpriteSets[i].SpriteOn.gameObject.SetActive(true);
		}
	}
}
