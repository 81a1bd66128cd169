/*
 * Shows the loading panel for one bot, chosen by tid or at random. It fills the icon, both name
 * labels and the detail text from the bot asset table and the patch texture bundle.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingUI_Bot : LoadingUI
{
	public UILabel			m_TextNameBot;
	public float			m_ScaleBot;

	/// <summary>
	/// An empty tid picks a random bot. A missing table or unknown entry returns early, leaving the
	/// root, name and decoration shown but unfilled.
	/// </summary>
	public void SetData ( string tid = "" )
    {
		if( m_go != null )
		{
			m_go.SetActive( true );
		}

		if( m_goName != null )
		{
			m_goName.SetActive( true );
		}

        if( m_goDeco != null )
        {
            m_goDeco.gameObject.SetActive(true);
        }

		Asset_Bot			assetBot	= AssetTable.Instance.m_botTable;

		if ( assetBot == null )
		{
			return;
		}

		Asset_BotData		data;

		if( string.IsNullOrEmpty( tid ) )
		{
            // The int Range excludes its upper bound, so with a count of 4 the ids tried are 1, 2
            // or 3.
            int     indexRan = UnityEngine.Random.Range(1, assetBot.m_IndexDic.Count);
            data = assetBot.GetAssetDataByID((byte)indexRan);
		}
		else
		{
            data = assetBot.GetAssetData(tid);
		}

        if (data == null)
        {
            return;
        }

		if (m_textureIcon != null)
		{
			m_textureIcon.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture> (PatchManager.BundleType.Texture, data.m_iconName);
			m_textureIcon.MakePixelPerfect ();
		}

		LocalizeManager		local	= LocalizeManager.Instance;

		if ( m_goName != null )
		{
			m_goName.SetActive ( true );
		}

		if (m_labelName != null)
		{
			m_labelName.gameObject.SetActive (true);
			local.SetLabel (m_labelName, data.m_nameTid);
		}

		// Both name labels get the same name tid, and the detail label gets the bot's loading
		// text.
		local.SetLabel (m_TextNameBot, data.m_nameTid);
        local.SetLabel( m_labelDetail, data.m_textLoadingTID );

        Debug.LogWarning( string.Format( "Loading Detail tid : {0}, Name : {1} (Bot) ", string.IsNullOrEmpty( tid ) ? "Random" : tid, m_labelName.text ) );
	}
}
