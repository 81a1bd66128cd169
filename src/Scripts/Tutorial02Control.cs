/*
 * Spawns a tutorial UI from a prefab and keeps it hidden until the hero enters this trigger while
 * the tutorial check flag is set. On entry it blocks player input, slows time, shows the second
 * comment with an indicator and points the UI's button message at this object. If no press has
 * been counted when m_noInputStopIntervalTime has elapsed, time is frozen. ButtonMessageOn slides
 * once, restores normal time and hides the UI. yDoneSliding then shows the third comment, returns
 * input to the player, clears the progress flag and hides the UI after a further delay.
 */
using UnityEngine;
using System.Collections;

public class Tutorial02Control : MonoBehaviour
{
	public GameObject					m_uiTutorialPrefab;
	private GameObject					m_uiTutorialInstance;
	private Transform					m_uiTutorialTransform;
	private TutorialPlayUI02Control		m_uiTutorialControl;

	/// <summary>
	/// Counts accepted presses. ButtonMessageOn and yPrepareStop_NoInput both act only while it is
	/// 0, so the first press starts the slide and also cancels the freeze. Nothing resets it, so
	/// the slide runs at most once per instance.
	/// </summary>
	private byte						m_buttonInputCount;
	private Player_Controller			m_myController;

	public float						m_timeScale = 0.3f;
	/// <summary>
	/// WaitForSeconds counts scaled time, so with m_timeScale 0.3 a 1.0 second wait lasts about 3.3
	/// real seconds.
	/// </summary>
	public float						m_noInputStopIntervalTime = 1.0f;
	public float						m_waitTimeDone = 0.2f;
	public float						m_waitTimeActiveIndicator = 0.2f;
	public float						m_waitTimeTermination = 1.0f;

	public int							m_tidComment_01 = -1;
	public int							m_tidComment_02 = -1;
	public int							m_tidComment_03 = -1;


	// MARK: Enum --------------------------------------------------

	private enum CommentType
	{
		eComment_None = 0,
		eComment_01,
		eComment_02,
		eComment_03,
	}

	
	// MARK: -
	// MARK: Behaviour callbacks -----------------------------------

	private void Awake()
	{
		if (m_uiTutorialPrefab == null)		return;

		m_uiTutorialInstance = Instantiate(m_uiTutorialPrefab) as GameObject;
		
		if (m_uiTutorialInstance)
		{
			// The control must be cached before the instance is deactivated below, because
			// GetComponentInChildren without includeInactive skips inactive objects.
			SetRefTutorialUIControl();
			// Leaves the button message without a target until the hero enters the trigger.
			SetRefButtonMessage(null);
			SetDescription(CommentType.eComment_01);
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			
			m_uiTutorialInstance.SetActive(false);
		}
	}

	private void Start()
	{
		// Reparenting waits until Start, by which point Unity has run Awake on the scene's
		// objects, so the tagged anchor can be searched for.
		SetTutorialGUI();
	}

	private void OnDestroy()
	{
		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO")) return;
		
		if (DB_PlayScene.Instance.m_TutorialDB.IsCheck == false) return;

		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharDataDB == null)	return;
		m_myController = fieldCharDataDB.m_fieldChar.m_components.m_myController;

		// A hero already in the air skips the tutorial on this entry, and a later entry can start
		// it again.
		if (m_myController.IsJumping() == true) return;
		
		// Restored only in yDoneSliding, after the slide has run.
		m_myController.m_preventInputAction = true;

		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		
		Time.timeScale = m_timeScale;
		
		m_uiTutorialInstance.SetActive(true);
		SetRefButtonMessage(gameObject);
		
		SetDescription(CommentType.eComment_02);
		
		yActiveIndicator();
		
		StartCoroutine(yPrepareStop_NoInput());
	}

	
	// MARK: Instance Functions ------------------------------------

	private void SetTutorialGUI()
	{
		if (m_uiTutorialInstance == null)	return;
		
		RepositionGUI();
	}

	private void RepositionGUI()
	{
		GameObject anchorObj = GameObject.FindWithTag("YE_TUTORIAL_ANCHOR_CENTER");
		
		if (anchorObj == null) return;

		Transform anchorT = anchorObj.transform;

		// After reparenting, resetting the local transform places the UI exactly on the anchor
		// with the anchor's orientation and scale.
		m_uiTutorialTransform.parent = anchorT;
		m_uiTutorialTransform.localPosition = Vector3.zero;
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		m_uiTutorialTransform.localScale = Vector3.one;
	}
	
	private void SetRefTutorialUIControl()
	{
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI02Control>();
	}
	
	private void SetRefButtonMessage(GameObject target)
	{
		if (m_uiTutorialControl == null)		return;

		m_uiTutorialControl.m_buttonMessage.target = target;
	}

	/// <summary>
	/// Chooses the localized text id for the comment, and clears the label for eComment_None.
	/// </summary>
	private void SetDescription(CommentType comment)
	{
		if (m_uiTutorialControl == null)		return;

		if (comment == CommentType.eComment_01)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		}
		else if (comment == CommentType.eComment_02)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_02);
		}
		else if (comment == CommentType.eComment_03)
		{
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_03);
		}
		else
		{
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
		}
	}

	private void ButtonMessageOn()
	{
		if (m_buttonInputCount == 0)
		{
			++m_buttonInputCount;
			
			if (m_myController)
			{
				m_myController.ActionSlide(true);
			}
			
			// Undoes both the slowdown and a freeze set by yPrepareStop_NoInput.
			Time.timeScale = 1.0f;
			
			SetRefButtonMessage(null);

			m_uiTutorialControl.m_indicator.SetActive(false);
			m_uiTutorialInstance.SetActive(false);
			
			StartCoroutine(yDoneSliding());
		}
	}
	
	private void yActiveIndicator()
	{
		m_uiTutorialControl.m_indicator.SetActive(true);
	}

	private IEnumerator yPrepareStop_NoInput()
	{
		yield return new WaitForSeconds(m_noInputStopIntervalTime);
		
		// If play ended during the wait, the coroutine stops without touching the time scale.
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) 	yield break;
		
		if (m_buttonInputCount == 0)
		{
			// At scale 0, scaled waits elsewhere stop advancing until ButtonMessageOn sets the
			// scale back to 1.
			Time.timeScale = 0.0f;
		}
	}
	
	private IEnumerator yDoneSliding()
	{
		yield return new WaitForSeconds(m_waitTimeDone);
		
		// The same play-out check follows each wait, so a finished play is never shown the UI
		// again.
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) 	yield break;
		
		SetDescription(CommentType.eComment_03);
		
		m_uiTutorialInstance.SetActive(true);

		if (m_myController)
		{
			m_myController.m_preventInputAction = false;
			m_myController = null;
		}
		
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;

		yield return new WaitForSeconds(m_waitTimeTermination);

		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut) 	yield break;

		m_uiTutorialInstance.SetActive(false);
	}
}
