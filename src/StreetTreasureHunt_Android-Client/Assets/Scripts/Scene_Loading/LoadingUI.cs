/*
 * Holds the widgets of one loading-screen panel, with shared calls that hide them and release the
 * icon texture. The derived panels show these widgets and fill them from an asset table in their
 * SetData.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingUI
{
	public GameObject		m_go;
    public GameObject       m_goDeco;
    public GameObject       m_goName;
	public UILabel			m_labelName;
	public UITexture		m_textureIcon;
    public UILabel          m_labelDetail;

	/// <summary>
	/// Hides the root, name group, name label and decoration, but leaves the icon and detail label
	/// as they are.
	/// </summary>
	public void Init()
	{
		if( m_go != null )
		{
			m_go.SetActive( false );
		}

		if( m_goName != null )
		{
			m_goName.SetActive( false );
		}

		if ( m_labelName != null )
		{
			m_labelName.gameObject.SetActive ( false );
		}

        if( m_goDeco != null )
        {
            m_goDeco.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Unlike Init, also hides the icon and detail label, but leaves the decoration as it is.
	/// </summary>
	public void DisableAll()
	{
		if (m_go != null) 
		{
			m_go.SetActive (false);
		}

		if( m_goName != null )
		{
			m_goName.SetActive( false );
		}

		if (m_labelName != null) 
		{
			m_labelName.gameObject.SetActive (false);
		}

		if (m_textureIcon != null) 
		{
			m_textureIcon.gameObject.SetActive (false);
		}

		if (m_labelDetail != null) 
		{
			m_labelDetail.gameObject.SetActive (false);
		}
	}

    public virtual void Destroy()
    {
        if (m_textureIcon == null)
        {
            return;
        }

        // The material's texture is cleared before the reference is dropped, so a second call
        // returns early and does nothing.
        m_textureIcon.material.mainTexture = null;
        m_textureIcon = null;
    }
}
