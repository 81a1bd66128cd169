/*
 * When the hero enters this trigger while the tutorial check flag is on, it marks the tutorial as
 * in progress, applies m_timeScale, shows the panel with the first comment and turns on its
 * indicator. yComment01_02 then switches to the second comment, and after a second wait it hides
 * the panel, restores normal time, gives input back if configured to, and clears the progress
 * flag. The panel is created from a prefab and left with an empty label in Awake, then placed
 * under the centre anchor in Start. Each wait ends early if the tutorial is played out.
 */
using UnityEngine;
using System.Collections;

public class Tutorial11Control : MonoBehaviour
{
	public GameObject m_uiTutorialPrefab;
	/// <summary>
	/// When true, the end of the sequence clears the player controller's m_preventInputAction; this
	/// class never sets that flag.
	/// </summary>
	public bool m_isHavePreventInput = false;
	
	private GameObject m_uiTutorialInstance;
	private Transform m_uiTutorialTransform;
	private TutorialPlayUI11Control m_uiTutorialControl;
	
	public float m_timeScale = 1.0f;
	public float m_waitTimeActiveIndicator = 0.2f;
	public float m_waitTimeComment_01_02 = 1f;
	public float m_waitTimeComment_02_03 = 1f;
	
	public int m_tidComment_01 = -1;
	public int m_tidComment_02 = -1;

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
			// eComment_None empties the label until the trigger fires.
			SetDescription(CommentType.eComment_None);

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

		m_uiTutorialInstance.SetActive(true);
		SetDescription(CommentType.eComment_01);

		// This is a plain method, not a coroutine, so the indicator turns on at once; it needs the
		// UI control found in Awake.
		yActiveIndicator();
		StartCoroutine(yComment01_02());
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
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI11Control>();
	}
	
	private void SetDescription(CommentType comment)
	{
		if (m_uiTutorialControl == null) { return; }
		
		if (comment == CommentType.eComment_01)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		}
		else if (comment == CommentType.eComment_02)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_02);
		}
		else
		{
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}
	
	private void yActiveIndicator()
	{
		m_uiTutorialControl.m_indicator.SetActive(true);
	}

	private IEnumerator yComment01_02()
	{
		// Multiplying by the time scale offsets the scaled WaitForSeconds; at the default scale of
		// 1.0 each wait lasts 1 s, and at 0.5 the wait is 0.5 scaled seconds, which is still 1
		// real second.
		yield return new WaitForSeconds(m_waitTimeComment_01_02*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		
		SetDescription(CommentType.eComment_02);
		
		yield return new WaitForSeconds(m_waitTimeComment_02_03*Time.timeScale);
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) { yield break; }
		
		// The panel is hidden before time is restored, and the indicator is left on inside the
		// hidden panel.
		m_uiTutorialInstance.SetActive(false);
		Time.timeScale = 1.0f;
		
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
