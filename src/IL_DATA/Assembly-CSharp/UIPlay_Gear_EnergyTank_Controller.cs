/*
 * Drives the on-screen energy tank for the player's field gear. It wraps a Gear_EnergyTank_Gauge
 * and mirrors its state into a slider, a percent label and a row of pack marks. Start clears every
 * widget and chooses the blue or red slider from the gear's energy type. It then sizes the pack
 * backgrounds to the capacity and creates one full-charge effect under each pack mark. Callers add
 * fill through ShowTankGauge and add or spend packs through the Increase and Use methods. Each of
 * these updates the gauge model first, then redraws and lights or hides the mark whose index comes
 * from the pack count.
 */
using UnityEngine;

public class UIPlay_Gear_EnergyTank_Controller : MonoBehaviour
{
    public UIPanel m_panelEnergyTank;
    public UISlider m_energyTankGaugeBlue;
    public UISlider m_energyTankGaugeRed;
    public GameObject[] m_goEnergyPackBlueMarkList;
    public GameObject[] m_goEnergyPackRedMarkList;
    public Transform[] m_goChargePackCapacityList;
    public UILabel m_labelTankPercent;
    /// <summary>
    /// Holds the fill and the pack count; SetTankInfo writes its capacity.
    /// </summary>
    public Gear_EnergyTank_Gauge m_energyTankGauge;

    /// <summary>
    /// Slider of the active energy colour, chosen in SetTankInfo; SetTankGauge and InitTankGauge
    /// write through it, so it must be set before they run.
    /// </summary>
    private UISlider m_tankSlider;
    private bool m_isFieldGear;

    // FullCharge Fx
    public GameObject m_fullChargeFxPrefab;
    /// <summary>
    /// One effect per entry of m_goChargePackCapacityList, added in the same order, so one pack
    /// index addresses both lists.
    /// </summary>
    private BetterList<UIPlay_Gear_FullChargeFx> m_fullChargeFxClones = new BetterList<UIPlay_Gear_FullChargeFx>();

    void OnDestroy()
    {
        if (m_fullChargeFxClones != null)
        {
            m_fullChargeFxClones.Clear();
            m_fullChargeFxClones = null;
        }
    }

    void Start()
    {
        // Order matters: the clear resets every widget, SetTankInfo then turns on only the active
        // colour, and the effects are created last under the pack marks.
        ClearTankInfo();
        SetTankInfo();
        CreateFullChargeFx();
    }

    void ClearTankInfo()
    {
        if (m_energyTankGaugeBlue)
        {
            m_energyTankGaugeBlue.sliderValue = 0f;
        }

        if (m_energyTankGaugeRed)
        {
            m_energyTankGaugeRed.sliderValue = 0f;
        }

        if (m_tankSlider)
        {
            m_tankSlider = null;
        }

        SetEnergyPackBlueList(false);
        SetEnergyPackRedList(false);
        // -1 hides both the pack backgrounds and the marks themselves.
        SetBackgroundForEnergyPackCapacityList(-1);
        SetLabel_EnergyTankPercent(0);
    }

    void SetEnergyPackBlueList(bool active)
    {
        int itor = 0;
        int itorMax = m_goEnergyPackBlueMarkList.Length;

        for (; itor < itorMax; ++itor)
        {
            m_goEnergyPackBlueMarkList[itor].SetActive(active);
        }
    }

    void SetEnergyPackRedList(bool active)
    {
        int itor = 0;
        int itorMax = m_goEnergyPackRedMarkList.Length;

        for (; itor < itorMax; ++itor)
        {
            m_goEnergyPackRedMarkList[itor].SetActive(active);
        }
    }

    // ZetPack Capacity
    void SetBackgroundForEnergyPackCapacityList(int activeCount)
    {
        // -1 hides every background and mark; any other value shows the first activeCount
        // backgrounds and hides the rest, leaving the marks as they are. Example: 5 entries and
        // activeCount 3 show backgrounds 0–2 and hide 3–4.
        if (activeCount == -1)
        {
            int itor = 0;
            int itorMax = m_goChargePackCapacityList.Length;

            for (; itor < itorMax; ++itor)
            {
                m_goChargePackCapacityList[itor].parent.gameObject.SetActive(false);
                m_goChargePackCapacityList[itor].gameObject.SetActive(false);
            }
        }

        else
        {
            int itor = 0;
            int itorMax = m_goChargePackCapacityList.Length;

            for (; itor < itorMax; ++itor)
            {
                if (itor < activeCount)
                {
                    m_goChargePackCapacityList[itor].parent.gameObject.SetActive(true);
                }

                else
                {
                    m_goChargePackCapacityList[itor].parent.gameObject.SetActive(false);
                }
            }
        }
    }

