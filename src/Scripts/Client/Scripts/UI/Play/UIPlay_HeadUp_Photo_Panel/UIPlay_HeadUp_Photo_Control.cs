/*
 * Keeps a photo widget pinned over a world object by projecting the target's position through the
 * main camera into the UI camera every late frame while the panel's alpha is above zero.
 * SetAttachTarget sets that target and fades the panel in, and ShowUI fades from the current alpha
 * but does nothing without a target. One instance is found or created on demand and cleared when
 * destroyed.
 */
using UnityEngine;

public class UIPlay_HeadUp_Photo_Control : MonoBehaviour
{
	private static UIPlay_HeadUp_Photo_Control instance = null;
	/// <summary>
	/// Returns the scene's existing instance, or creates a new GameObject carrying one if none
	/// exists.
	/// </summary>
	public static UIPlay_HeadUp_Photo_Control Instance
	{
		get
		{
			if ( instance == null )
			{
				instance = FindObjectOfType(typeof(UIPlay_HeadUp_Photo_Control)) as UIPlay_HeadUp_Photo_Control;
				if ( instance == null )
					instance = new GameObject("UIPlay_HeadUp_Photo_Control", typeof(UIPlay_HeadUp_Photo_Control)).GetComponent<UIPlay_HeadUp_Photo_Control>();
			}
			
			return instance;
		}
	}

	public Vector2 m_offsetPos;

	public TweenAlpha m_taPanel;
	public SNSTexture m_SNSTexture;
	public GameObject m_goTexturePhoto;
	
	private Transform m_transform;
	
	private Transform m_attachTarget;
	private Vector3 m_finalPos = Vector3.zero;

	public UISprite m_spriteNpc;
	public string[] m_npcSpriteArray;

	void OnDestroy()
	{
		instance = null;
	}
	
	/// <summary>
	/// Runs after Update so the target has already moved this frame before the photo follows it;
	/// skipped while fully transparent.
	/// </summary>
	void LateUpdate()
	{
		if ( m_taPanel == null)
			return;
		
		if ( m_taPanel.alpha == 0f )
			return;
		
		SetPositionPhoto();
	}
	
	public void ShowUI( bool show )
	{
		if ( m_attachTarget == null )
			return;
		
		if ( m_taPanel == null)
			return;
		
		m_taPanel.enabled = true;
		m_taPanel.from = m_taPanel.alpha;
		
		if ( show )
		{
			m_taPanel.to = 1f;
		}
		else
		{
			m_taPanel.to =  0f;
		}
		
		m_taPanel.Reset();
		
		//양쪽에 페이드아웃이 한번씩 과잉적용되기 때문에 비활성화 처리 않함.
	}
	
	public void SetAttachTarget( Transform attachParent )
	{
		m_attachTarget = attachParent;
		
		ShowUI( true );
	}
	
	public void SetTexture( string _UserID, string _URL )
	{
		if ( m_SNSTexture != null )
		{
			m_SNSTexture.SetTexture( _UserID , _URL );
		}
	}

	void SetPositionPhoto()
	{
		if ( m_attachTarget == null )
			return;
		
		Vector3 ScreenPos = Camera.main.WorldToScreenPoint( m_attachTarget.position );
		Vector3 WorldPosToUICam = UICamera.mainCamera.ScreenToWorldPoint( ScreenPos );
		
		m_finalPos.Set( WorldPosToUICam.x, WorldPosToUICam.y, 0f );
		
		if ( m_transform == null)
			m_transform = this.transform;
		
		m_transform.position = m_finalPos;
	}

	public void SetRandomNpcPhoto( ) 
	{
		int npcSprtieArraySize = m_npcSpriteArray.Length;
		
		if ( npcSprtieArraySize <= 1 )
			return;

		// The max is exclusive, so three names give an index of 0, 1 or 2.
		int rand = Random.Range( 0, npcSprtieArraySize );

		m_spriteNpc.spriteName = m_npcSpriteArray[ rand ];
	}
}
