/*
 * Keeps the state of two companion bots on the field and passes lifecycle and skill calls on to
 * each bot's Pet component. SetFieldBot turns a pet ID into a TID, level, bot data and buff data
 * by way of the user data and the asset tables, and writes the buff value into the global buff
 * data. GetFieldBotPrefab then loads the prefab from the bundle, after which StartFieldBots starts
 * following and skills. The combined queries look at slot 1 before slot 2, and several of them
 * skip a slot whose IsFieldBot is false. FieldBot_Behaviour holds the two flags that
 * SetInputDisable and SetReCoolTime write and that IsInputControlDisable and IsReCoolTime read.
 */
using UnityEngine;

using static Asset_Common;
using Shared;

/// <summary>
/// Runtime flags for one bot, hidden in the inspector; Clear resets both to false.
/// </summary>
[System.Serializable]
public class FieldBot_Behaviour
{
    [HideInInspector]public bool        m_inputDisable;                     // 입력 불가 여부
    [HideInInspector]public bool        m_isReCoolTime;                     // 스킬쿨타임 상태

    public FieldBot_Behaviour()
    {

    }

    public void Clear()
    {
        m_inputDisable  = false;
        m_isReCoolTime  = false;
    }
}

[System.Serializable]
public class FieldBot
{
    // TID
    public string                   m_dpBotTID;                 // Bot TID
    public int                      m_dpBotLevel       = 1;     // 레벨

    // SD 설정파일
    public GameObject               m_dpBotPrefab;              // 등장시킬 Bot
    public Pet                      m_dpPet;                    // Bot 스크립트
    public Asset_BotData            m_dpBotData;                // 타입(스킬)     
    public Buff                     m_dpBotBuffData;            // 버프 정보
    public float                    m_dpBotBuffValue;           // 수치

    [HideInInspector]public FieldBot_Behaviour m_fieldBotBehaviour;     // 보트 행동관련 

    public float BotBuffValue   {
        get { return (m_dpBotBuffValue); }
        set { m_dpBotBuffValue = value; }
    }

    /// <summary>
    /// Calls m_fieldBotBehaviour.Clear(), so the behaviour object must be non-null. Because TID and
    /// prefab both end up empty, IsFieldBot returns false afterwards.
    /// </summary>
    public void Clear()
    {
        m_dpBotTID      = string.Empty;
        m_dpBotLevel    = 1;
        m_dpBotPrefab   = null;
        m_dpPet         = null;
        m_dpBotData     = null;
        m_dpBotBuffData = null;
        BotBuffValue    = 0;
        m_fieldBotBehaviour.Clear();
    }

    // 필드에 펫이 등장해있는지 여부 
    public bool IsFieldBot()
    {
        // With no prefab the slot counts as present when a TID is set. Any prefab makes it
        // present. So a slot filled by SetupBot counts as present before its prefab is loaded.
        if (m_dpBotPrefab == null)
        {
            // 유료펫이면
            return (!string.IsNullOrEmpty(m_dpBotTID));
        }

        // 무료펫이면
        return (m_dpBotPrefab != null) ? true : false;
    }

    // 캐릭터의 입력 제한 설정(고정/해제)
    public void SetInputDisable(bool disable)
    {
        // The lock is only honoured when the buff data has m_inputControlBlock; otherwise the flag
        // is forced to false whatever the argument is.
        if (m_dpBotBuffData != null &&
            m_dpBotBuffData.m_inputControlBlock)
        {
            m_fieldBotBehaviour.m_inputDisable = disable;
        }
        else
        {
            m_fieldBotBehaviour.m_inputDisable = false;
        }
    }

    public void SetReCoolTime(bool time)
    {
        m_fieldBotBehaviour.m_isReCoolTime = time;
    }

    // 펫의 생존여부
    public bool IsKeepLife()
    {
        // 적용하지 않아야 하는 버프
        if (m_dpBotBuffData != null)
        {
            // A missing buff passes this check, so with no buff and no re-cooldown the result is
            // true.
            if (!m_dpBotBuffData.m_keepLife)
            {
                return (false);
            }
        }

        // 재쿨타임인가
        if (m_fieldBotBehaviour.m_isReCoolTime)
        {
            return (false);
        }

        return (true);
    }

