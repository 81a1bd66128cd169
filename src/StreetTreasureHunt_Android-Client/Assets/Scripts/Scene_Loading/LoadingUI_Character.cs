/*
 * Shows the loading panel for one character, chosen by tid or at random. It fills the icon, name
 * and detail text from the character table, then shows a row of heart objects that matches the
 * character's life count.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingUI_Character : LoadingUI
{
	public GameObject[]		m_ObjHeartChar;
    public Vector3          m_ScaleChar;

	/// <summary>
	/// An empty tid picks a random id. A missing table or unknown entry returns early after the
	/// root, name and decoration are already shown.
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

		Asset_Character		assetCharacter	= AssetTable.Instance.m_charTable;

		if ( assetCharacter == null )
		{
			return;
		}

		Asset_CharacterData	data;

		if( string.IsNullOrEmpty( tid ) )
		{
            // The upper bound is exclusive: with a count of 6 the ids tried are 1 to 5.
            int     indexRan = UnityEngine.Random.Range(1, assetCharacter.m_charIndexDic.Count);
            data = assetCharacter.GetAssetDataByID(( byte )indexRan);
            
		}
		else
		{
            data = assetCharacter.GetAssetData(tid);
		}

        if (data == null)
        {
            return;
        }

        if (m_textureIcon != null)
        {
            m_textureIcon.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, data.m_mainIconName);
            m_textureIcon.MakePixelPerfect();
        }

		LocalizeManager		local	= LocalizeManager.Instance;

		if( m_goName != null )
		{
			m_goName.SetActive( true );
		}        
        
		if (m_labelName != null)
		{
			m_labelName.gameObject.SetActive (true);
			local.SetLabel (m_labelName, data.m_nameTid);
		}

        if( m_labelDetail != null )
        {
            local.SetLabel( m_labelDetail, data.m_textLoadingTID );
        }

        // Integer halving gives one heart per two life points: a life count of 5 gives 2, so
        // hearts 0 and 1 are shown and the rest are hidden.
        int             count = data.m_lifeCount/2;

		// Null slots in the heart array are skipped and keep their current state.
		for( int i = 0; i < m_ObjHeartChar.Length; i++ )
		{
			if( m_ObjHeartChar[i] == null )
			{
				continue;
			}

			m_ObjHeartChar[i].SetActive( count > i );
		}

        Debug.LogWarning( string.Format( "Loading Detail tid : {0}, Name : {1} (Character) ", string.IsNullOrEmpty( tid ) ? "Random" : tid, m_labelName.text ) );
	}
}
