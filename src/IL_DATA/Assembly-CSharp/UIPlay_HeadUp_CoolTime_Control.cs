/*
 * Shows a cooldown bar above one field bot and fills or drains it over time. Until the bot for
 * m_fieldBotOrder has a pet with a cool-time anchor, Update keeps calling SetupCoolTimeBar, which
 * registers this control on the pet. After that, SetCoolTimeBarValue loads a total and a starting
 * value. While updating is on and not held, each frame adds or subtracts Time.deltaTime depending
 * on the direction. The bar follows the pet's anchor through the scene and UI cameras with
 * per-axis smoothing, even while faded out.
 */
using UnityEngine;

public class UIPlay_HeadUp_CoolTime_Control : MonoBehaviour
{
    public CommonEnum.FIELDBOT_ORDER m_fieldBotOrder;
    public TweenAlpha m_tweenAlpha;
    public UISlider m_uiCoolTimeBar;

    private Pet m_pet;
    private Transform m_transform;
    private GameObject m_gameObject;
    private bool m_ascendingOrder;
    /// <summary>
    /// Total and running value of the cooldown, loaded by SetCoolTimeBarValue and advanced each
    /// frame.
    /// </summary>
    private float m_barTotalValue = 0f;
    private float m_barDeltaValue = 0f;

    /// <summary>
    /// Set by SetCoolTimeUpdateInfo; while it is false the bar keeps its value but still follows
    /// the pet.
    /// </summary>
    [System.NonSerialized]
    public bool m_updateCoolTime = false;

	/// <summary>
	/// Pauses both count directions without clearing the running value.
	/// </summary>
	[System.NonSerialized]
	public bool m_isHoldCoolTime = false;
    public UILabel m_labelCoolTime;

    private Vector3 m_finalPos = Vector3.zero;

    float m_moveSmoothVelX = 0f;
    float m_moveSmoothVelY = 0f;

    private float m_moveSmoothTimeX = 0.08f;
    private float m_moveSmoothTimeY = 0.04f;

    void OnDestroy()
    {
        m_pet = null;
    }

    void Start()
    {
        m_gameObject = base.gameObject;
        m_transform = base.transform;

        if (m_labelCoolTime)
            m_labelCoolTime.text = string.Empty;
    }

    void Update()
    {
        if (m_pet == null)
        {
            // No pet yet, so the lookup is retried every frame and nothing else runs until it
            // succeeds.
            SetupCoolTimeBar();
            return;
        }

        PlayerDataBase playerDB = PlayerDataBase.Instance;
        if(playerDB.CheckStopMySelf())
        {
            m_gameObject.SetActive(false);
            return;
        }

        // Faded out: the bar keeps following the pet but its value is not advanced.
        if (m_tweenAlpha.alpha == 0f)
        {
            SetPositionCoolTimeBar();
            return;
        }

        if (m_updateCoolTime)
        {
            if (m_ascendingOrder)
            {
                UpdateCoolTimeBar_AscendingValue();
            }

            else
            {
                UpdateCoolTimeBar_DescendingValue();
            }
        }

        SetPositionCoolTimeBar();
    }

    void SetPositionCoolTimeBar()
    {
        // Only reached with m_pet set, and SetupCoolTimeBar keeps m_pet only when this anchor
        // exists.
        Transform trBar = m_pet.m_spawnPointCoolTimeBar;

        Vector3 screenPos = Camera.main.WorldToScreenPoint(trBar.position);
        Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
        m_finalPos.Set(worldPos.x, worldPos.y, 0f);

        float newZ = Mathf.SmoothDamp(m_transform.position.y, m_finalPos.y, ref m_moveSmoothVelY, m_moveSmoothTimeY);

        if (float.IsNaN(newZ))
            return;

        float newX = Mathf.SmoothDamp(m_transform.position.x, m_finalPos.x, ref m_moveSmoothVelX, m_moveSmoothTimeX);

        if (float.IsNaN(newX))
            return;

        Vector3 currentPos = Vector3.zero;
        currentPos.Set(newX, newZ, m_finalPos.z);

        m_transform.position = currentPos;
    }

