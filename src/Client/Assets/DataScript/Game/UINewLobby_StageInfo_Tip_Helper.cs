/*
 * Fills a lobby stage-tip panel with a title, tip text and one to three equipment slots, each a
 * bot or gear entry read from the stage map data for a given stage number. SetData hides all five
 * slot objects, lights a centered pattern of them, and hands each listed entry to the matching
 * EquipmentUI. That slot looks up its icon and name in the asset table, draws grade pips or a
 * master badge, and wires its detail button to open the level-up panel. OnDestroy unhooks those
 * click handlers, and Open and Close toggle the panel through PanelManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Shared;

public class UINewLobby_StageInfo_Tip_Helper : MonoBehaviour
{
	/// <summary>
	/// One slot's widgets, plus the id, type and level of the entry last shown in it; the hidden
	/// fields are what the detail handlers read later.
	/// </summary>
	[System.Serializable]
	public class EquipmentUI
	{
		public UISprite m_spriteIcon   = null;
		public UILabel m_labelName     = null;
		public UILabel m_labelLevel    = null;
		public GameObject m_goGrade    = null;
		public GameObject[] m_goGradeOn = null;
		public GameObject m_goMaster   = null;
		public UISprite m_spriteButtonDetail    = null;
		public GameObject m_goButtonDetail      = null;


		[HideInInspector]
		public byte m_level     = 0;
		[HideInInspector]
		public string m_tId     = string.Empty;
		[HideInInspector]
		public string m_type    = string.Empty;

		public void SetUI(StageEquipmentTipData.EquipmentData equipData)
		{
			// If the icon or name label is unassigned, nothing is stored or drawn for this entry.
			if (m_spriteIcon == null || m_labelName == null)
				return;

			AssetTable assetTable = AssetTable.Instance;

			m_tId   = equipData.m_tId;
			m_type  = equipData.m_type;
			m_level = equipData.m_level;

			int itorGradeMax = 0;

			LocalizeManager localMgr = LocalizeManager.Instance;
			// Russian names may wrap onto two lines; every other language keeps one.
			if (localMgr.GetCurrentSystemLanguage () == SystemLanguage.Russian) {
				m_labelName.maxLineCount = 2;
			} else {
				m_labelName.maxLineCount = 1;
			}
			
			// The type match ignores case. Any type other than bot or gear leaves the icon and
			// name untouched and itorGradeMax at 0, so any level above 0 shows the master badge.
			if (string.Compare(m_type.ToLower(), "bot") == 0)
			{
				// Bots take their level count per id, while gear uses one table-wide count.
				itorGradeMax = assetTable.m_botTable.GetLevelDataCount(m_tId);
				Asset_BotData botData = assetTable.m_botTable.GetAssetData(m_tId);
				if (botData != null)
				{
					m_spriteIcon.spriteName = botData.m_iconName;
					localMgr.SetLabel(m_labelName, botData.m_nameTid);
				}
			}
			else if (string.Compare(m_type.ToLower(), "gear") == 0)
			{
				itorGradeMax = assetTable.m_gearTable.GetLevelDataCount();
				Asset_GearData gearData = assetTable.m_gearTable.GetAssetData(m_tId);
				if (gearData != null)
				{
					m_spriteIcon.spriteName = gearData.m_iconName;
					localMgr.SetLabel(m_labelName, gearData.m_nameTid);
				}
			}
			
			SetGrade(m_level, itorGradeMax);

			if( m_goButtonDetail != null )
				UIEventListener.Get(m_goButtonDetail).onClick = OpenDetail;
		}

		/// <summary>
		/// A level up to levelMax shows grade pips and the normal info sprite; a higher level hides
		/// the pips and shows the master badge and its sprite.
		/// </summary>
		public void SetGrade(int level, int levelMax)
		{
			if (m_labelLevel != null)
			{
				m_labelLevel.text = level.ToString();
			}

			if (level <= levelMax)
			{
				if (m_goGrade != null)
				{
					m_goGrade.SetActive(true);
				}
				
				if (m_goMaster != null)
				{
					m_goMaster.SetActive(false);
				}

				// m_goGradeOn must be assigned, since its length is read without a null check.
				for (int itor = 0; itor < m_goGradeOn.Length; itor++)
				{
					if (m_goGradeOn [itor] == null)
						continue;

					// Pip i is lit when level exceeds i. For example, level 3 with five pips
					// lights pips 0 to 2 and hides 3 and 4, while level 0 lights none.
					if ((level - 1) < itor) {
						m_goGradeOn [itor].SetActive(false);
					} else {
						m_goGradeOn [itor].SetActive(true);
					}
				}

				if( m_spriteButtonDetail != null )
					m_spriteButtonDetail.spriteName = "UI_Btn_Bot_info";
			}
			else
			{
				if (m_goGrade != null)
				{
					m_goGrade.SetActive(false);
				}
				
				if (m_goMaster != null)
				{
					m_goMaster.SetActive(true);
				}

				if( m_spriteButtonDetail != null )
					m_spriteButtonDetail.spriteName = "UI_Btn_Bot_Master_info";
			}
		}

		public void OpenDetail(GameObject go)
		{
			if( m_goButtonDetail == null )
				return;
			// Reacts only to clicks coming from this slot's own button.
			if( go != m_goButtonDetail.gameObject )
				return;

			if (string.Compare(m_type.ToLower(), "bot") == 0)
			{
				UILobbyManager.Instance.OpenPanel_LevelUp ();
				UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_tId, (int)m_level);
			}
			else if (string.Compare(m_type.ToLower(), "gear") == 0)
			{
				UILobbyManager.Instance.OpenPanel_LevelUp ();
				UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailGear(m_tId, (int)m_level);
			}
		}

		/// <summary>
		/// Removes the handler that SetUI installed.
		/// </summary>
		public void Destroy() {
			if (m_goButtonDetail != null)
				UIEventListener.Get(m_goButtonDetail).onClick -= OpenDetail;
		}
	}


	public EquipmentUI[] m_equipmentUI      = null;
	public GameObject[] m_equipment         = null;
	public UILabel m_labelTipTitle          = null;
	public UILabel m_labelTip               = null;


	/// <summary>
	/// m_equipmentUI must be assigned, or the length read throws during teardown.
	/// </summary>
	public void OnDestroy() {
		for(int i =0 ; i < m_equipmentUI.Length; i++) {
			if (m_equipmentUI[i] == null)
				continue;
			m_equipmentUI[i].Destroy();
		}
	}

	public void SetData(short stage)
	{
		StageMapXml stageMapXml = AssetTable.Instance.m_StageTable.m_stageMapXml;
		// Returns silently when there is no stage map or no tip for this stage, leaving earlier
		// content on screen.
		if( stageMapXml == null ) return;

		StageEquipmentTipData stageEquipmentTipData = stageMapXml.GetStageEquipmentTipData(stage);
		if( stageEquipmentTipData == null ) return;

		LocalizeManager localMgr = LocalizeManager.Instance;
		
		// 제목
		if( m_labelTipTitle != null )
		{
			// The stage number is substituted into localized text 7001050.
			m_labelTipTitle.text = Asset_Common.GetReplaceTextNum(localMgr.GetText(7001050), stage.ToString());
			m_labelTipTitle.font = localMgr.GetFont();
		}

		// 툴팁 내용
		localMgr.SetLabel(m_labelTip, stageEquipmentTipData.m_textTid);


		for (int i = 0; i < m_equipment.Length; ++i)
		{
			if (m_equipment [i] == null)
				continue;
			
			m_equipment [i].SetActive(false);
		}
		
		List<EquipmentUI> uiEquipmentUIList = new List<EquipmentUI>();
		
		int itorTipEquipmentCount = stageEquipmentTipData.m_listTipEquipment.Count;
		// Entries are centered across five slots: one uses slot 2, two use slots 1 and 3, three
		// use slots 0, 2 and 4. This needs at least five entries in both m_equipment and
		// m_equipmentUI.
		if (itorTipEquipmentCount == 1) {
			m_equipment[2].SetActive(true);

			uiEquipmentUIList.Add(m_equipmentUI[2]);
		} else if (itorTipEquipmentCount == 2) {
			m_equipment[1].SetActive(true);
			m_equipment[3].SetActive(true);

			uiEquipmentUIList.Add(m_equipmentUI[1]);
			uiEquipmentUIList.Add(m_equipmentUI[3]);
		} else if (itorTipEquipmentCount == 3) {
			m_equipment[0].SetActive(true);
			m_equipment[2].SetActive(true);
			m_equipment[4].SetActive(true);

			uiEquipmentUIList.Add(m_equipmentUI[0]);
			uiEquipmentUIList.Add(m_equipmentUI[2]);
			uiEquipmentUIList.Add(m_equipmentUI[4]);
		}

		// The i-th tip entry goes to the i-th lit slot, in left-to-right order.
		for (int i = 0; i < itorTipEquipmentCount; ++i) {
			if( uiEquipmentUIList[i] == null ) continue;
			uiEquipmentUIList [i].SetUI(stageEquipmentTipData.m_listTipEquipment[i]);
		}
	}

	public void Open()
	{
		// Only shows the panel; SetData must be called separately to fill it.
		PanelManager.GetInstance().Active (PanelManager.PanelType.Lobby_StageTip, true);
	}

	public void Close()
	{
		PanelManager.GetInstance().Active (PanelManager.PanelType.Lobby_StageTip, false);
	}

	/// <summary>
	/// Unlike the slot's own handler, this checks that the bot or gear asset exists before opening
	/// the level-up panel.
	/// </summary>
	void OpenDetail( EquipmentUI equipmentUI )
	{
		if (string.Compare(equipmentUI.m_type.ToLower(), "bot") == 0)
		{
			Asset_BotData botData = AssetTable.Instance.m_botTable.GetAssetData(equipmentUI.m_tId);
			if (botData != null)
			{
				UILobbyManager.Instance.OpenPanel_LevelUp ();
				UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(equipmentUI.m_tId, (int)equipmentUI.m_level);
			}
		}
		else if (string.Compare(equipmentUI.m_type.ToLower(), "gear") == 0)
		{
			Asset_GearData gearData = AssetTable.Instance.m_gearTable.GetAssetData(equipmentUI.m_tId);
			if (gearData != null)
			{
				UILobbyManager.Instance.OpenPanel_LevelUp ();
				UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailGear(equipmentUI.m_tId, (int)equipmentUI.m_level);
			}
		}
	}

	/// <summary>
	/// Each numbered button handler forwards the slot at index one less than its number.
	/// </summary>
	void ButtonEquipment1()
	{
		if (m_equipmentUI [0] == null)
			return;
		OpenDetail (m_equipmentUI [0]);
	}

	void ButtonEquipment2()
	{
		if (m_equipmentUI [1] == null)
			return;
		OpenDetail (m_equipmentUI [1]);
	}

	void ButtonEquipment3()
	{
		if (m_equipmentUI [2] == null)
			return;
		OpenDetail (m_equipmentUI [2]);
	}

	void ButtonEquipment4()
	{
		if (m_equipmentUI [3] == null)
			return;
		OpenDetail (m_equipmentUI [3]);
	}

	void ButtonEquipment5()
	{
		if (m_equipmentUI [4] == null)
			return;
		OpenDetail (m_equipmentUI [4]);
	}
}
