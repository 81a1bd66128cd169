/*
 * Makes a UI panel register itself with the PanelManager singleton under its panel type and fade
 * in or out on request. Awake sets the starting visibility from m_AwakeActive and registers the
 * panel, and OnDestroy unregisters it. Active runs alpha tweens and, on close, schedules
 * _Deactivate to hide or destroy the object once the fade-out ends. OnBackButton closes the panel,
 * except that lobby mode panels in the lobby scene switch the lobby mode instead.
 */
using System.Collections.Generic;
using UnityEngine;
using eModeType = Shared.CGameDefine.eModeType;

public class DerivedPanel : UIPanel
{
    [SerializeField]
    [HideInInspector]
    private PanelManager.PanelType m_Type = PanelManager.PanelType.None;
    [SerializeField]
    [HideInInspector]
    private PanelManager.ModeType m_ModeType;
    [SerializeField]
    [HideInInspector]
    private float m_FadeTime = 0.1f;
    [SerializeField]
    [HideInInspector]
    private float m_ActiveDelayTime;
    [SerializeField]
    [HideInInspector]
    private float m_DeactiveDelayTime;
    [SerializeField]
    [HideInInspector]
    private bool m_BackButton = true;
    [SerializeField]
    [HideInInspector]
    private bool m_AwakeActive;
    [SerializeField]
    [HideInInspector]
    private bool m_DeactivateRemove;

    public PanelManager.PanelType type
    {
        get
        {
            return this.m_Type;
        }
        // Changing the type after Awake does not re-register the panel: the manager keeps the key
        // from Awake, while OnDestroy removes under the new value.
        set
        {
            if (this.m_Type != value)
            {
                this.m_Type = value;
            }
        }
    }

    public PanelManager.ModeType modeType
    {
        get
        {
            return this.m_ModeType;
        }
        set
        {
            if (this.m_ModeType != value)
            {
                this.m_ModeType = value;
            }
        }
    }

    public float activeDelayTime
    {
        get
        {
            return this.m_ActiveDelayTime;
        }
        set
        {
            if (this.m_ActiveDelayTime != value)
            {
                this.m_ActiveDelayTime = value;
            }
        }
    }

    public float deactiveDelayTime
    {
        get
        {
            return this.m_DeactiveDelayTime;
        }
        set
        {
            if (this.m_DeactiveDelayTime != value)
            {
                this.m_DeactiveDelayTime = value;
            }
        }
    }

    public float fadeTime
    {
        get
        {
            return this.m_FadeTime;
        }
        set
        {
            if (this.m_FadeTime != value)
            {
                this.m_FadeTime = value;
            }
        }
    }

    public bool backButton
    {
        get
        {
            return this.m_BackButton;
        }
        set
        {
            if (this.m_BackButton != value)
            {
                this.m_BackButton = value;
            }
        }
    }

    public bool awakeActive
    {
        get
        {
            return this.m_AwakeActive;
        }
        set
        {
            if (this.m_AwakeActive != value)
            {
                this.m_AwakeActive = value;
            }
        }
    }

    public bool deactivateRemove
    {
        get
        {
            return this.m_DeactivateRemove;
        }
        set
        {
            if (this.m_DeactivateRemove != value)
            {
                this.m_DeactivateRemove = value;
            }
        }
    }

    public override void Awake()
    {
        base.Awake();
        // The starting visibility and registration happen only in play mode; if another panel
        // already holds this type, the manager logs it and does not store this one.
        if (Application.isPlaying)
        {
            base.gameObject.SetActive(this.m_AwakeActive);
            this.alpha = (!this.m_AwakeActive) ? 0f : 1f;
            this.SetAlphaRecursive(this.alpha, true, 0f);
            PanelManager.GetInstance().Add(this.m_Type, this);
        }
    }

    private void OnDestroy()
    {
        // Removal is by type alone, so it drops whichever panel is stored under m_Type.
        PanelManager.GetInstance().Remove(this.m_Type);
    }

    public void Active(bool _Active)
    {
        if (_Active)
        {
            base.gameObject.SetActive(true);
            TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, this.m_FadeTime, 1f);
            tweenAlpha.eventReceiver = base.gameObject;
            tweenAlpha.delay = this.m_ActiveDelayTime;
            // Cancels a pending _Deactivate from an earlier close, so reopening during a fade-out
            // does not end with the panel hidden or destroyed.
            base.CancelInvoke("_Deactivate");
            this.SetAlphaRecursive(1f, true, this.m_FadeTime);
            PluginManager.Instance.AddOpenDialog(base.gameObject);
        }
        else
        {
            TweenAlpha tweenAlpha2 = TweenAlpha.Begin(base.gameObject, this.m_FadeTime, 0f);
            tweenAlpha2.eventReceiver = base.gameObject;
            tweenAlpha2.delay = this.m_DeactiveDelayTime;
            // The object stays active until this runs m_FadeTime seconds later; with the default
            // of 0.1, the panel is hidden or destroyed 0.1 s after Active(false).
            base.Invoke("_Deactivate", this.m_FadeTime);
            this.SetAlphaRecursive(0f, true, this.m_FadeTime);
            PluginManager.Instance.RemoveOpenDialog(base.gameObject);
        }
    }

    private void _Deactivate()
    {
        if (this.m_DeactivateRemove)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    private void OnBackButton()
    {
        if (this.m_BackButton)
        {
            // Back presses are ignored while the lobby is auto-opening.
            if (GameState.IsLobbyScene() && UILobbyManager.Instance.IsAutoOpening())
            {
                return;
            }
            if (this.m_ModeType == PanelManager.ModeType.Lobby_ModeUI && GameState.m_CurrentScene == GameState.SCENE_TYPE.Lobby)
            {
                UILobbyManager.Instance.ChangeMode(eModeType.SelectMode);
            }
            else
            {
                this.Active(false);
            }
        }
    }
}
