using UnityEngine;

/// <summary>
/// When the player enters, ends the camera FOV event over m_eventMoveTime seconds, then turns its
/// collider off so it fires once.
/// </summary>
public class Trigger_CameraFOV_End : MonoBehaviour {

    public float m_eventMoveTime = 0.0f; // duration

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        PlayManager.Instance.CameraFOV_Trigger(false, m_eventMoveTime , 0.0f);
        collider.enabled = false;
    }
}
