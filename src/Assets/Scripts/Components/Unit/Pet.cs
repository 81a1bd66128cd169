/*
 * Runs a pet that trails its master on screen, wires up the skill component on its children and
 * drives the head-up cooldown bar for it. Update eases the pet toward the master or the target
 * with SmoothDamp. LinkSkillTypeReference hands the skill the field bot order and a destination,
 * so SetFieldBotOrder and the spawner links must come first; StartBotActiveSkill then starts the
 * first cooldown. The active skills call StopFollowMaster to leave and rejoin the master.
 * Rejoining restarts the cooldown through RestartSkillTypeReference, which keeps the cycle going
 * until IsStopSkill is set.
 */
using UnityEngine;
using System.Collections;

public class Pet : MonoBehaviour
{
    /// <summary>
    /// While true, RestartSkillTypeReference does nothing, so the cooldown cycle stops after the
    /// current pass; Init clears it.
    /// </summary>
    public bool IsStopSkill { get; set; }
    /// <summary>
    /// Picks which single skill component LinkSkillTypeReference looks up among the children and
    /// which branch every skill call takes.
    /// </summary>
    public Asset_Common.BotSkillType m_skillType;

    public Transform m_spawnPointCoolTimeBar;

    [System.NonSerialized]
    public Transform m_followMaster, m_followTarget, m_followTargetItemSpawner, m_followTargetRescueSpawner;
    [System.NonSerialized]
    public bool m_isFollowMaster, m_isFollowTarget;

    [System.NonSerialized]
    public PetSkill_Passive m_petSkillType_Passive;
    [System.NonSerialized]
    public PetSkill_CreateItemPerCoolTime m_petSkillType_CreateItemPerCoolTime;
    [System.NonSerialized]
    public PetSkill_ActionPerCoolTime m_petSkillType_ActionPerCoolTime;
    [System.NonSerialized]
    public PetSkill_ActionPerReCoolTime m_petSkillType_ActionPerReCoolTime;

    [System.NonSerialized]
    public CommonEnum.FIELDBOT_ORDER m_fieldBotOrder;
    [System.NonSerialized]
    public UIPlay_HeadUp_CoolTime_Control m_uiCoolTimeBarControl;

    private Transform m_transform;
    /// <summary>
    /// SmoothDamp velocities carried between frames, kept per axis so X and Y ease at their own
    /// rates.
    /// </summary>
    private float m_xSmoothVelocity, m_ySmoothVelocity;
    /// <summary>
    /// X eases more slowly than Y (0.8 s against 0.2 s), so the pet matches its master's height
    /// sooner than its horizontal position.
    /// </summary>
    public float m_moveSmoothTimeX = 0.8f;
    public float m_moveSmoothTimeY = 0.2f;

    private void OnDestroy()
    {
        // Stops any pending Invoke calls before the component's references are dropped.
        CancelInvoke();
        m_spawnPointCoolTimeBar = null;
        m_followMaster = null;
        m_followTarget = null;
        m_followTargetItemSpawner = null;
        m_followTargetRescueSpawner = null;
        m_petSkillType_Passive = null;
        m_petSkillType_CreateItemPerCoolTime = null;
        m_petSkillType_ActionPerCoolTime = null;
        m_petSkillType_ActionPerReCoolTime = null;
        m_uiCoolTimeBarControl = null;
    }

    private void Start()
    {
        // Caches the transform for Follow; Update does not run before Start, so it is set before
        // any move.
        m_transform = transform;
    }

    private void Update()
    {
        // Without a master nothing moves, even when following the target is switched on.
        if (m_followMaster == null)
            return;

        if (m_isFollowMaster && !m_isFollowTarget)
            Follow(m_followMaster);

        if (m_isFollowTarget && !m_isFollowMaster)
            Follow(m_followTarget);
    }

    public void Init()
    {
        IsStopSkill = false;
    }

    public void SetFieldBotOrder(CommonEnum.FIELDBOT_ORDER order)
    {
        m_fieldBotOrder = order;
    }

    public void LinkMaster(Transform link)
    {
        m_followMaster = link;
    }

    public void LinkTarget(Transform link)
    {
        m_followTarget = link;
    }

    public void LinkTargetItemSpawner(Transform link)
    {
        m_followTargetItemSpawner = link;
    }

    public void LinkTargetRescueSpawner(Transform link)
    {
        m_followTargetRescueSpawner = link;
    }

