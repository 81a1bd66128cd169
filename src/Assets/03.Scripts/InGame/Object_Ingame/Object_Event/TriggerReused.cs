using UnityEngine;

/// <summary>
/// Restores a reused trigger object: turns listed colliders on, turns other listed colliders off
/// and turns listed renderers on. TriggerHelper forwards its Reused call here.
/// </summary>
public class TriggerReused : MonoBehaviour {

    public Transform[] m_disableColliderList = null;
    public Transform[] m_enableColliderList = null;

    public Transform[] m_enableRendererList = null;

    public void Reused()
    {
        // Enabling runs before disabling, so a transform that appears in both collider lists ends
        // with its collider off.
        ReusedEnableColliderList();
        ReusedDisableColliderList();
        ReusedEnableRendererList();
    }

    private void ReusedDisableColliderList()
    {
        for (int i = 0, max = m_disableColliderList.Length; i < max; ++i)
        {
            m_disableColliderList[i].collider.enabled = false;
        }
    }

    private void ReusedEnableColliderList()
    {
        for (int i = 0, max = m_enableColliderList.Length; i < max; ++i)
        {
            m_enableColliderList[i].collider.enabled = true;
        }
    }

    private void ReusedEnableRendererList()
    {
        for (int i = 0, max = m_enableRendererList.Length; i < max; ++i)
        {
            m_enableRendererList[i].renderer.enabled = true;
        }
    }
}
