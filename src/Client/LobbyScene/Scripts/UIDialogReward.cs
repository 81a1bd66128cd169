using UnityEngine;

public class UIDialogReward : MonoBehaviour 
{	
	/// <summary>
	/// 리워드 봇티켓.
	/// </summary>
	public GameObject m_rewardBotTicket = null;
	/// <summary>
	/// 리워드 골드.
	/// </summary>
	public GameObject m_rewardGold = null;
	/// <summary>
	/// 리워드 아이템.
	/// </summary>
	public GameObject m_rewardItem = null;
	
	void Awake()
	{
		m_rewardBotTicket.SetActive( false );
		m_rewardGold.SetActive( false );
		m_rewardItem.SetActive( false );
	}
}
