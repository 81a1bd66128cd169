/*
 * Handles a fall zone. When the hero enters, the zone claims the shared TriggerPriority slot,
 * force-releases the hero's gear, and asks LifeManager whether the hero can pay this zone's life
 * cost. If the cost is paid, the hero plays a crash-landing animation and keeps going; if not, the
 * death animation plays. Start loads the life cost by LifeCountType and applies the pre lists
 * once. After each entry the post lists toggle objects and colliders, and a coroutine switches one
 * collider set off for enableWaitTime, then back on, and then releases the priority slot.
 */
using UnityEngine;
using System.Collections;

//---------------------------------------------------------
//-- 추락구간트리거
//---------------------------------------------------------
public class Trigger_CrashArea : MonoBehaviour
{
  #region VARIABLES
  public TriggerPriority triggerPriority;
  public TriggerPriority.PriorityTrigger priorityThanMe;

  public bool postRunning;
  public LifeCountType lifeCountType;


  public Transform[] preActiveOffList;
  public Transform[] postActiveOnList;
  public Transform[] postActiveOffList;

  public Transform[] preDisableCollider;
  public Transform[] postDisableBoxCollider;
  public Transform[] postEnableListByCoroutine;

  public float crashVerticalSpeedRatio = 1.2f;
  public float enableWaitTime = 0.5f;

  public bool hasSlideTrigger;
  public Trigger_ClimbEnd climbEnd;

  /// <summary>
  /// The cost is read once in Start from the LifeManager field that matches lifeCountType; it stays
  /// 0 for eLife_None.
  /// </summary>
  private int storeLifeCount;
  #endregion // VARIABLES


  #region ENUM
  public enum LifeCountType
  {
    eLife_None = 0,
    eLife_PassArea,
    eLife_ClimbArea,
    eLife_AirWallArea
  }
  #endregion // ENUM



  #region INTERNAL_METHODS
  //.......................................................
  private void Start()
  {
    //lifeCount field load
    switch (lifeCountType)
    {
      case LifeCountType.eLife_PassArea:
        storeLifeCount = LifeManager.Instance.life_triggerPassArea;
        break;
      case LifeCountType.eLife_ClimbArea:
        storeLifeCount = LifeManager.Instance.life_triggerClimbArea;
        break;
      case LifeCountType.eLife_AirWallArea:
        storeLifeCount = LifeManager.Instance.life_triggerAirWallArea;
        break;
    }

    //init
    PreActiveOff();
    // Start runs once per component, so the pre lists are applied when the zone first starts, not
    // on every entry.
    PreDisableCollider();
  }

  //.......................................................
  private void OnEnable()
  {
    // Re-arms this zone's own collider every time the object is enabled.
    GetComponent<Collider>().enabled = true;
  }

