/*
 * Shows a user's profile picture on a UITexture by asking SNSManager to load it by user key and
 * URL, then polling until it is ready. The last key and URL are kept so that OnEnable can replay
 * them, which means a request made while the object is inactive is applied once it becomes active.
 */
using UnityEngine;
using System.Collections;

public class SNSTexture : MonoBehaviour 
{
    public UITexture m_Texture;

    private string  m_UserKey;
    private string  m_URL;

    void OnDestroy()
    {
        m_Texture = null;
    }

    /// <summary>
    /// Replays through SetTexture, so values given by SetNormalTexture are re-applied only for
    /// Facebook-linked accounts.
    /// </summary>
    void OnEnable()
    {
        SetTexture(m_UserKey, m_URL);
    }

    public void SetActive( bool bActive )
    {
        if (m_Texture == null)
        {
            return;
        }

        m_Texture.gameObject.SetActive(bActive);
    }

    public void SetTexture( string _UserKey, string _URL )
    {
        m_UserKey   = _UserKey;
        m_URL       = _URL;

        //로비에서만 재호출 가능
        if (gameObject.activeInHierarchy == false
            || AccountManager.Instance.IsFacebookId == false
            || string.IsNullOrEmpty(m_UserKey) == true 
            || string.IsNullOrEmpty(m_URL) == true)
        {
            return;
        }

        StartCoroutine( _SetTexture( m_UserKey, m_URL ) );
    }
    public void SetNormalTexture(string _UserKey, string _URL)
    {
        m_UserKey = _UserKey;
        m_URL = _URL;

        //로비에서만 재호출 가능
        if (gameObject.activeInHierarchy == false
            || string.IsNullOrEmpty(m_UserKey) == true
            || string.IsNullOrEmpty(m_URL) == true)
        {
            return;
        }

        StartCoroutine(_SetTexture(m_UserKey, m_URL));
    }

    IEnumerator _SetTexture( string _UserKey, string _URL )
    {
        SNSManager _Mgr = SNSManager.Instance;

        // When LoadTexture returns false, the texture is awaited by checking GetTexture every 0.1
        // s, and this loop has no time limit.
        if (_Mgr.LoadTexture(_UserKey, _URL ) == false )
        {
            while (_Mgr.GetTexture(_UserKey) == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        m_Texture.mainTexture   = _Mgr.GetTexture(_UserKey);
        m_Texture.shader        = Shader.Find("Unlit/Transparent Colored");
    }
    
}
