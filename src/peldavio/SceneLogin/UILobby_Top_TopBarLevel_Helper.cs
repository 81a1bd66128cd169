/*
 * Drives the lobby top bar: character icon, team name, level, experience percentage and bar, tier
 * emblem, and a fading experience tip panel. Each Setup method reads NetManager's user data and is
 * called on its own. SetupGrade also runs whenever TierManager.Action_Update fires, from Awake
 * until OnDestroy. OpenPanelTip and ClosePanelTip reuse one alpha tween to fade the tip in, or out
 * after a delay.
 */
using UnityEngine;
using Shared;

public class UILobby_Top_TopBarLevel_Helper : MonoBehaviour
{
	[SerializeField]
	public UILabel			m_labelTeamName			= null;
	[SerializeField]
	public UISprite			m_spriteCharacter		= null;
	[SerializeField]
	public UILabel			m_labelUserLevel		= null;
	[SerializeField]
	public UILabel			m_labelUserExp			= null;
	[SerializeField]
	public UISprite			m_barUserExp			= null;
	[SerializeField]
	public UISprite			m_gradeEmblem			= null;
    [SerializeField]
    public UILabel          m_LabelNumber           = null;
	[SerializeField]
	public TweenAlpha		m_tweenAlphaExp			= null;
	[SerializeField]
	public UIPanel			m_panelExp				= null;
	[SerializeField]
	public UILabel			m_labelExp				= null;
	[SerializeField]
	public UILabel			m_labelSkill			= null;

	void Awake()
	{
        // The tip panel starts fully transparent; OpenPanelTip fades it in only from that state.
        if (null != m_panelExp)
			m_panelExp.alpha = 0f;

        // m_LabelNumber must be assigned, since it is used without a null check.
        m_LabelNumber.enabled = false;

        TierManager.Action_Update += SetupGrade;
	}

    void OnDestroy()
    {
        TierManager.Action_Update -= SetupGrade;
    }

	
	
	/// <summary>
	/// Quietly does nothing when the user data, the sprite or the character row is missing.
	/// </summary>
	public void SetupCharacter()
	{
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;
		if (m_spriteCharacter == null)
			return;
		Asset_CharacterData charData = AssetTable.Instance.m_charTable.GetAssetData(userData.MainCharID);
		if (charData == null)
			return;
		
		m_spriteCharacter.spriteName = charData.m_topIconName;
		m_spriteCharacter.MakePixelPerfect();
	}


    /// <summary>
    /// Unlike the other Setup methods, this and SetupUserLevel expect UserData to be non-null.
    /// </summary>
    public void SetupTeamName()
    {
        if (null != m_labelTeamName)
        {
            m_labelTeamName.text = NetManager.Instance.UserData.TeamName;
            m_labelTeamName.font = LocalizeManager.Instance.GetFont();
			m_labelTeamName.MakeEllipse();
        }
    }

    public void SetupUserLevel()
    {
        if (null != m_labelUserLevel)
        {
            m_labelUserLevel.text = string.Format("Lv. {0}", NetManager.Instance.UserData.Level.ToString());
        }
    }

    public void SetupGrade()
    {
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;
		Tier_Detail tierData = TierManager.GetInstance().GetTier(true);

		TierManager.SetTierFrame(tierData, m_gradeEmblem, m_LabelNumber, true);
    }

    /// <summary>
    /// Experience labels are rebuilt on a language change because the skill text and its font come
    /// from LocalizeManager.
    /// </summary>
    void OnLocalize()
    {
        SetupUserExp();
    }
	
	public void SetupUserExp()
	{
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;
		AssetTable_UserExp table = AssetTable.Instance.m_UserExpTable;
		if (table == null)
			return;
        Asset_UserExpData nowLevelData = table.GetAssetData(userData.Level);
        if (nowLevelData == null)
            return;

        // At a level with no next-level row, the method returns before updating anything, so the
        // labels keep their old text.
        Asset_UserExpData nextLevelData = table.GetAssetData((byte)(userData.Level + 1));
        if (nextLevelData == null)
            return;
		
		// Progress is measured within the current level: level exp 1000, next 1500 and user exp
		// 1250 give 250 / 500 = 0.5, shown as "50.0%" with the bar half full.
		int nowExp = userData.Exp - nowLevelData.m_Exp;
		int nextExp = nextLevelData.m_Exp - nowLevelData.m_Exp;

		if (nowExp <= 0)
		{
			if (m_labelUserExp)
				m_labelUserExp.text = "0.0%";
			if (m_barUserExp)
				m_barUserExp.fillAmount = 0f;
		}
		else
		{
			float per = (float)nowExp / (float)nextExp;
			float expValue = per * 100f;
			// Clamping the label keeps 99.95% from rounding up to "100.0%"; the bar still uses the
			// unclamped ratio.
			if (expValue >= 99.9f)
				expValue = 99.9f;
			if (m_labelUserExp)
				m_labelUserExp.text = string.Format("{0:F1}%", expValue);
			if (m_barUserExp)
				m_barUserExp.fillAmount = per;
		}
		
		if (m_labelExp != null)
		{
            // Shows total experience against the next level's total, for example "( 1250 / 1500
            // )", not the progress within the level.
            m_labelExp.text = string.Format("( {0} / {1} )", userData.Exp, nextLevelData.m_Exp);
		}
		if (m_labelSkill != null)
		{
            string strTemp = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(5120), userData.TeamName);
            strTemp = Asset_Common.GetReplaceTextNum(strTemp, userData.Level.ToString());
            m_labelSkill.text = Asset_Common.GetReplaceTextLevel(strTemp, userData.Level.ToString());
			m_labelSkill.font = LocalizeManager.Instance.GetFont();
		}
	}

	/// <summary>
	/// Skipped while ActiveCreateUserData(false) returns true; otherwise fades the tip in over 0.2
	/// s, but only if it is fully hidden.
	/// </summary>
	void OpenPanelTip()
	{
		if(UILobbyManager.Instance.ActiveCreateUserData(false))
			return;
		
		if (m_panelExp == null || m_panelExp.alpha > 0f || 
            null == m_tweenAlphaExp)
			return;
		
		m_tweenAlphaExp.enabled = false;
		m_tweenAlphaExp.from = 0f;
		m_tweenAlphaExp.to = 1f;
		m_tweenAlphaExp.delay = 0f;
		m_tweenAlphaExp.duration = 0.2f;
		// The tween is disabled, reconfigured and reset, then enabled again so it restarts from
		// its new from-value.
		m_tweenAlphaExp.Reset();
		m_tweenAlphaExp.enabled = true;
	}
	
	void ClosePanelTip()
	{
		// Fades the tip out over 0.2 s after a 2 s delay; m_tweenAlphaExp must be assigned because
		// it is not null-checked here.
		if(UILobbyManager.Instance.ActiveCreateUserData(false))
			return;
		
		if (m_panelExp == null)
			return;
		
		m_tweenAlphaExp.enabled = false;
		m_tweenAlphaExp.from = 1f;
		m_tweenAlphaExp.to = 0f;
		m_tweenAlphaExp.delay = 2f;
		m_tweenAlphaExp.duration = 0.2f;
		m_tweenAlphaExp.Reset();
		m_tweenAlphaExp.enabled = true;
	}
	
	void OpenCreateTeamName()
	{
		UILobbyManager.Instance.ActiveCreateUserData(true);
	}
}