    void SetTankInfo()
    {
        PlayerDatabase_FieldGear palyerDB = PlayerDataBase.Instance.m_fieldGearDB;

        if (palyerDB == null)
        {
            // No gear data, so the tank stays blank.
            ClearTankInfo();
            return;
        }

        FieldGear fieldGear = palyerDB.m_fieldGear;
        // Stored for ShowTankGauge and Check_UseChargePack, which return early when it is false.
        m_isFieldGear = fieldGear.IsFieldGear();

        if (!m_isFieldGear)
        {
            // Only the panel alpha is zeroed; the widgets stay active but are invisible.
            HideUI();
            return;
        }

        Asset_Common.EnergyType energyType = fieldGear.GetEnergyType();

        switch (energyType)
        {
            case Asset_Common.EnergyType.eBlue:
                {
                    // The blue slider becomes the target; the red one is zeroed and hidden, and
                    // only the blue pack marks show.
                    if (!m_energyTankGaugeBlue.gameObject.activeSelf)
                        m_energyTankGaugeBlue.gameObject.SetActive(true);

                    m_tankSlider = m_energyTankGaugeBlue;
                    m_energyTankGaugeRed.sliderValue = 0f;
                    SetEnergyPackBlueList(true);
                    SetEnergyPackRedList(false);
                    m_energyTankGaugeRed.gameObject.SetActive(false);
                }
                break;

            case Asset_Common.EnergyType.eRed:
                {
                    // Mirror of the blue case, with the red slider as the target.
                    if (!m_energyTankGaugeRed.gameObject.activeSelf)
                        m_energyTankGaugeRed.gameObject.SetActive(true);

                    m_tankSlider = m_energyTankGaugeRed;
                    m_energyTankGaugeBlue.sliderValue = 0f;
                    SetEnergyPackBlueList(false);
                    SetEnergyPackRedList(true);
                    m_energyTankGaugeBlue.gameObject.SetActive(false);
                }
                break;

            default:
                {
                    // Any other type clears the tank and leaves the red slider visible without
                    // assigning m_tankSlider.
                    ClearTankInfo();

                    m_energyTankGaugeRed.gameObject.SetActive(true);
                    m_energyTankGaugeBlue.gameObject.SetActive(false);
                }
                break;
        }

        // Capacity is loaded for every type except eMax and sets how many backgrounds are shown.
        if (energyType != Asset_Common.EnergyType.eMax)
        {
            m_energyTankGauge.m_chargePackCapacity = fieldGear.GetChargePackCapacity();
            SetBackgroundForEnergyPackCapacityList(m_energyTankGauge.m_chargePackCapacity);
        }
    }

    void HideUI()
    {
        m_panelEnergyTank.alpha = 0f;
    }

    void SetLabel_EnergyTankPercent(int percentTankGauge)
    {
        m_labelTankPercent.text = string.Format("{0}%", percentTankGauge);
    }

    // ZetPack ที่เต็ม
    public bool CheckOver_TankPackCapacity()
    {
        return m_energyTankGauge.CheckPackCapacity();
    }

    /// <summary>
    /// value is added to the fill, and totalValue is the fill that completes one pack; both are
    /// passed on every call.
    /// </summary>
    public void ShowTankGauge(AudioSource audioSrc, float totalValue, float value)
    {
        if (!m_isFieldGear)
            return;

        bool changePackCount = false;
        m_energyTankGauge.SetPercentGauge(totalValue, value, ref changePackCount);

        // When a pack is completed, its mark lights and the alarm starts before the slider and
        // label are redrawn.
        if (changePackCount)
            ShowChargePackFull(audioSrc);

        SetTankGauge();
    }

    void ShowChargePackFull(AudioSource audioSrc)
    {
        ActiveChargePackCapacityMark(true);
        // Starts the eZetpack alarm with the caller's audio source.
        UIPlayManager.Instance.m_AlarmHelper.StartAlarm(UIPlay_Alarm_Helper.AlarmType.eZetpack, 3321, audioSrc);
    }

    void SetTankGauge()
    {
        SetLabel_EnergyTankPercent(m_energyTankGauge.m_percentTankGauge);
        // Writes the model's rounded fraction, so the slider and the label show the same value.
        m_tankSlider.sliderValue = m_energyTankGauge.m_tankGauge;
    }

    // ใช้ ZetPack
    public bool Check_UseChargePack()
    {
        if (!m_isFieldGear)
            return false;

        return m_energyTankGauge.Check_UseChargePack();
    }

    public void UseChargePack()
    {
        // 1 means the tank was below capacity and the fill carries on; 2 means it was shown full
        // at capacity, so it restarts from empty.
        int ret = m_energyTankGauge.UseChargePack();

        switch (ret)
        {
            case 1:
                break;

            case 2:
                {
                    InitTankGauge();
                }
                break;
        }

        // With active false, the mark at the new pack count is hidden, which is the pack just
        // spent; at zero packs every mark is hidden.
        ActiveChargePackCapacityMark(false);
    }

