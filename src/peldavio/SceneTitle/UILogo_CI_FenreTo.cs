/*
 * Shows the pre-logo at Awake, enables the sound object at Start, and shows the logo 0.2 s later.
 */
using UnityEngine;
using System.Collections;

public class UILogo_CI_FenreTo : MonoBehaviour
{
	public GameObject	m_logo			= null;
	public GameObject	m_logoPre		= null;
	public GameObject	m_logoSound		= null;
	
	void Awake()
	{
		m_logoPre.SetActive(true);
		m_logo.SetActive(false);
		m_logoSound.SetActive(false);
	}
	IEnumerator Start()
	{
		m_logoSound.SetActive(true);
		yield return new WaitForSeconds(0.2f);

		m_logo.SetActive(true);
	}
}
