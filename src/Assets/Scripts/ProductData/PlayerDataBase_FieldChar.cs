/*
 * Tracks the character placed on the field. FieldChar keeps its table id, asset row, buff and
 * spawned object, and FieldCharInstance caches the player component references.
 * PlayerDataBase_FieldChar fills these in order: SetFieldChar resolves the character from user
 * data, then its asset row and an optional buff whose value it writes into GameDataBase, and
 * CharInstantiate later loads the prefab through PatchManager and spawns it. An empty or unknown
 * id clears the character, which also destroys any spawned object.
 */
using System;
using UnityEngine;

using static Asset_Common;
using Shared;

/// 화면에 등장할 캐릭터 정보
[System.Serializable]
public class FieldCharInstance {

	public Player_BasicControl      m_myBasicControl;
	public Player_Controller		m_myController;
	public Player_AnimationControl  m_myAnimControl;
    public Player_GearControl       m_myGearControl;
    public Player_PetControl        m_myPetControl;
    public Player_ShieldControl     m_myShieldControl;

    /// <summary>
    /// Only drops the references; the components themselves are left untouched.
    /// </summary>
    public void Clear()
    {
        m_myBasicControl    = null;
        m_myController      = null;
        m_myAnimControl     = null;
        m_myGearControl     = null;
        m_myPetControl      = null;
        m_myShieldControl   = null;
    }
}


/// 화면에 등장할 캐릭터 정보
[System.Serializable]
public class FieldChar {
	
    // 설정파일
	public  string                    m_dpTID;          // Character TID
	public  int                       m_dpLevel;        // 레벨

    // SD 설정파일
	public  GameObject                m_dpPrefab;       // 등장시킬 캐릭터 프리팹
	public  GameObject                m_dpInstance;	    // 등장시킬 캐릭터 인스턴스

	public  Transform                 m_dpInstTransform;
	public  Asset_CharacterData       m_dpAssetData;
	public  Buff                      m_dpBuffData;     // 버프 정보
	public  float                     m_dpBuffValue;

	[HideInInspector] public  FieldCharInstance    m_components;

	/// <summary>
	/// Destroy removes only the spawned object and keeps the id, asset and buff data, while Clear
	/// removes the object and resets everything.
	/// </summary>
	public void Destroy()
	{
		if( m_dpInstance ) {
			GameObject.Destroy( m_dpInstance );
			m_dpInstance = null;
		}
	}

	public void Clear()
	{
		if( m_dpInstance ) {
			GameObject.Destroy( m_dpInstance );
			m_dpInstance = null;
		}

		m_dpTID				 = string.Empty;
		// The level resets to 1, not 0.
		m_dpLevel 			 = 1;
		m_dpPrefab			 = null;
		m_dpInstTransform	 = null;
		m_dpAssetData		 = null;
		m_dpBuffData 		 = null;
		m_dpBuffValue        = 0;

        // The component cache can be null, so its reset is optional.
        if (m_components != null)
        {
            m_components.Clear();
        }
	}

    /// <summary>
    /// SetFieldChar in this file does not write m_dpBuffValue; it passes the buff's m_addValueF
    /// straight to GameDataBase.
    /// </summary>
    public float GetCharBuffValue()
    {
        return (m_dpBuffValue);
    }
}

// 합길 스킬 테이블
[System.Serializable]
public class FieldCharSkill
{
    // 스킬을 마스터 해당되면 True
    public bool IsDeliverMaster;

    /// <summary>
    /// Reset_StartPlay calls this so that every run starts with the master flag off.
    /// </summary>
    public void Init()
    {
        IsDeliverMaster = false;
    }
}

/// 화면에 등장할 캐릭터 정보
[System.Serializable]
public class PlayerDataBase_FieldChar {
	
	public FieldChar        m_fieldChar;
    public FieldCharSkill   m_fieldCharSkill;   // 합길 스킬 관련

    public void ClearAll()
    {
        m_fieldChar.Clear();
    }