    // ตั้งแต่ต้น
    void InitTankGauge()
    {
        m_energyTankGauge.ResetTankGauge();
        m_tankSlider.sliderValue = 0f;
        SetLabel_EnergyTankPercent(0);
    }

    void ActiveChargePackCapacityMark(bool active)
    {
        // The shared gear effects begin when a pack fills and end when one is spent.
        if (active)
            DB_PlayScene.Instance.m_GearCommonDB.BeginEffects();
        else
            DB_PlayScene.Instance.m_GearCommonDB.EndEffects();

        if (m_energyTankGauge.m_chargePackCount == 0)
        {
            int itor = 0;
            int itorMax = m_goChargePackCapacityList.Length;
            for (; itor < itorMax; ++itor)
            {
                m_goChargePackCapacityList[itor].gameObject.SetActive(active);
            }
        }

        else
        {
            int itor = 0;

            // Example: a fill that brings the count to 2 lights mark 1; spending from 3 down to 2
            // hides mark 2.
            if (active == true)
                itor = m_energyTankGauge.m_chargePackCount - 1;       // แพ็คที่กำลังเต็ม
            else
                itor = m_energyTankGauge.m_chargePackCount;       // แพ็คที่เต็ม

            m_goChargePackCapacityList[itor].gameObject.SetActive(active);

            if (active)
            {
                // Restarts the effect under that same pack mark.
                DoActiveFullChargeFx(itor, active);
            }
        }
    }

    /// <summary>
    /// Shows every mark whatever the count; IncreaseAllChargePack calls it when all packs are
    /// granted at once.
    /// </summary>
    void DirectActiveChargePackCapacityMark()
    {
        int itor = 0;
        int itorMax = m_goChargePackCapacityList.Length;

        for (; itor < itorMax; ++itor)
        {
            m_goChargePackCapacityList[itor].gameObject.SetActive(true);
        }
    }

    // เพิ่ม ZetPack แบบ 1 ไลน์
    public void IncreaseDirectlyChargePackCount(AudioSource audioSrc = null)
    {
        // 0 means already at capacity and nothing changes; 1 lights the new mark; 2 also redraws
        // because the model has set the tank to 100%.
        int ret = m_energyTankGauge.IncreaseDirectlyChargePackCount();

        switch (ret)
        {
            case 0:
                break;

            case 1:
                {
                    ShowChargePackFull(audioSrc);
                }
                break;

            case 2:
                {
                    ShowChargePackFull(audioSrc);
                    SetTankGauge();
                }
                break;
        }
    }

    // เพิ่ม ZetPack ทั้งหมดแบบ 1 ไลน์
    public void IncreaseAllChargePack()
    {
        m_energyTankGauge.IncreaseAllChargePack();

        // ให้แสดงทั้งหมดเลย
        DirectActiveChargePackCapacityMark();
        SetTankGauge();

        // Calls the shared gear effects directly with the capacity, instead of the per-pack
        // BeginEffects used by ActiveChargePackCapacityMark.
        DB_PlayScene.Instance.m_GearCommonDB.DirectEffect(m_energyTankGauge.m_chargePackCapacity);
    }

    void CreateFullChargeFx()
    {
        int itor = 0;
        int itorMax = m_goChargePackCapacityList.Length;

        UIPlay_Gear_FullChargeFx fxChargeFull = null;
        GameObject goClone = null;
        Transform trClone = null;

        for (; itor < itorMax; ++itor)
        {
            // One clone per capacity slot, parented under its mark with a zeroed local transform
            // so it sits on that mark.
            goClone = Instantiate(m_fullChargeFxPrefab, Vector3.zero, Quaternion.identity) as GameObject;

            if (goClone)
            {
                trClone = goClone.transform;
                trClone.parent = m_goChargePackCapacityList[itor];
                trClone.localPosition = Vector3.zero;
                trClone.localRotation = Quaternion.identity;
                trClone.localScale = Vector3.one;

                fxChargeFull = trClone.GetComponent<UIPlay_Gear_FullChargeFx>();
                // Added in mark order so DoActiveFullChargeFx can look it up by pack index.
                m_fullChargeFxClones.Add(fxChargeFull);
            }
        }
    }

    void DoActiveFullChargeFx(int packMarkItor, bool active)
    {
        if (active == false)
            return;

        // Switching the object off and then on fires its OnEnable, which rewinds and replays the
        // effect's tweens.
        m_fullChargeFxClones[packMarkItor].cachedGameObject.SetActive(false);
        m_fullChargeFxClones[packMarkItor].cachedGameObject.SetActive(true);
    }
}
