using UnityEngine;

/// <summary>
/// 일정 시간 동안 값을 0 에서 목표까지 보간 : 프레임마다 늘어난 만큼(AddValue)을 더해 쓴다
/// </summary>
[System.Serializable]
public class CalculateLerp
{
	// 목표 값 (_Enter(baseValue) 이면 baseValue 에 대한 비율)
	public float m_value;
	// 보간 시간 (초)
	public float m_time;

	private bool	m_isActive;
	private float	m_t;
	private float	m_goal;
	private float	m_prevValue;
	private float	m_addValue;

	public bool IsActive
	{
		get { return m_isActive; }
	}

	/// <summary>
	/// 이번 프레임에 늘어난 값
	/// </summary>
	public float AddValue
	{
		get { return m_addValue; }
	}

	public void _Enter()
	{
		Begin(m_value);
	}

	public void _Enter(float baseValue)
	{
		Begin(baseValue * m_value);
	}

	public void _Update()
	{
		m_t = (m_time > 0.0f) ? Mathf.Clamp01(m_t + Time.deltaTime / m_time) : 1.0f;

		float value = Mathf.Lerp(0.0f, m_goal, m_t);

		m_addValue = value - m_prevValue;
		m_prevValue = value;
	}

	/// <summary>
	/// 목표에 닿았으면 끝낸다 (끝난 프레임에 true)
	/// </summary>
	public bool _Exit()
	{
		if (m_t < 1.0f)
		{
			return false;
		}

		m_isActive = false;
		m_addValue = 0.0f;

		return true;
	}

	private void Begin(float goal)
	{
		m_isActive = true;
		m_t = 0.0f;
		m_goal = goal;
		m_prevValue = 0.0f;
		m_addValue = 0.0f;
	}
}
