/*
 * Applies a zombie collision to the player. Each trigger entry runs HitEnemy, which skips zombies
 * whose trigger priority equals priorityThanMe and looks up the player's control. If an Adrenalin
 * enchant or time shield is active, the zombie explodes; otherwise the hit runs its FSM event,
 * layer change, gear release, rescue-buff check, life loss and combo reset. Both paths turn the
 * zombie's colliders off, and a normal hit also marks the zombie with eEnemyCollision priority.
 */
using AI;
using UnityEngine;
using PathologicalGames;

public class Trigger_EnemyCollision : MonoBehaviour
{
	public TriggerPriority.PriorityTrigger	priorityThanMe;

    public PlayMakerFSM     simpleAIFSM;
    public ZombieHelper     zombieHelper;      

    private Player_BasicControl  m_myBasicControl;

    void OnDestroy()
    {
        simpleAIFSM     = null;
        zombieHelper   = null;
        m_myBasicControl  = null;
    }

    void OnTriggerEnter(Collider other)
    {
        HitEnemy();
	}
	
	private void ResetAfterCollision()														//	combo ui 초기화 
	{
		ScoreManager.Instance.ResetComboCount();
	}

	public void Reused()
	{
	}

    public void HitEnemy()
    {
        // priorityThanMe is set per instance; when the zombie already carries that priority, this
        // trigger does nothing.
        if (zombieHelper.triggerPriority.Priority == priorityThanMe)
            return;

        PlayerDataBase_FieldChar aFieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        // Refreshed on every hit; if the field character data is missing, the control cached by an
        // earlier hit is kept.
        if (aFieldCharDB != null)
            m_myBasicControl = aFieldCharDB.m_fieldChar.m_components.m_myBasicControl;

        if (m_myBasicControl == null)
            return;

        // A shield absorbs the whole hit: the zombie dies and none of the player penalties below
        // run.
        if (ExplodeLifeBackByActionShield())
            return;
		
        simpleAIFSM.SendEvent("ENEMY COLLISION ON");
        ChangeLayerForMyPlayer();					//레이어 변경 	void ChangeLayerForMyPlayer()
        CheckGear();								//기어 	void CheckGear()
        CheckSkillBuff(Asset_Common.BuffType.eRescueSomeone);					//버프체크 : 구하기 void CheckSkillBuff(Asset_Common.BuffType buffType)
        // CheckKeepLife is evaluated first; true makes the life loss 0 instead of life_Zombie.
        CheckLife(CheckKeepLife());						//CheckLife	void CheckLife()
        ResetAfterCollision();					//	combo ui 초기화 

        // Colliders go off after all effects, so the zombie registers no further contacts until
        // ZombieHelper.Reused turns them back on.
        zombieHelper.EnableColliderList(false);
        zombieHelper.triggerPriority.Priority = TriggerPriority.PriorityTrigger.eEnemyCollision;		//	나를 발동
    } 
    private void ChangeLayerForMyPlayer()
    {
        m_myBasicControl.ChangeLayer(false);
    }

    private void CheckGear()
    {
        if (m_myBasicControl == null)
            return;

        m_myBasicControl.Gear_ReleaseGearForCrash();
    }

    private void CheckLife(bool keepLife)
    {
        if (m_myBasicControl == null)
            return;
		 
		// 로그 남기기. 
		DB_PlayScene.Instance.PlayLogInt(2/*CHARACTER_LOG*/, 0);//CH Collusion
		
        //player basic animation control
        if (LifeManager.Instance == null)
            return;

        // A true result plays DoDeathAnim2 with PostRunning set and may show the life-back
        // indicator; false sends the FSM death event instead.
        bool isPlayerDying      = LifeManager.Instance.CheckLife((!keepLife ? LifeManager.Instance.life_Zombie : 0), Asset_Common.ObjectType.eObstacle);
		if (isPlayerDying == true)
		{
			m_myBasicControl.myAnimControl.PostRunning	= true;
			m_myBasicControl.myAnimControl.DoDeathAnim2( true, false ); 
			
			//if do delegate return true, skip showing life back indicator
			if (m_myBasicControl.DoDelegateTutorial_AttackedByZombie() == false) {
                PlayerDataBase_FieldStage aFieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;

                if (aFieldStageDB != null && aFieldStageDB.m_fieldStage.DpStageDBKey <= Asset_Common.MaxStage_ShowLifeIndicator) {
                    UIPlayManager.Instance.LifeBackIndicator.Show();
                }
            }
		}
        else
        {
			m_myBasicControl.myAnimControl.SendFSMEvent_toDeathAnim();  //굴러 넘어지는 죽음 
		}

        //release sliding event
        if (m_myBasicControl.myController.m_goSlidingEvent)
            m_myBasicControl.myController.ReleaseForce_SlidingEvent();
    }

    private void CheckSkillBuff(Asset_Common.BuffType buffType)
    {
        if (m_myBasicControl == null)
            return;

        PlayerDataBase.Instance.m_fieldBotDB.CheckSkillBuff(buffType);
    }

    private bool CheckKeepLife()
    {
        return PlayerDataBase.Instance.m_fieldBotDB.IsKeepLife();
    }

    /// <summary>
    /// Adrenalin is checked before the time shield. Either one makes the zombie explode and returns
    /// true, so HitEnemy stops.
    /// </summary>
    private bool ExplodeLifeBackByActionShield()
    {
        if (DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.IsOn(Asset_Common.EnchantState_Adrenalin))
        {
            ExplodeLifeBack();
            return true;
        }

        if (LifeManager.Instance.HasTimeShield == false)
            return false;

        ExplodeLifeBack();
        return true;
    }

    private void ExplodeLifeBack()
    {
        simpleAIFSM.SendEvent("To Be Explode LifeBack");
        zombieHelper.EnableColliderList(false);

        zombieHelper.Call_DeathZombieFriendDelegate();

        // Attacker and hit type are recorded before scoring. With onlySingleScore false, the combo
        // is counted and the shield kill score is added.
        zombieHelper.m_attacker    = Asset_Common.Attaker.ePlayer;
        zombieHelper.m_hitType     = Asset_Common.AttackType.eShield;
        zombieHelper.DisplayHeadUpScore(false, false, Asset_Common.AttackType.eShield);

        if (m_myBasicControl)
            m_myBasicControl.SpawnImapctFX();

        PlayerDataBase.Instance.m_fieldMissionDB.CheckMission(Asset_Common.MissionType.eKillZombie);
        
        //log for Doing Alice up (Zombie killed)
        DB_PlayScene.Instance.PlayLog(2/*CHARACTER_LOG*/, 1);
        
		PlayManager.Instance.CameraShaking();
		
        // The time shield is stopped after this one use, and the combo is reset last, after the
        // kill was counted.
        LifeManager.Instance.ForcedStopActionTimeShield(true);
        ResetAfterCollision();
    }
}
