/*
 * Drives a level-up and detail panel that switches between bot, gear and character sub-helpers.
 * Each SetData or SetDetail entry stores the tid, calls SetHelper to show the matching sub-helper
 * and set m_eObjectType, and looks up asset and user data. For bot and gear, SetLevel then fills
 * the level, grade pips and current, next or max buff labels. SetData needs the item to be owned,
 * while SetDetail falls back to level 1 or takes a given level. SetLevel, SetTextBuff and BtnClose
 * all branch on m_eObjectType, so SetHelper must run before them.
 */
using UnityEngine;

public class UINewLobby_LevelUpHelper : MonoBehaviour
{
	public enum ObjectType
	{
		eNone = 0,
		eBot = 1,
		eGear = 2, 
		eCharacter = 3,
	}

	// Select Type
	private ObjectType			m_eObjectType = ObjectType.eNone;

	// Common
	public GameObject			m_ObjCommon;
	
	// Each Type
	public UILevelup_BotHelper			m_BotHelper;
	public UILevelup_GearHelper			m_GearHelper;
	public UILevelup_CharacterHelper	m_CharacterHelper;
	
	// Common
	public GameObject			m_ObjLevel;
	public UILabel				m_textLevel;
	public GameObject			m_ObjGrade;
	public GameObject			m_ObjMaster;

	public GameObject			m_ObjLevel_Current;
	public UILabel				m_textLevel_Current;
	public UILabel				m_textBuff_Current;
	
	public GameObject			m_ObjLevelUp;

	public GameObject			m_ObjLevel_Next;
	public UILabel				m_textLevel_Next;
	public UILabel				m_textBuff_Next;
	public UISprite				m_imgBg_Next;
	
	public GameObject			m_ObjLevel_Max;
	public UILabel				m_textBuff_Max;	


	/// <summary>
	/// One pip per level: the first iLevel entries are shown and the rest are hidden. No entry is
	/// null-checked.
	/// </summary>
	public GameObject[]			m_arrObjGrade = new GameObject[0];

	public GameObject			m_ObjClose;


	// etc
	private string				m_strTid;

	/// <summary>
	/// 선택을 위한 세팅.
	/// </summary>
	public void SetHelper( ObjectType type )
	{
		m_eObjectType		= type;

		if( m_BotHelper != null )
			m_BotHelper.gameObject.SetActive( type == ObjectType.eBot );

		if( m_GearHelper != null )
			m_GearHelper.gameObject.SetActive( type == ObjectType.eGear );

		if( m_CharacterHelper != null )
			m_CharacterHelper.gameObject.SetActive( type == ObjectType.eCharacter );

		if( m_ObjCommon != null )
			m_ObjCommon.SetActive( type == ObjectType.eBot || type == ObjectType.eGear  );

	}

	/// <summary>
	/// 레벨업 관련 헬퍼 창 닫기
	/// </summary>
	public void CloseHelper()
	{
		// Hides the sub-helpers and the common object but leaves m_eObjectType and m_strTid as
		// they were.
		if( m_BotHelper != null )
			m_BotHelper.gameObject.SetActive( false );

		if( m_GearHelper != null )
			m_GearHelper.gameObject.SetActive( false );

		if( m_CharacterHelper != null )
			m_CharacterHelper.gameObject.SetActive( false );

		if( m_ObjCommon != null )
			m_ObjCommon.SetActive( false );

	}

	public void SetDataGear( string strTid )
	{
		m_strTid = strTid;

		SetHelper( ObjectType.eGear );

		Asset_GearData GearData = AssetTable.Instance.m_gearTable.GetAssetData(strTid);
		if (GearData == null) { return; }

		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }

		Shared.CEquipData EquipData = Data.EquipList.Find(e => e.EquipID == GearData.m_tid);
		// If the gear is not owned, the panel is already switched, but no data or level is set.
		if (EquipData == null) { return; }

