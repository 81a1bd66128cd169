// Stand-in for the game requests (gifts and wishes) of Google Play Games, which this machine cannot reach:
// requests are only sent when signed in to the platform, and nothing leaves the machine.
using System;
using UnityEngine;

public class Gift
{
	private static Gift m_Instance = null;

	// 친구를 골랐을 때 (골라진 아이디)
	public static Action<string> ActionButton = (a) => { return; };

	public static Gift GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new Gift();
		}
		return m_Instance;
	}

	/// <summary>
	/// 받은 요청 보기
	/// </summary>
	public void Show()
	{
		if (!GameCenterManager.GetInstance().CheckConnect())
		{
			return;
		}

		Debug.Log("Gift.Show");
	}

	/// <summary>
	/// 요청 보내기
	/// </summary>
	public void Send(GPGameRequestType _Type, Texture2D _Icon, string _GiftID, string _ID)
	{
		if (!GameCenterManager.GetInstance().CheckConnect())
		{
			return;
		}

		Debug.Log(string.Format("Gift.Send {0} {1} {2}", _Type, _GiftID, _ID));
	}
}
