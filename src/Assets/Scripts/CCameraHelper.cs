/*
 * Camera effects on one GameObject. Shakes are handed to iTween rotation shakes. Two field-of-view
 * tweens change the camera's fieldOfView by adding, each frame, the increase of a Lerp from 0 to a
 * delta. The change is therefore relative, and any other change made to fieldOfView meanwhile is
 * kept. CCameraFOV reads its delta and durations from serialized fields, while CCameraFOV_Trigger
 * takes them with each call. CCameraHelper initializes both in Awake, advances the trigger tween
 * in Update, and exposes the public entry points.
 */
using UnityEngine;
using PathologicalGames;


[System.Serializable]
public class CCameraShake
{
	/// <summary>
	/// Marked NonSerialized, so these fields are not saved or set in the inspector, and the initial
	/// values written here are what Shake uses.
	/// </summary>
	[System.NonSerialized]
	public bool			m_yAxis			= false;
	
	[System.NonSerialized]
	public bool			m_xAxis			= true;
	[System.NonSerialized]
	public float		m_xMagnitude	= 0.15f;
	[System.NonSerialized]
	public float		m_yMagnitude	= 0.15f;
	
	[System.NonSerialized]
	public float		m_time			= 0.3f;
	
	public void Shake(GameObject go)
	{
		//------------------------------
		if(m_xAxis)
		{
			iTween.ShakeRotation(go, iTween.Hash("x", m_xMagnitude, "time", m_time));
		}
		
		// With both axes on, two separate shakes run at the same time.
		if(m_yAxis)
		{
			iTween.ShakeRotation(go, iTween.Hash("y", m_yMagnitude, "time", m_time));
		}
	}
	
	public void Shake(GameObject go, float magnitude, float time, float delay)
	{
		if(m_xAxis)
		{
			iTween.ShakeRotation(go, iTween.Hash("x", magnitude, "time", time, "delay", delay));
		}
		
		if(m_yAxis)
		{
			iTween.ShakeRotation(go, iTween.Hash("y", magnitude, "time", time, "delay", delay));
		}
	}
}

[System.Serializable]
public class CCameraFOV
{
	public float m_deltaFOV;
	
	public float m_moveTime;
	public float m_moveRevertTime;
	
	
	private Camera		m_mainCamera;
	
	public enum StepFOV
	{
		eNone,
		eApply,
		eRevert,
		eMax
	}
	private StepFOV		m_stepFOV;
	
	private float		m_t;
	private float		m_vel;
	private float		m_prevAddFOV;
	
	public void Init(GameObject go)
	{
		m_mainCamera = go.GetComponent<Camera>();

		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		m_stepFOV = StepFOV.eNone;
	}
	
	public void UpdateFOV()
	{
		if(m_stepFOV == StepFOV.eNone)
		{
			return;
		}
			
		
		// increase fov.
		if(m_stepFOV == StepFOV.eApply)
		{
			// m_vel is 1/moveTime, so m_t goes from 0 to 1 over moveTime seconds. For example, 0.5
			// s gives m_vel 2. With a time of zero or less, m_vel stays 0 and m_t never advances.
			m_t += m_vel * Time.deltaTime;
			if(m_t > 1.0f)
			{
				m_t = 1.0f;
			}
			
			float newFOV = Mathf.Lerp(0.0f, m_deltaFOV, m_t);
			
			// Only the increase since the last frame is added. With delta 10 and m_t going from
			// 0.3 to 0.5, newFOV is 5, prev is 3, so 2 is added. Once complete, the total added
			// equals m_deltaFOV.
			float addFOV = newFOV - m_prevAddFOV;
			
			AddFOV(addFOV);
			
			m_prevAddFOV = newFOV;
			
			
			// complete!
			if(m_t == 1.0f)
			{
				m_stepFOV = StepFOV.eNone;
				
				m_t = 0;
				m_vel = 0;
				m_prevAddFOV = 0;
			}

		}
		else if(m_stepFOV == StepFOV.eRevert)
		{
			m_t += m_vel * Time.deltaTime;
			if(m_t > 1.0f)
			{
				m_t = 1.0f;
			}
			
			float newFOV = Mathf.Lerp(0.0f, m_deltaFOV, m_t);
			
			float addFOV = newFOV - m_prevAddFOV;
			
			// Subtracts the same increments, so a full revert takes away m_deltaFOV in total.
			AddFOV(-addFOV);
			
			m_prevAddFOV = newFOV;
			
			
			// complete!
			if(m_t == 1.0f)
			{
				m_stepFOV = StepFOV.eNone;
				
				m_t = 0;
				m_vel = 0;
				m_prevAddFOV = 0;
			}
		}
	}
	
	public void ApplyNewFOV()
	{
		m_stepFOV = StepFOV.eApply;
		
		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		if(m_moveTime > 0)
		{
			m_vel = 1.0f / m_moveTime;
		}
	}
	
