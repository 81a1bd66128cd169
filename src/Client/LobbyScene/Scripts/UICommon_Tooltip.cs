/*
 * Shows one text tooltip next to a given parent object and fades it in and out with a TweenAlpha.
 * A caller first passes the text and an anchor to SetTip. SetTip hides the panel, widens the
 * background to fit the text and reparents the tooltip under the anchor. OpenPanelTip then fades
 * the tooltip in, and ClosePanelTip clears the text and fades it out. Update forces the tooltip
 * invisible whenever the panel registered through SetPanelParent reaches zero alpha. Callers reach
 * the tooltip through a shared instance.
 */
using UnityEngine;

#region Class

public class UICommon_Tooltip : MonoBehaviour 
{
	#region Variable

	private UIPanel						m_panelParent = null;
	public TweenAlpha					m_tweenAlpha = null;
	public UIPanel						m_panel = null;
	public UILabel						m_labelTip = null;
	public UISprite						m_imgBg = null;

	#endregion

	#region Singleton

	static UICommon_Tooltip instance = null;
	/// <summary>
	/// On first use, finds an existing component in the scene, or else creates a bare GameObject
	/// that carries one, and caches it in the static field.
	/// </summary>
	public static UICommon_Tooltip Instance
	{
		get
		{
			if( instance == null )
			{
				instance = UnityEngine.Object.FindObjectOfType( typeof( UICommon_Tooltip ) ) as UICommon_Tooltip;
				if( instance == null )
				{
					instance = new GameObject("UICommon_Tooltip", typeof( UICommon_Tooltip ) ).GetComponent< UICommon_Tooltip >();
				}
			}
			return instance;
		}
	}

	#endregion

	public void SetPanelParent( UIPanel panel )
	{
		m_panelParent = panel;
	}

	#region Init / Delete
	
	/// <summary>
	/// 初期化設定を行います。
	/// </summary>
	public void SetTip( string strTip, GameObject Parent )
	{
		// Passing the same text again returns early, so the tooltip's alpha and position stay as
		// they are.
		if( string.Compare( m_labelTip.text, strTip ) == 0 )
		{
			return;
		}

		if( m_labelTip == null || m_imgBg == null )
		{
			return;
		}
		
		// The panel is hidden while it is rearranged, and OpenPanelTip only fades in from zero
		// alpha.
		m_panel.alpha = 0f;

		m_labelTip.text = strTip;

		// Width is the label's scale times its relative size. For example, a scale of 20 and a
		// relative size of 6 give 120, so the background becomes 170 wide after the 50-unit
		// margin.
		float fwidth = ( m_labelTip.transform.localScale.x * m_labelTip.relativeSize.x ) ;

		Vector3 imgBgScale = m_imgBg.transform.localScale;
		m_imgBg.transform.localScale = new Vector3( fwidth + 50, imgBgScale.y, imgBgScale.z );

		Transform tr = this.gameObject.transform;
		tr.parent = Parent.transform;
		// The x offset is half the new background width, which is 85 in the example above.
		tr.localPosition = new Vector3 ( m_imgBg.transform.localScale.x * 0.5f, 0, -20 );
	}
	/// <summary>
	/// ツールチップの表示
	/// </summary>
	public void OpenPanelTip()
	{
		// Does nothing while the panel already has some alpha, so repeated open calls don't
		// restart the fade.
		if( m_panel == null || m_panel.alpha > 0 || m_tweenAlpha == null )
		{
			return;
		}

		// The tween is disabled, reconfigured and reset before it is re-enabled, so it starts from
		// the new start value instead of continuing an earlier run.
		m_tweenAlpha.enabled = false;
		m_tweenAlpha.from = 0f;
		m_tweenAlpha.to = 1f;
		m_tweenAlpha.delay = 0f;
		m_tweenAlpha.duration = 0.1f;
		m_tweenAlpha.Reset();
		m_tweenAlpha.enabled = true;
	}
	#endregion

	/// <summary>
	/// ツールチップの非表示
	/// </summary>
	public void ClosePanelTip()
	{
		if( m_tweenAlpha == null )
		{
			return ;
		}

		// Clearing the text also lets a later SetTip with the previous string get past the
		// equality check.
		m_labelTip.text = string.Empty;

		m_tweenAlpha.enabled = false;
		m_tweenAlpha.from = 1f;
		m_tweenAlpha.to = 0f;
		m_tweenAlpha.duration = 0.1f;
		m_tweenAlpha.Reset();
		m_tweenAlpha.enabled = true;
	}
	
	void Update() 
	{
		if( m_panelParent == null )
		{
			return;
		}

		// This only forces alpha to zero and never restores it.
		if( m_panelParent.alpha <= 0f )
		{
			m_panel.alpha = 0f;
		}
	}
}

#endregion
