/*
 * Shows two bots side by side, each with its own icon and name label looked up by tid. It also has
 * its own Destroy, which releases both icon textures.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingUI_BotTwo : LoadingUI
{
    public UITexture        m_textureIcon1;
    public UILabel          m_labelName1;

    public UITexture        m_textureIcon2;
    public UILabel          m_labelName2;

    public void SetData( string tid1, string tid2 )
    {
        // Clears whatever an earlier setup showed, including the icon, detail and name group.
        // After that only the root and decoration are turned back on.
        DisableAll();

        if (m_go != null)
        {
            m_go.SetActive(true);
        }

        if (m_goDeco != null)
        {
            m_goDeco.gameObject.SetActive(true);
        }

        Asset_Bot           assetBot = AssetTable.Instance.m_botTable;

        if (assetBot == null)
        {
            return;
        }

        Asset_BotData       data1;
        Asset_BotData       data2;
        
        data1 = assetBot.GetAssetData(tid1);
        data2 = assetBot.GetAssetData(tid2);

        // Both entries must exist: if either tid is unknown, neither icon nor name is filled.
        if( data1 == null || data2 == null )
        {
            return;
        }

        if (m_textureIcon1 != null)
        {
            m_textureIcon1.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, data1.m_iconName);
            m_textureIcon1.MakePixelPerfect();
        }

        if (m_textureIcon2 != null)
        {
            m_textureIcon2.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, data2.m_iconName);
            m_textureIcon2.MakePixelPerfect();
        }

        LocalizeManager     local = LocalizeManager.Instance;

        local.SetLabel(m_labelName1, data1.m_nameTid);
        local.SetLabel(m_labelName2, data2.m_nameTid);
    }

    /// <summary>
    /// Clears only the two extra icons. base.Destroy is not called, so the inherited m_textureIcon
    /// keeps its texture.
    /// </summary>
    public override void Destroy()
    {
        if (m_textureIcon1 != null)
        {
            m_textureIcon1.material.mainTexture = null;
            m_textureIcon1 = null;
        }

        if (m_textureIcon2 != null)
        {
            m_textureIcon2.material.mainTexture = null;
            m_textureIcon2 = null;
        }
    }
}
