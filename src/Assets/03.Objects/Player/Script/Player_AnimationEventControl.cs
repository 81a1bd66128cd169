using UnityEngine;
using System.Collections;

using PathologicalGames;	// pool Manager


/// <summary>
/// 플레이어 AnimationEvent에서 직접 처리가 힘든 부분들은 여기서 처리
/// player_root에 붙어 있는 animation에서 이벤트가 호출 되는 경우만 여기 있어야 한다.
/// 플레이어의 액션FX에서 호출 되는 경우라면 require처리가 되어 있지 않으니 여기 있으면 안됨
/// 20160510
/// </summary>


public class Player_AnimationEventControl : MonoBehaviour
{
	// constand value
	public float lifeBackRange = 2.5f;
	public float sendFSMEventInterval = 0.05f;

	// cashed value - dataBase
	Player_Controller				m_myController;
	Player_AnimationControl			m_myAnimController;


	void Awake()
	{
		Transform parent = transform.parent;
		m_myController = parent.GetComponent<Player_Controller>();
		m_myAnimController = parent.GetComponent<Player_AnimationControl>();
	}




	///--->AnimationEvent: LifeBack
	IEnumerator AniEvent_LifeBack()
	{
		SpawnPool poolZombie = PoolManager.Pools["Zombie"];
		if(poolZombie == null) yield break;

		// hero pos
		Vector3 myHeroPos = transform.parent.position;
		Vector3 zombiePos = Vector3.zero;

		// field mission db - cashing
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;

		PlayMakerFSM zombieSimpleAIFSM = null;
		ZombieHelper zombieHelper = null;

		// play log db - cashing
		DB_PlayLog playLogDB = DB_PlayScene.Instance.m_PlayLogDB;


		foreach(Transform child in poolZombie)
		{
			// is zombie activated ?
			if(child.gameObject.activeSelf == false) continue;


			// cashing
			GameObject zombie = child.gameObject;

			zombieHelper = zombie.GetComponent<ZombieHelper>();
			// death after hit
			if(zombieHelper && zombieHelper.m_deathAfterHit) continue;

			// get zombieSimpleAI.cs
			zombieSimpleAIFSM = zombie.GetComponent<PlayMakerFSM>();
			if(zombieSimpleAIFSM)
			{
				// kill zombie based on my pos
				zombiePos = zombieHelper.m_transform.position;
				float dist = Vector3.Distance(myHeroPos, zombiePos);
				if(lifeBackRange < dist) continue;

				zombieSimpleAIFSM.SendEvent("To Be Explode LifeBack");	// death action

				zombie.layer = 17;
				zombieHelper.m_attacker = Asset_Common.Attaker.ePlayer;
				zombieHelper.m_hitType = Asset_Common.AttackType.eKick;
				zombieHelper.EnableColliderList(false);

				// illusion word
				zombieHelper.Call_DeathZombieFriendDelegate();

				// score num
				zombieHelper.DisplayHeadUpScore(false, m_myController.IsJumping(), Asset_Common.AttackType.eKick);

				// pd check mission
				fieldMissionDB.CheckMission(Asset_Common.MissionType.eKillZombie);
				playLogDB.PlayLog(2, 1);
			}

			// wait
			yield return new WaitForSeconds(sendFSMEventInterval);
		}

	}

	void AniEvent_LifeBack_Done()
	{
		// lifebag reverting
		m_myAnimController.Revert_PlayerBasicControlValue();
	}
	///<---AnimationEvent
	
}
