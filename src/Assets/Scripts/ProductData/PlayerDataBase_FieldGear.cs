/*
 * Tracks the gear placed on the field. FieldGear keeps the gear id, level, prefab, asset row and
 * buff with its computed value. PlayerDatabase_FieldGear fills it from the user's equip data:
 * SetupGear resolves the equip, then LoadGearData finds the asset row and a buff at the equip
 * level, computes the buff value and writes it into GameDataBase. The prefab is loaded on demand
 * through PatchManager, and the prefab name falls back to a default name.
 */
using UnityEngine;

using static Asset_Common;
using Shared;

[System.Serializable]
public class FieldGear 
{
	/// 설정파일
	public  string                  m_dpGearTID;
	public  int                     m_dpGearLevel;
	
	/// SD 설정파일
	public  GameObject              m_dpGearPrefab;
	public  Asset_GearData          m_dpGearData;
	public  Buff                    m_dpGearBuffData;			// 버프 정보
	private float				    m_dpGearBuffValue;
						

    public float GearBuffValue  {
        get { return (m_dpGearBuffValue); }
        set { m_dpGearBuffValue = value; }
    }

    public void Clear()
    {
        m_dpGearTID      = string.Empty;
        m_dpGearLevel    = 1;
        m_dpGearPrefab   = null;
        m_dpGearData     = null;
        m_dpGearBuffData = null;
        GearBuffValue    = 0;
    }

    /// <summary>
    /// A gear counts as present from its id alone, even when no asset data has loaded.
    /// </summary>
    public bool IsFieldGear()
    {
        return (!string.IsNullOrEmpty(m_dpGearTID));
    }

    public EnergyType GetEnergyType()
    {
        // eMax is returned when no asset row is loaded.
        if (m_dpGearData == null) {
            return (EnergyType.eMax);
        }

        return (m_dpGearData.m_energyType);
    }

    /// <summary>
    /// This and GetChargePackCapacity read m_dpGearData without a check, so the asset row must be
    /// loaded; GetEnergyType is the only accessor here that handles null.
    /// </summary>
    public string GetIconName()
    {
        return (m_dpGearData.m_iconName);
    }

    public int GetChargePackCapacity()
    {
        return(m_dpGearData.m_chargePackCapacity);
    }
}


[System.Serializable]
public class PlayerDatabase_FieldGear 
{
	public FieldGear m_fieldGear;

    public void ClearAll()
    {
        m_fieldGear.Clear();
    }

    /// <summary>
    /// Sets only the id without any table lookup, so the asset row and buff keep their earlier
    /// values.
    /// </summary>
    public void SetFieldGear(string tid)
    {
        m_fieldGear.m_dpGearTID = tid;
    }

    public void SetFieldGear(CUserData userData, string gearTID)
    {
        SetupGear(m_fieldGear, userData, gearTID);
    }

    private void SetupGear(FieldGear fieldGear, CUserData userData, string gearTID)
    {
        if (string.IsNullOrEmpty(gearTID)) {
            fieldGear.Clear();

            return;
        }

        CEquipData equip = userData.GetEquipData(gearTID);
        if (equip == null) {
            fieldGear.Clear();

            return;
        }

        fieldGear.m_dpGearTID = equip.EquipID;

        // The equip level drives both the buff lookup and its value.
        LoadGearData(fieldGear, equip.Level);
    }

    private void LoadGearData(FieldGear fieldGear, int gearlevel)
    {
        AssetTable assetTable = AssetTable.Instance;
        if (assetTable == null) {
            return;
        }

        Asset_Gear asset_Gear = assetTable.m_gearTable;
        if (asset_Gear != null) {
            var gearData = asset_Gear.GetAssetData(fieldGear.m_dpGearTID);

            if (gearData != null) {
                fieldGear.m_dpGearData = gearData;

                if (!string.IsNullOrEmpty(gearData.m_buffTID)) {
                    Asset_Buff asset_Buff = assetTable.m_buffTable;

                    if (asset_Buff != null) {
                        // The buff row and its delta value are both taken for the gear's level;
                        // the value is stored on the gear and pushed into the shared GameDataBase
                        // buff data.
                        fieldGear.m_dpGearBuffData = asset_Buff.GetBuff(gearlevel, gearData.m_buffTID);

                        if (fieldGear.m_dpGearBuffData != null) {
                            fieldGear.GearBuffValue = asset_Buff.GetBuffDeltaValue(fieldGear.m_dpGearBuffData, gearlevel);

                            GameDataBase.Instance.m_buffData.SetBuffValue(fieldGear.m_dpGearBuffData.m_type,
                                fieldGear.GearBuffValue);
                        }
                    }
                }
            }
        }
    }

    // 진짜 기어 프리팹
    public GameObject GetGearPrefab()
    {
        Asset_GearData fData = AssetTable.Instance.m_gearTable.GetAssetData(m_fieldGear.m_dpGearTID);

        if (fData == null) {
            return (null);
        }

        // The prefab is stored in m_dpGearPrefab as well as returned; when the table has no row,
        // the field keeps its earlier prefab.
        return (m_fieldGear.m_dpGearPrefab = Singleton<PatchManager>.GetInstance().GetObject<GameObject>(PatchManager.BundleType.Gears, fData.m_prefabName));
    }

    // Get GearPrefab Name
    public string GetGearPrefabName()
    {
        Asset_GearData fData = AssetTable.Instance.m_gearTable.GetAssetData(m_fieldGear.m_dpGearTID);

        // 디폴트
        if (fData == null)
        {
            // Gear with no table row uses this default prefab name.
            return ("gear_default");
        }

        return (fData.m_prefabName);
    }
}
