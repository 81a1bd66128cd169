/*
 * Fills the fail label with a localized message in the localized font, picked from a touchdown
 * pool, a fixed tutorial text or a general pool, depending on the stage state.
 */
using UnityEngine;

public class UIPlay_Result_Step01_Mission_Fail_Helper : MonoBehaviour
{
    public UILabel m_labelFailDesc;

	// Use this for initialization
	void Start () {
        // With no stage data, the label keeps its current font and text.
        PlayerDataBase_FieldStage fieldStage = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStage == null)
            return;

        int baseTextID = -1;

        LocalizeManager localizeManager = LocalizeManager.Instance;

        m_labelFailDesc.font = localizeManager.GetFont();

        // Touchdown is checked before the tutorial flag. Random.Range on ints excludes its upper
        // bound, so the picks are 23101 to 23108 here and 23001 to 23007 below.
        if (fieldStage.IsTouchDown)
        {
            // Touchdown list
            baseTextID = Random.Range(23101, 23109);
        }
        else if (fieldStage.m_fieldStage.m_currStageMapData.m_hasTutorial)
        {
            // Tutorial
            baseTextID = 23004;
        }
        else
        {
            baseTextID = Random.Range(23001, 23008);
        }

        m_labelFailDesc.text = localizeManager.GetText(baseTextID, false);
	}
}
