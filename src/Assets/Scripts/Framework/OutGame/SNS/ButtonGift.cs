/*
 * Handles a gift button click. A wish requests an ask-gift through NetManager and subscribes Click
 * to the Gift panel's button event; Click removes itself and sends, so each wish sends once. A
 * gift opens the Gift panel.
 */
using UnityEngine;

public class ButtonGift : MonoBehaviour 
{
	public GPGameRequestType	m_Type;
	public Texture2D			m_Texture;
	public string				m_GiftID;
	
	void OnClick()
	{
		switch(m_Type)
		{
		case GPGameRequestType.TYPE_WISH:
			NetManager.Instance.C2P_RequestAskGift(m_GiftID);
			
			Gift.ActionButton += Click;
			break;
		case GPGameRequestType.TYPE_GIFT:
			Gift.GetInstance().Show();
			break;
		}
	}
	
	void Click(string _ID)
	{
		Gift.ActionButton -= Click;
		Gift.GetInstance().Send(m_Type, m_Texture, m_GiftID, _ID);
	}
}
