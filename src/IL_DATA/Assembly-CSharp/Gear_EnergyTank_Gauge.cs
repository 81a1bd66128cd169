/*
 * Tracks an energy tank made of two parts: a fill value that builds toward a total, and a count of
 * full charge packs that stops at a capacity. SetPercentGauge adds input to the fill and turns it
 * into a whole percent and a 0–1 fraction. When the tank fills, it becomes one more pack. The
 * direct and all-pack methods add packs without touching the fill, and UseChargePack spends one.
 * The capacity must be written from outside before use, and the integer return codes tell the
 * caller whether capacity was reached.
 */
using UnityEngine;

[System.Serializable]
public class Gear_EnergyTank_Gauge
{
    public int m_percentTankGauge = 0;              // 0 ~ 100
    public float m_tankGauge = 0f;                  // 0.00 ~ 1.00

    /// <summary>
    /// Written by the UI controller from the field gear; CheckPackCapacity compares the pack count
    /// against it.
    /// </summary>
    [HideInInspector] public int m_chargePackCapacity;
    [HideInInspector] public int m_chargePackCount;
    [HideInInspector] public float m_accumTotalValue;
    /// <summary>
    /// Fill added so far toward the total passed to SetPercentGauge; it goes back to zero each time
    /// a pack is completed below capacity.
    /// </summary>
    [HideInInspector] public float m_accumValue;

    // ----------------------------------------------------------------------------- //

    public void ResetTankGauge()
    {
        m_percentTankGauge = 0;
        m_tankGauge = 0f;
        // Pack count and capacity are kept, so only the current fill is cleared.
        m_accumValue = 0f;
    }

    public bool CheckPackCapacity()
    {
        // Tests equality; the increment paths check capacity before adding, so through these
        // methods the count stops exactly at capacity.
        return (m_chargePackCapacity == m_chargePackCount) ? true : false;
    }

    // return 0 ZetPack này không là gì cả, 1 เป็น ZetPack bình thường, 2 เป็น ZetPack ทั้งหมด
    // Tăng ZetPack 1 ไลน์ แบบ 1 ไลน์
    public int IncreaseDirectlyChargePackCount()
    {
        if (CheckPackCapacity())
            return 0;

        ++m_chargePackCount;

        // When this pack is the last one, the gauge is shown full instead of emptied, since no
        // further pack can be filled.
        if (CheckPackCapacity())
        {
            m_accumValue = 0f;
            m_percentTankGauge = 100;
            m_tankGauge = 1f;

            return 2;
        }

        return 1;
    }

    // เพิ่ม ZetPack ทั้งหมด
    public void IncreaseAllChargePack()
    {
        m_chargePackCount = m_chargePackCapacity;

        m_accumValue = 0f;
        m_percentTankGauge = 100;
        m_tankGauge = 1f;
    }

    public void SetPercentGauge(float totalValue, float value, ref bool changePackCount)
    {
        // Example: total 200, accumulated 150 and value 60 give 210 ≥ 200, so a pack is added; if
        // capacity is not yet reached the fill drops to 0 and the surplus 10 is discarded, not
        // carried over.
        m_accumValue += value;

        if(totalValue <= m_accumValue)
        {
            if(CheckPackCapacity())
            {
                // At capacity the fill is clamped to the total so it cannot keep growing.
                m_accumValue = totalValue;
                m_percentTankGauge = 100;
                m_tankGauge = 1f;
                return;
            }

            ++m_chargePackCount;

            if(CheckPackCapacity())
            {
                m_accumValue = totalValue;
                m_percentTankGauge = 100;
                m_tankGauge = 1f;
                changePackCount = true;
                return;
            }

            m_accumValue = 0f;
            m_percentTankGauge = 0;
            m_tankGauge = 0f;
            changePackCount = true;
            return;
        }

        // Truncating cast: 199 of 200 gives 99, and m_tankGauge is taken from that rounded percent
        // (0.99), not from the raw ratio.
        m_percentTankGauge = (int)((m_accumValue / totalValue) * 100f);
        m_tankGauge = ((float)m_percentTankGauge * 0.01f);
    }

    public bool Check_UseChargePack()
    {
        return (m_chargePackCount == 0) ? false : true;
    }

    // return 1 ZetPack ธรรมดา, 2 ZetPack เป็นทั้งหมด, 0 ไม่มีการเปลี่ยนแปลงใดๆ
    public int UseChargePack()
    {
        if (m_chargePackCount == 0)
            return 0;

        // Read before the decrement, so 2 means the tank was at capacity and shown full when the
        // pack was spent.
        int ret = (CheckPackCapacity()) ? 2 : 1;

        --m_chargePackCount;

        if (m_chargePackCount <= 0)
            m_chargePackCount = 0;

        return ret;
    }
}
