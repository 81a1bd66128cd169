/*
 * Prepares and opens the play loading screen. Open resets the loading views, fills a tip from the
 * loading data and shows either a patched texture or one detail view, then activates the loading
 * panel. A texture with a file name takes precedence over detail data, and the detail type picks
 * which single view receives its ids. On destroy the texture material is reset and each view is
 * told to destroy itself.
 */
using UnityEngine;

public class UIPlay_Loading_Control : MonoBehaviour 
{
	public Vector3[] m_posLoadingArray;
	public Vector3[] m_scaleLoadingArray;
	public string[] m_LoadingArray;
	
	public Transform m_uiLoadingTrn;
	
	public UITexture m_uiLoadingTex;
	
	public UILabel m_labelTip;
	
	public LoadingUI_Character m_loadingCharacter;
	public LoadingUI_Jetpack m_loadingJetpack;
	public LoadingUI_Bot m_loadingBot;
	public LoadingUI_BotTwo m_laodingBotTwo;
	
	void OnDestroy()
	{
		if ( m_uiLoadingTex != null )
		{
			// Resets the material's offset, scale and texture before the reference is dropped.
			m_uiLoadingTex.material.mainTextureOffset = Vector3.zero;
			m_uiLoadingTex.material.mainTextureScale = Vector3.zero;
			m_uiLoadingTex.material.mainTexture = null;
			m_uiLoadingTex = null;
		}
		m_loadingCharacter.Destroy();
		m_loadingJetpack.Destroy();
		m_loadingBot.Destroy();
		m_laodingBotTwo.Destroy();
	}
	
	public void Open()
	{
		// Fills the content before activating the panel, so the panel appears already set up.
		SetLoading();
		PanelManager.GetInstance().Active( PanelManager.PanelType.Play_Loading, true );
	}
	
	public void InitLoading()
	{
		// Hides the texture so it only appears when SetLoading finds texture data.
		if ( m_uiLoadingTex != null )
			m_uiLoadingTex.gameObject.SetActive( false );
		
		// Character 로딩에서 실패 했을 시에만 나오게 된다면 Init를 처리 하지 않아도 된다.
		if ( m_loadingCharacter != null )
			m_loadingCharacter.Init();
		if ( m_loadingJetpack != null )
			m_loadingJetpack.Init();
		if ( m_loadingBot != null )
			m_loadingBot.Init();
	}
	
	void SetLoading()
	{
		InitLoading();
		
		LoadingData loadingData = LoadingManager.GetInstance().GetLoadingData();
		if ( loadingData != null )
		{
			m_labelTip.text = LocalizeManager.Instance.GetText( loadingData.m_tipTextTid, false );
			m_labelTip.font = LocalizeManager.Instance.GetFont();
			
			Debug.LogWarning( string.Format ("Loading Tip Tid : {0}", loadingData.m_tipTid ) );
			Debug.LogWarning( string.Format ("Loading Text Tid : {0}, Text : {1}", loadingData.m_tipTextTid , m_labelTip.text ) );
			
			// Texture
			if ( loadingData.m_textureData != null && !string.IsNullOrEmpty( loadingData.m_textureData.m_fileName ) )
			{
				if ( m_uiLoadingTex != null )
				{
					m_uiLoadingTex.gameObject.SetActive( true );
					m_uiLoadingTex.material.mainTexture = PatchManager.GetInstance().GetObject<Texture>( PatchManager.BundleType.Texture, loadingData.m_textureData.m_fileName );
					m_uiLoadingTex.material.mainTextureOffset = loadingData.m_textureData.Offset();
					m_uiLoadingTex.material.mainTextureScale = loadingData.m_textureData.Scale();
				}
			}
			
			// Detail
			else
			if ( loadingData.m_detailData != null )
			{
				if ( loadingData.m_detailData.m_type == eDetailType.Character )
				{
					m_loadingCharacter.SetData( loadingData.m_detailData.m_tid );
				}
				else if ( loadingData.m_detailData.m_type == eDetailType.Jetpack )
				{
					m_loadingJetpack.SetData( loadingData.m_detailData.m_tid );
				}
				else if ( loadingData.m_detailData.m_type == eDetailType.Bot )
				{
					m_loadingBot.SetData( loadingData.m_detailData.m_tid );
				}
				else if ( loadingData.m_detailData.m_type == eDetailType.BotTwo )
				{
					// The BotTwo view takes both ids from the detail data.
					m_laodingBotTwo.SetData( loadingData.m_detailData.m_tid, loadingData.m_detailData.m_tid2 );
				}
			}
		}
		else
		{
			// With no loading data, the tip and views keep whatever InitLoading left.
			Debug.LogWarning( "Loading Data null!!" );
		}
	}
}
