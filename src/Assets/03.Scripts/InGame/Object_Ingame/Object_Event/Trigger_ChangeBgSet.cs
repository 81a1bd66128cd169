using UnityEngine;

/// <summary>
/// When the player enters, advances the stage background to its next set, then disables its
/// collider so it fires once.
/// </summary>
public class Trigger_ChangeBgSet : MonoBehaviour {

	void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        AssetTable.Instance.m_StageTable.m_stageXml.m_stageHelper.m_stageBackgroundRandom.DoActiveNextBG();
        collider.enabled = false;
    }
}
