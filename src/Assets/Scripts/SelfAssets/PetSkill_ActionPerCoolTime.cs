/*
 * Runs an active pet skill on a repeating loop: cooldown, then a timed action, then a return to
 * the master. Update advances a cooldown timer that pauses while the player touches or the
 * character stops running. When the timer ends, the parent Pet stops following, moves to its
 * destination and turns on the trigger for the active time. It then comes back, and
 * Pet.StopFollowMaster(false) starts the next cooldown through StartCoolTime.
 */
using UnityEngine;
using System.Collections;

public class PetSkill_ActionPerCoolTime : MonoBehaviour
{
    public bool m_testCoolTime = false;

    private Pet m_refPet;
    private Transform m_transformParent;

    public float m_coolTime = 10f;
    public float m_activeTime = 3f;

    public PetSkillHelper_MoveInfo m_petMoveInfo;
    public PetSkillHelper_PetInfo m_petInfo;
    public SphereCollider m_trigger;
    public PetFX m_petFx;

    private float m_tempCooTime = 0;
    /// <summary>
    /// -10 marks "no cooldown running"; UpdateCoolTime ignores the timer while it holds this value.
    /// </summary>
    private float m_startT = -10.0f;
    private bool m_isHoldCoolTime = false;

    private void Awake()
    {
        if (m_transformParent == null)
        {
            m_transformParent = transform.parent;
            // The skill must sit directly under a GameObject that has a Pet, which receives the
            // bar updates and follow changes.
            m_refPet = m_transformParent.gameObject.GetComponent<Pet>();
            if (m_refPet == null)
                Debug.LogError("[Error] 할당되지 않은 참조객체임 (PetSkill_ChangeEnergyItemPerCoolTime / Awake / m_refPet)");
        }

        if (m_trigger)
            EnableSkillTrigger(false);
        else
            Debug.LogError("[Error] 할당되지 않은 참조객체임 (PetSkill_ChangeEnergyItemPerCoolTime / Awake / m_triggerCollider)");
    }

    private void OnDisable()
    {
        // Outside the play scene the state is not reset.
        if (!GameState.IsPlayScene())
            return;

        // Returns the skill to idle: no coroutines, trigger off, no destination move and no
        // running timer.
        StopAllCoroutines();
        EnableSkillTrigger(false);
        m_petMoveInfo.m_isMoveToDest = false;
        m_startT = -10f;
        m_tempCooTime = 0;
        m_isHoldCoolTime = false;
    }

    private void Update()
    {
        if(m_petMoveInfo.m_isMoveToDest)
            m_petMoveInfo.MoveToDestination(m_transformParent);

        UpdateCoolTime();
    }

    public void SetFieldBotOrder(CommonEnum.FIELDBOT_ORDER order)
    {
        FieldBot fieldBot = PlayerDataBase.Instance.m_fieldBotDB.GetFieldBot(order);
        if (fieldBot == null)
        {
            Debug.LogError("[Error] 참조된 필드봇 정보를 가져올 수 없음 (PetSkill_CreateItemPerCoolTime / SetFieldBotOrder)");
            return;
        }

        // If the field bot lookup fails, the order is not stored and the defaults of 10 s cooldown
        // and 3 s active time stay.
        m_petInfo.m_fieldBotOrder = order;
        Buff botBuff = fieldBot.m_dpBotBuffData;
        if (botBuff == null)
            return;

        // Both buff types set the same timings; any other buff type keeps the current ones but
        // still spawns the effect. A null buff returns before the effect is spawned.
        switch (botBuff.m_type)
        {
            case Asset_Common.BuffType.eChangeEnergyItem:
                SetupBuff_ChangeEnergyItem(fieldBot);
                break;

            case Asset_Common.BuffType.eDestroySomething:
                SetupBuff_DestroySomething(fieldBot);
                break;
        }

        m_petFx.SpawnFX();
        m_petFx.ShowFX(false);
    }

    private void SetupBuff_ChangeEnergyItem(FieldBot fieldBot)
    {
        m_coolTime = fieldBot.GetCoolTime();
        // The base cooldown from the field bot is then reduced by SubtractBotCooltime.
        m_coolTime = GameDataBase.Instance.m_buffData.SubtractBotCooltime(m_coolTime);
        m_activeTime = fieldBot.m_dpBotBuffData.m_activeTime;
    }

    private void SetupBuff_DestroySomething(FieldBot fieldBot)
    {
        m_coolTime = fieldBot.GetCoolTime();
        m_coolTime = GameDataBase.Instance.m_buffData.SubtractBotCooltime(m_coolTime);
        m_activeTime = fieldBot.m_dpBotBuffData.m_activeTime;
    }

    public void LinkMoveDestPoint(Transform link)
    {
        m_petMoveInfo.m_moveDestPoint = link;
    }