		m_GearHelper.SetData( strTid );
		// Gear passes its own tid as the buff key; SetTextBuff then finds the gear's buff tid
		// through the gear table.
		SetLevel(EquipData.Level, GearData.m_tid);
	}
	
	public void SetDataBot( string strTid )
	{
		m_strTid = strTid;

		SetHelper( ObjectType.eBot );
		
		Asset_BotData BotData = AssetTable.Instance.m_botTable.GetAssetData(strTid);
		if (BotData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }
		
		Shared.CPetData Entity = Data.PetList.Find(e => e.PetID == BotData.m_tid);
		if (Entity == null) { return; }

		m_BotHelper.SetData( strTid );
		// Bots pass their buff tid straight through; SetTextBuff looks it up in the buff table
		// with the level.
		SetLevel(Entity.Level, BotData.m_buffTID);
	}

	public void SetDataCharacter( string strTid )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eCharacter );
	}

	public void SetDetailGear( string strTid )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eGear );
		
		Asset_GearData GearData = AssetTable.Instance.m_gearTable.GetAssetData(strTid);
		if (GearData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }

		m_GearHelper.SetDataDetail( strTid );

		Shared.CEquipData EquipData = Data.EquipList.Find(e => e.EquipID == GearData.m_tid);
		// An unowned gear is shown at level 1.
		if (EquipData == null) 
		{ 
			SetLevel(1, GearData.m_tid);
		}
		else
		{
			SetLevel(EquipData.Level, GearData.m_tid);
		}
	}

	public void SetDetailGear( string strTid, int level )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eGear );
		
		Asset_GearData GearData = AssetTable.Instance.m_gearTable.GetAssetData(strTid);
		if (GearData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }

		m_GearHelper.SetDataDetail( strTid );
		// The caller chooses the level, so any level can be shown regardless of ownership.
		SetLevel(level, GearData.m_tid);
	}

	public void SetDetailGear( Shared.CEquipData gearData )
	{
		m_strTid = gearData.EquipID;
		
		SetHelper( ObjectType.eGear );
		
		Asset_GearData GearData = AssetTable.Instance.m_gearTable.GetAssetData(gearData.EquipID);
		if (GearData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }

		m_GearHelper.SetDataDetail( gearData.EquipID );
		// Takes the level from the given equip record rather than searching EquipList.
		SetLevel(gearData.Level, GearData.m_tid);
	}
	
	public void SetDetailBot( string strTid )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eBot );
		
		Asset_BotData BotData = AssetTable.Instance.m_botTable.GetAssetData(strTid);
		if (BotData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }
		
		m_BotHelper.SetDataDetail( strTid );

		Shared.CPetData Entity = Data.PetList.Find(e => e.PetID == BotData.m_tid);
		if (Entity == null) 
		{
			SetLevel(1, BotData.m_buffTID);
		}
		else
		{
			SetLevel(Entity.Level, BotData.m_buffTID);
		}
	}	

	public void SetDetailBot( string strTid, int level )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eBot );
		
		Asset_BotData BotData = AssetTable.Instance.m_botTable.GetAssetData(strTid);
		if (BotData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }
		
		m_BotHelper.SetDataDetail( strTid );
		SetLevel(level, BotData.m_buffTID);
	}

	public void SetDetailBot( Shared.CPetData botData )
	{
		m_strTid = botData.PetID;
		
		SetHelper( ObjectType.eBot );
		
		Asset_BotData BotData = AssetTable.Instance.m_botTable.GetAssetData(botData.PetID);
		if (BotData == null) { return; }
		
		Shared.CUserData Data = NetManager.Instance.UserData;
		if (Data == null) { return; }
		
		m_BotHelper.SetDataDetail( botData.PetID );
		SetLevel(botData.Level, BotData.m_buffTID);
	}	

	public void SetDetailCharacter( string strTid )
	{
		m_strTid = strTid;
		
		SetHelper( ObjectType.eCharacter );
		
		// No SetLevel call is made; the character sub-helper fills its own detail.
		m_CharacterHelper.SetDataDetail( strTid );
	}

	/// <summary>
	/// 레벨 데이터 세팅
	/// </summary>
	private void SetLevel( int iLevel, string strBuffTid)
	{
		if (m_textLevel != null)
		{		
			m_textLevel.text = iLevel.ToString();
		}	

		// The level count is per tid for bots and table-wide for gear. For any other type it stays
		// 0, so any level of 1 or more takes the mastered branch.
		int maxLevel = 0;

		if (m_eObjectType == ObjectType.eBot)
		{
			maxLevel = AssetTable.Instance.m_botTable.GetLevelDataCount( m_strTid);
		}
		else if (m_eObjectType == ObjectType.eGear)
		{
			maxLevel = AssetTable.Instance.m_gearTable.GetLevelDataCount( );
		}


		// A level above the row count shows the mastered layout with only the max buff. With 5
		// rows, level 6 is mastered, while level 5 shows the normal layout with a next line of "Lv
		// 6".
		if( iLevel > maxLevel )
		{
			// 1 ~ maxLevel 까지 Asset 데이터
			if (m_ObjGrade != null) {m_ObjGrade.SetActive(false); }
			if (m_ObjMaster != null) { m_ObjMaster.SetActive(true); }
			
			SetTextBuff(m_textBuff_Max, iLevel, strBuffTid);			

			// 레벨업 UI
			if (m_ObjLevelUp != null) {m_ObjLevelUp.SetActive(false); }

			// Current UI
			if (m_ObjLevel_Current != null) { m_ObjLevel_Current.SetActive(false); }
			
			// Next UI
			if (m_ObjLevel_Next != null) { m_ObjLevel_Next.SetActive(false); }
			
			// Max UI
			if (m_ObjLevel_Max != null) { m_ObjLevel_Max.SetActive(true); }
			
		}
		else
		{
			// 1 ~ maxLevel 까지 Asset 데이터
			if (m_ObjGrade != null) { m_ObjGrade.SetActive(true); }
			if (m_ObjMaster != null) { m_ObjMaster.SetActive(false); }
		
			for (int i = 0, cnt = m_arrObjGrade.Length; i < cnt; i++)
			{
				// Pip i is shown when i < iLevel, so level 3 with 5 pips shows pips 0 to 2 and
				// hides 3 and 4.
				if (iLevel - 1 < i) { m_arrObjGrade[i].SetActive(false); }
				else { m_arrObjGrade[i].SetActive(true); }
			}
			
			// 공통 현재 레벨 표시
			if (m_textLevel_Current != null)
			{
				m_textLevel_Current.text = string.Format("Lv {0}", iLevel);
			}
			SetTextBuff(m_textBuff_Current, iLevel, strBuffTid);

			// 레벨업 UI
			if (m_ObjLevelUp != null) {m_ObjLevelUp.SetActive(true); }

			// Current UI
			if (m_ObjLevel_Current != null) { m_ObjLevel_Current.SetActive(true); }
			
			// Next UI
			if (m_ObjLevel_Next != null) { m_ObjLevel_Next.SetActive(true); }
			
			// Max UI
			if (m_ObjLevel_Max != null) { m_ObjLevel_Max.SetActive(false); }
			

			if (m_textLevel_Next != null)
			{
				m_textLevel_Next.gameObject.SetActive(true);
				m_textLevel_Next.text = string.Format("Lv {0}", iLevel + 1);
			}

			if (m_textBuff_Next != null)
			{
				m_textBuff_Next.gameObject.SetActive(true);
				// The next buff is read at iLevel + 1, which is one past the row count when iLevel
				// equals maxLevel.
				SetTextBuff(m_textBuff_Next, iLevel + 1, strBuffTid);
			}

			if (m_ObjLevel_Max != null) { m_ObjLevel_Max.SetActive(false); }
		}
	}

	/// <summary>
	/// 버프 세팅
	/// </summary>
	private void SetTextBuff(UILabel text, int iLevel, string strTid)
	{
		if (text == null)
		{
			return;
		}

		string strBuffDesc = string.Empty;
	
		// Bots read the buff by level and tid. Gear reads it through the gear's own buff tid and
		// m_gearTime, and leaves the label empty when the gear is missing or has no buff.
		if (m_eObjectType == ObjectType.eBot)
		{
			strBuffDesc = AssetTable.Instance.m_buffTable.GetBuffDesc(iLevel, strTid);
		}
		else
		{
			Asset_GearData gearData = AssetTable.Instance.m_gearTable.GetAssetData(strTid );
			if( gearData == null || string.IsNullOrEmpty(gearData.m_buffTID) )
			{
				text.text = string.Empty;
				return;
			}
			
			AssetTable.Instance.m_buffTable.GetBuffDescForGear(gearData.m_gearTime ,iLevel,gearData.m_buffTID, ref strBuffDesc);
		}

		text.text = strBuffDesc;
		// The label is set before SetLabel runs, so the localization step sees the new text.
		LocalizeManager.Instance.SetLabel(text, -1);
	}

    void OnBackButton()
    {
		BtnClose();
    }

	public void BtnClose()
	{
		// Starts the fade on the level-up helper that the lobby manager holds, which actually
		// hides the object only after the fade ends.
		UILobbyManager.Instance.m_uiLevelUpHelper.CloseAlpha();

		// Bot and gear close their detail panels and reset their level-up animation; the character
		// type only closes its panel.
		if( m_eObjectType == ObjectType.eBot )
		{
			m_BotHelper.ClosePanelDetail();
			m_BotHelper.m_LevelUpAniHelper.Reset();
		}
		else if( m_eObjectType == ObjectType.eGear)
		{
			m_GearHelper.ClosePanelDetail();
			m_GearHelper.m_LevelUpAniHelper.Reset();
		}
		else if( m_eObjectType == ObjectType.eCharacter )
		{
			m_CharacterHelper.ClosePanelDetail();
		}

		CloseHelper();
	}

	public void OpenAlpha()
	{
		// The object is activated before the tween begins, because components on an inactive
		// object do not update.
		gameObject.SetActive( true );

		TweenAlpha.Begin( gameObject, 0.1f, 1.0f );

		// Registers the panel as an open dialog; CloseAlpha removes it.
		PluginManager.Instance.AddOpenDialog( gameObject );
	}

	public void CloseAlpha()
	{
		// The fade-out calls Close when it finishes, but the panel is removed from the open
		// dialogs at once, before the fade ends.
		TweenAlpha exit = TweenAlpha.Begin( gameObject, 0.1f, 0.0f );
		exit.eventReceiver = gameObject;
		exit.callWhenFinished = "Close";

		PluginManager.Instance.RemoveOpenDialog( gameObject  );
	}

	private void Close()
	{
		// Runs at the end of the fade-out started by CloseAlpha.
		gameObject.SetActive( false );
	}
}
