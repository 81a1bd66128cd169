/*
 * Grows an enabled sphere trigger's radius by 10 units per second up to m_maxChangeRange, and
 * resets it to zero whenever the trigger is disabled.
 */
using UnityEngine;

public class Trigger_BreakCoinBox : MonoBehaviour
{
	public SphereCollider m_trigger = null;
	
	public float m_maxChangeRange = 3.5f;

	void Update ()
	{
		if (m_trigger == null)
		{
			return;
		}

		if (m_trigger.enabled == true)
		{
			if (m_trigger.radius < m_maxChangeRange)
			{
				m_trigger.radius += Time.deltaTime * 10f;
			}
			else
			{
				m_trigger.radius = m_maxChangeRange;
			}
		}
		else
		{
			m_trigger.radius = 0f;
		}
	}
}
