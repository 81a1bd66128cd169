/*
 * Runs a two-press tutorial when the hero enters this trigger. Awake builds the UI hidden, and
 * Start moves it under the centre anchor. On entry it locks the player's input, shows the first
 * text, and points the left button message at this object. The yPrepareStop_NoInput coroutine then
 * slows and freezes time until a press arrives. ButtonMessageOn counts presses: the first jumps
 * and starts yPrepareDeliveryButton, and the second delivers, after which yDone releases input.
 * Each coroutine stops once the tutorial DB reports IsPlayOut.
 */
using UnityEngine;
using System.Collections;

public class Tutorial12Control : MonoBehaviour {
		
#region ENUM
	/// <summary>
	/// Selects which UI button message SetRefButtonMessage retargets; eNone changes neither target.
	/// </summary>
	private enum ButtonSide {
		eNone		= 0,
		eLeft		= 1,
		eRight		= 2,
	}
	
	/// <summary>
	/// Picks which localized text id fills the description label; eComment_None clears the label
	/// instead.
	/// </summary>
	private enum CommentType {
		eComment_None	= 0,
		eComment_01		= 1,
		eComment_02		= 2,
	}
#endregion
	
#region PROTOTYPE
	public GameObject m_uiTutorialPrefab = null;		// チュートリアルUIプレハブ
#endregion
	
#region PRIVATE VALUES : INSTANCE
	private GameObject m_uiTutorialInstance = null;		// チュートリアルUIインスタンス
	private Transform m_uiTutorialTransform = null;
	private TutorialPlayUI12Control m_uiTutorialControl = null;
#endregion
	
#region PRIVATE VALUES
	/// <summary>
	/// Press counter: 0 before any press, 1 after the jump, 2 after the delivery; at 2 further
	/// presses do nothing.
	/// </summary>
	private byte m_buttonInputCount = 0;
	
	private Player_Controller m_myController = null;
#endregion
	
#region PUBLIC VALUES
	/// <summary>
	/// Slowed time scale applied before the game freezes at zero.
	/// </summary>
	public float m_timeScale = 1f;
	public float m_waitTimeActiveIndicator = 0.2f;
	public float m_waitTimeFirst = 1f;
	public float m_noInputStopIntervalTime = 1f;
	public float m_inputFirstIntervalTime = 0.3f;
	public float m_inputSecondIntervalTime = 0.2f;
	public float m_waitTimeDone = 0.2f;
#endregion
	
	/// <summary>
	/// Text ids handed to LocalizeManager.SetLabel for the first and second descriptions.
	/// </summary>
	public int m_tidComment_01 = -1;
	public int m_tidComment_02 = -1;

#region UNITY_EVENT
	private void Awake() {
		if (m_uiTutorialPrefab == null)
			return;
		
		m_uiTutorialInstance = Instantiate(m_uiTutorialPrefab) as GameObject;
		if (m_uiTutorialInstance) {
			// Fetched before the next two calls, because both return early while the control
			// reference is null.
			SetRefTutorialUIControl();
			SetRefButtonMessage(null, ButtonSide.eNone);
			SetDescription(CommentType.eComment_None);
			
			m_uiTutorialTransform = m_uiTutorialInstance.transform;
			m_uiTutorialInstance.SetActive(false);
		}
	}
	
	private void Start() {
		// SetTutorialGUI does nothing when Awake found no prefab or instance.
		SetTutorialGUI();
	}
	
	private void OnDestroy() {
		m_uiTutorialInstance = null;
		m_uiTutorialTransform = null;
		m_uiTutorialControl = null;
		m_myController = null;
	}
	
	private void OnTriggerEnter(Collider other) {
		if (!other.CompareTag("YE_HERO"))
			return;
		
		// Ignored unless the tutorial DB's IsCheck is set.
		if (!DB_PlayScene.Instance.m_TutorialDB.IsCheck)
			return;
		
		PlayerDataBase_FieldChar _db = PlayerDataBase.Instance.m_fieldCharDB;
		if (_db == null)
			return;
		
		m_myController = _db.m_fieldChar.m_components.m_myController;
		// Blocks the player's input actions until yDone clears this flag.
		m_myController.m_preventInputAction = true;
		
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = true;
		
		SetDescription(CommentType.eComment_01);

		m_uiTutorialInstance.SetActive(true);
		
		yActiveIndicator();
		StartCoroutine(yPrepareStop_NoInput());
	}
	
#endregion

#region PRIVATE METHOD
	private void SetTutorialGUI() {
		if (m_uiTutorialInstance == null)
			return;
		
		RepositionGUI();
	}
	
	private void RepositionGUI() {
		GameObject _anchorObject = GameObject.FindWithTag("YE_TUTORIAL_ANCHOR_CENTER");
		if (_anchorObject == null)
			return;
		
		Transform _anchorCenter = _anchorObject.transform;
		if (_anchorCenter == null)
			return;
		
		// Parents the UI to the anchor and resets its local transform so it sits at the centre
		// with identity rotation and unit scale.
		m_uiTutorialTransform.parent = _anchorCenter;
		m_uiTutorialTransform.localPosition = Vector3.zero;
		m_uiTutorialTransform.localRotation = Quaternion.identity;
		m_uiTutorialTransform.localScale = Vector3.one;
	}
	
