/*
 * Runs a button-press tutorial that starts the first time the player is attacked by a zombie.
 * Update keeps calling SetupDelegate until the player controller exists, then stores it and sets
 * AttackedByZombieDelegate on the basic control, which ends the polling. An attack starts
 * yAttackedByZombie, which blocks input, steps through localized comments, slows time, targets the
 * button at this object, and stops time if the press limit has not yet been reached. Each press in
 * ButtonMessageOn counts toward lifeBackLimitCount. Reaching the limit calls ActionLifeBack,
 * restores time and runs yDoneComment, which shows a final comment and deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class Tutorial09Control : MonoBehaviour
{
	public GameObject m_uiTutorialPrefab;

	private GameObject m_uiTutorialInstance;
	private Transform m_uiTutorialTransform;
	private TutorialPlayUI09Control m_uiTutorialControl;
	/// <summary>
	/// Number of presses. After it equals the limit it is raised once more, so the equality cannot
	/// match again. For example, with a limit of 3, the third press calls ActionLifeBack and sets
	/// the count to 4, and later presses give 5, 6 and so on.
	/// </summary>
	private byte m_buttonInputCount = 0;
	private Player_Controller m_myController;
	/// <summary>
	/// Cached in Start; it serves as the button message target and is checked with activeSelf to
	/// ignore attacks after the tutorial ends.
	/// </summary>
	private GameObject m_gameObject;

	public float m_timeScale = 0.2f;
	/// <summary>
	/// Has no default, so it is 0 unless set in the inspector.
	/// </summary>
	public float m_commentTime4;
	public float m_waitTimeActiveIndicator = 0.2f;
	public float m_waitTimeFirst = 0.2f;
	public float m_commentTime2 = 0.22f;
	public float m_commentTime3 = 0.4f;
	public float m_commentTimeDone = 1.2f;

	public int m_tidComment_01 = -1;
	public int m_tidComment_02 = -1;
	public int m_tidComment_03 = -1;
	public int m_tidComment_04 = -1;
	
	private enum CommentType
	{
		eComment_None = 0,
		eComment_1,
		eComment_2,
		eComment_3,
		eComment_4,
	};
	
	private void Awake()
	{
		if (m_uiTutorialPrefab == null) { return; }
		
		m_uiTutorialInstance = Instantiate(m_uiTutorialPrefab) as GameObject;
		
		if (m_uiTutorialInstance)
		{
			SetRefTutorialUIControl();
			SetRefButtonMessage(null);
			SetDescription(CommentType.eComment_1);
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive(false);
		}
	}

	private void OnDestroy()
	{
		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
	}

	private void Start()
	{
		m_gameObject = gameObject;
		SetTutorialGUI();
	}
	
	private void Update()
	{
		// Polling stops once the controller is stored.
		if (m_myController == null)
		{
			SetupDelegate();
		}
	}
	
	// TIP 튜토리얼 GUI 세팅
	private void SetTutorialGUI()
	{
		if (m_uiTutorialInstance == null) { return; }
		
		RepositionGUI();
	}
	
	private void RepositionGUI()
	{
		Transform anchorTransform = GameObject.FindWithTag("YE_TUTORIAL_ANCHOR_CENTER").transform;
		if (anchorTransform == null) { return; }

		m_uiTutorialTransform.parent = anchorTransform;
		m_uiTutorialTransform.localPosition = Vector3.zero;
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		m_uiTutorialTransform.localScale = Vector3.one;
	}
	
	private void SetRefTutorialUIControl()
	{
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI09Control>();
	}	

	private void SetRefButtonMessage(GameObject target)
	{
		if (m_uiTutorialControl == null) { return; }
		
		m_uiTutorialControl.m_buttonMessage.target = target;
	}

	private void SetDescription(CommentType noteType)
	{
		if (m_uiTutorialControl == null) { return; }
		
		if (noteType == CommentType.eComment_1)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		}
		else if (noteType == CommentType.eComment_2)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_02);
		}
		else if (noteType == CommentType.eComment_3)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_03);
		}
		else if (noteType == CommentType.eComment_4)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_04);
		}
		else
		{
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	private void ButtonMessageOn()
	{
		if (m_myController == null) { return; }
		
		++m_buttonInputCount;
		
		// The controller receives the count before any extra increment, so it sees 1 up to the
		// limit.
		m_myController.lifeBackCount = m_buttonInputCount;
		if (m_buttonInputCount == m_myController.lifeBackLimitCount)
		{
			++m_buttonInputCount;
			m_myController.ActionLifeBack();
			
			Time.timeScale = 1.0f;
			m_uiTutorialInstance.SetActive(false);

			StartCoroutine(yDoneComment());
		}
	}

	private void SetupDelegate()
	{
		PlayerDataBase_FieldChar charDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (charDB == null) { return; }
		
		FieldCharInstance instance = charDB.m_fieldChar.m_components;
		if (instance.m_myController == null) { return; }
		
		m_myController = instance.m_myController;
		
		instance.m_myBasicControl.attackedByZombieDelegate = AttackedByZombieDelegate;
	}

	private void AttackedByZombieDelegate()
	{
		// Once yDoneComment deactivates this object, later attacks are ignored.
		if (!m_gameObject.activeSelf) { return; }
		
		StartCoroutine(yAttackedByZombie());
	}

	private IEnumerator yAttackedByZombie()
	{
		m_myController.m_preventInputAction = true;

		DB_Tutorial tutorialDB = DB_PlayScene.Instance.m_TutorialDB;
		
		// The progress flag is set only when the check flag is on, but the sequence runs either
		// way.
		if (tutorialDB.IsCheck)
		{
			tutorialDB.IsProgress = true;
		}

		m_uiTutorialInstance.SetActive(true);
		SetDescription(CommentType.eComment_1);

		// Each wait is multiplied by the current time scale, and WaitForSeconds counts scaled
		// time, so real durations stay close to the base values; for example, 0.22 at scale 0.2
		// waits 0.044 scaled seconds, which is 0.22 real seconds.
		yield return new WaitForSeconds(m_waitTimeFirst*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		
		Time.timeScale = m_timeScale;

		yield return new WaitForSeconds(m_commentTime2*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		SetDescription(CommentType.eComment_2);
		yield return new WaitForSeconds(0.2f*Time.timeScale);

		// Presses can reach ButtonMessageOn only from this point on.
		SetRefButtonMessage(m_gameObject);
		m_uiTutorialControl.m_indicators.SetActive(true);

		yield return new WaitForSeconds(m_commentTime3*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		SetDescription(CommentType.eComment_3);
		yield return new WaitForSeconds(0.5f*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		
		// Time stops unless enough presses have already come; input is given back and progress
		// cleared while time is stopped, and further presses then resume time through
		// ButtonMessageOn.
		if (m_buttonInputCount < m_myController.lifeBackLimitCount)
		{
			Time.timeScale = 0;
		}

		if (m_myController)
		{
			m_myController.m_preventInputAction = false;
		}

		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
	}
	
	private IEnumerator yDoneComment()
	{
		// Time has already been reset to 1.0, so the multiplication has no effect here; with the
		// default m_commentTime4 of 0, the final comment follows almost at once.
		yield return new WaitForSeconds(m_commentTime4*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		SetDescription(CommentType.eComment_4);
		
		m_uiTutorialInstance.SetActive(true);
		m_uiTutorialControl.m_indicators.SetActive(false);
		yield return new WaitForSeconds(m_commentTimeDone*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		m_uiTutorialInstance.SetActive(false);
		// Deactivating this object also stops Update and ends the attack handling.
		m_gameObject.SetActive(false);
	}
}
