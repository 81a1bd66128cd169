/*
 * Forwards a Reused call to the assigned TriggerReused, and does nothing when none is set.
 */
using UnityEngine;

public class TriggerHelper : MonoBehaviour {

    public TriggerReused m_triggerReused = null;

    public void Reused()
    {
        ReusedTriggerReused();
    }

    private void ReusedTriggerReused()
    {
        if (m_triggerReused == null)
            return;

        m_triggerReused.Reused();
    }
}
