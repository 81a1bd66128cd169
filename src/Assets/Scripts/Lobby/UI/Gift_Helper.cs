/*
 * Shows the remaining ask-gift count as count / 3 and enables the gift and wish buttons while the
 * count is above 0. At 0 it instead shows a countdown to the next UTC midnight, refreshed every
 * second until the object is disabled.
 */
using UnityEngine;


public class Gift_Helper : MonoBehaviour 
{	
	public UILabel		m_LabelCount;
	public GameObject[]	m_Buttons;
	
	void OnEnable()
	{
		CheckCount();
	}
	
	void OnDisable()
	{
		CancelInvoke();
	}

	public void CheckCount()
	{
		if(NetManager.Instance.UserData == null) 
	        return;

		int		count = NetManager.Instance.UserData.AskGiftCount;		
		
	    if(count > 0)
		{
			m_LabelCount.text = string.Format("{0} / 3", count.ToString());
		}
		else
		{
			// 타이머 작동
			InvokeRepeating("_UpdateTimer", 0.0f, 1.0f);
		}
		
		//  0보다 큰 경우 선물/소원 활성화
		for(int i = 0 ; i < m_Buttons.Length; ++i)
		{
			Asset_Common.SetActivityChildUI(m_Buttons[i], count > 0);
		}
	}

	void _UpdateTimer()
	{
		// UTC 기점 다음날 0시까지 남은 시간
		System.DateTime now = System.DateTime.UtcNow;
		System.DateTime	nextday = now.AddDays(1.0f);
		// Removing the time of day from tomorrow's time gives the next midnight UTC. Example: at
		// 22:30:15 the label shows 01:29:45.
		System.DateTime	target = nextday.Subtract(nextday.TimeOfDay);

		if(target > now)
		{
			System.TimeSpan time = target - now;
			m_LabelCount.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
		}
	}
}
