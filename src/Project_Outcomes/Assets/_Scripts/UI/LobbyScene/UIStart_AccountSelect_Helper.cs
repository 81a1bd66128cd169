/*
 * Fills a two-sided account choice dialog: one side shows the currently loaded user from
 * NetManager's user data, the other shows a second account whose values and server result the
 * caller passes in. Both sides are written through the nested AccountUI struct, whose setters each
 * return early when their widgets are unassigned. Each button closes the helper and calls
 * PluginManager.ChangeCannel, with false for the current account and true for the different one.
 * The Android back button takes the same path as choosing the current account.
 */
using UnityEngine;

public class UIStart_AccountSelect_Helper : MonoBehaviour
{
	public UILabel				m_labelTip;
	public AccountUI			m_currentUI;
	public AccountUI			m_differentUI;

    // for android back button - s

    void OnBackButton()
    {
        // Back is handled exactly like the current-account button: the helper closes and
        // ChangeCannel receives false.
        ButtonCurrent();
    }

    // for android back button - e
	
	public void SetDataCurrent()
	{
		// Without user data nothing is written, not even the tip label.
		Shared.CUserData user = NetManager.Instance.UserData;
		if(user == null) {
			return;
		}
		
		if(m_labelTip != null) {
			// Localized text 8001036 with the selecting channel's name put in by
			// GetReplaceTextName.
			m_labelTip.text = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(8001036), PluginManager.Instance.SelectingChannel);		
			m_labelTip.font = LocalizeManager.Instance.GetFont();
		}

        m_currentUI.SetTeamData(user.TeamName);
        m_currentUI.SetCharacter(user.MainCharID);
        m_currentUI.SetLevelExp(user.Level, user.Exp);
        // The current user's tier comes from GetTier(true) alone, while the other side also passes
        // its rank rate and score.
        m_currentUI.SetGrade(TierManager.GetInstance().GetTier(true));
	}

	/// <summary>
	/// level is cast to byte for SetLevelExp, so only values 0 to 255 arrive unchanged.
	/// </summary>
	public void SetDataDifferent(Packet_Result.Result result, string teamName, string charTId, int level, int exp, float rankrate, int rankscore)
    {
        m_differentUI.SetTeamData(teamName);
        m_differentUI.SetCharacter(charTId);
        m_differentUI.SetLevelExp((byte)level, exp);
        m_differentUI.SetState(result);
        m_differentUI.SetGrade(TierManager.GetInstance().GetTier(true, rankrate, rankscore));
	}
	
	public void ButtonCurrent()
	{
		UILobbyManager.Instance.ActiveAccountSelectHelper(false);
		PluginManager.Instance.ChangeCannel(false);
	}
	
	public void ButtonDifferent()
	{
		UILobbyManager.Instance.ActiveAccountSelectHelper(false);
		PluginManager.Instance.ChangeCannel(true);
		// After the channel change is requested, the busy mark shows localized text 17018.
		UIBusyMark.Instance.Show(LocalizeManager.Instance.GetText(17018), 0.0f);
	}
	
	/// <summary>
	/// Serializable so each side's widgets can be assigned in the inspector.
	/// </summary>
	[System.Serializable]
	public struct AccountUI
	{
		public GameObject 	m_goTeam;
		public UILabel		m_labelTeamName;
		public UISprite		m_spriteCharacter;
		public UILabel		m_labelLevel;
		public UILabel		m_labelExp;
		public UISprite		m_spriteBarExp;
		public UISprite		m_spriteGrade;
		public UILabel		m_labelNumber;	
		public UILabel		m_labelTitle;
		public UILabel		m_labelButton;
		
		public UILabel		m_labelCreateAccount;	
		
		public void SetTeamData(string name)
		{
			if(m_labelTeamName == null) {
				return;
			}

			m_labelTeamName.font = LocalizeManager.Instance.GetFont();

			// A null or empty name is shown as "No Name".
			if( string.IsNullOrEmpty(name) == true ) {
				m_labelTeamName.text = "No Name";
			} else {
				m_labelTeamName.text = name;
			}
			
			m_labelTeamName.MakeEllipse();
		}
		
		public void SetCharacter(string tid)
		{
			if(m_spriteCharacter == null) {
				return;
			}
			
			Asset_CharacterData asset = AssetTable.Instance.m_charTable.GetAssetData(tid);
			if(asset == null) {
				return;
			}

			m_spriteCharacter.spriteName = asset.m_topIconName;
			m_spriteCharacter.MakePixelPerfect();
		}

		/// <summary>
		/// Shows progress between this level's threshold and the next one's, e.g. thresholds 1000
		/// and 1500 with exp 1250 give 250 / 500 = 50.0%. The level label is set before any lookup,
		/// so it updates even when the table or either row is missing; in that case the bar and
		/// percent keep their old values.
		/// </summary>
		public void SetLevelExp(byte level, int exp)
		{
			if(m_labelExp == null || m_spriteBarExp == null || m_labelLevel == null) {
				return;
			}
			
			m_labelLevel.text = string.Format("Lv. {0}", level);
			
			AssetTable_UserExp expTable = AssetTable.Instance.m_UserExpTable;
			if(expTable == null) {
				return;
			}
			
			Asset_UserExpData expData = expTable.GetAssetData(level);
			if(expData == null) {
				return;
			}
			Asset_UserExpData nextExpData = expTable.GetAssetData((byte)(level+1));
			if(nextExpData == null) {
				return;
			}

			int exClipExp = exp - expData.m_Exp;
			int fullExp = nextExpData.m_Exp - expData.m_Exp;

			// Exp at or below this level's threshold shows 0.0% and an empty bar.
			if( exClipExp <= 0 ) {
				m_labelExp.text = "0.0%";
				m_spriteBarExp.fillAmount = 0f;
			} else {
				float percentage = (float)exClipExp / (float)fullExp;
				m_labelExp.text = string.Format("{0:F1}%", percentage * 100f);
				m_spriteBarExp.fillAmount = percentage;
			}
		}
		
		public void SetState(Packet_Result.Result result)
		{
			if(m_goTeam == null || m_labelCreateAccount == null || m_labelTitle == null || m_labelButton == null) {
				return;
			}
			
			LocalizeManager localizeManager = LocalizeManager.Instance;
			
			// UserIDError means no account on that side: the team block is hidden, create-account
			// text 8001048 with the channel name is shown, and the title and button get different
			// texts.
			if(result == Packet_Result.Result.UserIDError) {
				m_goTeam.SetActive(false);
				m_labelCreateAccount.gameObject.SetActive(true);
				m_labelCreateAccount.text = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(8001048), PluginManager.Instance.SelectingChannel);		
				m_labelCreateAccount.font = localizeManager.GetFont();

				localizeManager.SetLabel(m_labelTitle, 7001052);
				localizeManager.SetLabel(m_labelButton, 7001014);
			} else {
				m_goTeam.SetActive(true);
				m_labelCreateAccount.gameObject.SetActive(false);
				
				localizeManager.SetLabel(m_labelTitle, 7001046);
				localizeManager.SetLabel(m_labelButton, 7001048);
			}
		}

		public void SetGrade(Tier_Detail _Tier)
		{
			TierManager.SetTierFrame( _Tier, m_spriteGrade, m_labelNumber, true );	
		}
	}
}
