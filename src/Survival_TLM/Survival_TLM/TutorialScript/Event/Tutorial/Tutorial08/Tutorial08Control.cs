/*
 * When the hero enters this trigger while the tutorial check flag is on, this code blocks player
 * input, marks the tutorial as in progress and shows a UI panel whose localized messages change on
 * a timer. The panel is created from a prefab in Awake, hidden, and moved under the centre anchor
 * in Start, where the End01 and End02 trigger callbacks are also set. An End01 trigger slows time,
 * shows the delivery button indicator and then stops time. Time starts again only through
 * ButtonMessageOn, which nothing in this class calls directly; it performs the delivery and
 * restores normal speed. The End02 trigger shows a closing message, gives input back and clears
 * the progress flag, and each coroutine stops early when IsPlayOut is set.
 */
using UnityEngine;
using System.Collections;

public class Tutorial08Control : MonoBehaviour
{
	public GameObject m_uiTutorialPrefab;
	public Tutorial08End01[] m_tutorialEnd01s;
	public Tutorial08End02 m_tutorialEnd02;

	private GameObject m_uiTutorialInstance;
	private Transform m_uiTutorialTransform;
	private TutorialPlayUI08Control m_uiTutorialControl;
	/// <summary>
	/// Set when the throw prompt opens and cleared by the first accepted press, so a second press
	/// does nothing; yPrepareThrowDelivery also reads it to decide whether to stop time.
	/// </summary>
	private bool m_buttonInputEnable = false;
	private Player_Controller m_myController;

	/// <summary>
	/// Time scale applied on entering the zone; m_timeScale below is the slower scale used while
	/// the throw prompt waits for a press.
	/// </summary>
	public float m_timeScale0 = 1.0f;
	public float m_timeScale = 0.3f;
	public float m_inputIntervalTime = 0.1f;
	public float m_commentTime02 = 2.0f;
	public float m_commentTime03 = 3.5f;
	public float m_commentTime04 = 1.5f;
	public float m_commentTime05 = 1.5f;
	public float m_commentTime07 = 0.5f;

	/// <summary>
	/// Text ids passed to LocalizeManager.SetLabel, one per CommentType value.
	/// </summary>
	public int m_tidComment_01 = -1;
	public int m_tidComment_02 = -1;
	public int m_tidComment_03 = -1;
	public int m_tidComment_04 = -1;
	public int m_tidComment_05 = -1;
	public int m_tidComment_06 = -1;
	public int m_tidComment_07 = -1;

	private enum CommentType
	{
		eComment_None = 0,
		eComment_01,
		eComment_02,
		eComment_03,
		eComment_04,
		eComment_05,
		eComment_06,
		eComment_07,
	};

	private void Awake()
	{
		// With no prefab, no panel is created and the UI references stay null.
		if (m_uiTutorialPrefab == null) { return; }

		m_uiTutorialInstance = Instantiate(m_uiTutorialPrefab) as GameObject;

		if (m_uiTutorialInstance)
		{
			// The UI control must be found first, because SetRefButtonMessage and SetDescription
			// return early while it is null; a null target keeps presses from reaching this object
			// until the throw prompt.
			SetRefTutorialUIControl();
			SetRefButtonMessage(null);
			SetDescription(CommentType.eComment_01);

			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive(false);
		}
	}

	private void Start()
	{
		SetTutorialGUI();
		SetupDelegate();
	}

	private void OnDestroy()
	{
		// Removes the callbacks set in SetupDelegate so the trigger objects stop calling into this
		// component after it is gone.
		for (int i = 0; i < m_tutorialEnd01s.Length; ++i)
		{
			m_tutorialEnd01s[i].Callback_PrepareThrowDelivery = null;
		}

		if (m_tutorialEnd02)
		{
			m_tutorialEnd02.Callback_DeliveryDone = null;
		}

		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO")) { return; }

		if (!DB_PlayScene.Instance.m_TutorialDB.IsCheck) { return; }

		PlayerDataBase_FieldChar charDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (charDB == null) { return; }

		m_myController = charDB.m_fieldChar.m_components.m_myController;
		// Input stays blocked until yDoneDelivery clears this flag.
		m_myController.m_preventInputAction = true;

		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		Time.timeScale = m_timeScale0;

		StartCoroutine(EnterDeliveryZone());
	}

	// TIP 튜토리얼 GUI 세팅
	private void SetTutorialGUI()
	{
		if (m_uiTutorialInstance == null) { return; }

		RepositionGUI();
	}

