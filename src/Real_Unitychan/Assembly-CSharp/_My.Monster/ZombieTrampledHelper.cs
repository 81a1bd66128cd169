/*
 * Handles the player trampling a zombie. Unless the zombie's trigger priority already equals
 * priorityThanMe, it claims the trample priority, sends the hit event to the simple-AI FSM, and
 * stops every ZombieSimpleAI heartbeat. It then marks the zombie to die as a player trample kill,
 * disables its colliders, and records the score, mission and play log. Finally it gives the player
 * a crash jump, releases their gear, and switches their movement off for 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class ZombieTrampledHelper : MonoBehaviour
{
	public TriggerPriority.PriorityTrigger priorityThanMe;

	public ZombieHelper m_zombieHelper;

	public PlayMakerFSM m_simpleAIFSM;

	private void OnDestroy()
	{
		this.m_zombieHelper = null;
		this.m_simpleAIFSM = null;
	}

	/// <summary>
	/// isJumping is used only to choose how the score is displayed.
	/// </summary>
	public void Hit(bool isJumping)
	{
		if (this.CheckPriorityTrigger())
		{
			return;
		}
		this.m_simpleAIFSM.SendEvent("To Be Hit");
		this.m_zombieHelper.m_simpleAI.StopAll();
		this.m_zombieHelper.m_deathAfterHit = true;
		this.m_zombieHelper.m_attacker = Asset_Common.Attaker.ePlayer;
		this.m_zombieHelper.m_hitType = Asset_Common.AttackType.eTrample;
		this.m_zombieHelper.Call_DeathZombieFriendDelegate();
		this.m_zombieHelper.EnableColliderList(false);
		this.m_zombieHelper.DisplayHeadUpScore(false, isJumping, Asset_Common.AttackType.eTrample);
		PlayerDataBase.Instance.m_fieldMissionDB.CheckMission(Asset_Common.MissionType.eKillZombie);
		DB_PlayScene.Instance.PlayLog(2, 1);
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharDB != null)
		{
			FieldCharInstance components = fieldCharDB.m_fieldChar.m_components;
			components.m_myController.DoJump(CommonEnum.JUMP_STATE.eJumpState_CrashedJump);
			components.m_myBasicControl.Gear_ReleaseGearForCrash();
			base.StartCoroutine(this.yPreventInputWhenHitEnemy(components));
		}
	}

	/// <summary>
	/// The coroutine runs on this component, so movement control comes back only if this object
	/// stays active for the whole 0.1 second wait.
	/// </summary>
	private IEnumerator yPreventInputWhenHitEnemy(FieldCharInstance charComponents)
	{
		charComponents.m_myController.SetMoveControl(false, true);
		yield return new WaitForSeconds(0.1f);
		charComponents.m_myController.SetMoveControl(true, true);
		yield break;
	}

	private bool CheckPriorityTrigger()
	{
		// A match makes Hit return with no effect. Otherwise the priority is set to
		// eCollisionBeTrampled before any hit effects run.
		if (this.m_zombieHelper.triggerPriority.Priority == this.priorityThanMe)
		{
			return true;
		}
		this.m_zombieHelper.triggerPriority.Priority = TriggerPriority.PriorityTrigger.eCollisionBeTrampled;
		return false;
	}
}
