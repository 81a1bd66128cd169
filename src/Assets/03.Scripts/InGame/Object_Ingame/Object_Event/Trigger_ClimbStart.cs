using UnityEngine;

/// <summary>
/// Starts a climb when the player enters, unless another trigger has already claimed the shared
/// TriggerPriority. It releases gear, resets the animation state, plays the pre-climb jump and
/// turns off movement control. It then disables listed colliders, deactivates listed objects and
/// switches the linked Trigger_ClimbEnd to its alternate box.
/// </summary>
public class Trigger_ClimbStart : MonoBehaviour {

    public TriggerPriority triggerPriority = null;
    public Trigger_ClimbJumpEvent climbJumpEvent = null;
    public Transform[] activeOffList = null;
    public Transform[] postDisableBoxCollider = null;
    public Trigger_ClimbEnd climbEnd = null;

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        if (triggerPriority)
        {
            if (triggerPriority.Priority != TriggerPriority.PriorityTrigger.eNone)
                return;
            // The claim is made before the player checks below, so it holds even if they return
            // early.
            triggerPriority.Priority = TriggerPriority.PriorityTrigger.eClimbStart;
        }

        PlayerDataBase_FieldChar playerFieldData = PlayerDataBase.Instance.m_fieldCharDB;
        if (playerFieldData == null)
            return;

        Player_BasicControl playerBasicControl = playerFieldData.m_fieldChar.m_components.m_myBasicControl;

        if (playerBasicControl == null)
            return;

        playerBasicControl.Gear_ReleaseGearForCrash();
        playerBasicControl.myAnimControl.InitializedBeforeAction();
        playerBasicControl.myAnimControl.DoPreClimbJumpEvent
            (climbJumpEvent.jumpPreClimbHeight, 
                climbJumpEvent.jumpPreClimbHeight_VerticalSpeedRatio);
        playerBasicControl.myController.SetMoveControl(false, false);

        // Colliders are disabled before objects are deactivated, and the end box is resized last.
        PostDisableBoxCollider();
        PostActiveOff();
        PostChangeColliderScale();
    }

    private void PostActiveOff()
    {
        if (activeOffList.Length == 0)
            return;

        for (int i = 0, max = activeOffList.Length; i < max; ++i)
        {
            activeOffList[i].gameObject.SetActive(false);
        }
    }

    private void PostDisableBoxCollider()
    {
        if (postDisableBoxCollider.Length == 0)
            return;

        for (int i = 0, max = postDisableBoxCollider.Length; i < max; ++i)
        {
            postDisableBoxCollider[i].gameObject.collider.enabled = false;
        }
    }

    private void PostChangeColliderScale()
    {
        if (climbEnd)
            climbEnd.ChangeColliderScale();
    }
}
