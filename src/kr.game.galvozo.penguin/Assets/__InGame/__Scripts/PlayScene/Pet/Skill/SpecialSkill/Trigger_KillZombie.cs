/*
 * Grows an enabled sphere trigger's radius by 10 units per second up to m_maxChangeRange, and
 * keeps it at zero while the trigger is disabled. A zombie entering the trigger is sent an explode
 * event, moved to layer 17, stopped, credited to the bot and stripped of colliders. The entry then
 * counts toward the kill-zombie mission and writes a play log.
 */
using UnityEngine;

public class Trigger_KillZombie : MonoBehaviour
{
	public SphereCollider m_trigger = null;
	
	public float m_maxChangeRange = 4f;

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
				// From radius 0, the default maximum of 4 is reached after about 0.4 seconds.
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

	void OnTriggerEnter(Collider other)
	{
		ZombieTrampledHelper zombieHelper = other.gameObject.GetComponent<ZombieTrampledHelper>();
		
		if (zombieHelper)
		{
			zombieHelper.m_zombieHelper.m_fsmSimpleAI.SendEvent( "To Be Explode LifeBack" );
			zombieHelper.m_zombieHelper.gameObject.layer = 17;
			zombieHelper.m_zombieHelper.m_simpleAI.StopAll();
			zombieHelper.m_zombieHelper.m_deathAfterHit = true;
			zombieHelper.m_zombieHelper.m_attacker = Asset_Common.Attaker.eBot;
			zombieHelper.m_zombieHelper.m_hitType = Asset_Common.AttackType.eBot;
			zombieHelper.m_zombieHelper.Call_DeathZombieFriendDelegate();
			zombieHelper.m_zombieHelper.EnableColliderList(false);

			// <<<----[Add2.28]	
			PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
			if (fieldCharDB != null)
			{
				 zombieHelper.m_zombieHelper.DisplayHeadUpScore(false, fieldCharDB.m_fieldChar.m_components.m_myController.IsJumping(), Asset_Common.AttackType.eBot);
			}
			// >>>----[Add2.28]	
		}
		

		// Colliders without ZombieTrampledHelper stop here.
		if (!zombieHelper)
		{
			return;
		}

		PlayerDataBase.Instance.m_fieldMissionDB.CheckMission(Asset_Common.MissionType.eKillZombie);
		DB_PlayScene.Instance.PlayLog(2, 1);
		

		// Disabling the entering collider keeps the same zombie from being counted twice.
		other.gameObject.collider.enabled = false;
	}
}
