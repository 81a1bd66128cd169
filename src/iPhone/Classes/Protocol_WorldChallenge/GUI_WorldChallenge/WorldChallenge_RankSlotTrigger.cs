/*
 * Moves m_Transform to m_PositionY[1] when a collider leaves this trigger below it, otherwise to
 * m_PositionY[0]. The parent is kept instantly transparent while anything stays inside and made
 * opaque again on exit.
 */
using UnityEngine;

public class WorldChallenge_RankSlotTrigger : MonoBehaviour
{
public WorldChallenge_RankSlotTrigger()
{
	
}

void OnTriggerExit( Collider other)
{
	Vector3 alocalPosition	= m_Transform.localPosition;
	alocalPosition.y		= other.transform.position.y < transform.position.y ? m_PositionY[1] : m_PositionY[0];
	
	m_Transform.localPosition	= alocalPosition;
	
	TweenAlpha.Begin( transform.parent.gameObject, 0.0f, 1.0f );
}

void OnTriggerStay( Collider other)
{
	TweenAlpha.Begin( transform.parent.gameObject, 0.0f, 0.0f );
}

public Transform m_Transform;
public float[]	m_PositionY;
};
