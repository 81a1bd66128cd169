/*
 * Serializable gear property types: a base class holds the gear type, and each subclass's
 * constructor sets that type, so code reading the base field can tell the kinds apart without a
 * type check.
 */
using System;
using UnityEngine;

#region 装备属性
[System.Serializable]
public class BaseGearProperty
{
    /// <summary>
    /// Only the subclass constructors here set this, so a plain base instance keeps the enum's
    /// default value.
    /// </summary>
    public CommonEnum.GEAR_TYPE m_gearType;
}

[System.Serializable]
public class BaseGearProperty_Rocket : BaseGearProperty
{
    public BaseGearProperty_Rocket()
    {
        m_gearType = CommonEnum.GEAR_TYPE.eRocket;
    }
}

[System.Serializable]
public class BaseGearProperty_Glider : BaseGearProperty
{
    public BaseGearProperty_Glider()
    {
        m_gearType = CommonEnum.GEAR_TYPE.eGlider;
    }
}

[System.Serializable]
public class BaseGearProperty_Propeller : BaseGearProperty
{
    public BaseGearProperty_Propeller()
    {
        m_gearType = CommonEnum.GEAR_TYPE.ePropeller;
    }
}

[System.Serializable]
public class BaseGearProperty_Booster2 : BaseGearProperty
{
    public BaseGearProperty_Booster2()
    {
        m_gearType = CommonEnum.GEAR_TYPE.eBooster2;
    }
}
#endregion
