/*
 * Keeps a head-up gauge bar above the player's field character and shows the gear's energy fill on
 * it. Start caches the transform and chooses the blue or red slider from the gear's energy type,
 * hiding the other colour. Each frame, Update projects the character's bar anchor through the main
 * camera into UI space and eases the widget toward that point, smoothing each axis separately.
 * ShowHeadUpGearGauge fades the bar in or out, and SetGearGaugeValue writes the fill ratio into
 * the chosen slider.
 */
using UnityEngine;

public class UIPlay_Gear_GaugeOnHead_Controller : MonoBehaviour
{
    public TweenAlpha m_tweenAlpha;
    public UISlider m_uiGaugeBlue;
    public UISlider m_uiGaugeRed;

    private UISlider m_uiGaugeBar;

    private Vector3 m_finalPos = Vector3.zero;

    float m_moveSmoothVelX = 0f;
    float m_moveSmoothVelY = 0f;

    private Transform m_transform;
    private GameObject m_gameObject;
    /// <summary>
    /// The horizontal smoothing time is twice the vertical one, so x lags further behind the target
    /// than y.
    /// </summary>
    private float m_moveSmoothTimeX = 0.08f;
    private float m_moveSmoothTimeY = 0.04f;

    void Start()
    {
        m_gameObject = base.gameObject;
        m_transform = base.transform;

        SetGearGaugeInfo();
    }

    void Update()
    {
        if (m_tweenAlpha)
        {
            // Fully faded out, so the position work is skipped.
            if (m_tweenAlpha.alpha == 0f)
                return;
        }

        PlayerDataBase playerDB = PlayerDataBase.Instance;

        // When the player is stopped the whole gauge is deactivated, and Update no longer runs on
        // it.
        if(playerDB.CheckStopMySelf())
        {
            m_gameObject.SetActive(false);
            return;
        }

        PlayerDataBase_FieldChar playerFielCharDB = playerDB.m_fieldCharDB;

        if (playerFielCharDB == null)
            return;

        Transform trBar = playerFielCharDB.m_fieldChar.m_components.m_myBasicControl.m_spawnPointBar;

        if (trBar == null)
            return;

        // World anchor to screen through the scene camera, then screen back to world through the
        // UI camera, giving the UI-space point above the character.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(trBar.position);
        Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
        m_finalPos.Set(worldPos.x, worldPos.y, 0f);

        // newZ holds the smoothed y; the velocity field carries over between frames as SmoothDamp
        // requires.
        float newZ = Mathf.SmoothDamp(m_transform.position.y, m_finalPos.y, ref m_moveSmoothVelY, m_moveSmoothTimeY);

        // A NaN result leaves the widget where it is for this frame.
        if (float.IsNaN(newZ))
            return;

        float newX = Mathf.SmoothDamp(m_transform.position.x, m_finalPos.x, ref m_moveSmoothVelX, m_moveSmoothTimeX);

        if (float.IsNaN(newX))
            return;

        Vector3 currentPos = Vector3.zero;
        // z comes from m_finalPos, which is always 0.
        currentPos.Set(newX, newZ, m_finalPos.z);

        m_transform.position = currentPos;
    }

    void ClearGearGaugeInfo()
    {
        m_uiGaugeRed.gameObject.SetActive(false);
        m_uiGaugeBlue.gameObject.SetActive(false);
        m_uiGaugeBar = null;
    }

    void SetGearGaugeInfo()
    {
        PlayerDatabase_FieldGear palyerDB = PlayerDataBase.Instance.m_fieldGearDB;

        if (palyerDB == null)
        {
            ClearGearGaugeInfo();
            return;
        }

        Asset_Common.EnergyType energyType = palyerDB.m_fieldGear.GetEnergyType();

        switch (energyType)
        {
            case Asset_Common.EnergyType.eBlue:
                {
                    m_uiGaugeBar = m_uiGaugeBlue;
                    m_uiGaugeRed.gameObject.SetActive(false);
                }
                break;

            case Asset_Common.EnergyType.eRed:
                {
                    m_uiGaugeBar = m_uiGaugeRed;
                    m_uiGaugeBlue.gameObject.SetActive(false);
                }
                break;

            default:
                {
                    ClearGearGaugeInfo();
                }
                break;
        }
    }

    public void ShowHeadUpGearGauge(bool show)
    {
        if (m_tweenAlpha == null)
            return;

        if (show)
        {
            m_tweenAlpha.enabled = true;
            m_tweenAlpha.from = 0f;
            m_tweenAlpha.to = 1f;
            // Either branch sets from and to and restarts the tween.
            m_tweenAlpha.Reset();
        }

        else
        {
            m_tweenAlpha.enabled = true;
            m_tweenAlpha.from = 1f;
            m_tweenAlpha.to = 0f;
            m_tweenAlpha.Reset();
        }
    }

    public void SetGearGaugeValue(float totalVal, float val)
    {
        if (m_uiGaugeBar == null)
            return;

        // Example: val 30 of totalVal 120 fills a quarter of the bar; nothing happens until
        // SetGearGaugeInfo has chosen a colour.
        m_uiGaugeBar.sliderValue = val / totalVal;
    }
}
