/*
 * Start sequence for daily ranking mode. Setup activates it and routes the start button's
 * UIButtonMessage here, and OnShow shows the button after 0.3 seconds. OnHide disables the
 * button's collider and hides the Play_Start panel. After 0.3 seconds CheckOperatorIndicate
 * removes the screen collider and calls StartControl.StartRun; StartRun here hides the button.
 */
using UnityEngine;

public class UIPlay_Start_MissionRankMode : MonoBehaviour
{
	public GameObject	m_goButtonStart;
	public GameObject	m_screenCollider;

	public void StartRun()
	{
		InactivateButtonStart();
	}

	void OnHide()
	{
		m_goButtonStart.collider.enabled = false;
		Invoke("CheckOperatorIndicate", 0.3f);

		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Start, false);
	}

	public void OnShow()
	{
		Invoke("DelayButtonStart", 0.3f);
	}

	public void Setup()
	{
		gameObject.SetActive(true);
		
		m_goButtonStart.GetComponent<UIButtonMessage>().target = gameObject;
	}

	void DelayButtonStart()
	{
		m_goButtonStart.SetActive(true);
	}

	void InactivateButtonStart()
	{
		m_goButtonStart.SetActive(false);
	}

	void CheckOperatorIndicate()
	{
		m_screenCollider.SetActive(false);
		UIPlayManager.Instance.StartControl.StartRun();
	}
}
