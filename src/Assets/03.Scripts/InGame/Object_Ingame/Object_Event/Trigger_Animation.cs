using UnityEngine;

/// <summary>
/// Plays a set player animation, CASE_FALL by default, when an object tagged YE_HERO enters this
/// trigger. The player control is looked up on the collider's parent.
/// </summary>
public class Trigger_Animation : MonoBehaviour {

    private Player_BasicControl myBasicControl = null;
    public AnimationManager.PlayerAnimationID animationID = AnimationManager.PlayerAnimationID.CASE_FALL;

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        SetMyControl(other);
        DoTriggerEnterEvent();
    }

    private void SetMyControl(Collider other)
    {
        // The lookup happens on the first entry and is cached. If it fails, a warning is logged
        // and the next entry tries again.
        if (myBasicControl == null)
        {
            myBasicControl = other.transform.parent.gameObject.GetComponent<Player_BasicControl>();

            if (myBasicControl == null)
            {
                DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[����] Trigger_EnemyCollision : myBasicControl == null");
            }
        }
    }

    private void DoTriggerEnterEvent()
    {
        if (myBasicControl == null)
            return;

        myBasicControl.myAnimControl.Play(animationID);
    }
}