    /// <summary>
    /// 버프 스킬 확인(발동/해제)
    /// </summary>
    /// <param name='buffType'>
    /// Buff type.
    /// </param>
    public void CheckSkillBuff(BuffType buffType)
    {
        // A slot without a Pet component does nothing.
        if (m_dpPet == null)
        {
            return;
        }

        m_dpPet.CheckSkillBuff(buffType);
    }

    public bool IsActionEnable(BuffType buffType)
    {
        if (m_dpPet == null)
        {
            return (false);
        }

        return (m_dpPet.IsActionEnable(buffType));
    }

    private void ReleaseFx()
    {
        if (m_dpPet != null) { m_dpPet.ReleaseFx(); }
    }

    private void _Destroy()
    {
    }

    public void ClearAll()
    {
        // Effects are released before Clear, because Clear nulls m_dpPet.
        ReleaseFx();
        _Destroy();
        Clear();
    }

    public void StartBot()
    {
        if (m_dpPet == null)
        {
            return;
        }

        // Order on start: follow from spawn, then link the skill type references, then start the
        // active skill.
        m_dpPet.StartFollow(StartFollowTimeYieldType.eSpawn);
        
        m_dpPet.LinkSkillTypeReference();
        m_dpPet.StartBotActiveSkill();
    }


    public float GetCoolTime()
    {
        float fCoolTime = 0f;

        // Needs m_dpBotBuffData to be non-null. For base cooldown 10: ePow with value 0.8 gives 8;
        // another apply type with 0.8 gives 9.2; subtracting 12 gives -2, which is clamped to 0.
        if (m_dpBotBuffData.m_applyType == Buff_ApplyType.ePow)
        {
            fCoolTime = m_dpBotBuffData.m_coolTime * m_dpBotBuffValue;
        }
        else
        {
            fCoolTime = m_dpBotBuffData.m_coolTime - m_dpBotBuffValue;
        }

        if (fCoolTime < 0f)
        {
            fCoolTime = 0f;
        }

        return (fCoolTime);
    }
}

[System.Serializable]
public class PlayerDataBase_FieldBots {

    /// <summary>
    /// Two fixed slots, selected by eFieldBot1 and eFieldBot2.
    /// </summary>
    public FieldBot m_fieldBot1;
    public FieldBot m_fieldBot2;

    public void StartFieldBots()
    {
        if (m_fieldBot1.IsFieldBot()) { m_fieldBot1.StartBot(); }
        if (m_fieldBot2.IsFieldBot()) { m_fieldBot2.StartBot(); }
    }

	public void StopSound()
	{
		// IsFieldBot can be true while the prefab is null, so the null check is needed before
		// reading audio.
		if (m_fieldBot1.IsFieldBot() && m_fieldBot1.m_dpBotPrefab != null)
		{
			// audio is Unity's legacy shortcut to the AudioSource; the if uses Unity's bool
			// conversion, which is false when the component is missing.
			var audio = m_fieldBot1.m_dpBotPrefab.audio;
			if ( audio ) audio.Stop();
		}
		
		if (m_fieldBot2.IsFieldBot() && m_fieldBot2.m_dpBotPrefab != null)
		{
			var audio = m_fieldBot2.m_dpBotPrefab.audio;
			if ( audio ) audio.Stop();
		}
	}
	
	public void StopSkillAI()
	{
		// Only sets the Pet's IsStopSkill flag; RestartSkillAI sets it back to false.
		if (m_fieldBot1.IsFieldBot() && m_fieldBot1.m_dpPet != null) { m_fieldBot1.m_dpPet.IsStopSkill = true; }
		if (m_fieldBot2.IsFieldBot() && m_fieldBot2.m_dpPet != null) { m_fieldBot2.m_dpPet.IsStopSkill = true; }
	}
	
	public void RestartSkillAI()
	{
		if (m_fieldBot1.IsFieldBot() && m_fieldBot1.m_dpPet != null) { m_fieldBot1.m_dpPet.IsStopSkill = false; }
		if (m_fieldBot2.IsFieldBot() && m_fieldBot2.m_dpPet != null) { m_fieldBot2.m_dpPet.IsStopSkill = false; }
	}

