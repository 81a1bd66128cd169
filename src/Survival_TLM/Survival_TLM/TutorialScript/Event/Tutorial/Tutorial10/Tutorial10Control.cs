/*
 * When the hero enters this trigger while the tutorial check flag is on, it marks the tutorial as
 * in progress, slows time to m_timeScale and shows one localized comment. The panel is created
 * from a prefab in Awake and placed under the centre anchor in Start. After m_waitTimeDone it
 * restores normal time, hides the panel, gives player input back if configured to, and clears the
 * progress flag; each new entry runs the sequence again.
 */
using UnityEngine;
using System.Collections;

public class Tutorial10Control : MonoBehaviour
{
	public GameObject m_uiTutorialPrefab;
	/// <summary>
	/// When true, the end of the sequence clears the player controller's m_preventInputAction; this
	/// class never sets that flag itself.
	/// </summary>
	public bool m_isHavePreventInput = false;

	private GameObject m_uiTutorialInstance;
	private Transform m_uiTutorialTransform;
	private TutorialPlayUI10Control m_uiTutorialControl;

	public float m_timeScale = 0.3f;
	public float m_waitTimeDone = 1.5f;

	public int m_tidComment_01 = -1;

	private enum CommentType
	{
		eComment_None = 0,
		eComment_01,
		eComment_02,
	};
	
	private void Awake()
	{
		if (m_uiTutorialPrefab == null) { return; }
		
		m_uiTutorialInstance = Instantiate(m_uiTutorialPrefab) as GameObject;
		
		if (m_uiTutorialInstance)
		{
			SetRefTutorialUIControl();
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive(false);
		}
	}
	
	private void Start()
	{
		SetTutorialGUI();
	}

	private void OnDestroy()
	{
		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO")) { return; }
		
		if (!DB_PlayScene.Instance.m_TutorialDB.IsCheck) { return; }

		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		Time.timeScale = m_timeScale;

		SetDescription(CommentType.eComment_01);
		m_uiTutorialInstance.SetActive(true);

		StartCoroutine(yDoneComment());
	}
	
	// TIP 튜토리얼 GUI 세팅
	private void SetTutorialGUI()
	{
		if (m_uiTutorialInstance == null) { return; }
		
		RepositionGUI();
	}
	
	private void RepositionGUI()
	{
		// The anchor is found by tag, and resetting the local transform centres the panel on it at
		// unit scale.
		Transform anchorTransform = GameObject.FindWithTag("YE_TUTORIAL_ANCHOR_CENTER").transform;
		if (anchorTransform == null) { return; }

		m_uiTutorialTransform.parent = anchorTransform;
		m_uiTutorialTransform.localPosition = Vector3.zero;
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		m_uiTutorialTransform.localScale = Vector3.one;
	}
	
	private void SetRefTutorialUIControl()
	{
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI10Control>();
	}	
	
	private void SetDescription(CommentType comment)
	{
		if (m_uiTutorialControl == null) { return; }
		
		if (comment == CommentType.eComment_01)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		}
		else
		{
			// Values other than eComment_01 empty the label.
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	private IEnumerator yDoneComment()
	{
		// WaitForSeconds counts scaled time, so the default 1.5 s at scale 0.3 lasts about 5 real
		// seconds.
		yield return new WaitForSeconds(m_waitTimeDone);
		
		// When the tutorial is played out, the time scale, the panel and the progress flag are all
		// left as they are.
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		
		Time.timeScale = 1.0f;
		m_uiTutorialInstance.SetActive(false);
		
		if (m_isHavePreventInput)
		{
			PlayerDataBase_FieldChar charDB = PlayerDataBase.Instance.m_fieldCharDB;
			if (charDB != null)
			{
				charDB.m_fieldChar.m_components.m_myController.m_preventInputAction = false;
			}
		}
		
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
	}	
}
