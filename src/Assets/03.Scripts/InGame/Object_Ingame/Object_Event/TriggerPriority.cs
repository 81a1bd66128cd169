using UnityEngine;

/// <summary>
/// Records which trigger has claimed this object. Trigger_ClimbStart only proceeds while it is
/// eNone, and each enable resets it so a reused object starts unclaimed.
/// </summary>
public class TriggerPriority : MonoBehaviour {

    public enum PriorityTrigger
    {
        eNone,
        eClimbStart,
        eClimbEnd,
        eCrashArea,
        ePassArea,
        eEnemyCollision,
        eCollisionBeTrampled,
    }

    [HideInInspector]
    public PriorityTrigger Priority;

    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        Priority = PriorityTrigger.eNone;
    }

}
