/*
 * Each frame, moves this object along x opposite to the target's x movement, scaled by m_rate.
 */
using UnityEngine;

public class BackControlHelper : MonoBehaviour 
{
	public Transform m_targetTransform;
	public float m_rate = 1.0f;
	
	private Vector3 m_prevTarget = Vector3.zero;
	private Transform m_thisTransform = null;
	
	public void Awake()
	{
		// シーン遷移時により少しの間死ぬ為
		if( m_targetTransform == null ){
			return;
		}
		
		// Without a target at Awake, m_thisTransform stays null and Update never moves anything.
		m_thisTransform = this.gameObject.transform;
		m_prevTarget = m_targetTransform.localPosition;
	}
	
	public void Update()
	{
		if( m_targetTransform == null || m_thisTransform == null )
			return;
		
		if( m_prevTarget == m_targetTransform.localPosition)
			return;
		
		Vector3 target = m_targetTransform.localPosition;
		
		// Example: target x goes from 10 to 30 with m_rate 0.5, so diff is 20 and this object
		// moves 10 units left.
		float diff = Mathf.Abs(target.x - m_prevTarget.x);
		if( m_prevTarget.x < target.x )
		{
			m_thisTransform.localPosition -= Vector3.right * ( diff * m_rate);
		}
		else if( m_prevTarget.x > target.x )
		{
			m_thisTransform.localPosition += Vector3.right * ( diff * m_rate);			
		}
		
		m_prevTarget = m_targetTransform.localPosition;
	}
}
