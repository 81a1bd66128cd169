/*
 * Drives one step marker on the lobby stage map through off, on and open states. Awake hides the
 * on, open and effect objects, and for a spot step it disables the child stage button until
 * ActiveStepOn enables it. ActiveStepOn swaps the on and off objects and reapplies the effect flag
 * remembered by ActiveStepOnEffect. ActiveStepOpen plays a timed chain-break sequence that ends in
 * the open state, and when immediately is set it also runs the gate lock fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UINewLobby_StageInfo_Step : MonoBehaviour
{
	#region Public Enum
	#endregion

	#region Public variable
	public bool m_isSpot = false;	// gate에 해당되는가?

	public GameObject m_stepOn;
	public GameObject m_stepOff;
	public GameObject m_stepOnEffect;
	/// <summary>
	/// Remembered effect state; it is applied at once if the on object is active, otherwise on the
	/// next ActiveStepOn.
	/// </summary>
	private bool m_isStepOnEffect;

	public GameObject m_stepOpen;

	public GameObject m_Chain_1;
	public GameObject m_Chain_1_1;
	public GameObject m_Chain_2;

	public GameObject m_OpenLock_1;
	public GameObject m_OpenLock_2;
	public GameObject m_LockEff;

	public TweenAlpha m_OpenLockFade_1;
	public TweenAlpha m_OpenLockFade_2;
	#endregion

	#region Private variable
	/// <summary>
	/// Looked up only for spot steps in Awake; otherwise it stays null and EnableStageButton does
	/// nothing.
	/// </summary>
	[HideInInspector]
	public UIButtonMessage m_stageButton;
	#endregion

	#region Public Method
	#endregion

	#region Private Method
	/// <summary>
	/// AWAKE
	/// </summary>
	private void Awake()
	{
		m_stepOn.SetActive(false);
		if (m_stepOpen != null)
			m_stepOpen.SetActive(false);

		if (m_stepOnEffect != null)
			m_stepOnEffect.SetActive(false);

		if (m_isSpot)
		{
			m_stageButton = this.gameObject.GetComponentInChildren<UIButtonMessage>();
			if (m_stageButton)
			{
				m_stageButton.enabled = false;
				m_stageButton.collider.enabled = false;
			}
		}
	}

	/// <summary>
	/// 
	/// ref. UILobbyManager : ActiveStepOff(bool active)
	/// </summary>
	public void ActiveStepOff(bool active)
	{
		m_stepOff.SetActive(active);
	}

	/// <summary>
	/// 
	/// ref. UILobbyManager : ActiveStepOn(bool active)
	/// </summary>
	public void ActiveStepOn(bool active, bool immediately = false)
	{
		m_stepOff.SetActive(!active);
		m_stepOn.SetActive(active);

		if (m_isSpot)
		{
			EnableStageButton(active);
		}

		// TweenScale, UICommon_Tween - Disable
		if (immediately)
		{
			// With immediately set, the tween components on the on object are switched off.
			TweenScale ts = m_stepOn.GetComponent<TweenScale>();
			if (ts != null)
				ts.enabled = false;

			UICommon_Tween uiCommonCtw = m_stepOn.GetComponent<UICommon_Tween>();
			if (uiCommonCtw != null)
				uiCommonCtw.enabled = false;
		}

		if (m_stepOnEffect != null)
		{
			// Reapplies the flag stored by ActiveStepOnEffect, so an effect requested while the
			// step was off shows up now.
			m_stepOnEffect.SetActive(m_isStepOnEffect);
		}
	}

	/// <summary>
	/// ActiveStepOnEffect
	/// </summary>
	public void ActiveStepOnEffect(bool bActive)
	{
		m_isStepOnEffect = bActive;
		if (m_stepOn == null)
			return;
		if (!m_stepOn.activeSelf)
			return;

		if (m_stepOnEffect != null)
			m_stepOnEffect.SetActive(m_isStepOnEffect);
	}

	public void ActiveStepOnEffectImmediately(bool bActive)
	{
		if (m_stepOnEffect == null)
			return;

		m_stepOnEffect.SetActive(bActive);
	}

	/// <summary>
	/// 스테이지가 오픈될때
	/// </summary>
	public void ActiveStepOpen(bool immediately = false)
	{
		// The coroutine is started by name with immediately as its single argument.
		StartCoroutine("yActiveStepOpen", immediately);	// 오픈pic, 쇠사슬pic, ~pic
	}

	private IEnumerator yActiveStepOpen(bool immediately)
	{
		// 쇠사슬 깨짐
		m_Chain_1.SetActive(false);
		m_Chain_1_1.SetActive(false);

		// Chains 1 and 1_1 go at once, chain 2 follows 0.1 s later, and the open state appears 0.2
		// s after that, 0.3 s in all.
		yield return new WaitForSeconds(0.1f);

		// 쇠사슬 삭제
		m_Chain_2.SetActive(false);

		// 버튼 변경
		yield return new WaitForSeconds(0.2f);

		m_stepOff.SetActive(false);
		m_stepOn.SetActive(false);
		if (m_stepOnEffect != null)
			m_stepOnEffect.SetActive(false);
		// The off, on and effect objects are all hidden first, so only the open object remains
		// visible.
		m_stepOpen.SetActive(true);

		// TweenScale, UICommon_Tween - Disable
		if (immediately)
		{
			TweenScale tweenScale = m_stepOpen.GetComponent<TweenScale>();
			if (tweenScale != null)
				tweenScale.enabled = false;

			UICommon_Tween commonTween = m_stepOpen.GetComponent<UICommon_Tween>();
			if (commonTween != null)
				commonTween.enabled = false;

			// The gate lock fade runs only on the immediately path.
			StartCoroutine("yOpenGateEvent");
		}
	}

	private IEnumerator yOpenGateEvent()
	{
		// 내부 점프
		yield return new WaitForSeconds(0.7f);

		// At 0.7 s both overlays fade to alpha 1 over 1 s, and at 0.9 s both lock images fade to 0
		// over 0.7 s. At 1.1 s the overlays and the lock effect fade to 0 over 1 s, while the
		// overlay fade-in is still running.
		TweenAlpha.Begin(m_OpenLockFade_1.gameObject, 1f, 1f);
		TweenAlpha.Begin(m_OpenLockFade_2.gameObject, 1f, 1f);

		// 내부 점프
		yield return new WaitForSeconds(0.2f);

		// 두개의 열쇠가 포개질 때, 열쇠 페이드 out
		TweenAlpha.Begin(m_OpenLock_1, 0.7f, 0f);
		TweenAlpha.Begin(m_OpenLock_2, 0.7f, 0f);

		// 내부 점프
		yield return new WaitForSeconds(0.2f);

		// Black 이미지 페이드 out
		TweenAlpha.Begin(m_OpenLockFade_1.gameObject, 1f, 0f);
		TweenAlpha.Begin(m_OpenLockFade_2.gameObject, 1f, 0f);
		TweenAlpha.Begin(m_LockEff, 1f, 0f);
	}

	public void EnableStageButton(bool enable)
	{
		if (m_stageButton == null)
			return;

		m_stageButton.enabled = enable;
		m_stageButton.collider.enabled = enable;
	}

	public void DoSpot()
	{
		if (!m_isSpot)
			return;
	}
	#endregion

	#region Protected Method
	#endregion
}
