/*
 * Loads the mode unlock table from the patched Tables bundle into a dictionary keyed by mode, then
 * answers whether a mode is open for the current user. InitField must run once before any lookup,
 * because it creates m_modeDic and fills it through LoadModeXMLTable and GetElements; until then
 * GetData and every check that calls it throw. IsOpenMode and IsOpenModeNoticePopup both read the
 * user from NetManager and the stage map from AssetTable. Both treat a missing user as locked and
 * a mode with no row as open, and the popup variant also shows the reason for the first condition
 * that fails. The GetData* helpers turn one row into a level or stage key, returning 0 for a
 * missing row.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// <para> 업데이트 날짜 : 2015-02-26 </para>
/// <para> ModeTable.xml 의 내용을 담기 위한 class </para>
/// <para> 모드에 대한 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class AssetTable_Mode
{
    /// <summary>
    /// Key : eModeType
    /// </summary>
    [System.NonSerialized]
    public Dictionary<CGameDefine.eModeType, Asset_ModeData> m_modeDic;

	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public AssetTable_Mode()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
		// Recreated on every call, so calling InitField again reloads the table from scratch
		// instead of adding to old rows.
		m_modeDic = new Dictionary<CGameDefine.eModeType, Asset_ModeData>();
		LoadModeXMLTable();
	}
	
	private void LoadModeXMLTable()
	{
		// If the asset is missing, only an error is logged and the dictionary stays empty, so
		// every mode later counts as open; a null result from loadXml leaves it empty with no log.
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ModeTable");
		if (ta != null)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{	
				GetElements(doc, "ModeList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/ModeTable");
		}
	}
	
	private void GetElements(XmlDocument doc, string tagName)
	{
		Asset_ModeData modeData = null;
		XmlNode node = null;
		XmlAttribute att = null;
		
		XmlNodeList nl = doc.GetElementsByTagName(tagName);
		// GetElementsByTagName matches the name case-sensitively across the whole document;
		// anything other than exactly one ModeList element loads nothing.
		if (nl != null && nl.Count == 1)
		{
			XmlNodeList childNodes = nl[0].ChildNodes;
			if (childNodes != null) 
			{
				int count = childNodes.Count;
				for (int i = 0; i < count; ++i)
				{
					node = childNodes[i];
					if (node == null)				continue;
					if (node.NodeType == XmlNodeType.Comment)	continue;
					
					// Child names are compared ignoring case, so both Mode and mode are read;
					// other element names are skipped.
					if (string.Compare(node.Name, "Mode", true) == 0)
					{
						modeData = new Asset_ModeData();
						if (modeData == null)
						{
							continue;
						}
						
						att = node.Attributes["mode"];
						if (att != null)
						{
							// The number is cast straight to eModeType; a non-numeric value makes
							// int.Parse throw and stops the load at this row.
							modeData.m_mode = (CGameDefine.eModeType)int.Parse(att.Value);
						}
						
						att = node.Attributes["conditionTeamLevel"];
						if (att != null)
						{
							modeData.m_conditionTeamLevel = int.Parse(att.Value);
						}
						
						att = node.Attributes["conditionClearStage"];
						if (att != null)
						{
							modeData.m_conditionClearStage = int.Parse(att.Value); 
						}
						
						att = node.Attributes["conditionStarCount"];
						if (att != null)
						{
							modeData.m_conditionStarCount = int.Parse(att.Value);
						}
						
						att = node.Attributes["conditionKey"];
						if (att != null)
						{
							modeData.m_conditionKey = int.Parse(att.Value);
						}

						att = node.Attributes["conditionValue"];
						if (att != null)
						{
							modeData.m_conditionValue = int.Parse(att.Value);
						}

						// Add throws on a second row with the same mode, ending the load; a row
						// without a mode attribute is stored under whatever m_mode holds after
						// construction.
						m_modeDic.Add(modeData.m_mode, modeData);
					}
				}
			}
		}
	}

    /// <summary>
    /// Key값으로 데이터를 찾아 반환합니다.
    /// </summary>
    /// <param name="_mode">
    /// 찾으려는 Key값
    /// </param>
    /// <returns>
    /// 찾은 Asset_ModeData객체를 반환합니다.
    /// </returns>
    public Asset_ModeData GetData(CGameDefine.eModeType _mode)
    {
        Asset_ModeData data = null;
        // Returns null rather than throwing for a mode that has no row.
        if (m_modeDic.TryGetValue(_mode, out data) == true)
        {
            return data;
        }

        return null;
    }

    /// <summary>
    /// Applies the same level and clear-stage gates as the non-exact path of IsOpenMode, but shows
    /// a center popup naming the unmet condition and does not check the star count. The level check
    /// comes first, so a user short on both level and stage sees only the level popup.
    /// </summary>
    public bool IsOpenModeNoticePopup(CGameDefine.eModeType _mode)
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return false;
        }

        Asset_ModeData modeData = GetData(_mode);
        if (modeData == null)
        {
            return true;
        }

        if (modeData.m_conditionTeamLevel > userData.Level)
        {            
            UILobbyManager.Instance.m_uiCommonMessage.ShowCenterPopup_OpenConditionTeamLevel(modeData.m_conditionTeamLevel);
            return false;
        }

        // With no stage records, any clear-stage requirement fails; the popup appears only when
        // the stage map has that stage, but false is returned either way.
        if (userData.StageList.Count == 0 && modeData.m_conditionClearStage != 0)
        {
            StageMapXml xml = AssetTable.Instance.m_StageTable.m_stageMapXml;
            if (xml != null)
            {
                StageMapData stageData = xml.GetStageMapData((short)modeData.m_conditionClearStage);
                if (stageData != null)
                {
                    UILobbyManager.Instance.m_uiCommonMessage.ShowCenterPopup_OpenConditionClearStage(stageData.m_logTID);
                }
            }
            return false;
        }
 
        // The number of stage records is passed as the stage argument. For example, with 7
        // records, a required stage of 7 whose MissionState is not Mission_Clear stays locked,
        // while a required stage of 6 passes. If no record comes back, the stage check is skipped
        // and the mode counts as open.
        CStageData stage = userData.GetStageData(userData.StageList.Count);
        if (stage != null)
        {
			if (modeData.m_conditionClearStage > stage.Stage 
			||	(modeData.m_conditionClearStage == stage.Stage && stage.MissionState != (byte)CGameDefine.MissionState.Mission_Clear))
			{
				StageMapXml xml = AssetTable.Instance.m_StageTable.m_stageMapXml;
				if (xml != null)
				{
					StageMapData stageData = xml.GetStageMapData((short)modeData.m_conditionClearStage);
					if (stageData != null)
					{
						UILobbyManager.Instance.m_uiCommonMessage.ShowCenterPopup_OpenConditionClearStage(stageData.m_logTID);
					}
				}
				return false;
			}
        }

        return true;
    }

    /// <summary>
    /// 모드의 조건을 확인하고 반환합니다.
    /// </summary>
    /// <param name="_mode">
    /// 조건을 확인하고자 하는 모드 Key입니다.
    /// </param>
    /// <returns>
    /// 열렸다면 true, 열지 못했다면 false를 반환합니다.
    /// </returns>
    public bool IsOpenMode(CGameDefine.eModeType _mode, bool isSame = false)
    {
        // No user data means closed, while a mode absent from the table is open.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return false;
        }

        Asset_ModeData modeData = GetData(_mode);
        if (modeData == null)
        {
            return true;
        }

        // A requirement of 0 or less disables the level test. isSame demands the exact level: with
        // a requirement of 10, a level 12 user passes when isSame is false but fails when it is
        // true.
        if (modeData.m_conditionTeamLevel > 0)
        {
            if (isSame == true)
            {
                if (modeData.m_conditionTeamLevel != userData.Level)
                {
                    return false;
                }
            }
            else if (isSame == false)
            {
                if (modeData.m_conditionTeamLevel > userData.Level)
                {
                    return false;
                }
            }
        }

        if (modeData.m_conditionClearStage > 0)
        {
            if (isSame == false)
            {
                // Without isSame, the required stage's own record must exist and its MissionState
                // must equal Mission_Clear; a missing record fails.
                CStageData stage = userData.GetStageData(modeData.m_conditionClearStage);
                if (stage != null)
                {
                    if (stage.MissionState != (byte)CGameDefine.MissionState.Mission_Clear)
                    {
                        return false;
                    }
                }
                else if (stage == null)
                {
                    return false;
                }
            }
            else if (isSame == true)
            {
                // With isSame, the number of stage records must equal the required stage exactly,
                // and that stage must be cleared; for example, a requirement of 3 fails with 2 or
                // with 4 records.
                if (modeData.m_conditionClearStage < userData.StageList.Count
                    || modeData.m_conditionClearStage > userData.StageList.Count)
                {
                    return false;
                }
                else if (modeData.m_conditionClearStage == userData.StageList.Count)
                {
                    CStageData stage = userData.GetStageData(modeData.m_conditionClearStage);
                    if (stage != null)
                    {
                        if (stage.MissionState != (byte)CGameDefine.MissionState.Mission_Clear)
                        {
                            return false;
                        }
                    }
                    else if (stage == null)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        if (modeData.m_conditionStarCount > 0)
        {
			// The star test needs the stage map; if it is not loaded, any positive star
			// requirement closes the mode.
			StageMapXml xmlInfo = AssetTable.Instance.m_StageTable.m_stageMapXml;
			if (xmlInfo == null)
			{
				return false;
			}

			StageMapData stageInfo = null;
			short achieveStarTotCount = 0;
			// Stars are summed over every stage record, skipping Stage_Gateway stages and stages
			// missing from the map; both the total and the loop counter are shorts.
			for (short i=0, iEnd=(short)userData.StageList.Count; i<iEnd; ++i)
			{
				stageInfo = xmlInfo.GetStageMapData((short)userData.StageList[i].Stage);
				if (stageInfo == null || stageInfo.m_stageType == Asset_Common.StageType.Stage_Gateway)
				{
					continue;
				}	

				achieveStarTotCount += userData.StageList[i].AchieveStar;
			}

			// For example, a requirement of 30 with records holding 10, 12 and 9 stars (31 in
			// total) passes; with 8 stars in place of 9 it fails.
			if (modeData.m_conditionStarCount > achieveStarTotCount)
			{
				return false;
			}
        }

        return true;
    }

    /// <summary>
    /// 해당 모드의 레벨 조건을 반환합니다.
    /// </summary>
    /// <param name="_mode">
    /// Key입니다.
    /// </param>
    /// <returns>
    /// 해당 모드의 레벨 조건을 반환합니다.
    /// </returns>
    public int GetDataLevel(CGameDefine.eModeType _mode)
    {
        Asset_ModeData data = GetData(_mode);
        if (data == null)
        {
            return 0;
        }

        return data.m_conditionTeamLevel;
    }

    /// <summary>
    /// 해당 모드의 DB에서 진행했던 스테이지의 정보를 반환합니다.
    /// </summary>
    /// <param name="_mode">
    /// 해당 모드의 Key입니다
    /// </param>
    /// <returns>
    /// 조건으로 사용되는 DB의 스테이지 키를 반환합니다.
    /// </returns>
    public int GetDataDBStageKey(CGameDefine.eModeType _mode)
    {
        // Returns the raw clear-stage condition from the table, unlike GetDataLogStageKey, which
        // maps it through the stage map.
        Asset_ModeData data = GetData(_mode);
        if (data == null)
        {
            return 0;
        }

        return data.m_conditionClearStage;
    }

    public int GetDataLogStageKey(CGameDefine.eModeType _mode)
    {
        Asset_ModeData data = GetData(_mode);
        if(data == null)
        {
            return 0;
        }

        // Each missing link (row, stage map or stage entry) yields 0; otherwise the condition
        // stage is cast to short and the entry's m_logTID is returned.
        StageMapXml xmlTable = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (xmlTable == null)
        {
            return 0;
        }

        StageMapData stageXml = xmlTable.GetStageMapData((short)data.m_conditionClearStage);
        if(stageXml == null)
        {
            return 0;
        }

        return stageXml.m_logTID;
    }
}
#endregion