    // 다시 시작 상태로 되돌리기
    public void Reset_StartPlay()
    {
        m_fieldCharSkill.Init();
    }

	/// <summary>
	/// Empty ids and characters the user does not own both end in Clear, which leaves an empty
	/// field character.
	/// </summary>
	public void SetFieldChar(CUserData userData, string charTID)
	{
		if (string.IsNullOrEmpty(charTID)) {
			m_fieldChar.Clear();

			return;
		}

		CCharData charData = userData.GetCharData(charTID);
		if (charData == null) {
			m_fieldChar.Clear();

			return;
		}

		// The id is stored before the table lookups, so if AssetTable is missing the id changes
		// while the asset row and buff keep their earlier values.
		m_fieldChar.m_dpTID = charData.CharID;

		AssetTable assetTable = AssetTable.Instance;
		if (assetTable == null) {
			return;
		}

        Asset_Character asset_Character = assetTable.m_charTable;
        if (asset_Character != null) {
            var charAsset = asset_Character.GetAssetData(charData.CharID);

            if (charAsset != null) {
                m_fieldChar.m_dpAssetData = charAsset;

                if (!string.IsNullOrEmpty(charAsset.m_buffTID)) {
                    Asset_Buff asset_Buff = assetTable.m_buffTable;

                    if (asset_Buff != null) {
                        // The character buff is always fetched at level 1, whereas gear buffs use
                        // the equip level.
                        m_fieldChar.m_dpBuffData = asset_Buff.GetBuff(1, charAsset.m_buffTID);

                        if (m_fieldChar.m_dpBuffData != null) {
                            // Writes the buff's type and value into the shared GameDataBase buff
                            // data, where other systems read it.
                            GameDataBase.Instance.m_buffData.SetBuffValue(m_fieldChar.m_dpBuffData.m_type,
                                m_fieldChar.m_dpBuffData.m_addValueF);
                        }
                    }
                }
            }
        }
    }

    // charPrefabName 구하기
    public string GetCharPrefabName()
    {
        // An id with no table row gives an empty name.
        Asset_CharacterData fData = AssetTable.Instance.m_charTable.GetAssetData(m_fieldChar.m_dpTID);

        if (fData == null)
        {
            return (string.Empty);
        }

        return (fData.m_prefabName);
    }

	private GameObject GetCharPrefab()
	{
		Asset_CharacterData fData = AssetTable.Instance.m_charTable.GetAssetData(m_fieldChar.m_dpTID);
		if (fData == null) {
			return (null);
		}

		// The result is also stored in m_dpPrefab, which CharInstantiate reads; when the table has
		// no row, the field keeps whatever prefab it held before.
		return (m_fieldChar.m_dpPrefab = Singleton<PatchManager>.GetInstance().GetObject<GameObject>(PatchManager.BundleType.Characters, fData.m_prefabName));
	}

    public GameObject CharInstantiate(Transform spawnPoint) {
		GetCharPrefab();

        if (m_fieldChar.m_dpPrefab == null){
            return (null);
        }

        // Spawns at the spawn point's position and rotation, so spawnPoint must be non-null.
        m_fieldChar.m_dpInstance = UnityEngine.Object.Instantiate(m_fieldChar.m_dpPrefab, spawnPoint.position, spawnPoint.rotation) as GameObject;

        if (m_fieldChar.m_dpInstance){
            m_fieldChar.m_dpInstTransform = m_fieldChar.m_dpInstance.transform;
        }

        return (m_fieldChar.m_dpInstance);
    }

    /// <summary>
    /// These accessors read m_components directly and expect the component cache to be filled.
    /// </summary>
    public Player_Controller GetMyController() {
        return (m_fieldChar.m_components.m_myController);
    }

    public Player_AnimationControl GetMyAnimControl() {
        return (m_fieldChar.m_components.m_myAnimControl);
    }

    public Player_GearControl GetMyGearControl() {
        return (m_fieldChar.m_components.m_myGearControl);
    }
}
