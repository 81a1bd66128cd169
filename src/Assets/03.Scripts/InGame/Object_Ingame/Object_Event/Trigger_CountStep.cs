using UnityEngine;

/// <summary>
/// Advances the stage block count each time the player passes, activates the new block and runs the
/// smart balance check for the block after it.
/// </summary>
public class Trigger_CountStep : MonoBehaviour {

    void Start()
    {
        // Forced to be a trigger so that OnTriggerEnter fires.
        if (collider != null && !collider.isTrigger)
            collider.isTrigger = true;
    }

    void OnDisable()
    {
        collider.enabled = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.CompareTag("YE_HERO"))
            return;

        StageTable stageTable = AssetTable.Instance.m_StageTable;

        // Example: a count of 4 becomes 5, block 5 activates and the balance check gets 6.
        stageTable.ActiveStageBlock(++stageTable.m_stageBlockCount);

        // 스마트 밸런스 체크
        SmartBalanceManager.GetInstance().Check(stageTable.m_stageBlockCount + 1);
        collider.enabled = false;
    }
}
