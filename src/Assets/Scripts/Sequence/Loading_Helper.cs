/*
 * Fills and shows the lobby loading screen. StartLoadingUI activates the loading panel only if it
 * is not already active, stopping the BGM first and filling the panel through SetLoading.
 * SetLoading resets the texture and detail panels with InitLoading, then shows either a texture or
 * one detail panel, depending on the LoadingData from LoadingManager. OnDestroy empties the
 * texture's material and calls Destroy on the four detail panels.
 */
using UnityEngine;

public class Loading_Helper : MonoBehaviour {

	//---------------------------------------------------------
	// Field
	//---------------------------------------------------------
	// フェードにかける時間.
	public float m_FadeTime;

	//テキスト
	public UILabel m_TextTip;

	//---------------------------------------------------------
	// テクスチャ
	//---------------------------------------------------------
	public UITexture m_texture;
	//---------------------------------------------------------
	// 説明パネル
	//---------------------------------------------------------
	public LoadingUI_Character m_loadingCharacter;
	public LoadingUI_Jetpack m_loadingJetpack;
	public LoadingUI_Bot m_loadingBot;
	public LoadingUI_BotTwo m_laodingBotTwo;
	//---------------------------------------------------------
	// Function
	//---------------------------------------------------------

	void OnDestroy()
	{
		if (m_texture != null)
		{
			// Resets offset, scale and texture on the material so none of this screen's image
			// settings stay on it after destruction.
			m_texture.material.mainTextureOffset = Vector3.zero;
			m_texture.material.mainTextureScale  = Vector3.zero;
			m_texture.material.mainTexture       = null;
			m_texture = null;
		}
		m_loadingCharacter.Destroy();
		m_loadingJetpack.Destroy();
		m_loadingBot.Destroy();
		m_laodingBotTwo.Destroy();
	}
	//	ローディング表示開始
	//	引数：_Immediate 即時表示
	//	戻り値	ローディング表示完了フラグ
	public bool StartLoadingUI( bool _Immediate )
	{
		DerivedPanel dpPanelLoading = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_Loading);

		// An already active panel counts as finished, so the BGM stop and SetLoading run only on
		// the call that activates it.
		if( dpPanelLoading.gameObject.activeSelf == true )
		{
			return true;
		}

		BGMManager.Instance.Stop();

		SetLoading();

		if( _Immediate == true )
		{
			// A zero fade time makes the panel appear at once when it is activated below.
			dpPanelLoading.fadeTime = 0.0f;
		}

		dpPanelLoading.Active( true );

		// False means the panel has only just been activated and is not yet reported as complete.
		return false;
	}

	public void InitLoading()
	{
		if (m_texture != null)
		{
			m_texture.gameObject.SetActive(false);
		}
		if (m_loadingCharacter != null)
		{
			m_loadingCharacter.Init();
		}
		if (m_loadingJetpack != null)
		{
			m_loadingJetpack.Init();
		}
		if (m_loadingBot != null)
		{
			m_loadingBot.Init();
		}
	}

    /// <summary>
    /// 読込画面の設定
    /// </summary>
	public void SetLoading()
	{
		//初期化
		InitLoading();
		LoadingData data = LoadingManager.GetInstance().GetLoadingData();
		if(data != null)
		{
			m_TextTip.text = LocalizeManager.Instance.GetText(data.m_tipTextTid, false);
			m_TextTip.font = LocalizeManager.Instance.GetFont();
			// A texture with a file name takes priority, so no detail panel gets data and they
			// stay as InitLoading left them.
			if(data.m_textureData != null && !string.IsNullOrEmpty(data.m_textureData.m_fileName))
			{
				if(m_texture != null)
				{
					m_texture.gameObject.SetActive(true);
					m_texture.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, data.m_textureData.m_fileName);
					m_texture.material.mainTextureOffset = data.m_textureData.Offset();
					m_texture.material.mainTextureScale  = data.m_textureData.Scale();
				}
			}
			else if(data.m_detailData != null)
			{
				if(data.m_detailData.m_type == eDetailType.Character)
				{
					m_loadingCharacter.SetData(data.m_detailData.m_tid);
				}
				else if(data.m_detailData.m_type == eDetailType.Jetpack)
				{
                    m_loadingJetpack.SetData(data.m_detailData.m_tid);
				}
				else if(data.m_detailData.m_type == eDetailType.Bot)
				{
					m_loadingBot.SetData(data.m_detailData.m_tid);
				}
				else if(data.m_detailData.m_type == eDetailType.BotTwo)
				{
					m_laodingBotTwo.SetData(data.m_detailData.m_tid, data.m_detailData.m_tid2);
				}
			}
			else
			{//抽選しても存在しない物が来たらここに入る
				// Integer Random.Range excludes its upper bound, so a value from 0 to 3 is cast. A
				// value matching none of the branches below sets no panel.
				eDetailType etype = (eDetailType)UnityEngine.Random.Range(0, 4);
				if (etype == eDetailType.Character)
				{
					m_loadingCharacter.SetData(string.Empty);
				}
				else if (etype == eDetailType.Jetpack)
				{
					m_loadingJetpack.SetData(string.Empty);
				}
				else if (etype == eDetailType.Bot)
				{
					m_loadingBot.SetData(string.Empty);
				}
			}
		}
		else
		{
			// With no data, the tip text keeps its previous value and the panels stay reset.
			Debug.LogWarning("Loading Data null!!");
		}
	}
}