  //.......................................................
  private void OnTriggerEnter(Collider other)
  {
    if (other.CompareTag("YE_HERO") == false) { return; }

    //pre execpt checking
    if (triggerPriority)
    {
      // Another trigger already holds the shared priority, so this entry is ignored. Otherwise
      // this zone claims it as eCrashArea, and only the coroutine below resets it to eNone.
      if (triggerPriority.Priority != TriggerPriority.PriorityTrigger.eNone) { return; }

      //copy priority
      triggerPriority.Priority = TriggerPriority.PriorityTrigger.eCrashArea;
    }

    //value
    PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
    if (fieldCharDB == null) { return; }

    FieldCharInstance fieldChar = fieldCharDB.m_fieldChar.m_components;

    //gear control
    fieldChar.m_myGearControl.ForcedReleaseGear();

    //life, death check
    bool lifeVal = CheckLife();
    // A true result means the life cost was accepted and the hero lands and continues. A false
    // result sends the hero into death.
    if (lifeVal)
    {
      DoLifeOn(fieldChar.m_myAnimControl);
    }
    else
    {
      DoLifeOff(fieldChar.m_myAnimControl);
    }

    //post 
    PostWork_TriggerEnter();
  }
  //.......................................................
  private bool CheckLife()
  {
    DB_PlayScene.Instance.PlayLogInt(0, 0);
    return LifeManager.Instance.CheckLife(storeLifeCount, Asset_Common.ObjectType.eObstacle);
  }
  /// <summary>
  /// 생명력 부족으로 인한 사망
  /// </summary>
  private void DoLifeOff(Player_AnimationControl myAnimControl)
  {
    //death
    myAnimControl.DoDeathAnim2(false, false); //isRightSide, isGoingCrash
    // Cleared on death, whereas DoLifeOn copies this zone's hasSlideTrigger to the animation
    // control.
    myAnimControl.hasSlideTrigger = false;
  }
  /// <summary>
  /// 연속성 유지로 추락이 아닌 착지 모드
  /// </summary>
  /// <param name="myAnimControl"></param>
  private void DoLifeOn(Player_AnimationControl myAnimControl)
  {
    //running anim
    myAnimControl.DoCrashAnim(postRunning, crashVerticalSpeedRatio);
    // postRunning and crashVerticalSpeedRatio are passed straight to the crash animation.
    myAnimControl.hasSlideTrigger = hasSlideTrigger;
  }
  //.......................................................
  private void PostWork_TriggerEnter()
  {
    // Order matters for an object listed twice: if it is in both postActiveOnList and
    // postActiveOffList, it ends inactive.
    PostActiveOn();
    PostActiveOff();
    PostDisableBoxCollider();
    StartCoroutine_PostEnableOnOffBoxColliderList();
    PostChangeColliderScale();
  }
  //.......................................................
  private void PreActiveOff()
  {
    for (int i = 0, imax = preActiveOffList.Length; i < imax; i++)
    {
      preActiveOffList[i].gameObject.SetActive(false);
    }
  }
  private void PostActiveOn()
  {
    for (int i = 0, imax = postActiveOnList.Length; i < imax; i++)
    {
      postActiveOnList[i].gameObject.SetActive(true);
    }
  }
  private void PostActiveOff()
  {
    for (int i = 0, imax = postActiveOffList.Length; i < imax; i++)
    {
      postActiveOffList[i].gameObject.SetActive(false);
    }
  }
  private void PreDisableCollider()
  {
    for (int i = 0, imax = preDisableCollider.Length; i < imax; i++)
    {
      preDisableCollider[i].GetComponent<Collider>().enabled = false;
    }
  }
  private void PostDisableBoxCollider()
  {
    for (int i = 0, imax = postDisableBoxCollider.Length; i < imax; i++)
    {
      postDisableBoxCollider[i].GetComponent<Collider>().enabled = false;
    }
  }
  //.......................................................
  private void StartCoroutine_PostEnableOnOffBoxColliderList()
  {
    // With an empty list no coroutine starts. The priority reset at the end of that coroutine then
    // does not happen from this component.
    if (postEnableListByCoroutine.Length == 0) { return; }

    StartCoroutine(PostEnableOnOffBoxColliderListByCoroutine());
  }

  private IEnumerator PostEnableOnOffBoxColliderListByCoroutine()
  {
    for (int i = 0, imax = postEnableListByCoroutine.Length; i < imax; i++)
    {
      postEnableListByCoroutine[i].GetComponent<Collider>().enabled = false;
    }

    // The wait is in scaled game time. If this object is deactivated during the wait, Unity stops
    // the coroutine, so these colliders stay off and the priority stays claimed.
    yield return new WaitForSeconds(enableWaitTime);

    for (int i = 0, imax = postEnableListByCoroutine.Length; i < imax; i++)
    {
      postEnableListByCoroutine[i].GetComponent<Collider>().enabled = true;
    }

    //reset priority
    if (triggerPriority)
    {
      triggerPriority.Priority = TriggerPriority.PriorityTrigger.eNone;
    }
  }
  //.......................................................
  private void PostChangeColliderScale()
  {
    // Only zones linked to a Trigger_ClimbEnd resize its collider after entry.
    if (climbEnd)
    {
      climbEnd.ChangeColliderScale();
    }
  }
  #endregion // INTERNAL_METHODS
}