	public void RevertOriginFOV()
	{
		m_stepFOV = StepFOV.eRevert;
		
		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		if(m_moveRevertTime > 0)
		{
			m_vel = 1.0f / m_moveRevertTime;
		}
	}
	
	private void AddFOV(float fov)
	{
		m_mainCamera.fieldOfView += fov;
	}
}

[System.Serializable]
public class CCameraFOV_Trigger
{
	private float		m_deltaFOV;
	private float		m_moveTime;
	private float		m_moveRevertTime;
	
	
	private Camera		m_mainCamera;
	
	public enum StepFOV
	{
		eNone,
		eApply,
		eRevert,
		eMax
	}
	private StepFOV		m_stepFOV;
	
	private float		m_t;
	private float		m_vel;
	private float		m_prevAddFOV;
	
	public void Init(GameObject go)
	{
		m_mainCamera = go.GetComponent<Camera>();
		
		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		m_stepFOV = StepFOV.eNone;
	}
	
	public void UpdateFOV()
	{
		if(m_stepFOV == StepFOV.eNone)
		{
			return;
		}
			
		
		// increase fov.
		if(m_stepFOV == StepFOV.eApply)
		{
			m_t += m_vel * Time.deltaTime;
			if(m_t > 1.0f)
			{
				m_t = 1.0f;
			}
			
			float newFOV = Mathf.Lerp(0.0f, m_deltaFOV, m_t);
			
			float addFOV = newFOV - m_prevAddFOV;
			
			AddFOV(addFOV);
			
			m_prevAddFOV = newFOV;
			
			
			// complete!
			if(m_t == 1.0f)
			{
				m_stepFOV = StepFOV.eNone;
				
				m_t = 0;
				m_vel = 0;
				m_prevAddFOV = 0;
			}

		}
		else if(m_stepFOV == StepFOV.eRevert)
		{
			m_t += m_vel * Time.deltaTime;
			if(m_t > 1.0f)
			{
				m_t = 1.0f;
			}
			
			
			float newFOV = Mathf.Lerp(0.0f, m_deltaFOV, m_t);
			
			float addFOV = newFOV - m_prevAddFOV;
			
			AddFOV(-addFOV);
			
			m_prevAddFOV = newFOV;
			
			
			// complete!
			if(m_t == 1.0f)
			{
				m_stepFOV = StepFOV.eNone;
				
				m_t = 0;
				m_vel = 0;
				m_prevAddFOV = 0;
			}
		}
	}
	
	public void ApplyNewFOV(float moveTime, float deltaFOV)
	{
		m_stepFOV = StepFOV.eApply;
		
		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		m_deltaFOV = deltaFOV;
		m_moveTime = moveTime;
		if(m_moveTime > 0)
		{
			m_vel = 1.0f / m_moveTime;
		}
	}
	
	public void RevertOriginFOV(float moveTime)
	{
		if(m_stepFOV == StepFOV.eApply)
		{
			// Reverting in the middle of an apply undoes only what was applied so far. For
			// example, delta 10 cut off at 4 reverts 4.
			m_deltaFOV = m_prevAddFOV;
		}
		m_stepFOV = StepFOV.eRevert;
		
		m_t = 0;
		m_vel = 0;
		m_prevAddFOV = 0;
		
		m_moveRevertTime = moveTime;
		if(m_moveRevertTime > 0)
		{
			m_vel = 1.0f / m_moveRevertTime;
		}
	}
	
	private void AddFOV(float fov)
	{
		m_mainCamera.fieldOfView += fov;
	}
}


public class CCameraHelper : MonoBehaviour
{
	//------------------------------------
	public CCameraShake			m_cameraShake;
	public CCameraFOV_Trigger	m_cameraFOV_Trigger;
	
	public CCameraFOV			m_cameraFOV_Gear;
	//------------------------------------
		
  	void Awake()
	{
		iTween.Init(gameObject);
		
		m_cameraFOV_Gear.Init(gameObject);
		m_cameraFOV_Trigger.Init(gameObject);
	}
  
	void Update()
	{
		// Only the trigger tween is advanced here.
		m_cameraFOV_Trigger.UpdateFOV();	
	}
	
	public void CameraShake()
	{
		m_cameraShake.Shake(gameObject);
	}
	
	public void CameraShake(float magnitude, float time, float delay)
	{
		m_cameraShake.Shake(gameObject, magnitude, time, delay);
	}
	
	public void CameraFOV_Gear(bool active)
	{
		if(active)
		{
			m_cameraFOV_Gear.ApplyNewFOV();
		}
		else
		{
			m_cameraFOV_Gear.RevertOriginFOV();
		}
	}
	
	public void CameraFOV_Trigger(bool active, float moveTime, float deltaFOV)
	{
		if(active)
		{
			m_cameraFOV_Trigger.ApplyNewFOV(moveTime, deltaFOV);
		}
		else
		{
			// moveTime is used as the revert duration, and deltaFOV is ignored when reverting.
			m_cameraFOV_Trigger.RevertOriginFOV(moveTime);
		}
	}
}
