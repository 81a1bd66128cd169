/*
 * Reacts only to hero-tagged colliders, reading this trigger's X position.
 */
using UnityEngine;

public class Trigger_RepositioningBG : MonoBehaviour 
{
	void OnTriggerEnter( Collider other )
	{
		if( !other.gameObject.CompareTag( "YE_HERO" ) )
			return;

		float posX = transform.position.x;
	}
}