    public void Beginning_StartCoolTime()
    {
        float beginningTime = 0;
        // The first cooldown is shortened by field bot slot. For example, with a 10 s cooldown,
        // eFieldBot1 pre-fills 6 s and waits 4 s, and eFieldBot2 pre-fills 5 s and waits 5 s. Any
        // other slot returns with no timer started.
        if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot1)
            beginningTime = m_coolTime * 0.6f;
        else if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot2)
            beginningTime = m_coolTime * 0.5f;
        else
            return;

        m_refPet.StartChargingCoolTimeBar_Beginning(m_coolTime, beginningTime);
        m_tempCooTime = m_coolTime - beginningTime;
        m_startT = Time.time;
    }

    public void StartCoolTime()
    {
        StartCoroutine("yStartCoolTime");
    }

    private IEnumerator yStartCoolTime()
    {
        // Waits 0.3 s before the full cooldown starts.
        yield return new WaitForSeconds(0.3f);
        m_tempCooTime = m_coolTime;
        m_refPet.StartChargingCoolTimeBar(m_tempCooTime);

        m_startT = Time.time;
    }

    private void UpdateCoolTime()
    {
        if (m_startT == -10.0f)
            return;

        // While held, the start time moves forward by each frame's delta, so the elapsed time
        // stands still. For example, a 1 s hold turns a 10 s cooldown into 11 s of real time.
        if (m_isHoldCoolTime)
        {
            m_startT += Time.deltaTime;
            CheckHoldCoolTime();
            return;
        }

        if (m_startT + m_tempCooTime <= Time.time)
        {
            // The sentinel is reset before the action starts, so the expiry is handled only once.
            m_startT = -10.0f;
            DoExitCoolTime();
        }
        else
            CheckHoldCoolTime();
    }

    private void CheckHoldCoolTime()
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB != null)
        {
            // A touch holds the cooldown before the character state is even checked.
            if (fieldStageDB.IsTouchDown)
            {
                m_isHoldCoolTime = true;
                m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
                return;
            }
        }

        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB != null)
        {
            FieldCharInstance fcInstance = fieldCharDB.m_fieldChar.m_components;
            // With no controller the hold state is left as it was.
            if (fcInstance.m_myController == null)
                return;

            bool isMoving = fcInstance.m_myController.IsMoving();
            if (!isMoving)
            {
                m_isHoldCoolTime = true;
                m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
                return;
            }

            bool isAutoRun = fcInstance.m_myController.isAutoRun;
            bool postRunning = fcInstance.m_myAnimControl.PostRunning;
            bool isPostDeath = fcInstance.m_myAnimControl.m_isOnceDoPostDeath;
            // The cooldown runs during auto-run, or when post-running and post-death are both set;
            // otherwise it is held.
            if (isAutoRun || (!isAutoRun && postRunning && isPostDeath))
                m_isHoldCoolTime = false;
            else
                m_isHoldCoolTime = true;

            m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
        }
    }

    private void DoExitCoolTime()
    {
        m_refPet.EndChargingCoolTimeBar(m_tempCooTime, false);

        // The Pet's own follow is switched off first, then Update drives the parent toward the
        // destination point.
        StopFollowMaster(true);
        m_petMoveInfo.m_isMoveToDest = true;

        StartCoroutine("yStartActiveTime");
    }

    private IEnumerator yStartActiveTime()
    {
        // The trigger is on only during the active time, and the bar counts down from m_activeTime
        // when it is positive.
        EnableSkillTrigger(true);
        if (m_activeTime > 0)
            m_refPet.StartChargingCoolTimeBar(m_activeTime, false);

        yield return new WaitForSeconds(m_activeTime);
        if(m_activeTime > 0)
            m_refPet.EndChargingCoolTimeBar(m_activeTime, false, false);

        EnableSkillTrigger(false);
        // Waits returnFollowDelayTime after the trigger turns off before following the master
        // again.
        yield return new WaitForSeconds(m_petMoveInfo.returnFollowDelayTime);
        ReturnFollowMaster();
    }

    private void ReturnFollowMaster()
    {
        m_petMoveInfo.m_isMoveToDest = false;
        StopFollowMaster(false);
    }

    private void StopFollowMaster(bool stopFollow)
    {
        // Finds the Pet again if the reference is missing, for example when Awake found none.
        if (m_refPet == null)
            m_refPet = m_transformParent.gameObject.GetComponent<Pet>();

        if (m_refPet)
            m_refPet.StopFollowMaster(stopFollow);

        if (stopFollow)
        {
            m_petFx.ShowFX(true);

            // The skill's effect and sound play only while it is away from its master.
            if (audio)
                m_petFx.PlaySound(audio);
        }
        else
        {
            m_petFx.ShowFX(false);

            if (audio)
                audio.Stop();
        }
    }

    private void EnableSkillTrigger(bool enabled)
    {
        if (m_trigger == null)
            return;

        m_trigger.enabled = enabled;
        m_trigger.radius = 0;
    }
}