	private void RepositionGUI()
	{
		// The anchor is found by tag; the local transform is then reset so the panel sits at the
		// anchor's origin at unit scale.
		Transform anchorTransform = GameObject.FindWithTag("YE_TUTORIAL_ANCHOR_CENTER").transform;
		if (anchorTransform == null) { return; }

		m_uiTutorialTransform.parent = anchorTransform;
		m_uiTutorialTransform.localPosition = Vector3.zero;
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		m_uiTutorialTransform.localScale = Vector3.one;
	}

	private void SetRefTutorialUIControl()
	{
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI08Control>();
	}

	private void SetupDelegate()
	{
		for (int i = 0; i < m_tutorialEnd01s.Length; ++i)
		{
			m_tutorialEnd01s[i].Callback_PrepareThrowDelivery = Callback_PrepareThrowDelivery;
		}

		if (m_tutorialEnd02)
		{
			m_tutorialEnd02.Callback_DeliveryDone = Callback_DoneDelivery;
		}
	}

	private void SetRefButtonMessage(GameObject target)
	{
		if (m_uiTutorialControl == null) { return; }

		m_uiTutorialControl.m_buttonMessage.target = target;
	}

	private void SetDescription(CommentType inputType)
	{
		if (m_uiTutorialControl == null) { return; }

		if (inputType == CommentType.eComment_01)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		}
		else if (inputType == CommentType.eComment_02)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_02);
		}
		else if (inputType == CommentType.eComment_03)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_03);
		}
		else if (inputType == CommentType.eComment_04)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_04);
		}
		else if (inputType == CommentType.eComment_05)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_05);
		}
		else if (inputType == CommentType.eComment_06)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_06);
		}
		else if (inputType == CommentType.eComment_07)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_07);
		}
		else
		{
			// Any value without a text id, such as eComment_None, empties the label.
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	private void ButtonMessageOn()
	{
		// Presses are ignored unless the throw prompt is open, and the flag is cleared first so
		// one prompt gives at most one delivery.
		if (!m_buttonInputEnable) { return; }

		m_buttonInputEnable = false;

		if (m_myController)
		{
			m_myController.ActionDelivery();
		}

		// Resumes full speed whether time was slowed to m_timeScale or stopped at 0.
		Time.timeScale = 1.0f;
		m_uiTutorialInstance.SetActive(false);
	}

	private IEnumerator EnterDeliveryZone()
	{
		m_uiTutorialInstance.SetActive(true);

		// WaitForSeconds uses scaled time, so with the default m_timeScale0 of 1.0, comment 02
		// shows at 2.0 s, comment 03 at 5.5 s and the panel hides at 7.0 s.
		yield return new WaitForSeconds(m_commentTime02);

		// If the tutorial is played out, the sequence stops and the panel keeps whatever state it
		// had.
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		SetDescription(CommentType.eComment_02);

		yield return new WaitForSeconds(m_commentTime03);

		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		SetDescription(CommentType.eComment_03);

		yield return new WaitForSeconds(1.5f);

		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		m_uiTutorialInstance.SetActive(false);
	}

	private void Callback_PrepareThrowDelivery()
	{
		StartCoroutine(yPrepareThrowDelivery());
	}

	private IEnumerator yPrepareThrowDelivery()
	{
		m_buttonInputEnable = true;
		Time.timeScale = m_timeScale;

		// Targets the button message at this object, which lets presses reach ButtonMessageOn.
		SetRefButtonMessage(gameObject);
		SetDescription(CommentType.eComment_04);

		m_uiTutorialInstance.SetActive(true);
		m_uiTutorialControl.m_indicatorDeliveryButton.SetActive(true);

		// Because time is scaled, the default 0.1 s at scale 0.3 lasts about 0.33 real seconds; if
		// no press has come by then, time stops until a press resumes it.
		yield return new WaitForSeconds(m_inputIntervalTime);

		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }

		if (m_buttonInputEnable)
		{
			Time.timeScale = 0;
		}
	}

	private void Callback_DoneDelivery()
	{
		StartCoroutine(yDoneDelivery());
	}

	private IEnumerator yDoneDelivery()
	{
		SetDescription(CommentType.eComment_07);

		m_uiTutorialInstance.SetActive(true);
		m_uiTutorialControl.m_indicatorDeliveryButton.SetActive(false);
		// Turns off the button indicator and the background collider before the closing comment is
		// shown.
		m_uiTutorialControl.m_backgroundCollider.enabled = false;

		yield return new WaitForSeconds(m_commentTime07);

		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		m_uiTutorialInstance.SetActive(false);

		if (m_myController)
		{
			// Gives input back and drops the controller reference that OnTriggerEnter stored.
			m_myController.m_preventInputAction = false;
			m_myController = null;
		}

		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
	}
}