    public void SetupCoolTimeBar()
    {
        PlayerDataBase_FieldBots playerBotsDB = PlayerDataBase.Instance.m_fieldBotDB;
        if (playerBotsDB == null)
            return;

        FieldBot targetFieldBot = playerBotsDB.GetFieldBot(m_fieldBotOrder);
        if (targetFieldBot == null)
            return;

        m_pet = targetFieldBot.m_dpPet;
        if (m_pet == null)
            return;

        if (m_pet.m_spawnPointCoolTimeBar == null)
        {
            // No anchor: unhook from the pet and clear m_pet so Update retries on the next frame.
            m_pet.m_uiCoolTimeBarControl = null;
            m_pet = null;
            return;
        }

        // The pet keeps a reference back to this control.
        m_pet.m_uiCoolTimeBarControl = this;
    }

    public void ShowHeadUpCoolTimeBar(bool show)
    {
        if (m_tweenAlpha == null)
            return;

        if (show)
        {
            m_tweenAlpha.enabled = true;
            m_tweenAlpha.from = 0f;
            m_tweenAlpha.to = 1f;
            // Fade-in takes 0.1 s; fade-out is given zero duration.
            m_tweenAlpha.duration = 0.1f;
            m_tweenAlpha.Reset();
        }

        else
        {
            m_tweenAlpha.enabled = true;
            m_tweenAlpha.from = 1f;
            m_tweenAlpha.to = 0f;
            m_tweenAlpha.duration = 0f;
            m_tweenAlpha.Reset();
        }
    }

    public void SetCoolTimeUpdateInfo(bool isUpdate)
    {
        m_updateCoolTime = isUpdate;
    }

	public void SetHoldCoolTime(bool isHold)
	{
		m_isHoldCoolTime = isHold;
	}

    public void SetCoolTimeBarValue(float totalTime, float deltaTime, bool ascendingOrder = true)
    {
        if (m_uiCoolTimeBar == null)
            return;

        // A total of zero or less empties the bar and leaves the stored direction and values
        // unchanged.
        if (totalTime <= 0f)
        {
            m_uiCoolTimeBar.sliderValue = 0f;
            return;
        }

        m_ascendingOrder = ascendingOrder;
        m_barTotalValue = totalTime;
        m_barDeltaValue = deltaTime;
        // Example: total 10 and delta 4 show 0.4.
        m_uiCoolTimeBar.sliderValue = deltaTime / totalTime;
    }

    void UpdateCoolTimeBar_AscendingValue()
    {
		if (m_isHoldCoolTime)
			return;

        // Example: total 5, running 4.98 and a frame of 0.05 give 5.03 > 5, so the value is
        // clamped to 5 and the bar is full.
        m_barDeltaValue += Time.deltaTime;

        // ใช้ Cool Time ครบแล้ว
        if (m_barTotalValue < m_barDeltaValue)
        {
            m_barDeltaValue = m_barTotalValue;
            m_uiCoolTimeBar.sliderValue = 1f;
            return;
        }

        m_uiCoolTimeBar.sliderValue = m_barDeltaValue / m_barTotalValue;
    }

    void UpdateCoolTimeBar_DescendingValue()
    {
		if (m_isHoldCoolTime)
			return;

        // Counts down: a running value of 3 against a total of 6 shows 0.5.
        m_barDeltaValue -= Time.deltaTime;

        // ลด Cool Time ครบแล้ว
        if (m_barDeltaValue <= 0f)
        {
            m_barDeltaValue = 0f;
            m_uiCoolTimeBar.sliderValue = 1f;
            return;
        }

        m_uiCoolTimeBar.sliderValue = m_barDeltaValue / m_barTotalValue;
    }
}