    private void Follow(Transform target)
    {
        if (target == null)
            return;

        // Each axis is eased on its own; if either result is NaN the frame is skipped and the
        // position stays as it was.
        float y = Mathf.SmoothDamp(m_transform.position.y, target.position.y, ref m_ySmoothVelocity, m_moveSmoothTimeY);
        if (float.IsNaN(y))
            return;

        float x = Mathf.SmoothDamp(m_transform.position.x, target.position.x, ref m_xSmoothVelocity, m_moveSmoothTimeX);
        if (float.IsNaN(x))
            return;

        Vector3 pos = Vector3.zero;
        // Keeps the pet's own Z, so only X and Y follow the target.
        pos.Set(x, y, m_transform.position.z);
        m_transform.position = pos;
    }

    public void StartFollow(Asset_Common.StartFollowTimeYieldType type)
    {
        switch (type)
        {
            // Both spawn and action cases restart the same coroutine with a 0 s delay; stopping it
            // first stops an earlier run from also firing.
            case Asset_Common.StartFollowTimeYieldType.eSpawn:
                StopCoroutine("StartFollowDelayTime");
                StartCoroutine("StartFollowDelayTime", 0f);
                break;

            case Asset_Common.StartFollowTimeYieldType.eAction:
                StopCoroutine("StartFollowDelayTime");
                StartCoroutine("StartFollowDelayTime", 0f);
                break;
        }
    }

    private IEnumerator StartFollowDelayTime(float delayTime)
    {
        // After the wait, following the master is turned on and following the target is turned
        // off, so Update picks Follow(m_followMaster).
        yield return new WaitForSeconds(delayTime);
        m_isFollowMaster = true;
        m_isFollowTarget = false;
    }

    public void LinkSkillTypeReference()
    {
        // Only the component matching m_skillType is looked up; the other skill references stay
        // null, and the null checks elsewhere make those branches no-ops.
        switch(m_skillType)
        {
            case Asset_Common.BotSkillType.eActive_ItemPerCoolTime:
                m_petSkillType_CreateItemPerCoolTime = GetComponentInChildren<PetSkill_CreateItemPerCoolTime>();
                if(m_petSkillType_CreateItemPerCoolTime)
                {
                    m_petSkillType_CreateItemPerCoolTime.SetFieldBotOrder(this.m_fieldBotOrder);
                    // The item-based skills are sent to the item spawner, while the re-cooldown
                    // skill below is sent to the rescue spawner.
                    m_petSkillType_CreateItemPerCoolTime.LinkMoveDestPoint(m_followTargetItemSpawner);
                }
                else
                {
                    Debug.LogWarning("[경고] Pet : petSkillType_CreateItemPerCoolTime == null");
                }
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerCoolTime:
                m_petSkillType_ActionPerCoolTime = GetComponentInChildren<PetSkill_ActionPerCoolTime>();
                if (m_petSkillType_ActionPerCoolTime)
                {
                    m_petSkillType_ActionPerCoolTime.SetFieldBotOrder(m_fieldBotOrder);
                    m_petSkillType_ActionPerCoolTime.LinkMoveDestPoint(m_followTargetItemSpawner);
                }
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerRecoolTime:
                m_petSkillType_ActionPerReCoolTime = GetComponentInChildren<PetSkill_ActionPerReCoolTime>();
                if (m_petSkillType_ActionPerReCoolTime)
                {
                    m_petSkillType_ActionPerReCoolTime.SetFieldBotOrder(m_fieldBotOrder);
                    m_petSkillType_ActionPerReCoolTime.LinkMoveDestPoint(m_followTargetRescueSpawner);
                }
                break;

            case Asset_Common.BotSkillType.ePassive:
                m_petSkillType_Passive = GetComponentInChildren<PetSkill_Passive>();
                if (m_petSkillType_Passive)
                {
                    m_petSkillType_Passive.SetFieldBotOrder(m_fieldBotOrder);
                }
                break;
        }
    }

    /// <summary>
    /// With beginning true the skill starts with a pre-charged bar; with false it runs a full
    /// cooldown. The passive type has no cooldown and is ignored.
    /// </summary>
    public void RestartSkillTypeReference(bool beginning)
    {
        if (IsStopSkill)
            return;

        switch (m_skillType)
        {
            case Asset_Common.BotSkillType.eActive_ItemPerCoolTime:
                if (m_petSkillType_CreateItemPerCoolTime)
                {
                    if (beginning)
                        m_petSkillType_CreateItemPerCoolTime.Beginning_StartCoolTime();
                    else
                        m_petSkillType_CreateItemPerCoolTime.StartCoolTime();
                }
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerCoolTime:
                if (m_petSkillType_ActionPerCoolTime)
                {
                    if (beginning)
                        m_petSkillType_ActionPerCoolTime.Beginning_StartCoolTime();
                    else
                        m_petSkillType_ActionPerCoolTime.StartCoolTime();
                }
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerRecoolTime:
                if (m_petSkillType_ActionPerReCoolTime)
                {
                    if (beginning)
                        m_petSkillType_ActionPerReCoolTime.Beginning_StartCoolTime();
                    else
                        m_petSkillType_ActionPerReCoolTime.StartCoolTime();
                }
                break;
        }
    }