    // 대표펫 지정하기
    public void SetMainBot(string tid) {
        // Writes the same TID into both slots, which makes both count as present when they have no
        // prefab.
        m_fieldBot1.m_dpBotTID = tid;
        m_fieldBot2.m_dpBotTID = tid;
    }

    // 필드펫 지정하기
    public void SetFieldBot(CUserData userData, string petID1, string petID2) {
        SetupBot(m_fieldBot1, userData, petID1);
        SetupBot(m_fieldBot2, userData, petID2);
    }

    // pet 정보 설정
    private void SetupBot(FieldBot fieldBot, CUserData userData, string petID) {
        // An empty ID or an unknown pet clears the slot, so it stops counting as present.
        if (petID == string.Empty) {
            fieldBot.Clear();

            return;
        }

        CPetData pet = userData.GetPetData(petID);
        if (pet == null) {
            fieldBot.Clear();

            return;
        }

        // The TID is written before the table lookups. If AssetTable is missing, the slot keeps
        // its earlier bot data, level and buff alongside the new TID.
        fieldBot.m_dpBotTID = pet.PetID;

        AssetTable assetTable = AssetTable.Instance;
        if (assetTable == null) {
            return;
        }

        Asset_Bot asset_Bot = assetTable.m_botTable;
        if (asset_Bot != null) {
            var botData = asset_Bot.GetAssetData(pet.PetID);

            if (botData != null) {
                fieldBot.m_dpBotData = botData;
                fieldBot.m_dpBotLevel = pet.Level;
                // The buff is reset first, so a bot without a buff TID, or one whose lookup fails,
                // ends up with null and 0.
                fieldBot.m_dpBotBuffData = null;
                fieldBot.BotBuffValue = 0;

                if (!string.IsNullOrEmpty(botData.m_buffTID)) {
                    Asset_Buff asset_Buff = assetTable.m_buffTable;

                    if (asset_Buff != null) {
                        fieldBot.m_dpBotBuffData = asset_Buff.GetBuff(pet.Level, botData.m_buffTID);

                        if (fieldBot.m_dpBotBuffData != null) {
                            // The value is computed for the pet's level and also stored in the
                            // global buff data under the buff type. When both slots share a type,
                            // slot 2 writes last.
                            fieldBot.BotBuffValue = asset_Buff.GetBuffDeltaValue(fieldBot.m_dpBotBuffData, pet.Level);

                            GameDataBase.Instance.m_buffData.SetBuffValue(fieldBot.m_dpBotBuffData.m_type,
                                fieldBot.BotBuffValue);
                        }
                    }
                }
            }
        }
    }

    // botPrefabName 구하기
    public string GetBotPrefabName(CommonEnum.FIELDBOT_ORDER order)
    {
        // Only the TID is checked, not IsFieldBot, and the bot table result is used directly. Any
        // other order value returns an empty string.
        CommonEnum.FIELDBOT_ORDER fOrder_1   = CommonEnum.FIELDBOT_ORDER.eFieldBot1;
        CommonEnum.FIELDBOT_ORDER fOrder_2   = CommonEnum.FIELDBOT_ORDER.eFieldBot2;

        // 펫 1
        if (order == fOrder_1)
        {
            // 펫 없을 때
            if (string.IsNullOrEmpty(m_fieldBot1.m_dpBotTID))
            {
                return (string.Empty);
            }

            // 펫 있을 때
            return (AssetTable.Instance.m_botTable.GetAssetData(m_fieldBot1.m_dpBotTID).m_prefabName);

        }

        // 펫 2
        if (order == fOrder_2)
        {
            // 펫 없을 때
            if (string.IsNullOrEmpty(m_fieldBot2.m_dpBotTID))
            {
                return (string.Empty);
            }

            // 펫 있을 때
            return (AssetTable.Instance.m_botTable.GetAssetData(m_fieldBot2.m_dpBotTID).m_prefabName);
        }

        return (string.Empty);
    }

