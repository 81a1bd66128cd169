/*
 * Shows the loading panel for one jetpack gear item, chosen by tid or at random from the gear
 * table. It fills the icon, name and detail text, then switches on difficulty markers and charge
 * sprites to match the item's difficulty count and charge capacity.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingUI_Jetpack : LoadingUI
{
    public UISprite[]		m_imgChargingJet;
    public GameObject[]     m_ObjDifficultList;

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

        Asset_Gear          assetGear   = AssetTable.Instance.m_gearTable;

		if ( assetGear == null )
		{
			return;
		}

        Asset_GearData      data;

		// With no tid, a random id from 1 to count minus 1 is used; the int Range excludes its
		// upper bound.
		if( string.IsNullOrEmpty( tid ) )
		{
            int     indexRan = UnityEngine.Random.Range(1, assetGear.m_IndexDic.Count);
            data = assetGear.GetAssetDataByID((byte)indexRan);
		}
		else
		{
            data    = assetGear.GetAssetData(tid);
		}

        if (data == null)
        {
            return;
        }

        if (m_textureIcon != null)
        {
            m_textureIcon.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, data.m_iconName);
            m_textureIcon.MakePixelPerfect();
        }

        LocalizeManager     local   = LocalizeManager.Instance;

        if ( m_goName != null )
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

        // The first m_difficultCount markers are shown: a count of 2 shows markers 0 and 1 and
        // hides the rest. Null entries are skipped.
        for( int i = 0; i < m_ObjDifficultList.Length; i++ )
        {
            if( m_ObjDifficultList[i] == null )
            {
                continue;
            }

            if( i >= data.m_difficultCount )
            {
                m_ObjDifficultList[i].SetActive(false);
            }
            else
            {
                m_ObjDifficultList[i].SetActive(true);
            }
        }

        // Capacity works the same way: 3 shows slots 0 to 2. Every non-null slot, hidden or not,
        // gets the sprite for the item's energy type.
        for( int i = 0; i < m_imgChargingJet.Length; i++ )
        {
            if( m_imgChargingJet[i] == null )
            {
                continue;
            }

            m_imgChargingJet[i].gameObject.SetActive( data.m_chargePackCapacity > i );
            m_imgChargingJet[i].spriteName = Asset_Common.GetEnergyBallSpriteName( data.m_energyType );
        }

        Debug.LogWarning( string.Format( "Loading Detail tid : {0}, Name : {1} (Jetpack) ", string.IsNullOrEmpty( tid ) ? "Random" : tid, m_labelName.text ) );
	}
}
