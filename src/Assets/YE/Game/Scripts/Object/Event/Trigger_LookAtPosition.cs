/*
 * Moves the main camera's look-at target up or down by m_deltaOffsetY over m_moveTime seconds once
 * the hero enters this trigger. OnTriggerEnter finds that transform through the player database
 * and sets the rate, direction and size of the move. Each Update then eases the offset in and adds
 * it to the target's current Y. Stop(true) pauses the move, and Clear ends it when the move
 * completes.
 */
using UnityEngine;

public class Trigger_LookAtPosition : MonoBehaviour 
{
	public float m_deltaOffsetY;

	public float m_moveTime;

	Transform m_mainCamLookAt;

	float m_vel;
	float m_t;

	float	m_prevAddY;

	float	m_absOffsetY;

	bool	m_dirUp;
	bool	m_active;					// CASE ON/OFF
	bool	m_stop;						// 카메라이동정지 or 시작

	Vector3	m_deltaPostion	=	Vector3.zero;

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		PlayerDataBase	playerDB	=	PlayerDataBase.Instance;

		if( playerDB == null )
			return;

		PlayerDataBase_FieldChar	fieldCharDB	=	playerDB.m_fieldCharDB;

		if( fieldCharDB == null )
			return;

		FieldChar					fieldChar	=	fieldCharDB.m_fieldChar;

		if( fieldChar == null )
			return;

		m_mainCamLookAt	=	fieldChar.m_components.m_myBasicControl.m_startSetupInner.m_mainCameraLookAt;

		if( m_mainCamLookAt == null )
			return;

		// With m_moveTime at zero or below, m_vel is not set here and keeps its last value, which
		// is zero at start and after Clear.
		if( m_moveTime > 0.0f ) 
		{
			// This is the rate of m_t per second; for example, a m_moveTime of 0.5 gives 2, so m_t
			// reaches 1 after half a second.
			m_vel = 1.0f / m_moveTime;
		}

		m_active			=	true;

		m_t					=	0.0f;

		m_prevAddY			=	0.0f;

		if( m_deltaOffsetY < 0.0f )
		{
			m_dirUp				=	false;

			m_absOffsetY		=	- m_deltaOffsetY;
		}
		else
		{
			m_dirUp				=	true;

			m_absOffsetY		=	m_deltaOffsetY;
		}

	}

	void Update()
	{
		if( m_mainCamLookAt == null )
			return;

		if( m_active	==	false )
			return;

		if( m_stop	==	true )
			return;

		m_t	+= m_vel*Time.deltaTime;

		if( m_t	>	1.0f )
			m_t	=	1.0f;

		float				addY			=	Mathf.Lerp( 0.0f, m_absOffsetY, m_t );

		// Only this frame's change is applied, so other movement of the target in the same frame
		// is kept. For example, with an offset of 2, m_t going from 0.3 to 0.5 moves the target by
		// 0.4.
		float				deltaAddY		=	addY - m_prevAddY;

		m_prevAddY	=	addY;

		m_deltaPostion	=	m_mainCamLookAt.position;

		float				addPosY			=	m_deltaPostion.y;

		if( m_dirUp == true )
		{
			addPosY+=	deltaAddY;
		}
		else
		{
			addPosY-=	deltaAddY;
		}

		m_deltaPostion.Set( m_deltaPostion.x, addPosY, m_deltaPostion.z );

		m_mainCamLookAt.position	=	m_deltaPostion;

		// The exact comparison holds because m_t is clamped to exactly 1.0 above.
		if( m_t	==	1.0f )
			Clear();
	}

	public void	Stop( bool stop )
	{
		m_stop	=	stop;
	}

	void Clear()
	{
		m_active			=	false;

		m_stop				=	false;

		m_t					=	0.0f;

		m_vel				=	0.0f;

		m_prevAddY			=	0.0f;

		m_deltaPostion		=	Vector3.zero;
	}
}
