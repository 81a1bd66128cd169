/*
 * Runs a pet's rescue or resurrect skill for a field bot, and the cool time that gates it.
 * SetFieldBotOrder binds the pet to a field bot and, for a rescue buff, takes the reduced cool
 * time. CheckSkillBuff starts the RescueMaster or ResurrectMaster coroutine only when no action
 * and no cool time is running. Each action waits, moves the pet to the linked destination, kills
 * nearby zombies, restores the player, returns the pet to following and restarts the cool time.
 * Update drives both the movement and the countdown, which CheckHoldCoolTime pauses depending on
 * the player's state.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_ActionPerReCoolTime : MonoBehaviour
{
    public bool m_testCoolTime = false;

    public PetSkillHelper_MoveInfo m_petMoveInfo;
    public PetSkillHelper_PetInfo m_petInfo;

    public PetFX m_petFx;
    public PetFX m_petFx_Ready;

    /// <summary>
    /// Cool time in seconds; SetupBuff_RescueSomeone overwrites it with the field bot's reduced
    /// value.
    /// </summary>
    public float m_coolTime = 10.0f;
    public float m_waitRescueTime = 0.3f;
    public float m_waitActionTime = 0.06f;
    public float m_attackRange = 3.5f;
    public float m_sendFSMEventIntervalTime = 0.05f;
    /// <summary>
    /// Start time of the running cool time; -10 means none is running, and UpdateCoolTime,
    /// OnDisable and the expiry path all use that value.
    /// </summary>
    private float m_startT = -10.0f;

    [HideInInspector]
    public bool m_isReCoolTime = false;
    [HideInInspector]
    public bool m_isEnableAction = false;

    private Pet m_refPet = null;
    private Transform m_transformParent = null;
    /// <summary>
    /// Length of the current countdown: either the remainder after the head start from
    /// Beginning_StartCoolTime, or the full m_coolTime.
    /// </summary>
    private float m_tempCooTime = 0;
    /// <summary>
    /// While true, UpdateCoolTime pushes m_startT forward each frame so the countdown does not
    /// advance.
    /// </summary>
    private bool m_isHoldCoolTime = false;


    /// <summary>
    /// Caches the parent transform and its Pet component, so the skill object must be a child of
    /// the pet; StopFollowMaster retries the lookup if it fails here.
    /// </summary>
    private void Awake()
    {
        if (m_transformParent == null)
        {
            m_transformParent = transform.parent;
            m_refPet = m_transformParent.gameObject.GetComponent<Pet>();
            if (m_refPet == null)
            {
                Debug.LogError("[Error] 할당되지 않은 참조객체임 (PetSkill_ChangeEnergyItemPerCoolTime / Awake / m_refPet)");
            }
        }
    }

    private void OnDisable()
    {
        // Outside a play scene nothing is reset.
        if (GameState.IsPlayScene() == false)
        {
            return;
        }

        // Stops any running action or cool time coroutine, then clears every flag and leaves the
        // field bot with input enabled and no cool time, so a later enable starts clean.
        StopAllCoroutines();
        m_petMoveInfo.m_isMoveToDest = false;
        m_isReCoolTime = false;
        m_isEnableAction = false;

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot != null)
        {
            fieldBot.SetInputDisable(false);
            fieldBot.SetReCoolTime(false);
        }

        m_startT = -10.0f;
        m_tempCooTime = 0.0f;
        m_isHoldCoolTime = false;
    }

    private void Update()
    {
        // Moves the parent, which is the pet, toward the destination set by LinkMoveDestPoint
        // while an action has this flag set.
        if (m_petMoveInfo.m_isMoveToDest == true)
        {
            m_petMoveInfo.MoveToDestination(m_transformParent);
        }

        UpdateCoolTime();
    }

    /// <summary>
    /// Stores the order only if the field bot exists. A bot with no buff returns before the effects
    /// are spawned, and only the rescue buff type changes the cool time here.
    /// </summary>
    public void SetFieldBotOrder(CommonEnum.FIELDBOT_ORDER order)
    {
        FieldBot fieldBot = PlayerDataBase.Instance.m_fieldBotDB.GetFieldBot(order);
        if (fieldBot == null)
        {
            Debug.LogError("[Error] 참조된 필드봇 정보를 가져올 수 없음 (PetSkill_CreateItemPerCoolTime / SetFieldBotOrder)");
            return;
        }

        m_petInfo.m_fieldBotOrder = order;

        Buff buff = fieldBot.m_dpBotBuffData;
        if (buff == null)
        {
            return;
        }

        switch (buff.m_type)
        {
            case Asset_Common.BuffType.eRescueSomeone: SetupBuff_RescueSomeone(fieldBot); break;
        }

        // Both effects are created hidden; DoExitCoolTime later shows the ready effect, and
        // RescueMaster plays the action effect.
        m_petFx.SpawnFX();
        m_petFx.ShowFX(false);

        m_petFx_Ready.SpawnFX();
        m_petFx_Ready.ShowFX(false);
    }

    private void SetupBuff_RescueSomeone(FieldBot fieldBot)
    {
        // Takes the bot's cool time, then lets the buff data shorten it.
        m_coolTime = fieldBot.GetCoolTime();

        m_coolTime = GameDataBase.Instance.m_buffData.SubtractBotCooltime(m_coolTime);
    }

    // 이동 타겟 연결
    public void LinkMoveDestPoint(Transform link)
    {
        m_petMoveInfo.m_moveDestPoint = link;
    }

    /// <summary>
    /// Only the rescue and resurrect types start an action; any other type does nothing.
    /// </summary>
    public void CheckSkillBuff(Asset_Common.BuffType buffType)
    {
        switch(buffType)
        {
            case Asset_Common.BuffType.eRescueSomeone: SkillBuff_RescueMaster() ; break;
            case Asset_Common.BuffType.eResurrectSomeone: SkillBuff_ResurrectMaster(); break;
        }
    }

    /// <summary>
    /// Reports whether an action coroutine is running, but only for the resurrect type; every other
    /// type gets false.
    /// </summary>
    public bool IsActionEnable(Asset_Common.BuffType buffType)
    {
        switch (buffType)
        {
            case Asset_Common.BuffType.eResurrectSomeone: return m_isEnableAction;
        }

        return false;
    }

    /// <summary>
    /// Starts the action only if none is running, the bot still exists and no cool time is counting
    /// down.
    /// </summary>
    private void SkillBuff_RescueMaster()
    {
        if (m_isEnableAction == true)
            return;

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot == null)
            return;

        if (m_isReCoolTime == true)
            return;

        StartCoroutine("RescueMaster");
    }

    /// <summary>
    /// Same guards as SkillBuff_RescueMaster.
    /// </summary>
    private void SkillBuff_ResurrectMaster()
    {
        if (m_isEnableAction == true)
            return;

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot == null)
            return;

        if (m_isReCoolTime == true)
            return;

        StartCoroutine("ResurrectMaster");
    }

    private FieldBot GetFieldBotByOrder()
    {
        return PlayerDataBase.Instance.m_fieldBotDB.GetFieldBot(m_petInfo.m_fieldBotOrder);
    }

    /// <summary>
    /// Starts the first cool time partly charged, depending on the pet's bot order. With m_coolTime
    /// 10, the first bot charges 6 so 4 seconds remain, and the second charges 5 so 5 remain; any
    /// other order starts nothing.
    /// </summary>
    public void Beginning_StartCoolTime()
    {
        float chargingTime = 0.0f;

        if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot1)
        {
            chargingTime = m_coolTime * 0.6f;
        }
        else if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot2)
        {
            chargingTime = m_coolTime * 0.5f;
        }
        else
        {
            return;
        }

        m_refPet.StartChargingCoolTimeBar_Beginning(m_coolTime, chargingTime);
        m_tempCooTime = m_coolTime - chargingTime;

        // A nonzero value skips the 0.3 second wait in yStartCoolTime and keeps this shortened
        // m_tempCooTime.
        StartCoroutine("yStartCoolTime", m_tempCooTime);
    }

    public void StartCoolTime()
    {
        StartCoroutine("yStartCoolTime", 0.0f);
    }

    /// <summary>
    /// A zero argument means a full restart: after 0.3 seconds it sets the countdown to m_coolTime
    /// and restarts the bar. Any other value is only a signal that m_tempCooTime is already set; an
    /// m_coolTime of zero would also take the zero branch.
    /// </summary>
    private IEnumerator yStartCoolTime(float cooltime)
    {
        if (cooltime == 0.0f)
        {
            yield return new WaitForSeconds(0.3f);
            m_tempCooTime = m_coolTime;
            m_refPet.StartChargingCoolTimeBar(m_coolTime, true);
        }

        // Setting m_startT arms UpdateCoolTime, and m_isReCoolTime blocks new actions until
        // DoExitCoolTime runs.
        m_startT = Time.time;
        m_isReCoolTime = true;
        m_petFx_Ready.ShowFX(false);

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot != null)
        {
            fieldBot.SetReCoolTime(true);
        }
    }

    /// <summary>
    /// Runs once when the countdown ends: it allows actions again and shows the ready effect,
    /// playing sound only when the object has an audio component.
    /// </summary>
    private void DoExitCoolTime()
    {
        m_isReCoolTime = false;

        m_petFx_Ready.ShowFX(true);
        if (audio)
            m_petFx_Ready.PlaySound(audio);

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot != null)
        {
            fieldBot.SetReCoolTime(false);
        }
    }

    private void UpdateCoolTime()
    {
        // No cool time is running.
        if (m_startT == -10.0f)
            return;

        if (m_isHoldCoolTime == true)
        {
            // Shifting the start by the frame time freezes the elapsed time, so the cool time ends
            // later by the held duration; for example, held for 2 s of a 10 s cool time, it ends
            // 12 s after it started.
            m_startT += Time.deltaTime;
            CheckHoldCoolTime();
            return;
        }

        // Expired: resetting m_startT first ensures DoExitCoolTime runs only once.
        if (m_startT + m_tempCooTime <= Time.time)
        {
            m_startT = -10.0f;
            DoExitCoolTime();
            return;
        }

        CheckHoldCoolTime();
    }

    /// <summary>
    /// Decides whether the countdown is paused. A touch-down holds it; otherwise a standing player
    /// holds it, and a moving player releases it only when auto-running, or when the post-running
    /// and post-death flags are both set. With no character database or a null controller, the hold
    /// state is left as it is.
    /// </summary>
    private void CheckHoldCoolTime()
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB != null)
        {
            if (fieldStageDB.IsTouchDown == true)
            {
                m_isHoldCoolTime = true;
                m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
                return;
            }
        }

        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB != null)
        {
            Player_Controller myController = fieldCharDB.m_fieldChar.m_components.m_myController;
            if (myController == null)
                return;

            bool isMoving = myController.IsMoving();

            if (isMoving == false)
            {
                m_isHoldCoolTime = true;
                m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
                return;
            }

            bool isAutoRun = myController.isAutoRun;
            bool isRunningMyAnim = fieldCharDB.m_fieldChar.m_components.m_myAnimControl.PostRunning;
            bool isOnceDoPostDeath = fieldCharDB.m_fieldChar.m_components.m_myAnimControl.m_isOnceDoPostDeath;
            
            if (isAutoRun == true || (isRunningMyAnim == true && isOnceDoPostDeath == true))
            {
                m_isHoldCoolTime = false;
            }
            else
            {
                m_isHoldCoolTime = true;
            }
            
            m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
        }
    }

    /// <summary>
    /// Stops or resumes following through the Pet, fetching the Pet again if Awake found none;
    /// stopping also hides the ready effect.
    /// </summary>
    public void StopFollowMaster(bool isStop)
    {
        // 유아이 사라짐 및 잠시 플레이어에게서 멀어짐

        if (m_refPet == null)
        {
            m_refPet = m_transformParent.gameObject.GetComponent<Pet>();
        }

        if (m_refPet)
        {
            m_refPet.StopFollowMaster(isStop);
        }

        if (isStop == true)
        {
            m_petFx_Ready.ShowFX(false);
        }
    }

    /// <summary>
    /// Ends movement to the destination before resuming the follow.
    /// </summary>
    private void ReturnFollowMaster()
    {
        m_petMoveInfo.m_isMoveToDest = false;
        
        StopFollowMaster(false);
    }

    /// <summary>
    /// Full rescue sequence. It stops the cool time bar, locks the field bot's input, waits
    /// m_waitRescueTime and sends the pet to the destination. After m_waitActionTime it starts
    /// AttackZombie without waiting for it and plays the effect and sound. After
    /// returnFollowDelayTime it stands the player up running, returns the pet, unlocks input and
    /// restarts the full cool time.
    /// </summary>
    protected IEnumerator RescueMaster()
    {
        // 쿨 타임 바 멈춤
        m_refPet.EndChargingCoolTimeBar(m_coolTime, false, true);

        // Stays set for the whole sequence, so CheckSkillBuff ignores further requests.
        m_isEnableAction = true;

        FieldBot fieldBot = GetFieldBotByOrder();
        if (fieldBot != null)
        {
            fieldBot.SetInputDisable(true);
        }

        // 시간 대기
        yield return new WaitForSeconds(m_waitRescueTime);

        // 따라가기 중지
        StopFollowMaster(true);

        // 타겟으로 이동
        m_petMoveInfo.m_isMoveToDest = true;

        // 위치 도착시간 대기
        yield return new WaitForSeconds(m_waitActionTime);

        // 좀비 찾아서 모두 제거
        StartCoroutine("AttackZombie");

        // Sound, Fx
        m_petFx.PlayFX();
        if (audio)
        {
            m_petFx.PlaySound(audio);
        }

        // 따라가기 대기
        yield return new WaitForSeconds(m_petMoveInfo.returnFollowDelayTime);

        // 작업이 끝나면
        Rescue_Done();

        // 따라가기
        ReturnFollowMaster();

        if (fieldBot != null)
        {
            fieldBot.SetInputDisable(false);
        }

        // Started before m_isEnableAction is cleared; the coroutine's own 0.3 second wait runs
        // after that.
        StartCoroutine("yStartCoolTime", 0.0f);

        m_isEnableAction = false;
    }

    /// <summary>
    /// Same sequence as RescueMaster, but with no input lock and no action effect or sound, and the
    /// player stands up through Resurrect_Done.
    /// </summary>
    private IEnumerator ResurrectMaster()
    {
        // 쿨 타임 바 멈춤
        m_refPet.EndChargingCoolTimeBar(m_coolTime, false, true);

        m_isEnableAction = true;

        // 시간 대기
        yield return new WaitForSeconds(m_waitRescueTime);

        // 따라가기 중지
        StopFollowMaster(true);

        // 타겟으로 이동
        m_petMoveInfo.m_isMoveToDest = true;

        // 위치 도착시간 대기
        yield return new WaitForSeconds(m_waitActionTime);

        // 좀비 찾아서 모두 제거
        StartCoroutine("AttackZombie");

        // 따라가기 대기
        yield return new WaitForSeconds(m_petMoveInfo.returnFollowDelayTime);

        // 작업이 끝나면
        Resurrect_Done();

        // 따라가기
        ReturnFollowMaster();

        StartCoroutine("yStartCoolTime", 0.0f);

        m_isEnableAction = false;
    }

    /// <summary>
    /// Kills active zombies in the Zombie pool that lie within m_attackRange, skipping any already
    /// marked to die after a hit. Zombies out of range are skipped without a wait.
    /// </summary>
    private IEnumerator AttackZombie()
    {
        PathologicalGames.SpawnPool poolZombie = PathologicalGames.PoolManager.Pools["Zombie"];
        if (poolZombie == null)
            yield break;

        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB == null)
        {
            yield break;
        }

        Player_Controller myController = fieldCharDB.m_fieldChar.m_components.m_myController;
        if (myController == null)
        {
            yield break;
        }

        myController.CancleStopLifeBackTimer();
        
        // Captured once, so distances are measured from where the pet was when the attack began,
        // even though it may still be moving.
        Vector3 botPos = m_transformParent.position;
        Vector3 zombiePos = Vector3.zero;

        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        PlayMakerFSM zombieSimpleAIFSM = null;
        ZombieHelper zombieHelper = null;
        float dist = 0.0f;

        DB_PlayLog playLogDB = DB_PlayScene.Instance.m_PlayLogDB;

        foreach (Transform zombieTransform in poolZombie)
        {
            if (zombieTransform.gameObject.activeSelf == false)
            {
                continue;
            }

            GameObject zombie = zombieTransform.gameObject;
            zombieHelper = zombie.GetComponent<ZombieHelper>();
            // Zombies already marked are not processed or counted again.
            if (zombieHelper && zombieHelper.m_deathAfterHit == true)
            {
                continue;
            }

            zombieSimpleAIFSM = zombie.GetComponent<PlayMakerFSM>();
            if (zombieSimpleAIFSM)
            {
                zombiePos = zombieHelper.m_transform.position;
                dist = Vector3.Distance(botPos, zombiePos);
                if (dist > m_attackRange)
                {
                    continue;
                }

                // 강제로 폭발
                zombieSimpleAIFSM.SendEvent("To Be Explode LifeBack");

                // 레이어 설정
                zombie.layer = 17;

                // 애니메이션 & 이동 정지
                zombieHelper.m_simpleAI.StopAll();

                // 죽이기
                zombieHelper.m_deathAfterHit = true;
                zombieHelper.m_attacker = Asset_Common.Attaker.eBot;
                zombieHelper.EnableColliderList(false);

                zombieHelper.Call_DeathZombieFriendDelegate();

                // 임무 - 좀비 처치
                fieldMissionDB.CheckMission(Asset_Common.MissionType.eKillZombie);

                // 1.3 판당 플레이로그 추가
                playLogDB.PlayLog(2, 1);
            }
            else
            {
                DebugLog.GetInstance().Write(DebugLog.Type.Error, string.Format("[Error] AniEvent_LifeBack 호출에서 좀비({0})객체에 대한 FSM이 존재하지 않음 (PetSkill_ActionPerReCoolTime / AttackZombie)", zombie.name), null);
            }

            // The wait follows each handled zombie, including those without an FSM, so kills are
            // spread one per interval; with 0.05 s and 10 zombies in range, the loop takes about
            // half a second.
            yield return new WaitForSeconds(m_sendFSMEventIntervalTime);
        }
    }

    /// <summary>
    /// Restores the player's control values, stands them up into a run and switches their layer
    /// back; it does nothing without a character database.
    /// </summary>
    private void Rescue_Done()
    {
        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB == null)
        {
            return;
        }

        FieldCharInstance refChar = fieldCharDB.m_fieldChar.m_components;
        refChar.m_myAnimControl.Revert_PlayerBasicControlValue();
        refChar.m_myAnimControl.DidStandUpRun();
        refChar.m_myBasicControl.ChangeLayer(true);
    }

    /// <summary>
    /// Same as Rescue_Done, but stands the player up with DidStandUp instead of into a run.
    /// </summary>
    private void Resurrect_Done()
    {
        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB == null)
        {
            return;
        }

        FieldCharInstance refChar = fieldCharDB.m_fieldChar.m_components;
        refChar.m_myAnimControl.Revert_PlayerBasicControlValue();
        refChar.m_myAnimControl.DidStandUp();
        refChar.m_myBasicControl.ChangeLayer(true);
    }
}
