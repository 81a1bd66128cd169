/*
 * Drives the week-rank result screen. Show activates the result panel with a delay and prepares
 * the score bonus. After the same wait it reveals the step-one panel, and the back button forwards
 * to that panel's home action. The closing-time object starts hidden, and FadeOff turns it on.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_Result_ModeWeekRank_Control : MonoBehaviour
{
	public UIPlay_Result_Score_Control	m_scoreControl = null;
    public GameObject					m_goClosingTime = null;
	public GameObject					m_goStep01 = null;


	// Local
	private float						m_WaitTime = 0.0f;
	private UIPlay_Result_ModeWeekRank_Step01_Control m_step01 = null;


	private void	Destroy()
	{
		StopAllCoroutines();
	}

	private void	Awake()
	{
		ActiveClosingTime(false);
	}

	public void		Show(float _WaitTime)
	{
		m_WaitTime = _WaitTime;

		DerivedPanel panelScript		= PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Play_Result);
		panelScript.activeDelayTime		= _WaitTime;
		panelScript.Active(true);

		StartCoroutine(OpenStart());
	}

	private IEnumerator	OpenStart()
	{
		if (null != m_scoreControl)
		{
			m_scoreControl.SetupBouns();
		}

		yield return new WaitForSeconds(m_WaitTime);

		if (m_goStep01)
		{
			m_step01 = m_goStep01.GetComponent<UIPlay_Result_ModeWeekRank_Step01_Control>();
			if (m_step01)
			{
				m_step01.Show();
			}
		}
	}



	public void		FadeOff()
	{
		ActiveClosingTime(true);
	}

	public void		ActiveClosingTime(bool active)
	{
		if (null == m_goClosingTime)
		{
			return;
		}

		m_goClosingTime.SetActive(active);
	}



	public void		OnBackButton()
	{
		// Back presses are ignored until the step-one object is active and its control has been
		// found.
		if (!m_goStep01.activeSelf)
		{
			return;
		}

		if (null == m_step01)
		{
			return;
		}

		m_step01.ButtonMessage_Home();
	}
}
