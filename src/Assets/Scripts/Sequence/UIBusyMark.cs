/*
 * A lazily found or created singleton busy mark, shown while either a reference count from
 * Show/Hide is above zero or a billing flag from ShowBilling/HideBilling is set. Showing starts a
 * coroutine that can delay activation; CheckHide deactivates the mark once both are clear.
 */
using UnityEngine;
using System.Collections;

public class UIBusyMark : MonoBehaviour {

	static UIBusyMark instance = null;
	public static UIBusyMark Instance {
		get {
			// Uses a UIBusyMark already in the scene, or else creates a GameObject carrying one.
			if (instance == null) {
				instance = FindObjectOfType (typeof(UIBusyMark)) as UIBusyMark;

				if (instance == null) {
					instance = new GameObject ("UIBusyMark", typeof(UIBusyMark)).GetComponent<UIBusyMark> ();
				}
			}

			return instance;
		}
	}

	void OnDestroy(){
		instance = null;
	}

	int m_refCount;

	bool m_showBilling;

	public TweenAlpha m_busyMark;

	public  UILabel m_busyMarkLabel;

	void Awake()
	{
		if(m_busyMark == null)
		{
			return;
		}
		m_busyMark.enabled = false;
	}

	IEnumerator ShowCoroutine(float waitTime) 
	{
		if(waitTime > 0.0f)
		{
			yield return new WaitForSeconds(waitTime);
		}
		m_busyMark.gameObject.SetActive(true);
	}

	void CheckHide()
	{
		if(m_refCount > 0 || m_showBilling)
		{
			return;
		}

		m_refCount = 0;
		m_showBilling = false;
		// Stopping by name cancels a delayed show started by name, so it cannot activate the mark
		// after hiding.
		StopCoroutine("ShowCoroutine");
		if(m_busyMark != null)
		{
			m_busyMark.gameObject.SetActive(false);
		}
	}

	public void Show(string text, float waitTime = 0.0f)
	{
		// Only the call that makes the count 1 shows the mark; for example, Show, Show, Hide
		// leaves it visible at count 1.
		if(++m_refCount > 1 || m_busyMark == null)
		{
			return;
		}
		m_busyMarkLabel.text = text;
		m_busyMarkLabel.font = LocalizeManager.Instance.GetFont();

		StartCoroutine("ShowCoroutine", waitTime);
	}

	public void Hide(bool force = false)
	{
		if(force)
		{
			m_refCount = 0;
		}
		else
		{
			--m_refCount;
		}
		CheckHide();
	}

	public void ShowBilling(string text)
	{
		if(m_showBilling)
		{
			return;
		}

		m_showBilling = true;
		if(m_busyMark == null)
		{
			return;
		}
		m_busyMarkLabel.text = text;
		m_busyMarkLabel.font = LocalizeManager.Instance.GetFont();
		StartCoroutine("ShowCoroutine", 0.0f);
	}

	public void HideBilling()
	{
		if(!m_showBilling)
		{
			return;
		}

		m_showBilling = false;
		CheckHide();
	}
}
