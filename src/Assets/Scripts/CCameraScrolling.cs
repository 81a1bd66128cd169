using UnityEngine;

/// <summary>
/// 메인 카메라 : 타겟(캐릭터)을 부드럽게 따라간다
/// </summary>
public class CCameraScrolling : MonoBehaviour
{
	public Transform target;

	// 타겟과의 거리 (z)
	public float distance = 15.0f;

	// 따라가는 시간
	public float smoothTimeX = 0.1f;
	public float smoothTimeY = 0.3f;

	// 스테이지별 카메라 높이
	[System.NonSerialized]
	public float addCamHeightOffset = 0.0f;

	private Transform m_transform;
	private CCameraTargetAttributes m_targetAttributes;

	private float m_addSmoothTimeX;
	private Vector3 m_velocity;
	private Vector3 m_stopDestPosition = Vector3.zero;

	/// <summary>
	/// 타겟을 놓은 뒤 카메라가 멈출 위치 (zero : 그 자리에 멈춤)
	/// </summary>
	public Vector3 StopDestPostion
	{
		get { return m_stopDestPosition; }
		set { m_stopDestPosition = value; }
	}

	void Awake()
	{
		m_transform = transform;
	}

	public void SetTarget(Transform newTarget, bool snap)
	{
		target = newTarget;
		m_targetAttributes = (target != null) ? target.GetComponentInChildren<CCameraTargetAttributes>() : null;

		m_addSmoothTimeX = 0.0f;
		m_velocity = Vector3.zero;

		if (snap && target != null)
		{
			m_transform.position = GetGoalPosition();
		}
	}

	/// <summary>
	/// 가로로 따라가는 시간을 늘린다 (카메라 컷 구간)
	/// </summary>
	public void AddSmoothTimeX(float addTime)
	{
		m_addSmoothTimeX += addTime;
	}

	void LateUpdate()
	{
		Vector3 position = m_transform.position;
		Vector3 goal;

		if (target != null)
		{
			goal = GetGoalPosition();
		}
		else if (m_stopDestPosition != Vector3.zero)
		{
			goal = m_stopDestPosition;
		}
		else
		{
			return;
		}

		position.x = Mathf.SmoothDamp(position.x, goal.x, ref m_velocity.x, Mathf.Max(0.0f, smoothTimeX + m_addSmoothTimeX));
		position.y = Mathf.SmoothDamp(position.y, goal.y, ref m_velocity.y, smoothTimeY);
		position.z = goal.z;

		m_transform.position = position;
	}

	private Vector3 GetGoalPosition()
	{
		float heightOffset = addCamHeightOffset;
		float distanceModifier = 1.0f;
		float lookAheadX = 0.0f;

		if (m_targetAttributes != null)
		{
			heightOffset += m_targetAttributes.heightOffset;
			distanceModifier = m_targetAttributes.distanceModifier;
			lookAheadX = m_targetAttributes.lookAheadX;
		}

		return target.position + new Vector3(lookAheadX, heightOffset, -distance * distanceModifier);
	}
}
