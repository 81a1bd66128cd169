using UnityEngine;

/// <summary>
/// Catches a diving player on a grip; the trigger sits under a Grip_BasicController and reads that
/// parent's offsets and timings. When a YE_HERO_GRIP collider enters, it acts only if the player is
/// jumping with a diving jump and gear does not ban diving. It then snaps the player to the grip,
/// sets the run speed return, starts the pre-catch jump, schedules the catch time on the parent and
/// marks the area event as active.
/// </summary>
public class Trigger_CatchJumpEvent : MonoBehaviour {

    /// <summary>
    /// Set true after a catch; within this class, only Start sets it back to false.
    /// </summary>
    [System.NonSerialized]
    public bool isActiveSending = false;

    private Grip_BasicController parentsGripController;
    private Transform m_transformParent;

    public AnimationManager.PlayerAnimationID animationID = AnimationManager.PlayerAnimationID.CASE_CATCH;

    void Start()
    {
        // The parent is cached at Start, so the trigger must stay under the grip object.
        m_transformParent = transform.parent;
        parentsGripController = m_transformParent.GetComponent<Grip_BasicController>();
        isActiveSending = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO_GRIP"))
            return;

        PlayerDataBase_FieldChar playerDataField = PlayerDataBase.Instance.m_fieldCharDB;

        if (playerDataField == null)
            return;
        FieldCharInstance charInst = playerDataField.m_fieldChar.m_components;
        if (charInst.m_myController == null)
            return;
        if (charInst.m_myController.IsJumping() == false)
            return;
        if (charInst.m_myBasicControl.Gear_Ban_Dive() == true)
            return;
        if (!charInst.m_myController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eDivingJump))
            return;
        // Position and speed are reset before the pre-catch jump starts.
        ResetTriggerEvent(charInst);
        DoTriggerEvent(charInst);
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.CompareTag("YE_HERO_GRIP"))
            return;
    }

    private void ResetTriggerEvent(FieldCharInstance charInst)
    {
        Reset_PlayerPosition(charInst);
        Reset_PlayerMoveSpeed(charInst);
    }

    private void DoTriggerEvent(FieldCharInstance charInst)
    {
        Play_PreCatchJumpAnimation(charInst);
        Start_DelayTimeForCatchJump();

        isActiveSending = true;
        DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent = true;
    }

    private void Play_PreCatchJumpAnimation(FieldCharInstance charInst)
    {
        charInst.m_myBasicControl.myController.DoJump(CommonEnum.JUMP_STATE.eJumpState_PreCatchJump);
    }

    private void Reset_PlayerPosition(FieldCharInstance charInst)
    {
        // The player lands at the grip position plus distX and distY, keeping its own z: a grip at
        // (10, 4) with offsets (1, -2) gives (11, 2).
        float playerPosX = m_transformParent.position.x + parentsGripController.distX;
        float playerPosY = m_transformParent.position.y + parentsGripController.distY;
        float playerPosZ = charInst.m_myController.m_transform.position.z;

        Vector3 playerPosition = Vector3.zero;
        playerPosition.Set(playerPosX, playerPosY, playerPosZ);

        charInst.m_myController.m_transform.position = playerPosition;
    }

    private void Reset_PlayerMoveSpeed(FieldCharInstance charInst)
    {
        // Passes the grip's return time and ratio, plus the player's pre-catch move speed.
        charInst.m_myBasicControl.myController.Set_ReturnTime_JumpSwingArea
                        (
                            parentsGripController.runSpeedChangeReturnTime,
                            parentsGripController.runSpeedChangeRatio,
                            charInst.m_myBasicControl.myController.movement.constPreCatchJumpMoveSpeed
                        );
    }

    private void Start_DelayTimeForCatchJump()
    {
        // Catch time is now plus the return time scaled by the reserve interval: at time 20 with
        // return 0.5 and interval 2, it is 21.
        parentsGripController.delayTime_CatchJump = Time.time + parentsGripController.runSpeedChangeReturnTime * parentsGripController.catchJumpReserveInterval;
    }
}
