/*
 * Drives a delivery box whose collisions are decided by the other collider's tag. A sub-target hit
 * runs the NPC's sub action. A main-target hit runs the main action and hides the box. An NPC hit
 * starts a magnet action, but only when the delivery-master skill is on, and Update steps that
 * action through the enter, do and exit states. Reused switches the collider and renderer back on
 * and resets the rigidbody physics.
 */
using UnityEngine;

//--------------------------------------------------------
//-- 배달이벤트시 Wall에 부딛혔을 때 처리하는 트리거
//--------------------------------------------------------
public class Trigger_Delevery : MonoBehaviour
{
  public Transform deliveryBoxVisual;

  /// <summary>
  /// Created on the first magnet hit and kept for later hits.
  /// </summary>
  [System.NonSerialized]
  public Action_Magnet m_actionMagnet;
  [System.NonSerialized]
  public CommonEnum.ACTION_STEP m_actionStepMagnet;

  private Transform m_transform;
  /// <summary>
  /// Request flag: UpdateActionMagnet turns changes to this flag into step changes, one frame at a
  /// time.
  /// </summary>
  private bool m_isActiveActionMagnet;

  #region COMMON
  //---------------------------------------------------------------------
  private void Awake()
  {
    m_transform = transform;
  }
  //---------------------------------------------------------------------
  private void Update()
  {
    UpdateActionMagnet();
  }
  //---------------------------------------------------------------------
  private void OnTriggerEnter(Collider other)
  {
    // Tags are checked in this order. Each handled hit disables the other collider, so that target
    // reacts once.
    if (other.gameObject.CompareTag("YE_DELIVERY_SUBTARGET"))
    {
      HitSubTarget(other);
    }
    else if (other.gameObject.CompareTag("YE_DELIVERY_MAINTARGET"))
    {
      HitMainTarget(other);
    }
    else if (other.gameObject.CompareTag("YE_NPC"))
    {
      //Npc에 충돌했는데 자석 스킬이 없는 경우 return
      PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
      if (fieldCharDB == null) { return; }
      // Without the skill, the NPC collision does nothing and the NPC collider stays enabled.
      if (fieldCharDB.m_fieldCharSkill.IsDeliverMaster == false) { return; }

      HitMagnetTarget(other);
    }
  }
  //---------------------------------------------------------------------
  void OnDestroy()
  {
    deliveryBoxVisual = null;
    m_actionMagnet = null;
  }
  //---------------------------------------------------------------------
  public void Reused()
  {
    SwitchCollider(true);
    SwitchRenderer(true);
    InitRigidbodyInfo();
  }
  //---------------------------------------------------------------------
  private void InitRigidbodyInfo()
  {
    // Restores a falling, physics-driven body with interpolation.
    rigidbody.useGravity = true;
    rigidbody.isKinematic = false;
    rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
  }
  //---------------------------------------------------------------------
  private void SwitchCollider(bool isOn)
  {
    GetComponent<Collider>().enabled = isOn;
  }
  //---------------------------------------------------------------------
  private void SwitchRenderer(bool isOn)
  {
    if (deliveryBoxVisual == null) { return; }

    deliveryBoxVisual.gameObject.renderer.enabled = isOn;
  }
  //---------------------------------------------------------------------
  private void DoAnimDeliveryBox()
  {
    if (deliveryBoxVisual == null) { return; }

    PackedSprite packedSprite = deliveryBoxVisual.GetComponent<PackedSprite>();
    if (packedSprite)
    {
      packedSprite.DoAnim(0);
    }
    else
    {
      DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[버그] Trigger_Delevery : packedSprite == null");
    }
  }
  #endregion // COMMON

  //---------------------------------------------------------------------
  private void HitSubTarget(Collider other)
  {
    other.enabled = false;

    // Searches the collider's parent and all its children, so the NpcDelevery can sit on a sibling
    // of the collider that was hit.
    NpcDelevery npcDelevery = other.transform.parent.gameObject.GetComponentInChildren<NpcDelevery>() as NpcDelevery;
    if (npcDelevery)
    {
      npcDelevery.DoSubTargetAction();
    }
  }
  //---------------------------------------------------------------------
  private void HitMainTarget(Collider other)
  {
    NpcDelevery npcDelevery = other.transform.parent.gameObject.GetComponentInChildren<NpcDelevery>() as NpcDelevery;
    if (npcDelevery)
    {
      npcDelevery.DoMainTargetAction();
    }

    other.enabled = false;
    // The box stops interacting and is hidden until Reused turns both back on.
    SwitchCollider(false);
    SwitchRenderer(false);

    //강제종료
    if (m_actionMagnet != null) 
    { 
      // Only the flag is cleared here. The next UpdateActionMagnet then moves to eExit and calls
      // Exit.
      m_isActiveActionMagnet = false; 
    }
  }
  //---------------------------------------------------------------------
  private void HitMagnetTarget(Collider other)
  {
    if (m_actionMagnet == null) { m_actionMagnet = new Action_Magnet(); }

    m_isActiveActionMagnet = true;

    EnterActionMagnet(other);
    other.enabled = false;
  }
  //---------------------------------------------------------------------
  private void EnterActionMagnet(Collider other)
  {
    m_actionStepMagnet = CommonEnum.ACTION_STEP.eEnter;

    Transform targetTr = other.transform;
    m_actionMagnet.Enter(targetTr, m_transform, 0);
  }
  //---------------------------------------------------------------------
  private void UpdateActionMagnet()
  {
    // State trace: inactive with eNone does nothing; active with eNone moves to eEnter; inactive
    // with any other step is forced to eExit. eEnter only advances to eDo, so Do first runs on the
    // next frame. eExit calls Exit once and returns to eNone.
    if (m_isActiveActionMagnet == false && m_actionStepMagnet == CommonEnum.ACTION_STEP.eNone) { return; }
    if (m_isActiveActionMagnet == true && m_actionStepMagnet == CommonEnum.ACTION_STEP.eNone) 
    { m_actionStepMagnet = CommonEnum.ACTION_STEP.eEnter; }

    if (m_isActiveActionMagnet == false) 
    { m_actionStepMagnet = CommonEnum.ACTION_STEP.eExit; }

    switch (m_actionStepMagnet)
    {
      case CommonEnum.ACTION_STEP.eEnter:
        m_actionStepMagnet = CommonEnum.ACTION_STEP.eDo;
        break;
      case CommonEnum.ACTION_STEP.eDo:
        // Called every frame while the step stays eDo.
        m_actionMagnet.Do();
        break;
      case CommonEnum.ACTION_STEP.eExit:
        m_actionStepMagnet = CommonEnum.ACTION_STEP.eNone;
        m_actionMagnet.Exit();
        break;
    }
  }
}
