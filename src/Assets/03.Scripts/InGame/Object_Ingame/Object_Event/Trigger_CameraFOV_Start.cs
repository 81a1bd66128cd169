using UnityEngine;

/// <summary>
/// When the player enters, starts a camera FOV change of m_eventDeltaFOV over m_eventMoveTime
/// seconds.
/// </summary>
public class Trigger_CameraFOV_Start : MonoBehaviour {

    public float m_eventDeltaFOV = 0.0f;
    public float m_eventMoveTime = 0.0f; // duration

	void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        // A zero delta sends no FOV call, but the collider still turns off below.
        if(m_eventDeltaFOV != 0.0f)
        {
            PlayManager.Instance.CameraFOV_Trigger(true, m_eventMoveTime, m_eventDeltaFOV);
        }

        collider.enabled = false;
    }
}
