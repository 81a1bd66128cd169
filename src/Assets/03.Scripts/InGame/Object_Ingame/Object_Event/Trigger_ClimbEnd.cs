using System.Collections;
using UnityEngine;

/// <summary>
/// Ends a climb when the player enters. It releases gear, starts the climb jump toward warpEndPoint
/// using Trigger_ClimbJumpEvent values, marks the shared TriggerPriority as eClimbEnd and turns its
/// collider off. Outside the tutorial check, control returns to the player 0.3 seconds later.
/// Trigger_ClimbStart can swap this box to colliderCenter and colliderSize. Each play-scene enable
/// restores the original box, and each disable turns the collider back on and stops a pending
/// control coroutine.
/// </summary>
public class Trigger_ClimbEnd : MonoBehaviour {

    public TriggerPriority triggerPriority = null;
    public Trigger_ClimbJumpEvent climbJumpEvent = null;
    public Transform warpEndPoint = null;

    private BoxCollider thisBoxCollider = null;
    public Vector3 colliderCenter;
    public Vector3 colliderSize;

    private Vector3 colliderOriginCenter = Vector3.zero;
    private Vector3 colliderOriginSize = Vector3.zero;

    /// <summary>
    /// The original box is captured only on the first play-scene enable, so later enables restore
    /// that first shape rather than a swapped one.
    /// </summary>
    private bool isOneTime = false;

    void OnEnable()
    {
        if (!GameState.IsPlayScene())
            return;

        if (isOneTime == false)
        {
            thisBoxCollider = collider as BoxCollider;
            if (thisBoxCollider)
            {
                colliderOriginCenter = thisBoxCollider.center;
                colliderOriginSize = thisBoxCollider.size;
            }
            isOneTime = true;
        }

        if (thisBoxCollider)
        {
            thisBoxCollider.center = colliderOriginCenter;
            thisBoxCollider.size = colliderOriginSize;
        }
    }

    void OnDisable()
    {
        collider.enabled = true;
        // The coroutine is started by name, which lets StopCoroutine cancel it here by the same
        // name.
        StopCoroutine("ySetCanControl");
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        PlayerDataBase_FieldChar playerFieldData = PlayerDataBase.Instance.m_fieldCharDB;
        if (playerFieldData == null)
            return;
        FieldCharInstance instance = playerFieldData.m_fieldChar.m_components;

        if (instance.m_myBasicControl)
            instance.m_myBasicControl.Gear_ReleaseGearForCrash();

        if (instance.m_myAnimControl)
            instance.m_myAnimControl.DoClimbJumpEvent(  climbJumpEvent.jumpClimbInitalVelocity,
                climbJumpEvent.jumpClimbHeight_VerticalSpeedRatio, climbJumpEvent.jumpClimbHeight,
                climbJumpEvent.jumpClimbInAirVelocity, warpEndPoint.position);

        triggerPriority.Priority = TriggerPriority.PriorityTrigger.eClimbEnd;
            
        collider.enabled = false;

        if(!DB_PlayScene.Instance.m_TutorialDB.IsCheck)
            StartCoroutine("ySetCanControl");
    }

    private IEnumerator ySetCanControl()
    {
        yield return new WaitForSeconds(0.3f);

        // Player data is read again after the wait, since it may have gone in the meantime.
        PlayerDataBase_FieldChar playerFieldData = PlayerDataBase.Instance.m_fieldCharDB;
        if (playerFieldData == null)
            yield break;

        FieldCharInstance instance = playerFieldData.m_fieldChar.m_components;
        if (instance.m_myController)
            instance.m_myController.SetCanControl(true);
    }

    public void ChangeColliderScale()
    {
        // Does nothing until OnEnable has cached a box collider in the play scene.
        if (thisBoxCollider == null)
            return;

        thisBoxCollider.size = colliderSize;
        thisBoxCollider.center = colliderCenter;
    }
}