    public void StopFollowMaster(bool isStop)
    {
        // Resuming the follow also starts the next full cooldown, which is how an active skill
        // loops after it returns to its master.
        m_isFollowMaster = !isStop;
        if (m_isFollowMaster)
            RestartSkillTypeReference(false);
    }

    /// <summary>
    /// Only the re-cooldown skill type reacts to buffs; for other types this does nothing.
    /// </summary>
    public void CheckSkillBuff(Asset_Common.BuffType buffType)
    {
        switch (m_skillType)
        {
            case Asset_Common.BotSkillType.eActive_ActionPerRecoolTime:
                if (m_petSkillType_ActionPerReCoolTime)
                    m_petSkillType_ActionPerReCoolTime.CheckSkillBuff(buffType);
                break;
        }
    }

    /// <summary>
    /// Returns false for any other skill type or when the re-cooldown component was not found.
    /// </summary>
    public bool IsActionEnable(Asset_Common.BuffType buffType)
    {
        switch (m_skillType)
        {
            case Asset_Common.BotSkillType.eActive_ActionPerRecoolTime:
                if (m_petSkillType_ActionPerReCoolTime)
                    return m_petSkillType_ActionPerReCoolTime.IsActionEnable(buffType);
                break;
        }

        return false;
    }

    public void ReleaseFx()
    {
        // Only the passive skill owns an effect released here; the active types return without
        // doing anything.
        switch (m_skillType)
        {
            case Asset_Common.BotSkillType.eActive_ItemPerCoolTime:
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerCoolTime:
                break;

            case Asset_Common.BotSkillType.eActive_ActionPerRecoolTime:
                break;

            case Asset_Common.BotSkillType.ePassive:
                if (m_petSkillType_Passive)
                    m_petSkillType_Passive.m_petFx.DespawnFX();
                break;
        }
    }

    public void StartBotActiveSkill()
    {
        // With no cooldown bar bound, the first cooldown never starts, so the bar control must be
        // assigned before this is called.
        if (m_uiCoolTimeBarControl == null)
            return;

        RestartSkillTypeReference(true);
    }

    /// <summary>
    /// Shows the bar already filled to deltaValue out of totalValue, for the shortened first
    /// cooldown.
    /// </summary>
    public void StartChargingCoolTimeBar_Beginning(float totalValue, float deltaValue)
    {
        if (m_uiCoolTimeBarControl == null)
            return;

        m_uiCoolTimeBarControl.ShowHeadUpCoolTimeBar(true);
        m_uiCoolTimeBarControl.SetCoolTimeUpdateInfo(true);
        m_uiCoolTimeBarControl.SetCoolTimeBarValue(totalValue, deltaValue, true);
    }

    public void StartChargingCoolTimeBar(float totalValue, bool ascendingOrder = true)
    {
        if (m_uiCoolTimeBarControl == null)
            return;

        m_uiCoolTimeBarControl.ShowHeadUpCoolTimeBar(true);
        m_uiCoolTimeBarControl.SetCoolTimeUpdateInfo(true);
        // Ascending fills the bar from 0 up to totalValue; descending starts it full at
        // totalValue.
        if(ascendingOrder)
            m_uiCoolTimeBarControl.SetCoolTimeBarValue(totalValue, 0, true);
        else
            m_uiCoolTimeBarControl.SetCoolTimeBarValue(totalValue, totalValue, false);
    }

    public void EndChargingCoolTimeBar(float totalValue, bool showHold, bool ascedingOrder = true)
    {
        if (m_uiCoolTimeBarControl == null)
            return;

        // With showHold true the bar stays visible after the charge ends; otherwise it is hidden.
        if (!showHold)
            m_uiCoolTimeBarControl.ShowHeadUpCoolTimeBar(false);

        m_uiCoolTimeBarControl.SetCoolTimeUpdateInfo(false);
        // Ascending leaves the bar full at totalValue; descending leaves it at 0.
        if(ascedingOrder)
            m_uiCoolTimeBarControl.SetCoolTimeBarValue(totalValue, totalValue, true);
        else
            m_uiCoolTimeBarControl.SetCoolTimeBarValue(totalValue, 0, true);
    }

    public void HoldChargingCoolTimeBar(bool isHold)
    {
        if (m_uiCoolTimeBarControl == null)
            return;

        // Passes the hold state to the bar while the skill's cooldown is paused.
        m_uiCoolTimeBarControl.SetHoldCoolTime(isHold);
    }
}