    // FieldBot 구하기
    public FieldBot GetFieldBot(CommonEnum.FIELDBOT_ORDER order)
    {
        CommonEnum.FIELDBOT_ORDER fOrder_1 = CommonEnum.FIELDBOT_ORDER.eFieldBot1;
        CommonEnum.FIELDBOT_ORDER fOrder_2 = CommonEnum.FIELDBOT_ORDER.eFieldBot2;

        // 펫 1
        if (order == fOrder_1)
        {
            // A valid order still returns null when that slot is not present.
            if (m_fieldBot1.IsFieldBot())
            {
                return (m_fieldBot1);
            }
        }

        // 펫 2
        if (order == fOrder_2)
        {
            if (m_fieldBot2.IsFieldBot())
            {
                return (m_fieldBot2);
            }
        }

        return (null);
    }

    // 펫의 입력제한을 건다
    public bool IsInputControlDisable()
    {
        // Reads the flags without calling IsFieldBot; cleared slots hold false because Clear
        // resets them.
        if (m_fieldBot1.m_fieldBotBehaviour.m_inputDisable ||
            m_fieldBot2.m_fieldBotBehaviour.m_inputDisable
		   )
        {
            return (true);
        }

        return (false);
    }

    // 필드상에 펫중에 스킬쿨타임 상태가 있는가
    public bool IsReCoolTime()
    {
        if (m_fieldBot1.m_fieldBotBehaviour.m_isReCoolTime ||
            m_fieldBot2.m_fieldBotBehaviour.m_isReCoolTime
		   )
        {
            return (true);
        }

        return (false);
    }

    // 필드상에 펫 중에 생존효과를 발동시킬 펫이 있는가
    public bool IsKeepLife()
    {
        // Returns as soon as slot 1 qualifies; slot 2 is checked only otherwise.
        if (m_fieldBot1.IsFieldBot() && 
			m_fieldBot1.IsKeepLife()
		   )
        {
            return (true);
        }
        
        if (m_fieldBot2.IsFieldBot() && 
			m_fieldBot2.IsKeepLife()
		   )
        {
            return (true);
        }

        return (false);
    }

    // 버프 스킬 확인(발동/해제)
    public void CheckSkillBuff(BuffType buffType)
    {
        // Both present slots are checked, slot 1 first.
        if (m_fieldBot1.IsFieldBot())
        {
            m_fieldBot1.CheckSkillBuff(buffType);
        }

        if (m_fieldBot2.IsFieldBot())
        {
            m_fieldBot2.CheckSkillBuff(buffType);
        }
    }

    // 버프 스킬 확인(발동/해제)
    public bool IsActionEnable(BuffType buffType)
    {
        bool activeEnable = false;
        
        // Slot 2 is asked only when slot 1 is absent or reported false.
        if (m_fieldBot1.IsFieldBot()) { activeEnable = m_fieldBot1.IsActionEnable(buffType); }

        if (!activeEnable && m_fieldBot2.IsFieldBot()) { activeEnable = m_fieldBot2.IsActionEnable(buffType); }
		
        return (activeEnable);
    }

    public void ClearAll()
    {
        // Only present slots are released and cleared; an absent slot is left as it is.
        if (m_fieldBot1.IsFieldBot()) { m_fieldBot1.ClearAll(); }
        
        if (m_fieldBot2.IsFieldBot()) { m_fieldBot2.ClearAll(); }
    }

    // 일치하는 Bot 존재 확인
    public bool IsExistBot(int nid)
    {
        // Expects m_dpBotData to be set on any slot that counts as present, since it is read
        // without a null check.
        if (m_fieldBot1.IsFieldBot() && m_fieldBot1.m_dpBotData.m_nid == nid)
        {
            return (true);
        }

        if (m_fieldBot2.IsFieldBot() && m_fieldBot2.m_dpBotData.m_nid == nid)
        {
            return (true);
        }

        return (false);
    }

    // GetFieldBotPrefab
    public GameObject GetFieldBotPrefab(FieldBot fieldBot)
    {
        // Looks up the bot data by TID and loads its prefab by name from the Bots bundle. The
        // prefab is stored in the slot and returned. When no data is found it returns null and
        // leaves the old prefab in place.
        Asset_BotData fData = AssetTable.Instance.m_botTable.GetAssetData(fieldBot.m_dpBotTID);

        if (fData == null)
        {
            return (null);
        }

        return (fieldBot.m_dpBotPrefab = Singleton<PatchManager>.GetInstance().GetObject<GameObject>(PatchManager.BundleType.Bots, fData.m_prefabName));
    }
}
