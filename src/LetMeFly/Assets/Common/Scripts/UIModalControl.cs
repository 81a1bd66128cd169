using UnityEngine;

/// <summary>
/// 게임 공용 메시지 창 (확인 / 예·아니오)
///  - 창이 떠 있는 동안 IsActive, 답을 고르면 닫히고 IsYes 에 답이 남는다
///  - 답에 맞는 대상 오브젝트가 있으면 지정한 함수를 SendMessage 로 부른다
/// </summary>
public class UIModalControl : MonoBehaviour
{
	public GameObject	m_goModal;			// 창 (열고 닫는 부분)
	public GameObject	m_goBackground;		// 뒤의 터치를 막는 배경
	public UILabel		m_labelTitle;
	public UILabel		m_labelText;		// 짧은 글
	public UILabel		m_labelLongText;	// 긴 글 (상세 설명 등)
	public GameObject	m_goButtonOK;
	public GameObject	m_goButtonYes;
	public GameObject	m_goButtonNo;

	private static UIModalControl instance = null;

	private bool		m_bActive = false;
	private bool		m_bYes = false;
	private bool		m_bYesNo = false;		// 예/아니오 창인지
	private bool		m_bBackButton = true;	// 뒤로 버튼으로 닫을 수 있는지

	private GameObject	m_targetYes = null;		// 확인 / 예
	private string		m_functionYes = string.Empty;
	private GameObject	m_targetNo = null;		// 아니오
	private string		m_functionNo = string.Empty;

	public static UIModalControl Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(UIModalControl)) as UIModalControl;
				if (instance == null)
				{
					instance = new GameObject("UIModalControl", typeof(UIModalControl)).GetComponent<UIModalControl>();
				}
			}
			return instance;
		}
	}

	public bool IsActive
	{
		get { return m_bActive; }
	}

	public bool IsYes
	{
		get { return m_bYes; }
	}

	void Awake()
	{
		// 어느 씬에서나 쓴다 (PluginManager 등)
		DontDestroyOnLoad(gameObject);

		SetActiveUI(false, false);
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public void MessageOK(string _Title, string _Text, GameObject _Target = null, string _Function = "", bool _BackButton = true, bool _Background = true, bool _LongText = false)
	{
		Open(false, _Title, _Text, _Target, _Function, null, string.Empty, _BackButton, _Background, _LongText);
	}

	public void MessageYesNo(string _Title, string _Text, GameObject _TargetYes = null, string _FunctionYes = "", GameObject _TargetNo = null, string _FunctionNo = "", bool _BackButton = true, bool _Background = true, bool _LongText = false)
	{
		Open(true, _Title, _Text, _TargetYes, _FunctionYes, _TargetNo, _FunctionNo, _BackButton, _Background, _LongText);
	}

	/// <summary>
	/// 뒤로 버튼 : 확인 창은 확인, 예/아니오 창은 아니오
	/// </summary>
	public void OnBackButton()
	{
		if (!m_bActive || !m_bBackButton)
		{
			return;
		}

		Answer(!m_bYesNo);
	}

	private void OnClickButton(GameObject go)
	{
		Answer(go != m_goButtonNo);
	}

	private void Open(bool _YesNo, string _Title, string _Text, GameObject _TargetYes, string _FunctionYes, GameObject _TargetNo, string _FunctionNo, bool _BackButton, bool _Background, bool _LongText)
	{
		m_bActive = true;
		m_bYes = false;
		m_bYesNo = _YesNo;
		m_bBackButton = _BackButton;

		m_targetYes = _TargetYes;
		m_functionYes = _FunctionYes;
		m_targetNo = _TargetNo;
		m_functionNo = _FunctionNo;

		if (m_labelTitle != null)
		{
			m_labelTitle.text = _Title;
		}

		UILabel labelText = (_LongText && m_labelLongText != null) ? m_labelLongText : m_labelText;
		if (m_labelText != null)
		{
			m_labelText.gameObject.SetActive(labelText == m_labelText);
		}
		if (m_labelLongText != null)
		{
			m_labelLongText.gameObject.SetActive(labelText == m_labelLongText);
		}
		if (labelText != null)
		{
			labelText.text = _Text;
		}

		SetButton(m_goButtonOK);
		SetButton(m_goButtonYes);
		SetButton(m_goButtonNo);

		SetActiveUI(true, _Background);
	}

	private void SetButton(GameObject _Button)
	{
		if (_Button != null)
		{
			UIEventListener.Get(_Button).onClick = OnClickButton;
		}
	}

	private void Answer(bool _Yes)
	{
		if (!m_bActive)
		{
			return;
		}

		GameObject target = _Yes ? m_targetYes : m_targetNo;
		string function = _Yes ? m_functionYes : m_functionNo;

		m_bYes = _Yes;
		m_bActive = false;
		m_targetYes = null;
		m_targetNo = null;
		SetActiveUI(false, false);

		if (target != null && !string.IsNullOrEmpty(function))
		{
			target.SendMessage(function, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void SetActiveUI(bool _Active, bool _Background)
	{
		if (m_goModal != null)
		{
			m_goModal.SetActive(_Active);
		}
		if (m_goBackground != null)
		{
			m_goBackground.SetActive(_Active && _Background);
		}
		if (m_goButtonOK != null)
		{
			m_goButtonOK.SetActive(_Active && !m_bYesNo);
		}
		if (m_goButtonYes != null)
		{
			m_goButtonYes.SetActive(_Active && m_bYesNo);
		}
		if (m_goButtonNo != null)
		{
			m_goButtonNo.SetActive(_Active && m_bYesNo);
		}
	}
}
