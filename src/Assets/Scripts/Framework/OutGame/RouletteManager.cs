/*
 * Drives the lobby roulette wheel: it loads the reward table, spins the pan with a slowing
 * rotation, drops a dart on the target index and restores the controls. Begin resets state, hides
 * the button's child UI and requests a spin through NetManager. A coroutine then waits until
 * m_TargetIndex leaves -1 before enabling Update, playing the spin sound and starting the dart
 * tweens. _Stop runs m_DurationTime seconds later. The component's enabled flag is the spinning
 * state, since Update only rotates the pan while it is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;


public class RouletteManager : MonoBehaviour 
{		
	/// <summary>
	/// One reward row from the roulette table, stored in m_RewardList under its rewardid.
	/// </summary>
	public struct REWARDINFO
	{
		public string strID;
		public Shared.CGameDefine.ITEMTYPE eType;
		public int nTextID;
		public int nAmount;
	}
	
	private Dictionary<int, REWARDINFO>	m_RewardList = new Dictionary<int, REWARDINFO>();
	private static RouletteManager m_Instance;

	// Elapsed time since starting the wheel spin
	private float m_fElaspedTime;
	
	// Amount of time the wheel should spin
	public float m_DurationTime = 5f;

	// Transform of the pan to spin
	public Transform m_PanTransform;

	// Name of function to call on the calling object
	public string callWhenFinished;

	// Rotations per second to rotate the pan.
	public Vector3 m_RotationsPerSecond;

	// 마지막 회전시, 하강되는 화살
	public Transform	m_Dart;
	public Transform	m_DartOrignalParent;
	public UISprite		m_DartSprite;
	public Transform[]	m_Target;
	public UILabel		m_TextCount;
	public Transform	m_Button;
	
	public AudioSource[]	m_AudioList;
	public string[]			m_SoundList;
	
	public GameObject	m_ButtonClose;
	
	private	TweenPosition	m_DartTweenPosition;
	private	TweenScale		m_DartTweenScale;
	private int				m_TargetIndex;
	private Quaternion		m_DartOrignalRotation;
	
	public GameObject		m_LoginButton;
	public GameObject		m_InviteButton;
	
	//--------------------------------------------------
	
	public static RouletteManager Instance
	{
		get
		{
			// 찾는다.
			if(m_Instance == null)
			{
				// Uses the scene's existing instance first and creates a new GameObject with the
				// component only when none exists. OnDestroy clears the cached reference.
				m_Instance = FindObjectOfType(typeof(RouletteManager)) as RouletteManager;
			
				// 없으면 만든다.
				if(m_Instance == null)
				{
					GameObject	go = new GameObject("Manager Roulette", typeof(RouletteManager));
					m_Instance = go.GetComponent<RouletteManager>();
				}
			}
			
			return m_Instance;
		}
	}
	
	void OnDestroy()
	{
		StopAllCoroutines();
		CancelInvoke();
		m_Instance = null;
	}

	// 초기화 (룰렛을 못 돈 경우는 막는다.)
	void Start() 
	{
		// Order matters. The table loads first, then the buttons are set up with z 3. _Start turns
		// spinning off and shows the count, and _ResetButtonPos finally moves the button to the
		// origin with z -1.
		_LoadTable();
		_InitButton();
		_Start();
		_ResetButtonPos();
	}
	
	// 회전
	void Update()
	{
		_Update();
	}

	// Load
	private void _LoadTable()
	{
		// With no spins left the table is not loaded, so m_RewardList stays empty.
		if(NetManager.Instance.UserData.RouletteCount <= 0)
			return;
		
		XmlDocument	tableXML = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "RouletteTable"));
		if(tableXML == null)
			return;
		
		XmlNode rewardListNode = tableXML["RewardList"];	
		if (rewardListNode != null)
		{
			for(int i = 0, max = rewardListNode.ChildNodes.Count; i < max; ++i)
			{
				XmlNode rewardNode = rewardListNode.ChildNodes[i];
				
				REWARDINFO reward;
				// A missing attribute or a non-numeric value makes this throw. A repeated rewardid
				// makes Dictionary.Add throw.
				reward.strID = rewardNode.Attributes["itemid"].Value;
				reward.eType = (Shared.CGameDefine.ITEMTYPE)(int.Parse(rewardNode.Attributes["type"].Value));
				reward.nTextID = int.Parse(rewardNode.Attributes["textid"].Value);
				reward.nAmount = int.Parse(rewardNode.Attributes["amount"].Value);
				
				int nRewardID = int.Parse(rewardNode.Attributes["rewardid"].Value);
				m_RewardList.Add(nRewardID, reward);
			}
		}		
	}

	public REWARDINFO GetRewardInfo()
	{
		// m_TargetIndex is used as a rewardid key, not as a list position. A key that was never
		// loaded throws KeyNotFoundException.
		return m_RewardList[m_TargetIndex];
	}

	public int GetTargetIndex()
	{
		return m_TargetIndex;
	}

	public void SetTargetIndex(int _nIndex)
	{
		m_TargetIndex = _nIndex;
	}
	
	public void _UpdateStart()
	{
		// While spinning only the counter is refreshed. When not spinning, the wheel state and
		// button position are reset.
		if(enabled)
		{
			SetCount(NetManager.Instance.UserData.RouletteCount);
		}
		else
		{
			_Start();
			_ResetButtonPos();
		}
	}
	
	// Start
	private void _Start()
	{
		enabled = false;
		
		// 다트
		m_Dart.gameObject.SetActive(false);
		m_DartTweenPosition = m_Dart.GetComponent<TweenPosition>();
		m_DartTweenScale = m_Dart.GetComponent<TweenScale>();
		m_DartOrignalRotation = m_Dart.transform.rotation;
		
		
		SetCount(NetManager.Instance.UserData.RouletteCount);
	}
	
	// Update
	private void _Update()
	{
		m_fElaspedTime += Time.deltaTime;
		
		// Power falls linearly from 1 to 0 over m_DurationTime, and Lerp clamps it at 0
		// afterwards. Example: at 2.5 of 5 seconds with a 0.02 second frame, fRotAmount is 360 *
		// 0.5 * 0.02 = 3.6, which is scaled per axis by m_RotationsPerSecond and applied in the
		// negated direction.
		float	fPower = Mathf.Lerp(1f, 0.0f, m_fElaspedTime / m_DurationTime);			// 회전 세기
		float	fRotAmount = 360 * fPower * Time.deltaTime;									// Seconds 단위로 적용을...
		
		Quaternion	rotation = Quaternion.Euler(-m_RotationsPerSecond * fRotAmount);
		m_PanTransform.rotation *= rotation;
	}

	void Begin()
	{
		_Init();
		StartCoroutine(_Begin());
	}
	
	IEnumerator _Begin()
	{
		Asset_Common.SetActivityChildUI(m_Button.gameObject, false);
		NetManager.Instance.C2P_RequestRouletteEvent();

		// Waits one frame at a time until the target index is set to a value other than -1, for
		// example through SetTargetIndex.
		while(m_TargetIndex == -1)
		{
			yield return null;
		}
		
		m_ButtonClose.SetActive(false);
		enabled = true;
		
		AudioManager.Instance.Play(m_AudioList[0], m_SoundList[0], false);
	
		_SetTween();

		// _Stop runs when the spin duration ends, by which time the rotation has already slowed to
		// 0.
		Invoke("_Stop", m_DurationTime);
	}

	void _Stop()
	{
		Asset_Common.SetActivityChildUI(m_Button.gameObject, true);
		SetCount(NetManager.Instance.UserData.RouletteCount);		
		enabled = false;
		
		m_Dart.gameObject.SetActive(false);
		UILobbyManager.Instance.AutoOpenPresent();
		m_AudioList[0].Stop();
		m_ButtonClose.SetActive(true);
	}

	public void _ResetButtonPos()
	{
		Vector3	position = Vector3.zero;
		position.z = -1f;
		m_Button.transform.localPosition = position;
	}

	void _Init()
	{
		// -1 means no target yet, and _Begin waits on this value.
		m_TargetIndex = -1;
		m_fElaspedTime = 0f;
		
		m_Dart.parent = m_DartOrignalParent;
		
		Vector3	position = m_Button.transform.localPosition;
		position.z = 3f;
		m_Button.transform.localPosition = position;
		m_Dart.transform.rotation = m_DartOrignalRotation;
		m_DartSprite.spriteName = "NewUI01_UI_Roulette_Bg3";
	}
	
	void _SetTween()
	{
		m_Dart.gameObject.SetActive(true);
		
		m_DartTweenScale.Reset();
		m_DartTweenScale.enabled = true;
		
		m_DartTweenPosition.Reset();
		m_DartTweenPosition.enabled = true;
		
		// The throw sound is delayed by the position tween's delay so that it plays when the dart
		// starts moving.
		Invoke("_ThrowDart", m_DartTweenPosition.delay);
	}
	
	void _ThrowDart()
	{
		AudioManager.Instance.Play(m_AudioList[1], m_SoundList[1], false);
	}

	public void Attach()
	{
		// m_TargetIndex must be a valid index into m_Target. The dart is reparented to that target
		// and snapped to its position.
		m_Dart.parent = m_Target[m_TargetIndex];
		m_Dart.position = m_Target[m_TargetIndex].position;
		m_Dart.rotation = Quaternion.identity;
		
		m_DartSprite.spriteName = "NewUI01_UI_Roulette_Bg5";
		AudioManager.Instance.Play(m_AudioList[2], m_SoundList[2], false);
	}
	
	public void SetCount(int nCount)
	{		
		// A count of 0 clears and hides the counter and disables the button's child UI. Any other
		// value is shown as a number.
		if(nCount == 0)
		{
			m_TextCount.text = string.Empty;
			m_TextCount.transform.parent.gameObject.SetActive(false);
		 	Asset_Common.SetActivityChildUI(m_Button.gameObject, false);
		}
		else
		{
	        m_TextCount.text = System.Convert.ToString(nCount);
	        m_TextCount.transform.parent.gameObject.SetActive(true);
		}
	}
	
	private void _InitButton()
	{
		bool	bLogin = AccountManager.Instance.IsFacebookId;
		
		// Non-Facebook accounts see the login button, and Facebook accounts see the invite button.
		m_LoginButton.SetActive(bLogin == false);
		m_InviteButton.SetActive(bLogin);
		m_ButtonClose.SetActive(true);
		
		Vector3	position = m_Button.transform.localPosition;
		position.z = 3f;		
		m_Button.transform.localPosition = position;
	}
}
