/*
 * Waits one frame at a time until GameConfig reports it is loaded, then shows the configured gate
 * IP in the label unless that gate matches one of the three hard-coded values.
 */
using UnityEngine;
using System.Collections;

public class IPAddress_Helper : MonoBehaviour {

	public UILabel m_IPAddress = null;

	// Use this for initialization
	IEnumerator Start () {

		while(!GameConfig.Instance.IsLoaded)
		{
			yield return null;
		}
			
		bool isRealServer = false;
		if(string.Compare("203.0.113.10", GameConfig.Instance.m_gateIP) == 0)
		{
			isRealServer = true;
		}
		if(string.Compare("live-gate.example", GameConfig.Instance.m_gateIP) == 0)
		{
			isRealServer = true;
		}
		
		// This third value counts only together with port 13020; on any other port it still shows
		// the IP.
		if(string.Compare("gate.example", GameConfig.Instance.m_gateIP) == 0 && GameConfig.Instance.m_gatePort == 13020)
		{
			isRealServer = true;
		}		
			
					
		if(!isRealServer)
		{
			m_IPAddress.gameObject.SetActive(true);
			m_IPAddress.text = GameConfig.Instance.m_gateIP;	
		}				
	}
}
