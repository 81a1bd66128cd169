/*
 * Pulls a source transform toward a target point (the target's position raised by a vertical
 * offset) at a fixed speed, but only while the source is within a radius of that point. While it
 * pulls, the source's rigidbody is made kinematic with gravity off. When the pull ends, the
 * rigidbody gets back the settings stored by SetBackupRigidbody, so that call should come before
 * Enter. Enter arms the pull, Do runs once per frame, and Exit restores physics and clears state.
 */
using UnityEngine;


[System.Serializable]
public class Action_Magnet
{
	private Vector3 m_velocity;
	private Transform m_sourceTR;
	private Transform m_targetTR;
	private float m_targetAddY;

	private float m_approachRadius = 6.0f;
	private float m_speed = 20.0f;
	
	private bool m_backupUseGravity;
	private bool m_backupIsKinematic;
	private RigidbodyInterpolation m_backupRigidbodyInterpolation;
	
	
	//---------------------------------------------------
	public void SetBackupRigidbody(bool gravity, bool isKinematic, RigidbodyInterpolation rigidbodyInterpolation)
	{
		m_backupUseGravity = gravity;
		m_backupIsKinematic = isKinematic;
		m_backupRigidbodyInterpolation = rigidbodyInterpolation;
	}
	
	public void Init()
	{
		m_velocity = Vector3.zero;
		m_sourceTR = null;
		m_targetTR = null;
	}
	
	
	public void Enter(Transform targetTR, Transform sourceTR, float aimY)
	{
		m_sourceTR = sourceTR;
		
		EnterPhysic();
		
		m_targetTR = targetTR;
		m_targetAddY = aimY;
	}
	
	public void Do()
	{
		// Before Enter, and after Exit or Init, the target is null, so Do does nothing.
		if(m_targetTR == null)
		{
			return;
		}

		Vector3 targetPos = m_targetTR.position;
		float newY = targetPos.y + m_targetAddY;
		targetPos.Set(targetPos.x, newY, targetPos.z);
		
		
		Vector3 del = targetPos - m_sourceTR.position;
		// The squared distance is compared with the squared radius, which avoids a square root.
		// With radius 6 the limit is 36, so a distance of 7 (49) releases the body and skips the
		// move.
		float length = del.sqrMagnitude;
		
		if(length > m_approachRadius * m_approachRadius)
		{
			// exit
			ExitPhysic();
			return;
		}
		else
		{
			// enter
			EnterPhysic();
		}
		
		// next pos!
		del.Normalize();
		m_velocity = del * m_speed;
		
		// Moves at a constant 20 units per second toward the point. With smoothDeltaTime 0.02 that
		// is 0.4 units per frame.
		m_sourceTR.Translate(m_velocity * Time.smoothDeltaTime, Space.World);
	}
	
	public void Exit()
	{
		ExitPhysic();
		
		// init
		Init();
	}
	
	//---------------------------------------------------
	private void ExitPhysic()
	{
		// Without a rigidbody there is nothing to restore, so this does nothing.
		if(m_sourceTR && m_sourceTR.rigidbody)
		{
			Rigidbody rigidbody = m_sourceTR.rigidbody;
			rigidbody.useGravity = m_backupUseGravity;
			rigidbody.isKinematic = m_backupIsKinematic;
			rigidbody.interpolation = m_backupRigidbodyInterpolation;
		}
	}
	
	private void EnterPhysic()
	{
		if(m_sourceTR && m_sourceTR.rigidbody)
		{
			Rigidbody rigidbody = m_sourceTR.rigidbody;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
			// Only Interpolate is switched to None. Extrapolate is left as it was.
			if(rigidbody.interpolation == RigidbodyInterpolation.Interpolate)
			{
				rigidbody.interpolation = RigidbodyInterpolation.None;
			}
		}
	}
	
	
}
