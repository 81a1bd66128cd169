/*
 * Controls the in-game tutorial opt-in checkbox. Awake hides it for stages without a tutorial and
 * for stages missing from the user's stage list; otherwise it restores the checkbox from a
 * PlayerPrefs key. OnActivate saves the state and copies it into the tutorial DB. A repeating
 * check hides the panel once the tutorial is in progress, and StartRun hides it after four
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

// start -> eButtonStart -> Popup[ IngameTutorialUI ] -> OnOK

/// <summary>
/// in-game의 start, eButtonStart에 의해 Popup된 UI에서 checkbox상태를 처리
/// </summary>
public class UIPlay_Tutorial_Checkbox : MonoBehaviour 
{	
	public UICheckbox m_uiCheckbox;

    void OnDestroy()
    {
		// Stops the repeating progress check and any pending Hide.
		CancelInvoke();
    }
	
	void Awake ()
	{		
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(fieldStageDB != null) {
			StageMapData smd =  fieldStageDB.m_fieldStage.m_currStageMapData;
			if(smd.m_hasTutorial == false) {
				// Stages without a tutorial clear the flag as well as hiding the panel and this
				// object.
				DB_PlayScene.Instance.m_TutorialDB.IsCheck = false;
				PanelManager.GetInstance().Active( PanelManager.PanelType.Play_CheckboxTutorial, false );
				
				gameObject.SetActive(false);
				return;
			}
			
			List<Shared.CStageData> stageList = NetManager.Instance.UserData.StageList;
			bool exist = stageList.Exists(delegate(Shared.CStageData e) {
				return e.Stage == smd.m_orderTID;
			});
			
			if(exist == false) {
				PanelManager.GetInstance().Active( PanelManager.PanelType.Play_CheckboxTutorial, false );
				return;
			}
			
			// For order id 12 the key is "Key_IsUsingFieldTutorial_12"; a missing key reads as 0,
			// so the box starts unchecked.
			string keyFormat = string.Format("{0}_{1}", "Key_IsUsingFieldTutorial", smd.m_orderTID);	
			m_uiCheckbox.isChecked = PlayerPrefs.GetInt(keyFormat) == 1 ? true:false;
			DB_PlayScene.Instance.m_TutorialDB.IsCheck = m_uiCheckbox.isChecked;
		}
	}

	void Start ()
	{
		// First check after 1 second, then every 0.1 seconds until the tutorial is in progress.
		InvokeRepeating("CheckFieldTutorialProgress", 1.0f, 0.1f);
	}
	
	void OnActivate ()
	{
		PlayerDataBase_FieldStage field = PlayerDataBase.Instance.m_fieldStageDB;
		if(field == null) {
			return;
		}
		
		// The save key uses the stage DB key from GetCurrentStageDBKey.
		string keyFormat = string.Format("{0}_{1}", "Key_IsUsingFieldTutorial", field.GetCurrentStageDBKey());	
		if(m_uiCheckbox.isChecked == true) {
			CommonUtility.SaveCache<int>(keyFormat, 1);
		} else {
			CommonUtility.SaveCache<int>(keyFormat, 0);
		}		
		
		DB_PlayScene.Instance.m_TutorialDB.IsCheck = m_uiCheckbox.isChecked;		
	}
	
	public void StartRun ()
	{
		Invoke("Hide", 4.0f);
	}
	
	void Hide ()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Play_CheckboxTutorial, false );
	}
	
	void CheckFieldTutorialProgress ()
	{
		if(DB_PlayScene.Instance.m_TutorialDB.IsProgress == true) {
			Hide();
			CancelInvoke("CheckFieldTutorialProgress");
		}
	}		
}