	private void SetRefTutorialUIControl() {
		m_uiTutorialControl = m_uiTutorialInstance.GetComponentInChildren<TutorialPlayUI12Control>();
	}
	
	private void SetRefButtonMessage(GameObject target, ButtonSide side) {
		if (m_uiTutorialControl == null)
			return;
		
		// With eNone neither target changes, so the calls from Awake and from the second press
		// leave the button messages as they are.
		if (side == ButtonSide.eLeft)
			m_uiTutorialControl.m_buttonMessageLeft.target = target;
		else if (side == ButtonSide.eRight)
			m_uiTutorialControl.m_buttonMessageRight.target = target;
	}
	
	private void SetDescription(CommentType comment) {
		if (m_uiTutorialControl == null)
			return;
		
		if (comment == CommentType.eComment_01)
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_01);
		else if (comment == CommentType.eComment_02)
			LocalizeManager.Instance.SetLabel(m_uiTutorialControl.m_labelDescription, m_tidComment_02);
		else
			m_uiTutorialControl.m_labelDescription.text = string.Empty;
	}
	
	private void ButtonMessageOn() {
		// First press: jump, hide the UI and left indicator, and let yPrepareDeliveryButton bring
		// back the second step.
		if (m_buttonInputCount == 0) {
			++m_buttonInputCount;
			
			if (m_myController)
				m_myController.ActionJump();
			
			StartCoroutine(yPrepareDeliveryButton());
			
			if (m_uiTutorialInstance)
				m_uiTutorialInstance.SetActive(false);
			
			m_uiTutorialControl.m_indicatorLeft.SetActive(false);
		}
		else if (m_buttonInputCount == 1) {
			++m_buttonInputCount;
			
			if (m_myController)
				m_myController.ActionDelivery();
			
			// Undoes the freeze that yPrepareDeliveryButton may have set.
			Time.timeScale = 1f;
			SetRefButtonMessage(null, ButtonSide.eNone);
			
			m_uiTutorialControl.m_indicatorRight.SetActive(false);
			m_uiTutorialInstance.SetActive(false);
			StartCoroutine(yDone());
		}
	}
#endregion

#region COROUTINE
	private void yActiveIndicator() {
		m_uiTutorialControl.m_indicatorLeft.SetActive(true);
		SetRefButtonMessage(gameObject, ButtonSide.eLeft);
	}
	
	private IEnumerator yPrepareStop_NoInput() {
		// WaitForSeconds counts scaled time, so multiplying by the scale keeps the real delay near
		// the configured value; with scale 0.5 and 1 s, it waits 0.5 scaled, which is about 1 real
		// second.
		yield return new WaitForSeconds(m_waitTimeFirst * Time.timeScale);
		// An early press skips the slowdown entirely.
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut || m_buttonInputCount != 0)
			yield break;
		
		Time.timeScale = m_timeScale;
		yield return new WaitForSeconds(m_noInputStopIntervalTime * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
		
		// Freezes only if no press arrived during the slowed interval.
		if (m_buttonInputCount == 0) {
			Time.timeScale = 0f;
		}
	}
	
	private IEnumerator yPrepareDeliveryButton() {
		// Runs from the first press: restores normal speed and clears the text for the jump.
		Time.timeScale = 1f;
		SetDescription(CommentType.eComment_None);
		yield return new WaitForSeconds(m_inputFirstIntervalTime * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
		
		Time.timeScale = m_timeScale;
		yield return new WaitForSeconds(m_inputSecondIntervalTime * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
		
		// Freezes only if the second press hasn't come yet.
		if (m_buttonInputCount == 1) {
			Time.timeScale = 0f;
		}
		
		// Retargets the right button, shows the second text and re-shows the UI that the first
		// press hid.
		SetRefButtonMessage(gameObject, ButtonSide.eRight);
		SetDescription(CommentType.eComment_02);
		m_uiTutorialInstance.SetActive(true);

		yield return new WaitForSeconds(0.2f * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
						
		m_uiTutorialControl.m_indicatorRight.SetActive(true);
	}
	
	private IEnumerator yDone() {
		yield return new WaitForSeconds(m_waitTimeDone * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
		
		// Releases the input lock from OnTriggerEnter and drops the controller reference.
		if (m_myController) {
			m_myController.m_preventInputAction = false;
			m_myController = null;
		}
		
		DB_PlayScene.Instance.m_TutorialDB.IsProgress = false;
		
		// Keeps the UI state for 1.5 more seconds before hiding it.
		yield return new WaitForSeconds(1.5f * Time.timeScale);
		if (DB_PlayScene.Instance.m_TutorialDB.IsPlayOut)
			yield break;
		
		m_uiTutorialInstance.SetActive(false);
	}
#endregion
}
